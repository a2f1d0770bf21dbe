using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the main camera: down to the finish in a level's preview, after the ball in play, and
/// back to the start view.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instance;
    public GameObject background;

    public enum cameraState
    {
        Stay, Down
    };
    public cameraState state;

    //预览时每秒下移的屏幕像素
    public float previewSpeed = 300;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        Camera view = GetComponent<Camera>();
        if (state == cameraState.Down)
        {
            // The preview pans down until the finish is as high on the screen as the preview test
            // in GameUIManager asks, then ends as a tap would.
            if (view.WorldToScreenPoint(GameUIManager.instance.finishPoint.transform.position).y < Screen.height * 0.3f)
            {
                transform.position -= new Vector3(0, previewSpeed * Time.deltaTime / (Screen.height / 2f) * view.orthographicSize, 0);
            }
            else
            {
                GameUIManager.instance.ZFunctionClick();
            }
        }
        else if (GameUIManager.instance.isStart && GlobalData.instance.ball != null && GlobalData.instance.ball.activeSelf)
        {
            // The ball is kept between 30% and 70% of the screen height, and the camera never
            // rises above the start view.
            float y = view.WorldToScreenPoint(GlobalData.instance.ball.transform.position).y;
            float shift = y < Screen.height * 0.3f ? y - Screen.height * 0.3f : y > Screen.height * 0.7f ? y - Screen.height * 0.7f : 0;
            transform.position += new Vector3(0, shift / (Screen.height / 2f) * view.orthographicSize, 0);
            if (transform.localPosition.y > 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            }
        }
    }

    //回到开始的视角,环里显示选用的球
    public void HXAniCameraMove()
    {
        StopCoroutine("MoveBack");
        StartCoroutine("MoveBack", false);
    }

    /// <summary>
    /// On a timed level the next ball follows, once the camera is back.
    /// </summary>
    public void HXAniCameraReturn()
    {
        StopCoroutine("MoveBack");
        StartCoroutine("MoveBack", true);
    }

    public void HXAniCameraMoveStop()
    {
        StopCoroutine("MoveBack");
    }

    IEnumerator MoveBack(bool nextBall)
    {
        // One ring for each chapter of 18 levels, as in Generate.Preview; CountDown closes it.
        GameUIManager.instance.previewHX[Mathf.Min((GlobalData.instance.level - 1) / 18, 3)].GetComponent<PreViewHX>().OpenBall();
        Vector3 from = transform.localPosition;
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            transform.localPosition = Vector3.Lerp(from, Vector3.zero, t);
            yield return null;
        }
        transform.localPosition = Vector3.zero;
        if (nextBall)
        {
            GameUIManager.instance.StartCoroutine("previewBall");
        }
    }
}
