/*
 * Drives a level's finish object: a time level's finish moves left and wraps back to the right
 * edge, and after a win it drifts slowly. InitFinish pushes the level's time settings into
 * GameUIManager and resets the visuals through OnTrolley. OnFinish swaps to the end visuals, and
 * the isWin flag switches Update between its two movement modes.
 */
using UnityEngine;

public class Finish : MonoBehaviour {
	public GameObject xuanwo;
	public GameObject lizi;
	public GameObject xiangzi;
	public GameObject forward;
	public Sprite _sprite;
	public int time;
	public float moveSpeed;
	public bool isTimeLevel;
	public float left;
	public float right;
	public int threeStar;
	public int twoStar;
	/// <summary>
	/// A value of -1 makes every Translate here move toward negative x, which is why the wrap check
	/// compares against left.
	/// </summary>
	private int _direction = -1;
	public bool isWin;
	public UILabel Count;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	    
		if(GameUIManager.instance.isStart&&isTimeLevel&&!isWin)
		{
			// When it passes left, it jumps to x = right, keeping y and z, so the run loops.
			if(transform.localPosition.x<left)
			{
				transform.localPosition = new Vector3(right,transform.localPosition.y,transform.localPosition.z); 
			}
			transform.Translate (_direction * moveSpeed * Time.deltaTime, 0f, 0f);
		}
		if (isWin&&isTimeLevel) {
			// This check repeats every frame while the object stays past left, so both Animators
			// are sent to the "null" state again each frame.
			if (transform.localPosition.x < left) {
				GetComponent<Animator>().Play("null");
				xiangzi.GetComponent<Animator>().Play("null");
			}
			transform.Translate (_direction*0.5f*Time.deltaTime,0f,0f);
		}
	}

	public void InitFinish()
	{
		GameUIManager.instance.isTime = isTimeLevel;
		GameUIManager.instance.timetotal = time;
		// Both branches call OnTrolley first. Only a time level resets getBall, shows the "0/5"
		// count and clock, and writes the starting time.
		if (!isTimeLevel) {
			OnTrolley();
			GameUIManager.instance.clock.gameObject.SetActive (false);
		}else{
			OnTrolley();
			GameUIManager.instance.getBall = 0;
			Count.text = GameUIManager.instance.getBall.ToString()+"/5";
			GameUIManager.instance.clock.gameObject.SetActive (true);
            GameUIManager.instance.remainTime.transform.localScale=new Vector3(1,1,1); 
			GameUIManager.instance.remainTime.color = new Color(0f, 0f, 0f, 1f);
			GameUIManager.instance.remainTime.effectColor = new Color(1f, 1f, 1f, 1f);
			GameUIManager.instance.remainTime.text = ClockTime(time);
		}
	}

	string ClockTime(int _time)
	{
		// Seconds below 10 get their own leading zero. For example, 75 gives "01:15" and 65 gives
		// "01:05".
		if (_time % 60 < 10) {
			return "0"+(_time / 60).ToString () +":0"+ (_time % 60).ToString () ;
		} else {
			return "0"+(_time / 60).ToString () +":"+ (_time % 60).ToString () ;
		}
	}
	void OnFinish()
	{
		GetComponent<Animator> ().enabled = false;
		xuanwo.transform.localPosition = new Vector3 (0f,0f,0f);
		xuanwo.transform.localScale = new Vector3 (75f,75f,0f);
		xuanwo.SetActive (true);
		lizi.SetActive (true);
		xiangzi.GetComponent<Animator> ().enabled = false;
		forward.GetComponent<SpriteRenderer> ().sprite = _sprite;
	}

	/// <summary>
	/// Clears isWin and puts the objects back in their start pose. Only "1" under "gaizi" stays
	/// active, and both "bashou" parts get a z rotation of 0 while keeping their x and y.
	/// </summary>
	public void OnTrolley()
	{
		isWin = false;
		GetComponent<Animator>().enabled = false;
		xuanwo.transform.localPosition = new Vector3 (0f, 8.24f, 0f);
		xuanwo.transform.localScale = new Vector3 (0.75f,0.75f,0f);
		xuanwo.SetActive (true);
		lizi.SetActive (true);
		xiangzi.GetComponent<Animator>().enabled = false;
		xiangzi.transform.localPosition = new Vector3 (0f,-46f,0f);
		xiangzi.transform.Find ("gaizi").Find ("1").gameObject.SetActive (true);
		xiangzi.transform.Find ("gaizi").Find ("2").gameObject.SetActive (false);
		xiangzi.transform.Find ("gaizi").Find ("3").gameObject.SetActive (false);
		xiangzi.transform.Find ("gaizi").Find ("4").gameObject.SetActive (false);

		xiangzi.transform.Find ("bashou1").localEulerAngles = new Vector3 (xiangzi.transform.Find ("bashou1").localEulerAngles.x, xiangzi.transform.Find ("bashou1").localEulerAngles.y, 0);
		xiangzi.transform.Find ("bashou2").localEulerAngles = new Vector3 (xiangzi.transform.Find ("bashou2").localEulerAngles.x, xiangzi.transform.Find ("bashou2").localEulerAngles.y, 0);

	}
}
