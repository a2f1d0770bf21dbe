// Stand-in for the Unity engine (UnityEngine), a plain stand-in: the built-in components the
// scripts use. Nothing is drawn, heard or simulated: physics parts hold their state (contacts come
// from the host), animators record the state they were told to play, and audio sources play
// silent placeholder clips for their length.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // World units from the centre to the top of the view.
        public float orthographicSize = 1;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float pixels = Screen.height / 2f / orthographicSize;
            return new Vector3(d.x * pixels + Screen.width / 2f, d.y * pixels + Screen.height / 2f, d.z);
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip current;
        bool playing;
        double startedAt;

        public bool loop { get; set; }

        public AudioClip clip
        {
            get => current;
            set
            {
                current = value;
                playing = false;
            }
        }

        public bool isPlaying => playing && current != null && (loop || Host.realTime - startedAt < current.length);

        public void Play()
        {
            playing = true;
            startedAt = Host.realTime;
        }

        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public sealed class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
        public void Play(int stateNameHash) => state = stateNameHash.ToString();
    }

    public sealed class Animation : Behaviour
    {
        public string state { get; private set; }

        public void Play(string animation) => state = animation;
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public sealed class TrailRenderer : Component
    {
        public float time;
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        // For a body of mass 1 over one physics step of 0.02 s.
        public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public sealed class CircleCollider2D : Collider2D { }

    public sealed class BoxCollider2D : Collider2D { }

    public sealed class BoxCollider : Behaviour { }

    public sealed class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float distance;
    }

    public sealed class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }
}
