/*
 * Drives the game through a scripted host: each test resets shared global state in the
 * constructor, sends text commands (button names, "wait" durations, "hit"/"miss", "Buy n", "click
 * ...") through Host.Run, and then asserts on scene objects found by name, on saved PlayerPrefs
 * values and on the console transcript captured in a StringWriter. Console output, PlayerPrefs,
 * Screen and Time are all process-wide, so parallel test execution is turned off for the whole
 * assembly. Tests that need saved values write them first and then press RestartButton, so the
 * reloaded scene reads them at launch.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a fresh instance for every [Fact], so the constructor runs before each test and the
/// output buffer starts empty.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Holds everything written to Console during one test, such as sound plays, animator triggers
    /// and toasts, so Said can assert on them.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Redirected before Host.Load so that messages written at launch, such as the menu music,
        // are captured too.
        Console.SetOut(output);
        // Clears saved values so every test starts with no money, no best scores and default
        // settings.
        PlayerPrefs.DeleteAll();
        // Portrait 1080x1920 is the default screen size; the board-layout test overrides it for
        // each case.
        Screen.width = 1080;
        Screen.height = 1920;
        // Reset because a clock hit lowers timeScale. The 0.02 s step matches the single wait in
        // Throw and the 50 fps that the frame counter reports.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        // Static flag, so it is cleared here or a slow-motion state would carry into the next
        // test.
        TimeManager.isSlowmo = false;
        // Loads the scene only after every global above is set, because startup reads PlayerPrefs
        // and the screen size.
        Host.Load();
    }

    /// <summary>
    /// Commands run strictly in order, so a "wait" only affects what earlier commands set up.
    /// </summary>
    static void Do(params string[] lines) { foreach (var line in lines) Host.Run(line); }
    static GameObject Find(string name) => Engine.Find(name);
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when it or any of its parents is
    /// inactive.
    /// </summary>
    static bool Shown(string name) => Find(name).activeInHierarchy;
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static bool Muted(string name) => Find(name).GetComponent<AudioSource>().mute;
    /// <summary>
    /// The tool's vertical scale is 1 or -1 depending on which side it faces; tests read it once a
    /// 0.5 s swing is over.
    /// </summary>
    static float ScaleY => Find("Tool").transform.localScale.y;
    static SpawnController Spawn => Engine.Find<SpawnController>();
    /// <summary>
    /// An instance member, unlike the other helpers, because it reads this test's own output
    /// buffer.
    /// </summary>
    bool Said(string text) => output.ToString().Contains(text);
    /// <summary>
    /// A thrown object is recognised by its DestroyController; the array is a snapshot taken at the
    /// moment of the call.
    /// </summary>
    static GameObject[] Thrown => Engine.Objects.Where(g => g.GetComponent<DestroyController>() != null).ToArray();

    /// <summary>
    /// Instantiates the prefab directly instead of waiting for the spawner. The one-step wait makes
    /// the object live before "hit" or "miss" is sent.
    /// </summary>
    static GameObject Throw(GameObject prefab)
    {
        var item = UnityEngine.Object.Instantiate(prefab);
        Do("wait 0.02");
        return item;
    }

    /// <summary>
    /// Writes the given values before the reload so the new scene reads them at launch; with no
    /// arguments it is a plain reload, which still counts as a launch.
    /// </summary>
    static void Restart(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Do("RestartButton");
    }

    [Fact]
    public void LaunchRestoresSavedValuesAndCountsLaunches()
    {
        // ToolInGame 3 should show the ToolInGame3 model, and Audio 1 means both sources start
        // muted.
        Restart(("Money", 25), ("Audio", 1), ("MusicGenre", 2), ("b_qar2", 7), ("ToolInGame", 3));
        Assert.Equal(": 25", Text("MoneyText"));
        Assert.True(Muted("MusicSource") && Muted("SoundSource"));
        Assert.Equal("SoundOff", Find("AudioIcon").GetComponent<Image>().sprite.name);
        Assert.Equal("COUNTRY", Text("GenreText"));
        Assert.Equal("7", Text("BestScoreText"));
        Assert.True(Shown("ToolInGame3"));
        Assert.True(Said("MusicSource: plays menu"));
        // Three RestartButton presses after the cleared start leave the Launch counter at 3.
        Restart();
        Restart();
        Assert.Equal(3, PlayerPrefs.GetInt("Launch"));
    }

    [Fact]
    public void StartShowsTheGameAndPlaysTheGenreTrack()
    {
        Restart(("MusicGenre", 1));
        Do("StartButton");
        Assert.False(Shown("MenuPanel"));
        Assert.True(Shown("Aim") && Shown("ScoreText") && Shown("SpawnController"));
        Assert.True(Find("TopMenuPanel").GetComponent<Animator>().enabled);
        // The stop must be directly followed by the genre track; MusicGenre 1 plays rock.
        Assert.True(Said("MusicSource: stopped\nMusicSource: plays rock"));
        Do("wait 0.5");
        Assert.Equal(-1, ScaleY);
    }

    [Fact]
    public void KickSwingsToTheOtherSideButNotDuringASwing()
    {
        // This kick is pressed during the opening swing that StartButton begins, so it is ignored
        // and the tool ends at -1, as after a plain start. The second kick comes after that swing
        // and turns the tool to 1.
        Do("StartButton", "KickButton", "wait 0.5");
        Assert.False(Shown("Aim"));
        Assert.Equal(-1, ScaleY);
        Do("KickButton", "wait 0.5");
        Assert.Equal(1, ScaleY);
        Assert.True(Said("SoundSource: plays wipe"));
    }

    [Fact]
    public void ThrowingStartsAfterHalfASecondAndEveryTenthIsABonus()
    {
        // 0.48 s is just short of the half-second delay; 0.48 + 0.54 = 1.02 s leaves room for
        // exactly one throw.
        Do("StartButton", "wait 0.48");
        Assert.Empty(Thrown);
        Do("wait 0.54");
        var first = Thrown.Single();
        Assert.True(Said("pushed"));
        // 15.2 s more lets the first object expire and enough throws happen to pass the tenth.
        Do("wait 15.2");
        Assert.DoesNotContain(first, Engine.Objects);
        // Collects spawned object names, in order, from transcript lines of the form
        // "<name>(Clone) made".
        var made = Regex.Matches(output.ToString(), "(\\w+)\\(Clone\\) made").Select(m => m.Groups[1].Value).ToList();
        Assert.All(made.Take(10), name => Assert.StartsWith("Item", name));
        // Index 10 is the eleventh spawn, which must be one of the three bonus kinds.
        Assert.Contains(made[10], new[] { "Clock", "Star", "Bomb" });
    }

    [Fact]
    public void SmashScoresOnceShowsThePiecesAndRemovesTheObject()
    {
        var item = Throw(Spawn.items[0]);
        Do("hit");
        // A second trigger with the tool after "hit" must not add another point.
        Engine.Send(item, "OnTriggerEnter", Find("Tool").GetComponent<Collider>());
        Assert.Equal("1", Text("ScoreText"));
        Assert.True(Shown("Item0Smashed"));
        Assert.False(item.GetComponent<MeshRenderer>().enabled || item.GetComponent<Collider>().enabled);
        Assert.True(item.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Said("SoundSource: plays smash"));
        // The smashed object is removed about two seconds after the hit.
        Do("wait 2.02");
        Assert.DoesNotContain(item, Engine.Objects);
        // Nine more smashes make ten in all, after which the particle effect and the smashFX sound
        // must appear in that order.
        for (int i = 0; i < 9; i++) { Throw(Spawn.items[0]); Do("hit"); }
        Assert.True(Said("particle effect\nSoundSource: plays smashFX"));
    }

    [Fact]
    public void ClockSlowsTimeForAMoment()
    {
        Throw(Spawn.clock);
        Do("hit");
        // The clock sets timeScale to 0.4 and hides KickButton; both come back after 0.4 s.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.False(Shown("KickButton"));
        Do("wait 0.4");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("KickButton"));
    }

    [Fact]
    public void StarGivesTenCoins()
    {
        Throw(Spawn.star);
        Do("hit");
        Assert.Equal(": 10", Text("MoneyText"));
    }

    [Fact]
    public void BombStopsTheToolAndEndsTheGameASecondLater()
    {
        Throw(Spawn.bomb);
        Do("hit");
        Assert.False(GameManager.Instanse.toolController.enabled);
        // 0.9 s is before the one-second delay and 1.1 s in total is after it.
        Do("wait 0.9");
        Assert.False(Shown("GameOverPanel"));
        Do("wait 0.2");
        Assert.True(Shown("GameOverPanel"));
        Restart();
        Throw(Spawn.bomb);
        // A bomb hit after 4.5 s in the air still ends the game 1.1 s later.
        Do("wait 4.5", "hit", "wait 1.1");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void GameOverShowsScoresSavesTheBestAndABonus()
    {
        Throw(Spawn.items[1]);
        Do("hit");
        Throw(Spawn.items[1]);
        // One hit and then a miss ends the game with a score of 1.
        Do("miss");
        Assert.True(Said("Camera: animator trigger IsBlur"));
        Assert.False(GameManager.Instanse.toolController.enabled || Shown("SpawnController") || Shown("GameOverZone"));
        Assert.Equal("YOUR SCORE: 1", Text("YourScoreText"));
        Assert.Equal("BEST SCORE: 1", Text("BestScoreGameOverText"));
        // The best is stored under either b_qar0 or b_qar_k0, so the test checks the sum.
        Assert.Equal(1, PlayerPrefs.GetInt("b_qar0") + PlayerPrefs.GetInt("b_qar_k0"));
        Assert.True(Shown("HighScore") && Said("SoundSource: plays lose"));
        Do("wait 0.5");
        // One of two bonus panels appears; if Bonus0 shows, an interstitial must have been shown,
        // otherwise Bonus1 must be visible.
        Assert.True(Shown("Bonus0") ? Said("interstitial shown") : Shown("Bonus1"));
    }

    [Fact]
    public void BonusObjectsDoNotEndTheGame()
    {
        // A clock, a star and a bomb that reach GameOverZone must not end the game.
        foreach (var prefab in new[] { Spawn.clock, Spawn.star, Spawn.bomb })
            Engine.Send(Throw(prefab), "OnTriggerEnter", Find("GameOverZone").GetComponent<Collider>());
        Assert.False(Shown("GameOverPanel"));
    }

    [Fact]
    public void EachGenreKeepsItsBestAndTheOldKeyIsCarriedOver()
    {
        // best_score1 is an old key. Loading genre 1 through NextSoundButton shows its 12, deletes
        // the key and stores the value as b_qar1.
        Restart(("best_score1", 12));
        Do("NextSoundButton");
        Assert.Equal("12", Text("BestScoreText"));
        Assert.False(PlayerPrefs.HasKey("best_score1"));
        Assert.Equal(12, PlayerPrefs.GetInt("b_qar1"));
        Do("PreviousSoundButton");
        // Genre 0 has no saved best, so it shows 0.
        Assert.Equal("0", Text("BestScoreText"));
    }

    [Fact]
    public void MuteTogglesBothSourcesAndTheIcon()
    {
        Do("AudioButton");
        Assert.True(Muted("SoundSource") && Muted("MusicSource"));
        Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
        Do("AudioButton");
        Assert.False(Muted("SoundSource") || Muted("MusicSource"));
        Assert.Equal("SoundOn", Find("AudioIcon").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void GenresWrapAroundBothWays()
    {
        // Previous from genre 0 wraps to 4 (DUBSTEP). The two Next presses then go 4 to 0 to 1
        // (ROCK).
        Do("PreviousSoundButton");
        Assert.Equal("DUBSTEP", Text("GenreText"));
        Assert.Equal(4, PlayerPrefs.GetInt("MusicGenre"));
        Do("NextSoundButton", "NextSoundButton");
        Assert.Equal("ROCK", Text("GenreText"));
    }

    [Fact]
    public void StoreBuysAndSelectsOwnedTools()
    {
        Restart(("Money", 1000));
        Do("OpenStor");
        Assert.True(Shown("SelectButton0") && Shown("BuyButton1"));
        Assert.False(Shown("BuyButton0") || Shown("SelectButton1"));
        // Tool 4 costs 400 here (1000 to 600). Tool 12 costs more than the remaining 600, so the
        // no-money panel appears.
        Do("Buy 4");
        Assert.Equal(": 600", Text("MoneyText"));
        Assert.True(Shown("ToolInGame4") && Shown("Check4") && Shown("SelectButton4"));
        Assert.False(Shown("Check0"));
        Do("Buy 12");
        Assert.True(Shown("NoMoneyPanel") && Said("NoMoneyPanel: animator trigger NoMoney"));
        // Tool 5 is not owned, so selecting it leaves ToolInGame at 4.
        Do("SelectTool 5");
        Assert.Equal(4, PlayerPrefs.GetInt("ToolInGame"));
        Do("SelectTool 0");
        Assert.True(Shown("ToolInGame0") && Shown("Check0"));
        // Selecting an owned tool spends nothing.
        Assert.Equal(600, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void ScrollbarFollowsTheSelectedToolsBand()
    {
        // Each pair is a selected tool and the scrollbar value its store band should scroll to,
        // from 1 at tool 2 down to 0 at tool 12.
        var bands = new[] { (2, 1f), (3, .73f), (8, .45f), (9, .18f), (12, 0f) };
        foreach (var (tool, value) in bands)
        {
            PlayerPrefs.SetInt("ToolInGame", tool);
            Do("OpenStor");
            Assert.Equal(value, Engine.Find<Scrollbar>().value);
        }
    }

    [Fact]
    public void CoinsAreShownAndSaved()
    {
        // A gift without a video gives 10 coins, and the reload shows the coins were saved.
        Do("GiftButton false");
        Restart();
        Assert.Equal(": 10", Text("MoneyText"));
    }

    [Fact]
    public void VideoGiftGivesFiftyAndRestartsTheCooldown()
    {
        Do("GiftButton true", "wait 1");
        Assert.Equal(": 50", Text("MoneyText"));
        // The cooldown counts down from an hour; after 1 s it reads 59 : 59 or 59 : 58, depending
        // on rounding.
        Assert.Matches("59 : 5[89]", Text("TimerText"));
        Assert.False(Find("VideoButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void CooldownSurvivesARestartAndUnlocksAfterTheHour()
    {
        // Backdates the saved time, in DateTime.ToBinary form, by 3599.5 s. The reloaded timer
        // shows 00 : 00 and unlocks within the next second.
        PlayerPrefs.SetString("LastSavedDate", DateTime.Now.AddSeconds(-3599.5).ToBinary().ToString());
        Do("RestartButton", "wait 0.1");
        Assert.Equal("00 : 00", Text("TimerText"));
        Do("wait 1");
        Assert.False(Find("TimerText").GetComponent<Text>().enabled);
        Assert.True(Find("VideoButton").GetComponent<Button>().interactable);
    }

    /// <summary>
    /// One hit and then a miss ends a game with a score of 1, which is a new best while b_qar0 is
    /// unset.
    /// </summary>
    void NewBest()
    {
        Throw(Spawn.items[0]);
        Do("hit");
        Throw(Spawn.items[0]);
        Do("miss");
    }

    [Fact]
    public void RateUsShowsFromTheThirdLaunchUntilRated()
    {
        NewBest();
        Assert.False(Shown("RateUsPanel"));
        // Deleted so that the next game is again a new best.
        PlayerPrefs.DeleteKey("b_qar0");
        // Launch 2 plus this reload makes the third launch.
        Restart(("Launch", 2));
        NewBest();
        Assert.True(Shown("RateUsPanel"));
        // Marks the app as rated, so later new bests skip the panel.
        Do("RateUsIsShow");
        PlayerPrefs.DeleteKey("b_qar0");
        Restart();
        NewBest();
        Assert.False(Shown("RateUsPanel"));
    }

    [Fact]
    public void RestartLoadsMainAnewKeepingSavedValues()
    {
        // The gift's coins outlast the reload, while the started game does not.
        Do("GiftButton false", "StartButton", "RestartButton");
        Assert.True(Shown("MenuPanel"));
        Assert.Equal(": 10", Text("MoneyText"));
    }

    [Fact]
    public void OpenURLOpensTheLink()
    {
        // The text after the command name is passed through as the link to open.
        Do("OpenURLButton https://example.com/a");
        Assert.True(Said("opens https://example.com/a"));
    }

    [Fact]
    public void MasksAndBoardsFollowTheAspectBand()
    {
        // Each triple is a screen width and height and the LeftBoard x expected at that aspect
        // ratio.
        var bands = new[] { (900, 2000, -2.93f), (1080, 1920, -3.32f), (1200, 1920, -3.64f), (1240, 1920, 0f), (1300, 1920, -3.86f), (1536, 2048, -4.25f) };
        foreach (var (width, height, x) in bands)
        {
            (Screen.width, Screen.height) = (width, height);
            Do("RestartButton");
            Assert.Equal(x, Find("LeftBoard").transform.position.x);
        }
    }

    [Fact]
    public void BlurDrawsTheFrameSmallerThroughItsPasses()
    {
        // One frame lets the blur run: it draws the frame at a quarter size (1080x1920 to
        // 270x480), applies BlurMaterial twice at that size, draws back at full size and releases
        // every temporary texture.
        Do("wait 0.02");
        Assert.Equal("blits: 1080x1920 -> 270x480; 270x480 -> 270x480 with BlurMaterial; 270x480 -> 270x480 with BlurMaterial; "
            + "270x480 -> 1080x1920; temporaries out: 0", Graphics.LastFrame);
    }

    [Fact]
    public void FpsCounterShowsFrameTime()
    {
        Do("wait 1");
        // At a 0.02 s step, the counter reports 19.9 ms and 50 fps after one second.
        Assert.Equal("19.9 ms (50 fps)", GUI.labels.Single());
    }

    [Fact]
    public void BannerDemoObjectsReportWithToasts()
    {
        var banner = AdmobVNTIS._get();
        Do("click ShowBanner");
        Assert.True(banner.bannerShown);
        Do("click HideBanner", "click ShowMargin");
        Assert.False(banner.bannerShown);
        // ShowMargin sets both margins to 0.3 and leaves the banner hidden after HideBanner.
        Assert.Equal((0.3f, 0.3f), (banner.marginX, banner.marginY));
        Do("click MarginAndAlign");
        Assert.Equal((0.1f, 0f), (banner.marginX, banner.marginY));
        Do("click ShowRules");
        Assert.Equal(new[] { AdmobVNTIS.Rules.ALIGN_PARENT_LEFT, AdmobVNTIS.Rules.CENTER_VERTICAL }, banner.rules);
        // Each demo click reports through an "Android admob.admob" line in the transcript.
        Assert.True(Said("Android admob.admob(You've just clicked margin&align, 0)"));
    }

    [Fact]
    public void MarginAndRuleClicksDoNothingWithoutABanner()
    {
        // With the Admob object destroyed and one step waited, the margin and rule clicks must
        // produce no toast at all.
        UnityEngine.Object.Destroy(Find("Admob"), 0);
        Do("wait 0.02", "click ShowMargin", "click MarginAndAlign", "click ShowRules");
        Assert.False(Said("Android"));
    }

    [Fact]
    public void InterstitialDemoShowsALongToastWhenOpened()
    {
        Do("click LoadInterstitial");
        // The trailing 1, against 0 for the margin click above, marks the long toast that follows
        // the interstitial.
        Assert.True(Said("interstitial shown\nAndroid admob.admob(this text show when AdOpened, 1)"));
    }
}
