/*
 * Each physics step, while the game runs with a non-zero hx1RotateSpeed, spins this object about z
 * by that many degrees if the ball's curPoint is its grandparent.
 */
using UnityEngine;

public class HX1Rotation : MonoBehaviour
{

    void FixedUpdate()
    {
        if (GameUIManager.instance.hx1RotateSpeed == 0||!GameUIManager.instance.isStart )
        {
            return;
        }
		if (GlobalData.instance.ball.GetComponent<controller>().curPoint != this.transform.parent.transform.parent.gameObject)
            return;
        this.transform.Rotate(0, 0, GameUIManager.instance.hx1RotateSpeed);
    }
}
