/*
 * What the game's scene and prefabs would hold in Unity: the scene objects with their components
 * and serialized fields, and the prefabs (panels, levels, the player, fish) registered with
 * Resources. Buttons are wired as persistent listeners, as a prefab's inspector holds them. Art and
 * sound are blank placeholders made here.
 */
using System;
using System.Collections.Generic;
using LeoLuz.PlugAndPlayJoystick;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VELMENEX.SDK.redsystem;

public static class Scene
{
    /// <summary>
    /// One shared 4x4 sprite. Img, FishPrefab and the player skins all put it on their renderers,
    /// so Build must create it before any of them runs.
    /// </summary>
    static Sprite blank;
    /// <summary>
    /// Every object passed to Prefab goes here, including the pathless ones (the tip, the flying
    /// coin, the skin models). Build hands each to Player.MakePrefab only after the whole scene is
    /// built.
    /// </summary>
    static readonly List<GameObject> prefabs = new List<GameObject>();

    // One prefab a kind of fish the data uses, each spawned through its species class.
    static readonly Dictionary<FishType, Type> species = new Dictionary<FishType, Type>
    {
        { FishType.shrimp, typeof(Shrimp) }, { FishType.carp, typeof(Carp) }, { FishType.duck, typeof(Duck) },
        { FishType.starFish, typeof(StarFish) }, { FishType.bird, typeof(Bird) }, { FishType.prawn, typeof(Prawn) },
        { FishType.carb, typeof(Carb) }, { FishType.frogman, typeof(Frogman) }, { FishType.seaweed_large, typeof(Seaweed_Large) },
        { FishType.seaweed_small, typeof(Seaweed_Small) }, { FishType.tynny, typeof(Tynny) }, { FishType.kayak, typeof(Kayak) },
        { FishType.Orcas, typeof(Orcas) }, { FishType.smallorcas, typeof(Shark) },
    };

    /// <summary>
    /// The order matters. The blank sprite comes first. The fish and level prefabs are registered
    /// before BuildScripts. The data asset is loaded before BuildScripts, which takes the fish-kind
    /// and level counts from it. The prefab list is handed over last, once nothing more will be
    /// added to it.
    /// </summary>
    public static void Build()
    {
        Player.Building = true;
        // The rect covers the whole 4x4 texture and the pivot is its centre.
        blank = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        Resources.Register("Sprites/Blank", blank);
        foreach (var pair in species)
        {
            // The path uses the enum member's name, for example "Fish/shrimp". The smallorcas
            // entry is therefore found under "Fish/smallorcas" even though its component is Shark.
            Prefab("Fish/" + pair.Key, FishPrefab(pair.Key, pair.Value));
        }
        // The length of the size array sets the stage count in LevelPrefab. Level1 gets two stages
        // (camera sizes 20 and 26) and Level2 gets three.
        Prefab("Level/Level1", LevelPrefab("Level1", new float[] { 20, 26 }));
        Prefab("Level/Level2", LevelPrefab("Level2", new float[] { 20, 26, 32 }));
        // The data read here supplies two counts: the Fishlist length and the number of level
        // buttons.
        DataAsset data = Resources.Load<DataAsset>("Asset/DataAsset");

        BuildScripts(data);
        var cam = Obj("Main Camera", null);
        // The "MainCamera" tag is what Unity's Camera.main looks up.
        cam.tag = "MainCamera";
        // At z = -10 the camera sits in front of the objects at z = 0 that it renders.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 3;
        cam.AddComponent<CameraFollow>();

        foreach (var go in prefabs)
        {
            Player.MakePrefab(null, go);
        }
    }

