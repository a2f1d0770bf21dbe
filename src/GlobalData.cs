/*
 * Holds the player's progress, settings, ball upgrades and item counts in one component reached
 * through the static instance, and persists them in PlayerPrefs. Awake sizes the arrays and
 * optionally wipes all saved prefs. ReadData then loads every value, or InitData sets defaults
 * when no save exists, and only after that is instance assigned. SaveData writes everything except
 * the tutorial flags, which SaveTeach writes and ReadTeach reads back inside ReadData. Arrays are
 * stored as one key per element, named by field name plus index.
 */
using UnityEngine;

public class GlobalData : MonoBehaviour {

    //全局唯一单例
    public static GlobalData instance;
    /// <summary>
    /// Null until Generate.OpenBall picks a ball; Gantanhao and Generate.GenerateBaiguang check for
    /// null.
    /// </summary>
    public GameObject ball;
    /// <summary>
    /// 当前关卡
    /// </summary>
    public int level;
    //最大关卡
    public int maxLevel;
    //每关最大星星
    public int[] LevelMaxStar;
    /// <summary>
    /// 背景音乐开启
    /// </summary>
    public bool isMusicOn;
    /// <summary>
    /// 音效开启
    /// </summary>
    public bool isSoundOn;
    /// <summary>
    /// 中文开启
    /// </summary>
    public bool isChinese;
    /// <summary>
    /// 每一个模式解锁所需要的星星数
    /// </summary>
    public int[] nextModeStar;
	public int gold;
    public GameObject TeachPanel;
    public bool is1Teached;
    public bool is2Teached;
    public bool is19Teached;
    public bool is20Teached;
    public bool is37Teached;
    public string[][] Data = new string[25][];
    public float trailPosX;
    public float trailPosY;
    /// <summary>
    /// Four entries; InitData resets them to the same 0, -1, -1, -1 shown here.
    /// </summary>
    public int[] ballLevel = new int[] { 0, -1, -1, -1};
    public float[] ballExperience = new float[6];
    public int[] ballLife = new int[] { 2, 2, 6, 2 };
    public string currentUseBall = "item1";
    //可以购买的道具数量
    public int[] Props;
    /// <summary>
    /// 冰冻持续时间
    /// </summary>
    public int[] FreezeTime;
    /// <summary>
    /// 护盾持续时间
    /// </summary>
    public float[] ShieldTime;
    /// <summary>
    /// 生命出现概率
    /// </summary>
    public float[] HeartProbability;
    /// <summary>
    /// 金币增益
    /// </summary>
    public int[] IncreaseGold;
    public int loseGold = 5;
    //升级球所需要的金币  左一项代表球id  右边升级所需要的金币

    public int[,] ShopLevelUpGold = new int[,] {
       {2000,4000,8000,16000,32000 },{1000,2000,4000,8000,12000 },
       {1000,2000,4000,8000,16000 },{3000,6000,8000,16000,32000 }};

    //游戏失败次数  开始游戏时提示用的
    public int dieCount;
    //限时奖励 是否获得
    public bool isPinglun;
    public bool isDalibao1buy;
    public bool isDalibao2buy;

    /// <summary>
    /// Three counts kept apart from the four Props entries, each saved under its own key prefix.
    /// </summary>
    public int[] PropsCount;

    void Awake()  
    {
        // The arrays are created here, before ReadData, because the read and default loops run to
        // each array's Length.
        Props = new int[4];
        FreezeTime = new int[] { 0, 5, 6, 8, 9, 10 };
        ShieldTime = new float[] { 0, 5, 6, 8, 9, 10 };
        HeartProbability = new float[] { 0, 0, 10, 15, 30, 50 };// 0% 0% 10% 15% 30%  50%
        IncreaseGold = new int[] { 1, 2, 3, 4, 5, 8 };

        // With the debug clear flag set, every PlayerPrefs key is deleted, so ReadData below finds
        // no Save marker and falls back to InitData.
        if (MyDebug.instance.isClearAll)
        {
            PlayerPrefs.DeleteKey("Save");
            PlayerPrefs.DeleteAll();
        }
        // 72 entries, saved as keys LevelMaxStar0 to LevelMaxStar71.
        LevelMaxStar = new int[72];
        nextModeStar = new int[] { 40, 85, 131 };

        PropsCount = new int[3];

        ReadData();
        // Assigned last, so code run from ReadData or InitData cannot yet reach this object
        // through instance.
        instance = this;
    }

