/*
 * Each call to setCy randomly shows cy1 alone, cy2 alone, or both.
 */
using System;
using UnityEngine;

public class Xiaodeng : MonoBehaviour 
{
	public GameObject cy1;
	public GameObject cy2;
	
	void Start () 
	{
		
	}
	
	public void setCy()
	{
		// Integer Range excludes its maximum, so a is 1 or 2: both shown half the time, each
		// single object a quarter.
		int a = UnityEngine.Random.Range(1, 3);
		if (a == 1) 
		{
			int b = UnityEngine.Random.Range(0, 2);
			if (b == 0) 
			{
				cy1.SetActive (true);
				cy2.SetActive (false);
			}
			else 
			{
				cy1.SetActive (false);
				cy2.SetActive (true);
			}
		}
		else
		{
			cy1.SetActive (true);
			cy2.SetActive (true);
		}
	}
}
