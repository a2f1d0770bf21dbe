using UnityEngine;

public class MyRotation : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // Skips while paused; speed is degrees per physics step, not per second.
        if (Time.timeScale == 0)
        {
            return;
        }
		transform.Rotate (0, 0, speed );
	}
}
