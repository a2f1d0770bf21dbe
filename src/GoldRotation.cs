/*
 * Ping-pongs this sprite through frames jinbi1 to jinbi5 and back, one step per run of a coroutine
 * that restarts itself after a short wait. At 5 it turns down and shows 4; at 1 it turns up and
 * shows 2, giving 1,2,3,4,5,4,3,2,1,2.
 */
using UnityEngine;
using System.Collections;

public class GoldRotation : MonoBehaviour {

    bool isReduce = false;
    bool isAdd = true;

	// Use this for initialization
	void Start () {
        StartCoroutine(goldrotation());
	}

    IEnumerator goldrotation()
    {

        // Splitting jinbi4 on 'i' gives j, nb and 4, so the sprite name must follow that pattern.
        int i = int.Parse(GetComponent<UISprite>().spriteName.Split('i')[2]);
        if (isAdd)
        {
            if (i < 5)
            {
                i++;
                GetComponent<UISprite>().spriteName = "jinbi" + i;
                GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                isReduce = true;
                isAdd = false;
                GetComponent<UISprite>().spriteName = "jinbi" + 4;
                GetComponent<UISprite>().MakePixelPerfect();
            }
        }
       else if (isReduce)
        {
            if (i > 1)
            {
                i--;
                GetComponent<UISprite>().spriteName = "jinbi" + i;
                GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                isAdd = true;
                isReduce = false;
                GetComponent<UISprite>().spriteName = "jinbi" + 2;
                GetComponent<UISprite>().MakePixelPerfect();
            }
        }
        yield return new WaitForSeconds(0.001f);
        StartCoroutine(goldrotation());
    }
}
