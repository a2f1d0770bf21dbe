/*
 * Runs a shop screen with four tabs, built on NGUI widgets. One tab pages through four balls to
 * buy or equip, one spends gold to level balls up through an experience bar, one sells gold and
 * gift packs and pays a one-off review reward, and one raises four prop levels. All lasting state
 * (gold, ball levels and lives, prop levels, purchase flags) lives in GlobalData.instance, and
 * every change ends with SaveData. Paging a grid fires onCenter, which redraws the centred page.
 * Coroutines drive the timed effects, which read the shared currentItemIndex and the per-prop
 * flags.
 */
using UnityEngine;
using System.Collections;
using System;

public class ShopUIManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the instance exists before any Start runs.
    /// </summary>
    public static ShopUIManager instance;

    public GameObject Panel_Remai;
    public GameObject Panel_dragRemai;
    public GameObject Panel_Shengji;
    public GameObject Panel_Chongzhi;
    public GameObject Panel_Jiaqiang;

    public GameObject button_Remai;
    public GameObject button_Shengji;
    public GameObject button_Chongzhi;
    public GameObject button_Jiaqiang;
    public GameObject button_Remaian;
    public GameObject button_buy;
    public GameObject button_use;
    public GameObject button_currentUse;
    public GameObject panel_nomoregold;


    public GameObject Grid;
    public GameObject Grid1;

    /// <summary>
    /// The "itemN" name of the page centred in the Remai grid. onBuyBall and onButtonUse act on
    /// this ball.
    /// </summary>
    public string currentBallName;


    public UILabel gold;



    public GameObject[] isUseSprite;
    public GameObject[] endurance1;
    public GameObject[] endurance2;
    public GameObject[] endurance3;
    public GameObject[] endurance4;


    /// <summary>
    /// Gold prices for item2 and item4. item3 shows a text price and is bought through
    /// AndroidManager rather than with gold.
    /// </summary>
    private int item2Price = 3000;
    private string item3Price = "1.99";
    private int item4Price = 6000;



    public GameObject button_shangyiye;
    public GameObject button_xiayiye;
    public GameObject noshangyiye;
    public GameObject onxiayiye;


    //shengji


    public GameObject button_shengji;
    public GameObject noshengji;

    public UIProgressBar jingyanBar;
    public GameObject jingyanBai;

    /// <summary>
    /// Each entry is "experience gain,gold cost" for one upgrade level, indexed by the ball's
    /// current level. Level 0 gains a full bar (1) in one purchase, and levels 1 to 3 need two
    /// purchases of 0.5 each.
    /// </summary>
    public string[] levelUp = { "1,2000", "0.5,3500", "0.5,5000", "0.5,10000" };
    /// <summary>
    /// Gold granted by the four gold packs, picked by currentItemID. The gift-pack handlers reuse
    /// entries 0 and 2.
    /// </summary>
    private int[] buygoldtext = { 3000, 7000, 12000, 23000 };

    public UILabel shengjiJinbi;

    public GameObject[] item;
    /// <summary>
    /// Index 0 to 3 of the ball on the upgrade page. displayEndurance and the experience coroutines
    /// also use it to place and fade the liangxin marker.
    /// </summary>
    public int currentItemIndex = 0;
    private int currentItemID;


    public UILabel price;
    public GameObject yiyongyou;
    public GameObject[] grey;

    public GameObject displayJinbi;
    public GameObject displayMeijin;


    public GameObject shengjiEffect;

    public GameObject[] sprite;
    
    public string tempname = "item1";


    public GameObject shengjiZuo;
    public GameObject shengjiYou;
    public GameObject shengjiZuoan;
    public GameObject shengjiYouan;

    /// <summary>
    /// Phase of the equip bounce: true while setBall grows the sprite, false once it shrinks.
    /// finish resets it to true.
    /// </summary>
    private bool isBig = true;




    public GameObject[] endurance1_shengji;
    public GameObject[] endurance2_shengji;
    public GameObject[] endurance3_shengji;
    public GameObject[] endurance4_shengji;




    //levelitem


    public GameObject[] item1Level;
    public GameObject[] item2Level;
    public GameObject[] item3Level;
    public GameObject[] item4Level;


    public GameObject[] guang;


    private GameObject currentSprite;
    public GameObject[] pinglun;
    public GameObject[] pinglunItem;



    //jiaqiang

    public GameObject[] yingwenMiaoshu;
    public GameObject[] zhongwenMiaoshu;

    public GameObject[] HeartLevel;
    public GameObject[] FreezeLevel;
    public GameObject[] ShieldLevel;
    public GameObject[] DoubleGoldLevel;

    public GameObject[] yiwancheng;
    public GameObject[] wanchengyincang;
    public UILabel[] goldLabel;

    public UILabel[] propsTime;

    public UILabel[] propsNextLevel;

    public GameObject[] liangxin;

    /// <summary>
    /// Local x and y for each propsTime label, one entry per prop, chosen by language in
    /// OnJiaQiangClick. Each array needs at least as many entries as yingwenMiaoshu.
    /// </summary>
    float[] yingwenLabelPositionX = { -32, -71, -60, -131 };
    float[] yingwenLabelPositionY = { 105, 79, 104, 79 };

    float[] zhongwenLabelPositionX = { 15.6f, 33, -4, 13 };
    float[] zhongwenLabelPositionY = { 107, 95, 107, 95 };

    /// <summary>
    /// isset is scratch state for displayEndurance. isLevelUping locks the upgrade button for 1.2 s
    /// after each press.
    /// </summary>
    private bool isset, isLevelUping;
    public string[] iosGoodsId;


    public GameObject libaotishi;
    public GameObject libao1button;
    public GameObject liboa2button;


    public GameObject shengjiDi, jiaqiangDi, chongzhiDi;
    //提示和解锁条件
    public GameObject remai_jinbi, shengji_jinbi, remai_buzu, shengji_buzu;
    public GameObject hot, shang;

    /// <summary>
    /// Set when a prop level was just bought. Each blocks a second purchase of that prop until
    /// displayliangdian clears it 0.1 s later, and it makes displayStrengthLevel animate the newest
    /// pip.
    /// </summary>
    private bool isheart, isFreeze, isShield, isDoublegold;

    void Awake() {
        instance = this;
    }

    void Start()
    {
        // The gift-pack hint stays visible until both packs have been bought.
        gold.text = GlobalData.instance.gold.ToString();
        if (GlobalData.instance.isDalibao1buy && GlobalData.instance.isDalibao2buy)
        {
            libaotishi.SetActive(false);
        }
        else
        {
            libaotishi.SetActive(true);
        }
        // Paging centres a ball; the page shows the ball now in the centre (item5 is upgrade 0).
        Grid.GetComponent<UICenterOnChild>().onCenter = delegate(GameObject centered) { display(centered.name); };
        // Grid1 children are named item5 to item8, so subtracting 5 turns the name into the
        // upgrade index 0 to 3. For example, "item7" becomes 7 - 5 = 2. displayitem adds the 5
        // back when it enables children.
        Grid1.GetComponent<UICenterOnChild>().onCenter = delegate(GameObject centered) { displayitem(int.Parse(centered.name.Split('m')[1]) - 5); };
    }






    /// <summary>
    /// Redraws the Remai page for the ball named "itemN". It sets the paging buttons, the currency,
    /// the grey overlays, the lives, the in-use badge and the buy, use or in-use button from
    /// GlobalData.
    /// </summary>
    public void display(string item) {
        currentBallName = item;
        // item1 is the first page and item4 the last, so each loses one paging button and shows
        // its placeholder instead.
        if (item == "item1")
        {
            button_shangyiye.SetActive(false);
            noshangyiye.SetActive(true);
        }
        else {
            button_shangyiye.SetActive(true);
            noshangyiye.SetActive(false);
        }


        if (item == "item4")
        {
            button_xiayiye.SetActive(false);
            onxiayiye.SetActive(true);
        }
        else
        {
            button_xiayiye.SetActive(true);
            onxiayiye.SetActive(false);
        }




        // "item" holds a single 'm', so the text after it is the ball number. For example, "item3"
        // gives 3, which is also used below as the 1-based array index.
        int n = int.Parse(item.Split('m')[1]);


        // Only item3 is priced in the second currency, with displayMeijin shown. The others show
        // gold.
        if (n == 3)
        {
            displayJinbi.SetActive(false);
            displayMeijin.SetActive(true);
        }
        else
        {
            displayJinbi.SetActive(true);
            displayMeijin.SetActive(false);

        }

        // Every grey overlay is shown except the one for the current ball.
        for (int i = 0; i < grey.Length; i++)
        {
            if (i == n - 1)
            {
                grey[i].SetActive(false);
            }
            else {
                grey[i].SetActive(true);
            }
        }



        switch (n)
        {
            case 1:
                displayEndurance(endurance1, n);
                // item1 shows no price. Its ownership is still decided by ballLevel below.
                price.text = string.Empty;
                break;
            case 2:
                displayEndurance(endurance2, n);
                price.text = item2Price.ToString();
                break;
            case 3:
                displayEndurance(endurance3, n);
                price.text = item3Price;
                break;
            case 4:
                displayEndurance(endurance4, n);
                price.text = item4Price.ToString();
                break;
        }



        for (int i = 0; i < isUseSprite.Length; i++)
        {
            if (GlobalData.instance.currentUseBall == item && n - 1 == i)
            {
                isUseSprite[i].SetActive(true);
            }
            else
            {
                isUseSprite[i].SetActive(false);
            }
        }





        // A ballLevel of 0 or more means the ball is owned. Below 0 it is not, so only the buy
        // button is offered.
        if (GlobalData.instance.ballLevel[n - 1] >= 0)
        {
            yiyongyou.SetActive(true);
            button_buy.SetActive(false);
            if (GlobalData.instance.currentUseBall == item)
            {

                button_currentUse.SetActive(true);
                button_use.SetActive(false);
            }
            else
            {
                button_currentUse.SetActive(false);
                button_use.SetActive(true);

            }


        }
        else
        {
            yiyongyou.SetActive(false);
            button_buy.SetActive(true);
            button_use.SetActive(false);
            button_currentUse.SetActive(false);
        }


    }







    /// <summary>
    /// Lights the first ballLife[index - 1] heart slots of temp and hides the rest. index is
    /// 1-based.
    /// </summary>
    public void displayEndurance(GameObject[] temp, int index)
    {
        isset = false;
        for (int i = 0; i < temp.Length; i++)
        {
            if (i < GlobalData.instance.ballLife[index - 1])
            {
                temp[i].SetActive(true);
            }
            else
            {
                // The first hidden slot is where the next life will appear, so the liangxin marker
                // of the current upgrade item is moved there once per call. isset makes sure only
                // that first slot is used.
                if (!isset)
                {
                    isset = true;
                    liangxin[currentItemIndex].transform.localPosition = temp[i].transform.localPosition;
                }
                temp[i].SetActive(false);
            }

        }

    }

    /// <summary>
    /// Reveals the heart slot that sits exactly where displayEndurance placed the liangxin marker.
    /// This is the new life after a level-up. Position equality is exact, so it relies on the
    /// marker having been copied from that very slot.
    /// </summary>
    public void displayHeart(GameObject[] temp) {
        for (int i = 0; i < temp.Length; i++)
        {
            if (liangxin[currentItemIndex].transform.localPosition == temp[i].transform.localPosition)
            {
                temp[i].SetActive(true);
            }
        }
    }





    //remai button click

    public void onRemaiClick()
    {
        // Each tab handler shows its own panel and hides the others. It swaps the tab backgrounds'
        // sprite names and hides panel_nomoregold.
        button_Remaian.SetActive(false);
        button_Remai.SetActive(true);
        shengjiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        chongzhiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        jiaqiangDi.GetComponent<UISprite>().spriteName = "anniu_an";

        Panel_Remai.SetActive(true);
        Panel_dragRemai.SetActive(true);
        Panel_Shengji.SetActive(false);
        Panel_Chongzhi.SetActive(false);
        panel_nomoregold.SetActive(false);
        Panel_Jiaqiang.SetActive(false);

        remai_jinbi.SetActive(true);
        remai_buzu.SetActive(false);
        // Stops any pending closeNomoregold so an old timer cannot flip the restored gold label
        // back later. This works by name because the coroutine is started by name.
        StopCoroutine("closeNomoregold");


        // Resets the drag panel's spring target to the origin, keeping its z, so the list scrolls
        // back to the first ball.
        SpringPanel temp = Panel_dragRemai.GetComponentInChildren<SpringPanel>();
        if (temp != null)
        {
            Panel_dragRemai.GetComponentInChildren<SpringPanel>().target = new Vector3(0, 0, Panel_dragRemai.GetComponentInChildren<SpringPanel>().target.z);
            Panel_dragRemai.GetComponentInChildren<SpringPanel>().enabled = true;
        }


        // Draws item1 before centring on the first child, because the centre callback may not run
        // if that child is already centred.
        display("item1");
        Grid.GetComponent<UICenterOnChild>().CenterOn(Grid.transform.GetChild(0).transform);
    }
    public void onShengjiClick()
    {
        button_Remaian.SetActive(true);
        button_Remai.SetActive(false);
        shengjiDi.GetComponent<UISprite>().spriteName = "anniu_liang";
        chongzhiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        jiaqiangDi.GetComponent<UISprite>().spriteName = "anniu_an";
        Panel_Remai.SetActive(false);
        Panel_dragRemai.SetActive(false);
        Panel_Shengji.SetActive(true);
        Panel_Chongzhi.SetActive(false);
        panel_nomoregold.SetActive(false);
        Panel_Jiaqiang.SetActive(false);

        shengji_jinbi.SetActive(true);
        shengji_buzu.SetActive(false);
        StopCoroutine("closeNomoregold");

        // onDisplayShengji rebuilds the upgrade grid and selects index 0 each time this tab opens.
        onDisplayShengji();

    }
    public void onChongzhiClick()
    {
        button_Remaian.SetActive(true);
        button_Remai.SetActive(false);
        shengjiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        chongzhiDi.GetComponent<UISprite>().spriteName = "anniu_liang";
        jiaqiangDi.GetComponent<UISprite>().spriteName = "anniu_an";

        Panel_Remai.SetActive(false);
        Panel_dragRemai.SetActive(false);
        Panel_Shengji.SetActive(false);
        Panel_Chongzhi.SetActive(true);
        panel_nomoregold.SetActive(false);
        Panel_Jiaqiang.SetActive(false);





        // pinglun holds two variants of the review item, index 0 shown when isChinese is set and
        // index 1 otherwise.
        if (GlobalData.instance.isChinese)
        {
            pinglun[0].SetActive(true);
            pinglun[1].SetActive(false);
        }
        else {
            pinglun[0].SetActive(false);
            pinglun[1].SetActive(true);
        }

        if (GlobalData.instance.isPinglun)
        {
            pinglunItem[1].SetActive(true);
            pinglunItem[0].SetActive(false);
        }
        else {
            pinglunItem[0].SetActive(false);
            pinglunItem[1].SetActive(true);
        }


        // A bought gift pack gets the "an" sprite. When isChinese is set, the parent's UIButton
        // and UIButtonScale are also turned off so it no longer reacts. Otherwise only the sprite
        // changes.
        if (GlobalData.instance.isChinese)
        {
            if (GlobalData.instance.isDalibao1buy)
            {
                libao1button.GetComponent<UISprite>().spriteName = "angoumai2";
                libao1button.transform.parent.GetComponent<UIButton>().enabled = false;
                libao1button.transform.parent.GetComponent<UIButtonScale>().enabled = false;
            }
            else
            {
                libao1button.GetComponent<UISprite>().spriteName = "goumai2";
            }
            if (GlobalData.instance.isDalibao2buy)
            {
                liboa2button.GetComponent<UISprite>().spriteName = "angoumai2";
                liboa2button.transform.parent.GetComponent<UIButton>().enabled = false;
                liboa2button.transform.parent.GetComponent<UIButtonScale>().enabled = false;
            }
            else
            {
                liboa2button.GetComponent<UISprite>().spriteName = "goumai2";
            }
        }
        else
        {
            if (GlobalData.instance.isDalibao1buy)
            {
                libao1button.GetComponent<UISprite>().spriteName = "anbuy3";
            }
            else
            {
                libao1button.GetComponent<UISprite>().spriteName = "buy3";
            }
            if (GlobalData.instance.isDalibao2buy)
            {
                liboa2button.GetComponent<UISprite>().spriteName = "anbuy3";
            }
            else
            {
                liboa2button.GetComponent<UISprite>().spriteName = "buy3";
            }
        }
    }

    public void OnJiaQiangClick()
    {

        button_Remaian.SetActive(true);
        button_Remai.SetActive(false);
        shengjiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        chongzhiDi.GetComponent<UISprite>().spriteName = "anniu_an";
        jiaqiangDi.GetComponent<UISprite>().spriteName = "anniu_liang";

        Panel_Remai.SetActive(false);
        Panel_dragRemai.SetActive(false);
        Panel_Shengji.SetActive(false);
        Panel_Chongzhi.SetActive(false);
        panel_nomoregold.SetActive(false);
        Panel_Jiaqiang.SetActive(true);

        // Shows one set of prop descriptions per isChinese and moves each propsTime label to that
        // set's fixed position.
        if (GlobalData.instance.isChinese)
        {
            for (int i = 0; i < yingwenMiaoshu.Length; i++)
            {
                yingwenMiaoshu[i].SetActive(false);
                zhongwenMiaoshu[i].SetActive(true);
                propsTime[i].transform.localPosition = new Vector3(zhongwenLabelPositionX[i], zhongwenLabelPositionY[i], 0);

            }
        }
        else
        {
            for (int i = 0; i < yingwenMiaoshu.Length; i++)
            {
                yingwenMiaoshu[i].SetActive(true);
                zhongwenMiaoshu[i].SetActive(false);
                propsTime[i].transform.localPosition = new Vector3(yingwenLabelPositionX[i], yingwenLabelPositionY[i], 0);
            }
        }
        // Refreshes all four props so their costs land in goldLabel. The click handlers read the
        // cost back from that text.
        displayStrengthLevel(0);
        displayStrengthLevel(1);
        displayStrengthLevel(2);
        displayStrengthLevel(3);



    }





    public void onClose()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }

        // When shopString is "shengji" the shop closes back to the level map. Otherwise it closes
        // to the menu and restarts the menu music.
        if (GameUIManager.instance.shopString == "shengji")
        {
            GameUIManager.instance.normalMap.SetActive(true);
            GameUIManager.instance.successPanel.SetActive(false);

            GameUIManager.instance.pauseButton.GetComponent<BoxCollider>().enabled = true;
            GameUIManager.instance.GameBackground.SetActive(false);
            GameUIManager.instance.Shop.GetComponent<Animator>().enabled = true;
            GameUIManager.instance.Shop.SetActive(false);
            Panel_dragRemai.SetActive(false);
            // Level picks the mode in bands of 18. For example, level 20 falls in 19 to 36 and
            // calls onMode2, and anything above 54 uses onMode4.
            if (GlobalData.instance.level <= 18)
            {
                GameUIManager.instance.onMode1();
            }
            else if (GlobalData.instance.level > 18 && GlobalData.instance.level <= 36)
            {
                GameUIManager.instance.onMode2();
            }
            else if (GlobalData.instance.level > 36 && GlobalData.instance.level <= 54)
            {
                GameUIManager.instance.onMode3();
            }
            else
            {
                GameUIManager.instance.onMode4();
            }

            GameUIManager.instance.DisplayLevel();
        }
        else
        {
            // Looks up the clip named "MenuMusic" among AudioManager's clips and sets it on the
            // first audio source. It plays only when music is on.
            foreach (AudioClip element in AudioManager.instance.audioClip)
            {
                if (element.name == "MenuMusic")
                {
                    AudioManager.instance.audioSource[0].clip = null;

                    AudioManager.instance.audioSource[0].clip = element;
                    if (GlobalData.instance.isMusicOn)
                    {
                        AudioManager.instance.audioSource[0].Play();
                    }


                }

            }

            GameUIManager.instance.Menu.SetActive(true);
            GameUIManager.instance.normalMap.SetActive(false);
            GameUIManager.instance.successPanel.SetActive(false);

            GameUIManager.instance.pauseButton.GetComponent<BoxCollider>().enabled = true;
            GameUIManager.instance.GameBackground.SetActive(false);

            GameUIManager.instance.Shop.GetComponent<Animator>().enabled = true;
            GameUIManager.instance.Shop.SetActive(false);

            Panel_dragRemai.SetActive(false);
        }

    }


    public void NextPage()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }

        // Only one of the two grids is visible at a time. Paging goes to whichever panel is
        // active, and the centre callback then redraws the page.
        if (Panel_dragRemai.activeSelf)
        {
            Grid.GetComponent<UICenterOnChild>().NextPage();
        }
        if (Panel_Shengji.activeSelf)
        {
            Grid1.GetComponent<UICenterOnChild>().NextPage();
        }
    }
    public void PreviousPage()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("MenuPlay");
        }

        if (Panel_dragRemai.activeSelf)
        {
            Grid.GetComponent<UICenterOnChild>().PreviousPage();
        }
        if (Panel_Shengji.activeSelf)
        {
            Grid1.GetComponent<UICenterOnChild>().PreviousPage();
        }
    }








    /// <summary>
    /// Buys the ball on the current Remai page. item2 and item4 are checked against gold. item3
    /// always calls AndroidManager.OnItem3, and is granted at once first if
    /// MyDebug.instance.isCanBuy is set.
    /// </summary>
    public void onBuyBall()
    {
        switch (currentBallName)
        {
            case "item2":
                if (GlobalData.instance.gold >= item2Price)
                {
                    buySuccess(item2Price, 1);
                }
                else
                {
                    buyFailed();
                }
                break;
            case "item3":
                if (MyDebug.instance.isCanBuy)
                {
                    buySuccess(2);
                }
                GameObject.FindObjectOfType<AndroidManager>().OnItem3();
                break;
            case "item4":
                if (GlobalData.instance.gold >= item4Price)
                {
                    buySuccess(item4Price, 3);
                }
                else
                {
                    buyFailed();
                }
                break;
        }

    }



    /// <summary>
    /// i is the 0-based ball index. Gold is taken, then ballLevel is set from ballLife minus 2,
    /// which is 0 or more for any life of 2 or more and so marks the ball owned for display.
    /// </summary>
    void buySuccess(int price, int i)
    {

        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("goumaichenggong");
        }

        GlobalData.instance.gold -= price;
        gold.text = GlobalData.instance.gold.ToString();

        button_use.SetActive(true);
        button_buy.SetActive(false);
        GlobalData.instance.ballLevel[i] = GlobalData.instance.ballLife[i] - 2;

        yiyongyou.SetActive(true);



        GlobalData.instance.SaveData();

    }
    /// <summary>
    /// Same as the gold version but charges nothing. It only refreshes the gold label, sets
    /// ownership and saves.
    /// </summary>
    void buySuccess(int i)
    {

        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("goumaichenggong");
        }

        gold.text = GlobalData.instance.gold.ToString();

        button_use.SetActive(true);
        button_buy.SetActive(false);
        GlobalData.instance.ballLevel[i] = GlobalData.instance.ballLife[i] - 2;

        yiyongyou.SetActive(true);



        GlobalData.instance.SaveData();

    }

    public void buyMoneySuccess()
    {
        buySuccess(2);
    }
    public void buyMoneyFailed()
    {

        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("jinbibuzu");
        }
    }

    /// <summary>
    /// Swaps the Remai gold label for the shortage notice. closeNomoregold restores it after 2 s,
    /// and any earlier timer is stopped first so it cannot cut this one short.
    /// </summary>
    void buyFailed()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("jinbibuzu");
        }
        StopCoroutine("closeNomoregold");
        StartCoroutine("closeNomoregold", remai_buzu);
        remai_jinbi.SetActive(false);
        remai_buzu.SetActive(true);
    }

    /// <summary>
    /// Hides the given notice after 2 s and brings back the gold label of whichever tab is showing.
    /// This is Remai if its drag panel is active, otherwise Shengji.
    /// </summary>
    IEnumerator closeNomoregold(GameObject nomoregold)
    {

        yield return new WaitForSeconds(2f);
        nomoregold.SetActive(false);

        if (Panel_dragRemai.activeSelf)
        {
            remai_jinbi.SetActive(true);
        }
        else {
            shengji_jinbi.SetActive(true);
        }

    }

    /// <summary>
    /// Equips the ball on the current page and saves. currentSprite is picked from sprite by ball
    /// number, as in display, and ballChange then plays the bounce on it.
    /// </summary>
    public void onButtonUse()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("use");
        }
        GlobalData.instance.currentUseBall = currentBallName;
        button_use.SetActive(false);
        button_currentUse.SetActive(true);
        currentSprite = sprite[int.Parse(currentBallName.Split('m')[1]) - 1];
        ballChange();

        GlobalData.instance.SaveData();
    }

    public void onGoldCancel()
    {
        panel_nomoregold.SetActive(false);
    }
    public void gotoChongzhi()
    {
        panel_nomoregold.SetActive(false);
        onChongzhiClick();
    }

    public void onDisplayShengji()
    {
        // All upgrade children are hidden first, and displayitem(0) re-enables only the owned
        // balls, so unowned balls never appear in the grid.
        foreach (Transform child in Grid1.transform)
        {
            child.gameObject.SetActive(false);
        }
        currentItemIndex = 0;

        // Forces NGUI to re-sort and reposition the grid, and springs its scroll panel back to the
        // origin, before centring on the first child.
        Grid1.GetComponent<UICenterOnChild>().springStrength = 7f;
        Grid1.GetComponent<UICenterOnChild>().enabled = true;
        Grid1.GetComponent<UIGrid>().repositionNow = true;
        Grid1.GetComponent<UIGrid>().sorted = true;
        Grid1.GetComponent<UIGrid>().enabled = true;
        Grid1.transform.parent.GetComponent<SpringPanel>().strength = 7f;


        Grid1.transform.parent.GetComponent<SpringPanel>().target = new Vector3(0f, 0f, 0f);
        Grid1.transform.parent.GetComponent<SpringPanel>().enabled = true;


        displayitem(0);


        tempname = currentBallName;

        Grid1.GetComponent<UICenterOnChild>().CenterOn(Grid1.transform.GetChild(0).transform);


    }


    /// <summary>
    /// Draws the upgrade page for index 0 to 3. It shows the glow if the ball is equipped, enables
    /// owned grid children, sets the arrows, the level badge, the lives, the experience bar and the
    /// cost or max-level state.
    /// </summary>
    public void displayitem(int index)
    {


        string temp = "item" + (index + 1);

        if (temp == GlobalData.instance.currentUseBall)
        {
            guang[index].SetActive(true);
        }
        else
        {
            guang[index].SetActive(false);
        }

        currentItemIndex = index;

        int ownedCount = 0;
        int leftmost = 0;
        int rightmost = 0;



        // Besides enabling owned children, this hides every liangxin marker. liangxin must have at
        // least as many entries as ballLevel.
        for (int i = 0; i < GlobalData.instance.ballLevel.Length; i++)
        {
            if (GlobalData.instance.ballLevel[i] >= 0)
            {
                string name = "item" + (i + 5);
                Grid1.transform.FindChild(name).gameObject.SetActive(true);
                ownedCount++;
                if (i < leftmost)
                {
                    leftmost = i;
                }
                if (i > rightmost)
                {
                    rightmost = i;
                }
            }


            liangxin[i].SetActive(false);



        }



        // With more than one owned ball the arrows follow the page's position: the left end gets
        // only a live right arrow, the middle gets both, the right end gets only a left arrow.
        // With one or none owned, both dim versions show.
        if (ownedCount > 1)
        {
            if (index == leftmost)
            {
                shengjiYou.SetActive(true);
                shengjiZuo.SetActive(false);
                shengjiYouan.SetActive(false);
                shengjiZuoan.SetActive(true);
            }
            else if (index > leftmost && index < rightmost)
            {
                shengjiYou.SetActive(true);
                shengjiZuo.SetActive(true);
                shengjiYouan.SetActive(false);
                shengjiZuoan.SetActive(false);
            }
            else if (index == rightmost)
            {
                shengjiYou.SetActive(false);
                shengjiZuo.SetActive(true);
                shengjiYouan.SetActive(true);
                shengjiZuoan.SetActive(false);
            }

        }
        else
        {
            shengjiYou.SetActive(false);
            shengjiZuo.SetActive(false);
            shengjiYouan.SetActive(true);
            shengjiZuoan.SetActive(true);
        }

        switch (index + 1)
        {
            case 1:
                displayLevel(item1Level, index);
                displayEndurance(endurance1_shengji, index + 1);
                break;
            case 2:
                displayLevel(item2Level, index);
                displayEndurance(endurance2_shengji, index + 1);
                break;
            case 3:
                displayLevel(item3Level, index);
                displayEndurance(endurance3_shengji, index + 1);
                break;
            case 4:
                displayLevel(item4Level, index);
                displayEndurance(endurance4_shengji, index + 1);
                break;
        }

        if (GlobalData.instance.ballExperience[index] != 0.5)
        {
            jingyanBar.value = 0;
            jingyanBai.GetComponent<UISprite>().fillAmount = 0;
            jingyanBar.transform.Find("Foreground").GetComponent<UISprite>().fillAmount = 0;
        }
        else
        {
            jingyanBar.value = GlobalData.instance.ballExperience[index];
            jingyanBai.GetComponent<UISprite>().fillAmount = GlobalData.instance.ballExperience[index];
        }

        // The cost shown is the second field of levelUp for the current level. For example, level
        // 1 shows 3500. At level 3 the first two balls (index 0 and 1) are capped, so they show
        // the 5000 cost with the button swapped for noshengji. Level 4 is capped for all.
        button_shengji.SetActive(true);
        noshengji.SetActive(false);
        if (GlobalData.instance.ballLevel[index] == 0)
        {
            shengjiJinbi.text = levelUp[0].Split(',')[1];
        }
        else if (GlobalData.instance.ballLevel[index] == 1)
        {
            shengjiJinbi.text = levelUp[1].Split(',')[1];
        }
        else if (GlobalData.instance.ballLevel[index] == 2)
        {
            shengjiJinbi.text = levelUp[2].Split(',')[1];
        }
        else if (GlobalData.instance.ballLevel[index] == 3)
        {
            if (index < 2)
            {
                shengjiJinbi.text = levelUp[2].Split(',')[1];
                button_shengji.SetActive(false);
                noshengji.SetActive(true);
            }
            else
            {
                shengjiJinbi.text = levelUp[3].Split(',')[1];
            }
        }
        else if (GlobalData.instance.ballLevel[index] == 4)
        {
            shengjiJinbi.text = levelUp[3].Split(',')[1];
            button_shengji.SetActive(false);
            noshengji.SetActive(true);
        }

    }








    /// <summary>
    /// Shows only the badge whose position equals the ball's level. A negative level lights none.
    /// </summary>
    private void displayLevel(GameObject[] temp, int index)
    {
        for (int i = 0; i < temp.Length; i++)
        {
            if (i == GlobalData.instance.ballLevel[index])
            {
                temp[i].SetActive(true);
            }
            else
            {
                temp[i].SetActive(false);
            }
        }
    }



    /// <summary>
    /// Spends the shown cost to add experience to the current ball. A full bar raises its life and
    /// level by one.
    /// </summary>
    public void onButtonLevelUp()
    {
        // The lock is set before the gold check, so a press that fails for lack of gold still
        // locks the button for 1.2 s.
        if (isLevelUping)
        {
            return;
        }
        isLevelUping = true;
        StartCoroutine(LimetLevelUp());


        // The cost is parsed back from shengjiJinbi, so displayitem must have run for the current
        // ball first.
        if (GlobalData.instance.gold >= int.Parse(shengjiJinbi.text))
        {

            jingyanBai.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
            jingyanBai.GetComponent<UISprite>().spriteName = "jingdutiao 2";
            GlobalData.instance.gold = GlobalData.instance.gold - int.Parse(shengjiJinbi.text);
            gold.text = GlobalData.instance.gold.ToString();
            // Example at level 1 with 0 experience: 0 + 0.5 < 1, so experience becomes 0.5. The
            // bar starts at 0.5 - 0.5 = 0 and experienceAdd animates it up by 0.5.
            if (GlobalData.instance.ballExperience[currentItemIndex] + float.Parse(levelUp[GlobalData.instance.ballLevel[currentItemIndex]].Split(',')[0]) < 1)
            {
                GlobalData.instance.ballExperience[currentItemIndex] += float.Parse(levelUp[GlobalData.instance.ballLevel[currentItemIndex]].Split(',')[0]);
                jingyanBar.value = GlobalData.instance.ballExperience[currentItemIndex] - float.Parse(levelUp[GlobalData.instance.ballLevel[currentItemIndex]].Split(',')[0]);

                jingyanBai.GetComponent<UISprite>().fillAmount = jingyanBar.value;


                StartCoroutine(experienceAdd(float.Parse(levelUp[GlobalData.instance.ballLevel[currentItemIndex]].Split(',')[0])));
            }
            else
            {
                if (GlobalData.instance.isSoundOn)
                {
                    AudioManager.instance.Play("shengjichenggong");
                }
                // Full-bar case. The second 0.5 purchase makes 0.5 + 0.5, which is not below 1.
                // The bar is drawn from 0.5 and stored experience is set to 1 so the animation
                // ends full.
                jingyanBar.value = 0.5f;
                jingyanBai.GetComponent<UISprite>().fillAmount = jingyanBar.value;
                GlobalData.instance.ballExperience[currentItemIndex] = 1;
                // The gain is read before the level increments below, so the animation uses the
                // gain of the level just completed.
                StartCoroutine(experienceAdd(float.Parse(levelUp[GlobalData.instance.ballLevel[currentItemIndex]].Split(',')[0])));
                GlobalData.instance.ballLife[currentItemIndex]++;
                GlobalData.instance.ballLevel[currentItemIndex]++;

                // EffectUpgrade clears experience to 0 after 1.2 s and redraws the page at the new
                // level.
                StartCoroutine(EffectUpgrade());
            }


            GlobalData.instance.SaveData();
        }
        else
        {
            if (GlobalData.instance.isSoundOn)
            {
                AudioManager.instance.Play("jinbibuzu");
            }
            StopCoroutine("closeNomoregold");
            StartCoroutine("closeNomoregold", shengji_buzu);
            shengji_jinbi.SetActive(false);
            shengji_buzu.SetActive(true);
        }
    }
    IEnumerator LimetLevelUp()
    {
        yield return new WaitForSeconds(1.2f);
        isLevelUping = false;
    }
    IEnumerator EffectUpgrade()
    {

        shengjiEffect.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        shengjiEffect.SetActive(false);
        jingyanBar.value = 0;
        GlobalData.instance.ballExperience[currentItemIndex] = 0;
        jingyanBai.GetComponent<UISprite>().fillAmount = 0;
        displayitem(currentItemIndex);

    }

    /// <summary>
    /// Grows the bar by add in equal steps every 0.005 s. That is 20 steps above 0.1, otherwise 10,
    /// so 0.5 becomes 20 steps of 0.025. Then it snaps to the stored experience, marks a full bar,
    /// and hands over to BianLiang.
    /// </summary>
    IEnumerator experienceAdd(float add)
    {
        int speed = 10;
        if (add > 0.1f)
        {
            speed = 20;
        }
        float temp = add / speed;

        for (int i = 0; i < speed; i++)
        {
            jingyanBar.value += temp;
            jingyanBai.GetComponent<UISprite>().fillAmount = jingyanBar.value;
            yield return new WaitForSeconds(0.005f);
        }
        jingyanBar.value = GlobalData.instance.ballExperience[currentItemIndex];
        jingyanBai.GetComponent<UISprite>().fillAmount = jingyanBar.value;

        // Exactly 1 only after the full-bar path of onButtonUp, where experience is set to 1. It
        // then switches the bar sprite, shows the marker at the next heart slot and generates a
        // label.
        if (jingyanBar.value == 1)
        {
            
            jingyanBai.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
            jingyanBai.GetComponent<UISprite>().spriteName = "jingdutiao 3";
            liangxin[currentItemIndex].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
            liangxin[currentItemIndex].SetActive(true);


            GameUIManager.instance.Generate.GetComponent<Generate>().GenerateLabel();
        }



        StartCoroutine(BianLiang());
    }


    /// <summary>
    /// On a full bar it lights the new heart slot under the marker. It then fades the bar overlay
    /// and the marker together, 0.03 alpha per step, about 34 steps from 1 down to 0. At the end it
    /// restores the bar sprite and hides the marker.
    /// </summary>
    IEnumerator BianLiang()
    {

        if (jingyanBar.value == 1)
        {
            switch (currentItemIndex + 1)
            {
                case 1:
                    displayHeart(endurance1_shengji);
                    break;
                case 2:
                    displayHeart(endurance2_shengji);
                    break;
                case 3:
                    displayHeart(endurance3_shengji);
                    break;
                case 4:
                    displayHeart(endurance4_shengji);
                    break;
            }

        }

        while (jingyanBai.GetComponent<UISprite>().color.a > 0)
        {
            yield return new WaitForSeconds(0.005f);
            float a = jingyanBai.GetComponent<UISprite>().color.a;
            a = a - 0.03f;
            if (a < 0)
            {
                a = 0;
            }

            jingyanBai.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, a);
            liangxin[currentItemIndex].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, a);
        }
        jingyanBai.GetComponent<UISprite>().spriteName = "jingdutiao 2";
        liangxin[currentItemIndex].SetActive(false);



    }


    /// <summary>
    /// Each gold pack stores its index for buyGoldSuccess and calls the platform purchase on
    /// AndroidManager. If MyDebug.instance.isCanBuy is set, the gold is granted at once as well.
    /// </summary>
    public void buyGold1()
    {
        currentItemID = 0;

        if (MyDebug.instance.isCanBuy)
        {
            buyGoldSuccess();
        }

        GameObject.FindObjectOfType<AndroidManager>().OnItem4();
    }

    public void buyGold2()
    {
        currentItemID = 1;

        if (MyDebug.instance.isCanBuy)
        {
            buyGoldSuccess();
        }

        GameObject.FindObjectOfType<AndroidManager>().OnItem5();
    }

    public void buyGold3()
    {
        currentItemID = 2;

        if (MyDebug.instance.isCanBuy)
        {
            buyGoldSuccess();
        }

        GameObject.FindObjectOfType<AndroidManager>().OnItem6();
    }

    public void buyGold4()
    {
        currentItemID = 3;

        if (MyDebug.instance.isCanBuy)
        {
            buyGoldSuccess();
        }

        GameObject.Find("IosManager").GetComponent<AndroidManager>().OnItem7();
    }


    /// <summary>
    /// Adds the pack's gold to GlobalData first and saves. goldAdd only animates the label up to
    /// the new total.
    /// </summary>
    public void buyGoldSuccess()
    {
        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("jinbizengjia");
        }
        GlobalData.instance.gold += buygoldtext[currentItemID];
        StartCoroutine(goldAdd(buygoldtext[currentItemID]));
        GlobalData.instance.SaveData();
    }

    /// <summary>
    /// Counts the label up from the old total in 15 steps 0.05 s apart. Integer division can leave
    /// a remainder, for example 7000 / 15 = 466 reaches only 6990 above the start, so the last line
    /// shows the exact total.
    /// </summary>
    IEnumerator goldAdd(int add)
    {
        int goldtemp = GlobalData.instance.gold - add;

        int temp = add / 15;
        for (int i = 0; i < 15; i++)
        {
            goldtemp += temp;
            gold.text = goldtemp.ToString();
            yield return new WaitForSeconds(0.05f);
        }

        gold.text = GlobalData.instance.gold.ToString();

    }

    public void buyGoldFailed()
    {
    }

    /// <summary>
    /// iTween scales currentSprite to (1, 1, 1) over 0.35 s. It calls setBall on every update for
    /// the bounce and finish when done.
    /// </summary>
    public void ballChange()
    {
        Hashtable fadeArgs = new Hashtable();
        fadeArgs.Add("scale", new Vector3(1.00f, 1f, 1f));
        fadeArgs.Add("islocal", true);
        fadeArgs.Add("time", 0.35);
        fadeArgs.Add("onupdate", "setBall");
        fadeArgs.Add("onupdatetarget", this.gameObject);
        fadeArgs.Add("onupdateparams", Time.time);
        fadeArgs.Add("oncomplete", "finish");
        fadeArgs.Add("oncompletetarget", this.gameObject);
        iTween.ScaleTo(currentSprite, fadeArgs);
    }

    /// <summary>
    /// Bounces the equipped ball. A UISprite grows 10 px per update until its height reaches 290,
    /// then shrinks 4 px per update. Without a UISprite, the first child's scale grows 0.04 until
    /// above 1.13, then shrinks 0.01.
    /// </summary>
    public void setBall()
    {

        if (currentSprite.transform.GetComponent<UISprite>() != null)
        {
            if (isBig)
            {

                if ((int)(currentSprite.transform.GetComponent<UISprite>().localSize.y) >= 290)
                {
                    isBig = false;
                }
                currentSprite.transform.GetComponent<UISprite>().SetDimensions((int)(currentSprite.transform.GetComponent<UISprite>().localSize.x + 10), (int)currentSprite.transform.GetComponent<UISprite>().localSize.y + 10);
            }
            else
            {
                currentSprite.transform.GetComponent<UISprite>().SetDimensions((int)(currentSprite.transform.GetComponent<UISprite>().localSize.x - 4), (int)currentSprite.transform.GetComponent<UISprite>().localSize.y - 4);
            }

        }
        else
        {
            if (isBig)
            {
                if (currentSprite.transform.GetChild(0).transform.localScale.x > 1.13f)
                {
                    isBig = false;
                }
                currentSprite.transform.GetChild(0).transform.localScale += new Vector3(0.04f, 0.04f, 0);
            }
            else
            {
                currentSprite.transform.GetChild(0).transform.localScale -= new Vector3(0.01f, 0.01f, 0);
            }

        }
    }

    /// <summary>
    /// Marks only the equipped ball's in-use badge and resets the child scale and the phase for the
    /// next bounce.
    /// </summary>
    public void finish()
    {
        for (int i = 0; i < isUseSprite.Length; i++)
        {
            isUseSprite[i].SetActive(false);
        }
        isUseSprite[int.Parse(currentBallName.Split('m')[1]) - 1].SetActive(true);
        currentSprite.transform.GetChild(0).transform.localScale = new Vector3(1.00f, 1f, 1f);
        isBig = true;
    }

    /// <summary>
    /// Opens an external page through Application.OpenURL. It grants 1000 gold once, records
    /// isPinglun and swaps to the repeat-review item, which calls Pinglun and only opens the page.
    /// </summary>
    public void FirstPinglun()
    {
        Application.OpenURL("https://itunes.apple.com/us/app/despicable-raccoon/id922817230?l=zh&ls=1&mt=8");
        Debug.Log("首次评论");

        GlobalData.instance.gold += 1000;
        GlobalData.instance.isPinglun = true;
        GlobalData.instance.SaveData();
        gold.text = GlobalData.instance.gold.ToString();
        pinglunItem[1].SetActive(true);
        pinglunItem[0].SetActive(false);

    }
    public void Pinglun()
    {
        Application.OpenURL("https://itunes.apple.com/us/app/despicable-raccoon/id922817230?l=zh&ls=1&mt=8");
        Debug.Log("非首次评论");
    }


    /// <summary>
    /// Draws prop i (0 heart, 1 freeze, 2 shield, 3 double gold) at level Props[i]. Nothing runs at
    /// level 0, so its labels keep what they already show. Level 5 shows the completion state.
    /// </summary>
    public void displayStrengthLevel(int i)
    {

        if (GlobalData.instance.Props[i] > 0)
        {
            if (GlobalData.instance.Props[i] == 5)
            {
                yiwancheng[i].SetActive(true);
                wanchengyincang[i].SetActive(false);
            }
            if (i == 0)
            {
                Vector3 tempV = new Vector3(0, 0, 0);

                // Lights one pip per level. Right after a purchase the newest pip stays hidden and
                // displayliangdian shows it 0.1 s later.
                for (int j = 0; j < GlobalData.instance.Props[i]; j++)
                {
                    if (isheart == true && j == (GlobalData.instance.Props[i] - 1))
                    {
                        HeartLevel[j].SetActive(false);
                        StartCoroutine(displayliangdian(HeartLevel[j], 0));
                    }
                    else
                    {
                        HeartLevel[j].SetActive(true);
                    }

                    // tempV ends as the position of the last pip, which is the newly bought one,
                    // where Generatejiaqiang spawns its effect.
                    if (isheart == true)
                    {
                        tempV = HeartLevel[j].transform.localPosition;
                    }
                }
                if (isheart == true)
                {
                    GameUIManager.instance.Generate.GetComponent<Generate>().Generatejiaqiang(tempV, HeartLevel[0].transform.parent);
                }



                // Below level 5 the next cost comes from ShopLevelUpGold, and the shown gain is
                // the table step to the next level. At level 2, for example, it is
                // HeartProbability[3] - HeartProbability[2].
                if (GlobalData.instance.Props[i] < 5)
                {
                    goldLabel[i].text = GlobalData.instance.ShopLevelUpGold[i, GlobalData.instance.Props[i]].ToString();
                    propsNextLevel[i].gameObject.SetActive(true);
                    propsNextLevel[i].text = "+" + (GlobalData.instance.HeartProbability[GlobalData.instance.Props[i] + 1] - GlobalData.instance.HeartProbability[GlobalData.instance.Props[i]]) + "%";
                }
                propsTime[i].text = GlobalData.instance.HeartProbability[GlobalData.instance.Props[i]] + "%";

            }
            else if (i == 1)
            {
                Vector3 tempV = new Vector3(0, 0, 0);
                for (int j = 0; j < GlobalData.instance.Props[i]; j++)
                {
                    if (isFreeze == true && j == (GlobalData.instance.Props[i] - 1))
                    {
                        FreezeLevel[j].SetActive(false);
                        StartCoroutine(displayliangdian(FreezeLevel[j], 1));
                    }
                    else
                    {
                        FreezeLevel[j].SetActive(true);
                    }

                    if (isFreeze == true)
                    {
                        tempV = FreezeLevel[j].transform.localPosition;
                    }

                }
                if (isFreeze == true)
                {
                    GameUIManager.instance.Generate.GetComponent<Generate>().Generatejiaqiang(tempV, FreezeLevel[0].transform.parent);
                }
                if (GlobalData.instance.Props[i] < 5)
                {
                    goldLabel[i].text = GlobalData.instance.ShopLevelUpGold[i, GlobalData.instance.Props[i]].ToString();
                    propsNextLevel[i].gameObject.SetActive(true);
                    propsNextLevel[i].text = "+" + (GlobalData.instance.FreezeTime[GlobalData.instance.Props[i] + 1] - GlobalData.instance.FreezeTime[GlobalData.instance.Props[i]]) + "s";
                }
                propsTime[i].text = GlobalData.instance.FreezeTime[GlobalData.instance.Props[i]].ToString();



            }
            else if (i == 2)
            {
                Vector3 tempV = new Vector3(0, 0, 0);
                for (int j = 0; j < GlobalData.instance.Props[i]; j++)
                {
                    if (isShield == true && j == (GlobalData.instance.Props[i] - 1))
                    {
                        ShieldLevel[j].SetActive(false);
                        StartCoroutine(displayliangdian(ShieldLevel[j], 2));
                    }
                    else
                    {
                        ShieldLevel[j].SetActive(true);
                    }

                    if (isShield == true)
                    {
                        tempV = ShieldLevel[j].transform.localPosition;
                    }
                }
                if (isShield == true)
                {
                    GameUIManager.instance.Generate.GetComponent<Generate>().Generatejiaqiang(tempV, ShieldLevel[0].transform.parent);
                }
                if (GlobalData.instance.Props[i] < 5)
                {
                    goldLabel[i].text = GlobalData.instance.ShopLevelUpGold[i, GlobalData.instance.Props[i]].ToString();
                    propsNextLevel[i].gameObject.SetActive(true);
                    propsNextLevel[i].text = "+" + (GlobalData.instance.ShieldTime[GlobalData.instance.Props[i] + 1] - GlobalData.instance.ShieldTime[GlobalData.instance.Props[i]]) + "s";
                }
                propsTime[i].text = GlobalData.instance.ShieldTime[GlobalData.instance.Props[i]].ToString();



            }
            else if (i == 3)
            {
                Vector3 tempV = new Vector3(0, 0, 0);
                for (int j = 0; j < GlobalData.instance.Props[i]; j++)
                {
                    if (isDoublegold == true && j == (GlobalData.instance.Props[i] - 1))
                    {
                        DoubleGoldLevel[j].SetActive(false);
                        StartCoroutine(displayliangdian(DoubleGoldLevel[j], 3));
                    }
                    else
                    {
                        DoubleGoldLevel[j].SetActive(true);
                    }

                    if (isDoublegold == true)
                    {
                        tempV = DoubleGoldLevel[j].transform.localPosition;
                    }

                }
                if (isDoublegold == true)
                {

                    GameUIManager.instance.Generate.GetComponent<Generate>().Generatejiaqiang(tempV, DoubleGoldLevel[0].transform.parent);
                }
                if (GlobalData.instance.Props[i] < 5)
                {
                    goldLabel[i].text = GlobalData.instance.ShopLevelUpGold[i, GlobalData.instance.Props[i]].ToString();
                    propsNextLevel[i].gameObject.SetActive(true);
                    propsNextLevel[i].text = "+" + (GlobalData.instance.IncreaseGold[GlobalData.instance.Props[i] + 1] - GlobalData.instance.IncreaseGold[GlobalData.instance.Props[i]]);
                }
                propsTime[i].text = GlobalData.instance.IncreaseGold[GlobalData.instance.Props[i]].ToString();
            }



        }

    }


    /// <summary>
    /// Buys one heart level at the cost in goldLabel[0]. While isheart is set the click is ignored.
    /// Short of gold, it opens panel_nomoregold, whose buttons close it or jump to the top-up tab.
    /// </summary>
    public void onHeartClick()
    {
        if (!isheart)
        {
            if (GlobalData.instance.gold >= int.Parse(goldLabel[0].text))
            {
                GlobalData.instance.gold -= int.Parse(goldLabel[0].text);
                gold.text = GlobalData.instance.gold.ToString();
                GlobalData.instance.Props[0] += 1;
                isheart = true;
                displayStrengthLevel(0);
                GlobalData.instance.SaveData();
            }
            else
            {
                panel_nomoregold.SetActive(true);
            }
        }
    }

    public void onFreezeClick()
    {
        if (!isFreeze)
        {
            if (GlobalData.instance.gold >= int.Parse(goldLabel[1].text))
            {
                GlobalData.instance.gold -= int.Parse(goldLabel[1].text);
                gold.text = GlobalData.instance.gold.ToString();
                GlobalData.instance.Props[1] += 1;
                isFreeze = true;
                displayStrengthLevel(1);
                GlobalData.instance.SaveData();
            }
            else
            {
                panel_nomoregold.SetActive(true);
            }
        }
    }
    public void onShieldClick()
    {
        if (!isShield)
        {
            if (GlobalData.instance.gold >= int.Parse(goldLabel[2].text))
            {
                GlobalData.instance.gold -= int.Parse(goldLabel[2].text);
                gold.text = GlobalData.instance.gold.ToString();
                GlobalData.instance.Props[2] += 1;
                isShield = true;
                displayStrengthLevel(2);
                GlobalData.instance.SaveData();
            }
            else
            {
                panel_nomoregold.SetActive(true);
            }
        }
    }


    public void onDoublegoldClick()
    {
        if (!isDoublegold)
        {
            if (GlobalData.instance.gold >= int.Parse(goldLabel[3].text))
            {
                GlobalData.instance.gold -= int.Parse(goldLabel[3].text);
                gold.text = GlobalData.instance.gold.ToString();
                GlobalData.instance.Props[3] += 1;
                isDoublegold = true;
                displayStrengthLevel(3);
                GlobalData.instance.SaveData();
            }
            else
            {
                panel_nomoregold.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only when the first gift pack is not yet bought. It calls the platform purchase, and grants
    /// it at once if MyDebug.instance.isCanBuy is set.
    /// </summary>
    public void buyLiBao6()
    {
        if (GlobalData.instance.isDalibao1buy == false)
        {
            GameObject.FindObjectOfType<AndroidManager>().OnItem1();
            if (MyDebug.instance.isCanBuy)
            {
                buyLibao6Success();
            }
        }


    }


    /// <summary>
    /// Second gift pack: grants buygoldtext[2], which is 12000 gold. Every prop at level 0 or 1
    /// goes to 3, while level 2 and higher are unchanged. The hint hides once both packs are owned.
    /// </summary>
    public void buyLibao18Success()
    {

        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("jinbizengjia");
        }

        GlobalData.instance.gold += buygoldtext[2];
        StartCoroutine(goldAdd(buygoldtext[2]));

        for (int i = 0; i < GlobalData.instance.Props.Length; i++)
        {
            if (GlobalData.instance.Props[i] < 2)
            {
                GlobalData.instance.Props[i] = 3;
            }
        }

        GlobalData.instance.isDalibao2buy = true;

        if (GlobalData.instance.isDalibao1buy)
        {
            libaotishi.SetActive(false);
        }

        if (GlobalData.instance.isChinese)
        {
            liboa2button.GetComponent<UISprite>().spriteName = "angoumai2";
            liboa2button.transform.parent.GetComponent<UIButton>().enabled = false;
            liboa2button.transform.parent.GetComponent<UIButtonScale>().enabled = false;

        }
        else
        {
            liboa2button.GetComponent<UISprite>().spriteName = "anbuy3";
        }
        GlobalData.instance.SaveData();
    }

    public void buyLibao6Failed()
    {
    }

    public void buyLiBao18()
    {

        if (GlobalData.instance.isDalibao2buy == false)
        {
            GameObject.FindObjectOfType<AndroidManager>().OnItem2();
            if (MyDebug.instance.isCanBuy)
            {
                buyLibao18Success();
            }
        }
    }

    /// <summary>
    /// First gift pack: grants buygoldtext[0], which is 3000 gold. If item4's life is below 3, it
    /// sets life to 4 and level to 4 - 2 = 2, which also makes item4 owned.
    /// </summary>
    public void buyLibao6Success()
    {

        if (GlobalData.instance.isSoundOn)
        {
            AudioManager.instance.Play("jinbizengjia");
        }

        GlobalData.instance.gold += buygoldtext[0];
        StartCoroutine(goldAdd(buygoldtext[0]));

        if (GlobalData.instance.ballLife[3] < 3)
        {
            GlobalData.instance.ballLife[3] = 4;
            GlobalData.instance.ballLevel[3] = GlobalData.instance.ballLife[3] - 2;
        }

        GlobalData.instance.isDalibao1buy = true;

        if (GlobalData.instance.isDalibao2buy)
        {
            libaotishi.SetActive(false);
        }


        if (GlobalData.instance.isChinese)
        {
            libao1button.GetComponent<UISprite>().spriteName = "angoumai2";
            libao1button.transform.parent.GetComponent<UIButton>().enabled = false;
            libao1button.transform.parent.GetComponent<UIButtonScale>().enabled = false;

        }
        else
        {
            libao1button.GetComponent<UISprite>().spriteName = "anbuy3";
        }
        GlobalData.instance.SaveData();
    }

    public void buyLibao18Failed()
    {
    }

    #region 渐变亮点

    /// <summary>
    /// Shows the pip hidden by displayStrengthLevel after 0.1 s. It then clears the matching
    /// just-bought flag, re-enabling that prop's purchase button.
    /// </summary>
    IEnumerator displayliangdian(GameObject needDisplay, int i)
    {
        yield return new WaitForSeconds(0.1f);
        needDisplay.SetActive(true);

        switch (i)
        {
            case 0:
                isheart = false;
                break;
            case 1:
                isFreeze = false;
                break;
            case 2:
                isShield = false;
                break;
            case 3:
                isDoublegold = false;
                break;
        }
    }

    #endregion

}
