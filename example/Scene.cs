// The host's part: builds the game's scene in code, the way the Unity editor held it, out of blank
// placeholders (there is no art), then wakes it (Awake, Start). Objects that carry a manager are
// named after it; objects a script references are named after the script's field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build is the only public entry. The helpers below only add to objects that Build passes down,
/// and Fill depends on lengths to size array fields.
/// </summary>
public static class Scene
{
    /// <summary>
    /// 72 is four chapters of 18 buttons in BuildMap; it also sizes starOnShow and LevelPrefab.
    /// </summary>
    public const int Levels = 72;

    // Array lengths of the fields that Fill makes.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        ["FinishStar"] = 3, ["loseStar"] = 3, ["LockMode"] = 3, ["modePoint"] = 4, ["gameBackGround"] = 4,
        ["LanguageTex"] = 32, ["buy"] = 2, ["isUseSprite"] = 4, ["grey"] = 4, ["item"] = 4, ["guang"] = 4,
        ["endurance1"] = 6, ["endurance2"] = 6, ["endurance3"] = 6, ["endurance4"] = 6,
        ["endurance1_shengji"] = 6, ["endurance2_shengji"] = 6, ["endurance3_shengji"] = 6, ["endurance4_shengji"] = 6,
        ["item1Level"] = 5, ["item2Level"] = 5, ["item3Level"] = 5, ["item4Level"] = 5,
        ["pinglun"] = 2, ["pinglunItem"] = 2, ["yingwenMiaoshu"] = 4, ["zhongwenMiaoshu"] = 4,
        ["yiwancheng"] = 4, ["wanchengyincang"] = 4, ["goldLabel"] = 4, ["propsTime"] = 4, ["propsNextLevel"] = 4,
    };

    /// <summary>
    /// ConvertAll keeps this order, so a name's position here is its index in
    /// audioManager.audioClip.
    /// </summary>
    static readonly string[] clips =
    {
        "MenuMusic", "GameMusic", "shopBackground", "MenuPlay", "BallUp", "Bomb", "EnterEnd", "EnterGold", "GameOver",
        "GetBall", "OnPause", "Push", "Wind", "XFunc", "boom", "btnClick", "chufa", "goumaichenggong", "hit1", "hit2",
        "htmrocket", "huojian", "jinbibuzu", "jinbizengjia", "life", "panelBack", "robot", "shengjichenggong",
        "shield", "start321", "taohao", "use", "xingxingtanchu1", "xingxingtanchu2", "zoulu",
    };

    // A fresh scene; debug is what a developer ticks on MyDebug in the inspector.
    public static void Build(bool debug)
    {
        // Resetting the host first is what makes each Build start from an empty scene.
        Host.Reset();
        MyDebug myDebug = Make("MyDebug", null).AddComponent<MyDebug>();
        myDebug.isDebugMode = debug;
        myDebug.isLog = debug;
        GlobalData global = Make("GlobalData", null).AddComponent<GlobalData>();

        // NGUI's root: one world unit is half the screen height, 320 pixels.
        Transform root = Make("UI Root", null).transform;
        // So a child placed at local (0, 320) sits one world unit above the root.
        root.localScale = new Vector3(1 / 320f, 1 / 320f, 1 / 320f);
        GameObject camera = Make("Main Camera", root);
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        camera.AddComponent<MainManager>();
        follow.background = Make("background", camera.transform);
        follow.background.AddComponent<UISprite>();

        GameObject audio = Make("AudioManager", null);
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // All eight sources live on the one AudioManager object.
        audioManager.audioSource = new AudioSource[8];
        for (int i = 0; i < audioManager.audioSource.Length; i++)
            audioManager.audioSource[i] = audio.AddComponent<AudioSource>();
        audioManager.audioClip = Array.ConvertAll(clips, name => new AudioClip(name, 1));

        Make("IosManager", null).AddComponent<AndroidManager>();
        GameUIManager ui = Make("GameUIManager", null).AddComponent<GameUIManager>();
        ShopUIManager shop = Make("ShopUIManager", null).AddComponent<ShopUIManager>();
        TeachManager teach = Make("TeachManager", root).AddComponent<TeachManager>();
        Generate generate = Make("Generate", null).AddComponent<Generate>();
        // The inactive Prefabs parent keeps every template under it inactive in hierarchy, out of
        // reach of GameObject.Find.
        Transform prefabs = Make("Prefabs", null, active: false).transform;

        // These references are set before the Build steps, which only add more fields.
        global.TeachPanel = teach.gameObject;
        ui.myCamera = camera;
        ui.Generate = generate.gameObject;
        ui.previewHeight = 1.5f;
        BuildMenu(ui, root);
        BuildMap(ui, root);
        // BuildGame needs generate and prefabs, because it sets the templates that Fill below
        // would otherwise make blank.
        BuildGame(ui, root, generate, prefabs);
        BuildPanels(ui, root);
        BuildShop(ui, shop, root);
        BuildTeach(teach);
        // Fill only touches fields that are still null, so everything BuildGame set explicitly is
        // kept; it runs last to make blanks for whatever remains.
        Fill(generate, prefabs);
        // Loading comes last, so every reference is in place before Awake and Start run.
        Host.Load();
    }

    static void BuildMenu(GameUIManager ui, Transform root)
    {
        ui.Menu = Make("Menu", root);
        Transform menu = ui.Menu.transform;
        // Fill makes blanks only for the listed fields, under menu.
        Fill(ui, menu, "musicSprite", "garage", "sand", "rock", "laboratory", "mapTitle", "buySprite");
        ui.menuAni = Make("menuAni", menu);
        ui.menuAni.AddComponent<Animator>();
        ui.playbutton = Make("playbutton", menu);
        ui.playbutton.AddComponent<AnimatedColor>();
        ui.languageButton = Make("languageButton", menu);
        ui.languageButton.AddComponent<UISprite>();
        ui.LanguageGroup = Make("LanguageGroup", menu, active: false);
        ui.LanguageGroup.AddComponent<UIWidget>();
        ui.quitPanel = Make("quitPanel", menu, active: false);
        Fill(ui, ui.quitPanel.transform, "sureQuit", "cancelQuit", "quitMsg");
        // LanguageTex and buy are arrays, so this makes LanguageTex1 to LanguageTex32 and buy1 and
        // buy2 under a root object also named LanguageTex.
        Fill(ui, Make("LanguageTex", root).transform, "LanguageTex", "buy");
    }

    // The chapter map: four chapters of 18 level buttons, each with its star group.
    static void BuildMap(GameUIManager ui, Transform root)
    {
        // chiLun, side and yulan hang from the root, not from the map.
        ui.normalMap = Make("normalMap", root);
        Transform map = ui.normalMap.transform;
        ui.chiLun = Make("chiLun", root);
        ui.side = Make("side", root);
        ui.yulan = Make("yulan", root);
        Fill(ui, map, "chooseModePanel", "modeTitle");
        ui.ModeMap = Make("ModeMap", map);
        Fill(ui, ui.ModeMap.transform, "LockMode", "modePoint", "starAllLabel");
        ui.levelDrag = Make("levelDrag", map);
        ui.levelDrag.AddComponent<SpringPanel>();
        ui.Grid = Make("Grid", ui.levelDrag.transform);
        ui.Grid.AddComponent<UICenterOnChild>();
        for (int i = 1; i <= 4; i++)
            Make("page" + i, ui.Grid.transform, 0, 640 * (i - 1));
        GameObject[] modes = new GameObject[4];
        ui.starOnShow = new GameObject[Levels];
        for (int m = 0; m < 4; m++)
        {
            modes[m] = Make("mode" + (m + 1), map);
            for (int i = 0; i < 18; i++)
            {
                // Level numbers run on across chapters; chapter 2 (m = 1), slot 7 (i = 7) is level
                // 26.
                int level = m * 18 + i + 1;
                // Six buttons per row, 160 apart from x -400, with rows 200 apart from y 200. For
                // i = 7, that gives x = -400 + 1 * 160 = -240 and y = 200 - 1 * 200 = 0. Each
                // button is named by its level number.
                GameObject button = Make(level.ToString(), modes[m].transform, -400 + i % 6 * 160, 200 - i / 6 * 200);
                button.AddComponent<LevelButtonClick>();
                // starOnShow is indexed by level minus one, and all three stars start inactive.
                ui.starOnShow[level - 1] = Make("stars", button.transform);
                for (int s = 1; s <= 3; s++)
                    Make("star" + s, ui.starOnShow[level - 1].transform, active: false);
            }
        }
        ui.mode1 = modes[0];
        ui.mode2 = modes[1];
        ui.mode3 = modes[2];
        ui.mode4 = modes[3];
    }

    static void BuildGame(GameUIManager ui, Transform root, Generate generate, Transform prefabs)
    {
        ui.Game = Make("Game", root);
        Transform game = ui.Game.transform;
        ui.GameBackground = Make("GameBackground", root);
        Fill(ui, ui.GameBackground.transform, "gameBackGround");
        Transform levels = Make("Levels", game).transform;
        // Most of these are plain fields; star1 and star2 get whatever component their field types
        // ask for.
        Fill(ui, game, "Floor", "Skill", "Yanwu", "star1", "star2", "UILevel", "gameGoldLabel", "skillSprite",
            "LifeXu6", "Tishi", "TishiBack", "icePropsLabel", "shieldPropsLabel", "lifePropsLabel", "nullIce",
            "nullShield", "nullLife");
        GameObject goldIcon = Make("goldIcon", game);
        goldIcon.AddComponent<UISprite>().spriteName = "jinbi1";
        goldIcon.AddComponent<GoldRotation>();
        // The countdown label starts inactive.
        ui.UICountDownTime = Make("UICountDownTime", game, active: false).AddComponent<UILabel>();
        ui.UICountDownTime.gameObject.AddComponent<Animator>();
        ui.pauseButton = Make("pauseButton", game);
        ui.pauseButton.AddComponent<BoxCollider>();
        ui.pauseSprite = Make("pauseSprite", ui.pauseButton.transform);
        ui.pauseSprite.AddComponent<UISprite>();
        ui.skillButton = Make("skillButton", game);
        ui.skillWai = Make("skillWai", ui.skillButton.transform);
        ui.skillWai.AddComponent<MyRotation>();
        ui.skillNei = Make("skillNei", ui.skillButton.transform);
        ui.skillNei.AddComponent<MyRotation>();
        ui.TailCameraTans = Make("TrailCamera", root).transform;
        ui.skillTrail = Make("skillTrail", ui.TailCameraTans);
        Make("trail", ui.skillTrail.transform).AddComponent<TrailRenderer>();
        ui.GameStar = new GameObject[6];
        for (int i = 0; i < ui.GameStar.Length; i++)
            Make("blink", (ui.GameStar[i] = Make("GameStar" + (i + 1), game)).transform);
        ui.clock = Make("clock", game);
        ui.remainTime = Make("remainTime", ui.clock.transform).AddComponent<UILabel>();
        // The two warning signs sit mirrored at x 420 and -420, both inactive.
        ui.gantanhao = Warning("gantanhao", game, 420);
        ui.gantanhao1 = Warning("gantanhao1", game, -420);
        ui.bingDong = Make("bingDong", game, active: false);
        ui.bingDong.AddComponent<Animator>();
        ui.dengTrans = Make("dengTrans", game).transform;
        for (int i = 1; i <= 3; i++)
        {
            // Each of the three lamps gets its own cy1 and cy2 children.
            Xiaodeng lamp = Make("deng" + i, ui.dengTrans).AddComponent<Xiaodeng>();
            lamp.cy1 = Make("cy1", lamp.transform);
            lamp.cy2 = Make("cy2", lamp.transform);
        }
        // The power-ups, with their drifting flakes.
        Transform props = Make("props", game).transform;
        ui.lifePropsSprite = Make("lifePropsSprite", props).AddComponent<UISprite>();
        ui.icePropsSprite = Make("icePropsSprite", props).AddComponent<UISprite>();
        ui.shieldPropsSprite = Make("shieldPropsSprite", props).AddComponent<UISprite>();
        // Nested Make calls run innermost first, so xuehua ends up under Life, which is under
        // lifePropsSprite.
        Make("xuehua", Make("Life", ui.lifePropsSprite.transform).transform).AddComponent<Xuehua>().Speed = 10;
        Make("xuehua", Make("Slow", ui.icePropsSprite.transform).transform).AddComponent<Xuehua>().Speed = 10;
        // Shield's flake sits one level deeper, under glow, and gets rotate instead of Speed.
        Make("xuehua", Make("glow", Make("Shield", ui.shieldPropsSprite.transform).transform).transform).AddComponent<Xuehua>().rotate = 2;

        ui.previewHX = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each preview group starts with its four balls inactive.
            ui.previewHX[i] = Make("previewHX" + (i + 1), levels);
            ui.previewHX[i].AddComponent<Animation>();
            PreViewHX preview = ui.previewHX[i].AddComponent<PreViewHX>();
            preview.ball = new GameObject[4];
            for (int b = 0; b < 4; b++)
                preview.ball[b] = Make("preview" + (b + 1), ui.previewHX[i].transform, active: false);
        }

        // Levels are created inactive, and LevelPrefab[n - 1] holds level n.
        generate.LevelPrefab = new GameObject[Levels];
        for (int n = 1; n <= Levels; n++)
            generate.LevelPrefab[n - 1] = Level(n, levels, ui);
        GameObject[] balls = new GameObject[4];
        for (int i = 0; i < 4; i++)
            balls[i] = Ball(i + 1, levels, prefabs);
        generate.item1 = balls[0];
        generate.item2 = balls[1];
        generate.item3 = balls[2];
        generate.item4 = balls[3];

        // Both rockets are templates under the inactive Prefabs.
        generate.rocketPerfab = Rocket("rocket", prefabs);
        generate.rocketPerfab1 = Rocket("rocket1", prefabs);
        generate.dunXiaoguoPerfab = Make("dunXiaoguo", prefabs);
        generate.dunXiaoguoPerfab.AddComponent<Animator>();
        generate.dunXiaoguoPerfab.AddComponent<UISprite>();
        generate.qiuBaiguang = Make("baiguang", prefabs);
        generate.LpText = Make("LpText", prefabs);
        generate.LpText.AddComponent<SpriteRenderer>();
        generate.LpText.AddComponent<LevelUp>();
        generate.LpTextying = Make("LpTextying", prefabs);
        generate.LpTextying.AddComponent<SpriteRenderer>();
        generate.LpTextying.AddComponent<LevelUp>();
        generate.xuehuaMovePerfab = Make("xuehuaMove", prefabs);
        Make("snow", generate.xuehuaMovePerfab.transform).AddComponent<SnowMove>();
    }

    static GameObject Warning(string name, Transform parent, float x)
    {
        // Warnings always start inactive at y 0.
        GameObject warning = Make(name, parent, x, 0, false);
        warning.AddComponent<UISprite>();
        warning.AddComponent<Gantanhao>();
        return warning;
    }

    // A rocket: its grandchild carries the script and flies the whole rocket.
    static GameObject Rocket(string name, Transform prefabs)
    {
        GameObject rocket = Make(name, prefabs);
        // The nesting is rocket, then body, then huojian, with the script on huojian.
        GameObject huojian = Make("huojian", Make("body", rocket.transform).transform);
        huojian.AddComponent<Rocket>();
        huojian.AddComponent<BoxCollider2D>().isTrigger = true;
        huojian.AddComponent<UISprite>();
        huojian.AddComponent<Animator>().enabled = false;
        return rocket;
    }

    // Every level has the same layout: three points, a finish, a coin and one of each obstacle.
    static GameObject Level(int n, Transform levels, GameUIManager ui)
    {
        // Each level starts inactive under Levels and is named "Level n".
        GameObject level = Make("Level " + n, levels, active: false);
        LevelManager manager = level.AddComponent<LevelManager>();
        manager.ballPosition = new Vector2(0, 150);
        // Point names double as their tags; push is the only point whose collider is not a
        // trigger.
        manager.raccoon = new[] { Point("pingpong", level, 0, 50), Point("push", level, -250, 0), Point("change", level, 250, 0) };
        // Level 6 uses a Gouwuche finish; level 5 puts its finish at y -600 instead of -100.
        manager.finish = Finish(n == 6 ? "Gouwuche" : "Finish", level, n == 5 ? -600 : -100);
        if (n == 6)
        {
            Finish cart = manager.finish.GetComponent<Finish>();
            // Only level 6's finish is a timed one, with its limits and the left and right bounds
            // of its movement.
            cart.isTimeLevel = true;
            cart.time = 60;
            cart.threeStar = 40;
            cart.twoStar = 20;
            cart.moveSpeed = 0.5f;
            cart.left = -300;
            cart.right = 300;
        }
        GameObject coins = Make("coins", level.transform, 0, -40);
        coins.AddComponent<GoldMove>();
        GameObject gold = Make("gold", coins.transform);
        gold.AddComponent<UISprite>().spriteName = "jinbi1";
        // The coin's collider is a trigger; manager.coin holds the coins group, not the gold
        // child.
        gold.AddComponent<CircleCollider2D>().isTrigger = true;
        manager.coin = new[] { coins };
        // Each obstacle takes its tag from the second argument; only Thorns and wind_right are
        // triggers.
        Obstacle("Board", "ground", level, 0, -200, false);
        Obstacle("Thorns", "Untagged", level, 0, -260, true);
        Obstacle("wind_right", "wind", level, -350, -150, true);
        Obstacle("Up", "Top", level, 0, 290, false);
        Obstacle("qiang", "qiang", level, 420, 0, false);
        Obstacle("juzi", "boss", level, -420, 200, false);
        // Levels other than 4 get an empty array rather than null.
        manager.Robot = n == 4 ? new[] { Robot(level) } : new GameObject[0];
        // ui.boss is only set while building level 54, so it stays null until that level has been
        // made.
        if (n == 54)
        {
            ui.boss = Make("boss", level.transform, 0, 250);
            ui.boss.tag = "boss";
            ui.boss.AddComponent<BoxCollider2D>();
            ui.boss.AddComponent<Animator>().enabled = false;
            ui.boss.AddComponent<BossManager>();
        }
        return level;
    }

    static GameObject Point(string tag, GameObject level, float x, float y)
    {
        GameObject point = Make(tag, level.transform, x, y);
        // The object's name and its tag are the same string.
        point.tag = tag;
        point.AddComponent<Animator>();
        point.AddComponent<Rigidbody2D>().gravityScale = 0;
        point.AddComponent<CircleCollider2D>().isTrigger = tag != "push";
        point.AddComponent<isSelfLight>();
        // The Light child starts inactive.
        Make("Light", point.transform, active: false);
        if (tag == "pingpong")
            Make("hx1", Make("hx", point.transform).transform).AddComponent<HX1Rotation>();
        return point;
    }

    static GameObject Finish(string name, GameObject level, float y)
    {
        GameObject finish = Make(name, level.transform, 0, y);
        finish.AddComponent<Animator>();
        finish.AddComponent<BoxCollider2D>().isTrigger = true;
        Finish script = finish.AddComponent<Finish>();
        script.xuanwo = Make("xuanwo", finish.transform);
        script.lizi = Make("lizi3", finish.transform);
        script.xiangzi = Make("xiangzi", finish.transform);
        script.xiangzi.AddComponent<Animator>();
        // The lid gets four children named 1 to 4.
        Transform lid = Make("gaizi", script.xiangzi.transform).transform;
        for (int i = 1; i <= 4; i++)
            Make(i.ToString(), lid);
        Make("bashou1", script.xiangzi.transform);
        Make("bashou2", script.xiangzi.transform);
        script.forward = Make("forward", finish.transform);
        script.forward.AddComponent<SpriteRenderer>();
        script._sprite = new Sprite("forward_open");
        script.Count = Make("Count", finish.transform).AddComponent<UILabel>();
        return finish;
    }

    static void Obstacle(string name, string tag, GameObject level, float x, float y, bool trigger)
    {
        GameObject obstacle = Make(name, level.transform, x, y);
        obstacle.tag = tag;
        obstacle.AddComponent<BoxCollider2D>().isTrigger = trigger;
    }

    // Level 4's robot rides a sliding board: jqr wakes it, yuan is the ring that hits, jg the
    // mechanism with its eight orbiting pieces.
    static GameObject Robot(GameObject level)
    {
        GameObject board = Make("robotBoard", level.transform, 0, -150);
        board.AddComponent<BoardTranslate>();
        RebotLevelManager reset = board.AddComponent<RebotLevelManager>();
        // The reset position matches the board's starting position of (0, -150).
        reset.rebotPosition = new Vector2(0, -150);
        GameObject body = Make("body", board.transform);
        body.AddComponent<Animator>().enabled = false;
        reset.rebot = body.transform;
        GameObject jqr = Make("jqr", body.transform);
        // yan starts inactive under jqr, and jg starts inactive under body.
        GameObject yan = Make("yan", jqr.transform, active: false);
        yan.AddComponent<Animator>();
        GameObject jg = Make("jg", body.transform, active: false);
        jg.AddComponent<Animator>();
        GameObject yuan = Make("yuan", jg.transform);
        GameObject zuizu = Make("zuizu", jg.transform);
        zuizu.AddComponent<MyRotation>();
        for (int i = 1; i <= 8; i++)
            Make("y" + i, zuizu.transform);
        // Each of the four parts gets its own RobotManager, all pointing at the same jqr and jg.
        foreach (GameObject part in new[] { jqr, yan, jg, yuan })
        {
            RobotManager robot = part.AddComponent<RobotManager>();
            robot.jqr = jqr;
            robot.jg = jg;
            // Every part except yan gets a trigger CircleCollider2D.
            if (part != yan)
                part.AddComponent<CircleCollider2D>().isTrigger = true;
        }
        return board;
    }

    // A ball: arrow, body, the "hetun" part every ball has, and the claw.
    static GameObject Ball(int n, Transform levels, Transform prefabs)
    {
        // Balls are tagged Ball and start inactive.
        GameObject ball = Make("item" + n, levels, active: false);
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<SpringJoint2D>();
        controller control = ball.AddComponent<controller>();
        Make("line", Make("arrow", ball.transform, active: false).transform);
        control.ballSprite = Make("ballSprite", ball.transform);
        control.ballSprite.AddComponent<UISprite>();
        // Only item1 has the mian trail and the two inactive pieces.
        if (n == 1)
        {
            Make("mian", control.ballSprite.transform).AddComponent<TrailRenderer>();
            Make("0_bansui", control.ballSprite.transform, active: false);
            Make("0_quansui", control.ballSprite.transform, active: false);
        }
        GameObject hetun = Make("hetun", ball.transform);
        Make("Sprite", hetun.transform).AddComponent<UISprite>().spriteName = "ht01";
        Make("paticle", hetun.transform);
        Make("Sprite", Make("GameObject", ball.transform).transform).AddComponent<UISprite>().spriteName = "zhuazi1";
        // These effect objects are made under the inactive Prefabs, not under the ball; SJQ gets
        // its components afterwards.
        Fill(control, prefabs, "qiuPengZhuang", "baozha", "AnChun", "SJQ");
        control.SJQ.AddComponent<UISprite>();
        control.SJQ.AddComponent<SJQAnimation>();
        return ball;
    }

    static void BuildPanels(GameUIManager ui, Transform root)
    {
        ui.anchor = Make("anchor", root);
        // The success panel starts at y 1500, while the lose panel starts at the origin.
        ui.successPanel = Make("successPanel", root, 0, 1500);
        Transform win = ui.successPanel.transform;
        // FinishStar is an array, so this makes FinishStar1 to FinishStar3.
        Fill(ui, win, "finishLevel", "FinishStar", "BaiGuang", "Teach", "SucssStarTrans");
        GameObject goldGroup = Make("goldGroup", win);
        ui.finishgold = Make("finishgold", goldGroup.transform).AddComponent<UILabel>();
        ui.guangTans = Make("guangTans", win).transform;
        // SuccessGuang is handed the gold group that sits beside it.
        ui.guangTans.gameObject.AddComponent<SuccessGuang>().ShowGold = goldGroup;

        ui.losePanel = Make("losePanel", root);
        Transform lose = ui.losePanel.transform;
        Fill(ui, lose, "loseLevelLabel", "starGame", "loseStar", "loseClick");
        GameObject two = Make("2", lose);
        Make("bg", two.transform);
        Make("title", two.transform);
        ui.TeachNext = Make("TeachNext", lose, active: false);

        ui.PausePanel = Make("PausePanel", root, active: false);
        Fill(ui, ui.PausePanel.transform, "MusicPauseSlider", "EffectPauseSlider", "yinyue", "guanyinyue", "shengyin", "guanshengyin");
        ui.buyPropsPanel = Make("buyPropsPanel", root, active: false);
        Fill(ui, ui.buyPropsPanel.transform, "propsSprite", "propsCountLabel", "propsMsgLabel", "propsCoinLabel", "noCoinLabel");
        ui.panel_complete = Make("panel_complete", root, active: false);
        Fill(ui, ui.panel_complete.transform, "label_complete", "completeLabel");
        ui.UpDownHX = Make("UpDownHX", root);
        Make("hx", ui.UpDownHX.transform).AddComponent<UISprite>();
    }

    static void BuildShop(GameUIManager ui, ShopUIManager shop, Transform root)
    {
        ui.Shop = Make("Shop", root);
        ui.Shop.AddComponent<Animator>();
        ui.Shop.AddComponent<shopAnimation>();
        Transform s = ui.Shop.transform;
        Fill(ui, s, "ttqMiaoshu", "htMiaoshu");
        // The order of these strings is their index in iosGoodsId.
        shop.iosGoodsId = new[] { "libao6", "libao18", "item3", "gold3000", "gold7000", "gold12000", "gold23000" };

        shop.Panel_Remai = Make("Panel_Remai", s);
        Fill(shop, shop.Panel_Remai.transform, "button_buy", "button_use", "button_currentUse", "price", "yiyongyou", "grey",
            "displayJinbi", "displayMeijin", "isUseSprite",
            "button_shangyiye", "button_xiayiye", "noshangyiye", "onxiayiye", "remai_jinbi", "remai_buzu", "hot");
        // Fill always makes active objects, so anything meant to start hidden is switched off
        // afterwards.
        shop.remai_buzu.SetActive(false);
        shop.Panel_dragRemai = Make("Panel_dragRemai", s);
        shop.Panel_dragRemai.AddComponent<SpringPanel>();
        shop.Grid = Make("Grid", shop.Panel_dragRemai.transform);
        shop.Grid.AddComponent<UIGrid>();
        shop.Grid.AddComponent<UICenterOnChild>();
        shop.sprite = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The ball pages sit 200 apart in x.
            shop.sprite[i] = Make("item" + (i + 1), shop.Grid.transform, i * 200, 0);
            Make("ball", shop.sprite[i].transform).AddComponent<MyDraggable>();
            // A ball's page holds its life pips; the game lights them when it shows that ball.
            Fill(shop, shop.sprite[i].transform, "endurance" + (i + 1));
        }
        // All 24 pips start hidden.
        foreach (GameObject[] pips in new[] { shop.endurance1, shop.endurance2, shop.endurance3, shop.endurance4 })
            foreach (GameObject pip in pips)
                pip.SetActive(false);

        shop.Panel_Shengji = Make("Panel_Shengji", s);
        Transform up = shop.Panel_Shengji.transform;
        GameObject scroll = Make("scroll", up);
        scroll.AddComponent<SpringPanel>();
        shop.Grid1 = Make("Grid1", scroll.transform);
        shop.Grid1.AddComponent<UIGrid>();
        shop.Grid1.AddComponent<UICenterOnChild>();
        shop.guang = new GameObject[4];
        for (int i = 1; i <= 4; i++)
        {
            // A ball's page (item5 for item1) holds its glow, level marks and life pips.
            Transform page = Make("item" + (i + 4), shop.Grid1.transform).transform;
            shop.guang[i - 1] = Make("guang" + i, page);
            // Each page gets five level marks, itemNLevel1 to itemNLevel5, and six upgrade pips.
            Fill(shop, page, "item" + i + "Level", "endurance" + i + "_shengji");
        }
        shop.jingyanBar = Make("jingyanBar", up).AddComponent<UIProgressBar>();
        Make("Foreground", shop.jingyanBar.transform).AddComponent<UISprite>();
        // jingyanBai is created here as a plain object and gets its UISprite in the loop at the
        // end.
        Fill(shop, up, "jingyanBai", "shengjiJinbi", "button_shengji", "noshengji", "shengjiEffect", "shengjiZuo", "shengjiYou",
            "shengjiZuoan", "shengjiYouan", "shengji_jinbi", "shengji_buzu", "shang");
        shop.liangxin = new GameObject[4];
        for (int i = 0; i < 4; i++)
            (shop.liangxin[i] = Make("liangxin" + (i + 1), up)).AddComponent<UISprite>();

        shop.Panel_Chongzhi = Make("Panel_Chongzhi", s);
        Transform pay = shop.Panel_Chongzhi.transform;
        Fill(shop, pay, "pinglun", "pinglunItem");
        // GiftButton returns the inner button, so libao1button refers to the libao1button child,
        // while UIButton sits on its parent.
        shop.libao1button = GiftButton("libao1", pay);
        shop.liboa2button = GiftButton("libao2", pay);

        shop.Panel_Jiaqiang = Make("Panel_Jiaqiang", s);
        Transform strengthen = shop.Panel_Jiaqiang.transform;
        Fill(shop, strengthen, "yingwenMiaoshu", "zhongwenMiaoshu", "yiwancheng", "wanchengyincang", "goldLabel", "propsTime",
            "propsNextLevel");
        // Index i covers power-up i in all seven arrays of four.
        for (int i = 0; i < 4; i++)
        {
            // The price and next step hide with their group once the power-up is complete.
            shop.yiwancheng[i].SetActive(false);
            // Passing false keeps the local position of (0, 0), so both labels sit on their new
            // parent and hide with it.
            shop.goldLabel[i].transform.SetParent(shop.wanchengyincang[i].transform, false);
            shop.propsNextLevel[i].transform.SetParent(shop.wanchengyincang[i].transform, false);
        }
        // Each row is five inactive marks from Points.
        shop.HeartLevel = Points("HeartLevel", strengthen);
        shop.FreezeLevel = Points("FreezeLevel", strengthen);
        shop.ShieldLevel = Points("ShieldLevel", strengthen);
        shop.DoubleGoldLevel = Points("DoubleGoldLevel", strengthen);
        shop.panel_nomoregold = Make("panel_nomoregold", s, active: false);
        // Without names, Fill gives every still-unset public object field of shop a blank under
        // Shop. It must come after the named calls, or those fields would land here instead. Any
        // unset array field must have an entry in lengths.
        Fill(shop, s);
        // The tab fields were created as plain objects, either above or in the final Fill, and
        // only get their sprites here.
        foreach (GameObject tab in new[] { shop.jingyanBai, shop.shengjiDi, shop.jiaqiangDi, shop.chongzhiDi })
            tab.AddComponent<UISprite>();
    }

    static GameObject GiftButton(string name, Transform parent)
    {
        // The holder carries the button behaviour, while the returned child carries the sprite.
        GameObject holder = Make(name, parent);
        holder.AddComponent<UIButton>();
        holder.AddComponent<UIButtonScale>();
        GameObject button = Make(name + "button", holder.transform);
        button.AddComponent<UISprite>();
        return button;
    }

    // Five level marks in a row, under one parent.
    static GameObject[] Points(string name, Transform parent)
    {
        Transform row = Make(name, parent).transform;
        GameObject[] marks = new GameObject[5];
        for (int i = 0; i < 5; i++)
            marks[i] = Make(name + (i + 1), row, i * 40, 0, false);
        return marks;
    }

    // The tutorial overlay: the hint group (box, arrow and text), the markers and the hand.
    static void BuildTeach(TeachManager teach)
    {
        Transform t = teach.transform;
        // The hint group starts inactive, with the box, arrow and label inside.
        GameObject group = Make("Group", t, active: false);
        GameObject kuang = Make("Kuang", group.transform);
        Make("Sprite", kuang.transform);
        Make("jiantou", kuang.transform);
        teach.TeachLabel = Make("TeachLabel", kuang.transform).AddComponent<UILabel>();
        teach.TeachLevel2 = Make("TeachLevel2", t, active: false);
        teach.TeachBear = Make("TeachBear", t, active: false);
        // The three markers start inactive under TeachBear.
        foreach (string marker in new[] { "lvhx_11", "lanhx_11", "honghx_11" })
            Make(marker, teach.TeachBear.transform, active: false);
        teach.Teach2Shou = Make("Teach2Shou", t, active: false);
        teach.Teach2Shou.AddComponent<Animation>();
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Activation is set last, once the object is placed.
        go.SetActive(active);
        return go;
    }

    // Gives each unset object field of a script (only those named, if any) a blank object named
    // after the field, under parent, with the component the field's type asks for.
    static void Fill(MonoBehaviour script, Transform parent, params string[] only)
    {
        // Only public instance fields are considered.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // && binds tighter than ||, so a field is skipped when a list is given and it is not
            // on it, when it already holds a value, or when it has HideInInspector. Fields already
            // set are kept, so Fill can safely follow manual wiring.
            if (only.Length > 0 && Array.IndexOf(only, f.Name) < 0 || f.GetValue(script) != null || f.IsDefined(typeof(HideInInspector)))
                continue;
            Type type = f.FieldType;
            // Only arrays of GameObject or Component types are filled; other arrays are left
            // alone.
            if (type.IsArray && IsPart(type.GetElementType()))
            {
                // The length comes only from lengths; an array field missing there throws
                // KeyNotFoundException. Elements are numbered from 1, so FinishStar becomes
                // FinishStar1 to FinishStar3.
                Array array = Array.CreateInstance(type.GetElementType(), lengths[f.Name]);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Blank(f.Name + (i + 1), parent, type.GetElementType()), i);
                f.SetValue(script, array);
            }
            else if (IsPart(type))
                f.SetValue(script, Blank(f.Name, parent, type));
        }
    }

    /// <summary>
    /// True for GameObject and any Component type, including Transform and scripts.
    /// </summary>
    static bool IsPart(Type type) => type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);

    static object Blank(string name, Transform parent, Type type)
    {
        // Blank always makes an active object at the parent's origin.
        GameObject go = Make(name, parent);
        if (type == typeof(GameObject))
            return go;
        // Every GameObject already has its Transform, so it is returned rather than added.
        if (type == typeof(Transform))
            return go.transform;
        // The field type is only known at run time, so AddComponent<T> is called through
        // reflection with that type.
        return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }
}
