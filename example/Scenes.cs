// The host's part of the scenes: Unity's scene files are not written, so each builder creates the
// objects the scripts look up and wires their public fields, and nothing decorative. Where a
// script reads a child's name or childCount, the builder makes those children; every other child
// a script asks for is made by the stand-in's GetChild on first use. The buttons that a user taps
// are wired where they show, each to its handler and fixed argument.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects from code. Register must run before the first scene load, and
/// Host.Start calls it just before loading mode[0]. Each handler wired here is a lambda or method
/// group stored on a Button and runs only when the host taps that object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer indices for kickers and the ball. BuildMatch turns them into bit masks for Joystick,
    /// so 8 becomes 256 and 9 becomes 512.
    /// </summary>
    public const int kickerLayer = 8;
    public const int ballLayer = 9;

    /// <summary>
    /// The three mode names map to builders: mode[0] is the menu, mode[1] a single-player match and
    /// mode[2] a two-player match. The flag passed to BuildMatch selects which match controller is
    /// made.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register(StaticVar.mode[0], BuildMenu);
        SceneManager.Register(StaticVar.mode[1], () => BuildMatch(true));
        SceneManager.Register(StaticVar.mode[2], () => BuildMatch(false));
    }

    /// <summary>
    /// The parent is set before the active flag. An object made inactive, or put under an inactive
    /// parent, is not activeInHierarchy, so Host's Showing refuses taps on it until a script
    /// activates it.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers reach the object through
    /// .gameObject or .transform.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>A button on the object, wired to the action; it is handed the object.</summary>
    static void Wire(Transform t, Action<GameObject> onClick)
    {
        t.gameObject.AddComponent<Button>().onClick = onClick;
    }

    static void Wire(Transform t, Action onClick)
    {
        // Adapts a handler that takes no argument by discarding the tapped object.
        Wire(t, g => onClick());
    }

    /// <summary>The persistent object, made by the menu; a second copy destroys itself.</summary>
    static void BuildPersistent()
    {
        // Everything meant to outlive scene changes goes on this one object, and its audio sources
        // are its children.
        GameObject keep = Make("DontDestroyOnload");
        keep.AddComponent<DontDestroyOnload>();
        keep.AddComponent<SaveGame>();
        keep.AddComponent<Mode>();
        SoundController sound = keep.AddComponent<SoundController>();
        sound.sounds = new[] { Make<AudioSource>("MenuLoop", keep.transform), Make<AudioSource>("MatchLoop", keep.transform) };
        sound.music = keep.AddComponent<AudioSource>();
        // Seventeen clips, named by index from Music_0 to Music_16.
        sound.musics = new AudioClip[17];
        for (int i = 0; i < sound.musics.Length; i++) sound.musics[i] = new AudioClip { name = "Music_" + i };
        keep.AddComponent<RealTime>();
    }

    /// <summary>Panels and texts that both scenes' UIController uses.</summary>
    static UIController BuildUI()
    {
        UIController ui = Make<UIController>("UIController");
        // Starts hidden. Its Bar child holds the Image that the loading code draws on.
        ui.loadingPanel = Make("LoadingPanel", null, false);
        Make<Image>("Bar", ui.loadingPanel.transform);
        ui.settingPanel = Make("SettingPanel", null, false);
        Wire(Make("Setting").transform, () => ui.settingPanel.SetActive(true));
        string[] names = { "Sound", "Music", "Vibration" };
        // These arrays run in the same order as names, so Sound goes to setSound and so on. The
        // loop bound of 3 depends on both arrays having three entries.
        Action<GameObject>[] toggles = { ui.setSound, ui.setMusic, ui.setVibration };
        for (int i = 0; i < 3; i++)
        {
            Transform t = Make(names[i], ui.settingPanel.transform).transform;
            // Child 0 "On" starts shown and child 1 "Off" starts hidden.
            Make("On", t);
            Make("Off", t, false);
            Wire(t, toggles[i]);
        }
        ui.noticationPanel = Make("NoticationPanel").transform;
        // Made in this order, so Reward, GoldPaid, FormationUnlocked and TenRewards are children 0
        // to 3 of the notification panel.
        foreach (string panel in new[] { "Reward", "GoldPaid", "FormationUnlocked", "TenRewards" })
            Make(panel, ui.noticationPanel, false);
        Transform reward = ui.noticationPanel.GetChild(0);
        // Gold is paid when the reward's gold is collected; the end of a match has paid its own.
        Wire(reward.GetChild(1), g => { ui.setCountGold(g.transform.GetChild(2).GetComponent<Text>()); reward.gameObject.SetActive(false); });
        Wire(reward.GetChild(2), () => reward.gameObject.SetActive(false));
        Wire(reward.GetChild(3), () => reward.gameObject.SetActive(false));
        // For GoldPaid (i = 1) and FormationUnlocked (i = 2), the tapped object is the panel
        // itself, so a tap hides it.
        for (int i = 1; i < 3; i++) Wire(ui.noticationPanel.GetChild(i), g => g.SetActive(false));
        // TenRewards closes through its child 0, not through the panel.
        Wire(ui.noticationPanel.GetChild(3).GetChild(0), () => ui.noticationPanel.GetChild(3).gameObject.SetActive(false));
        ui.noticationTextPanel = Make("NoticationTextPanel", null, false);
        ui.noticationText = Make<Text>("NoticationText", ui.noticationTextPanel.transform);
        Wire(ui.noticationTextPanel.transform, g => g.SetActive(false));
        ui.coin = Make<Text>("Coin");
        Transform tutorial = Make<Turtorial>("Turtorial").transform;
        for (int i = 0; i < 17; i++)
        {
            // The copy is needed because a C# for loop shares one variable across iterations.
            // Without it, every hint would call setTutorial(17). The same pattern applies to node,
            // box, chest, days, target and code below.
            int step = i;
            // Hints start hidden, so a tap is refused until the tutorial shows that step.
            Wire(Make("Hint_" + i, tutorial, false).transform, () => Turtorial.instance.setTutorial(step));
        }
        return ui;
    }

    /// <summary>
    /// A formation button for each group (five, six, seven kickers) and variant: a dot for each
    /// kicker, then the lock and the mark as its last two children. Each chooses its code.
    /// </summary>
    static void BuildFormationButtons(Transform buttons, Action<int> choose)
    {
        // p picks the group of p + 5 kickers and j the variant. For example, p = 1 and j = 2 give
        // code 12: button Formation_12 gets six dots as children 0 to 5, Lock as child 6 and Mark
        // as child 7.
        for (int p = 0; p < 3; p++)
        {
            Transform group = Make("Group_" + (p + 5), buttons).transform;
            for (int j = 0; j < 3; j++)
            {
                Transform button = Make("Formation_" + (p * 10 + j), group).transform;
                for (int k = 0; k < p + 5; k++) Make("Dot", button);
                Make("Lock", button);
                Make("Mark", button);
                // The code is copied inside the inner loop so each button's lambda keeps its own
                // value.
                int code = p * 10 + j;
                Wire(button, () => choose(code));
            }
        }
    }

    static void BuildMenu()
    {
        // Runs on every menu load, so returning to the menu makes another persistent object. By
        // its summary, that copy destroys itself.
        BuildPersistent();
        MenuController menu = Make<MenuController>("MenuController");
        UIController ui = BuildUI();
        ui.giftPanel = Make("GiftPanel");
        for (int i = 0; i < 4; i++)
        {
            // The four boxes, GiftBox1 to GiftBox4, map to slots 17 to 20. Each box's child 1
            // claims its slot.
            int slot = 17 + i;
            Wire(Make("GiftBox" + (i + 1), ui.giftPanel.transform).transform.GetChild(1), () => menu.earnGift(slot));
        }
        ui.giftDailyPanel = Make("GiftDailyPanel");
        Wire(ui.giftDailyPanel.transform, menu.earnDailyGift);

        menu.homePanel = Make("HomePanel");
        menu.homePanel.AddComponent<UIEffect>();
        menu.homePanelAnimator = menu.homePanel.AddComponent<Animator>();
        // Registers an event on the Animator's "Out" clip, 0.3 s in, that calls slideOutFinish.
        menu.homePanelAnimator.AddEvent("Out", 0.3f, "slideOutFinish");
        menu.shopPanel = Make("ShopPanel", null, false);
        menu.customizePanel = Make("CustomizePanel", null, false);
        menu.singleplayerPanel = Make("SingleplayerPanel", null, false);
        menu.multiplayerPanel = Make("MultiplayerPanel", null, false);
        Wire(Make("Play", menu.homePanel.transform).transform, () => menu.singleplayerPanel.SetActive(true));
        Wire(Make("Rank", menu.homePanel.transform).transform, ui.rank);
        Wire(Make("Share", menu.homePanel.transform).transform, ui.share);
        Wire(Make("AddCoin").transform, () => menu.changePanel(2));
        // A tab for each panel, each with its highlight, which changePanel switches.
        Transform bottom = Make("Bottom").transform;
        string[] tabs = { "Home", "Shop", "Customize" };
        // These targets match the ids BlackBG understands: 0 is home, 1 is shop and -1 is
        // customize.
        int[] panels = { 0, 1, -1 };
        menu.bottom = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int target = panels[i];
            Transform tab = Make(tabs[i] + "Tab", bottom).transform;
            Wire(tab, () => menu.changePanel(target));
            // Each tab gets a highlight, and only the home tab's starts active.
            menu.bottom[i] = Make("Bottom" + tabs[i], tab, i == 0);
        }
        // The level map: row r of 15 nodes is child 8 - 2r, as loadLevel walks it.
        for (int level = 0; level < 75; level++)
        {
            int node = level;
            // With row r = level / 15, level 16 is row 1, so it lands at child 6 and index 1.
            // Level 74 is row 4, so it lands at child 0 and index 14. Level 0 lands at child 8 and
            // index 0.
            Wire(menu.singleplayerPanel.transform.GetChild(0).GetChild(0).GetChild(8 - level / 15 * 2).GetChild(0).GetChild(1).GetChild(level % 15), () => ui.loadSingleplayer(node));
        }
        menu.ballGiftTransform = Make("BallGift", null, false).transform;
        for (int i = 0; i < 3; i++)
        {
            int box = i;
            // Each of the three boxes under BallGift/0 earns its reward and then hides the whole
            // BallGift panel.
            Wire(menu.ballGiftTransform.GetChild(0).GetChild(i), () => { menu.earnBallGift(box); menu.ballGiftTransform.gameObject.SetActive(false); });
        }
        menu.scroll = Make<Scrollbar>("LevelScroll");
        Make("BlackBG").AddComponent<BlackBG>();

        ShopController shop = Make<ShopController>("ShopController");
        Make("ScrollView", menu.shopPanel.transform);
        shop.dailyDealTransform = Make("DailyDeal", menu.shopPanel.transform).transform;
        for (int i = 0; i < 3; i++)
        {
            // card is declared inside the loop body, so each lambda captures its own card without
            // an extra copy.
            Transform card = shop.dailyDealTransform.GetChild(1).GetChild(i);
            // Buys with the Image that sits at child 3/0 of the same card, and the tap lands on
            // the card's child 4.
            Wire(card.GetChild(4), () => shop.buyDailyDeal(card.GetChild(3).GetChild(0).GetComponent<Image>()));
        }
        Transform chests = Make("LuckyChest", menu.shopPanel.transform).transform;
        Transform gold = Make("Gold", menu.shopPanel.transform).transform;
        Transform vip = Make("VipAccess", menu.shopPanel.transform).transform;
        int[] coins = { 20000, 60000, 150000, 3000000 };
        // A foreach variable is fresh on each iteration, so each coin button keeps its own amount.
        foreach (int amount in coins) Wire(Make("Coin_" + amount, gold).transform, () => shop.buyCoin(amount));
        Wire(Make("FreeCoin", gold).transform, () => shop.coinFree(500));
        for (int i = 0; i < 2; i++)
        {
            int days = i;
            // VipAccess children 0 and 1 call removeAds with 0 and 1.
            Wire(vip.GetChild(i), () => shop.removeAds(days));
        }
        shop.luckyChestBallTransform = Make("LuckyChestBall", null, false).transform;
        for (int i = 0; i < 3; i++)
        {
            int chest = i;
            // The shop's chest button opens chest i. The matching pick under LuckyChestBall/0/i
            // then earns that chest and hides the ball panel.
            Wire(chests.GetChild(i), () => shop.luckyChest(chest));
            Wire(shop.luckyChestBallTransform.GetChild(0).GetChild(i), () => { menu.earnLuckyChest(chest); shop.luckyChestBallTransform.gameObject.SetActive(false); });
        }

        CustomizeController customize = Make<CustomizeController>("CustomizeController");
        Transform panel = menu.customizePanel.transform;
        customize.customizePanel = Make("TeamPanel", panel);
        Transform formations = Make("Formations", Make("Team", customize.customizePanel.transform).transform).transform;
        for (int p = 0; p < 3; p++)
        {
            Transform group = Make("Group_" + (p + 5), formations).transform;
            for (int j = 0; j < 3; j++)
            {
                // Every formation view starts hidden, so its numbered kicker buttons cannot be
                // tapped until a script shows that view.
                Transform view = Make("Formation_" + (p * 10 + j), group, false).transform;
                // Kicker buttons are named 1 to p + 5 and all share one handler, which receives
                // the tapped object.
                for (int k = 1; k <= p + 5; k++) Wire(Make(k.ToString(), view).transform, customize.chooseKickerClickDown);
            }
        }
        // The path TeamPanel/Team/child 2: Team was made above as child 0, and GetChild creates
        // child 2 along with its previous and next buttons.
        Transform team = customize.customizePanel.transform.GetChild(0).GetChild(2);
        Wire(team.GetChild(0), customize.chooseFormationPrevious);
        Wire(team.GetChild(1), customize.chooseFormationNext);
        customize.customizePanel2 = Make("KickerPanel", panel);
        BuildFormationButtons(customize.customizePanel2.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0), customize.chooseFormation);
        // GetChild creates child 3, so it is given a name here and starts hidden.
        Transform upgrade = customize.customizePanel2.transform.GetChild(3);
        upgrade.gameObject.name = "UpgradePanel";
        upgrade.gameObject.SetActive(false);
        Wire(upgrade.GetChild(1), customize.upgradeOk);
        Wire(upgrade.GetChild(2), () => upgrade.gameObject.SetActive(false));
        customize.kickerListParent = Make("KickerListParent", panel, false);
        GameObject chooser = Make<UIEffect>("Chooser", customize.kickerListParent.transform).gameObject;
        // Child 1 of the chooser passes the chooser object itself to chooseKickerClickUp.
        Wire(chooser.transform.GetChild(1), () => customize.chooseKickerClickUp(chooser));
        // The slot's picture holds the scene's blank sprite until a slot is pressed.
        chooser.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().sprite = new Sprite { name = "Blank" };
        customize.kickerListNormal = Make("KickerListNormal", panel).transform;
        customize.kickerListStar = Make("KickerListStar", panel).transform;
        customize.kickerListSuperStar = Make("KickerListSuperStar", panel).transform;
        customize.ballList = Make("BallList", panel).transform;
        customize.multiplayerPanel = menu.multiplayerPanel;
        // Indexed by player - 1, so side 1 chooses through chooseFormationPlayer1.
        Action<int>[] choose = { customize.chooseFormationPlayer1, customize.chooseFormationPlayer2 };
        for (int player = 1; player <= 2; player++)
        {
            Transform side = Make("Player" + player, menu.multiplayerPanel.transform).transform;
            Make<InputField>("Name" + player, side);
            // The buttons hang under Formations/0/0 of each side, and each button chooses its
            // formation for that side only.
            BuildFormationButtons(Make("Formations", side).transform.GetChild(0).GetChild(0), choose[player - 1]);
        }
        Wire(Make("Play", menu.multiplayerPanel.transform).transform, ui.loadMultiplayer);
        // Opening the two-player panel draws each side's formation buttons from its saved code.
        Wire(Make("TwoPlayers", menu.homePanel.transform).transform, () =>
        {
            menu.multiplayerPanel.SetActive(true);
            customize.chooseFormationPlayer1(-1);
            customize.chooseFormationPlayer2(-1);
        });

        // A list item's buttons act on the KickerListCustomize of the item they sit on.
        PrefapsList prefabs = Make<PrefapsList>("PrefapsList");
        // The holder is inactive, so these templates are never showing. Taps work only on copies
        // that are instantiated into an active place.
        Transform holder = Make("Prefabs", null, false).transform;
        prefabs.kickerCustomerList = new GameObject[3];
        prefabs.ballCustomerList = new GameObject[3];
        // Finds the list item through the button's parent and passes the item's object. Children 2
        // and 3 of each item both buy.
        Action<GameObject> buy = g => Item(g).buy(Item(g).gameObject);
        for (int i = 0; i < 3; i++)
        {
            Transform kicker = Make<KickerListCustomize>("KickerItem_" + i, holder).transform;
            Wire(kicker.GetChild(0), g => Item(g).compare());
            Wire(kicker.GetChild(1), g => Item(g).chooseKicker());
            Wire(kicker.GetChild(2), buy);
            Wire(kicker.GetChild(3), buy);
            Wire(kicker.GetChild(4), g => Item(g).upgrade(Item(g).gameObject));
            prefabs.kickerCustomerList[i] = kicker.gameObject;
            // Ball items are numbered 1 to 3, unlike kicker items, and their child 0 has no
            // button.
            Transform ball = Make<KickerListCustomize>("BallItem_" + (i + 1), holder).transform;
            Wire(ball.GetChild(1), g => Item(g).chooseBall());
            Wire(ball.GetChild(2), buy);
            Wire(ball.GetChild(3), buy);
            prefabs.ballCustomerList[i] = ball.gameObject;
        }
    }

    static KickerListCustomize Item(GameObject button)
    {
        // The button must be a direct child of the item, because only the parent is searched.
        return button.transform.parent.GetComponent<KickerListCustomize>();
    }

    static void BuildMatch(bool single)
    {
        // Each match builds its own UI, because the menu's UI objects do not persist.
        UIController ui = BuildUI();
        ui.goalPanel = Make("GoalPanel", null, false);
        ui.changeTurnPanel = Make("ChangeTurnPanel", null, false);
        Make<Text>("Turn", ui.changeTurnPanel.transform);
        Make<Text>("TurnMirror", ui.changeTurnPanel.transform);
        ui.deadBallPanel = Make("DeadBallPanel", null, false);
        ui.pausePanel = Make("PausePanel", null, false);
        // The pause window pops in and then pauses (iTween's oncomplete); resume unpauses and
        // pops it out, which hides the panel.
        GameObject window = Make<UIEffect>("Window", ui.pausePanel.transform).gameObject;
        Wire(Make("Pause").transform, () => { ui.pausePanel.SetActive(true); ui.popupScalePause(window); });
        Wire(window.transform.GetChild(2), () => { ui.pause(1); ui.popupScaleOff(window); });
        Wire(window.transform.GetChild(3), ui.reset);
        Wire(window.transform.GetChild(4), ui.loadMenu);
        // The end panel: menu, replay, and next level in place of replay after a win.
        ui.deadPanel = Make("DeadPanel", null, false);
        // Children 5, 6 and 7 of the end panel are menu, replay and next level.
        Wire(ui.deadPanel.transform.GetChild(5), ui.loadMenu);
        Wire(ui.deadPanel.transform.GetChild(6), ui.reset);
        Wire(ui.deadPanel.transform.GetChild(7), ui.nextMap);
        ui.plusTimePanel = Make("PlusTimePanel", null, false);
        ui.topPanel = Make("TopPanel");
        ui.time = Make<Text>("Time");
        ui.timeTurn1 = Make<Text>("TimeTurn1", Make("Turn1").transform);
        ui.timeTurn2 = Make<Text>("TimeTurn2", Make("Turn2").transform);
        ui.score = Make<Text>("Score");
        Wire(Make("Ready").transform, g => { ui.readyPlay(); g.SetActive(false); });
        ui.map = Make("Map");
        Transform field = Make("Field", Make("Maps", ui.map.transform).transform).transform;
        Make("Grass", field);
        SkeletonDataAsset goalData = new SkeletonDataAsset();
        goalData.data.AddAnimation("idle", 1f);
        goalData.data.AddAnimation("goal", 1.5f);
        // Both goal animations share one data asset, with "idle" at 1 s and "goal" at 1.5 s.
        for (int i = 1; i <= 2; i++) Make<SkeletonAnimation>("GoalAnim_" + i, field).skeletonDataAsset = goalData;

        Transform table = Make("Table").transform;
        GameObject goal1 = null;
        for (int team = 1; team <= 2; team++)
        {
            Transform t = Make("Team_" + team, table).transform;
            // Each team gets seven slots named "1" to "7", each tagged Kicker on kickerLayer, with
            // a body, a circle collider, a Ring child and a Kicker script.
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
            // Goal_1 sits at y = -10 and Goal_2 at y = +10. Their trigger colliders make Host's
            // hit command send OnTriggerEnter2D rather than collision messages.
            goal.transform.localPosition = new Vector3(0, team == 1 ? -10 : 10, 0);
            goal.AddComponent<Collider2D>().isTrigger = true;
            // Goal_1 is kept for the Bot, which shoots toward side 1's goal.
            if (team == 1) goal1 = goal;
        }
        GameObject border = Make("Border", table);
        border.tag = "Border";
        // The border's collider is not a trigger, so a hit with it sends a collision that enters
        // and then exits.
        border.AddComponent<Collider2D>();

        GameObject ball = Make("Ball");
        ball.tag = "Ball";
        ball.layer = ballLayer;
        ball.AddComponent<Rigidbody2D>();
        // This radius is the same StaticVar.radius that Bot adds to a kicker's radius to find the
        // touch distance.
        ball.AddComponent<CircleCollider2D>().radius = StaticVar.radius;
        Make<Animator>("BallSprite", ball.transform);
        ball.AddComponent<Ball>();

        Joystick joystick = Make<Joystick>("Joystick");
        joystick.circle = Make("Circle");
        joystick.arrow = Make<SpriteRenderer>("Arrow", joystick.circle.transform);
        joystick.arrowEffect = Make<SpriteRenderer>("ArrowEffect", joystick.circle.transform);
        // The mask 256 | 512 = 768 covers kickers and the ball, and kickerLayer alone is 256.
        joystick.layer = (1 << kickerLayer) | (1 << ballLayer);
        joystick.kickerLayer = 1 << kickerLayer;
        Wire(Make("ChangeKicker").transform, joystick.changeKicker);

        PrefapsList prefabs = Make<PrefapsList>("PrefapsList");
        Transform holder = Make("Prefabs", null, false).transform;
        SkeletonDataAsset kickerData = new SkeletonDataAsset();
        foreach (string animation in StaticVar.animationName) kickerData.data.AddAnimation(animation, 0.8f);
        // There is one kicker animation per top-level entry in the kicker JSON. KickerAnim_1 to
        // KickerAnim_n share an asset in which every name from StaticVar.animationName lasts 0.8
        // s.
        int kickers = SimpleJSON.JSON.Parse(StaticVar.kickerData).Count;
        prefabs.kickerAnimList = new GameObject[kickers];
        for (int i = 0; i < kickers; i++)
        {
            SkeletonAnimation anim = Make<SkeletonAnimation>("KickerAnim_" + (i + 1), holder);
            anim.skeletonDataAsset = kickerData;
            prefabs.kickerAnimList[i] = anim.gameObject;
        }

        // Typed as the shared base class so the more-time buttons below work for either
        // controller.
        MatchController match;
        if (single)
        {
            match = Make<SingleplayController>("SingleplayController");
            // Only the single-player scene gets a Bot, aimed at Goal_1.
            Make<Bot>("Bot").goal = goal1.transform;
        }
        else
        {
            match = Make<MultiController>("MultiController");
        }
        // Children 6 and 7 of the more-time panel call moreTime(true) to play on and
        // moreTime(false) to end. MatchController ignores both while the clock is still running.
        Wire(ui.plusTimePanel.transform.GetChild(6), () => match.moreTime(true));
        Wire(ui.plusTimePanel.transform.GetChild(7), () => match.moreTime(false));
    }
}
