/*
 * Each frame, once a ball exists and the game has started, slides this object vertically toward
 * the ball's local y at 100 units per second. It stays still while the gap is within 3 units.
 */
using UnityEngine;

public class Gantanhao : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(GlobalData.instance.ball!=null&&GameUIManager.instance.isStart)
		{
			// The object moves down when it is more than 3 above the ball, and up when it is more
			// than 3 below.
			if((gameObject.transform.localPosition.y-GlobalData.instance.ball.transform.localPosition.y)>3)
			{
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y-Time.deltaTime * 100, gameObject.transform.localPosition.z);
            }
			else if((gameObject.transform.localPosition.y-GlobalData.instance.ball.transform.localPosition.y)<-3)
			{
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + Time.deltaTime * 100, gameObject.transform.localPosition.z);
            }
		}
	}
}
