/*
 * Builds the scene named Main in code, as the Unity editor's scene would hold it: the objects that
 * the scripts' fields and look-ups need, wired together. Art and sounds are blank placeholders.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    /// <summary>
    /// Sets the length of the store's four object arrays and of its cost table alike.
    /// </summary>
    const int ToolCount = 13;

    /// <summary>
    /// The GameObject constructor puts the object in the scene; when Add uses it, activity is set
    /// before the component is attached, so hiding sends no OnDisable during the build.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each component gets its own object, named after it, next to the Transform that every scene
    /// object has.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// The clip holds only its name, which the audio stub prints when it plays.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Builds a throwable template whose DestroyController and ItemForceController point at its own
    /// body, collider, mesh and two children; Engine.Prefab takes the whole subtree out of the
    /// scene, so it is never woken or updated and Host's Touch cannot pick it. Instantiate then
    /// maps these references onto each copy's own parts.
    /// </summary>
    static GameObject Thrown(string name, string tag, AudioClip bonusSound)
    {
        var g = Obj(name, tag: tag);
        var body = g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        var destroy = g.AddComponent<DestroyController>();
        destroy.fullItemMesh = g.AddComponent<MeshRenderer>();
        destroy.fullItemCollider = g.GetComponent<Collider>();
        destroy.fullItemRB = body;
        destroy.smashedItem = Obj(name + "Smashed", g, false);
        destroy.bonusSound = bonusSound;
        destroy.smashSound = Clip("smash");
        var force = g.AddComponent<ItemForceController>();
        force.forceVelue = 130;
        force.itemRb = body;
        force.destroyController = destroy;
        force.pivot = Obj(name + "Pivot", g).transform;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Engine.Load walks the objects in the order they are created here, sending Awake and OnEnable
    /// and then Start, so the camera's behaviours come first and the ad helpers last.
    /// </summary>
    public static void Build()
    {
        // The MainCamera tag lets Camera.main find this object, so its enabled BoxBlur receives
        // OnRenderImage every frame.
        var camera = Obj("Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        var blur = camera.AddComponent<BoxBlur>();
        blur.BlurMaterial = new Material { name = "BlurMaterial" };
        blur.Iterations = 2;
        blur.DownRes = 2;
        camera.AddComponent<FPS_Controller>();

        var tool = Obj("Tool", tag: "Tool");
        var toolController = tool.AddComponent<ToolController>();
        toolController.toolRigidbody = tool.AddComponent<Rigidbody>();
        tool.AddComponent<Collider>();

        var time = Add<TimeManager>("TimeManager");
        time.kickButton = Obj("KickButton");
        var counter = Add<RealTimeCounter>("RealTimeCounter");
        counter.timerText = Add<Text>("TimerText");
        counter.videoButton = Add<Button>("VideoButton");

        // Created inactive, so SpawnController gets no Awake, Start or Update until its object,
        // kept in manager.spawnController, is shown.
        var spawn = Add<SpawnController>("SpawnController", active: false);
        spawn.spawnTransforms = Enumerable.Range(0, 4).Select(i => Obj("SpawnPoint" + i).transform).ToArray();
        // Even indexes go left and odd ones right, each farther out: (-2,-5,0), (3,-5,0),
        // (-4,-5,0), (5,-5,0).
        for (int i = 0; i < 4; i++) spawn.spawnTransforms[i].position = new Vector3(i % 2 == 0 ? -2 - i : 2 + i, -5, 0);
        // The three plain items carry no bonus sound; the clock, star and bomb each get one.
        spawn.items = Enumerable.Range(0, 3).Select(i => Thrown("Item" + i, "Item", null)).ToArray();
        spawn.clock = Thrown("Clock", "Clock", Clip("clockBonus"));
        spawn.star = Thrown("Star", "Star", Clip("starBonus"));
        spawn.bomb = Thrown("Bomb", "Bomb", Clip("bombBonus"));

        var manager = Add<GameManager>("GameManager");
        manager.menuPanel = Obj("MenuPanel");
        manager.topMenuPanel = Obj("TopMenuPanel");
        manager.topMenuPanel.AddComponent<Animator>().enabled = false;
        manager.aimObject = Obj("Aim", active: false);
        manager.gameOverPanel = Obj("GameOverPanel", active: false);
        // Active and with a collider, as Host's miss command needs; that command refuses while the
        // zone is not active in hierarchy.
        manager.gameOverZone = Obj("GameOverZone", tag: "GameOverZone");
        manager.gameOverZone.AddComponent<Collider>();
        manager.bonusesInGameOver = new[] { Obj("Bonus0", active: false), Obj("Bonus1", active: false) };
        // The camera's Animator sits on the same object as the camera and the blur.
        manager.cameraAnim = camera.AddComponent<Animator>();
        manager.toolController = toolController;
        manager.timeManager = time;
        manager.timeCounter = counter;
        manager.spawnController = spawn.gameObject;

        var audio = Add<AudioController>("AudioController");
        audio.soundSource = Add<AudioSource>("SoundSource");
        audio.musicSource = Add<AudioSource>("MusicSource");
        audio.currentPlayMusic = new[] { "jazz", "rock", "country", "club", "dubstep" }.Select(Clip).ToArray();
        audio.menuSound = Clip("menu");
        audio.buttonSound = Clip("button");
        audio.loseSound = Clip("lose");
        audio.smashFXSound = Clip("smashFX");
        audio.wipeSound = Clip("wipe");
        audio.audioSprites = new[] { new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" } };
        audio.currentImage = Add<Image>("AudioIcon");
        audio.musicGenreText = Add<Text>("GenreText");

        var score = Add<ScoreManager>("ScoreManager");
        score.scoreTextInGame = Add<Text>("ScoreText", active: false);
        // The in-game score text and GameManager's scoreText are the same hidden object.
        manager.scoreText = score.scoreTextInGame.gameObject;
        // These sit under the hidden game-over panel, so they stay inactive in hierarchy until it
        // is shown; HighScore also has its own flag off, so showing the panel leaves it hidden.
        score.scoreTextInGameOver = Add<Text>("YourScoreText", manager.gameOverPanel);
        score.bestScoreTextInMenu = Add<Text>("BestScoreText", manager.menuPanel);
        score.bestScoreTextInGameOver = Add<Text>("BestScoreGameOverText", manager.gameOverPanel);
        score.highScoreObject = Obj("HighScore", manager.gameOverPanel, false);
        score.smashFX = new[] { Add<ParticleSystem>("SmashFX0"), Add<ParticleSystem>("SmashFX1") };
        score.rateController = Add<RateUsController>("RateUsController");
        score.rateController.rateUsPanel = Obj("RateUsPanel", active: false);

        Add<MoneyManager>("MoneyManager").allMoneyText = Add<Text>("MoneyText");

        var store = Add<StoreController>("StoreController");
        // The tool models are hidden children of Tool, so they also follow Tool's activity.
        store.toolInGame = Enumerable.Range(0, ToolCount).Select(i => Obj("ToolInGame" + i, tool, false)).ToArray();
        store.buyToolButton = Enumerable.Range(0, ToolCount).Select(i => Obj("BuyButton" + i)).ToArray();
        store.selectToolButton = Enumerable.Range(0, ToolCount).Select(i => Obj("SelectButton" + i)).ToArray();
        store.checkImage = Enumerable.Range(0, ToolCount).Select(i => Obj("Check" + i, active: false)).ToArray();
        // Cost is index × 100: tool 0 costs 0 and tool 12 costs 1200.
        store.toolCcost = Enumerable.Range(0, ToolCount).Select(i => i * 100).ToArray();
        store.noMoneyPanel = Obj("NoMoneyPanel", active: false);
        store.noMoneyAnim = store.noMoneyPanel.AddComponent<Animator>();
        store.adsButton = Obj("AdsButton");
        store.scrollbar = Add<Scrollbar>("StoreScrollbar");

        Obj("UIController").AddComponent<UIController>();
        var masks = Add<MaskChecker>("MaskChecker");
        masks.topMask = Obj("TopMask");
        masks.bottomMask = Obj("BottomMask");
        masks.leftBoard = Obj("LeftBoard");
        masks.rightBoard = Obj("RightBoard");

        // The ad behaviours and each click helper get an object of their own; the AdmobVNTIS
        // stub's static calls reach them through Engine.Find.
        Obj("Admob").AddComponent<AdmobVNTIS>();
        Obj("AdmobInterstitial").AddComponent<AdmobVNTIS_Interstitial>();
        Add<clickToShowBanner>("ShowBanner");
        Add<clickToHideBanner>("HideBanner");
        Add<clickToShowMargin>("ShowMargin");
        Add<clickToShowMarginAndThenAlign>("MarginAndAlign");
        Add<clickToShowRules>("ShowRules");
        Add<clicktoloadinterstitial>("LoadInterstitial");
    }
}
