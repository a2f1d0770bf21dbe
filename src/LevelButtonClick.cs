/*
 * Level button click handler: plays a menu sound when sound is on, then hands its own GameObject
 * to GameUIManager.
 */
using UnityEngine;

public class LevelButtonClick : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    public void onButtonClick()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        GameUIManager.instance.OnLevelClick(gameObject);
    }
}
