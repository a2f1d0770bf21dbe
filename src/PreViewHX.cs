/*
 * Shows a preview of the ball currently in use. OpenBall activates the matching entry of ball, and
 * CloseBall, which also runs on disable, hides them all.
 */
using UnityEngine;

public class PreViewHX : MonoBehaviour {

    public GameObject[] ball;

    // Use this for initialization
    void Start()
    {

    }

    public void OpenBall()
    {
        // Only "item1" to "item4" map to indexes 0 to 3, and any other value shows nothing.
        // OpenBall hides nothing itself, so CloseBall must clear a previous choice.
        switch (GlobalData.instance.currentUseBall)
        {
            case "item1":
                ball[0].SetActive(true);
                break;
            case "item2":
                ball[1].SetActive(true);
                break;
            case "item3":
                ball[2].SetActive(true);
                break;
            case "item4":
                ball[3].SetActive(true);
                break;
            default:
                break;
        }
    }

    public void CloseBall()
    {
        for (int i = 0; i < ball.Length; i++)
        {
            ball[i].SetActive(false);
        }   
    }

    void OnDisable()
    {
       CloseBall();
    }
}
