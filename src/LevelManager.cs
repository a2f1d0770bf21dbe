/*
 * Holds one level's scene references and resets them. Init loads this level's waypoints into the
 * shared ball's controller and places the ball. InitFinished re-arms the finish point, the coins
 * and the robots for a new run.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// 路径点
    /// </summary>
    public GameObject[] raccoon;
    /// <summary>
    /// 最终点
    /// </summary>
    public GameObject finish;
    /// <summary>
    /// 金币组
    /// </summary>
    public GameObject[] coin;

    public Vector2 ballPosition;

    public GameObject[] Robot;

    // Use this for initialization
    void Start()
    {       
    }

    public void Init()
    {
        // Replaces the controller's point array with a fresh one sized to this level, so waypoints
        // from a previous level never remain.
        GlobalData.instance.ball.GetComponent<controller>().point = new GameObject[raccoon.Length];
        for (int i = 0; i < raccoon.Length; i++)
        {
            GlobalData.instance.ball.GetComponent<controller>().point[i] = raccoon[i].gameObject;
        }    
        GlobalData.instance.ball.transform.localPosition = ballPosition;
    }

    /// <summary>
    /// 初始化终点
    /// </summary>
    public void InitFinished()
    {
        // The finish is activated and registered with GameUIManager before its own InitFinish
        // runs.
        finish.SetActive(true);
        InitCoin();   
        GameUIManager.instance.finishPoint=finish.gameObject;
        finish.GetComponent<Finish>().InitFinish();
        GameUIManager.instance.SkillBtnCancelClick();
        for (int i = 0; i < Robot.Length; i++)
        {
            Robot[i].transform.GetComponent<RebotLevelManager>().reStart();
        }    
    }

    /// <summary>
    /// 初始化金币
    /// </summary>
    private void InitCoin()
    {
        // Each coin entry is a group, and every child coin is reactivated, so coins collected
        // earlier reappear.
        for (int i = 0; i < coin.Length; i++)
        {
            for (int k = 0; k < coin[i].transform.childCount; k++)
            {
                coin[i].transform.GetChild(k).gameObject.SetActive(true);
            }
        }
    }
}
