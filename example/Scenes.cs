// The host's part: what the engine would load from the game's scenes, built in code. Scenes and
// art are not written; each sprite is a blank placeholder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Starts afresh: the kept objects, then the named scene.</summary>
    public static void Start(string scene)
    {
        // Reset also removes objects kept across loads, so every Start begins from an empty scene
        // list at time zero.
        EngineLoop.Reset();
        // Scene loads requested later, during frames, are built through this same switch.
        EngineLoop.SceneBuilder = Build;
        // Set before anything is made, so no Awake or OnEnable runs until EndLoading, by which
        // time every field assigned below is already in place.
        EngineLoop.Loading = true;
        // The kept objects are built in the same loading pass, ahead of the scene's own objects.
        Kept();
        EngineLoop.Print("scene " + scene);
        Build(scene);
        EngineLoop.EndLoading();
    }

    /// <summary>
    /// An unknown name throws ArgumentException. At startup Main prints it; when the name arrives
    /// through a scene load during a wait, the command loop prints it as an error line.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Play": Play(); break;
            case "PlayTimeAttack": PlayTimeAttack(); break;
            case "Lobby": Lobby(); break;
            default: throw new ArgumentException("no scene " + scene);
        }
    }

    /// <summary>
    /// DataManager and SoundManager mark themselves to survive scene loads in their own Awake. The
    /// camera has no script, so it is marked here directly.
    /// </summary>
    static void Kept()
    {
        Make("DataManager").AddComponent<DataManager>();
        GameObject sound = Make("SoundManager");
        string[] names = { "BG", "Click", "Coin", "HumanDie", "TankStart", "TankEngine" };
        // Each sound's object is named after the sound and parented to the sound manager. It
        // therefore survives loads with its parent, and PlaySound can find it by that name. Only
        // TankEngine gets a tag of its own.
        sound.AddComponent<SoundManager>().sounds = names
            .Select(n => Make(n, n == "TankEngine" ? "TankEngineSound" : "Untagged", true, sound).AddComponent<AudioSource>()).ToArray();
        GameObject camera = Make("MainCamera", "MainCamera");
        camera.AddComponent<Camera>();
        UnityEngine.Object.DontDestroyOnLoad(camera);
    }

    static void Play()
    {
        // DataManager.ChangeMassage finds the message bar by this tag.
        Label("MassageText", "MassageText");
        GameObject player = Make("player", "Player");
        GameObject firstTarget = Make("FirstTarget", "FirstTarget", x: 1000f, y: 1000f);

        // The tank starts inactive, so its TankMove gets no Awake, Start or Update until something
        // activates it.
        GameObject tank = Make("tank", "Player", false);
        tank.AddComponent<Collider2D>().radius = 1f;
        TankMove tankMove = tank.AddComponent<TankMove>();
        // Big_Gun is a child of the tank, and gun and gunShoot both point at its one transform.
        tankMove.Big_Gun = Make("Big_Gun", parent: tank);
        tankMove.gun = tankMove.Big_Gun.transform;
        tankMove.gunShoot = tankMove.Big_Gun.transform;
        // Prefabs are out of the scene list, so they receive no messages. Components added after
        // the Prefab call still go onto the prefab, and each Instantiate copies them.
        GameObject shell = Prefab("shell");
        shell.AddComponent<Rigidbody2D>();
        tankMove.shellPrefab = shell;
        tankMove.muzzleFlash = Prefab("muzzleFlash");
        tankMove.target = firstTarget;

        GameObject tankPickup = Prefab("TankMode");
        tankPickup.AddComponent<TankMode>();
        GameObject fuel = Prefab("item_FireOil");
        fuel.AddComponent<item_FireOil>();
        GameObject itemBox = Prefab("ItemBox", "ItemBox");
        itemBox.AddComponent<Collider2D>();
        // ItemBox.Die picks one of these two prefabs at random and copies it where the box stood.
        itemBox.AddComponent<ItemBox>().items = new[] { tankPickup, fuel };

        GameObject manager = Make("GameManager", "GameManager");
        manager.AddComponent<ButtonManager>();
        GameManager game = manager.AddComponent<GameManager>();
        game.humanPrepab = Prefab("humanPrepab", "Human");
        game.boxPrepab = Prefab("boxPrepab", "Box");
        game.ItemBoxPrepab = itemBox;
        game.ZombiPrepab = Prefab("ZombiPrepab", "Zombi");
        game.player = player;
        game.tank = tank;
        game.playerControl_1 = Make("playerControl_1");
        game.playerControl_2 = Make("playerControl_2");
        game.tankControl_1 = Make("tankControl_1", active: false);
        game.tankControl_2 = Make("tankControl_2", active: false);
        game.Crew = Make("Crew");
        game.CrewCash = Make("CrewCash", active: false);
        game.WaveText = Label("WaveText", active: false).gameObject;
        game.Die_Panel = Make("Die_Panel", active: false);
        game.StageClear_Panel = Make("StageClear_Panel", active: false);
        game.FirstHumanPoint = Make("FirstHumanPoint");
        game.TankMoveBar = Make("TankMoveBar", active: false);
        game.LoadingPanel = Make("LoadingPanel");
        game.StageMap = Make("StageMap");
        game.clearWindow = Make("clearWindow", active: false);
        // The label is a child of clearWindow, so it stays hidden while the window is inactive.
        game.clearWindowText = Label("clearWindowText", parent: game.clearWindow);
        game.DiaADButton = Make("DiaADButton", active: false);

        for (int i = 1; i <= 3; i++)
        {
            // Survivors stand in a row at y = -2: x = 2i - 4 gives -2, 0 and 2 for i = 1, 2 and 3.
            GameObject human = Make("Human" + i, "Human", x: 2f * i - 4f, y: -2f);
            human.AddComponent<SpriteRenderer>();
            HumanMove survivor = human.AddComponent<HumanMove>();
            human.AddComponent<PolyNavAgent>();
            // Each survivor gets one blank sprite, an inactive Zombi-tagged object of its own, and
            // a comment prefab holding the Text that CommentText.Ment writes to.
            survivor.humanSprite = new[] { new Sprite() };
            survivor.zombi = Make("Human" + i + "Zombi", "Zombi", false);
            survivor.CommentPrepab = Prefab("Human" + i + "Comment");
            survivor.CommentPrepab.AddComponent<Text>();
            survivor.CommentPrepab.AddComponent<CommentText>();
            // The dummy is a child of its survivor, and its HumanDummyMove points back at that
            // survivor.
            Make("Human" + i + "Dummy", parent: human).AddComponent<HumanDummyMove>().human = human;
        }

        // These pickups are live scene objects, unlike the prefabs the item box copies, so
        // commands can find and press them by name.
        Make("TankMode", x: 5f).AddComponent<TankMode>();
        Make("item_FireOil", x: -5f).AddComponent<item_FireOil>();
        // The Gold script's zombi field points at the transform of a separate object at (3, 3).
        Make("Gold").AddComponent<Gold>().zombi = Make("zombi", x: 3f, y: 3f).transform;
        GameObject box = Make("Box", "Box", y: 5f);
        box.AddComponent<Collider2D>();
        box.AddComponent<BoxLife>();
    }

    static void PlayTimeAttack()
    {
        Label("MassageText", "MassageText");
        GameObject player = Make("player", "Player");

        // The end panel starts hidden. BestScore is also inactive itself, so it stays hidden when
        // the panel is activated unless it is set active on its own.
        GameObject end = Make("End_Panel", active: false);
        TimeAttackEndPanel endPanel = end.AddComponent<TimeAttackEndPanel>();
        endPanel.Dia = Label("Dia", parent: end);
        endPanel.RoadScore = Label("RoadScore", parent: end);
        endPanel.BestScore = Make("BestScore", active: false, parent: end);
        endPanel.Gold = Label("Gold", parent: end);
        endPanel.shop = Make("shop", active: false);
        // messageWindows.messageOpen activates this window and fills its label.
        endPanel.messageWIndows = MessageWindow();

        GameTimeAttack game = Make("GameTimeAttack").AddComponent<GameTimeAttack>();
        game.ItemBoxPrepab = Prefab("ItemBoxPrepab", "ItemBox");
        game.player = player;
        game.WaveText = Label("WaveText", active: false).gameObject;
        game.End_Panel = end;
        game.StageClear_Panel = Make("StageClear_Panel", active: false);
        game.LoadingPanel = Make("LoadingPanel");
        game.StageMap = Make("StageMap");
        game.clearWindow = Make("clearWindow", active: false);
        game.clearWindowText = Label("clearWindowText", parent: game.clearWindow);

        // The spawner's _ZombiPoint is the same object the spawner sits on.
        GameObject point = Make("_ZombiPoint");
        TimeAttackZombiPoint spawner = point.AddComponent<TimeAttackZombiPoint>();
        spawner._ZombiPoint = point;
        spawner.ZombiPrepab = Prefab("Zombi", "Zombi");
        spawner.ZombiArcherPrepab = Prefab("ZombiArcher", "ZombiArcher");
        spawner.ZombiKidPrepab = Prefab("ZombiKid", "ZombiKid");
        // The clone prefab shares the Zombi tag with the plain zombie prefab, while the archer and
        // kid prefabs have tags of their own.
        spawner.ZombiClonePrepab = Prefab("ZombiClone", "Zombi");
        spawner.player = player;
    }

    static void Lobby()
    {
        Label("MassageText", "MassageText");
        GameObject window = Make("TimeAttack_Panel");
        TimeAttackWindow timeAttack = window.AddComponent<TimeAttackWindow>();
        timeAttack.Dia_Text = Label("Dia_Text", parent: window);
        timeAttack.BestRoad_Text = Label("BestRoad_Text", parent: window);
        timeAttack.messageWIndows = MessageWindow();
        timeAttack.TimeAttack_Panel = window;

        // The settings panel starts inactive, so SystemPanel gets no messages while it stays
        // inactive.
        GameObject settings = Make("SystemPanel", active: false);
        SystemPanel panel = settings.AddComponent<SystemPanel>();
        panel.admob = Make("admob");
        // Each language gets seven named blank sprites, at indices 0 to 6.
        panel.LinkgameImage = Enumerable.Range(0, 7).Select(i => new Sprite { name = "LinkgameImage" + i }).ToArray();
        panel.LinkgameImage_Eng = Enumerable.Range(0, 7).Select(i => new Sprite { name = "LinkgameImage_Eng" + i }).ToArray();
        panel.linkgame1_Image = Make("linkgame1_Image", parent: settings).AddComponent<Image>();
        panel.linkgame2_Image = Make("linkgame2_Image", parent: settings).AddComponent<Image>();
        panel.LinkgameText1 = Label("LinkgameText1", parent: settings);
        panel.LinkgameText2 = Label("LinkgameText2", parent: settings);
        panel.PollButton = Make("PollButton", parent: settings);
        panel.Poll_OG = Make("Poll_OG", parent: settings);

        GameObject pages = Make("tutorial");
        tutorial guide = pages.AddComponent<tutorial>();
        guide.page_1 = Make("page_1", parent: pages);
        guide.page_2 = Make("page_2", parent: pages);
        guide.page_3 = Make("page_3", parent: pages);
        guide.page_4 = Make("page_4", parent: pages);
    }

    /// <summary>
    /// Each call makes a new, inactive window with its own label, so the lobby and the time-attack
    /// scene never share one.
    /// </summary>
    static GameObject MessageWindow()
    {
        GameObject window = Make("messageWIndows", active: false);
        window.AddComponent<messageWindows>().messageText = Label("messageText", parent: window);
        return window;
    }

    /// <summary>
    /// The defaults give an active, untagged root object at the origin. The parent is set before
    /// the position, so x and y are world coordinates.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.SetActive(active);
        if (parent != null) obj.transform.parent = parent.transform;
        obj.transform.position = new Vector3(x, y, 0f);
        return obj;
    }

    static Text Label(string name, string tag = "Untagged", bool active = true, GameObject parent = null)
    {
        return Make(name, tag, active, parent).AddComponent<Text>();
    }

    /// <summary>
    /// The object is built with Make and then taken out of the scene list, and callers then add the
    /// components that Instantiate will copy.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        return EngineLoop.Prefab(Make(name, tag));
    }
}
