/*
 * Each physics step, moves or spins this object depending on its parent's name: upward under Life
 * unless the grandparent is Shield, downward under Slow, or rotating under a Shield grandparent.
 */
using UnityEngine;

public class Xuehua : MonoBehaviour 
{
	public float Speed;
	public float rotate;
	void Start () 
	{
	
	}
	

	void FixedUpdate () 
	{
        if (gameObject.transform.parent.name == "Life" && gameObject.transform.parent.transform.parent.name != "Shield")
		{
			gameObject.transform.Translate(Vector3.up * Time.deltaTime * Speed);
		}
		else if(gameObject.transform.parent.name == "Slow")
		{
			gameObject.transform.Translate(Vector3.up * Time.deltaTime * -Speed);
		}
        else if (gameObject.transform.parent.transform.parent.name == "Shield")
		{
			// Rotates by a fixed rotate degrees each step, unscaled by time.
			gameObject.transform.Rotate(0, 0, rotate);
		}
	}
}
