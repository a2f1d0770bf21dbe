/*
 * Holds scene-wide debug switches, exposed through a static instance set in Awake. Start can
 * unlock every level with full stars. In debug mode, OnGUI draws cheat buttons along the top of
 * the screen.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour
{
    public static MyDebug instance;
    public bool isDebugMode;
    //是否打印log
    public bool isLog;
    //是否可以付费购买
    public bool isCanBuy;
    //是否清空所有
    public bool isClearAll;

    public bool isUnlockAll;


	void Awake()
	{
		instance = this;
	}

    // Use this for initialization
    void Start()
    {
        if (isUnlockAll)
        {
            // Unlocking sets maxLevel to 4 and every LevelMaxStar entry to 3. It reads
            // GlobalData.instance, which must already be assigned when Start runs.
            GlobalData.instance.maxLevel = 4;
            for (int i = 0; i < GlobalData.instance.LevelMaxStar.Length; i++)
            {
                GlobalData.instance.LevelMaxStar[i] = 3;
            }    
        }
    }

    void OnGUI()
    {
        if (!isDebugMode)
        {
            return;
        }

        // Buttons are sized in screen fractions: each is 20% wide and 10% tall at the top edge,
        // starting at 10%, 40% and 70% of the width.
        if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.0f, Screen.width * 0.2f, Screen.height * 0.1f), "Gold"))
        {
            GlobalData.instance.gold = 99999999;
        }
        if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.0f, Screen.width * 0.2f, Screen.height * 0.1f), "Level"))
        {
            GlobalData.instance.maxLevel = 4;
        }
        if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.0f, Screen.width * 0.2f, Screen.height * 0.1f), "Reset"))
        {
            // Clears all stored preferences first, then rebuilds the in-memory game data and the
            // tutorial state.
            PlayerPrefs.DeleteKey("Save");
            PlayerPrefs.DeleteAll();
            GlobalData.instance.InitData();
            TeachManager.instance.InitTeach();
               
        }
    }
}
