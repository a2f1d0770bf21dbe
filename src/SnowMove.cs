/*
 * Lets this object destroy either its parent object or only itself.
 */
using UnityEngine;

public class SnowMove : MonoBehaviour 
{	
	void Start () 
	{
	}

		public void destory()
		{
            Destroy(transform.parent.gameObject);
		}
public void destorymyself()
{
    Destroy(gameObject);
}
}
