// The host's part of the scenes: Unity's scene files are not written, so each builder creates the
// objects the scripts look up and wires their public fields, and nothing decorative. Where a
// script reads a child's name or childCount, the builder makes those children; every other child
// a script asks for is made by the stand-in's GetChild on first use.
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const int kickerLayer = 8;
    public const int ballLayer = 9;

    public static void Register()
    {
        SceneManager.Register(StaticVar.mode[0], BuildMenu);
        SceneManager.Register(StaticVar.mode[1], () => BuildMatch(true));
        SceneManager.Register(StaticVar.mode[2], () => BuildMatch(false));
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>The persistent object, made by the menu; a second copy destroys itself.</summary>
    static void BuildPersistent()
    {
        GameObject keep = Make("DontDestroyOnload");
        keep.AddComponent<DontDestroyOnload>();
        keep.AddComponent<SaveGame>();
        keep.AddComponent<Mode>();
        SoundController sound = keep.AddComponent<SoundController>();
        sound.sounds = new[] { Make<AudioSource>("MenuLoop", keep.transform), Make<AudioSource>("MatchLoop", keep.transform) };
        sound.music = keep.AddComponent<AudioSource>();
        sound.musics = new AudioClip[17];
        for (int i = 0; i < sound.musics.Length; i++) sound.musics[i] = new AudioClip { name = "Music_" + i };
        keep.AddComponent<RealTime>();
    }

    /// <summary>Panels and texts that both scenes' UIController uses.</summary>
    static UIController BuildUI()
    {
        UIController ui = Make<UIController>("UIController");
        ui.loadingPanel = Make("LoadingPanel", null, false);
        Make<Image>("Bar", ui.loadingPanel.transform);
        ui.settingPanel = Make("SettingPanel", null, false);
        foreach (string toggle in new[] { "Sound", "Music", "Vibration" })
        {
            Transform t = Make(toggle, ui.settingPanel.transform).transform;
            Make("On", t);
            Make("Off", t, false);
        }
        ui.noticationPanel = Make("NoticationPanel").transform;
        foreach (string panel in new[] { "Reward", "GoldPaid", "FormationUnlocked", "TenRewards" })
            Make(panel, ui.noticationPanel, false);
        ui.noticationTextPanel = Make("NoticationTextPanel", null, false);
        ui.noticationText = Make<Text>("NoticationText", ui.noticationTextPanel.transform);
        ui.coin = Make<Text>("Coin");
        Transform tutorial = Make<Turtorial>("Turtorial").transform;
        for (int i = 0; i < 17; i++) Make("Hint_" + i, tutorial, false);
        return ui;
    }

    /// <summary>
    /// A formation button for each group (five, six, seven kickers) and variant: a dot for each
    /// kicker, then the lock and the mark as its last two children.
    /// </summary>
    static void BuildFormationButtons(Transform buttons)
    {
        for (int p = 0; p < 3; p++)
        {
            Transform group = Make("Group_" + (p + 5), buttons).transform;
            for (int j = 0; j < 3; j++)
            {
                Transform button = Make("Formation_" + (p * 10 + j), group).transform;
                for (int k = 0; k < p + 5; k++) Make("Dot", button);
                Make("Lock", button);
                Make("Mark", button);
            }
        }
    }

    static void BuildMenu()
    {
        BuildPersistent();
        MenuController menu = Make<MenuController>("MenuController");
        UIController ui = BuildUI();
        ui.giftPanel = Make("GiftPanel");
        for (int i = 0; i < 4; i++) Make("GiftBox" + (i + 1), ui.giftPanel.transform);
        ui.giftDailyPanel = Make("GiftDailyPanel");

        menu.homePanel = Make("HomePanel");
        menu.homePanel.AddComponent<UIEffect>();
        menu.homePanelAnimator = menu.homePanel.AddComponent<Animator>();
        menu.homePanelAnimator.AddEvent("Out", 0.3f, "slideOutFinish");
        menu.shopPanel = Make("ShopPanel", null, false);
        menu.shopPanelAnimator = menu.shopPanel.AddComponent<Animator>();
        menu.customizePanel = Make("CustomizePanel", null, false);
        menu.customizePanelAnimator = menu.customizePanel.AddComponent<Animator>();
        menu.singleplayerPanel = Make("SingleplayerPanel", null, false);
        menu.multiplayerPanel = Make("MultiplayerPanel", null, false);
        Transform bottom = Make("Bottom").transform;
        menu.bottom = new[] { Make("BottomHome", bottom), Make("BottomShop", bottom, false), Make("BottomCustomize", bottom, false) };
        menu.ballGiftTransform = Make("BallGift", null, false).transform;
        menu.scroll = Make<Scrollbar>("LevelScroll");
        Make("BlackBG").AddComponent<BlackBG>();

        ShopController shop = Make<ShopController>("ShopController");
        Make("ScrollView", menu.shopPanel.transform);
        shop.dailyDealTransform = Make("DailyDeal", menu.shopPanel.transform).transform;
        shop.luckyChestTransform = Make("LuckyChest", menu.shopPanel.transform).transform;
        shop.goldTransform = Make("Gold", menu.shopPanel.transform).transform;
        shop.vipAccessTransform = Make("VipAccess", menu.shopPanel.transform).transform;
        shop.luckyChestBallTransform = Make("LuckyChestBall", null, false).transform;

        CustomizeController customize = Make<CustomizeController>("CustomizeController");
        Transform panel = menu.customizePanel.transform;
        customize.customizePanel = Make("TeamPanel", panel);
        Transform formations = Make("Formations", Make("Team", customize.customizePanel.transform).transform).transform;
        for (int p = 0; p < 3; p++)
        {
            Transform group = Make("Group_" + (p + 5), formations).transform;
            for (int j = 0; j < 3; j++)
            {
                Transform view = Make("Formation_" + (p * 10 + j), group, false).transform;
                for (int k = 1; k <= p + 5; k++) Make(k.ToString(), view);
            }
        }
        customize.customizePanel2 = Make("KickerPanel", panel);
        BuildFormationButtons(customize.customizePanel2.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0));
        customize.customizePanel2.transform.GetChild(3).gameObject.name = "UpgradePanel";
        customize.customizePanel2.transform.GetChild(3).gameObject.SetActive(false);
        customize.kickerListParent = Make("KickerListParent", panel, false);
        Make<UIEffect>("Chooser", customize.kickerListParent.transform);
        customize.kickerListNormal = Make("KickerListNormal", panel).transform;
        customize.kickerListStar = Make("KickerListStar", panel).transform;
        customize.kickerListSuperStar = Make("KickerListSuperStar", panel).transform;
        customize.ballList = Make("BallList", panel).transform;
        customize.ballListPanel = Make("BallListPanel", panel);
        customize.multiplayerPanel = menu.multiplayerPanel;
        for (int player = 1; player <= 2; player++)
        {
            Transform side = Make("Player" + player, menu.multiplayerPanel.transform).transform;
            Make<InputField>("Name" + player, side);
            BuildFormationButtons(Make("Formations", side).transform.GetChild(0).GetChild(0));
        }

        PrefapsList prefabs = Make<PrefapsList>("PrefapsList");
        Transform holder = Make("Prefabs", null, false).transform;
        prefabs.kickerCustomerList = new GameObject[3];
        prefabs.ballCustomerList = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            prefabs.kickerCustomerList[i] = Make<KickerListCustomize>("KickerItem_" + i, holder).gameObject;
            prefabs.ballCustomerList[i] = Make<KickerListCustomize>("BallItem_" + (i + 1), holder).gameObject;
        }
    }

    static void BuildMatch(bool single)
    {
        UIController ui = BuildUI();
        ui.goalPanel = Make("GoalPanel", null, false);
        ui.changeTurnPanel = Make("ChangeTurnPanel", null, false);
        Make<Text>("Turn", ui.changeTurnPanel.transform);
        Make<Text>("TurnMirror", ui.changeTurnPanel.transform);
        ui.deadBallPanel = Make("DeadBallPanel", null, false);
        ui.pausePanel = Make("PausePanel", null, false);
        Make<UIEffect>("Window", ui.pausePanel.transform);
        ui.deadPanel = Make("DeadPanel", null, false);
        ui.plusTimePanel = Make("PlusTimePanel", null, false);
        ui.topPanel = Make("TopPanel");
        ui.time = Make<Text>("Time");
        ui.timeTurn1 = Make<Text>("TimeTurn1", Make("Turn1").transform);
        ui.timeTurn2 = Make<Text>("TimeTurn2", Make("Turn2").transform);
        ui.score = Make<Text>("Score");
        ui.textLog = Make<Text>("TextLog", null, false);
        ui.dotTurns = new GameObject[0];
        ui.map = Make("Map");
        Transform field = Make("Field", Make("Maps", ui.map.transform).transform).transform;
        Make("Grass", field);
        SkeletonDataAsset goalData = new SkeletonDataAsset();
        goalData.data.AddAnimation("idle", 1f);
        goalData.data.AddAnimation("goal", 1.5f);
        for (int i = 1; i <= 2; i++) Make<SkeletonAnimation>("GoalAnim_" + i, field).skeletonDataAsset = goalData;

        Transform table = Make("Table").transform;
        GameObject goal1 = null;
        for (int team = 1; team <= 2; team++)
        {
            Transform t = Make("Team_" + team, table).transform;
            for (int slot = 1; slot <= 7; slot++)
            {
                GameObject kicker = Make(slot.ToString(), t);
                kicker.tag = "Kicker";
                kicker.layer = kickerLayer;
                kicker.AddComponent<Rigidbody2D>();
                kicker.AddComponent<CircleCollider2D>();
                Make("Ring", kicker.transform);
                kicker.AddComponent<Kicker>();
            }
            if (team == 1) ui.team_1 = t; else ui.team_2 = t;
            GameObject goal = Make("Goal_" + team, table);
            goal.tag = "Goal";
            goal.transform.localPosition = new Vector3(0, team == 1 ? -10 : 10, 0);
            goal.AddComponent<Collider2D>().isTrigger = true;
            if (team == 1) goal1 = goal;
        }
        GameObject border = Make("Border", table);
        border.tag = "Border";
        border.AddComponent<Collider2D>();

        GameObject ball = Make("Ball");
        ball.tag = "Ball";
        ball.layer = ballLayer;
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = StaticVar.radius;
        Make<Animator>("BallSprite", ball.transform);
        ball.AddComponent<Ball>();

        Joystick joystick = Make<Joystick>("Joystick");
        joystick.circle = Make("Circle");
        joystick.arrow = Make<SpriteRenderer>("Arrow", joystick.circle.transform);
        joystick.arrowEffect = Make<SpriteRenderer>("ArrowEffect", joystick.circle.transform);
        joystick.layer = (1 << kickerLayer) | (1 << ballLayer);
        joystick.kickerLayer = 1 << kickerLayer;

        PrefapsList prefabs = Make<PrefapsList>("PrefapsList");
        Transform holder = Make("Prefabs", null, false).transform;
        SkeletonDataAsset kickerData = new SkeletonDataAsset();
        foreach (string animation in StaticVar.animationName) kickerData.data.AddAnimation(animation, 0.8f);
        int kickers = SimpleJSON.JSON.Parse(StaticVar.kickerData).Count;
        prefabs.kickerAnimList = new GameObject[kickers];
        for (int i = 0; i < kickers; i++)
        {
            SkeletonAnimation anim = Make<SkeletonAnimation>("KickerAnim_" + (i + 1), holder);
            anim.skeletonDataAsset = kickerData;
            prefabs.kickerAnimList[i] = anim.gameObject;
        }

        if (single)
        {
            Make<SingleplayController>("SingleplayController");
            Make<Bot>("Bot").goal = goal1.transform;
        }
        else
        {
            Make<MultiController>("MultiController");
        }
    }
}
