using UnityEngine;

/// <summary>
/// On every path point: its "Light" child is on while the point is the nearest one to the ball in
/// play.
/// </summary>
public class isSelfLight : MonoBehaviour
{
    void Update()
    {
        bool isNear = GameUIManager.instance.isStart && GlobalData.instance.ball != null
            && GlobalData.instance.ball.GetComponent<controller>().NearPoint == gameObject;
        transform.Find("Light").gameObject.SetActive(isNear);
    }

    public void CloseLight()
    {
        transform.Find("Light").gameObject.SetActive(false);
    }
}
