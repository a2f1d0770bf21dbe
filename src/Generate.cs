/*
 * Sets up each level and ball when play begins, and spawns and places the game's visual effects.
 * OpenLevel activates the level object for a 1-based level number and moves the preview marker.
 * OpenBall then picks the ball named by GlobalData.currentUseBall, stores it in GlobalData.ball,
 * and runs the level, ball, tutorial and rocket setup. Each Generate method instantiates a prefab,
 * reparents it under a transform from GameUIManager, the ball or the caller, and resets its local
 * placement.
 */
using UnityEngine;

public class Generate : MonoBehaviour {

	public GameObject pushPrefab;
	public GameObject changePrefab;
	public GameObject pingpongPrefab;
	public GameObject boardPrefab; 
	public GameObject finishPrefab;
	public GameObject leftPrefab ;
	public GameObject rightPrefab ;
	public GameObject upPrefab ;
	public GameObject star ;
	public GameObject smallStar;
	public GameObject StarPrefab;
	public GameObject LifePrefab;
	public GameObject ShieldPrefab;
	public GameObject SlowPrefab;
	public GameObject DoubleGoldPrefab;
	public GameObject LpText;
    public GameObject LpTextying;
    public GameObject xuehuaMovePerfab;
	public GameObject baijiaqiangguang;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
	public GameObject item4;

    /// <summary>
    /// Indexed by level minus one, so level 1 is element 0. A null slot makes OpenLevel and
    /// CloseLevel do nothing.
    /// </summary>
    public GameObject[] LevelPrefab; 
    public GameObject rocketPerfab;
    public GameObject rocketPerfab1;
    public float AddCameraHeight;
	//火焰爆炸    
	public GameObject hjbaozhaPerfab;
	//盾消失效果;
	public GameObject dunXiaoguoPerfab;
	//生命增加特效
	public GameObject lifeEffect;

    /// <summary>
    /// 可以打开火箭的关卡数字
    /// </summary>
	int[] rightRocketLevel = new int[]{ 57,60,62,63,64,65,66,68,70,71};

	/// <summary>
	/// Levels whose OpenBall call also runs startRocket1. Levels 68, 70 and 71 are in both lists,
	/// so those levels start both rockets.
	/// </summary>
	int[] leftRocketLevel = new int[]{58,59,61,67,68,69,70,71 };


	Transform successStar;
	Transform TCamera;

	public GameObject qiuBaiguang;

	// Use this for initialization
	void Start () {

	}

    //打开关卡
    public void OpenLevel(int level)
    {
        // level must be from 1 to LevelPrefab.Length; the guard only skips an unset slot.
        if (LevelPrefab[level - 1] == null)
            return;
        LevelPrefab[level - 1].SetActive(true);
        // These two lines index by GlobalData.level, so callers set it to the same number before
        // calling.
        LevelPrefab[GlobalData.instance.level-1].GetComponent<LevelManager>().InitFinished();
        Preview(LevelPrefab[GlobalData.instance.level-1].GetComponent<LevelManager>().ballPosition.x);
    }
	//关闭关卡
	public void CloseLevel(int level)
	{
		if (LevelPrefab[level - 1] == null)
			return;
		LevelPrefab[level - 1].SetActive(false);
	}
	//打开球
	public void OpenBall()
	{
		// A name matching no case leaves GlobalData.ball as it was, and the code below uses that
		// value.
		switch (GlobalData.instance.currentUseBall) {
		case "item1":
			item1.SetActive (true);
			GlobalData.instance.ball = item1.gameObject;
			break;
		case "item2":
			item2.SetActive (true);
			GlobalData.instance.ball = item2.gameObject;
			break;
		case "item3":
			item3.SetActive (true);
			GlobalData.instance.ball = item3.gameObject;
				// Only item3 also switches on a particle effect through GameUIManager.
				GameUIManager.instance.Item3Paticle(item3,true);
			break;
		case "item4":
			item4.SetActive (true);
			GlobalData.instance.ball = item4.gameObject;
			break;

		default:
			break;
		}
			
		//除去球上残留的白光
		foreach (Transform child in GlobalData.instance.ball.transform.Find("hetun")) {
			if (child.name == "baiguang(Clone)") {
				Destroy (child.gameObject);
			}
		}  
		
		LevelPrefab[GlobalData.instance.level - 1].GetComponent<LevelManager>().Init();
		GlobalData.instance.ball.GetComponent<controller>().Init();
		OpenTeach();
		// Each list is scanned for the current level, and break stops at the first match. A level
		// in neither list starts no rocket.
		for(int i = 0;i<rightRocketLevel.Length;i++){
			if(rightRocketLevel[i] == GlobalData.instance.level){
				GameUIManager.instance.startRocket();
				break;
			}
		}
		for(int j= 0;j<leftRocketLevel.Length;j++){
			if(leftRocketLevel[j] == GlobalData.instance.level){
				GameUIManager.instance.startRocket1();
				break;
			}
		}
	}


