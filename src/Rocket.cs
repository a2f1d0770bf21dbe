/*
 * Drives a rocket hazard. Each physics step flies its grandparent object sideways until it leaves
 * a ±600 band, and then it is removed. Trigger contacts decide what happens to the ball: a
 * shielded ball blows the rocket up through HJboomp. An unshielded ball either gets the grab
 * animation, from the object named Collider, or starts Lose, from a Ball-tagged hit. Three flags
 * keep the grab animation, the flight and the explosion sequences from overlapping or repeating.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 火箭
/// </summary>
public class Rocket : MonoBehaviour
{
    /// <summary>
    /// Set while the grab animation plays, so another pass through the Collider trigger cannot
    /// restart it.
    /// </summary>
    private bool isPlaying;

    /// <summary>
    /// Stops the flight once Lose starts, so the rocket stays where it exploded.
    /// </summary>
    private bool isstop;
    /// <summary>
    /// Makes Lose and HJboomp one-shot: whichever starts first claims it, and later calls do
    /// nothing.
    /// </summary>
    private bool isPlay;

    void FixedUpdate()
    {
        if (!isstop)
        {
            // The grandparent moves, not this object. A grandparent named "rocket(Clone)" flies
            // toward negative x, and any other name flies toward positive x. At 500 units per
            // second with a 0.02 s fixed step that is 10 units per step, so from x 0 it reaches
            // -600 after 60 steps.
            if (transform.parent.transform.parent.name == "rocket(Clone)")
            {
                if (transform.parent.transform.parent.localPosition.x > -600f)
                {
                    transform.parent.transform.parent.localPosition = new Vector3(transform.parent.transform.parent.localPosition.x - Time.deltaTime * 500, transform.parent.transform.parent.localPosition.y, transform.parent.transform.parent.localPosition.z);
                }
                else
                {
                    // Past the bound the collider is turned off so the rocket stops registering
                    // hits, and the grandparent is destroyed 0.7 s later.
                    GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(destorythis(transform.parent.transform.parent.gameObject));

                }
            }
            else
            {
                if (transform.parent.transform.parent.localPosition.x < 600f)
                {
                    transform.parent.transform.parent.localPosition = new Vector3(transform.parent.transform.parent.localPosition.x + Time.deltaTime * 500, transform.parent.transform.parent.localPosition.y, transform.parent.transform.parent.localPosition.z);
                }
                else
                {
                    GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(destorythis(transform.parent.transform.parent.gameObject));
                }
            }
        }
    }

    IEnumerator destorythis(GameObject obj)
    {
        yield return new WaitForSeconds(0.7f);
        Destroy(obj);
    }

    public void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject != null)
        {
            // Contact with the object named Collider: a shielded ball makes the rocket explode
            // harmlessly, and otherwise the grab animation plays on the ball.
            if (obj.name == "Collider" && !isPlaying)
            {
                if (GlobalData.instance.ball.GetComponent<controller>().IsShield)
                {
                    if (GlobalData.instance.isSoundOn)
                    {
                        AudioManager.instance.Play("boom");
                    }
                    GetComponent<Animator>().enabled = true;
                    // The ball's position is captured now, so the explosion appears where contact
                    // happened even if the ball moves during the delay.
                    StartCoroutine(HJboomp(GlobalData.instance.ball.transform.localPosition));
                }
                else
                {
                    if (GlobalData.instance.isSoundOn)
                    {
                        AudioManager.instance.Play("htmrocket");
                    }
                    isPlaying = true;
                    StartCoroutine(playAnimation(GlobalData.instance.ball));
                }
            }
            // A direct hit by the Ball-tagged object: with a shield the rocket simply explodes.
            // Without one, and unless the collider is named "item3", flight stops and the Lose
            // sequence runs.
            if (obj.transform.tag == "Ball")
            {

                if (GlobalData.instance.ball.GetComponent<controller>().IsShield)
                {
                    if (GlobalData.instance.isSoundOn)
                    {
                        AudioManager.instance.Play("boom");
                    }
                    GetComponent<Animator>().enabled = true;
                    StartCoroutine(HJboomp(GlobalData.instance.ball.transform.localPosition));
                }

                else if (obj.name != "item3")
                {
                    if (GlobalData.instance.isSoundOn)
                    {
                        AudioManager.instance.Play("boom");
                    }
                    GetComponent<Animator>().enabled = true;
                    isstop = true;
                    StartCoroutine(Lose(GlobalData.instance.ball.transform.localPosition));
                }

            }

        }
    }

    /// <summary>
    /// 播放触手动画
    /// </summary>
    /// <returns></returns>
    IEnumerator playAnimation(GameObject ht)
    {
        // Finds the ball's body sprite and claw sprite by child path. The sequence only plays when
        // the body shows one of the three resting frames ending in 1.
        GameObject temp = ht.transform.Find("hetun").Find("Sprite").gameObject;
        GameObject zhuazi = ht.transform.Find("GameObject").Find("Sprite").gameObject;
        if (temp.GetComponent<UISprite>().spriteName == "ht01" || temp.GetComponent<UISprite>().spriteName == "htbs1" || temp.GetComponent<UISprite>().spriteName == "htqs1")
        {
     
            string tempname = string.Empty;
            for (int i = 1; i < 5; i++)
            {
                // The prefix is recovered from the current name on every frame. "ht01" contains 0
                // and keeps "ht0", while "htbs1" and "htqs1" have no 0 and are told apart by b or
                // q. Frames 1 to 4 play forward, then after 0.1 s frames 3 to 1 play backward,
                // 0.06 s each, about 0.52 s in all.
                if (temp.GetComponent<UISprite>().spriteName.Contains("0"))
                {
                    tempname = "ht0";
                }
                else if (temp.GetComponent<UISprite>().spriteName.Contains("b"))
                {
                    tempname = "htbs";
                }
                else if (temp.GetComponent<UISprite>().spriteName.Contains("q"))
                {
                    tempname = "htqs";
                }

                temp.GetComponent<UISprite>().spriteName = tempname + i;
                zhuazi.GetComponent<UISprite>().spriteName = "zhuazi" + i;
                yield return new WaitForSeconds(0.06f);
            }
            yield return new WaitForSeconds(0.1f);

            // The reverse pass ends on frame 1, which restores the resting frame that the check
            // above needs for the next grab.
            for (int i = 3; i > 0; i--)
            {
                if (temp.GetComponent<UISprite>().spriteName.Contains("0"))
                {
                    tempname = "ht0";
                }
                else if (temp.GetComponent<UISprite>().spriteName.Contains("b"))
                {
                    tempname = "htbs";
                }
                else if (temp.GetComponent<UISprite>().spriteName.Contains("q"))
                {
                    tempname = "htqs";
                }

                temp.GetComponent<UISprite>().spriteName = tempname + i;
                zhuazi.GetComponent<UISprite>().spriteName = "zhuazi" + i;
                yield return new WaitForSeconds(0.06f);
            }
            isPlaying = false;
        }
    }

    /// <summary>
    /// Waits briefly and spawns the explosion at the captured position, then hides this sprite.
    /// After 0.35 s it closes the rocket through GameUIManager, notifies the ball's controller and
    /// destroys the parent.
    /// </summary>
    IEnumerator Lose(Vector3 position)
    {
        if (!isPlay)
        {
            isPlay = true;
            yield return new WaitForSeconds(0.06f);
            GameUIManager.instance.Generate.GetComponent<Generate>().GenerateBaozha(position);
            gameObject.GetComponent<UISprite>().enabled = false;
            yield return new WaitForSeconds(0.35f);
            GameUIManager.instance.CloseRoket();
            GlobalData.instance.ball.GetComponent<controller>().OnCheckRocket();
            Destroy(gameObject.transform.parent.gameObject);
       }
        
    }

    /// <summary>
    /// Uses the same timing as Lose but skips CloseRoket. It destroys the grandparent, the object
    /// that flies, instead of the parent.
    /// </summary>
    IEnumerator HJboomp(Vector3 position)
    {
        if (!isPlay)
        {
            isPlay = true;
            yield return new WaitForSeconds(0.06f);
            GameUIManager.instance.Generate.GetComponent<Generate>().GenerateBaozha(position);
            gameObject.GetComponent<UISprite>().enabled = false;
            yield return new WaitForSeconds(0.35f);
            GlobalData.instance.ball.GetComponent<controller>().OnCheckRocket();
            Destroy(gameObject.transform.parent.parent.gameObject);
        }
    }
}
