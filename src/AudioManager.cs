using UnityEngine;

/// <summary>
/// Plays every sound of the game. Source 0 holds the music, the other sources play effects; the
/// clips are found by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource[] audioSource;
    public AudioClip[] audioClip;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        //菜单音乐
        PlayMusic("MenuMusic");
    }

    /// <summary>
    /// Plays the clip once on the first effect source that is not playing.
    /// </summary>
    public void Play(string name)
    {
        for (int i = 1; i < audioSource.Length; i++)
        {
            if (!audioSource[i].isPlaying)
            {
                audioSource[i].clip = FindClip(name);
                audioSource[i].loop = false;
                audioSource[i].Play();
                return;
            }
        }
    }

    public void StopPlay(string name)
    {
        foreach (AudioSource source in audioSource)
        {
            if (source.clip != null && source.clip.name == name)
            {
                source.Stop();
            }
        }
    }

    /// <summary>
    /// Puts the clip on the music source, looping; it plays only while music is on.
    /// </summary>
    public void PlayMusic(string name)
    {
        audioSource[0].clip = FindClip(name);
        audioSource[0].loop = true;
        if (GlobalData.instance.isMusicOn)
        {
            audioSource[0].Play();
        }
    }

    /// <summary>
    /// "Music" starts the music source again; effects play again as soon as they are asked for.
    /// </summary>
    public void ON(string type)
    {
        if (type == "Music" && audioSource[0].clip != null)
        {
            audioSource[0].Play();
        }
    }

    /// <summary>
    /// "Music" silences the music source, "Sound" every effect source.
    /// </summary>
    public void OFF(string type)
    {
        for (int i = 0; i < audioSource.Length; i++)
        {
            if ((type == "Music") == (i == 0))
            {
                audioSource[i].Stop();
            }
        }
    }

    /// <summary>
    /// The source holding the clip, or null.
    /// </summary>
    public AudioSource isClipAt(string name)
    {
        foreach (AudioSource source in audioSource)
        {
            if (source.clip != null && source.clip.name == name)
            {
                return source;
            }
        }
        return null;
    }

    AudioClip FindClip(string name)
    {
        foreach (AudioClip clip in audioClip)
        {
            if (clip.name == name)
            {
                return clip;
            }
        }
        return null;
    }
}