    public void SaveData()
    {
        // Save is a marker key: its presence tells ReadData that a saved game exists.
        if (PlayerPrefs.HasKey("Save"))
        {

        }
        else
        {
            PlayerPrefs.SetString("Save", "Save");
        }
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("maxLevel", maxLevel);
        PlayerPrefs.SetInt("dieCount",dieCount);
        for (int i = 0; i < LevelMaxStar.Length; i++)
        {
            string key = "LevelMaxStar"+i;
            PlayerPrefs.SetInt(key,LevelMaxStar[i]);
        }
        
        // Booleans are stored as 1 or 0 because PlayerPrefs has no bool type.
        if (isMusicOn)
        {
            PlayerPrefs.SetInt("isMusicOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isMusicOn", 0);
        }
        if (isSoundOn)
        {
            PlayerPrefs.SetInt("isSoundOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isSoundOn", 0);
        }
        if (isChinese)
        {
            PlayerPrefs.SetInt("isChinese", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isChinese", 0);
        }
        if (isPinglun)
        {
            PlayerPrefs.SetInt("isPinglun", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isPinglun", 0);
        }
        if (isDalibao1buy)
        {
            PlayerPrefs.SetInt("isDalibao1buy", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isDalibao1buy", 0);
        }
        if (isDalibao2buy)
        {
            PlayerPrefs.SetInt("isDalibao2buy", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isDalibao2buy", 0);
        }
        PlayerPrefs.SetInt("gold", gold);

        for (int i = 0; i < ballLevel.Length; i++)
        {
            string key = "ballLevel" + i;
            PlayerPrefs.SetInt(key, ballLevel[i]);
        }

        for (int i = 0; i < ballExperience.Length; i++)
        {
            string key = "ballExperience" + i;
            PlayerPrefs.SetFloat(key, ballExperience[i]);
        }

        for (int i = 0; i < ballLife.Length; i++)
        {
            string key = "ballLife" + i;
            PlayerPrefs.SetInt(key, ballLife[i]);
        }
        for (int i = 0; i < Props.Length; i++)
        {
            string key = "Props" + (i);
            PlayerPrefs.SetInt(key, Props[i]);
        }
        for (int i = 0; i < PropsCount.Length; i++)
        {
            string key = "PropsCount" + (i);
            PlayerPrefs.SetInt(key, PropsCount[i]);
        }

        PlayerPrefs.SetString("currentUseBall", currentUseBall);

        PlayerPrefs.SetFloat("trailPosX", trailPosX);
        PlayerPrefs.SetFloat("trailPosY", trailPosY);
        if(MyDebug.instance.isLog)
            Debug.Log("save");
    }

    public void ReadData()
    {
        // Without the marker nothing is read, not even the tutorial flags. InitData sets defaults
        // in memory only, and nothing is written until SaveData runs.
        if (PlayerPrefs.HasKey("Save"))
        {

        }
        else
        {
            InitData();
            return;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so an element with no saved key loads as
        // 0. For ballLevel that is 0 rather than the -1 default.
        level = PlayerPrefs.GetInt("level");       
        maxLevel = PlayerPrefs.GetInt("maxLevel");
        dieCount = PlayerPrefs.GetInt("dieCount");
        for (int i = 0; i < LevelMaxStar.Length; i++)
        {
            string key = "LevelMaxStar" + i;
            LevelMaxStar[i] = PlayerPrefs.GetInt(key);
        }
        if (PlayerPrefs.GetInt("isMusicOn") == 1)
        {
            isMusicOn = true;
        }
        else
        {
            isMusicOn = false;
        }

        if (PlayerPrefs.GetInt("isSoundOn") == 1)
        {
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
        }

        if (PlayerPrefs.GetInt("isChinese") == 1)
        {
            isChinese = true;
        }
        else
        {
            isChinese = false;
        }
        if (PlayerPrefs.GetInt("isPinglun") == 1)
        {
            isPinglun = true;
        }
        else
        {
            isPinglun = true;
        }
        if (PlayerPrefs.GetInt("isDalibao1buy") == 1)
        {
            isDalibao1buy = true;
        }
        else
        {
            isDalibao1buy = false;
        }
        if (PlayerPrefs.GetInt("isDalibao2buy") == 1)
        {
            isDalibao2buy = true;
        }
        else
        {
            isDalibao2buy = false;
        }
        gold = PlayerPrefs.GetInt("gold");
        for (int i = 0; i < ballLevel.Length; i++)
        {
            string key = "ballLevel" + i;
            ballLevel[i] = PlayerPrefs.GetInt(key);
        }
        for (int i = 0; i < ballExperience.Length; i++)
        {
            string key = "ballExperience" + i;
            ballExperience[i] = PlayerPrefs.GetFloat(key);
        }
        for (int i = 0; i < ballLife.Length; i++)
        {
            string key = "ballLife" + i;
            ballLife[i] = PlayerPrefs.GetInt(key);
        }
        currentUseBall = PlayerPrefs.GetString("currentUseBall");
        for (int i = 0; i < Props.Length; i++)
        {
            string key = "Props" + (i);
            Props[i] = PlayerPrefs.GetInt(key);
        }

        for (int i = 0; i < PropsCount.Length; i++)
        {
            string key = "PropsCount" + (i);
            PropsCount[i] = PlayerPrefs.GetInt(key);
        }
        
        trailPosX = PlayerPrefs.GetFloat("trailPosX");
        trailPosY = PlayerPrefs.GetFloat("trailPosY");

        // Tutorial flags are read only on this path, after the main data.
        ReadTeach();
        if (MyDebug.instance.isLog)
            Debug.Log("Read");
    }

    public void InitData()
    {
        level = 0;
        maxLevel = 1;
        dieCount = 0;
        for (int i = 0; i < LevelMaxStar.Length; i++)
        {
            LevelMaxStar[i] = 0;
        }
        isMusicOn = true;
        isSoundOn = true;
        // Only the plain Chinese enum value counts. Other system languages, including the separate
        // ChineseSimplified and ChineseTraditional values, start in non-Chinese mode.
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            isChinese = true;
        }
        else
        {
            isChinese = false;
        }
        isPinglun = true;
        isDalibao1buy = false;
        isDalibao2buy = false;
        gold = 2000;
        for (int i = 0; i < ballLevel.Length; i++)
        {
            if (i == 0)
                ballLevel[i] = 0;
            else
                ballLevel[i] = -1;
        }
        for (int i = 0; i < ballExperience.Length; i++)
        {
            ballExperience[i] = 0;
        }
        for (int i = 0; i < ballLife.Length; i++)
        {
            if (i == 2)
                ballLife[i] = 6;
            else
                ballLife[i] = 2;
        }
        // A new save gets one of each of the four Props and 8 of each of the three PropsCount
        // entries.
        for (int i = 0; i < Props.Length; i++)
        {
            Props[i] = 1;
        }
        for (int i = 0; i < PropsCount.Length; i++)
        {
            PropsCount[i] = 8;
        }
        currentUseBall = "item1";

        if (MyDebug.instance.isLog)
            Debug.Log("init");

    }

    /// <summary>
    /// Writes the five tutorial flags as 1 or 0. SaveData does not call this, so tutorial progress
    /// is saved only through this method.
    /// </summary>
    public void SaveTeach()
    {
        if (is1Teached)
        {
            PlayerPrefs.SetInt("is1Teached", 1);
        }
        else
        {
            PlayerPrefs.SetInt("is1Teached", 0);
        }
        if (is2Teached)
        {
            PlayerPrefs.SetInt("is2Teached", 1);
        }
        else
        {
            PlayerPrefs.SetInt("is2Teached", 0);
        }
        if (is20Teached)
        {
            PlayerPrefs.SetInt("is20Teached", 1);
        }
        else
        {
            PlayerPrefs.SetInt("is20Teached", 0);
        }
        if (is19Teached)
        {
            PlayerPrefs.SetInt("is19Teached", 1);
        }
        else
        {
            PlayerPrefs.SetInt("is19Teached", 0);
        }
        if (is37Teached)
        {
            PlayerPrefs.SetInt("is37Teached", 1);
        }
        else
        {
            PlayerPrefs.SetInt("is37Teached", 0);
        }
    
    }

    /// <summary>
    /// Any value other than 1, including a missing key read as 0, leaves a flag false.
    /// </summary>
    void ReadTeach()
    {
        if (PlayerPrefs.GetInt("is1Teached") == 1)
        {
            is1Teached = true;
        }
        else
        {
            is1Teached = false;
        }
        if (PlayerPrefs.GetInt("is2Teached") == 1)
        {
            is2Teached = true;
        }
        else
        {
            is2Teached = false;
        }
        if (PlayerPrefs.GetInt("is20Teached") == 1)
        {
            is20Teached = true;
        }
        else
        {
            is20Teached = false;
        }
        if (PlayerPrefs.GetInt("is19Teached") == 1)
        {
            is19Teached = true;
        }
        else
        {
            is19Teached = false;
        }
        if (PlayerPrefs.GetInt("is37Teached") == 1)
        {
            is37Teached = true;
        }
        else
        {
            is37Teached = false;
        }

    }

    /// <summary>
    /// Start runs after Awake, so instance is already set when GameUIManager.ChangeObject runs.
    /// </summary>
    void Start()
    {
        GameUIManager.instance.ChangeObject();
    }

}
