/*
 * Drives the player ball in a 2D Unity level. Each physics step it finds the nearest entry in
 * point. The Z button attaches the ball to that point in one of three modes chosen by the point's
 * tag: a spring swing, push and pull movement, or a mirror flip. The X button then applies the
 * current mode's action. Collisions and triggers add to collideCount against a per-ball limit from
 * GlobalData, update the ball's sprite and star display, and call LimetDead at the limit or on a
 * lethal object; an active shield, or the one-time isCanOppose flag, can absorb a hit. Init must
 * run before play, since it sizes _distance from point and resets physics and state.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// None is free flight with no attachment. Pingpong, Push and Change are entered from
/// ZFunctionClick or XFunctionPress according to the attached point's tag, and ResetPhysica always
/// returns to None.
/// </summary>
public enum StateType {
	None, Pingpong, Push, Change
};

public class controller : MonoBehaviour {
	public StateType state;
	/// <summary>
	/// Candidates for attachment, scanned every physics step by ballTopointDistance. Init sizes
	/// _distance from this array's length, so the array must not change length after Init without
	/// calling Init again.
	/// </summary>
	public GameObject[] point=new GameObject[0];
	/// <summary>
	/// Parallel to point: index i holds the world distance from the ball to point[i], refreshed by
	/// ballTopointDistance.
	/// </summary>
	private float[] _distance;
	private float AddForce;
	private float gravity;
	private float pullSpeed;
	/// <summary>
	/// Velocity saved by JudgeChange when the ball freezes in Change mode. XChangeFunction mirrors
	/// it, and ResetPhysica restores it on release.
	/// </summary>
	Vector2 curVelocity;
	public GameObject curPoint;
	public GameObject NearPoint;
	/// <summary>
	/// Direction from the ball to the nearest point, refreshed while state is None. Pull moves
	/// along it and Push against it; Pull swaps it for an axis unit vector once the ball settles 47
	/// units from the point.
	/// </summary>
	Vector2 curDirection;
	/// <summary>
	/// Ball-to-nearest-point distance captured while free; JudgePingpong uses it as the spring
	/// length, so the swing starts at the current radius.
	/// </summary>
	float curDistance;
	/// <summary>
	/// True while X is held in Push mode, so pushAndpull calls Push; false calls Pull.
	/// </summary>
	bool isPush;
	Vector2 windRight;
	Vector2 windLeft;
	Vector2 windStright;
	/// <summary>
	/// Set while a hit-handling coroutine runs and cleared 0.2 s later. It stops one contact from
	/// being counted twice by Check, CheckTop, CheckBoss or OnThorn.
	/// </summary>
	bool isCheck;
	/// <summary>
	/// Hits taken this life. It is compared with GlobalData.instance.ballLife[curBall - 1], where
	/// reaching the limit calls LimetDead, and it picks the ball's damage sprite.
	/// </summary>
	[SerializeField]int collideCount;
	GameObject collisionPush;
	public GameObject qiuPengZhuang;
	public GameObject baozha;
	public GameObject AnChun;
	public GameObject SJQ;
	public GameObject ballSprite;
	/// <summary>
	/// Side of the board the ball hit, 1 or -1, set before Check starts; Check and xiaoGuo read it.
	/// </summary>
	int ballPos;
	/// <summary>
	/// Set when an X press in None mode started a push on its own; XFunctionRelease then ends the
	/// push and returns to None.
	/// </summary>
	bool skillpush;
	/// <summary>
	/// Set when a wind trigger applies its force and cleared on leaving the trigger, so each entry
	/// pushes once. If it is still set during Push, FixedUpdate drops to None.
	/// </summary>
	private bool isAddWindForce;
	public int curBall;//current ball kind
	public bool IsShield;//a protect state
	private bool isCanOppose;//if you can oppose thorns
	/// <summary>
	/// Set for the step after FixedUpdate's Push-case wind handling, so OnWind adds no second force
	/// in that same step.
	/// </summary>
	private bool windError;
	/// <summary>
	/// isStay marks a ball standing still in None mode; isstayCheck keeps a second CheckstayBorad
	/// from starting while one waits.
	/// </summary>
	private bool isStay;
	private bool isstayCheck;
	//jump board number add  
	bool isAdd;
	/// <summary>
	/// isInterval is true while X is held in Pingpong mode; isAdd is true during AlertPer's
	/// one-second wait, so a second press starts no parallel loop.
	/// </summary>
	bool isInterval;

	/// <summary>
	/// Picks platform-tuned constants: the iPhone player gets a smaller X force, gravity, pull
	/// speed and wind vectors. Init then applies the chosen gravity, so these must be set first.
	/// </summary>
	void Start () {
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			AddForce=10;
			gravity=0.1f;
			pullSpeed=0.13f;
			windRight=new Vector2(30,30);
			windLeft=new Vector2(-30,30);
			windStright=new Vector2(0,45);
		}else{
			AddForce=11;
			gravity=0.12f;
			pullSpeed=0.15f;
			windRight=new Vector2(35,35);
			windLeft=new Vector2(-35,35);
			windStright=new Vector2(0,50);
		}

		Init();
	}


	/// <summary>
	/// Returns the ball to a free, unattached, undamaged state: gravity restored, velocity zero,
	/// spring joint off, arrow hidden and each point's Light child hidden. It also reads the ball
	/// kind from GlobalData.
	/// </summary>
	public void Init(){
		state =StateType.None;
		curPoint = null;
		NearPoint = null;
		// Re-sized on every Init so it matches point even if the level swapped its points.
		_distance = new float[point.Length];
		isPush = false;
		IsShield = false;
		isStay = false;
		isstayCheck = false;
		collideCount = 0;
		//init ball
		gameObject.GetComponent<Rigidbody2D>().gravityScale =gravity;
		gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
		gameObject.GetComponent<SpringJoint2D>().enabled=false;
		//init ballArrow
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		//init ballSoird
		gameObject.transform.GetChild(1).gameObject.SetActive(true);
		//change star
		GameUIManager.instance.OnStarGame(0);
		//init Lighter
		for (int z = 0; z < point.Length; z++) {
			for (int y = 0; y < point[z].transform.childCount; y++) {
				if (point[z].transform.GetChild(y).name=="Light") {
					point[z].transform.GetChild(y).gameObject.SetActive(false);
				}
			}
		}
		//change ball color
		string tem = GlobalData.instance.currentUseBall;
		// The kind is the text after the letter m: "item3".Split('m') gives ["ite", "3"], so
		// curBall = 3. A name with no m or no number after it throws here.
		curBall = int.Parse(tem.Split('m')[1]);
		// Only ball kind 2 starts able to survive one thorn or juzi contact; OnThorn and CheckBoss
		// use the flag up.
		if (curBall ==2) {
			isCanOppose=true;
		}else{
			isCanOppose=false;
		}

		//change ball texture
		destoyDunXiaoguo();
		changeTex();
    }

	/// <summary>
	/// Shows the arrow (child 0) while attached and aims it at curPoint, or at NearPoint if there
	/// is no curPoint. Its y scale is (distance - 19) / 40: a distance of 59 gives 1, 19 gives 0,
	/// and anything under 19 gives a negative scale.
	/// </summary>
	void Update () {
		if(!GameUIManager.instance.isStart){
			return;
		}
		if(state!=StateType.None){
			//update ballArrow
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			//ballArrow follow point with some transform
			float d;
			if (curPoint!=null) {
				gameObject.transform.GetChild(0).LookAt(new Vector3(curPoint.transform.position.x, curPoint.transform.position.y, 0));
				float distance=Vector3.Distance(new Vector3(curPoint.transform.localPosition.x, curPoint.transform.localPosition.y, curPoint.transform.localPosition.z),gameObject.transform.localPosition);
				d=(distance-19)/40;
			}else{
				gameObject.transform.GetChild(0).LookAt(new Vector3(NearPoint.transform.position.x, NearPoint.transform.position.y, 0));
				float distance=Vector3.Distance(new Vector3(NearPoint.transform.localPosition.x, NearPoint.transform.localPosition.y, NearPoint.transform.localPosition.z),gameObject.transform.localPosition);
				d=(distance-19)/40;
			}
			//set arrow length
			gameObject.transform.GetChild(0).GetChild(0).transform.localScale =new Vector3(gameObject.transform.GetChild(0).GetChild(0).transform.localScale.x,d, gameObject.transform.GetChild(0).GetChild(0).transform.localScale.z);
		}else{
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Order matters: pushAndpull moves the ball first, then ballTopointDistance refreshes
	/// NearPoint and curDirection from the new position, and only then do the per-state checks run.
	/// </summary>
	void FixedUpdate(){
		if(!GameUIManager.instance.isStart){
			return;
		}
		pushAndpull();
		ballTopointDistance();
		switch (state) {
		case StateType.None:
			//ball in the limet still limet
			if (transform.localPosition.x < -410 || transform.localPosition.x > 410) {
				LimetDead ();
			}
			windError=false;
	            break;
		case StateType.Pingpong:
			// Sets hx1RotateSpeed from the sign of GlobalData.instance.ball's horizontal velocity
			// relative to curPoint: -5 when it moves left while right of the point, and 5 when it
			// moves right while left of it. At an exact zero x velocity it sets 0, and a full stop
			// also gets a nudge from ballVelocity.
			if (curPoint!=null) {
				//hx1 turn with ball velocity not point
				if (GlobalData.instance.ball.GetComponent<Rigidbody2D> ().velocity.x < 0 && GlobalData.instance.ball.transform.localPosition.x>curPoint.transform.localPosition.x) {
					GameUIManager.instance.hx1RotateSpeed=-5;
				}else if(GlobalData.instance.ball.GetComponent<Rigidbody2D> ().velocity.x >0&& GlobalData.instance.ball.transform.localPosition.x<curPoint.transform.localPosition.x){
					GameUIManager.instance.hx1RotateSpeed=5;
				}else if(GlobalData.instance.ball.GetComponent<Rigidbody2D> ().velocity.x ==0){
					GameUIManager.instance.hx1RotateSpeed=0;
					if (GlobalData.instance.ball.GetComponent<Rigidbody2D> ().velocity.y ==0) {
						ballVelocity();
					}
				}
			}
			windError=false;
			break;
		case StateType.Push:
			// Wind force still flagged while in Push: the code leaves Push for None, marks
			// windError, and gives a fixed upward push. ResetPhysica inside TriggerStayAddWind
			// then sees None, so no Change velocity is restored.
			if(isAddWindForce){
				Debug.LogWarning("Push Add wind Error.");
				state=StateType.None;
				windError=true;
				TriggerStayAddWind();
			}else{
				windError=false;
			}
			break;
		case StateType.Change:
			windError=false;
			break;
		default:
			break;
		}
		//if ball stop fix it
		if(state==StateType.None){
			if(GetComponent<Rigidbody2D>().velocity.x==0&&GetComponent<Rigidbody2D>().velocity.y==0){
				isStay=true;
				if(!isstayCheck&&gameObject.activeSelf){
					StartCoroutine(CheckstayBorad());
				}
			}else{
				isStay=false;
			}
		}else{
			isStay=false;
		}
	}

	/// <summary>
	/// The isstayCheck flag lets only one waiting check exist at a time. After 0.1 s, if the ball
	/// has moved, nothing happens. Otherwise Check runs with zero velocity, a horizontal board and
	/// ballPos 1, so one hit is counted (unless shielded) and the velocity becomes (0, 0.7),
	/// because 0 &lt; 0.7.
	/// </summary>
	IEnumerator CheckstayBorad(){
		isstayCheck=true;
		yield return new WaitForSeconds(0.1f);
		if(!isStay){
			isstayCheck=false;
			yield break;
		}else{
			isstayCheck=false;
		}
		ballPos=1;
		StartCoroutine(Check(new Vector2(0,0),true));
	}

	/// <summary>
	/// Puts the ball back in free flight with gravity, clears its vertical velocity and adds an
	/// upward force of (0, 30). Clearing isAddWindForce lets the next wind entry push again.
	/// </summary>
	void TriggerStayAddWind(){
		if(GlobalData.instance.isSoundOn){
			AudioManager.instance.Play("Wind");
		}
		ResetPhysica();
		gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x,0);
		gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
		gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,30));
		isAddWindForce=false;
	}

	//if is drag push and pull
	void pushAndpull()
	{
		if (state == StateType.Push) {
			if (isPush) {
				Push ();
			} else {
				Pull ();
			}
		}
	}


	/// <summary>
	/// Toggles attachment. In None mode it attaches to NearPoint by that point's tag; in any other
	/// mode it detaches. Distances are refreshed first so NearPoint reflects the ball's current
	/// position, which requires at least one entry in point.
	/// </summary>
	public void ZFunctionClick()
	{
		if(!GameUIManager.instance.isStart){
		return;
		}
		ballTopointDistance();
		//if ball point(function Z)
		if (state == StateType.None) {
			if (GlobalData.instance.isSoundOn) {
				AudioManager.instance.Play ("GetBall");
			}
			//get most near ball area
			curPoint = NearPoint;
			GameUIManager.instance.SkillBtnClick ();
			switch (curPoint.transform.tag) {
			case "pingpong":
				JudgePingpong ();
				break;
			case "push":
				JudgePush ();
				break;
			case "change":
				JudgeChange();
				// Ball kind 1 gets zero trail time while in Change mode; BreakConnect sets the
				// trail back to 0.5.
				if (curBall==1) {
					Item1TrailTime(0f);
				}
				break;
			default:
				print ("poject error");
				break;
			}
		}else{
			//cancle connect
			BreakConnect ();
		}
	}

	//cancle connect
	void BreakConnect(){
		//if ball get nothing return
		if (curPoint==null) {
			return;
		}
		//lighter Idle
		curPoint.GetComponent<Animator>().Play(curPoint.tag+"Idleback");
		//reset
		switch (curPoint.transform.tag) {
		// Stopping Pingpong clears isInterval and isAdd, so a running AlertPer does not schedule
		// itself again.
		case "pingpong":
			isInterval=false;
			isAdd=false;
			GameUIManager.instance.hx1RotateSpeed=0;
			break;
		case "push":
			if (GlobalData.instance.isSoundOn) {
				AudioManager.instance.StopPlay ("Push");
			}
			break;
		case "change":
			if (curBall==1) {
				Item1TrailTime(0.5f);
			}
			break;
		default:
			print ("poject error");
			break;
		}
		//rest ball and Z button and X button color
		ResetPhysica ();
		//cancle spring joint component
		gameObject.GetComponent<SpringJoint2D>().enabled=false;
		GameUIManager.instance.SkillBtnCancelClick ();
	}

	/// <summary>
	/// X only acts on a click in Change mode, where it mirrors the ball across the point.
	/// </summary>
	public void XFunctionClick()
	{
		if (state == StateType.Change) {
			XChangeFunction ();
		}
	}

	/// <summary>
	/// X held down. When free beside a push point it starts a push on its own (isPush true, so the
	/// ball moves away). In Pingpong it starts the repeating one-second force. In Push it switches
	/// from pulling to pushing.
	/// </summary>
	public void XFunctionPress()
	{
		if(!GameUIManager.instance.isStart){
		return;
		}
		switch (state) {
		case StateType.None:
			if (NearPoint.transform.tag == "push") {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("Push");
					// Looping the Push clip is attempted only when AudioManager finds it; any
					// exception from setting loop is only logged.
					if (AudioManager.instance.isClipAt("Push") != null) {
						try{
							AudioManager.instance.isClipAt("Push").loop=true;
						}catch{
							Debug.LogWarning("Push can not Loop");
						}
					}
				}
				curPoint = NearPoint;
				skillpush = true;
					isPush = true;
				state = StateType.Push;
				gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
				gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
				GameUIManager.instance.SkillBtnPres();
					// On level 20 before its teaching flag is saved, the teaching manager is told
					// the push is active; XFunctionRelease clears this again.
					if (GlobalData.instance.is20Teached == false && 20 == GlobalData.instance.level) {
						TeachManager.instance.is20_PPower = true;
					}
			}
			break;
		case StateType.Pingpong:
			isInterval=true;
			if(!isAdd){
				StartCoroutine("AlertPer");
			}
			break;
		case StateType.Push:
			isPush=true;
			GameUIManager.instance.SkillBtnPres();
			break;
		case StateType.Change:
			break;
		}
	}

	/// <summary>
	/// X released. A push started by XFunctionPress in None mode ends completely and sets state to
	/// None, so the switch below then takes the None case. Otherwise Pingpong stops repeating and
	/// Push goes back to pulling.
	/// </summary>
	public void XFunctionRelease()
	{
		if(skillpush)
		{
			if (GlobalData.instance.isSoundOn) {
				AudioManager.instance.StopPlay ("Push");
			}
			if (GlobalData.instance.is20Teached == false && 20 == GlobalData.instance.level) {
				TeachManager.instance.is20_PPower = false;
			}
			ResetPhysica ();
			state = StateType.None;
			skillpush = false;
			GameUIManager.instance.SkillBtnReles();
		}
		switch (state) {
		case StateType.None:
			break;
		case StateType.Pingpong:
			isInterval=false;
			isAdd=false;
			GameUIManager.instance.SkillBtnReles();
			break;
		case StateType.Push:
			isPush=false;
			GameUIManager.instance.SkillBtnReles();
			break;
		case StateType.Change:
			GameUIManager.instance.SkillBtnReles();
			break;
		}
	}

	//judge pingpong
	void JudgePingpong()
	{
		state=StateType.Pingpong;
		isPush = false;
		gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x,0);
		gameObject.GetComponent<SpringJoint2D>().enabled = true; 
		gameObject.GetComponent<SpringJoint2D>().connectedBody = curPoint.GetComponent<Rigidbody2D>();
		gameObject.GetComponent<SpringJoint2D>().distance = curDistance;
	}

	//judge push
	void JudgePush()
	{
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("Push");
			if (AudioManager.instance.isClipAt("Push") != null) {
				try{
					AudioManager.instance.isClipAt("Push").loop=true;
				}catch{
					Debug.LogWarning("Push can not Loop");
				}
			}
		}
		state=StateType.Push;
		isPush=false;
		gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
	}

	//judge change
	void JudgeChange()
	{
		state=StateType.Change;
		isPush=false;
		//judge direction
		if (gameObject.GetComponent<Rigidbody2D>().velocity.x==0&&gameObject.GetComponent<Rigidbody2D>().velocity.y==0) {
			LimetDead ();
		}else{
			curVelocity= (gameObject.GetComponent<Rigidbody2D>().velocity.y == Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.y)) ? new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x, 0.1f) : new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x, -0.1f);
			gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		}
		gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
	}

	//reset physica
	void ResetPhysica()
	{
		gameObject.GetComponent<Rigidbody2D>().gravityScale
			=gravity;
		if (state == StateType.Change) {
			gameObject.GetComponent<Rigidbody2D>().velocity = curVelocity;
			gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
		}
		state = StateType.None;
	}

	/// <summary>
	/// Beyond 48 units the ball moves toward the point along curDirection at pullSpeed. Within 48
	/// it slides 1 unit per step to a spot 47 units above, below, right or left of the point,
	/// whichever side it is on, then stops and aims curDirection at the point.
	/// </summary>
	void Pull(){
		if (Vector3.Distance(new Vector3(curPoint.transform.localPosition.x, curPoint.transform.localPosition.y, curPoint.transform.localPosition.z), gameObject.transform.localPosition) > 48) {
			gameObject.transform.Translate(curDirection.normalized * pullSpeed * Time.deltaTime);
			gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
		} else {
			gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
			//judge ball direction
			if (gameObject.transform.localPosition.y > curPoint.transform.localPosition.y + 40) {
				if(gameObject.transform.localPosition.y>=(curPoint.transform.localPosition.y+47)){
					gameObject.GetComponent<Rigidbody2D>().velocity= new Vector2(0,0);
					gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
					// From here on, Push moves the ball straight up, away from the point, because
					// Push translates against curDirection.
					curDirection=new Vector2(0,-1);
				}else{
					// Lerp with t = 1 returns its end value, so this is simply y + 1. A ball at
					// point.y + 44 that is left of the point moves to y + 45 and x + 1.
					float temy=Mathf.Lerp(gameObject.transform.localPosition.y ,transform.localPosition.y+1,1f);
					float temx;
					if (gameObject.transform.localPosition.x<curPoint.transform.localPosition.x) {
						temx=Mathf.Lerp(gameObject.transform.localPosition.x ,gameObject.transform.localPosition.x+1,1f);
					}else{
						temx=Mathf.Lerp(gameObject.transform.localPosition.x ,gameObject.transform.localPosition.x-1,1f);
					}
					gameObject.transform.localPosition=new Vector3(temx,temy,gameObject.transform.localPosition.z);
				}
			} else if (gameObject.transform.localPosition.y < curPoint.transform.localPosition.y - 40) {
				if(gameObject.transform.localPosition.y<=(curPoint.transform.localPosition.y-47)){
					gameObject.GetComponent<Rigidbody2D>().velocity= new Vector2(0,0);
					gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
					curDirection=new Vector2(0,1);
				}else{
					float temy=Mathf.Lerp(gameObject.transform.localPosition.y ,transform.localPosition.y-1,1f);
					float temx;
					if (gameObject.transform.localPosition.x<curPoint.transform.localPosition.x) {
						temx=Mathf.Lerp(gameObject.transform.localPosition.x ,gameObject.transform.localPosition.x+1,1f);
					}else{
						temx=Mathf.Lerp(gameObject.transform.localPosition.x ,gameObject.transform.localPosition.x-1,1f);
					}
					gameObject.transform.localPosition=new Vector3(temx,temy,gameObject.transform.localPosition.z);
				}
			} else if (gameObject.transform.localPosition.x > curPoint.transform.localPosition.x) {
				if(gameObject.transform.localPosition.x>=(curPoint.transform.localPosition.x+47)){
					gameObject.GetComponent<Rigidbody2D>().velocity= new Vector2(0,0);
					gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
					curDirection=new Vector2(-1,0);
				}else{
					float temx=Mathf.Lerp(gameObject.transform.localPosition.x ,gameObject.transform.localPosition.x+1,1f);
					float temy;
					if (gameObject.transform.localPosition.y>curPoint.transform.localPosition.y) {
						temy=Mathf.Lerp(gameObject.transform.localPosition.y ,gameObject.transform.localPosition.y-1,1f);
					}else{
						temy=Mathf.Lerp(gameObject.transform.localPosition.y ,gameObject.transform.localPosition.y+1,1f);
					}
					gameObject.transform.localPosition=new Vector3(temx,temy,gameObject.transform.localPosition.z);
				}
			} else  {
				if(gameObject.transform.localPosition.x<=(curPoint.transform.localPosition.x-47)){
					gameObject.GetComponent<Rigidbody2D>().velocity= new Vector2(0,0);
					gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
					curDirection=new Vector2(1,0);
				}else{
					float temx=Mathf.Lerp(gameObject.transform.localPosition.x ,gameObject.transform.localPosition.x-1,1f);
					float temy;
					if (gameObject.transform.localPosition.y>curPoint.transform.localPosition.y) {
						temy=Mathf.Lerp(gameObject.transform.localPosition.y ,gameObject.transform.localPosition.y-1,1f);
					}else{
						temy=Mathf.Lerp(gameObject.transform.localPosition.y ,gameObject.transform.localPosition.y+1,1f);
					}
					gameObject.transform.localPosition=new Vector3(temx,temy,gameObject.transform.localPosition.z);
				}
			}
		}
	}

	/// <summary>
	/// Moves opposite to curDirection at pullSpeed with no distance limit, so the ball keeps moving
	/// away for as long as X is held.
	/// </summary>
	void Push(){
		
		gameObject.transform.Translate(curDirection.normalized * -pullSpeed * Time.deltaTime);
	}

	//every 1s wind add force
	IEnumerator AlertPer(){
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("XFunc");
		}
		isAdd=true;
		XPingpongFunction();
		yield return new WaitForSeconds(1f);
		isAdd=false;
		if (isInterval&&!isAdd) {
			StartCoroutine ("AlertPer");
		}
	}

	//x have press and press wind Pingpong add
	void XPingpongFunction()
	{
		//wind ball change color
		GameUIManager.instance.SkillBtnPres();
		if (gameObject.GetComponent<Rigidbody2D>().velocity.x > 0) {
			gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(AddForce, 0));
		} else {
			gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-AddForce, 0));
		}
	}

	/// <summary>
	/// Reflects the ball's x across the point: temx = 2 * point.x - x, so a point at 100 and a ball
	/// at 80 gives 120. The saved horizontal velocity is negated and its vertical part set to 0, so
	/// release resumes in the opposite direction.
	/// </summary>
	void XChangeFunction()
	{
		//wind ball change color
		GameUIManager.instance.SkillBtnPres();
		//change ball
		float temx=curPoint.transform.localPosition.x*2-transform.localPosition.x;
		transform.localPosition=new Vector3(temx,transform.localPosition.y ,transform.localPosition.z);
		curVelocity=new Vector2(-curVelocity.x,0);
	}

	//ball to the hole distance and point follow ball
	void ballTopointDistance(){
		if (point.Length == 0||!GameUIManager.instance.isStart) {
			return;
		}
		for (int i = 0; i < point.Length; i++) {
			_distance [i] = Vector3.Distance (point[i].transform.position, gameObject.transform.position);
		}
		//distance cmopare ,allocation lightnum
		float tem = _distance [0];
		int light = 0;
		for (int i = 0; i < _distance.Length; i++) {
			if (_distance[i] < tem) {
				tem = _distance [i];
				light = i;
			}
		}
		NearPoint = point [light];

		if (NearPoint == null) {
			//Ball hot area can not be rotation  
			NearPoint.transform.localRotation=Quaternion.identity;
			//let curDisstance ==spring joint distance()
			curDistance = tem;
			//set up default curDirection in PULL and Push 
			float direX = point [light].transform.position.x - NearPoint.transform.position.x;
			float direY = point [light].transform.position.y - NearPoint.transform.position.y;
			curDirection = new Vector2 (direX, direY);
		}

		//Load Ball, change z name, ball's z button name when ball is loading
		if (state == StateType.None) {
			gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
			curDistance = tem;
			curDirection = new Vector2 (point [light].gameObject.transform.position.x - gameObject.transform.position.x, point [light].gameObject.transform.position.y - gameObject.transform.position.y);
			if (NearPoint.tag == "push") {
				GameUIManager.instance.SkillBtnClick ();
			} else {
				GameUIManager.instance.SkillBtnCancelClick ();
			}
		}
	}

	/// <summary>
	/// Collisions are ignored once the game has stopped. Any board, top, boss or wall contact also
	/// detaches the ball from its point.
	/// </summary>
	void OnCollisionEnter2D(Collision2D obj)
	{
		//if game is over collider cannot work
		if(!GameUIManager.instance.isStart){
			return;
		}
		if (obj.gameObject != null) {
			//judge ball collide with push
			if (obj.transform.tag == "push") {
				collisionPush=obj.gameObject;
				if (state ==StateType.None) {
					if (collisionPush.gameObject != null) {
						if (collisionPush.gameObject.name != obj.gameObject.name) {
							collisionPush=obj.gameObject;
							gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
						}
					}else{
						collisionPush=obj.gameObject;
						gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
					}
				}
			}
			if (obj.transform.name == "Board") {
				
				// The velocity is captured at contact so Check can adjust it from the impact
				// values.
				Vector2 tem = gameObject.GetComponent<Rigidbody2D> ().velocity;
				bool isHeng =false;
				// For a horizontal board, ballPos is 1 when the board is at or below the ball and
				// -1 when it is above. For a vertical board ("shu"), ballPos is -1 when the board
				// is at or left of the ball and 1 when it is right.
				if (obj.transform.tag == "ground") {
					isHeng = true;
					if(isCheck==false)
					{
						if (obj.transform.position.y <= transform.position.y) {
							ballPos = 1;
						} else {
							ballPos = -1;
						}
						StartCoroutine (Check (tem, isHeng));
					}
				}
				if (obj.transform.tag == "shu") {
					isHeng = false;
					if(isCheck==false)
					{
						if (obj.transform.position.x <= transform.position.x) {
							ballPos = -1;
						} else {
							ballPos = 1;
						}
						StartCoroutine (Check (tem, isHeng));
					}
				}
				if (state != StateType.None) {
					BreakConnect ();
				}
			} else if (obj.transform.tag == "qiang") {
				LimetDead ();
			} else if (obj.transform.tag == "Top") {
				//only Push to have a effect
				if(state==StateType.Push)
				{
					// Only a push in progress has a looping Push sound to stop here.
					if (GlobalData.instance.isSoundOn) {
						foreach (AudioSource item in AudioManager.instance.audioSource) {
							if (item.clip!=null && item.clip.name == "Push") {
								item.Stop();
								try{
									item.loop=false;
								}catch{
									Debug.LogWarning("Push loop cannot equals false");
								}
							}
						}
					}
				}
				if(isCheck==false)
				{	
					// The collided object's name ("Up", "Down", "Right" or "Left") picks the
					// bounce in CheckTop.
					StartCoroutine (CheckTop (obj.transform.name));
				}
				if (state != StateType.None) {
					BreakConnect ();
				}
			}
			//collider boss robot
			else if (obj.transform.tag == "boss") {
				//only Push to have a effect
				if (state == StateType.Push) {
					if (GlobalData.instance.isSoundOn) {
						foreach (AudioSource item in AudioManager.instance.audioSource) {
							if (item.clip != null && item.clip.name == "Push") {
								item.Stop ();
								try {
									item.loop = false;
								} catch {
									Debug.LogWarning ("Push loop cannot equals false");
								}
							}
						}
					}
				}
				if (isCheck == false) {	
					StartCoroutine (CheckBoss (obj.transform.name));
				}
				if (state != StateType.None) {
					BreakConnect ();
				}
			}
		}
	}

	/// <summary>
	/// Death sequence. isCheck is cleared here because StopAllCoroutines below also stops any
	/// Check, CheckTop or CheckBoss still waiting, including one that called this method, and those
	/// would otherwise clear it.
	/// </summary>
	public void LimetDead()
	{
		GameUIManager.instance.CloseRoket();
		//Dead then Cancel connect
		qiuBaozha();
		isCheck = false;
		BreakConnect ();
		GameUIManager.instance.isStart = false;
		for (int i = 0; i < point.Length; i++) {
			point[i].GetComponent<isSelfLight>().CloseLight();
		}
		//2 item if have time and then gaming continue
		if (GameUIManager.instance.isTime&& GameUIManager.instance.timetotal>0) {
			//HX animation
			CameraFollow.instance.HXAniCameraReturn();		
			GameUIManager.instance.OnStop();
			transform.GetChild(0).gameObject.SetActive(false);
		} else {
			//give a ball
            collideCount = GlobalData.instance.ballLife[curBall - 1];
			GameUIManager.instance.OnStarGame(collideCount);
			gameObject.GetComponent<Rigidbody2D>().velocity= new Vector2(0, 0);
			//PopUp Add a ball
			GameUIManager.instance.lose();
			transform.GetChild(0).gameObject.SetActive(false);
		}
		GameUIManager.instance.SkillBtnCancelClick();
		GameUIManager.instance.hx1RotateSpeed = 0;
		// This also ends ShieldTime and AlertPer. The ball is then frozen as a trigger and
		// deactivated until the next Init.
		StopAllCoroutines();
		gameObject.GetComponent<Rigidbody2D>().gravityScale
			=0;
		gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
		gameObject.GetComponent<CircleCollider2D>().isTrigger =true;
		gameObject.SetActive(false);
	}

	//ball and board collision effect
	void xiaoGuo(int posY)
	{
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("BallUp");
		}
		GameObject light= Instantiate (qiuPengZhuang, transform.position, Quaternion.identity) as GameObject;
		light.transform.parent = GameUIManager.instance.Yanwu.transform;
		if (posY < 0) {
			light.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 20, 0);
		} else {
			light.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, 0);
		}
		light.transform.localScale = new Vector3(110, 110, 0);
		Destroy(light, 1f);
	}
		
	/// <summary>
	/// Spawns the death effects under Yanwu: an extra effect for the balls named item4 and item1,
	/// then the common one, which lasts 0.6 s.
	/// </summary>
	void qiuBaozha()
	{
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("Bomb");
		}
		if (NearPoint != null) {
			NearPoint.GetComponent<Animator>().Play(NearPoint.transform.tag+"Idleback");
		}


		if (GlobalData.instance.currentUseBall == "item4") {
			GameObject light4 = Instantiate (AnChun, transform.position, Quaternion.identity) as GameObject;
			light4.transform.parent = GameUIManager.instance.Yanwu.transform;
			light4.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 5, 0);
			light4.transform.localScale = new Vector3 (1, 1, 1);
			Destroy (light4, 1.25f);
		}
		if (GlobalData.instance.currentUseBall == "item1") {
			GameObject light4 = Instantiate (SJQ, transform.position, Quaternion.identity) as GameObject;
			light4.transform.parent = GameUIManager.instance.Yanwu.transform;
			light4.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 5, 0);
			light4.transform.localScale = new Vector3 (1, 1, 1);
			Destroy (light4, 1f);
		}
        
		GameObject light3 = Instantiate (baozha, transform.position, Quaternion.identity) as GameObject;
		light3.transform.parent = GameUIManager.instance.Yanwu.transform;
		light3.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0);
		light3.transform.localScale = new Vector3 (115, 115, 1);
		Destroy (light3, 0.6f);
	}

	/// <summary>
	/// Board hit. A shield absorbs it, ending the shield and its timer without counting. Otherwise
	/// the hit is counted. Under the limit, the ball gets an effect and a velocity tweak; at the
	/// limit it dies. The isCheck gate holds for 0.2 s.
	/// </summary>
	IEnumerator Check(Vector2 angle, bool isHeng){
		isCheck = true;
		if (IsShield) {
            IsShield = false;
            destoyDunXiaoguo();
            StopCoroutine ("ShieldTime");
        }else {
			collideCount++;
        }
        
		GameUIManager.instance.OnStarGame (collideCount);
		if (collideCount < GlobalData.instance.ballLife [curBall - 1]) {
				xiaoGuo (ballPos);

			if (isHeng) {
				switch (ballPos) {
				case 1:
					// Bouncing off the top of a floor lifts the vertical velocity to at least 0.7;
					// an impact already at 0.7 or more is left to physics.
					if (angle.y<0.7f) {
						gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(angle.x, 0.7f);
					}
					break;
				case -1:
					gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(angle.x,-0.1f);
					break;
				}
			} else {
				switch (ballPos) {
				case 1:
					// Against a wall the ball is pushed 0.3 away from it: a wall on the right
					// (ballPos 1) gives an x velocity of -0.3.
					gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-0.3f, gameObject.GetComponent<Rigidbody2D>().velocity.y);
					break;
				case -1:
					gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0.3f, gameObject.GetComponent<Rigidbody2D>().velocity.y);
					break;
				}
			}
			// The first and second hits change the sprite. Later hits under the limit only play a
			// sound, because changeTex has no image beyond 2.
			if (collideCount == 1) {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("hit1");
				}
				changeTex ();
			} else if (collideCount == 2) {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("hit2");
				}
				changeTex ();
			} else {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("hit2");
				}
			}
		} else {
			LimetDead ();
		}
		yield return new WaitForSeconds (0.2f);
		isCheck = false;
	}
		
	/// <summary>
	/// Robot contact, called from OnTriggerEnter2D for "yuan". A shield absorbs it; otherwise a hit
	/// is counted and the ball dies at the limit. It has no isCheck gate, so each call counts.
	/// </summary>
	public void checkJQR(){
	if (GlobalData.instance.isSoundOn) {
		AudioManager.instance.Play ("robot");
	}
		if (IsShield) {
			IsShield = false;
			destoyDunXiaoguo();
			StopCoroutine ("ShieldTime");
		}else {
			GameUIManager.instance.Generate.GetComponent<Generate>().GenerateBaiguang();
			collideCount++;
			changeTex ();
		}
		GameUIManager.instance.OnStarGame (collideCount);
		if (collideCount >= GlobalData.instance.ballLife [curBall - 1]) {
			LimetDead ();
		}
	}

	/// <summary>
	/// Same counting and limit rules as Check, but the bounce comes from the object's name: "Up"
	/// sets y velocity to 0.5, "Right" and "Left" add ±0.3 to x, and "Down" changes nothing.
	/// </summary>
	IEnumerator CheckTop(string dri){
		isCheck = true;
		if (IsShield) {
			IsShield = false;
			destoyDunXiaoguo();
			StopCoroutine ("ShieldTime");
		} else {
			collideCount++;
		}
		GameUIManager.instance.OnStarGame (collideCount);

		if (collideCount < GlobalData.instance.ballLife [curBall - 1]) {
				xiaoGuo(ballPos);
			switch (dri) {
			case "Up":
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x,0.5f);
				break;
			case "Down":
				break;
			case "Right":
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x+0.3f,gameObject.GetComponent<Rigidbody2D>().velocity.y);
				break;
			case "Left":
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x-0.3f,gameObject.GetComponent<Rigidbody2D>().velocity.y);
				break;
			default:
				Debug.Log("UnKnow.");
				break;

			}
			if (collideCount == 1) {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("hit1");
				}
				changeTex ();
			} else if (collideCount == 2) {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("hit2");
				}
				changeTex ();
			} else {
				if (GlobalData.instance.isSoundOn) {
					AudioManager.instance.Play ("hit2");
				}
			}
		} else {
			LimetDead ();
		}
		yield return new WaitForSeconds (0.2f);
		isCheck = false;
	}

	/// <summary>
	/// The tag test (wind or boss) and the name test below are separate, so one object can trigger
	/// both.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject != null) {

			//if ball in the wind collider
			if (other.transform.tag == "wind") {
				OnWind (other.gameObject);
			}else if (other.transform.tag == "boss") {
				//only Push to have a effect
					if (state == StateType.Push) {
						if (GlobalData.instance.isSoundOn) {
							foreach (AudioSource item in AudioManager.instance.audioSource) {
								if (item.clip != null && item.clip.name == "Push") {
									item.Stop ();
									try {
										item.loop = false;
									} catch {
										Debug.LogWarning ("Push loop cannot equals false");
									}
								}
							}
						}
					}
				if (isCheck == false) {	
					StartCoroutine (CheckBoss (other.transform.name));
				}
				if (state != StateType.None) {
					BreakConnect ();
				}
			}
			//if ball is arrive
			if (other.transform.name == "Finish") {
				BreakConnect ();
				// Stars from hits taken: 0 hits gives 3, 1 gives 2, and any more gives 1.
				if (collideCount == 0) {
					GameUIManager.instance.starCount = 3;
				} else if (collideCount == 1) {
					GameUIManager.instance.starCount = 2;
				} else {
					GameUIManager.instance.starCount = 1;
				}
				OnFinish ();
	
			} else if (other.transform.name == "Gouwuche") {
				OnTrolley ();
			} else if (other.transform.name == "gold") {
				checkGold (other.gameObject);
			} else if (other.transform.name == "Thorns" || other.transform.name == "Thorns1") {
				OnThorn (other.gameObject);
			} else if (other.gameObject.name == "jqr") {
				// The robot's collider is turned off after the first contact so it fires once.
				other.GetComponent<RobotManager> ().TriggerEnter2DJQR ();
				other.GetComponent<CircleCollider2D> ().enabled = false;
			} else if (other.gameObject.name == "yuan") {
				other.GetComponent<RobotManager> ().TriggerEnter2DYuan ();
				checkJQR ();
				other.GetComponent<CircleCollider2D> ().enabled = false;
			}
		}
	}

	/// <summary>
	/// The wind sound always plays, but force is added only in None or Pingpong mode and only on
	/// the first entry. The vertical velocity is zeroed first so each wind gives the same lift. A
	/// wind name matching no case still sets the flag, without adding force.
	/// </summary>
	void OnWind(GameObject other){
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("Wind");
		}
		if (state == StateType.None || state == StateType.Pingpong) {
			//The first time in the wind add force
			if(isAddWindForce==false&&!windError){
				isAddWindForce = true;
				//clean Y Velocity
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x,0);
				gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
				if (other.transform.name == "wind_right") {
					gameObject.GetComponent<Rigidbody2D>().AddForce(windRight);
				}
				if (other.transform.name == "wind_left") {
					gameObject.GetComponent<Rigidbody2D>().AddForce(windLeft);
				}
				if (other.transform.name == "wind_up") {
					gameObject.GetComponent<Rigidbody2D>().AddForce(windStright);
				}
			}
		}
	}

	/// <summary>
	/// Win path: stops the game and hides the ball. On level 20 the teaching step runs once, and
	/// its flag is saved so it never repeats.
	/// </summary>
	void OnFinish(){
		//popup animation
		GameUIManager.instance.OnWin();
		//close aim line and Game
		GameUIManager.instance.CloseRoket ();
		GameUIManager.instance.isStart = false;
		state=StateType.None;
		transform.GetChild(0).gameObject.SetActive(false);
		gameObject.SetActive(false);
		if (GlobalData.instance.level == 20 && !GlobalData.instance.is20Teached) {
				TeachManager.instance.Power ();
				GlobalData.instance.is20Teached = true;
				GlobalData.instance.SaveTeach ();
			}
	}

	/// <summary>
	/// Any hit taken loses three-star eligibility. getBall counts deliveries: below 4 the count
	/// shows as "n/5" and play pauses for the next ball. At 4 the delivery becomes the fifth, shows
	/// "5/5", sets stars and wins.
	/// </summary>
	void OnTrolley(){
        GameUIManager.instance.CloseRoket();
		if (collideCount != 0) {
			GameUIManager.instance.is3Star=false;
		}
		if (GameUIManager.instance.getBall < 4) {
			BreakConnect ();
			GameUIManager.instance.getBall++;
			GameUIManager.instance.Generate.GetComponent<Generate>().LevelPrefab[GlobalData.instance.level-1].gameObject.GetComponent<LevelManager>().finish.GetComponent<Finish>().Count.text = GameUIManager.instance.getBall.ToString() + "/5";
			GameUIManager.instance.playGouAni();
			GameUIManager.instance.isStart =false;
			GameUIManager.instance.OnStop();
			transform.GetChild (0).gameObject.SetActive (false);
			gameObject.SetActive (false);
		} else {
			//win
			BreakConnect ();
			GameUIManager.instance.getBall++;
			GameUIManager.instance.Generate.GetComponent<Generate>().LevelPrefab[GlobalData.instance.level-1].gameObject.GetComponent<LevelManager>().finish.GetComponent<Finish>().Count.text = GameUIManager.instance.getBall.ToString() + "/5";
			StarTrolley ();
			GameUIManager.instance.isStart = false;
			GameUIManager.instance.OnStop ();
            GameUIManager.instance.OnWin ();
			transform.GetChild (0).gameObject.SetActive (false);
			gameObject.SetActive (false);
		}
	}


	//change star when you get gold
	void StarTrolley()
	{
		if (GameUIManager.instance.finishPoint.gameObject == null) {
			return;
		}

		if (GameUIManager.instance.timetotal>=GameUIManager.instance.finishPoint.GetComponent<Finish> ().threeStar) {
			if (GameUIManager.instance.is3Star) {
				GameUIManager.instance.starCount = 3;
			} else {
				GameUIManager.instance.starCount = 2;
			}
		} else if (GameUIManager.instance.timetotal>=GameUIManager.instance.finishPoint.GetComponent<Finish> ().twoStar&&GameUIManager.instance.timetotal<GameUIManager.instance.finishPoint.GetComponent<Finish> ().threeStar) {
			GameUIManager.instance.starCount = 2;
		} else {
			GameUIManager.instance.starCount = 1;
		}

	}

	/// <summary>
	/// Thorns never add to collideCount. A shield, or else the one-time oppose flag, turns a thorn
	/// into a bounce; without either the ball dies. Calls during the isCheck gate are ignored.
	/// </summary>
	void OnThorn(GameObject other){
		if(isCheck){
		return;
		}
		if (IsShield) {
			IsShield = false;
			destoyDunXiaoguo();
			StopCoroutine ("ShieldTime");
			if (other.transform.name == "Thorns") {
				// For "Thorns" a ball above bounces up at 0.9 and one below drops at -0.2; for
				// "Thorns1" a ball to the right gets +0.3 x and one to the left -0.3.
				if (gameObject.transform.localPosition.y > other.transform.localPosition.y) {
					StartCoroutine (checkTriggerThorns ("Thorns", 1));
				} else {
					StartCoroutine (checkTriggerThorns ("Thorns", -1));
				}
			} else if (other.transform.name == "Thorns1") {
				if (gameObject.transform.localPosition.x > other.transform.localPosition.x) {
					StartCoroutine (checkTriggerThorns ("Thorns1", 1));
				} else {
					StartCoroutine (checkTriggerThorns ("Thorns1", -1));
				}
			}
			if (state != StateType.None) {
				BreakConnect ();
			}
			return;
		}
		if (isCanOppose) {
			isCanOppose=false;
			StartCoroutine(Item3Throns());
			if (other.transform.name == "Thorns") {
				if (gameObject.transform.localPosition.y > other.transform.localPosition.y) {
					StartCoroutine (checkTriggerThorns ("Thorns", 1));
				} else {
					StartCoroutine (checkTriggerThorns ("Thorns", -1));
				}
			} else if (other.transform.name == "Thorns1") {
				if (gameObject.transform.localPosition.x > other.transform.localPosition.x) {
					StartCoroutine (checkTriggerThorns ("Thorns1", 1));
				} else {
					StartCoroutine (checkTriggerThorns ("Thorns1", -1));
				}
			}
			if (state != StateType.None) {
				BreakConnect ();
			}
			return;
		}
		LimetDead ();
	}

	/// <summary>
	/// A second shield restarts the timer. StopCoroutine with a string only stops coroutines
	/// started by that name, which is why ShieldTime is always started by name.
	/// </summary>
	public void OnShield(){
        if (IsShield) {
			StopCoroutine ("ShieldTime");
		} else {
			GameUIManager.instance.Generate.GetComponent<Generate>().GenerateDunxiaoguo();
		}
		StartCoroutine ("ShieldTime");
	}

	/// <summary>
	/// The duration is looked up by the level stored in Props[2]. When a shield was already on, its
	/// effect is removed and spawned again after 0.01 s so one fresh effect remains; the shield
	/// ends when the time runs out.
	/// </summary>
	IEnumerator ShieldTime(){
		float time=GlobalData.instance.ShieldTime[GlobalData.instance.Props[2]];
		if (IsShield) {
			destoyDunXiaoguo();
			yield return new WaitForSeconds (0.01f);
			GameUIManager.instance.Generate.GetComponent<Generate>().GenerateDunxiaoguo();
		}
		IsShield = true;
		yield return new WaitForSeconds (time);
		IsShield = false;
		destoyDunXiaoguo();
	}

	//haste item (lifeDecrease function) 
	public void OnLife()
	{
        if (collideCount > 0) {
			AddLife ();
			GameUIManager.instance.Generate.GetComponent<Generate>().GenerateLifeEffect(transform);
			GlobalData.instance.PropsCount [0]--;
			GlobalData.instance.SaveData ();
		}
	}

	void AddLife()
	{
		// Random.Range with int arguments excludes the maximum, so the roll is 1 to 100. At
		// Props[0] levels 2 to 5, a roll below 11, 16, 31 or 51 (10%, 15%, 30% or 50%) removes two
		// hits instead of one. At level 3 a roll of 12 turns 3 hits into 1.
		int tem=UnityEngine.Random.Range (1, 101);
		switch (GlobalData.instance.Props[0]) {
		case 1:
			if (collideCount > 0) {
				collideCount--;
			}
			break;
		case 2:
			if (tem < 11) {
				if (collideCount > 0) {
					// Two hits are removed only when there are at least two, so the count never
					// goes below 0.
					if (collideCount > 1) {
						collideCount -= 2;
					} else {
						collideCount--;
					}
				}
			} else {
				if (collideCount > 0) {
					collideCount--;
				}
			}
			break;
		case 3:
			if (tem < 16) {
				if (collideCount > 0) {
					if (collideCount > 1) {
						collideCount -= 2;
					} else {
						collideCount--;
					}
				}
			} else {
				if (collideCount > 0) {
					collideCount--;
				}
			}
			break;
		case 4:
			if (tem < 31) {
				if (collideCount > 0) {
					if (collideCount > 1) {
						collideCount -= 2;
					} else {
						collideCount--;
					}
				}
			} else {
				if (collideCount > 0) {
					collideCount--;
				}
			}
			break;
		case 5:
			if (tem < 51) {
				if (collideCount > 0) {
					if (collideCount > 1) {
						collideCount -= 2;
					} else {
						collideCount--;
					}
				}
			} else {
				if (collideCount > 0) {
					collideCount--;
				}
			}
			break;
		default:
			break;
		}
		changeTex ();
		GameUIManager.instance.OnStarGame (collideCount);
	}

	//ESBubble delay
	IEnumerator generateSnow(Vector3 position){

		for (int i = 0; i < 20; i++) {
			yield return new WaitForSeconds (0.003f);
			GameUIManager.instance.Generate.GetComponent<Generate>().GenerateXuehua(position);
		}
	}

	/// <summary>
	/// Holds the isCheck gate for 0.2 s after a shielded or opposed thorn and applies the bounce
	/// that OnThorn chose.
	/// </summary>
	IEnumerator checkTriggerThorns(string name,int dri)
	{
		isCheck = true;

		if (name == "Thorns") {
			if (dri == 1) {
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x,0.9f);
			} else {
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x,-0.2f);
			}
		}else if (name == "Thorns1") {
			if (dri == 1) {
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x+0.3f,gameObject.GetComponent<Rigidbody2D>().velocity.y);
			} else {
				gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(gameObject.GetComponent<Rigidbody2D>().velocity.x-0.3f,gameObject.GetComponent<Rigidbody2D>().velocity.y);
			}
		}
		yield return new WaitForSeconds (0.2f);
		isCheck = false;
	}

	//destory ball protect state
	void destoyDunXiaoguo(){
		foreach (Transform child in transform) {
			if (child.name!="GameObject") {
				foreach (Transform temp in child) {
					if (temp.name == "dunXiaoguo(Clone)") {
						Destroy (temp.gameObject);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Leaving wind in None or Pingpong mode re-arms the wind force. In Push or Change the flag
	/// stays set, which FixedUpdate's Push case then handles.
	/// </summary>
	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject != null) {
			//if ball in the wind collider
			if (other.transform.tag == "wind") {
				if (state == StateType.None || state == StateType.Pingpong) {
					gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
					//The first time in the wind add force
					isAddWindForce = false;
				}
			} 
		}
	}

	void checkGold(GameObject obj){
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("EnterGold");
		}
		GameUIManager.instance.getStar (obj);
	}

	/// <summary>
	/// A swinging ball that has fully stopped (both components under 0.001) gets a tiny rightward
	/// velocity so the swing can restart.
	/// </summary>
	void ballVelocity(){
		float tem=Mathf.Abs (gameObject.GetComponent<Rigidbody2D> ().velocity.x);
		float tem1=Mathf.Abs (gameObject.GetComponent<Rigidbody2D> ().velocity.y);
		if (tem < 0.001&&tem1<0.001) {
			gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2(0.01f,0);
		}
	}

	/// <summary>
	/// Kinds 2 to 4 swap the sprite name for 0, 1 or 2 hits. Kind 1 instead toggles its overlay
	/// children. Counts above 2 leave the look unchanged, and any other kind only logs.
	/// </summary>
	void changeTex(){
		switch (curBall) {
		case 2:
			if (collideCount == 0) {
				ballSprite.GetComponent<UISprite>().spriteName="ttq1";
			} else if (collideCount == 1)
			{
				ballSprite.GetComponent<UISprite>().spriteName="tq_bansui";
			}else if(collideCount == 2){
				ballSprite.GetComponent<UISprite>().spriteName="tq_quansui";
			}
			break;
		case 3:
			if (collideCount == 0) {
				ballSprite.GetComponent<UISprite>().spriteName="ht01";
			} else if (collideCount == 1)
			{
				ballSprite.GetComponent<UISprite>().spriteName="htbs1";
			}else if(collideCount == 2){
				ballSprite.GetComponent<UISprite>().spriteName="htqs1";
			}
			break;
		case 4:
			if (collideCount == 0) {
				ballSprite.GetComponent<UISprite>().spriteName="acd1";
			} else if (collideCount == 1)
			{
				ballSprite.GetComponent<UISprite>().spriteName="acd_bansui";
			}else if(collideCount == 2){
				ballSprite.GetComponent<UISprite>().spriteName="acd_quansui";
			}
			break;
		case 1:
			if (collideCount == 0) {
				for (int i = 0; i < ballSprite.transform.childCount; i++) {
					if (ballSprite.transform.GetChild(i).transform.name == "0_bansui") {
						ballSprite.transform.GetChild(i).gameObject.SetActive(false);
					}
					if (ballSprite.transform.GetChild(i).transform.name == "0_quansui") {
						ballSprite.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			} else if (collideCount == 1) {
				for (int i = 0; i < ballSprite.transform.childCount; i++) {
					if (ballSprite.transform.GetChild(i).transform.name == "0_bansui") {
						ballSprite.transform.GetChild(i).gameObject.SetActive(true);
					}
				}
			} else if (collideCount == 2) {
				for (int i = 0; i < ballSprite.transform.childCount; i++) {
					if (ballSprite.transform.GetChild(i).transform.name == "0_bansui") {
						ballSprite.transform.GetChild(i).gameObject.SetActive(false);
					}else if (ballSprite.transform.GetChild(i).transform.name == "0_quansui") {
						ballSprite.transform.GetChild(i).gameObject.SetActive(true);
					}
				}
			}
			break;
		default:
			Debug.Log("error");
			break;
		}
	}

	/// <summary>
	/// Sets the trail length of every child of child 1 named "mian"; 0 hides the trail.
	/// </summary>
	void Item1TrailTime(float time){
		for (int i = 0; i < gameObject.transform.GetChild(1).transform.childCount; i++) {
			if (gameObject.transform.GetChild(1).transform.GetChild(i).name == "mian") {
				gameObject.transform.GetChild(1).transform.GetChild(i).GetComponent<TrailRenderer> ().time = time;
			}
		}
	}

	/// <summary>
	/// Spawns the shield effect and waits 0.01 s so it can be found among the ball's grandchildren.
	/// It then freezes its animation, shrinks it to 0.8, makes it opaque white and fades it, and
	/// after 0.4 s stops the fade and removes the effect.
	/// </summary>
	IEnumerator Item3Throns()
	{
		GameUIManager.instance.Generate.GetComponent<Generate>().GenerateDunxiaoguo();
		yield return new WaitForSeconds (0.01f);
		foreach (Transform child in transform) {
			if (child.name!="GameObject") {
				foreach (Transform temp in child) {
					if (temp.name == "dunXiaoguo(Clone)") {
						temp.GetComponent<Animator> ().enabled=false;
						temp.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
						temp.GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
						StartCoroutine ("colorChange",temp.gameObject);
					}
				}
			}
		}
		yield return new WaitForSeconds (0.4f);
		StopCoroutine ("colorChange");
		destoyDunXiaoguo();
	}
	/// <summary>
	/// Lowers alpha by 0.1 every 0.07 s. The red channel stays 1 here, so the fade runs until
	/// StopCoroutine("colorChange") in Item3Throns ends it.
	/// </summary>
	IEnumerator colorChange(GameObject obj){
		while (obj.GetComponent<UISprite> ().color.r > 0) {
			obj.GetComponent<UISprite> ().color -= new Color (0, 0, 0, 0.1f);
			yield return new WaitForSeconds (0.07f);
		}
	}

	/// <summary>
	/// Rocket contact: a shield absorbs it completely, and otherwise the ball dies at once whatever
	/// collideCount is.
	/// </summary>
	public void OnCheckRocket()
	{
		if (IsShield) {
			IsShield = false;
			destoyDunXiaoguo ();
			StopCoroutine ("ShieldTime");
		}else {
			LimetDead ();
		}
	}

	/// <summary>
	/// A shield absorbs the contact and frees the gate after one frame. "juzi" uses up the oppose
	/// flag or kills. Any other boss counts a hit with an effect, kills at the limit, and holds the
	/// gate 0.2 s without changing the sprite.
	/// </summary>
	IEnumerator CheckBoss(string name){
		isCheck = true;
		if (IsShield) {
			IsShield = false;
			destoyDunXiaoguo();
			StopCoroutine ("ShieldTime");
			yield return null;
			isCheck=false;
		}else if(name=="juzi"){
			if (isCanOppose) {
				isCanOppose=false;
				StartCoroutine(Item3Throns());
			}else{
				LimetDead ();
			}
			yield return null;
			isCheck=false;
		}else{
			xiaoGuo (-1);
			collideCount++;
			GameUIManager.instance.OnStarGame (collideCount);

			if (collideCount >= GlobalData.instance.ballLife [curBall - 1]) {
				LimetDead ();
			}
			yield return new WaitForSeconds (0.2f);
			isCheck = false;
		}
	}

}
