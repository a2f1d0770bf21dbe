/*
 * Fades its sprite out and then destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

public class LevelUp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(shengji());
    }

    IEnumerator shengji()
    {
        // Alpha drops by 0.02 per step, which is roughly once a frame because the 0.005 s wait is
        // shorter than most frames. From full opacity that takes 50 steps, and the RGB is forced
        // to white.
        while (GetComponent<SpriteRenderer>().color.a > 0)
        {
            yield return new WaitForSeconds(0.005f);
            float a = GetComponent<SpriteRenderer>().color.a;
            a = a - 0.02f;

            if (a < 0)
            {
                a = 0;
            }
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, a);
        }
        Destroy(gameObject);
    }
}
