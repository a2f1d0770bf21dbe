/*
 * Runs the in-level tutorial prompts. Each frame Update checks the level, its persistent teached
 * flag in GlobalData and the ball's position, and when a trigger zone is reached it freezes time,
 * shows the prompt group with text, and records the shown step in curBool. Player input then
 * reaches ClickFunc for tap steps or Power for POWER-button steps; both hide the prompt, restore
 * time and pass curBool to SetBool. SetBool marks the step done so it does not fire again, and on
 * a level's last step sets the persistent flag and saves. Level 2 also has its own path through
 * ShowLevel2Tex, ShowLevel2Wind and TeachLevel2Finished.
 */
using UnityEngine;

public class TeachManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so other components reach this manager without holding a reference; the
    /// last one to wake wins.
    /// </summary>
    public static TeachManager instance;
    public GameObject TeachLevel2;
    public UILabel TeachLabel;
    private GameObject Group;
    private GameObject Kuang;

    /// <summary>
    /// Name of the step whose prompt is on screen, consumed by SetBool on dismissal; it is not
    /// cleared afterwards, so it keeps the last step's name.
    /// </summary>
    public string curBool = string.Empty;
    /// <summary>
    /// Per-session step flags: each turns true once its prompt is dismissed, which stops Update
    /// from showing it again.
    /// </summary>
    public bool is1_1PGet;
    public bool is1_1POut;

    public bool is4_1PGet;
    public bool is4_1POut;

    public bool is20_PPower;

    public bool is6_1PGet;
    public bool is6_1PPower;

    public GameObject TeachBear;
    public GameObject Teach2Shou;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Resets only the per-session step flags; the teached flags in GlobalData are untouched, so a
    /// level already finished stays skipped.
    /// </summary>
    public void InitTeach()
    {
        is1_1PGet = false;
        is1_1POut = false;

        is4_1PGet = false;
        is4_1POut = false;

        is6_1PGet = false;
        is6_1PPower = false;

        is20_PPower = false;
    }


    void Start()
    {
        // Group is the first child and Kuang is its child named "Kuang"; both are cached here
        // because Update and every prompt method use them.
        Group = transform.GetChild(0).gameObject;
        Kuang = Group.transform.Find("Kuang").gameObject;
    }

    void Update()
    {
        // While the game screen is inactive the prompt is hidden and no trigger is checked.
        if (GameUIManager.instance.Game.activeInHierarchy == false)
        {
            Group.SetActive(false);
            return;
        }
        // Every trigger reads the ball's position or controller, so nothing runs without a ball.
        if (GlobalData.instance.ball != null)
        {
            //1 关卡
            if (GlobalData.instance.is1Teached == false && GlobalData.instance.level == 1)
            {
                //点击 1 ~ 2
                if (GlobalData.instance.ball.transform.localPosition.y < 40)
                {
                    if (GlobalData.instance.ball.transform.localPosition.y > 0)
                    {
                        if (is1_1PGet == false)
                        {
                            curBool = "1_1_Get";
                            // A time scale of 0 freezes physics and scaled time until ClickFunc or
                            // Power sets it back to 1.
                            Time.timeScale = 0;
                            Group.SetActive(true);
                            Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
                            if (GlobalData.instance.isChinese)
                            {
                                TeachLabel.text = "点击屏幕,我会接住物体";
                            }
                            else
                            {
                                TeachLabel.text = "Touch the screen, I'll catch the object";
                            }

                            // The marker child is placed at the NearPoint's world position, while
                            // Kuang uses local coordinates through GroupPos; CloseBear later hides
                            // every child of TeachBear.
                            TeachBear.SetActive(true);
                            TeachBear.transform.Find("lvhx_11").gameObject.SetActive(true);
                            TeachBear.transform.Find("lvhx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                        }
                    }
                }
                //松开 7
                if (GlobalData.instance.ball.transform.localPosition.y < -120)
                {
                    if (GlobalData.instance.ball.transform.localPosition.y > -160)
                    {
                        if (GlobalData.instance.ball.transform.localPosition.x > 10)
                        {
                            if (GlobalData.instance.ball.GetComponent<Rigidbody2D>().velocity.x > 0)
                            {
                                if (is1_1POut == false)
                                {
                                    curBool = "1_1_Out";
                                    Time.timeScale = 0;
                                    Group.SetActive(true);
                                    Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
                                    if (GlobalData.instance.isChinese)
                                    {
                                        TeachLabel.text = "再次点击屏幕,我会松开物体";
                                    }
                                    else
                                    {
                                        TeachLabel.text = "Touch the screen again, I'll release the object";
                                    }

                                    TeachBear.SetActive(true);
                                    TeachBear.transform.Find("lvhx_11").gameObject.SetActive(true);
                                    TeachBear.transform.Find("lvhx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                                }
                            }
                        }
                    }
                }
            }
            //2 关卡
            else if(GlobalData.instance.is2Teached == false && GlobalData.instance.level == 2 && GameUIManager.instance.isStart == true)
            {
                // Level 2 blocks taps until its tutorial is done, so once the ball is free (state
                // None) this calls ZFunctionClick itself. It does not pause time or set curBool; it
                // points the hand at the skill button instead.
                if( GlobalData.instance.ball.GetComponent<controller>().state == StateType.None)
                {
                    GlobalData.instance.ball.GetComponent<controller>().ZFunctionClick();
                    Teach2Shou.SetActive(true);
                    Teach2Shou.GetComponent<Animation>().enabled = false;
                    Teach2Shou.transform.localPosition = new Vector3(GameUIManager.instance.skillSprite.transform.localPosition.x, GameUIManager.instance.skillSprite.transform.localPosition.y, 0);
                    Group.SetActive(true);
                    // Fixed offset from the NearPoint instead of GroupPos, so the sprite flip that
                    // GroupPos applies is not done here.
                    Kuang.transform.localPosition = new Vector3(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition.x + 240, GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition.y - 60, 0);
                    // Flips Kuang's second child; Power restores it to the identity rotation.
                    Kuang.transform.GetChild(1).transform.localRotation = new Quaternion(180, 0, 0, 0);
                    if (GlobalData.instance.isChinese)
                    {
                        TeachLabel.text = "按住[f8663c]POWER[-]按钮不放";
                    }
                    else
                    {
                        TeachLabel.text = "Holding down the [f8663c]POWER[-] button.";
                    }
                    TeachBear.SetActive(true);
                    TeachBear.transform.Find("lvhx_11").gameObject.SetActive(true);
                    TeachBear.transform.Find("lvhx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                }
            }
            //(19)  4   -1
            else if (GlobalData.instance.is19Teached == false && GlobalData.instance.level == 19)
            {
                // Catch step triggers once the ball passes x 150 to the right.
                if (GlobalData.instance.ball.transform.localPosition.x > 150)//x:150
                {
                    if (is4_1PGet == false)
                    {
                        curBool = "4_1_Get";
                        Time.timeScale = 0;
                        Group.SetActive(true);
                        Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
                        if (GlobalData.instance.isChinese)
                        {
                            TeachLabel.text = "点击屏幕,我会接住物体";
                        }
                        else
                        {
                            TeachLabel.text = "Touch the screen, I'll catch the object";
                        }
                  
                        TeachBear.SetActive(true);
                        TeachBear.transform.Find("lanhx_11").gameObject.SetActive(true);
                        TeachBear.transform.Find("lanhx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                    }
                }
                // Release step can only follow the catch step, and triggers when the ball is back
                // below x 60.
                if (is4_1PGet == true)
                {
                    if (GlobalData.instance.ball.transform.localPosition.x < 60)
                    {
                        if (is4_1POut == false)
                        {
                            curBool = "4_1_Out";
                            Time.timeScale = 0;
                            Group.SetActive(true);
                            Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
                            if (GlobalData.instance.isChinese)
                            {
                                TeachLabel.text = "再次点击屏幕,我会松开物体";
                            }
                            else
                            {
                                TeachLabel.text = "Touch the screen again, I'll release the object";
                            }
       
                            TeachBear.SetActive(true);
                            TeachBear.transform.Find("lanhx_11").gameObject.SetActive(true);
                            TeachBear.transform.Find("lanhx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                        }
                    }
                }
            }
            //(20)8-1
            else if (GlobalData.instance.is20Teached == false && GlobalData.instance.level == 20)
            {
                // Checked every frame below y -45; Teach20Level itself does nothing until the game
                // has started.
                if (is20_PPower == false)
                {
                    if (GlobalData.instance.ball.transform.localPosition.y < -45)
                    {
                        Teach20Level();
                    }
                }
            }
            //   (37)6-1
            else if (GlobalData.instance.is37Teached == false && GlobalData.instance.level == 37)
            {
                //点击 1 - 2
                if (GlobalData.instance.ball.transform.localPosition.y < 100)
                {
                    if (is6_1PGet == false)
                    {
                        curBool = "6_1_Get";
                        Time.timeScale = 0;
                        Group.SetActive(true);
                        Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
                        if (GlobalData.instance.isChinese)
                        {
                            TeachLabel.text = "点击屏幕,我会接住物体";
                        }
                        else
                        {
                            TeachLabel.text = "Touch the screen, I'll catch the object";
                        }
                    
                        TeachBear.SetActive(true);
                        TeachBear.transform.Find("honghx_11").gameObject.SetActive(true);
                        TeachBear.transform.Find("honghx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                    }
                }
                //松开 7
                if (GlobalData.instance.ball.transform.localPosition.y < 100)
                {
                    if ( is6_1PGet == true)
                    {
                        if (is6_1PPower == false)
                        {
                            curBool = "6_1_Power";
                            Time.timeScale = 0;
                            Group.SetActive(true);
                            Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
                            if (GlobalData.instance.isChinese)
                            {
                                TeachLabel.text = "点击[f8663c]POWER[-]按钮可以瞬间移动";
                            }
                            else
                            {
                                TeachLabel.text = "Click [f8663c]POWER[-] button to get moved instantly";
                            }
                       
                            TeachBear.SetActive(true);
                            TeachBear.transform.Find("honghx_11").gameObject.SetActive(true);
                            TeachBear.transform.Find("honghx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the POWER long-press prompt for level 20 using the same freeze and placement steps as
    /// the other prompts.
    /// </summary>
    public void Teach20Level()
    {
        if (GameUIManager.instance.isStart == false)
        {
            return;
        }

        curBool = "is20_PPower";
        Time.timeScale = 0;
        Group.SetActive(true);
        Kuang.transform.localPosition = GroupPos(GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.localPosition);
        if (GlobalData.instance.isChinese)
        {
            TeachLabel.text = "长按[f8663c]POWER[-]按钮可以反向推送";
        }
        else
        {
            TeachLabel.text = "Long press the [f8663c]POWER[-] button to push on reversely";
        }

        TeachBear.SetActive(true);
        TeachBear.transform.Find("lanhx_11").gameObject.SetActive(true);
        TeachBear.transform.Find("lanhx_11").position = GlobalData.instance.ball.GetComponent<controller>().NearPoint.transform.position;
    }


    /// <summary>
    /// Dismisses a tap-step prompt and forwards the same tap to the ball, so the touch that closes
    /// the prompt also catches or releases.
    /// </summary>
    public void ClickFunc()
    {
        // POWER-type steps return here, so a screen tap cannot dismiss them; only Power can.
        if (curBool == "3_2Power" || curBool == "4_1_Power" || curBool == "6_1_Power")
        {
            return;
        }
        // Until their tutorials are marked done, levels 2 and 20 ignore taps routed here entirely.
        if (GlobalData.instance.level == 2 && GlobalData.instance.is2Teached == false)
        {
            return;
        }
        if (GlobalData.instance.level == 20 && GlobalData.instance.is20Teached == false)
        {
            return;
        }
        CloseBear();
        Time.timeScale = 1;
        GameUIManager.instance.bingDong.SetActive(false);
        Group.SetActive(false);
        // The step is marked done before the ball reacts, so Update does not show the same prompt
        // again on the next frame.
        SetBool(curBool);
        GlobalData.instance.ball.GetComponent<controller>().ZFunctionClick();
    }

    /// <summary>
    /// Hides every child of TeachBear, covering whichever marker the last prompt switched on.
    /// </summary>
    private void CloseBear()
    {
        for (int i = 0; i < TeachBear.transform.childCount; i++)
        {
            TeachBear.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Dismisses a POWER-button prompt: same cleanup as ClickFunc but without forwarding a tap to
    /// the ball. It also restarts the hand animation and undoes the level-2 rotation of Kuang's
    /// second child.
    /// </summary>
    public void Power()
    {
        CloseBear();
        Time.timeScale = 1;
        GameUIManager.instance.bingDong.SetActive(false);
        SetBool(curBool);
        Group.SetActive(false);
        Teach2Shou.GetComponent<Animation>().enabled = true;
        Kuang.transform.GetChild(1).transform.localRotation = Quaternion.identity;
    }


    /// <summary>
    /// Maps a step name to its flag; Out and Power steps also set the level's persistent teached
    /// flag and save it. Names with no case change nothing.
    /// </summary>
    private void SetBool(string curTeach)
    {
        switch (curTeach)
        {
            case "1_1_Get":
                is1_1PGet = true;
                break;
            case "1_1_Out":
                is1_1POut = true;
                GlobalData.instance.is1Teached = true;
                GlobalData.instance.SaveTeach();
                break;
            case "4_1_Get":
                is4_1PGet = true;
                break;
            case "4_1_Out":
                is4_1POut = true;
                GlobalData.instance.is19Teached = true;
                GlobalData.instance.SaveTeach();
                break;
            case "6_1_Get":
                is6_1PGet = true;
                break;
            case "6_1_Power":
                is6_1PPower = true;
                GlobalData.instance.is37Teached = true;
                GlobalData.instance.SaveTeach();
                break;

        }
    }

    /// <summary>
    /// Places the prompt box 200 units toward the centre and 70 above the given point, mirroring
    /// its sprite when the point lies right of centre. Example: (120, 30) gives (-80, 100) with a
    /// 180 degree Y flip; (-50, 30) gives (150, 100) unflipped.
    /// </summary>
    private Vector3 GroupPos(Vector3 ren)
    {
        if (ren.x > 0)
        {
            Kuang.transform.Find("Sprite").transform.localEulerAngles = new Vector3(0, 180, 0);
            return new Vector3(ren.x - 200, ren.y + 70, ren.z);
        }
        Kuang.transform.Find("Sprite").transform.localEulerAngles = new Vector3(0, 0, 0);
        return new Vector3(ren.x + 200, ren.y + 70, ren.z);
    }

    /// <summary>
    /// Freezes time and shows the level-2 wind text in a fixed box at (0, -160), then reveals the
    /// wind tutorial object.
    /// </summary>
    public void ShowLevel2Tex()
    {
        Time.timeScale = 0;
        Group.SetActive(true);
        Kuang.transform.localPosition = new Vector3(0, -160, 0);
        if (GlobalData.instance.isChinese)
        {
            TeachLabel.text = "我会吹飞一切,注意风向";
        }
        else
        {
            TeachLabel.text = "I can blow away everything, pay attention to the wind direction";
        }

        ShowLevel2Wind();        
    }

    public void ShowLevel2Wind()
    {
        TeachLevel2.transform.gameObject.SetActive(true);       
    }

    /// <summary>
    /// After this, ClickFunc stops blocking level-2 taps and Update's level-2 branch stops firing,
    /// because both check is2Teached.
    /// </summary>
    public void TeachLevel2Finished()
    {
        Teach2Shou.SetActive(false);
        GlobalData.instance.is2Teached = true;
        GlobalData.instance.SaveTeach();
    }
}
