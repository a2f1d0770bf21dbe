using UnityEngine;
using System.Collections;
using System.Linq;
using System;

public class GameUIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so components that start later can use it; if more than one GameUIManager
    /// wakes, the last assignment is the one that stays.
    /// </summary>
    public static GameUIManager instance;
    /// <summary>
    /// Top-level screens: Menu, Shop and Game are switched with SetActive by the navigation methods
    /// below, and only one of them is meant to be active at a time.
    /// </summary>
    public GameObject Menu;
   
    public GameObject Shop;
    public GameObject Game;


    /// <summary>
    /// Digit shown by CountDown. Each step shows it, waits 0.7 s and decrements it, so every entry
    /// point resets it to 3 before starting a countdown.
    /// </summary>
    private int count = 3;
    public GameObject anchor;
    /// <summary>
    /// Chapter map screen, shown by OnPlayGame and by the return-to-map path in waitSecTobackMenu,
    /// and hidden when a level or the shop opens.
    /// </summary>
    public GameObject normalMap;
    public GameObject levelDrag;
    public GameObject successPanel;
    public GameObject losePanel;
    public GameObject GameBackground;
    public GameObject PausePanel;
    /// <summary>
    /// Object whose Generate component opens and closes levels, releases the ball and spawns
    /// rockets and star effects; every level change goes through it.
    /// </summary>
    public GameObject Generate;
    public GameObject myCamera;
    public GameObject Skill;
    public GameObject Floor;
    /// <summary>
    /// Parent of spawned effects that CleanScene destroys. It is hidden while paused or buying
    /// props and shown again on resume.
    /// </summary>
    public GameObject Yanwu;
    /// <summary>
    /// Pause-panel sliders used as two-position switches: Music() snaps each one to 5/7 or 2/7 and
    /// turns that position into an on or off flag.
    /// </summary>
    public UISlider MusicPauseSlider;
    public UISlider EffectPauseSlider;
    /// <summary>
    /// Countdown label. Its Animator is enabled and replayed from state 0 for each digit, then
    /// disabled after 0.7 s.
    /// </summary>
    public UILabel UICountDownTime;
    public UILabel UILevel;
    public UILabel Teach;

    //新加的预览模式的变量

    public bool isNeedPreview;//看是否需要预览，根据球的高度判断
    /// <summary>
    /// False only until the first OnLevelClick after launch. That entry always plays the preview
    /// animation, and later entries test the finish point's screen height instead. Start is the
    /// only place that sets it back to false.
    /// </summary>
    private bool isFristPreview;//是否第一次预览。
    /// <summary>
    /// Set true by CountDown when the ball is released. Z taps, the prop buttons and the TimeStep
    /// clock all check it, and the exit paths reset it to false.
    /// </summary>
    public bool isStart;//游戏是否正式开始
    /// <summary>
    /// Set by OnLose as soon as the lose sequence starts, before the panel appears. ZFunctionClick
    /// then treats a tap as a restart, and OnPause updates only its icons.
    /// </summary>
    public bool isOver;



    /// <summary>
    /// Duration in seconds that StarAni hands to iTween for each result star's scale-up.
    /// </summary>
    private float StarTime = 0.5f;
    /// <summary>
    /// Holds the four chapter pages. Its UICenterOnChild is driven by pageCenter, NextPage,
    /// PreviousPage and the CenterMap call after a level, and its onCenter callback updates the
    /// page dots.
    /// </summary>
    public GameObject Grid;
    /// <summary>
    /// One entry per level, indexed like GlobalData.LevelMaxStar. DisplayLevel loops over
    /// LevelMaxStar's length, so this array needs at least that many entries.
    /// </summary>
    public GameObject[] starOnShow;
    /// <summary>
    /// Life icons in the HUD. OnStarGame shows the first curBallLife of them and switches each
    /// icon's first child on or off according to lives lost.
    /// </summary>
    public GameObject[] GameStar;
    /// <summary>
    /// The three star slots on the success panel. FinishStarManager animates them in order 0, 1, 2,
    /// and StarHide hides them all.
    /// </summary>
    public GameObject[] FinishStar;
    /// <summary>
    /// Local position of anchor, recorded once in Start. Every return to the map, retry, next level
    /// and shop entry copies it back after the camera and anchor have moved.
    /// </summary>
    private Vector3 anchorTrans;
    /// <summary>
    /// The three X handlers forward to the ball controller only while this is false; CountDown
    /// clears it when the ball is released.
    /// </summary>
    private bool isBallGenerate;
    /// <summary>
    /// Menu sound toggle. Its spriteName doubles as the current on/off state that OnSettingMusic
    /// reads.
    /// </summary>
    public UISprite musicSprite;
	public GameObject chiLun;//齿轮
	public GameObject side;//左上角和右上角的界面
	public UILabel finishgold;//结算面板的金币数
    /// <summary>
    /// Finish marker of the current level, assigned by code outside this class. Its projected
    /// screen height decides whether a level needs a preview, and it is hidden while paused, buying
    /// props or after a loss.
    /// </summary>
    [HideInInspector]
    public GameObject finishPoint;

    /// <summary>
    /// Stars earned in the current run. CleanScene and waitToAgain reset it to 3, and
    /// SuccessHXAnimation reads it for the gold reward and the stored best.
    /// </summary>
    [HideInInspector]   //球的总长度
    public int starCount;

    [HideInInspector]   //外发光的旋转速度
    public int hx1RotateSpeed;
    /// <summary>
    /// Current chapter page, kept between 1 and 4; pageCenter sets it to maxLevel when the map
    /// opens.
    /// </summary>
    public int pagCur;

    public GameObject pauseButton;
    public GameObject skillButton;
    public GameObject skillWai;
    public GameObject skillNei;
    public UISprite skillSprite;
    public GameObject skillTrail;
	public UILabel finishLevel;//结算面板上的关卡数
    public UILabel gameGoldLabel;
    public GameObject BaiGuang;
    /// <summary>
    /// TimeStep counts down only if this is true when OnStart runs. Within this class it is only
    /// ever set to false (back to map, shop, upgrade).
    /// </summary>
    [HideInInspector]
    public bool isTime;
    public UILabel loseLevelLabel;
    public UILabel starGame;
    /// <summary>
    /// The lose panel's three star icons, which show the stored best for this level rather than the
    /// current run's stars.
    /// </summary>
    public GameObject[] loseStar;
    /// <summary>
    /// Camera y used for the preview on the first level entry after launch.
    /// </summary>
    public float previewHeight;
    /// <summary>
    /// Delay before the countdown in previewBall: 1.167 s for levels 1 to 18 and 0.3 s for every
    /// later level.
    /// </summary>
    private float previewTime;
    /// <summary>
    /// One preview object per 18-level chapter, indexed 0 to 3. ClosePreviewBall calls CloseBall on
    /// every entry when a countdown finishes, so each one needs a PreViewHX component.
    /// </summary>
    public GameObject[] previewHX;
    /// <summary>
    /// Effect whose first child's sprite is stepped through frames by HXAnimation and
    /// SuccessHXAnimation while the success panel moves.
    /// </summary>
    public GameObject UpDownHX;
    /// <summary>
    /// Parent of objects spawned during a run. CloseRoket destroys only the rocket clones under it,
    /// while CleanScene and waitToAgain destroy all of its children.
    /// </summary>
    public GameObject star1;
    /// <summary>
    /// Parent of effect objects spawned during play. It is hidden with Yanwu on pause and buying,
    /// and emptied by Again, CleanScene and ZFunctionClick's restart path.
    /// </summary>
    public GameObject star2;
    public GameObject panel_complete;//第十五关结算
    public UILabel label_complete;   //显示语言
    public GameObject yulan;
    /// <summary>
    /// Blocks repeated taps on the next-level button. NextLevel sets it and UpFinish clears it once
    /// the success panel has slid off.
    /// </summary>
    private bool isClickNextLevel;

    /// <summary>
    /// Pause-panel icon pairs for effects and music. OnPause, OnPauseMusic and OnPauseEffect switch
    /// both icons of a pair off, then switch on the one that matches the flag.
    /// </summary>
    public GameObject guanshengyin;
    public GameObject shengyin;
    public GameObject yinyue;
    public GameObject guanyinyue;

    /// <summary>
    /// Tells the shop which tab was entered through. OnShop and gotoShop set it to remai, and
    /// upgadeBall sets it to shengji before the shop opens.
    /// </summary>
    public string shopString;
    public GameObject menuAni;

    public UILabel loseClick;
    public UILabel completeLabel;
    /// <summary>
    /// Sprites that ChangeObject relabels: index i takes Chinese[i] or English[i]. Both tables hold
    /// 32 names, so this array must not be longer than that.
    /// </summary>
    public UISprite[] LanguageTex;
    /// <summary>
    /// Buy-button sprites. In Chinese all of them take buyName[0], otherwise buyName[1].
    /// </summary>
    public UISprite[] buy;
    public GameObject LanguageGroup;
    /// <summary>
    /// Hint that DieGoUpgrade moves under the lose panel on upgrade-worthy deaths. Win, next level,
    /// lose and upgrade all hide it again.
    /// </summary>
    public GameObject TeachNext;

    /// <summary>
    /// Rocket warning markers: gantanhao for rockets from the right (rocket), gantanhao1 for
    /// rockets from the left (rocket1). Each is moved to the ball's height before its rocket fires.
    /// </summary>
    public GameObject gantanhao;
    public GameObject gantanhao1;
    /// <summary>
    /// Freeze overlay for the ice prop. While it is active, PauseSrue and ClosePropsPanel resume at
    /// Time.timeScale 0.5 instead of 1, and goShop and backnormal switch it off.
    /// </summary>
    public GameObject bingDong;

    /// <summary>
    /// Descriptions of two buffs, rewritten by ChangeObject for the selected language.
    /// </summary>
    public UILabel ttqMiaoshu;
    public UILabel htMiaoshu;

    /// <summary>
    /// Its spriteName records whether the language picker is open: LanguageMove only opens the
    /// picker when the sprite shows the closed form.
    /// </summary>
    public GameObject languageButton;
    /// <summary>
    /// Upgrade hint set by ShowUpgradePoint. gotoShop reads whether it is active to choose between
    /// the upgrade tab and the hot-items tab.
    /// </summary>
    public GameObject Tishi;
    public GameObject TishiBack;
    public GameObject pauseSprite;

    public GameObject playbutton;

    /// <summary>
    /// Extra life slot, shown by OnStarGame only when the ball in use is item3 or item4.
    /// </summary>
    public GameObject LifeXu6;

	public GameObject chooseModePanel;//选关模式面板
	public GameObject ModeMap;//地图
	public GameObject modeTitle;//模式标题
	public GameObject mode1;//模式1
	public GameObject mode2;//模式2
	public GameObject mode3;//模式3
	public GameObject mode4;//模式4
	/// <summary>
	/// Lock covers for chapters 2, 3 and 4. InitLockMode sets them from maxLevel, and onMode2 to
	/// onMode4 refuse to open a chapter whose cover is active.
	/// </summary>
	public GameObject[] LockMode;
	public GameObject[] modePoint;//模式所对应的点
	public UILabel starAllLabel;//关卡总星星上面的数字

    /// <summary>
    /// In-level clock label. TimeStep writes it once per second using ClockTime's format and turns
    /// it red from 20 seconds down.
    /// </summary>
    public UILabel remainTime;
    public GameObject clock;
    /// <summary>
    /// Coins picked up in this run, counted by getStar. SuccessHXAnimation multiplies it into the
    /// gold shown on the success panel, and every run start resets it to 0.
    /// </summary>
    private int coinCount;
    #region 新增死亡后生成的计时器分数1234
    /// <summary>
    /// Seconds left on the level clock. TimeStep counts it down, and waitSecTobackMenu sets it to 0
    /// when leaving a level.
    /// </summary>
    [HideInInspector]   //计时器
    public int timetotal;
	/// <summary>
	/// Life count of the ball in use, copied from GlobalData.ballLife by OnStarGame.
	/// </summary>
	private int curBallLife;
    [HideInInspector]
	public int getBall;
    [HideInInspector]
    public bool is3Star;
    #endregion

    /// <summary>
    /// Gold figure shown on the success panel: the level reward plus the collected-coin bonus. Only
    /// the level-reward part is added to GlobalData.gold in SuccessHXAnimation.
    /// </summary>
    private int tempgold;

	public Transform SucssStarTrans;
    /// <summary>
    /// Parent that TrailInitPosition moves the skill trail back under.
    /// </summary>
    public Transform TailCameraTans;
    /// <summary>
    /// Children are lights, each reset through Xiaodeng.setCy every time a level is entered.
    /// </summary>
    public Transform dengTrans;
    /// <summary>
    /// Glow behind the success panel. SuccessHXAnimation shows it, and FinishAnimation and UpFinish
    /// hide it.
    /// </summary>
    public Transform guangTans;

	public GameObject[] gameBackGround;//背景图片

	/// <summary>
	/// Boss of level 54. CountDown starts its animation when play begins there, and lose stops it.
	/// </summary>
	public GameObject boss;

    #region 道具的属性
	/// <summary>
	/// Prop-buying dialog, opened when a prop button is pressed with no stock left.
	/// </summary>
	public GameObject buyPropsPanel;
	public UISprite propsSprite;
    public UILabel propsCountLabel;
    public UILabel propsMsgLabel;
    public UILabel propsCoinLabel;
    public UILabel noCoinLabel;
    public UISprite icePropsSprite;
    public UISprite shieldPropsSprite;
    public UISprite lifePropsSprite;
    public UILabel icePropsLabel;
    public UILabel shieldPropsLabel;
    public UILabel lifePropsLabel;
    /// <summary>
    /// Markers shown on a prop button when that prop's count is 0; InitPropsBtn toggles them.
    /// </summary>
    public GameObject nullIce;
    public GameObject nullShield;
    public GameObject nullLife;
    /// <summary>
    /// Quantity chosen in the dialog. InitPropsMsg resets it to 1, ReduceProps stops at 0, and
    /// AddProps has no upper limit.
    /// </summary>
    private int propsCount;//道具的数量
    /// <summary>
    /// Prop index shared with GlobalData.PropsCount: 0 is used by OnLife, 1 by OnIce and 2 by
    /// OnShield, and AddProps and InitPropsMsg price each index differently.
    /// </summary>
    private int curProps;//表示当前道具的种类
    #endregion

    #region 多语言的
    /// <summary>
    /// Chapter and title sprites that ChangeObject swaps for the selected language.
    /// </summary>
    public UISprite garage;
    public UISprite sand;
    public UISprite rock;
    public UISprite laboratory;
    public UISprite mapTitle;
    public UISprite buySprite;
    #endregion

    #region 退出游戏相关
    /// <summary>
    /// Quit dialog, opened by Escape on Android while the main menu shows. SureQuit exits and
    /// CancelQuit hides it.
    /// </summary>
    public GameObject quitPanel;
    public UISprite sureQuit;
    public UISprite cancelQuit;
    public UISprite quitMsg;
    #endregion

    /// <summary>
    /// Per-language sprite names, indexed in step with LanguageTex. Both this table and English
    /// hold 32 entries, so the same index picks the matching sprite in either language.
    /// </summary>
    private String[] Chinese = new String[] {"chongzhi","chongzhi1","goumai","huafei","quchongzhi","remai","shengji",
        "shengji_an","shengji1","shiyong","shiyong_an","yihuode","beibi","kaishi" ,"annniu_strengthen1","anniu_hotan1","pinglunguo2","pinglun2","qianghuaxiao1",
        "qianghuaxiao1","qianghuaxiao1" ,"aixinmingzi1" ,"bingshuang1" ,"hudunmingzi1" ,"qianghuawancheng1","qianghuawancheng1","qianghuawancheng1" ,"qianghuaxiao1","shuangbeijinbi",
        "qianghuawancheng1","jinbibuzu" ,"jinbibuzu"};

   private String[] English = new String[]{"recharge","anniu_recharge","buy_anniu","upgrade cost", "to recharge","anniu_hot","upgrade",
       "upgradean","anniu_upgrade" ,"useliang_anniu","USEan","has been obtained", "mingzi","play" ,"annniu_strengthen","anniu_hotan" ,
        "pinglunguo","pinglun" ,"qianghuaxiao","qianghuaxiao","qianghuaxiao" ,"aixinmingzi","bingshuang" ,"hudunmingzi" ,"qianghuawancheng" ,"qianghuawancheng","qianghuawancheng" ,"qianghuaxiao","doublecoin",
		"qianghuawancheng","Not enough gold" ,"Not enough gold"};

   /// <summary>
   /// Buy-button sprite names: index 0 for Chinese, index 1 for English.
   /// </summary>
   private String[] buyName = new String[] { "goumai1", "buy_anniu shangdian" };

	
    /// <summary>
    /// Awake runs before any Start in the scene, so other components can read instance in their own
    /// Start.
    /// </summary>
    void Awake()
    {
		
        instance = this;
    }

    /// <summary>
    /// Puts the UI into main-menu state: only Menu is active, the run flags are cleared and the
    /// anchor's rest position is recorded.
    /// </summary>
    void Start()
    {
        isStart = false;
        isOver = false;
        isFristPreview = false;//是否第一次预览。
        isNeedPreview = false;//看是否需要预览，根据球的高度判断
        Menu.SetActive(true);
        normalMap.SetActive(false);
        Game.SetActive(false);
        successPanel.SetActive(false);
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        losePanel.SetActive(false);
        Shop.SetActive(false);
        GameBackground.SetActive(false);
        chiLun.SetActive(false);
		side.SetActive(false);

        // Recorded before anything moves the anchor; every later reset copies this value back.
        anchorTrans = anchor.transform.localPosition;
        // The menu icon shows "on" if either music or sound is on, because OnSettingMusic always
        // switches both together.
        if (GlobalData.instance.isMusicOn || GlobalData.instance.isSoundOn)
        {
            musicSprite.spriteName = "shengyin";
        }
        else
        {
            musicSprite.spriteName = "guanshengyin";
        }
        // Hides the skill button and trail and sets trail time to 0, so no trail shows on the
        // menu.
        SkillBtnCancelClick();
        // Paging centres a chapter page; only its dot shows (page1 is 0).
        Grid.GetComponent<UICenterOnChild>().onCenter = delegate(GameObject centered) { DisplayModePoint(int.Parse(centered.name.Split('e')[1]) - 1); };

        //ios gamecenter消息
        Social.localUser.Authenticate(ProcessAuthentication);
    }


    /// <summary>
    /// Listens only while the main menu is visible, so Escape during play or on the map is not
    /// handled here.
    /// </summary>
    void Update()
    {

        if (Menu.activeInHierarchy==false)
			return;
        #region 安卓退出游戏设置
        //按键值退出
        if (Application.platform == RuntimePlatform.Android)
        {
			if (Input.GetKeyDown(KeyCode.Escape))
            {
				// Escape reports Android's back key. It only opens the quit dialog; SureQuit and
				// CancelQuit act on it.
				quitPanel.SetActive(true);
			}
        }
        #endregion
    }



    /// <summary>
    /// Callback for the social login started in Start; the result is not used.
    /// </summary>
    void ProcessAuthentication (bool success) {
	}

	/// <summary>
	/// Moves from the main menu to the chapter map. It closes the language picker, starts the menu
	/// animation, refreshes level stars and chapter locks, and centres on the highest unlocked
	/// chapter after a short delay.
	/// </summary>
	public void OnPlayGame()
	{
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}
        onLanguageClick();
        menuAni.GetComponent<Animator>().enabled = true;
        playbutton.GetComponent<AnimatedColor>().enabled = true;
		normalMap.SetActive (true);
		// Restores the anchor in case an earlier run left it moved.
		anchor.transform.localPosition = anchorTrans;
		Menu.SetActive (false);
        
        successPanel.SetActive (false);
		pauseButton.GetComponent<BoxCollider> ().enabled = true;
		losePanel.SetActive (false);
		Shop.SetActive (false);
		GameBackground.SetActive (false);

        //得到关卡数
        DisplayLevel();
		chiLun.SetActive(true);
		side.SetActive (false);
        yulan.SetActive(false);

        //显示当前章节
        ReturnChapter();
        // Run as a coroutine so the centring happens after a 0.01 s wait, not in the same frame
        // that normalMap was switched on.
        StartCoroutine(pageCenter());

    }

    /// <summary>
    /// Centres on page maxLevel - 1 (0-based) and sets pagCur to maxLevel; for example, maxLevel 3
    /// centres child 2 and sets pagCur to 3. Any value outside 1 to 4 leaves the page and pagCur
    /// unchanged.
    /// </summary>
    IEnumerator pageCenter()
    {
        yield return new WaitForSeconds(0.01f);
        if (GlobalData.instance.maxLevel == 1)
        {
            pagCur = 1;
            Grid.GetComponent<UICenterOnChild>().CenterOn(Grid.transform.GetChild(0).transform);
        }
        else if (GlobalData.instance.maxLevel == 2)
        {
            pagCur = 2;
            Grid.GetComponent<UICenterOnChild>().CenterOn(Grid.transform.GetChild(1).transform);
        }
        else if (GlobalData.instance.maxLevel == 3)
        {
            pagCur = 3;
            Grid.GetComponent<UICenterOnChild>().CenterOn(Grid.transform.GetChild(2).transform);
        }
        else if (GlobalData.instance.maxLevel == 4)
        {
            pagCur = 4;
            Grid.GetComponent<UICenterOnChild>().CenterOn(Grid.transform.GetChild(3).transform);
        }
    }

    /// <summary>
    /// Opens the shop from the main menu on the hot-items tab. It puts shopBackground on audio
    /// source 0 and resets the shop's tab buttons and panels to that tab.
    /// </summary>
    public void OnShop()
	{
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}

        onLanguageClick();
        ShopUIManager.instance.gold.text = GlobalData.instance.gold.ToString();
        menuAni.GetComponent<Animator>().enabled = true;
        playbutton.GetComponent<AnimatedColor>().enabled = true;
        // Looks up the clip named shopBackground and puts it on source 0, playing it only when
        // music is on. If several clips share the name, the last one found is the one that stays.
        foreach (AudioClip i in AudioManager.instance.audioClip)
        {
            if (i.name == "shopBackground")
            {
                AudioManager.instance.audioSource[0].clip = null;
                AudioManager.instance.audioSource[0].clip = i;
                if (GlobalData.instance.isMusicOn)
                {
                    AudioManager.instance.audioSource[0].Play();
                }
            }
        }
        shopString = "remai";//代表现在该界面为热卖商品
        Shop.SetActive(true);
        Shop.GetComponent<shopAnimation>().Open();
        Menu.SetActive(false);
        normalMap.SetActive(false);
		chiLun.SetActive (false);
        successPanel.SetActive(false);
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        losePanel.SetActive(false);
        GameBackground.SetActive(false);

        // Resets the shop to the hot-items tab whatever tab was left open last time: the other
        // three tab backgrounds take anniu_an and only the hot panels are active.
        ShopUIManager.instance.button_Remaian.SetActive(false);
        ShopUIManager.instance.button_Remai.SetActive(true);
        ShopUIManager.instance.shengjiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        ShopUIManager.instance.chongzhiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        ShopUIManager.instance.jiaqiangDi.GetComponent<UISprite>().spriteName = "anniu_an";
        ShopUIManager.instance.Panel_Remai.SetActive(true);
        ShopUIManager.instance.Panel_dragRemai.SetActive(true);
        ShopUIManager.instance.Panel_Shengji.SetActive(false);
        ShopUIManager.instance.Panel_Chongzhi.SetActive(false);
        ShopUIManager.instance.panel_nomoregold.SetActive(false);
        ShopUIManager.instance.Panel_Jiaqiang.SetActive(false);
	}

    /// <summary>
    /// Menu toggle that switches music and sound together, using the icon's sprite name as the
    /// current state, then saves both flags to PlayerPrefs as 1 or 0.
    /// </summary>
    public  void OnSettingMusic()
    {
		if (musicSprite.spriteName == "shengyin") {
			musicSprite.spriteName = "guanshengyin";
			GlobalData.instance.isMusicOn = false;
			GlobalData.instance.isSoundOn = false;
			AudioManager.instance.OFF ("Music");
			AudioManager.instance.OFF ("Sound");
		} else {
			musicSprite.spriteName = "shengyin";
			GlobalData.instance.isMusicOn = true;
			GlobalData.instance.isSoundOn = true;
			AudioManager.instance.ON ("Music");
			AudioManager.instance.ON ("Sound");
		}

        // Stored as 1 or 0 because PlayerPrefs keeps ints, floats and strings but no bools.
        if (GlobalData.instance.isMusicOn)
        {
			PlayerPrefs.SetInt("isMusicOn", 1);
		} else {
			PlayerPrefs.SetInt("isMusicOn", 0);
		}

		if (GlobalData.instance.isSoundOn)
        {
			PlayerPrefs.SetInt("isSoundOn", 1);
		} else {
			PlayerPrefs.SetInt("isSoundOn", 0);
		}
    }

    //进入关卡
    public void OnLevelClick(GameObject button)
    {
        // Game music starts only when music is on; the countdown sound below depends on the
        // separate sound flag.
        if (GlobalData.instance.isMusicOn)
        {
            AudioManager.instance.PlayMusic("GameMusic");
        }
        //设置要进入的关卡，点击进入游戏
        count = 3;
        // Per-run counters reset before the level opens: count drives CountDown, coinCount feeds
        // the success-panel gold.
        coinCount = 0;
        is3Star = true;
        normalMap.SetActive(false);
        Menu.SetActive(false);
        Game.SetActive(true);
        // With 0, OnStarGame reloads the life count for the ball in use and marks every life icon
        // as full.
        OnStarGame(0);
        panel_complete.SetActive(false);
        gameGoldLabel.text = GlobalData.instance.gold.ToString();
        GameBackground.SetActive(true);
        UICountDownTime.gameObject.SetActive(false);
        // The button's GameObject name must parse as an int. A button named 7 opens level 7; any
        // other name makes int.Parse throw FormatException.
        GlobalData.instance.level = int.Parse(button.name);
        UILevel.text = GlobalData.instance.level.ToString();
        // Generate builds the level here. The preview check below reads finishPoint, so it must
        // refer to a live object once this returns.
        this.Generate.GetComponent<Generate>().OpenLevel(GlobalData.instance.level);

        // Reports the level start to analytics, keyed by the level number as a string.
        Umeng.GA.StartLevel(GlobalData.instance.level.ToString());
        //齿轮出现
        chiLun.SetActive(true);
        yulan.SetActive(true);
        side.SetActive(true);

        //所有的灯设置归0
        foreach (Transform t in dengTrans)
        {
            // Resets every light under dengTrans before play.
            t.GetComponent<Xiaodeng>().setCy();
        }

        //设置该关第一次预览
        if (!isFristPreview)
        {
            // The first level entry after launch always previews: the camera jumps to
            // previewHeight, and previewBall plays the chapter's preview before counting down.
            isFristPreview = true;
            isNeedPreview = false;
            //刚进入关卡时，设置预览变量为0
            StartCoroutine(previewBall());
            myCamera.transform.position = new Vector3(0, previewHeight, 0);
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("start321");
            }
        }
        else
        {
            //判断是否需要预览
            Vector3 tempScreenPoint = myCamera.GetComponent<Camera>().WorldToScreenPoint(finishPoint.transform.position);
            // tempScreenPoint was measured above, before this reset, so it comes from the camera's
            // position at that moment. The preview is needed when the finish projects into the
            // bottom 30% of the screen; on a 1080-pixel-tall screen the limit is 324, so a finish
            // at y 200 triggers it.
            myCamera.transform.position = new Vector3(0, 0, 0);
            anchor.transform.localPosition = anchorTrans;
            //终点的世界坐标转化成屏幕点
        if (tempScreenPoint.y < Screen.height * 0.3f)
            {

                //设置预览模式
                isNeedPreview = true;
                // In Down state CameraFollow moves the camera. No countdown starts here:
                // ZFunctionClick starts it when the player taps during the preview.
                CameraFollow.instance.state = CameraFollow.cameraState.Down;
            }
            else
            {
                isNeedPreview = false;
                if (GlobalData.instance.isSoundOn)
                {
                    AudioManager.instance.Play("start321");
                }
                isNeedPreview = false;
                // No preview needed: the countdown begins at once and the camera stays still.
                StartCoroutine(CountDown());


                CameraFollow.instance.state = CameraFollow.cameraState.Stay;
            }
        }

        // Refreshes the upgrade hint and the prop button counts for this run.
        ShowUpgradePoint();
        //每次进入关卡时，更改外面道具的个数。
        InitPropsBtn();

    }

    /// <summary>
    /// Started by name so CloseRoket can end it with StopCoroutine(string); rocket1 starts the same
    /// way.
    /// </summary>
    public void startRocket()
    {
        StartCoroutine("rocket");
    }
    public void startRocket1()
    {
        StartCoroutine("rocket1");
    }




    //从右边发送火箭炮
    public IEnumerator rocket()
    {
        //火箭炮随机数生成时间
        int time = UnityEngine.Random.Range(7, 19);
        // Random.Range with ints excludes the upper bound, so each right-side rocket is preceded
        // by a wait of 7 to 18 seconds.
        yield return new WaitForSeconds(time);
        gantanhao.SetActive(true);
        gantanhao.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        // The marker takes the ball's current local y, and the rocket is later fired at the
        // marker's height.
        gantanhao.transform.localPosition = new Vector3(gantanhao.transform.localPosition.x, GlobalData.instance.ball.transform.localPosition.y, gantanhao.transform.localPosition.z);
        yield return new WaitForSeconds(0.1f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("taohao");
        }
        yield return new WaitForSeconds(0.3f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("taohao");
        }
        yield return new WaitForSeconds(0.3f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("taohao");
        }
        // After three warning sounds about 0.3 s apart, the marker turns red just before launch.
        gantanhao.GetComponent<UISprite>().color = new Color(1f, 0.17f, 0.17f, 1f);
        yield return new WaitForSeconds(0.3f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("huojian");
        }
        // x 570 is the right-side spawn; rocket1 uses -570 for the left.
        GameUIManager.instance.Generate.GetComponent<Generate>().GenerateRocket(570, gantanhao.transform.localPosition.y);
        // Starts the next cycle by name, so CloseRoket can still stop it. The new cycle waits at
        // least 7 s, so it cannot overlap this cycle's 0.3 s marker hide below.
        StartCoroutine("rocket");
        yield return new WaitForSeconds(0.3f);
        gantanhao.SetActive(false);
    }
    //从左边发送火箭炮
    public IEnumerator rocket1()
    {
        //火箭炮随机数生成时间
        int time = UnityEngine.Random.Range(10, 16);
        // The left rocket waits 10 to 15 seconds, since the int Range excludes 16.
        yield return new WaitForSeconds(time);
        gantanhao1.SetActive(true);
        gantanhao1.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        gantanhao1.transform.localPosition = new Vector3(gantanhao1.transform.localPosition.x, GlobalData.instance.ball.transform.localPosition.y, gantanhao1.transform.localPosition.z);
        yield return new WaitForSeconds(0.1f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("taohao");
        }
        yield return new WaitForSeconds(0.3f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("taohao");
        }
        yield return new WaitForSeconds(0.3f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("taohao");
        }
        gantanhao1.GetComponent<UISprite>().color = new Color(1f, 0.17f, 0.17f, 1f);
        yield return new WaitForSeconds(0.3f);
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("huojian");
        }
        // Same sequence as rocket, but from the left at x -570 and using gantanhao1.
        GameUIManager.instance.Generate.GetComponent<Generate>().GenerateRocket(-570, gantanhao1.transform.localPosition.y);
        StartCoroutine("rocket1");
        yield return new WaitForSeconds(0.3f);
        gantanhao1.SetActive(false);
    }


    /// <summary>
    /// Stops both rocket loops, hides both markers and destroys rockets already launched under
    /// star1, found by their clone names.
    /// </summary>
    public void CloseRoket()
    {
        StopCoroutine("rocket");
        StopCoroutine("rocket1");
        gantanhao.SetActive(false);
        gantanhao1.SetActive(false);
        // Destroy is deferred until the end of the frame, so childCount and the indexes stay
        // stable and this loop visits every child.
        for (int i = 0; i < star1.transform.childCount; i++)
        {
            if (star1.transform.GetChild(i).gameObject.name == "rocket(Clone)" || star1.transform.GetChild(i).gameObject.name == "rocket1(Clone)")
            {
                Destroy(star1.transform.GetChild(i).gameObject);
            }
        }
    }


    #region 预览前倒计时3 2 1
    //设置预览动画和协同数字显示3 2 1
    IEnumerator previewBall()
    {
        count = 3;
        // Each 18-level chapter has its own preview object: levels 1 to 18 use previewHX[0], 19 to
        // 36 use [1], 37 to 54 use [2], and everything above uses [3].
        if (GlobalData.instance.level <= 18)
        {
            previewHX[0].GetComponent<Animation>().Play("StartAnimation");
            previewTime = 1.167f;
        }
        else if (GlobalData.instance.level > 18 && GlobalData.instance.level <= 36)
        {
            previewHX[1].GetComponent<Animation>().Play("StartAnimation2");
            previewTime = 0.3f;
        }
        else if (GlobalData.instance.level > 36 && GlobalData.instance.level <= 54)
        {
            previewHX[2].GetComponent<Animation>().Play("StartAnimation2");
            previewTime = 0.3f;
        }
        else
        {
            previewHX[3].GetComponent<Animation>().Play("StartAnimation2");
            previewTime = 0.3f;
        }
        yield return new WaitForSeconds(previewTime);
        // The countdown and the camera's preview move start together once the wait ends.
        StartCoroutine(CountDown());
        CameraFollow.instance.HXAniCameraMove();

    }

    /// <summary>
    /// Called when a countdown finishes, so every preview object drops its ball before the real one
    /// is released.
    /// </summary>
    private void ClosePreviewBall()
    {
        for (int i = 0; i < previewHX.Length; i++)
        {
            previewHX[i].GetComponent<PreViewHX>().CloseBall();
        }
    }

    private void EndHXPreview()
    {

        Hashtable arg = new Hashtable();
        arg.Add("position", new Vector3(0, 0, 0));
        arg.Add("islocal", true);
        arg.Add("time", 1);
        arg.Add("oncomplete", "HXEndFinish");
        arg.Add("oncompletetarget", this.gameObject);


        iTween.MoveTo(myCamera, arg);
    }

    private void HXEndFinish()
    {

    }
    #endregion


    //在结算面板出现的过程时的HX特效 
    private void PanelUp()
    {
        // Used by Again, NextLevel and backnormal to send the success panel away. It also plays
        // when the panel is not showing.
        StartCoroutine(HXAnimation());
    }

    /// <summary>
    /// Steps UpDownHX's first child through sprites 2, 1 and 3, 0.05 s apart and resized with
    /// MakePixelPerfect, then slides the panel out and plays panelBack.
    /// </summary>
    IEnumerator HXAnimation()
    {
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().spriteName = "2";
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().MakePixelPerfect();

        yield return new WaitForSeconds(0.05f);
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().spriteName = "1";
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().MakePixelPerfect();
        yield return new WaitForSeconds(0.05f);
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().spriteName = "3";
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().MakePixelPerfect();
        yield return new WaitForSeconds(0.05f);
        UpFunction();
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("panelBack");
        }
    }

    //过场方法
    void UpFunction()
    {
        // Moves the success panel to local (0, 1500, -100) over 1 s with a back ease. iTween calls
        // UpFinish on this object when the move ends.
        Hashtable arg = new Hashtable();
        arg.Add("position", new Vector3(0, 1500, -100));
        arg.Add("easetype", "easeInOutBack");
        arg.Add("islocal", true);
        arg.Add("time", 1);
        arg.Add("oncomplete", "UpFinish");
        arg.Add("oncompletetarget", this.gameObject);

        iTween.MoveTo(successPanel, arg);
    }

    //过场完成时
    private void UpFinish()
    {
        // The panel is hidden only after it has left the screen, and the next-level tap guard is
        // released here.
        guangTans.gameObject.SetActive(false);
        successPanel.SetActive(false);

        isClickNextLevel = false;
    }

    //当游戏结束或者游戏胜利时返回主界面
    public void backnormal()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        if (GlobalData.instance.isMusicOn)
        {
            AudioManager.instance.PlayMusic("MenuMusic");
        }
        // Stops the rockets, then resets time scale to 1 in case the freeze prop or pause left it
        // lower.
        CloseRoket();
        Time.timeScale = 1f;

        // Stops every coroutine here, including the clock, freeze timer and countdown, before
        // PanelUp and waitSecTobackMenu start theirs.
        StopAllCoroutines();

        bingDong.SetActive(false);

        // When leaving from the win screen, the panel first slides away, and waitSecTobackMenu
        // waits 1 s for that.
        if (successPanel.activeInHierarchy)
        {
            PanelUp();
        }
        StartCoroutine(waitSecTobackMenu());
    }

    private IEnumerator waitSecTobackMenu()
    {
        // Still true at this point when coming from a win, because UpFinish only hides the panel
        // after its 1 s move.
        if (successPanel.activeInHierarchy)
        {
            yield return new WaitForSeconds(1f);
        }
        isStart = false;
        isOver = false;
        isTime = false;
        // Marks the forced first-entry preview as used, so later entries rely on the screen-height
        // test.
        isFristPreview = true;
        isNeedPreview = false;
        CameraFollow.instance.HXAniCameraMoveStop();
        timetotal = 0;
        panel_complete.SetActive(false);
        Menu.SetActive(false);
        Game.SetActive(false);
        normalMap.SetActive(true);
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        losePanel.SetActive(false);
        GameBackground.SetActive(false);

        Shop.SetActive(false);
        PausePanel.SetActive(false);

        yulan.SetActive(false);
        side.SetActive(false);
        myCamera.transform.localPosition = new Vector3(0, 0, 0);
        anchor.transform.localPosition = anchorTrans;

        if (GlobalData.instance.ball != null)
        {
            GlobalData.instance.ball.SetActive(false);
        }

        // Clears spawned objects and resets counters, then Generate closes the level just played.
        CleanScene();
        Generate.GetComponent<Generate>().CloseLevel(GlobalData.instance.level);
        DisplayLevel();

        // After 0.1 s the map centres on the chapter of the level just played: level / 18 gives
        // the page, so level 20 gives page 1. Level 72 gives 4, which fails the test, so no
        // centring happens.
        yield return new WaitForSeconds(0.1f);
        int i = GlobalData.instance.level / 18;
        if (i < 4)
        {

            Grid.GetComponent<UICenterOnChild>().CenterMap(i);
        }
    }
    //当游戏进入到半途时返回主界面
    public void backmenu()
    {
        StopAllCoroutines();
        Menu.SetActive(true);
        normalMap.SetActive(false);
        chiLun.SetActive(false);
        CloseRoket();
    }

    //再次游戏时
    public void Again()
    {
		// Restarts the current level. It resumes audio source 0 if music is on, hides the ball,
		// stops the clock and rockets, slides the success panel away, and resets the level's
		// finish before waitToAgain counts down.
		if (GlobalData.instance.isMusicOn) {
			AudioManager.instance.audioSource [0].Play ();
		}
        // The ball is hidden here; the countdown's Generate.OpenBall brings it back.
        GlobalData.instance.ball.SetActive(false);
        CameraFollow.instance.HXAniCameraMoveStop();
        OnStop();
        CloseRoket();
        PanelUp();
        Yanwu.SetActive(true);
        star2.SetActive(true);

        //烟雾和小星星是游戏一开始就生成的
        for (int i = 0; i < star2.transform.childCount; i++)
        {
            Destroy(star2.transform.GetChild(i).gameObject);
        }
        // LevelPrefab is indexed from 0, so level n resets entry n - 1.
        Generate.GetComponent<Generate>().LevelPrefab[GlobalData.instance.level - 1].GetComponent<LevelManager>().InitFinished();
        ShowUpgradePoint();
        //每次进入关卡时，更改外面道具的个数。
        InitPropsBtn();
        StartCoroutine(waitToAgain());
    }

    private IEnumerator waitToAgain()
    {
        // Waits 1 s only if the success panel is still up, matching the time it takes to slide
        // away.
        if (successPanel.gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(1f);
        }
        // Nothing after this line yields, so the CountDown started below is not affected by this
        // stop. Coroutines started earlier, such as the clock, are ended.
        StopAllCoroutines();
        Time.timeScale = 1f;
        bingDong.SetActive(false);
        isNeedPreview = false;
        //再次游戏时，清除上将星星的状态。
        for (int i = 0; i < star1.transform.childCount;i++ )
        {
            Destroy(star1.transform.GetChild(i).gameObject);
        }
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        losePanel.SetActive(false);

        PausePanel.SetActive(false);
        UICountDownTime.gameObject.SetActive(false);
        myCamera.transform.localPosition=new Vector3(0,0,0);
        anchor.transform.localPosition = anchorTrans;

        isStart = false;
        isOver = false;
        is3Star = true;
        // Same per-run reset as OnLevelClick; count must be 3 before CountDown starts.
        OnStarGame(0);
        starCount = 3;
        count = 3;
        coinCount = 0;
        StartCoroutine(CountDown());
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("start321");
        }
    }


    //社交排行榜
    public void OnGameCenter()
    {

        // Does nothing when dieCount is exactly 3, the death count at which DieGoUpgrade first
        // offers the upgrade hint.
        if (GlobalData.instance.dieCount == 3)
        {
            return;
        }
        Debug.Log("gamecenter");
        Social.ShowLeaderboardUI();
    }

    //得到星星总数
    public void CountMaxStar()
    {
        // Adds up the best stars of every level, reports the sum to the leaderboard, and sets
        // maxLevel, the number of unlocked chapters, from the thresholds in nextModeStar.
        int countLevel = 0;
        for (int i = 0; i < GlobalData.instance.LevelMaxStar.Length; i++)
        {
            countLevel += GlobalData.instance.LevelMaxStar[i];
        }

        Debug.Log("star:" + countLevel);
        //社交排行榜
        Social.ReportScore(countLevel, "raccoonleaderboard", ( bool success) => {
			});

        //设置要开放点击进入的关卡地图的数量
        if (countLevel >= GlobalData.instance.nextModeStar[2])
        {
            GlobalData.instance.maxLevel = 4;
        }
        else if (countLevel >= GlobalData.instance.nextModeStar[1] && countLevel < GlobalData.instance.nextModeStar[2])
        {
            GlobalData.instance.maxLevel = 3;
        }
        else if (countLevel >= GlobalData.instance.nextModeStar[0] && countLevel < GlobalData.instance.nextModeStar[1])
        {
            GlobalData.instance.maxLevel = 2;
        }
        else
        {
            GlobalData.instance.maxLevel = 1;
        }

    }

    //进入下一关
    public void NextLevel()
    {
        // Set below and cleared in UpFinish, so taps during the panel's slide are ignored.
        if (isClickNextLevel)
            return;

        // After each chapter's last level (18, 36, 54) the game returns to the chapter map
        // instead. Level 72 goes through the else branch, and waitToNextLevel then shows the
        // all-complete panel.
        if (GlobalData.instance.level % 18 == 0 && GlobalData.instance.level != 72)
        {
            isClickNextLevel = true;
            TeachNext.SetActive(false);
            StopAllCoroutines();
            backnormal();
            CloseRoket();
            ReturnChapter();
        }
        else
        {
            isClickNextLevel = true;
            TeachNext.SetActive(false);
            CloseRoket();
            PanelUp();
            StartCoroutine(waitToNextLevel());
            ShowUpgradePoint();
        }
     
    }

    private IEnumerator waitToNextLevel()
    {
        //相机归0
        myCamera.transform.position = new Vector3(0, 0, 0);
        anchor.transform.localPosition = anchorTrans;
        CleanScene();
        // Waits for the success panel's 1 s slide before swapping levels.
        yield return new WaitForSeconds(1f);
        Generate.GetComponent<Generate>().CloseLevel(GlobalData.instance.level);
        // Advancing past 72 shows panel_complete in the chosen language and keeps the level index
        // at 72, without opening a new level.
        GlobalData.instance.level++;
        if (GlobalData.instance.level > 72)
        {
            GlobalData.instance.level = 72;
            panel_complete.SetActive(true);
            if (GlobalData.instance.isChinese)
            {
                label_complete.text = "恭喜通关";
            }
            else
            {
                label_complete.text = "Congratulations, you have completed all the levels! But the story doesn't over, please stay tuned for the new adventure.";
            }
        }
        else
        {
            isStart = false;
            isOver = false;
            is3Star = true;
            UILevel.text = GlobalData.instance.level.ToString();
            finishgold.text = "0";
            pauseButton.GetComponent<BoxCollider>().enabled = true;
            losePanel.SetActive(false);
            UICountDownTime.gameObject.SetActive(false);
            Generate.GetComponent<Generate>().OpenLevel(GlobalData.instance.level);

            // Same bottom-30% preview test as OnLevelClick, measured before the camera reset on
            // the next lines.
            Vector3 temp = myCamera.GetComponent<Camera>().WorldToScreenPoint(finishPoint.transform.position);

            myCamera.transform.position = new Vector3(0, 0, 0);
            anchor.transform.localPosition = anchorTrans;

            if (temp.y < Screen.height * 0.3f)
            {
                isNeedPreview = true;
                CameraFollow.instance.state = CameraFollow.cameraState.Down;
            }
            else
            {
                if (GlobalData.instance.isSoundOn)
                {
                    AudioManager.instance.Play("start321");
                }

                isNeedPreview = false;
                StartCoroutine(CountDown());
                CameraFollow.instance.state = CameraFollow.cameraState.Stay;
            }
        }
    }

    //当前场景的清理
    private void CleanScene()
    {
		// Floor and Skill children are only deactivated; Yanwu, star1 and star2 children are
		// destroyed.
		for (int m = 0; m < Floor.transform.childCount; m++) {
			Floor.transform.GetChild (m).gameObject.SetActive (false);
		}
        for (int j = 0; j < Skill.transform.childCount; j++)
        {
            Skill.transform.GetChild(j).gameObject.SetActive(false);
        }
        for (int k = 0; k < Yanwu.transform.childCount; k++)
        {
            Destroy(Yanwu.transform.GetChild(k).gameObject);
        }
		for (int h = 0; h < star1.transform.childCount; h++) {
			Destroy(star1.transform.GetChild (h).gameObject);
		}
		for (int g = 0; g < star2.transform.childCount; g++) {
			Destroy(star2.transform.GetChild (g).gameObject);
		}

        // The two effect parents are switched back on, because pause and the prop dialog hide
        // them.
        Yanwu.SetActive(true);
        star2.SetActive(true);

        //星星显示问题
        
        OnStarGame(0);
        // Per-run counters go back to their start values, and StarHide clears the success-panel
        // stars.
        starCount = 3;
        coinCount = 0;
        count = 3;
        StarHide();

        //重置特效按钮
        SkillBtnReles();
    }
    #region 分离两个按键
    //Z方法时当复活时判断是否升级，当进入关卡后预览模式下准备
    public void ZFunctionClick()
    {
        //判断当前是否第一次预览
        if (isOver)
        {

            // After a loss, a tap restarts the level, unless the ball can still be upgraded and
            // this is the 3rd death or a multiple of 15. On those deaths DieGoUpgrade showed the
            // upgrade hint, and the tap does nothing. Death 15 with an upgradable ball is ignored;
            // death 16 restarts.
            if (GlobalData.instance.dieCount > 0 && BallCanUpgrade())
            {
                if (GlobalData.instance.dieCount != 3 && GlobalData.instance.dieCount % 15 != 0)
                {
                    Again();
                    for (int i = 0; i < star2.transform.childCount; i++)
                    {
                        Destroy(star2.transform.GetChild(i).gameObject);
                    }
                    losePanel.SetActive(false);
                    pauseButton.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                Again();
                for (int i = 0; i < star2.transform.childCount; i++)
                {
                    Destroy(star2.transform.GetChild(i).gameObject);
                }
                losePanel.SetActive(false);
                pauseButton.GetComponent<BoxCollider>().enabled = true;
            }

        }
        // During a preview, a tap ends it: the camera snaps back, CameraFollow holds still and the
        // countdown begins.
        if (isNeedPreview)
        {
            isNeedPreview = false;
            myCamera.transform.localPosition = new Vector3(0, 0, 0);
            anchor.transform.localPosition = anchorTrans;
            CameraFollow.instance.state = CameraFollow.cameraState.Stay;

            StartCoroutine(CountDown());
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("start321");
            }

        }
        else
        {
            // On tutorial levels 1, 2, 19, 20 and 37 that have not been taught yet, the tap stops
            // here and never reaches the ball.
            if ((GlobalData.instance.level == 1 && !GlobalData.instance.is1Teached)
                || (GlobalData.instance.level == 2 && !GlobalData.instance.is2Teached)
                || (GlobalData.instance.level == 20 && !GlobalData.instance.is20Teached)
                || (GlobalData.instance.level == 19 && !GlobalData.instance.is19Teached)
                || (GlobalData.instance.level == 37 && !GlobalData.instance.is37Teached))
                return;

            //在游戏开始后，点击Z的跳跃键
            if (isStart)
            {
                // Reaches the ball only once CountDown has set isStart; taps before that are
                // dropped.
                GlobalData.instance.ball.GetComponent<controller>().ZFunctionClick();
            }
        }
    }

    //西格玛控制膨胀
    public void XFunctionClick()
    {
        // Tutorial gates. On level 1 and level 19 the button is swallowed at certain TeachManager
        // steps; on levels 2, 20 and 37 it also advances the tutorial through Power before acting
        // normally.
        if (!GlobalData.instance.is1Teached && GlobalData.instance.level == 1 && TeachManager.instance.is1_1PGet && TeachManager.instance.is1_1POut)
            return;
        if (!GlobalData.instance.is2Teached && GlobalData.instance.level == 2)
            TeachManager.instance.Power();
        if (!GlobalData.instance.is19Teached && GlobalData.instance.level == 19)
        {
            if (!TeachManager.instance.is4_1PGet)
                return;
            if (!TeachManager.instance.is4_1POut)
                return;
        }
        if (!GlobalData.instance.is20Teached && GlobalData.instance.level == 20)
            TeachManager.instance.Power();
        if (!GlobalData.instance.is37Teached && GlobalData.instance.level == 37 && !TeachManager.instance.is6_1PPower && TeachManager.instance.is6_1PGet)
            TeachManager.instance.Power();

        // Forwarded only when a ball exists and isBallGenerate is false.
        if (GlobalData.instance.ball != null)
        {
            if (!this.isBallGenerate)
            {
                GlobalData.instance.ball.GetComponent<controller>().XFunctionClick();
            }
        }
    }

    /// <summary>
    /// Same tutorial gates and forwarding as XFunctionClick, but calls the ball's press handler.
    /// </summary>
    public void XFunctionPress()
    {
        if (!GlobalData.instance.is1Teached && GlobalData.instance.level == 1 && TeachManager.instance.is1_1PGet && TeachManager.instance.is1_1POut)
            return;
        if (!GlobalData.instance.is2Teached && GlobalData.instance.level == 2)
            TeachManager.instance.Power();
        if (!GlobalData.instance.is19Teached && GlobalData.instance.level == 19)
        {
            if (!TeachManager.instance.is4_1PGet)
                return;
            if (!TeachManager.instance.is4_1POut)
                return;
        }
        if (!GlobalData.instance.is20Teached && GlobalData.instance.level == 20)
            TeachManager.instance.Power();
        if (!GlobalData.instance.is37Teached && GlobalData.instance.level == 37 && !TeachManager.instance.is6_1PPower && TeachManager.instance.is6_1PGet)
            TeachManager.instance.Power();

        if (GlobalData.instance.ball != null)
        {
            if (!this.isBallGenerate)
            {
                GlobalData.instance.ball.GetComponent<controller>().XFunctionPress();
            }
        }
    }

    /// <summary>
    /// Clears the clip on the source that isClipAt returns for XFunc, if there is one, then
    /// forwards the release to the ball. No tutorial gate applies here.
    /// </summary>
    public void XFunctionRelease()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioSource audio1 = AudioManager.instance.isClipAt("XFunc");
            if (audio1 != null)
            {
                audio1.clip = null;
            }
        }
        //开始收缩
        if (GlobalData.instance.ball != null)
        {
            if (!this.isBallGenerate)
            {
                GlobalData.instance.ball.GetComponent<controller>().XFunctionRelease();
            }
        }

    }
    #endregion

    /// <summary>
    /// Starts the win sequence; on level 2 before its tutorial is done, it also tells TeachManager
    /// that level 2 is finished.
    /// </summary>
    public void OnWin()
    {
        
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("EnterEnd");
		}
        StartCoroutine(FinishAnimation());
        if (GlobalData.instance.level == 2 && !GlobalData.instance.is2Teached)
        {
            TeachManager.instance.TeachLevel2Finished();
        }
    }

    public void playGouAni()
    {
        StartCoroutine("GouwucheAnimation");
    }
    /// <summary>
    /// Same finish-object animation as FinishAnimation. Afterwards it sets the Finish component's
    /// isWin and returns the camera instead of showing the success panel.
    /// </summary>
    IEnumerator GouwucheAnimation()
    {
        GameObject fini=Generate.GetComponent<Generate>().LevelPrefab[GlobalData.instance.level - 1].gameObject;
        fini.GetComponent<LevelManager>().finish.GetComponent<Animator>().enabled = true;
        fini.GetComponent<LevelManager>().finish.GetComponent<Animator>().Play("gouwucheqiu");
        yield return new WaitForSeconds(0.5f);
        fini.GetComponent<LevelManager>().finish.transform.Find("xiangzi").GetComponent<Animator>().enabled = true;
        fini.GetComponent<LevelManager>().finish.transform.Find("xiangzi").GetComponent<Animator>().Play("gouwuche");
        fini.GetComponent<LevelManager>().finish.transform.Find("lizi3").gameObject.SetActive(false);
        fini.GetComponent<LevelManager>().finish.transform.Find("xuanwo").gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        fini.GetComponent<LevelManager>().finish.GetComponent<Finish>().isWin = true;

        yield return new WaitForSeconds(0.8f);
        CameraFollow.instance.HXAniCameraReturn();
    }
    /// <summary>
    /// Animates the finish object, waits, then hides it, disables the pause button and slides the
    /// success panel to local origin. SuccessPanelEvent runs when the panel arrives.
    /// </summary>
    private IEnumerator FinishAnimation()
    {
        GameObject fini=Generate.GetComponent<Generate>().LevelPrefab[GlobalData.instance.level - 1].gameObject;
        fini.GetComponent<LevelManager>().finish.GetComponent<Animator>().enabled = true;
        fini.GetComponent<LevelManager>().finish.GetComponent<Animator>().Play("gouwucheqiu");
        yield return new WaitForSeconds(0.5f);
        fini.GetComponent<LevelManager>().finish.transform.Find("xiangzi").GetComponent<Animator>().enabled = true;
        fini.GetComponent<LevelManager>().finish.transform.Find("xiangzi").GetComponent<Animator>().Play("gouwuche");
        fini.GetComponent<LevelManager>().finish.transform.Find("lizi3").gameObject.SetActive(false);
        fini.GetComponent<LevelManager>().finish.transform.Find("xuanwo").gameObject.SetActive(false);

        // Together these two waits give 1.8 s between the second animation starting and the panel
        // appearing.
        yield return new WaitForSeconds(0.8f);

        yield return new WaitForSeconds(1f);
        fini.GetComponent<LevelManager>().finish.gameObject.SetActive(false);
        pauseButton.GetComponent<BoxCollider>().enabled = false;

        guangTans.gameObject.SetActive(false);
        successPanel.SetActive(true);
        TeachNext.SetActive(false);

        Teach.text = "LV";
        Teach.transform.localPosition = new Vector3(-316, 263, 0);
        finishLevel.gameObject.SetActive(true);
        // The panel shows the level number within its chapter, 1 to 18: level 36 shows 18, level
        // 37 shows 1.
        if (GlobalData.instance.level % 18 == 0)
        {
            finishLevel.text = "18";
        }
        else
        {
            finishLevel.text = (GlobalData.instance.level % 18).ToString();
        }

        // The panel effect starts on sprite 3, and SuccessHXAnimation steps it to 2 and 1 once the
        // panel lands.
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().spriteName = "3";
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().MakePixelPerfect();
        
        BaiGuang.SetActive(false);
        finishgold.text = "0";
        finishgold.transform.parent.gameObject.SetActive(false);
        StarHide();
        Hashtable arg = new Hashtable();
        arg.Add("position", new Vector3(0, 0, 0));
        arg.Add("easetype", "easeInOutBack");
        arg.Add("islocal", true);
        arg.Add("time", 1);
        arg.Add("oncomplete", "SuccessPanelEvent");
        arg.Add("oncompletetarget", this.gameObject);

        iTween.MoveTo(successPanel, arg);
        // Reports the finished level to analytics, keyed by its number.
        Umeng.GA.FinishLevel(GlobalData.instance.level.ToString());
    }

    /// <summary>
    /// Runs once the success panel lands. It plays the effect frames, awards and counts up gold,
    /// stores the best star count, recalculates chapter unlocks, spawns star effects in order and
    /// saves.
    /// </summary>
    private IEnumerator SuccessHXAnimation()
    {
        
        yield return new WaitForSeconds(0.2f);
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().spriteName = "2";
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().MakePixelPerfect();
        yield return new WaitForSeconds(0.05f);
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().spriteName = "1";
        UpDownHX.transform.GetChild(0).transform.GetComponent<UISprite>().MakePixelPerfect();
        guangTans.gameObject.SetActive(true);


        // Chapter index and level-in-chapter, both from 0: level 20 gives chapter 1 and position
        // 1, level 18 gives chapter 0 and position 17.
        int tempPage = (GlobalData.instance.level - 1) / 18;
        int tempLevel = (GlobalData.instance.level - 1) % 18;
        //过关金币=(10+数字*5)*(1+0.3*（星星-1）)*(1+0.05*大关卡数)
        tempgold = (int)Math.Ceiling((10 + (tempLevel + 1) * 5) * (1 + 0.3 * (starCount - 1)) * (1 + 0.05 * tempPage));
        // Only the level reward is added here, because getStar already added each coin when it was
        // picked up. goldAddEnd counts the label up from the old total to the new one.
        GlobalData.instance.gold += tempgold;
        StartCoroutine(goldAddEnd(tempgold));
        // The displayed figure also includes collected coins at the per-coin amount, so 34 plus 5
        // coins at 2 each shows 44.
        tempgold += coinCount * GlobalData.instance.IncreaseGold[GlobalData.instance.Props[3]];
        finishgold.text = tempgold.ToString();
        // Only a better result replaces the stored best for this level.
        if (starCount > GlobalData.instance.LevelMaxStar[GlobalData.instance.level-1])
        {
            GlobalData.instance.LevelMaxStar[GlobalData.instance.level - 1] = starCount;
        }

        // Chapter unlocks are recalculated before SaveData below, so a new unlock is stored with
        // the stars.
        CountMaxStar();
        // FinishStarGame pops the star icons, and the StarFinish calls below spawn effects at the
        // same slots with the same 0.1 s and 0.2 s spacing.
        FinishStarGame(starCount);
        if (starCount >= 1)
        {
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("xingxingtanchu1");
            }
            StarFinish(FinishStar[0]);
        }

        yield return new WaitForSeconds(0.1f);
        if (starCount >= 2)
        {
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("xingxingtanchu2");
            }
            StarFinish(FinishStar[1]);
        }

        yield return new WaitForSeconds(0.2f);
        if (starCount == 3)
        {
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("xingxingtanchu2");
            }
            StarFinish(FinishStar[2]);
        }
        // Hides BaiGuang 0.667 s from now. FinishStarManager switches it on about 0.1 s after this
        // point, so it shows for roughly 0.57 s.
        StartCoroutine(BaiGuangHide());

        //当进入下一关时，就把基础数据保存下来
        GlobalData.instance.SaveData();

    }

    //弹出结算面板过场
    void SuccessPanelEvent()
    {
        // iTween's oncomplete callback named in FinishAnimation; the string there must match this
        // method's name.
        StartCoroutine(SuccessHXAnimation());
    }

    //弹出结算面板过场白光消失
    private IEnumerator BaiGuangHide()
    {
        yield return new WaitForSeconds(0.667f);
        BaiGuang.gameObject.SetActive(false);
    }

    //游戏面板弹栏
    private IEnumerator OnLose()
    {
        // Stops whichever source is playing GameMusic and, if sound is on, plays the game-over
        // sound in its place.
        foreach(AudioSource source in AudioManager.instance.audioSource){
            if(source.clip!=null&&source.clip.name=="GameMusic"){
                source.Stop();
                if(GlobalData.instance.isSoundOn){
                    AudioManager.instance.Play("GameOver");
                }
            }
        }
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.StopPlay("Push");
        }
        // Set before the 1.3 s wait, so taps and pause already see the lost state while the lose
        // panel is still hidden.
        isOver = true;
        yield return new WaitForSeconds(1.3f);
        losePanel.SetActive(true);
        if (GlobalData.instance.isChinese)
        {
            loseClick.text = "点击屏幕继续";
        }
        else
        {
            loseClick.text = "Click To Continue";
        }

		// Same within-chapter level numbering as the success panel: multiples of 18 show 18.
		if (GlobalData.instance.level % 18 == 0) {
			loseLevelLabel.text = "18";
		} else {
			loseLevelLabel.text = (GlobalData.instance.level % 18).ToString ();
		}

        pauseButton.GetComponent<BoxCollider>().enabled = false;
        // Total of best stars over all levels, shown on the lose panel.
        int countLevel = 0;
        for (int i = 0; i < GlobalData.instance.LevelMaxStar.Length; i++)
        {
            countLevel += GlobalData.instance.LevelMaxStar[i];
        }
        starGame.text = countLevel.ToString();
        // Shows the stored best for this level, 0 to 3 stars; any value above 2 lights all three.
        if (GlobalData.instance.LevelMaxStar[GlobalData.instance.level - 1] == 0)
        {
            for (int i = 0; i < loseStar.Length; i++)
            {
                loseStar[i].SetActive(false);
            }
        }
        else if (GlobalData.instance.LevelMaxStar[GlobalData.instance.level - 1] == 1)
        {
            loseStar[0].SetActive(true);
            loseStar[1].SetActive(false);
            loseStar[2].SetActive(false);
        }
        else if (GlobalData.instance.LevelMaxStar[GlobalData.instance.level - 1] == 2)
        {
            loseStar[0].SetActive(true);
            loseStar[1].SetActive(true);
            loseStar[2].SetActive(false);
        }else{
            for (int i = 0; i < loseStar.Length; i++)
            {
                loseStar[i].SetActive(true);
            }
        }

        //死亡时的奖励
        GlobalData.instance.gold +=50;
        // Each death pays a flat 50 gold. It is shown at once and saved with the rest of the data
        // below.
        gameGoldLabel.text = GlobalData.instance.gold.ToString();

        //当死亡时也把基础数据保存下来
        GlobalData.instance.SaveData();
        Umeng.GA.FailLevel(GlobalData.instance.level.ToString());
    }

    //重置界面上的数据
    public void lose()
    {
        // Entry point for a death. It stops rockets, stops the boss on level 54, hides the
        // next-level hint, starts the lose sequence, counts the death and hides the finish marker.
        CloseRoket();
        if (GlobalData.instance.level == 54)
        {
            boss.GetComponent<BossManager>().StopBossAnimation();
        }

        TeachNext.SetActive(false);
        StartCoroutine(OnLose());
        DieGoUpgrade();

        finishPoint.SetActive(false);
    }

    private void DieGoUpgrade()
    {
        //死亡次数+1
        GlobalData.instance.dieCount++;
        // Deaths are counted up to 90 and then held at 91. On the 3rd death and every 15th one
        // (15, 30 … 90), if the ball can still be upgraded, TeachNext is attached to the lose
        // panel's child named 2.
        if (GlobalData.instance.dieCount < 91 && GlobalData.instance.dieCount > 0)
        {
            if (GlobalData.instance.dieCount == 3 || GlobalData.instance.dieCount % 15 == 0)
            {
                for (int i = 0; i < losePanel.transform.childCount; i++)
                {

                    //小球满级时不执行
                    if (!BallCanUpgrade())
                    {
                        // This check does not depend on the child, so a ball at its cap ends the
                        // method at the first iteration.
                        return;
                    }

                    if (losePanel.transform.GetChild(i).name == "2")
                    {

                        GameObject title = losePanel.transform.GetChild(i).transform.GetChild(1).gameObject;
                        // TeachNext is reparented under that child's second child and centred on
                        // it.
                        TeachNext.transform.parent = title.transform;
                        TeachNext.transform.localPosition = new Vector3(0, 0, 0);
                        TeachNext.SetActive(true);

                    }
                }
            }
        }
        else
        {
            GlobalData.instance.dieCount = 91;
        }
    }

    /// <summary>
    /// Upgrade caps per ball: item1 and item2 can upgrade below 5 lives, item4 below 6, item3
    /// never. Any other ball name returns false.
    /// </summary>
    private bool BallCanUpgrade()
    {
        if (GlobalData.instance.currentUseBall == "item1")
        {
            if (GlobalData.instance.ballLife[0] < 5)
            {
                return true;
            }
            return false;
        }
        else if (GlobalData.instance.currentUseBall == "item2")
        {
            if (GlobalData.instance.ballLife[1] < 5)
            {
                return true;
            }
            return false;

        }
        else if (GlobalData.instance.currentUseBall == "item3")
        {
            return false;
        }
        else if (GlobalData.instance.currentUseBall == "item4")
        {
            if (GlobalData.instance.ballLife[3] < 6)
            {
                return true;
            }
            return false;
        }

        return false;
    }

    /// <summary>
    /// The price is the second comma-separated field of ShopUIManager.levelUp[lives - 2]; an item1
    /// ball with 3 lives reads levelUp[1]. Life counts outside the listed cases, and item3, return
    /// false.
    /// </summary>
    private bool GoldEnoughUpgrade()
    {
        if (GlobalData.instance.currentUseBall == "item1")
        {
            switch (GlobalData.instance.ballLife[0])
            {
                case 2:
                    // int.Parse throws if the second field is not a plain integer, and Split needs
                    // at least one comma in the entry.
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[0].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 3:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[1].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 4:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[2].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }
        else if (GlobalData.instance.currentUseBall == "item2")
        {
            switch (GlobalData.instance.ballLife[1])
            {
                case 2:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[0].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 3:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[1].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 4:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[2].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }
        else if (GlobalData.instance.currentUseBall == "item3")
        {
            return false;
        }
        else if (GlobalData.instance.currentUseBall == "item4")
        {
            switch (GlobalData.instance.ballLife[3])
            {
                case 2:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[0].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 3:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[1].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 4:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[2].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                case 5:
                    if (GlobalData.instance.gold >= int.Parse(ShopUIManager.instance.levelUp[3].Split(',')[1]))
                    {
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }
        return false;
    }

    //是否出现三个外发光
    public void ShowUpgradePoint()
    {
        // Both the cap and the price must allow an upgrade; then the pause icon is drawn at full
        // brightness and the hint shows. Otherwise the icon is greyed to 0.82 and the hint hides.
        if (BallCanUpgrade() && GoldEnoughUpgrade())
        {
            pauseSprite.GetComponent<UISprite>().color = new Color(1, 1, 1);
            Tishi.SetActive(true);
            TishiBack.SetActive(true);
        }
        else
        {
            pauseSprite.GetComponent<UISprite>().color = new Color(0.82f, 0.82f, 0.82f);
            Tishi.SetActive(false);
            TishiBack.SetActive(false);
        }
    }

    //暂停音乐按钮1
    public void OnPauseMusic()
    {
		// Both music icons are cleared first, then the one matching the slider's snapped position
		// is shown and the flag is saved as 0 or 1.
		guanyinyue.SetActive (false);
		yinyue.SetActive (false);
		// A slider above 0.5 counts as on: 0.8 snaps to 5/7 and music stays on, 0.3 snaps to 2/7
		// and music turns off.
		if (Music (MusicPauseSlider))
        {
			guanyinyue.SetActive (true);
			GlobalData.instance.isMusicOn = false;
            PlayerPrefs.SetInt("isMusicOn", 0);
		} else {
			yinyue.SetActive (true);
			GlobalData.instance.isMusicOn = true;
            PlayerPrefs.SetInt("isMusicOn", 1);
		}
    }

    //暂停音效按钮2
    public void OnPauseEffect()
    {
		shengyin.SetActive (false);
		guanshengyin.SetActive (false);
		if (Music (EffectPauseSlider))
        {
			guanshengyin.SetActive (true);
			GlobalData.instance.isSoundOn = false;
            PlayerPrefs.SetInt("isSoundOn", 0);
		} else {
			shengyin.SetActive (true);
			GlobalData.instance.isSoundOn = true;
            PlayerPrefs.SetInt("isSoundOn", 1);
		}
    }

	/// <summary>
	/// Snaps the slider to 5/7 (about 0.714) for on or 2/7 (about 0.286) for off, and returns true
	/// when the result is off.
	/// </summary>
	private bool Music(UISlider slider)
    {
		if (slider.value > 0.5f) {
			slider.value = 5f / 7;
			return false;
		} else {
			slider.value = 2f / 7;
			return true;
		}
	}

    /// <summary>
    /// Places both pause sliders at the positions Music() snaps to, then stops time. OnPause relies
    /// on this call to freeze the game.
    /// </summary>
    private void InitMusicSlider()
    {
        if (GlobalData.instance.isMusicOn)
        {
            MusicPauseSlider.value =5.0f/7;
        }
        else
        {
            MusicPauseSlider.value = 2.0f/7;
        }
        if (GlobalData.instance.isSoundOn)
        {
            EffectPauseSlider.value = 5.0f/7;
        }
        else
        {
            EffectPauseSlider.value = 2.0f/7;
        }
        Time.timeScale = 0;
    }

    //进入暂停界面1
    public void OnPause()
    {
        // Ignored while the tutorial panel is showing.
        if (GlobalData.instance.TeachPanel.gameObject.activeSelf)
        {
            return; 
        }
        //关闭背景音乐和音效
        if (GlobalData.instance.isMusicOn || GlobalData.instance.isSoundOn)
        {
            // Pauses every source that has a clip; with music and sound both off, nothing is
            // paused.
            foreach (AudioSource audio in AudioManager.instance.audioSource)
            {
                if (audio.clip != null)
                    audio.Pause();
            }
            AudioManager.instance.audioSource[0].audio.Pause();
        }


        // The pause sound plays after the sources were paused, so it is not paused itself.
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("OnPause");
        }
        yinyue.SetActive(false);
        guanyinyue.SetActive(false);
        shengyin.SetActive(false);
        guanshengyin.SetActive(false);
        // The icons follow the saved flags, and this part also runs after a loss.
        if (GlobalData.instance.isMusicOn)
        {
            yinyue.SetActive(true);
        }
        else
        {
            guanyinyue.SetActive(true);
        }
        if (GlobalData.instance.isSoundOn)
        {
            shengyin.SetActive(true);
        }
        else
        {
            guanshengyin.SetActive(true);
        }
        // After a loss only the icons change: time keeps running and the pause panel stays closed.
        if (isOver)
        {
            return;
        }
        skillTrail.SetActive(false);
        Time.timeScale = 0;
        Yanwu.SetActive(false);
        star2.SetActive(false);
        PausePanel.SetActive(true);
		InitMusicSlider ();

        //暂停所有粒子特效
        if (GlobalData.instance.currentUseBall == "item3")
        {
            // item3 balls carry particle children that are switched off while paused and switched
            // back on by PauseSrue.
            Item3Paticle(GlobalData.instance.ball, false);
        }

        //取消终点粒子特效
        finishPoint.SetActive(false);
    }

    //从暂停界面回到游戏界面1所有声音按钮的确定
    public void PauseSrue()
    {

        // Resumes from the pause panel. It restarts GameMusic only when music is on, restores
        // time, and shows again what OnPause hid.
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }

        //开启背景音乐和音效
		if (GlobalData.instance.isMusicOn) {
			if (GlobalData.instance.isSoundOn)
            {
				AudioManager.instance.Play ("MenuPlay");
			}


            foreach (AudioSource audio in AudioManager.instance.audioSource)
            {
                if (audio.clip != null)
                    if(audio.clip.name == "GameMusic")
                    audio.Play();
            }

		}
        // reduceSpeedComplete waits in scaled time, so its remaining freeze was held while paused.
        // Resuming at 0.5 lets it continue where it stopped.
        if (!bingDong.activeSelf)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0.5f;
        }
        Yanwu.SetActive(true);
        star2.SetActive(true);
        PausePanel.SetActive(false);

        //展开所有粒子特效
        if (GlobalData.instance.currentUseBall == "item3")
        {
            Item3Paticle(GlobalData.instance.ball, true);
        }

        //最终的终点粒子特效
        finishPoint.SetActive(true);

        skillTrail.SetActive(true);
    }

    //处理新加物体的粒子特效
    public void Item3Paticle(GameObject obj,bool isOpen)
    {
        // Looks only at the ball's direct children named hetun and switches their direct children
        // named paticle; deeper objects are not touched.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            //暂停所有粒子特效
            if (obj.transform.GetChild(i).name == "hetun")
            {
                for (int j = 0; j < obj.transform.GetChild(i).transform.childCount; j++)
                {
                    if (obj.transform.GetChild(i).transform.GetChild(j).name == "paticle")
                    {
                        obj.transform.GetChild(i).transform.GetChild(j).gameObject.SetActive(isOpen);
                    }
                }
            }
        }
    }
    //进入倒计时
    public IEnumerator CountDown()
    {
        // Shows count, waits 0.7 s and decrements it, then restarts itself while count is above 0
        // and play has not begun. From 3 it shows 3, 2, 1 over about 2.1 s and then releases the
        // ball.
        UICountDownTime.gameObject.SetActive(true);

        UICountDownTime.text = count.ToString();
        UICountDownTime.GetComponent<Animator>().enabled = true;
        // The digit 1 gets a left-anchor offset of -110; every other digit uses -60.
        if (count == 1)
        {
            UICountDownTime.GetComponent<UILabel>().leftAnchor.SetHorizontal(UICountDownTime.transform, -110);
        }
        else
        {
            UICountDownTime.GetComponent<UILabel>().leftAnchor.SetHorizontal(UICountDownTime.transform, -60);
        }
        UICountDownTime.GetComponent<Animator>().Play(0);
        yield return new WaitForSeconds(0.7f);

        UICountDownTime.GetComponent<Animator>().enabled = false;

        count -= 1;
        // If play has already started, the chain skips the remaining digits and goes straight to
        // the start branch after one step.
        if (count > 0 && (!isStart))
        {
            StartCoroutine(CountDown());

        }
        else
        {
            //关闭预览小球
            ClosePreviewBall();
            isStart = true;
            isOver = false;
            // Generate releases the ball, then OnStart starts the level clock, which runs only if
            // isTime is set.
            Generate.GetComponent<Generate>().OpenBall();

            OnStart();
            isBallGenerate = false;
            UICountDownTime.gameObject.SetActive(false);
            // Level 54's boss animation starts together with play.
            if (GlobalData.instance.level == 54)
            {
                boss.GetComponent<BossManager>().StartBossAnimation();
            }
        }
    }

    private IEnumerator clo()
    {
        if (UICountDownTime.color.a > 0.05f)
        {
           UICountDownTime.color -= new Color(0, -0.1f, -0.1f,0.1f);
           yield return new WaitForSeconds(0.1f);

           StartCoroutine(clo());
        }
        else
        {
             UICountDownTime.color = new Color(1, 0, 0, 1);
        }

    }


    //向上翻页
    public void NextPage()
    {
        // Both page buttons only clamp pagCur to 1 to 4 and hand the paging to UICenterOnChild;
        // the centred page then updates the dots through onCenter.
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        // pagCur is held between 1 and 4.
        pagCur--;
        if (pagCur < 1)
        {
            pagCur = 1;
        }
        Grid.GetComponent<UICenterOnChild>().NextPage();
    }
    //向下翻页
    public void PreviousPage()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        pagCur++;

        if (pagCur > 4)
        {
            pagCur = 4;
        }
        Grid.GetComponent<UICenterOnChild>().PreviousPage();
    }
    //显示得到的星星
    public void DisplayLevel()
    {
        // For each level, shows its map entry and switches star children on by name: star1 for a
        // best of 1, star1 and star2 for 2, all children for 3. It never switches stars off, so a
        // best of 0 leaves the icons as they were.
        for (int i = 0; i < GlobalData.instance.LevelMaxStar.Length; i++)
        {
            starOnShow[i].SetActive(true);
            if (GlobalData.instance.LevelMaxStar[i] == 3)
            {
                foreach (Transform t in starOnShow[i].transform)
                {
                    t.gameObject.SetActive(true);
                }
            }
            else if (GlobalData.instance.LevelMaxStar[i] == 2)
            {
                foreach (Transform t in starOnShow[i].transform)
                {
                    if (t.name == "star2" || t.name == "star1")
                    {
                        t.gameObject.SetActive(true);
                    }
                }
            }
            else if (GlobalData.instance.LevelMaxStar[i] == 1)
            {
                foreach (Transform t in starOnShow[i].transform)
                {
                    if (t.name == "star1")
                    {
                        t.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
    //显示关卡中显示的图片
    public void OnStarGame(int num)
    {
        // Picks the life count for the ball in use; item3 and item4 also show the sixth slot. An
        // unrecognised ball keeps the previous curBallLife.
        if (GlobalData.instance.currentUseBall == "item1")
        {
            curBallLife = GlobalData.instance.ballLife[0];
            LifeXu6.SetActive(false);
        }
        else if (GlobalData.instance.currentUseBall == "item2")
        {
            curBallLife = GlobalData.instance.ballLife[1];
            LifeXu6.SetActive(false);
        }
        else if (GlobalData.instance.currentUseBall == "item3")
        {
            curBallLife = GlobalData.instance.ballLife[2];
            LifeXu6.SetActive(true);
        }
        else if (GlobalData.instance.currentUseBall == "item4")
        {
            curBallLife = GlobalData.instance.ballLife[3];
            LifeXu6.SetActive(true);
        }

        // num is the number of lives lost. With 0, the first child of every icon is switched on,
        // and the loop below then hides icons beyond curBallLife.
        if (num == 0)
        {
            for (int i = 0; i < GameStar.Length; i++)
            {
                GameStar[i].transform.GetChild(0).gameObject.SetActive(true);
            }

        }
        // Icons beyond the ball's life count are hidden: 5 lives show GameStar 0 to 4.
        for (int i = 0; i < GameStar.Length; i++)
        {
            if (i < curBallLife)
            {
                GameStar[i].SetActive(true);
            }
            else
            {
                GameStar[i].SetActive(false);
            }
        }

        if (num != 0)
        {
            //关闭闪烁
            for (int i = curBallLife - num; i < curBallLife; i++)
            {
                // With 5 lives and num 2, icons 3 and 4 lose their first child and icons 0 to 2
                // keep it. num must not exceed curBallLife.
                GameStar[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            //开启
            for (int i = 0; i < curBallLife - num; i++)
            {
                GameStar[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    //在Finish的时候显示星星
    private void FinishStarGame(int num)
    {
        // Animates 1 to 3 stars, only while the success panel is active; 0 hides all three, and
        // other values do nothing.
        switch (num)
        {
            case 3:
                if (successPanel.activeSelf)
                    StartCoroutine(FinishStarManager(3));
                break;
            case 2:
                if (successPanel.activeSelf)
                    StartCoroutine(FinishStarManager(2));
                break;
            case 1:
                if (successPanel.activeSelf)
                    StartCoroutine(FinishStarManager(1));
                break;
            case 0:
                if (successPanel.activeSelf)
                {
                    for (int i = 0; i < FinishStar.Length; i++)
                    {
                        FinishStar[i].SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Pops stars 0, 1 and 2 at about 0, 0.1 and 0.3 s, as far as num allows, then shows BaiGuang
    /// at 0.4 s.
    /// </summary>
    IEnumerator FinishStarManager(int num)
    {
        if (num >= 1)
        {
            StarAni(FinishStar[0]);
        }
        yield return new WaitForSeconds(0.1f);
        if (num >=2)
        {
            StarAni(FinishStar[1]);
        }
        yield return new WaitForSeconds(0.2f);
        if (num == 3)
        {
            StarAni(FinishStar[2]);
        }
        yield return new WaitForSeconds(0.1f);
        BaiGuang.transform.gameObject.SetActive(true);
    }


    //星星动画
    private void StarAni(GameObject star)
    {
        // Each star starts at 1% scale and bounces to full size over StarTime seconds.
        Hashtable arg = new Hashtable();
        arg.Add("scale", new Vector3(1f, 1f, 1f));
        arg.Add("easetype", "easeInOutBounce");
        arg.Add("islocal", true);
        arg.Add("time", StarTime);
        arg.Add("oncompletetarget", this.gameObject);

        star.transform.localScale =new Vector3(0.01f,0.01f,1f);
        star.SetActive(true);
        iTween.ScaleTo(star, arg);
    }

    //在结算之前生成收集到的星星
    private void StarFinish(GameObject pos)
    {
        // Generate spawns the collected-star effect at the slot's local position.
        Generate.GetComponent<Generate>().GenerateStarShow(pos.transform.localPosition);
    }

    //隐藏星星
    private void StarHide()
    {
        for (int i = 0; i < FinishStar.Length; i++)
        {
            FinishStar[i].SetActive(false);
        }
    }

    //升级小球
    public void upgadeBall()
    {
        // Blocked while the tutorial panel shows. Otherwise it hides the skill UI, stops the
        // clock, leaves the level through goShop and opens the shop's upgrade tab.
        if (GlobalData.instance.TeachPanel.gameObject.activeSelf)
        {
            return;
        }
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        shopString = "shengji";//代表现在该界面为购买商品
        SkillBtnCancelClick();
        OnStop();
        isTime = false;
        goShop();
        TeachNext.SetActive(false);
        ShopUIManager.instance.onShengjiClick();
       
    }

    //商店按键
    public void gotoShop()
    {
        // In-game shop button. After resetting the run flags and stopping coroutines, it opens the
        // upgrade tab when the upgrade hint is lit, or the hot-items tab with menu music
        // otherwise.
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        isTime = false;
        isFristPreview = true;
        isNeedPreview = false;
        CameraFollow.instance.HXAniCameraMoveStop();
        StopAllCoroutines();
        if (Tishi.activeSelf)
        {
            upgadeBall();
        }
        else
        {
            CloseRoket();
            if (GlobalData.instance.isMusicOn)
            {
                AudioManager.instance.PlayMusic("MenuMusic");
            }
            shopString = "remai";//代表现在该界面为热卖商品
            goShop();
            ShopUIManager.instance.onRemaiClick();
        }
        
    }

    private void goShop()
    {

        // Same background-clip swap as OnShop.
        foreach (AudioClip i in AudioManager.instance.audioClip)
        {
            if (i.name == "shopBackground")
            {
                AudioManager.instance.audioSource[0].clip = null;
                AudioManager.instance.audioSource[0].clip = i;
                if (GlobalData.instance.isMusicOn)
                {
                    AudioManager.instance.audioSource[0].Play();
                }
            }
        }

        ShopUIManager.instance.gold.text = GlobalData.instance.gold.ToString();

        // Restores normal speed and removes the freeze overlay, since the level is being taken
        // down.
        Time.timeScale = 1;
        bingDong.SetActive(false);
        isStart = false;
        isOver = false;
        Game.SetActive(false);
        normalMap.SetActive(false);
        successPanel.SetActive(false);
        isTime = false;
        isFristPreview = true;
        isNeedPreview = false;
        CameraFollow.instance.HXAniCameraMoveStop();
        StopAllCoroutines();

        // Everything the level used is hidden or reset here, much as in waitSecTobackMenu, before
        // the shop opens.
        pauseButton.GetComponent<BoxCollider>().enabled = true;
        losePanel.SetActive(false);
        GameBackground.SetActive(false);
        Shop.SetActive(false);
        PausePanel.SetActive(false);
        chiLun.SetActive(false);
        side.SetActive(false);

        myCamera.transform.localPosition = new Vector3(0, 0, 0);
        anchor.transform.localPosition = anchorTrans;

        if (GlobalData.instance.ball != null)
        {
            GlobalData.instance.ball.SetActive(false);
        }

        CleanScene();
        Generate.GetComponent<Generate>().CloseLevel(GlobalData.instance.level);
        CloseRoket();

        // Shop was switched off above and on here, so if it was already open its enable callbacks
        // run again before Open.
        Menu.SetActive(false);
        Shop.SetActive(true);
        Shop.GetComponent<shopAnimation>().Open();
    }

	/// <summary>
	/// Full path of the screenshot file, built by platform().
	/// </summary>
	public String path;

	private void platform()
	{

		// On Android and iOS the base folder is persistentDataPath. In the Windows editor it is
		// the project folder, which is dataPath with /Assets removed.
		if (Application.platform == RuntimePlatform.Android)
		{
			path = Application.persistentDataPath;
		}
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			path = Application.persistentDataPath;
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			path =Application.dataPath;
			path = path.Replace ("/Assets", "");
		}
		path = path + "/screenCapture.png";
	}

	public void ScreenShot()
	{
		// Only the path is computed here. CaptureScreenshot gets the bare file name with supersize
		// 1, and on mobile Unity writes that relative name under persistentDataPath, the folder
		// platform() chose.
		platform ();
        
        Application.CaptureScreenshot("screenCapture.png", 1);//相对路径
	}

    //获取星星
    public void getStar(GameObject obj)
    {
        // Converts the pickup's world position to screen coordinates measured from the screen
        // centre: on a 1920×1080 screen, pixel (960, 540) becomes (0, 0).
        Vector3 tempscreenPosition = myCamera.camera.WorldToScreenPoint(obj.transform.position);
        tempscreenPosition -= new Vector3(Screen.width / 2, Screen.height / 2, 0);

        // Each pickup adds IncreaseGold at index Props[3], saves gold to PlayerPrefs at once and
        // refreshes the upgrade hint, since the price check may now pass.
        GlobalData.instance.gold+=GlobalData.instance.IncreaseGold[GlobalData.instance.Props[3]];
		PlayerPrefs.SetInt ("gold", GlobalData.instance.gold);
		ShowUpgradePoint ();
        gameGoldLabel.text = GlobalData.instance.gold.ToString();
        // Counted so SuccessHXAnimation can add the coin total to the displayed reward.
        coinCount++;
        //在得到星星的位置生成一个星星
        Generate.GetComponent<Generate>().GenerateSmall(tempscreenPosition, 3);
        // The pickup is deactivated, not destroyed.
        obj.SetActive(false);
    }

    //星星由碰撞点移动动画
    public void StarMove(GameObject star)
    {
        // Moves a star to local (-width/2, height/2) over 0.75 s and destroys it at 0.71 s,
        // shortly before the tween would end.
        Hashtable arg = new Hashtable();
        arg.Add("position", new Vector3(-Screen.width / 2, Screen.height / 2, 0));
        arg.Add("easetype", "linear");
        arg.Add("islocal", true);
        arg.Add("time", 0.75f);
        arg.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(star, arg);
        Destroy(star, 0.71f);
    }

    //切换中字或者英文
    public void ChangeObject()
    {
        // Applies the language in GlobalData.isChinese to every translated sprite and label and
        // keeps the language button's open or closed sprite as it was.
        if (GlobalData.instance.isChinese)
        {
            for (int i = 0; i < LanguageTex.Length; i++)
            {
                LanguageTex[i].spriteName = Chinese[i];
                LanguageTex[i].GetComponent<UISprite>().MakePixelPerfect();
            }
            for (int i = 0; i < buy.Length; i++)
            {
                buy[i].spriteName = buyName[0];
            }
            ttqMiaoshu.text = "BUFF效果:每关可抵消一次钉子伤害。";
            htMiaoshu.text = "BUFF效果:无视火箭碰撞。";
            if (LanguageGroup.gameObject.activeSelf)
            {
                languageButton.GetComponent<UISprite>().spriteName = "yuyan_an";
            }
            else
            {
                languageButton.GetComponent<UISprite>().spriteName = "qiehuanyuyan";
            }

            garage.spriteName = "cheku";
            sand.spriteName = "shatuceng";
            rock.spriteName = "yanshiceng";
            laboratory.spriteName = "chilun";
            mapTitle.spriteName = "zuoanjihua";
            mapTitle.MakePixelPerfect();
            buySprite.spriteName = "goumai2";

            
            sureQuit.spriteName = "shi";
            cancelQuit.spriteName = "fou";
            quitMsg.spriteName = "likai";

        }
        else
        {
            for (int i = 0; i < LanguageTex.Length; i++)
            {
                LanguageTex[i].spriteName = English[i];
                LanguageTex[i].GetComponent<UISprite>().MakePixelPerfect();
            }
            for (int i = 0; i < buy.Length; i++)
            {
                buy[i].spriteName = buyName[1];
            }
            ttqMiaoshu.text = "Buff effect: offsetting harm from nail once in every stage.";
            htMiaoshu.text = "Buff effect: ignoring crashes from rockets.";

            if (LanguageGroup.gameObject.activeSelf)
            {
                languageButton.GetComponent<UISprite>().spriteName = "language_an";
            }
            else
            {
                languageButton.GetComponent<UISprite>().spriteName = "language";
            }

            garage.spriteName = "cheku_E";
            sand.spriteName = "shatu_E";
            rock.spriteName = "yanshi_E";
            laboratory.spriteName = "shiyanshi_E";
            mapTitle.spriteName = "Commit crime plan";
            mapTitle.MakePixelPerfect();
            buySprite.spriteName = "buy3";
            
            sureQuit.spriteName = "yes";
            cancelQuit.spriteName = "no";
            quitMsg.spriteName = "leave";
        }
        // Saves, so the language chosen by OnChinese or OnEnglish is kept.
        GlobalData.instance.SaveData();
	}

	//分享截屏
	public void share()
	{
		// Takes a screenshot, builds the share content with its path and opens the share menu at
		// (100, 100); ShareResultHandler receives the outcome.
		Debug.Log ("share");
		ScreenShot ();
        // Reads path through the static instance, which is this object when only one manager
        // exists.
        string paths = instance.path;
        Debug.Log( paths);

		Hashtable content = new Hashtable();
        content["content"] = " ";
        content["image"] = paths;
        content["title"] = "Despicable Raccoon";
        content["description"] = "akun studio";
        content["url"] = "http://sharesdk.cn";
        content["type"] = "1";
        content["siteUrl"] = "http://pelnelor.com";
        content["site"] = "akun studio";

		cn.sharesdk.unity3d.ShareResultEvent resultEvent = new cn.sharesdk.unity3d.ShareResultEvent(ShareResultHandler);
		cn.sharesdk.unity3d.ShareSDK.showShareMenu(null, content, 100, 100, cn.sharesdk.unity3d.MenuArrowDirection.Up, resultEvent);
	}
	private void AuthResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable error)
	{
		if (state == cn.sharesdk.unity3d.ResponseState.Success)
		{
			print ("success !");
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
		{
			print ("fail! error code = " + error ["error_code"] + "; error msg = " + error ["error_msg"]);
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
		{
			print ("cancel !");
		}
	}
	private void GetUserInfoResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable user, Hashtable error)
	{
		if (state == cn.sharesdk.unity3d.ResponseState.Success)
		{
			print ("get user result :");
			print (MiniJSON.jsonEncode (user));
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
		{
			print ("fail! error code = " + error ["error_code"] + "; error msg = " + error ["error_msg"]);
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
		{
			print ("cancel !");
		}
	}
	/// <summary>
	/// Only prints the outcome; on failure it reads error_code and error_msg from error, and
	/// nothing in the game changes.
	/// </summary>
	private void ShareResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
	{
		if (state == cn.sharesdk.unity3d.ResponseState.Success)
		{
			print ("share result :");
			print (MiniJSON.jsonEncode (shareInfo));
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
		{
			print ("fail! error code = " + error ["error_code"] + "; error msg = " + error ["error_msg"]);
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
		{
			print ("cancel !");
		}
	}


    #region 语言切换
    /// <summary>
    /// Opens the picker only when the button shows its closed sprite, then switches to the open
    /// sprite for the current language. onLanguageClick closes it again.
    /// </summary>
    public void LanguageMove()
    {
        if (languageButton.GetComponent<UISprite>().spriteName == "qiehuanyuyan" || languageButton.GetComponent<UISprite>().spriteName == "language")
        {
            LanguageGroup.SetActive(true);
            if (GlobalData.instance.isChinese)
            {
                languageButton.GetComponent<UISprite>().spriteName = "yuyan_an";
            }
            else
            {
                languageButton.GetComponent<UISprite>().spriteName = "language_an";
            }
        }
    }

    private IEnumerator LangUp()
    {
        while (LanguageGroup.GetComponent<UIWidget>().bottomAnchor.absolute<200)
        {
            yield return new WaitForSeconds(0.01f);
            LanguageGroup.GetComponent<UIWidget>().bottomAnchor.absolute += 20;
        }
    }
    private IEnumerator LangHide()
    {
        while (LanguageGroup.GetComponent<UIWidget>().bottomAnchor.absolute > 0)
        {
            yield return new WaitForSeconds(0.01f);
            LanguageGroup.GetComponent<UIWidget>().bottomAnchor.absolute -= 20;
        }
    }


    public void OnChinese()
    {
        // Does nothing when the language is already selected, so repeated taps neither redraw nor
        // save again; OnEnglish works the same way.
        if (GlobalData.instance.isChinese)
        {
            return;
        }
        else
        {
            GlobalData.instance.isChinese =true;
            ChangeObject();
        }
    }
    public void OnEnglish()
    {
        if (!GlobalData.instance.isChinese)
        {
            return;
        }
        else
        {
            GlobalData.instance.isChinese = false;
            ChangeObject();
        }
    }

    //结算金币动画
    IEnumerator goldAddEnd(int add)
    {
        // Counts the label up from the old gold in 15 steps of add / 15, 0.05 s apart, then sets
        // the exact total. Integer division drops the remainder: for 34 the steps add 2 each,
        // reaching +30, and the last line jumps to +34.
        int goldtemp = GlobalData.instance.gold - add;
        for (int j = 0; j < 15; j++)
        {
            goldtemp += add / 15;
            gameGoldLabel.text = goldtemp.ToString();
            yield return new WaitForSeconds(0.05f);
        }
        gameGoldLabel.text = GlobalData.instance.gold.ToString();
    }
    #endregion


    #region 技能相关设置
    //冲刺时设置拖尾的时间
    private void SkillTrailTime(int time)
    {
        // Trail time only applies while the trail's parent is named TrailCamera; under any other
        // parent it is set to 0 and no trail is drawn.
        if (skillTrail.transform.parent.name != "TrailCamera")
        {
            for (int i = 0; i < skillTrail.transform.childCount; i++)
            {
                skillTrail.transform.GetChild(i).GetComponent<TrailRenderer>().time = 0;
            }

        }
        else
        {
            for (int i = 0; i < skillTrail.transform.childCount; i++)
            {
                skillTrail.transform.GetChild(i).GetComponent<TrailRenderer>().time = time;
            }
        }
    }
    //冲刺结束后设置拖尾的初始位置
    public void TrailInitPosition()
    {
        // Reparents the trail under TailCameraTans and puts the trail and its direct children on
        // layer 8.
        skillTrail.transform.parent = TailCameraTans;
        skillTrail.layer = 8;
        for (int i = 0; i < skillTrail.transform.childCount; i++)
        {
            skillTrail.transform.GetChild(i).gameObject.layer = 8;
        }
    }

    #region 冲刺技能设置
    public void SkillBtnClick()
    {
        // Idle state: the inner ring turns at -1 and the outer at 1.5. SkillBtnPres speeds them to
        // 4 and -5 while held, and SkillBtnReles returns to idle.
        skillButton.SetActive(true);
        skillTrail.SetActive(true);
        skillNei.GetComponent<MyRotation>().speed = -1;
        skillWai.GetComponent<MyRotation>().speed = 1.5f;
        SkillTrailTime(1);
        skillSprite.spriteName = "liliang1";
    }

    public void SkillBtnPres()
    {
        skillNei.GetComponent<MyRotation>().speed = 4;
        skillWai.GetComponent<MyRotation>().speed = -5;
        SkillTrailTime(1);
        skillSprite.spriteName = "liliang2";
    }

    public void SkillBtnReles()
    {
        skillNei.GetComponent<MyRotation>().speed = -1;
        skillWai.GetComponent<MyRotation>().speed = 1.5f;
        SkillTrailTime(1);
        skillSprite.spriteName = "liliang1";
    }

    public void SkillBtnCancelClick()
    {
        // Hides the skill button and trail and sets trail time to 0, so no trail is left drawing.
        skillButton.SetActive(false);
        skillTrail.SetActive(false);
        SkillTrailTime(0);
        skillSprite.spriteName = "liliang2";
    }
    #endregion
    #endregion

    //关闭语言切换界面
    public void onLanguageClick()
    {
        // Closes the language picker and resets the button to its closed sprite for the current
        // language. OnPlayGame and OnShop call it when leaving the menu.
        LanguageGroup.SetActive(false);
        if (GlobalData.instance.isChinese)
        {
            languageButton.GetComponent<UISprite>().spriteName = "qiehuanyuyan";
        }
        else
        {
            languageButton.GetComponent<UISprite>().spriteName = "language";
        }
    }


	#region 显示大图按钮
	//用户如果点击模式一
	public void onMode1()
	{
		// Opens chapter 1: shows mode1, hides the chooser and the map, shows the title and the
		// chapter background, and hides the camera's background sprite.
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}
		mode1.SetActive (true);
		mode2.SetActive (false);
		mode3.SetActive (false);
		mode4.SetActive (false);
        myCamera.GetComponent<CameraFollow>().background.GetComponent<UISprite>().enabled=false;
		chooseModePanel.SetActive (false);
		ModeMap.SetActive (false);
		modeTitle.SetActive (true);
		gameBackGround[0].SetActive(true);
	}

	//用户如果点击模式二
	public void onMode2()
	{

		// A chapter with an active lock cover cannot be opened: LockMode[0] guards chapter 2, [1]
		// chapter 3 and [2] chapter 4.
		if (LockMode[0].activeSelf)
			return;
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}
		mode1.SetActive (false);
		mode2.SetActive (true);
		mode3.SetActive (false);
		mode4.SetActive (false);
        myCamera.GetComponent<CameraFollow>().background.GetComponent<UISprite>().enabled=false;

		chooseModePanel.SetActive (false);
		ModeMap.SetActive (false);
		modeTitle.SetActive (true);
		gameBackGround[1].SetActive(true);
	}

	//用户如果点击模式三
	public void onMode3()
	{
		if (LockMode[1].activeSelf)
			return;
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}
		mode1.SetActive (false);
		mode2.SetActive (false);
		mode3.SetActive (true);
		mode4.SetActive (false);
        myCamera.GetComponent<CameraFollow>().background.GetComponent<UISprite>().enabled=false;
  
        chooseModePanel.SetActive (false);
		ModeMap.SetActive (false);
		modeTitle.SetActive (true);
		gameBackGround[2].SetActive(true);
	}

	//用户如果点击模式四
	public void onMode4()
	{
		if (LockMode[2].activeSelf)
			return;
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}
		mode1.SetActive (false);
		mode2.SetActive (false);
		mode3.SetActive (false);
		mode4.SetActive (true);
        //关卡大背景
        myCamera.GetComponent<CameraFollow>().background.GetComponent<UISprite>().enabled=true;

		// Unlike chapters 1 to 3, chapter 4 switched the CameraFollow background sprite on just
		// above.
		chooseModePanel.SetActive (false);
		ModeMap.SetActive (false);
		modeTitle.SetActive (true);

        gameBackGround[3].SetActive(true);

	}

	public void ReturnChapter()
	{
		// Back to the chapter chooser: hides all four chapter maps and backgrounds, and refreshes
		// the locks and the star total.
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("MenuPlay");
		}
		mode1.SetActive (false);
		mode2.SetActive (false);
		mode3.SetActive (false);
		mode4.SetActive (false);
		chooseModePanel.SetActive (true);
		ModeMap.SetActive (true);
		modeTitle.SetActive (false);
		InitLockMode ();
		for (int i = 0; i < gameBackGround.Length; i++) {
			gameBackGround [i].SetActive (false);
		}
	}
	#endregion

	//使用护盾
	public void OnShield()
	{
		// Props work only during play. With stock, the shield starts, one is used up and saved;
		// with none, the buy dialog opens for prop 2. The sound plays either way.
		if (!isStart)	return;
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("shield");
		}
		if (GlobalData.instance.PropsCount [2] > 0) {
			GlobalData.instance.ball.GetComponent<controller>().OnShield();
			GlobalData.instance.PropsCount[2]--;
            GlobalData.instance.SaveData();
            InitPropsBtn();
		} else {
			//缺少道具提示购买
			curProps = 2;
			OpenPropsPanel ();
		}
	}

    //使用生命加3
	public void OnLife()
	{
		// With stock it calls the ball's OnLife and refreshes the prop buttons; PropsCount[0] is
		// not changed in this method. With none, the buy dialog opens for prop 0.
		if (!isStart)	return;
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("life");
		}
		if (GlobalData.instance.PropsCount [0]>0) {
			GlobalData.instance.ball.GetComponent<controller>().OnLife();
            InitPropsBtn();
		} else {
			//缺少道具提示购买
			curProps = 0;
			OpenPropsPanel ();
		}
	}

	//使用冰冻
	public void OnIce()
	{
		if (!isStart)	return;
		if (GlobalData.instance.isSoundOn) {
			AudioManager.instance.Play ("btnClick");
		}
		if (GlobalData.instance.PropsCount[1] > 0) {
			// Using ice while already slowed stops the running timer, so the new one replaces it
			// rather than the old one ending the slow-down early.
			if (Time.timeScale==0.5f) {
				bingDong.SetActive (false);
                StopCoroutine("reduceSpeedComplete");
			}
			bingDong.SetActive (true);
			bingDong.GetComponent<Animator> ().Play ("bingdong");
            // The wait is FreezeTime[Props[1]] × 0.5 in scaled seconds, which at half speed equals
            // FreezeTime in real seconds; for 5, that is 2.5 scaled seconds, or 5 s.
            StartCoroutine("reduceSpeedComplete",GlobalData.instance.FreezeTime[GlobalData.instance.Props[1]]*0.5f);
            GlobalData.instance.PropsCount[1]--;
            GlobalData.instance.SaveData();
            InitPropsBtn();
		}else{
            //缺少道具提示购买
            curProps = 1;
			OpenPropsPanel ();
		}
	}

	/// <summary>
	/// Started by name so OnIce can stop it; when it ends it restores full speed and hides the
	/// overlay.
	/// </summary>
	IEnumerator reduceSpeedComplete(float time)
	{
        Time.timeScale = 0.5f;
		yield return new WaitForSeconds (time);
		Time.timeScale = 1;
		bingDong.SetActive (false);
	}

	//计时器设置
	IEnumerator TimeStep()
	{
		// Runs only if play has started and isTime is set when OnStart calls it. It ticks once per
		// scaled second; from 20 seconds down the label turns red and pulses each tick. At 0, with
		// play still on, the ball's time-limit death is triggered.
		if (isStart&&isTime) {
			remainTime.text = ClockTime (timetotal);
			yield return new WaitForSeconds(1.0f);
			while (timetotal>0) {
				// Once play is cleared the clock stops.
				if(isStart){
					timetotal--;
					remainTime.text=ClockTime(timetotal);
					if (timetotal<=20) {
						remainTime.color=new Color(1,0,0,1);
						remainTime.effectColor=new Color(0,0,0,1);
						StartCoroutine (TipToBig());
					}
					yield return new WaitForSeconds(1.0f);
				} else {
					break;
				}
			}
            if (isStart)
            {
                GlobalData.instance.ball.GetComponent<controller>().LimetDead();
            }
		}
		
	}

    //把int转化为分钟数
	private string ClockTime(int _time)
	{
		// Formats seconds as minutes:seconds with a fixed leading 0: 75 gives 01:15 and 65 gives
		// 01:05. Ten or more minutes print three digits, so 600 gives 010:00.
		if (_time % 60 < 10) {
			return "0" + (_time / 60).ToString() + ":0" + (_time % 60).ToString();
		} else {
			return "0" + (_time / 60).ToString() + ":" + (_time % 60).ToString();
		}
	}

	//开始计时
	public void OnStart()
	{
		// Started by name so OnStop's StopCoroutine(string) can end it.
		StartCoroutine ("TimeStep");
	}

	//停止计时
	public void OnStop()
	{
		StopCoroutine ("TimeStep");
	}


	IEnumerator TipToBig()
	{
		// Resets the clock label to scale 1, grows it in 0.1 steps every 0.04 s to about 1.5,
		// shrinks it back and snaps to 1, in roughly 0.4 s.
		if (remainTime.transform.localScale.x != 1) {
			remainTime.transform.localScale=new Vector3(1,1,1);
		}
		while (remainTime.transform.localScale.x < 1.5) {
			yield return new WaitForSeconds (0.04f);
			remainTime.transform.localScale += new Vector3 (0.1f, 0.1f, 0f);
		}
		while (remainTime.transform.localScale.x > 1) {
			yield return new WaitForSeconds (0.04f);
			remainTime.transform.localScale -= new Vector3 (0.1f, 0.1f, 0f);
		}
		remainTime.transform.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForSeconds (0.2f);
	}

	/// <summary>
	/// Writes the total best stars to the chooser and shows the lock covers for chapters above
	/// maxLevel: maxLevel 2 removes only LockMode[0]'s cover, and maxLevel 4 removes all of them.
	/// </summary>
	private void InitLockMode()
	{
        int countLevel = 0;
		for (int i = 0; i < GlobalData.instance.LevelMaxStar.Length; i++)
		{
			countLevel += GlobalData.instance.LevelMaxStar[i];
		}
        starAllLabel.text = countLevel.ToString();

		if (GlobalData.instance.maxLevel == 4) {
			for (int i = 0; i < LockMode.Length; i++) {
				LockMode[i].gameObject.SetActive (false);
			}
		} else if (GlobalData.instance.maxLevel == 3) {
			LockMode[0].gameObject.SetActive (false);
			LockMode[1].gameObject.SetActive (false);
			LockMode[2].gameObject.SetActive (true);
		} else if (GlobalData.instance.maxLevel == 2) {
			LockMode[0].gameObject.SetActive (false);
			LockMode[1].gameObject.SetActive (true);
			LockMode[2].gameObject.SetActive (true);
		} else {
			for (int i = 0; i < LockMode.Length; i++) {
				LockMode[i].gameObject.SetActive (true);
			}
		}
	}

    #region 道具面板的各种设置
    //购买道具时打开面板1
    private void OpenPropsPanel()
    {
        // Blocked only when the tutorial panel is up and play has not started. It then pauses
        // audio and hides effects the same way OnPause does, and stops time.
        if (GlobalData.instance.TeachPanel.gameObject.activeSelf&&!isStart)
        {
            return;
        }

        //关闭背景音乐和音效
        if (GlobalData.instance.isMusicOn || GlobalData.instance.isSoundOn)
        {
            foreach (AudioSource audio in AudioManager.instance.audioSource)
            {
                if (audio.clip != null)
                    audio.Pause();
            }
            AudioManager.instance.audioSource[0].audio.Pause();
        }


        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("OnPause");
        }

        // Time stays stopped while buying; ClosePropsPanel restores 1, or 0.5 under freeze.
        Time.timeScale = 0;
        buyPropsPanel.SetActive(true);
        Yanwu.SetActive(false);
        star2.SetActive(false);

        //暂停所有粒子特效
        if (GlobalData.instance.currentUseBall == "item3")
        {
            Item3Paticle(GlobalData.instance.ball, false);
        }

        //取消终点粒子特效
        finishPoint.SetActive(false);

        skillTrail.SetActive(false);
        InitPropsMsg();
    }

    //点击加号2
    public void AddProps()
    {
        // Price is quantity × unit price: 200 for life (0), 120 for ice (1), 150 for shield (2),
        // so 3 ice cost 360. Both labels turn red when the price exceeds current gold.
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        noCoinLabel.gameObject.SetActive(false);
        propsMsgLabel.gameObject.SetActive(true);
        propsCount++;
        int coin = 0;
        switch (curProps)
        {
            case 0:
                coin = propsCount * 200;
                break;
            case 1:
                coin = propsCount * 120;
                break;
            case 2:
                coin = propsCount * 150;
                break;
            default:
                break;
        }
        if (coin > GlobalData.instance.gold)
        {
            propsCountLabel.color = new Color(0.99607843f, 0, 0.2f,1);
            propsCoinLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
        }
        else
        {
            propsCountLabel.color = new Color(1, 1, 1, 1);
            propsCoinLabel.color = new Color(1, 1, 1, 1);
        }

        propsCountLabel.text = propsCount.ToString();
        propsCoinLabel.text = coin.ToString();

    }

    //点击减号3
    public void ReduceProps()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }
        noCoinLabel.gameObject.SetActive(false);
        propsMsgLabel.gameObject.SetActive(true);
        // Stops at 0; above that the price is recalculated, so stepping down to 0 shows a cost of
        // 0.
        if (propsCount <= 0)
        {
            return;
        }
        propsCount--;

        int coin = 0;
        switch (curProps)
        {
            case 0:
                coin = propsCount * 200;
                break;
            case 1:
                coin = propsCount * 120;
                break;
            case 2:
                coin = propsCount * 150;
                break;
            default:
                break;
        }

        if (coin > GlobalData.instance.gold)
        {
            propsCountLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
            propsCoinLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
        }
        else
        {
            propsCountLabel.color = new Color(1, 1, 1, 1);
            propsCoinLabel.color = new Color(1, 1, 1, 1);
        }
        propsCountLabel.text = propsCount.ToString();
        propsCoinLabel.text = coin.ToString();

    }

    //关闭道具购买面板4
    public void ClosePropsPanel()
    {
        //开启背景音乐和音效
        if (GlobalData.instance.isMusicOn)
        {
            // Mirrors PauseSrue: the click sound needs both music and sound on, and GameMusic
            // restarts only when music is on.
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("MenuPlay");
            }


            foreach (AudioSource audio in AudioManager.instance.audioSource)
            {
                if (audio.clip != null)
                    if (audio.clip.name == "GameMusic")
                        audio.Play();
            }

        }
        // The freeze overlay still showing means the ice timer is unfinished, so play resumes at
        // half speed.
        if (!bingDong.activeSelf)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0.5f;
        }
        Yanwu.SetActive(true);
        star2.SetActive(true);
        buyPropsPanel.SetActive(false);

        //展开所有粒子特效
        if (GlobalData.instance.currentUseBall == "item3")
        {
            Item3Paticle(GlobalData.instance.ball, true);
        }

        //最终的终点粒子特效
        finishPoint.SetActive(true);

        skillTrail.SetActive(true);

    }

    /// <summary>
    /// 购买道具确定按钮5
    /// </summary>
    public void SureBuyProps()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }

        // The price is read back from the label text, so it is whatever AddProps, ReduceProps or
        // InitPropsMsg last wrote there.
        int coin = int.Parse(propsCoinLabel.text);
        // With too little gold, the description is swapped for a localized message and the dialog
        // stays open.
        if(coin>GlobalData.instance.gold)
        {
            propsMsgLabel.gameObject.SetActive(false);
            noCoinLabel.gameObject.SetActive(true);
            if (GlobalData.instance.isChinese)
            {
                noCoinLabel.text = "抱歉，您的金币数量不足。";
            }
            else
            {
                noCoinLabel.text = "sorry, your coins are not enough.";
            }
        }
        else
        {
            // Gold is taken, the chosen count is added to the matching PropsCount slot, and the
            // data is saved before the dialog closes. A count of 0 costs nothing and just closes
            // it.
            GlobalData.instance.gold -= coin;
            switch (curProps)
            {
                case 0:
                    GlobalData.instance.PropsCount[0] += propsCount;
                    break;
                case 1:
                    GlobalData.instance.PropsCount[1] +=propsCount;
                    break;
                case 2:
                    GlobalData.instance.PropsCount[2] += propsCount;
                    break;
                default:
                    break;
            }
            gameGoldLabel.text = GlobalData.instance.gold.ToString();
            GlobalData.instance.SaveData();
            InitPropsMsg();
            InitPropsBtn();
            ClosePropsPanel();
        }
    }

    private void InitPropsMsg()
    {
        // Resets the quantity to one item and shows its price, colour, icon and description for
        // curProps, using the same unit prices as AddProps.
        propsCount = 1;
        noCoinLabel.gameObject.SetActive(false);
        propsMsgLabel.gameObject.SetActive(true);
        switch (curProps)
        {
            case 2:
                if (propsCount * 150 > GlobalData.instance.gold)
                {
                    propsCountLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
                    propsCoinLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
                }
                else
                {
                    propsCountLabel.color = new Color(1, 1, 1, 1);
                    propsCoinLabel.color = new Color(1, 1, 1, 1);
                }
                propsCountLabel.text = propsCount.ToString();
                propsCoinLabel.text = (propsCount * 150).ToString();
                propsSprite.spriteName = "dun001";

                break;
            case 0:
                if (propsCount * 200 > GlobalData.instance.gold)
                {
                    propsCountLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
                    propsCoinLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
                }
                else
                {
                    propsCountLabel.color = new Color(1, 1, 1, 1);
                    propsCoinLabel.color = new Color(1, 1, 1, 1);
                }
                propsCountLabel.text = propsCount.ToString();
                propsCoinLabel.text = (propsCount * 200).ToString();
                propsSprite.spriteName = "xue";
                break;
            case 1:
                if (propsCount * 120 > GlobalData.instance.gold)
                {
                    propsCountLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
                    propsCoinLabel.color = new Color(0.99607843f, 0, 0.2f, 1);
                }
                else
                {
                    propsCountLabel.color = new Color(1, 1, 1, 1);
                    propsCoinLabel.color = new Color(1, 1, 1, 1);
                }
                propsCountLabel.text = propsCount.ToString();
                propsCoinLabel.text = (propsCount * 120).ToString(); 
                propsSprite.spriteName = "bing";

                break;
            default:
                break;
        }
        propsMsgLabel.text = PropsMessage(curProps);
    }

    /// <summary>
    /// Builds the localized description from the upgrade tables, each indexed by that prop's
    /// upgrade level in Props; an unknown cur gives an empty string.
    /// </summary>
    private string PropsMessage(int cur)
    {
        if (GlobalData.instance.isChinese)
        {
            if (cur == 2)
            {
                return "获得一个持续" + GlobalData.instance.ShieldTime[GlobalData.instance.Props[2]] + "秒的护盾。";

            }
            else if (cur == 0)
            {
                return "获得一颗爱心，" + GlobalData.instance.HeartProbability[GlobalData.instance.Props[0]] + "%几率获得2颗爱心。";
            }
            else if (cur == 1)
            {
                return "游戏速度变慢持续" + GlobalData.instance.FreezeTime[GlobalData.instance.Props[1]] + "秒。";
            }
        }
        else
        {
            if (cur == 2)
            {
                return "Getting a "+GlobalData.instance.ShieldTime[GlobalData.instance.Props[2]]+"seconds lasting shield.";

            }
            else if (cur == 0)
            {
                return "Get a heart," + GlobalData.instance.HeartProbability[GlobalData.instance.Props[0]] + "%chance to get another heart.";
            }
            else if (cur == 1)
            {
                return "Keeping the game slowing down for " + GlobalData.instance.FreezeTime[GlobalData.instance.Props[1]] + "seconds.";
            }
        }
        return string.Empty;
    }

    #endregion


    //修改模式前，上面的那个点
    public void DisplayModePoint(int mode)
    {
        // Exactly one dot is shown, the one whose index equals mode; a mode outside the array
        // hides them all.
        for (int i = 0; i < modePoint.Length; i++)
        {
            if (i == mode)
            {
                modePoint[i].SetActive(true);
            }
            else
            {
                modePoint[i].SetActive(false);
            }
        }
    }

    //更改道具按钮的属性
    private void InitPropsBtn()
    {
        // For each of life, ice and shield: with stock, shows the count label and the normal icon;
        // with none, shows the empty marker and the _an icon.
        if (GlobalData.instance.PropsCount[0] > 0)
        {
            nullLife.SetActive(false);
            lifePropsLabel.gameObject.SetActive(true);
            lifePropsLabel.text=GlobalData.instance.PropsCount[0].ToString();
            lifePropsSprite.spriteName="xue";
        }
        else
        {
            nullLife.SetActive(true);
            lifePropsLabel.gameObject.SetActive(false);  
            lifePropsSprite.spriteName="xue_an";
        }
        if (GlobalData.instance.PropsCount[1] > 0)
        {
            nullIce.SetActive(false);
            icePropsLabel.gameObject.SetActive(true);
            icePropsLabel.text=GlobalData.instance.PropsCount[1].ToString();
            icePropsSprite.spriteName = "bing";   
        }
        else
        {
            nullIce.SetActive(true);
            icePropsLabel.gameObject.SetActive(false);
            icePropsSprite.spriteName = "bing_an";   
        }
        if (GlobalData.instance.PropsCount[2] > 0)
        {
            nullShield.SetActive(false);
            shieldPropsLabel.gameObject.SetActive(true);
            shieldPropsLabel.text=GlobalData.instance.PropsCount[2].ToString();
            shieldPropsSprite.spriteName = "dun001";    
        }
        else
        {
            nullShield.SetActive(true);
            shieldPropsLabel.gameObject.SetActive(false);
            shieldPropsSprite.spriteName = "dun_an";    
        }
    }

    public void SureQuit()
    {
        // Application.Quit has no effect in the editor; it ends the app on a device.
        Application.Quit();
    }

    public void CancelQuit()
    {
        quitPanel.SetActive(false);
    }
}