    /// <summary>
    /// Picks one of four preview markers by level band and moves it to the given x, with y and z
    /// set to 0. Levels up to 18 use previewHX[0], 19 to 36 use [1], and 37 to 54 use [2]. Every
    /// other level, including 55 and above or 0 and below, uses [3]; for example, level 40 moves
    /// previewHX[2].
    /// </summary>
    void Preview(float posX)
    {
        if (GlobalData.instance.level<=18)//原版
        {
            GameUIManager.instance.previewHX[0].transform.localPosition=new Vector3(posX, 0, 0);
        }
        else if (GlobalData.instance.level>18&&GlobalData.instance.level<=36)//冰雪
        {
            GameUIManager.instance.previewHX[1].transform.localPosition = new Vector3(posX, 0, 0); ;
        }
        else if (GlobalData.instance.level > 36 && GlobalData.instance.level <= 54)//神秘
        {
            GameUIManager.instance.previewHX[2].transform.localPosition = new Vector3(posX, 0, 0); ;
        }
        else//烈火
        {
            GameUIManager.instance.previewHX[3].transform.localPosition = new Vector3(posX, 0, 0); ;
        }
    }

    /// <summary>
    /// Only levels 1, 2, 19, 20 and 37 can show the tutorial, each only while its own isNTeached
    /// flag in GlobalData is false. Every other case hides TeachPanel, so a panel left open from an
    /// earlier level is closed.
    /// </summary>
    void OpenTeach()
    {
        switch (GlobalData.instance.level)
        {
            case 1:
                if (!GlobalData.instance.is1Teached)
                {
                    GlobalData.instance.TeachPanel.SetActive(true);
                    TeachManager.instance.InitTeach();
                }
                else
                {
                    GlobalData.instance.TeachPanel.SetActive(false);
                }
                break;
            case 2:
                if (!GlobalData.instance.is2Teached)
                {
                    GlobalData.instance.TeachPanel.SetActive(true);
                    TeachManager.instance.InitTeach();
                }
                else
                {
                    GlobalData.instance.TeachPanel.SetActive(false);
                }
                break;
            case 19:
                if (!GlobalData.instance.is19Teached)
                {
                    GlobalData.instance.TeachPanel.SetActive(true);
                    TeachManager.instance.InitTeach();
                }
                else
                {
                    GlobalData.instance.TeachPanel.SetActive(false);
                }
                break;
            case 20:
                if (!GlobalData.instance.is20Teached)
                {
                    GlobalData.instance.TeachPanel.SetActive(true);
                    TeachManager.instance.InitTeach();
                }
                else
                {
                    GlobalData.instance.TeachPanel.SetActive(false);
                }
                break;            
                case 37:
                if (!GlobalData.instance.is37Teached)
                {
                    GlobalData.instance.TeachPanel.SetActive(true);
                    TeachManager.instance.InitTeach();
                }
                else
                {
                    GlobalData.instance.TeachPanel.SetActive(false);
                }
                break;
            default:
                GlobalData.instance.TeachPanel.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 产生小星星
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="count"></param>
    public void GenerateSmall(Vector3 pos,int count)
	{
		for (int i = 0; i < count; i++) {
			GameObject _go = Instantiate(smallStar, new Vector2(0, 0), Quaternion.identity) as GameObject;
			_go.transform.parent = GameUIManager.instance.star2.transform;
			// Integer Random.Range excludes its upper bound, so the tilt is a whole number from
			// -45 to -31 degrees.
			_go.transform.Rotate(0, 0, Random.Range(-45, -30));
			// Exactly three stars get a tight spread of -50 to 49 on each axis. Any other count
			// uses x from -80 to 79 and y from -60 to 89, and a count of 0 or less creates
			// nothing.
			if (count==3)
			{
                _go.transform.localPosition = pos + new Vector3(Random.Range(-50, 50), Random.Range(-50, 50), 0);
            }
			else
			{
                _go.transform.localPosition = pos + new Vector3(Random.Range(-80, 80), Random.Range(-60, 90), 0);
            }
			
			_go.transform.localScale = new Vector3(1, 1, 1);
			GameUIManager.instance.StarMove(_go);
		}
	}
	//通关获得星星效果
	public void GenerateStarShow(Vector3 pos)
	{
		// The star parent is looked up once and reused on later calls.
		if (null == successStar) {
			successStar = GameUIManager.instance.SucssStarTrans;
		}

        GameObject _go = Instantiate(StarPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        _go.transform.parent = successStar;
        _go.transform.localPosition = pos + new Vector3(0, 0, -50);
        _go.transform.localScale = new Vector3(1, 1, 1);
    }
    public void GenerateRocket(float xPostion,float yPosition)
    {
		//判断是游戏开始再打开火箭特效
        if (GameUIManager.instance.isStart)
        {
            GameObject _go = null;
            // A positive x selects rocketPerfab; zero or a negative x selects rocketPerfab1.
            if(xPostion>0)
            {
                _go = Instantiate(rocketPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            }
            else
            {
                _go = Instantiate(rocketPerfab1, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            }
			_go.transform.parent = GameUIManager.instance.star1.transform;
            _go.transform.localPosition = new Vector3(xPostion, yPosition, -50);
            _go.transform.localScale = new Vector3(1, 1, 1);
        }
    }


	/// <summary>
	/// 碰撞火焰生成
	/// </summary>
	public void GenerateBaozha(Vector3 positoin){
		GameObject _go = Instantiate(hjbaozhaPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;    
		_go.transform.parent = GameUIManager.instance.Floor.transform;
		_go.transform.localPosition = positoin ;
		_go.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	///盾消失
	/// </summary>
	public void GenerateDunxiaoguo()
	{
		GameObject _go = Instantiate(dunXiaoguoPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;	

		// Each child of the ball not named GameObject becomes the parent in turn, so the effect
		// ends up under the last such child. With no such child it stays at the root, and the
		// lines below set world values. GlobalData.ball is read without a check here.
		foreach (Transform child in GlobalData.instance.ball.transform) {
			if (child.name != "GameObject") {
				_go.transform.parent = child;
			}
		}

		_go.transform.localPosition = new Vector3(0, 0, 0);
		_go.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// 生命添加
	/// </summary>
	public void GenerateLifeEffect(Transform parent){

		GameObject _go = Instantiate( lifeEffect, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		// Uses the same parenting as GenerateDunxiaoguo, but on the given transform: the last
		// child not named GameObject wins.
		foreach (Transform child in parent) {
			if (child.name != "GameObject") {
				_go.transform.parent = child;
			}
		}

		_go.transform.localPosition = Vector3.zero;
		_go.transform.localScale = new Vector3(1, 1, 1);
		Destroy (_go, 0.6f);

	}

	/// <summary>
	/// 变换小球时候的提示
	/// </summary>
	public void GenerateLabel()
	{

		if (null == TCamera) {
			TCamera = GameUIManager.instance.TailCameraTans;
		}
		GameObject _go = null;

		// When isChinese is set, LpText is used; otherwise LpTextying is used.
		if (GlobalData.instance.isChinese) {
			_go = Instantiate(LpText, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		}
		else {
			_go = Instantiate(LpTextying, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		}
			// No local position is set, so the copy keeps the world position it was spawned at.
			// Only the 100 by 100 scale is applied.
			_go.transform.parent = TCamera;
		_go.transform.localScale = new Vector3(100,100,1);
	}

	public void GenerateXuehua(Vector3 position)
	{   
		GameObject _go = Instantiate(xuehuaMovePerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
          
		_go.transform.parent = GameUIManager.instance.star1.transform;
          _go.transform.localPosition = position;
		 _go.transform.localScale = new Vector3(1.3f, 1.3f, 1); 
        // This is a float range, so the spin is any angle from 0 to 360 degrees around z.
        float random = Random.Range(0, 360);
        _go.transform.Rotate(new Vector3(0, 0, random));
    }

	public void Generatejiaqiang(Vector3 position,Transform parent)
	{   
		GameObject _go = Instantiate(baijiaqiangguang, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		_go.transform.parent = parent;
		_go.transform.localPosition = position; 
		_go.transform.localScale = new Vector3(1, 1, 1);  
	}

	public void GenerateBaiguang()
	{
		GameObject _go = Instantiate(qiuBaiguang, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		// Without a ball, the copy is still created but stays unparented with its prefab scale.
		// With a ball, it sits at the centre of the hetun child, where OpenBall later removes such
		// leftovers.
		if (GlobalData.instance.ball != null) {
			_go.transform.parent = GlobalData.instance.ball.transform.Find ("hetun");
			_go.transform.localPosition = new Vector3(0, 0, 0); 
			_go.transform.localScale = new Vector3(1, 1, 1);  
		}

	}

}
