/*
 * Runs a robot sequence in the scene. TriggerEnter2DJQR plays the trigger sound, starts the
 * looping "zoulu" sound and shows the "yan" animation. yanFinished then plays "Up", shows jg,
 * marks the BoardTranslate as moving and schedules StopMove. StopMove later stops "zoulu" and
 * resets jqr, jg and the "zuizu" children. Coroutines are started by name so that
 * StopCoroutine("StopMove") can cancel a pending reset before a new one is scheduled.
 */
using UnityEngine;
using System.Collections;
public class RobotManager : MonoBehaviour
{
    public GameObject jqr,jg;
    /// <summary>
    /// Delay in seconds before StopMove resets everything when it is scheduled from
    /// TriggerEnter2DYuan or yanFinished.
    /// </summary>
    int movetime = 10;
    // Use this for initialization
    void Start()
    {

    }

    public void reStart()
    {
        // A time of 0 takes StopMove's immediate branch, which disables the parent Animator and
        // moves the parent to its local origin instead of playing "down".
        StartCoroutine("StopMove", 0);
    }

    /// <summary>
    /// 进入jqr触发器，AI启动.
    /// </summary>
    public void TriggerEnter2DJQR()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("chufa");
        }
        StartCoroutine("playAudio");
        jqr.transform.Find("yan").gameObject.SetActive(true);
        jqr.transform.Find("yan").GetComponent<Animator>().enabled = true;
        jqr.transform.Find("yan").GetComponent<Animator>().Play("yan");
    }

    public void TriggerEnter2DYuan()
    {
        // Cancels any reset already pending on this component, so the movetime countdown restarts
        // from now rather than an earlier reset firing first.
        StopCoroutine("StopMove");
        StartCoroutine("StopMove", movetime);
        StartCoroutine("openJg");
    }

    IEnumerator playAudio()
    {
        yield return new WaitForSeconds(0);
        if (GlobalData.instance.isSoundOn)
        {
            // "zoulu" is only started when no AudioSource already holds that clip, so repeated
            // triggers do not stack copies. The first match ends the search.
            bool isPlay = true;
            foreach (AudioSource source in AudioManager.instance.audioSource)
            {
                if (source.clip != null && source.clip.name == "zoulu")
                {
                    isPlay = false;
                    break;
                }
            }
            if (isPlay)
            {
                AudioManager.instance.Play("zoulu");
                if (AudioManager.instance.isClipAt("zoulu") != null)
                {
                    try
                    {
                        // If setting loop throws, the catch logs a warning and the coroutine
                        // carries on instead of failing.
                        AudioManager.instance.isClipAt("zoulu").loop = true;
                    }
                    catch
                    {
                        Debug.LogWarning("zoulu can not Loop");
                    }
                }
            }
        }
    }

    void closeZou()
    {
        if (GlobalData.instance.isSoundOn)
        {
            foreach (AudioSource source in AudioManager.instance.audioSource)
            {
                if (source.clip != null && source.clip.name == "zoulu")
                {
                    // Every source holding "zoulu" is stopped and has its loop flag cleared.
                    // Sources with no clip are skipped.
                    source.Stop();
                    try
                    {
                        source.loop = false;
                    }
                    catch
                    {
                        Debug.LogWarning("zoulu loop cannot equals false");
                    }
                }
            }
        }
    }


    //开启检测
    IEnumerator openJg()
    {
        // jg's collider is switched on one second after TriggerEnter2DYuan runs.
        yield return new WaitForSeconds(1.0f);
        jg.GetComponent<CircleCollider2D>().enabled = true;
    }
    public IEnumerator StopMove(int time)
    {
        yield return new WaitForSeconds(time);

        closeZou();
        // A positive time is a scheduled timeout, so "down" is played. Zero comes from reStart and
        // snaps the parent back instead, also stopping playAudio.
        if (time > 0)
        {
            jqr.transform.parent.GetComponent<Animator>().Play("down");
        }
        else
        {
            StopCoroutine("playAudio");
            jqr.transform.parent.GetComponent<Animator>().enabled = false;
            jqr.transform.parent.localPosition = new Vector3(0, 0, 0);
        }

        jqr.SetActive(true);
        jqr.transform.parent.parent.GetComponent<BoardTranslate>().isMoving = false;
        jqr.GetComponent<CircleCollider2D>().enabled = true;
        jg.SetActive(false);
        jg.GetComponent<CircleCollider2D>().enabled = false;
        jg.transform.Find("zuizu").GetComponent<MyRotation>().enabled = false;
        jg.transform.Find("zuizu").GetComponent<MyRotation>().speed = 0;

        // Restores the children y1 to y8 to fixed spots around the centre. Four sit on the axes at
        // 72, and four sit on the diagonals at (±51, ±51), about 72 away since 51·√2 ≈ 72.1.
        // Children with other names keep their positions.
        Transform parent = jg.transform.Find("zuizu");
        foreach (Transform child in parent)
        {
            switch (child.name)
            {
                case "y1":
                    child.localPosition = new Vector3(0, -72, 0);
                    break;
                case "y2":
                    child.localPosition = new Vector3(0, 72, 0);
                    break;
                case "y3":
                    child.localPosition = new Vector3(51, -51, 0);
                    break;
                case "y4":
                    child.localPosition = new Vector3(-51, 51, 0);
                    break;
                case "y5":
                    child.localPosition = new Vector3(72, 0, 0);
                    break;
                case "y6":
                    child.localPosition = new Vector3(-72, 0, 0);
                    break;
                case "y7":
                    child.localPosition = new Vector3(51, 51, 0);
                    break;
                case "y8":
                    child.localPosition = new Vector3(-51, -51, 0);
                    break;
            }
        }
    }

    public void yanFinished()
    {
        transform.parent.parent.GetComponent<Animator>().enabled = true;
        transform.parent.parent.GetComponent<Animator>().Play("Up");
        jg.SetActive(true);
        jg.GetComponent<CircleCollider2D>().enabled = true;
        jg.GetComponent<Animator>().Play("guaiwuAni");
        jqr.transform.parent.parent.GetComponent<BoardTranslate>().isMoving = true;
        // The countdown runs on jg's RobotManager rather than on this one, so this StopCoroutine
        // only cancels a reset that was started on that component.
        jg.GetComponent<RobotManager>().StopCoroutine("StopMove");
        jg.GetComponent<RobotManager>().StartCoroutine("StopMove", movetime);
    }

    public void openyuanAnimator()
    {
        // Hides the "yan" object, disables its Animator and then deactivates jqr itself. StopMove
        // later makes jqr active again.
        jqr.transform.Find("yan").gameObject.SetActive(false);
        jqr.transform.Find("yan").GetComponent<Animator>().enabled = false;
        jqr.SetActive(false);
    }
   //产生小圆环
    public void openXunhuan()
    {
        jg.GetComponent<Animator>().Play("xiaoxunhuan");
        jg.transform.Find("zuizu").GetComponent<MyRotation>().enabled = true;
        // MyRotation starts turning "zuizu" at speed -2. StopMove later disables the component and
        // sets the speed back to 0.
        jg.transform.Find("zuizu").GetComponent<MyRotation>().speed = -2;
    }
}
