/*
 * Activates the assigned ShowGold object when Show is called.
 */
using UnityEngine;

public class SuccessGuang : MonoBehaviour 
{
	public GameObject ShowGold;
	
	void Start () 
	{
	}
public void Show()
{
    ShowGold.SetActive(true);	
}
}
