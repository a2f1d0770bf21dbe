/*
 * Loops a 15-frame sprite animation without end, at 0.1 s per frame. Names run xsjq0001 to
 * xsjq0009, then xsjq0010 to xsjq0015 to keep four digits. Each cycle starts the next one as a new
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class SJQAnimation : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(SJQAni());
	}
	
	IEnumerator SJQAni()
	{
		for (int i = 1; i < 10; i++) 
		{
			yield return new WaitForSeconds(0.1f);
			GetComponent<UISprite>().spriteName = "xsjq000"+i.ToString();
		}
		for (int i = 10; i < 16; i++) 
		{
			yield return new WaitForSeconds(0.1f);
			GetComponent<UISprite>().spriteName = "xsjq00"+i.ToString();
		}
		StartCoroutine(SJQAni());
		yield break;
	}
}
