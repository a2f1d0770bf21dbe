/*
 * Animates a group of coin sprites. While a child named gold exists, every child's sprite steps
 * from jinbi1 to jinbi5 every 0.1 seconds, wrapping to jinbi1 after 5, for two full passes. It
 * then pauses for 1 to 3 seconds before starting again. tempi counts passes: 2 means a pause is
 * about to be timed and 3 means it is running. Removing the gold child stops the animation, and
 * its return restarts from a fresh pass.
 */
using UnityEngine;

public class GoldMove : MonoBehaviour {
    //控制转圈时间
    float init;
    int time;
    //结束游戏时候控制暂停闪烁动画
    bool isopen;
    int tempi = 0;

	// Use this for initialization
	void Start () {
	   
	}
	
    void FixedUpdate()
    {


        //没有金币时停止闪烁
        if (this.transform.Find("gold") == null)
        {
            isopen = false;
            tempi = 2;

        }
        else
        {
            if (!isopen)
            {
                tempi = 0;
                init = Time.time;
                isopen = true;
            }
        }
        // 如果已开启闪闪闪金币闪烁
        if (isopen)
        {

            //执行闪闪闪频率较高
            if (tempi < 2)
            {
                if (Time.time > init + 0.1f)
                {
                    init = Time.time;
                    int spriten = 0;
                    if ((this.transform.Find("gold") != null))
                    {
                        // The frame number is the third piece when the name is split on 'i':
                        // jinbi3 gives j, nb and 3, so 3.
                        spriten = int.Parse((this.transform.Find("gold").GetComponent<UISprite>().spriteName.Split('i')[2]));
                    }
                    if (spriten == 5)
                    {
                        foreach (Transform child in this.transform)
                        {
                            child.GetComponent<UISprite>().spriteName = "jinbi1";
                            child.GetComponent<UISprite>().MakePixelPerfect();
                        }
                        tempi++;
                    }
                    else
                    {
                        int m = spriten + 1;
                        foreach (Transform child in this.transform)
                        {
                            child.GetComponent<UISprite>().spriteName = "jinbi" + m;
                            child.GetComponent<UISprite>().MakePixelPerfect();
                        }
                    }

                }
            }
            else //转动
            {
                if (tempi != 3)
                {
                    // The integer range excludes 4, so the pause is 1, 2 or 3 seconds, measured
                    // from the last frame change.
                    time = UnityEngine.Random.Range(1, 4);
                    tempi = 3;
                }
                //执行转动
                if (Time.time > init + time)
                {
                    init = Time.time;
                    tempi = 0;
                }
            }

        }
    }
}