    /// <summary>
    /// A null path keeps the object out of the path registry but still on the prefab list. The
    /// object is returned so a call can be chained, as BuildSkinView does with its skin models.
    /// </summary>
    static GameObject Prefab(string path, GameObject go)
    {
        prefabs.Add(go);
        if (path != null)
        {
            Resources.Register(path, go);
        }
        return go;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the local values. A new child therefore starts
    /// at its parent's local origin.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// The RectTransform is given at construction, so the object has it in place of a plain
    /// Transform. Every cast to RectTransform in this file relies on that.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, typeof(RectTransform));
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The Text sits on a new child object of its own, not on the parent.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(string name, Transform parent)
    {
        var image = Ui(name, parent).AddComponent<Image>();
        image.sprite = blank;
        return image;
    }

    /// <summary>
    /// A persistent listener is stored on the event the way an inspector-made one is. Each call
    /// passed here is a method of a component built in this file. Buttons made without a call get
    /// no listener here.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction call = null)
    {
        var button = Img(name, parent).gameObject.AddComponent<Button>();
        if (call != null)
        {
            UnityEventTools.AddPersistentListener(button.onClick, call);
        }
        return button;
    }

    /// <summary>
    /// Names get the index as a suffix: Many("Star", t, 3) makes Star0, Star1 and Star2. All of
    /// them share the one active state.
    /// </summary>
    static GameObject[] Many(string name, Transform parent, int count, bool active = true)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = Img(name + i, parent).gameObject;
            list[i].SetActive(active);
        }
        return list;
    }

    /// <summary>
    /// The panel is named after its enum member and sized 720x1280 like the canvas. It has no
    /// parent and is reachable only as the prefab "UI/&lt;type&gt;", for example "UI/StartView".
    /// Its CanvasGroup is handed to CG.
    /// </summary>
    static T Panel<T>(PanelType type) where T : BasePanel
    {
        var go = Ui(type.ToString(), null);
        ((RectTransform)go.transform).sizeDelta = new Vector2(720, 1280);
        var panel = go.AddComponent<T>();
        panel.CG = go.AddComponent<CanvasGroup>();
        Prefab("UI/" + type, go);
        return panel;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Mono at 44,100 samples a second: 60 seconds gives 2,646,000 samples and 0.5 seconds
        // gives 22,050. The false argument means the clip is not streamed.
        var clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        Resources.Register("Sounds/" + name, clip);
        return clip;
    }

    static void BuildScripts(DataAsset data)
    {
        // The canvas and its Panel share the 720x1280 size that Panel gives every view.
        var canvas = Ui("Canvas", null);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(720, 1280);
        var panel = Ui("Panel", canvas.transform);
        ((RectTransform)panel.transform).sizeDelta = new Vector2(720, 1280);
        var tip = Ui("Tip", null);
        Label("Text", tip.transform);
        // The tip is a pathless prefab. HintMgr reaches it only through tipManeger.
        Prefab(null, tip);
        panel.AddComponent<HintMgr>().tipManeger = tip;
        var levelParent = Obj("LevelParent", null);

        // One "Scripts" object carries every manager, so they all share a single GameObject.
        var scripts = Obj("Scripts", null);
        scripts.AddComponent<gamecontroller>();
        scripts.AddComponent<GameManager>();
        var levelManager = scripts.AddComponent<LevelManager>();
        scripts.AddComponent<TaskManager>();
        // The TargetCheck sits on the same object and is handed to LevelManager directly.
        levelManager.targetCheck = scripts.AddComponent<TargetCheck>();
        levelManager.levelParent = levelParent.transform;

        var sound = scripts.AddComponent<SoundManger>();
        // Two sources on one object: the looping one is for background music and the other for
        // one-shot sounds.
        sound.bgAudioSource = scripts.AddComponent<AudioSource>();
        sound.bgAudioSource.loop = true;
        sound.soundAudioSource = scripts.AddComponent<AudioSource>();
        // Slot 0 holds "loop" and slots 1 to 5 hold "bg1" to "bg5".
        sound.bgs = new AudioClip[6];
        sound.bgs[0] = Clip("loop", 60);
        for (int i = 1; i < 6; i++)
        {
            sound.bgs[i] = Clip("bg" + i, 60);
        }
        string[] names = { "fishborn", "move", "eatfood", "eatfish", "pause", "flycoin", "playerstart", "playerstop", "fail", "win", "splash11", "splashout1" };
        // The clips keep the order of names, so an index picks a sound. Index 5 is "flycoin",
        // which EffectMgr gets below.
        sound.clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sound.clips[i] = Clip(names[i], 0.5f);
        }
        scripts.AddComponent<SoundControl>();

        var game = scripts.AddComponent<gamedata>();
        // kinds ends as the largest FishID plus one. Fishlist therefore gets one zero for every id
        // up to the largest, gaps included: FishIDs 0, 2 and 5 give six entries. An empty fish
        // list gives none.
        int kinds = 0;
        foreach (var fish in data.fishDataList)
        {
            kinds = Math.Max(kinds, fish.FishID + 1);
        }
        for (int i = 0; i < kinds; i++)
        {
            game.Fishlist.Add(0);
        }

        var effect = scripts.AddComponent<EffectMgr>();
        // The flying coin is a pathless prefab. Copies of it go under Coins on the canvas.
        var coin = Img("CoinFly", null).gameObject;
        Prefab(null, coin);
        effect.coinPre = coin.transform;
        effect.coinParent = Ui("Coins", canvas.transform).transform;
        effect.coinAudio = sound.clips[5];
        scripts.AddComponent<FPS>();

        var joystick = scripts.AddComponent<JoystickControl>();
        // The stick sits 400 units below the canvas centre and starts inactive.
        joystick.stickJoy = Ui("StickJoy", canvas.transform, 0, -400);
        joystick.analogicKnob = Ui("Knob", joystick.stickJoy.transform).AddComponent<AnalogicKnob>();
        joystick.stickJoy.SetActive(false);

        // The panels are built after the managers. The number of level buttons comes from the
        // data's level list.
        BuildStartView();
        BuildLevelView(data.levelDataList.Count);
        BuildGameView();
        BuildEndView();
        BuildSettingView();
        BuildSkinView();
        BuildTaskView();
        BuildGoldView();
    }

    static void BuildStartView()
    {
        var view = Panel<StartView>(PanelType.StartView);
        var t = view.transform;
        view.StartBtn = Btn("StartBtn", t);
        view.SkinShopBtn = Btn("SkinShopBtn", t);
        view.SettingBtn = Btn("SettingBtn", t);
        view.GlodAddBtn = Btn("GlodAddBtn", t);
        view.GoldText = Label("GoldText", t);
        var coinShow = Ui("CoinShow", t, 0, 560);
        Img("Coin", coinShow.transform);
        Btn("Add", coinShow.transform);
        Label("ValueText", coinShow.transform);
        coinShow.AddComponent<CoinShow>();
        var promo = Ui("ChannelPromo1", t, 300, 300);
        var item = promo.AddComponent<ChannelPromoItem>();
        // ChannelPromoItem.Show writes label.text, so the label must be assigned before any entry
        // is shown.
        item.label = Label("Label", promo.transform);
        promo.AddComponent<ChannelPromo1>().promoItem = item;
    }

    static void BuildLevelView(int levels)
    {
        var view = Panel<LevelView>(PanelType.LevelView);
        var t = view.transform;
        view.Level = new Button[levels];
        for (int i = 0; i < levels; i++)
        {
            view.Level[i] = Btn("Level" + (i + 1), t);
            // The int argument is stored with the listener, so each button keeps its own index.
            // Note the names are 1-based and the indices 0-based: button "Level1" calls
            // StartBtnClick(0).
            UnityEventTools.AddIntPersistentListener(view.Level[i].onClick, view.StartBtnClick, i);
        }
        view.BackBtn = Btn("BackBtn", t);

        var goal = Ui("GoalPanel", t).AddComponent<GoalPanel>();
        goal.levelText = Label("LevelText", goal.transform);
        goal.bestTimeText = Label("BestTimeText", goal.transform);
        // Three goal times, each with its star, filled by index.
        goal.goalTimeTexts = new Text[3];
        goal.stars = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            goal.goalTimeTexts[i] = Label("GoalTime" + i, goal.transform);
            goal.stars[i] = Img("Star" + i, goal.transform).transform;
        }
        Btn("StartBtn", goal.transform, goal.StartBtnClick);
        // The goal panel and the skin panel below both start hidden under the level view.
        goal.gameObject.SetActive(false);
        view.goalPanel = goal;

        var skin = Ui("SkinChange", t).AddComponent<SkinChange>();
        skin.panelRoot = Ui("PanelRoot", skin.transform);
        skin.skinChangePanel = skin.gameObject;
        // Six skin images, Skin0 to Skin5, all active under PanelRoot.
        skin.skins = Many("Skin", skin.panelRoot.transform, 6);
        skin.ADNum = Label("ADNum", skin.panelRoot.transform);
        skin.JumpBtn = Btn("JumpBtn", skin.panelRoot.transform, skin.JumpBtnClick).gameObject;
        Btn("UseSkinBtn", skin.panelRoot.transform, skin.UseSkin);
        skin.gameObject.SetActive(false);
        view.skin = skin;
    }

    static void BuildGameView()
    {
        var view = Panel<GameView>(PanelType.GameView);
        var t = view.transform;
        view.progress = Img("Progress", t);
        view.curLengthText = Label("LengthText", t);
        view.timeText = Label("TimeText", t);
        Btn("PauseBtn", t, view.PauseBtnClick);

        var pause = Ui("PauseView", t).AddComponent<PauseView>();
        pause.panelRoot = Ui("PanelRoot", pause.transform);
        Btn("ContinueBtn", pause.panelRoot.transform, pause.ContinueBtnClick);
        Btn("HomeBtn", pause.panelRoot.transform, pause.HomeBtnClick);
        view.pause = pause;

        // The joystick sits at (-200, -450) and SpeedUp mirrors it at (200, -450).
        var stick = Ui("JoyStick", t, -200, -450);
        var joy = stick.AddComponent<JoyStick>();
        joy.content = (RectTransform)Img("Stick", stick.transform).transform;
        view.joyStick = stick;

        var speed = Ui("SpeedUp", t, 200, -450).AddComponent<SpeedUp>();
        // Both buttons fire on click through onClick: PointDown calls SpeedPointDown and PointUp
        // calls SpeedPointUp.
        Btn("PointDown", speed.transform, speed.SpeedPointDown);
        Btn("PointUp", speed.transform, speed.SpeedPointUp);

        var task = Ui("GameTask", t, 0, 560).AddComponent<GameTask>();
        // The three arrays are filled together, so index i of images, texts and getSprites belongs
        // to the same task slot.
        task.images = new Image[3];
        task.texts = new Text[3];
        task.getSprites = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            task.images[i] = Img("Icon" + i, task.transform);
            task.texts[i] = Label("Count" + i, task.transform);
            task.getSprites[i] = Img("Got" + i, task.transform).gameObject;
        }

        view.targetArrow = (RectTransform)Ui("TargetArrow", t).transform;
        view.arrowSprite = Img("Arrow", view.targetArrow);
        view.targetFrame = (RectTransform)Ui("TargetFrame", t).transform;
        // The frame's Image is added directly and gets no sprite, unlike the arrow, which Img
        // gives the blank sprite.
        view.frameSprite = view.targetFrame.gameObject.AddComponent<Image>();
    }

    static void BuildEndView()
    {
        var view = Panel<EndView>(PanelType.EndView);
        var t = view.transform;
        view.curTimeText = Label("TimeText", t);
        view.eatNumText = Label("EatNumText", t);
        view.rewardNumText = Label("RewardText", t);
        // Three stars, Star0 to Star2, all active at first.
        view.stars = Many("Star", t, 3);
        view.ADController = Btn("WatchAdBtn", t, view.WatchAdBtnClick).gameObject;
        Btn("BackBtn", t, view.BackBtnClick);
    }

    static void BuildSettingView()
    {
        var view = Panel<SettingView>(PanelType.SettingView);
        var t = view.transform;
        // In each pair, index 0 is the On marker and index 1 the Off marker. Note that
        // MusicTexChangeBtn is the object named SoundBtn.
        view.soundDot = new[] { Img("SoundOn", t).gameObject, Img("SoundOff", t).gameObject };
        view.musicDot = new[] { Img("MusicOn", t).gameObject, Img("MusicOff", t).gameObject };
        view.MusicChangeBtn = Btn("MusicBtn", t);
        view.MusicTexChangeBtn = Btn("SoundBtn", t);
        view.GetRewwardBtn = Btn("ExchangeBtn", t);
        view.ClosePanelBtn = Btn("CloseBtn", t);
        Btn("AddCoinBtn", t, view.AddCoinBtnClick);
        view.Input = Ui("CodeInput", t).AddComponent<InputField>();
    }

    static void BuildSkinView()
    {
        var view = Panel<SkinView>(PanelType.SkinView);
        var t = view.transform;
        const int pages = 7;
        // Both arrays are indexed by page: page 3 costs 800 coins or 4 ads. The first and last
        // pages cost nothing.
        view.skinPrices = new[] { 0, 300, 500, 800, 1000, 1500, 0 };
        view.SkinUseADNum = new[] { 0, 3, 3, 4, 4, 5, 0 };
        var strip = Ui("PageView", t);
        var pageView = strip.AddComponent<PageView>();
        // Turning off vertical leaves only horizontal dragging for the page strip.
        pageView.vertical = false;
        pageView.content = (RectTransform)Ui("Content", strip.transform).transform;
        view.locks = new GameObject[pages];
        view.skins = new GameObject[pages];
        for (int i = 0; i < pages; i++)
        {
            // Page i sits at x = i * 720. That matches PageView's default pageWidth, so pageTo(3)
            // moves the content to x = -2160, which is page 3's position. PageView clamps the
            // index to 0..6, one per page.
            var page = Ui("Page" + i, pageView.content, i * 720, 0);
            // The first and last pages have no lock, so their locks entries are null.
            view.locks[i] = i == 0 || i == pages - 1 ? null : Img("Lock", page.transform).gameObject;
            // The skin models are pathless prefabs with no parent; they are not children of the
            // pages.
            view.skins[i] = Prefab(null, Img("SkinModel" + i, null).gameObject);
        }
        view.pageView = pageView;
        view.skinParent = Ui("SkinParent", t).transform;
        // Order matters here: 0 Buy, 1 Choose, 2 Using (which has no listener), 3 QiDai, 4 AD. The
        // price and ad-count labels below are attached by index 0 and index 4.
        view.buttons = new GameObject[]
        {
            Btn("BuyBtn", t, view.BuyBtnClick).gameObject,
            Btn("ChooseBtn", t, view.ChooseBtnClick).gameObject,
            Btn("UsingBtn", t).gameObject,
            Btn("QiDaiBtn", t, view.QiDaiBtnClick).gameObject,
            Btn("ADBtn", t, view.ADButtonClick).gameObject,
        };
        view.buySkinPriceText = Label("PriceText", view.buttons[0].transform);
        view.AdNumPrice = Label("AdNumText", view.buttons[4].transform);
        view.leftArrowBtn = Btn("LeftBtn", t, view.LeftBtnClick).gameObject;
        view.rightArrowBtn = Btn("RightBtn", t, view.RightBtnClick).gameObject;
        view.Gold = Label("GoldText", t);
        view.AddGlod = Btn("AddGoldBtn", t);
        Btn("BackBtn", t, view.BackBtnClick);
    }

    static void BuildTaskView()
    {
        var view = Panel<TaskView>(PanelType.TaskView);
        var t = view.transform;
        view.taskPanels = new TaskPanel[3];
        view.taskCenters = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // (i - 1) * 220 spaces the three centres at x = -220, 0 and 220.
            view.taskCenters[i] = Ui("TaskCenter" + i, t, (i - 1) * 220, 0).transform;
            var panel = Ui("TaskPanel", view.taskCenters[i]).AddComponent<TaskPanel>();
            panel.taskInfoText = Label("Info", panel.transform);
            panel.taskRewardText = Label("Reward", panel.transform);
            panel.targetImage = Img("Target", panel.transform);
            view.taskPanels[i] = panel;
        }
        Btn("StartBtn", t, view.StartGame);
    }

    static void BuildGoldView()
    {
        var view = Panel<GoldView>(PanelType.GoldView);
        view.CloseBtn = Btn("CloseBtn", view.transform);
        view.ADButton = Btn("ADButton", view.transform);
    }

    static GameObject FishPrefab(FishType type, Type kind)
    {
        var go = Obj(type.ToString(), null);
        go.tag = "Fish";
        // AddComponent returns a Component. The cast means every type in the species map must
        // derive from Fish; otherwise it throws InvalidCastException.
        var fish = (Fish)go.AddComponent(kind);
        fish.fishType = type;
        go.AddComponent<SpriteRenderer>().sprite = blank;
        // With gravityScale 0 the fish do not fall. Only Carb is switched back to 1 below.
        go.AddComponent<BoxCollider2D>().size = new Vector2(10, 10);
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        // Duck and Kayak get their body and a ConstantForce2D handed to them. Carb gets only the
        // body, and falls under normal gravity.
        if (fish is Duck duck)
        {
            duck.rigidbody = body;
            duck.constantForce = go.AddComponent<ConstantForce2D>();
        }
        else if (fish is Kayak kayak)
        {
            kayak.rigidbody = body;
            kayak.constantForce = go.AddComponent<ConstantForce2D>();
        }
        else if (fish is Carb carb)
        {
            carb.rigidbody = body;
            body.gravityScale = 1;
        }
        return go;
    }

    static GameObject Wall(string name, Transform parent, float x, float y, float w, float h, string tag, bool trigger = false)
    {
        var wall = Obj(name, parent);
        wall.tag = tag;
        wall.transform.localPosition = new Vector3(x, y, 0);
        var box = wall.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        // When trigger is false, the default, the wall is solid. The water passes true.
        box.isTrigger = trigger;
        return wall;
    }

    static GameObject LevelPrefab(string name, float[] cameraSizes)
    {
        var root = Obj(name, null);
        var level = root.AddComponent<Level>();
        level.player = PlayerPrefab(root.transform);
        level.fishParent = Obj("Fish", root.transform).transform;
        // The water trigger is centred at y = -20 and is 200x60, so it spans y from -50 to 10.
        Wall("Water", root.transform, 0, -20, 200, 60, "Water", true);
        int stages = cameraSizes.Length;
        level.stageBorders = new GameObject[stages];
        level.LevelCamera = new Camera[stages];
        for (int i = 0; i < stages; i++)
        {
            // Each stage widens and deepens: the half-width is 24 + 12i and the floor sits at -16
            // - 8i. That gives ±24 with floor -16, then ±36 with -24, then ±48 with -32. The top
            // stays at 20 for every stage.
            float w = 24 + 12 * i, down = -16 - 8 * i;
            var border = Obj("Stage" + i + "Border", root.transform);
            Wall("Left", border.transform, -w, 0, 2, 100, "Border");
            Wall("Right", border.transform, w, 0, 2, 100, "Border");
            // The floor and ceiling are 2w long, spanning the gap between the side walls.
            Wall("Bottom", border.transform, 0, down, 2 * w, 2, "Border");
            Wall("Top", border.transform, 0, 20, 2 * w, 2, "Border");
            level.stageBorders[i] = border;
            var cam = Obj("Stage" + i + "Camera", root.transform).AddComponent<Camera>();
            cam.transform.localPosition = new Vector3(0, 0, -10);
            cam.orthographic = true;
            cam.orthographicSize = cameraSizes[i];
            // Each stage camera is orthographic and sized from cameraSizes, and starts disabled.
            cam.enabled = false;
            level.LevelCamera[i] = cam;
        }
        return root;
    }

    static Fish PlayerPrefab(Transform parent)
    {
        var go = Obj("Player", parent);
        go.tag = "Player";
        var player = go.AddComponent<FishMoveController>();
        // The return type Fish compiles only because FishMoveController derives from Fish.
        player.fishType = FishType.player;
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        go.AddComponent<BoxCollider2D>().size = new Vector2(16, 8);
        var skins = go.AddComponent<PlayerSkinMgr>();
        skins.skins = new Skin[6];
        // There is one child per E_SkinType value from 0 to 5, each named after its enum member.
        for (int i = 0; i < 6; i++)
        {
            var skin = Obj(((E_SkinType)i).ToString(), go.transform).AddComponent<Skin>();
            skin.skinType = (E_SkinType)i;
            skin.gameObject.AddComponent<SpriteRenderer>().sprite = blank;
            skin.mouth = Obj("Mouth", skin.transform).transform;
            // The mouth's Animator sits on the Mouth child and the tail's on its own child. The
            // Eye child gets no components.
            skin.mouthAni = skin.mouth.gameObject.AddComponent<Animator>();
            skin.tailAni = Obj("Tail", skin.transform).AddComponent<Animator>();
            skin.eyeTrans = Obj("Eye", skin.transform).transform;
            skins.skins[i] = skin;
        }
        // The first skin starts as the current one.
        skins.curSkin = skins.skins[0];
        return player;
    }
}
