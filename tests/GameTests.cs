/*
 * Plays the game through the scenes that Program.BuildScene builds, much as the console host does.
 * Each test calls Launch to wipe the saved data and boot, then clicks labels, runs frames and
 * sends touch, fall and pause messages. It then checks the drawn texts, active object names,
 * preferences and Engine.Log. Launch resets only the data folder, the language and the log; each
 * Boot rebuilds the scene, and the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// エンジンの状態は static なので、テストを並列に走らせない。
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// ゲームの各機能を、起動（example）が組み立てるシーンを通してプレイヤーのように動かす。
/// </summary>
public class GameTests
{
    // 新しいデータフォルダで起動する。
    static void Launch(bool firstLaunch = false, SystemLanguage language = SystemLanguage.English)
    {
        // Each test gets an empty preferences file and screenshot folder, so bests and
        // first-launch flags never carry over between tests.
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PlayerData");
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
        Application.systemLanguage = language;
        if (!firstLaunch)
        {
            // Written before booting so Manager.Start stays on the game scene. With firstLaunch
            // the key is absent, and GetInt's default of 1 sends the game to Story1.
            PlayerPrefs.SetInt("isFirstLaunch", 0);
        }
        Relaunch();
    }

    static void Relaunch()
    {
        // Clearing first lets a test compare the whole log with what this launch produced.
        Engine.Log.Clear();
        Program.Boot();
        // Three frames: the first builds scene 0, the second runs Awake and Start, and the third
        // starts any story scene Manager queued.
        Engine.Run(0.1f);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static bool Shown(string name)
    {
        return Engine.Objects.Any(o => o.activeSelf && o.name == name);
    }

    // スタートボタンを押し、体重がリセットされるまで進める。
    static WeightText StartRound()
    {
        Engine.Click("Start");
        // Each Run(0) is exactly one frame; the click is used in the first frame's OnGUI pass.
        Engine.Run(0);
        Engine.Run(0);
        return Find<WeightText>();
    }

    static void Touch(GameObject toucher)
    {
        // Sends the trigger message directly, with the toucher's collider as its argument. The
        // Ball test shows that only the layer-8 player counts.
        Find<SpecialItem>().gameObject.SendMessage("OnTriggerEnter2D", toucher.GetComponent<Collider2D>());
        // One frame lets the Destroy take effect at frame end and redraws the GUI.
        Engine.Run(0);
    }

    static void TouchByPlayer()
    {
        Touch(Engine.Objects.First(o => o.name == "Player"));
    }

    static void Fall()
    {
        Find<Manager>().GameOver();
        Engine.Run(0);
    }

    static void Pause(bool pause)
    {
        Engine.SendToAll("OnApplicationPause", pause);
    }

    [Fact]
    public void FirstLaunchShowsStory1AndLaterLaunchesStayOnTheGame()
    {
        Launch(firstLaunch: true);
        Assert.True(Shown("Story1"));

        PlayerPrefs.SetInt("isFirstLaunch", 0);
        Relaunch();
        Assert.False(Shown("Story1"));
        Assert.True(Shown("Manager"));
    }

    [Fact]
    public void Story1ShowsItsTextAndGoesToStory2ByNextOrAfter10Seconds()
    {
        Launch(firstLaunch: true);
        Assert.Contains(Engine.Drawn, text => text.StartsWith("The clown finished the last day of \nthe circus"));
        Engine.Click("NEXT >>");
        // The press queues level 2, which is built at the end of this same frame.
        Engine.Run(0);
        Assert.True(Shown("Story2"));

        Application.LoadLevel(1);
        // 9.8 s is 294 frames and Story1 still shows. The next 0.3 s adds 9 frames, reaching 303,
        // past the 300 frames of ten seconds.
        Engine.Run(9.8f);
        Assert.True(Shown("Story1"));
        Engine.Run(0.3f);
        Assert.True(Shown("Story2"));
    }

    [Fact]
    public void Story2ShowsItsTextAndEndsTheFirstLaunchByNextOrAfter10Seconds()
    {
        Launch(firstLaunch: true);
        Application.LoadLevel(2);
        // The first of these frames builds scene 2 and the later ones draw it.
        Engine.Run(0.1f);
        Assert.Contains(Engine.Drawn, text => text.StartsWith("\"Oh no!\"\n\nHis body became very fat."));
        Engine.Click("NEXT >>");
        Engine.Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstLaunch", 1));
        Assert.True(Shown("Manager"));

        PlayerPrefs.SetInt("isFirstLaunch", 1);
        Application.LoadLevel(2);
        // 10.2 s is 306 frames, enough for the ten-second limit plus the frames that build and
        // start the game scene.
        Engine.Run(10.2f);
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstLaunch", 1));
        Assert.True(Shown("Manager"));
    }

    [Fact]
    public void StartButtonStartsARoundHidesTheResultAndResetsWeightAndCounts()
    {
        Launch();
        Assert.Contains("[Start]", Engine.Drawn);
        // Pausing stops the weight from dropping over time, so the touch gives an exact result and
        // the later reset to 100.0 is unambiguous.
        Pause(true);
        WeightText weightText = StartRound();
        TouchByPlayer();
        Fall();
        // Set by hand after the round so that the next StartRound must visibly zero them.
        weightText.ramenCount = 2;
        weightText.cakeCount = 1;
        Assert.True(Shown("ResultWindow"));

        StartRound();
        Assert.True(Find<Manager>().IsPlaying());
        Assert.DoesNotContain("[Start]", Engine.Drawn);
        Assert.False(Shown("ResultWindow"));
        Assert.Equal("100.0kg", weightText.getWeightText());
        Assert.Equal(0, weightText.ramenCount + weightText.cakeCount);
    }

    [Fact]
    public void WeightDrops01KgEachHalfSecondOnlyWhileTheRoundIsOnAndNotPaused()
    {
        Launch();
        Engine.Click("Start");
        Engine.Run(0);
        // 1 s is 30 frames, two half-second drops of 0.1 kg, giving 99.8 from 100.
        Engine.Run(1);
        WeightText weightText = Find<WeightText>();
        Assert.Equal("99.8kg", weightText.getWeightText());

        Pause(true);
        Engine.Run(1);
        Assert.Equal("99.8kg", weightText.getWeightText());
        Pause(false);
        // The paused second dropped nothing; 0.5 s more gives one drop, to 99.7.
        Engine.Run(0.5f);
        Assert.Equal("99.7kg", weightText.getWeightText());

        Fall();
        // After GameOver, another second leaves the weight unchanged.
        Engine.Run(1);
        Assert.Equal("99.7kg", weightText.getWeightText());
    }

    [Fact]
    public void SpecialItemTouchedByThePlayerTakes5KgAndAnotherLayerDoesNothing()
    {
        Launch();
        WeightText weightText = Find<WeightText>();
        // A new object has layer 0, not the player's layer 8, so its touch must leave all three
        // items and the weight alone.
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Collider2D>();
        Touch(ball);
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "SpecialItem"));
        Assert.Equal(100f, weightText.getWeight());

        TouchByPlayer();
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "SpecialItem"));
        Assert.Equal(95f, weightText.getWeight());
        // The touched item spawns an active clone of the AddWeightText prefab, which was built
        // outside the scene list.
        Assert.True(Shown("AddWeightText(Clone)"));
    }

    [Fact]
    public void StartBlocksMoveLeftAt10PerSecondAndGoOncePastMinus20()
    {
        Launch();
        Func<float[]> blocks = () => Engine.Objects.Where(o => o.name == "StartBlocks").Select(o => o.transform.position.x).ToArray();
        float[] before = blocks();
        Engine.Run(1);
        float[] after = blocks();
        Assert.Equal(5, after.Length);
        for (int i = 0; i < 5; i++)
        {
            // Thirty frames each add velocity.x/30 to x, so the 10-unit drop is compared to 3
            // decimal places to allow for float rounding.
            Assert.Equal(before[i] - 10, after[i], 3);
        }
        Engine.Run(1);
        // After 2 s one block has gone. After 5 s in all, even the block that started at x 20 is
        // at -30, so none remain.
        Assert.Equal(4, blocks().Length);
        Engine.Run(3);
        Assert.Empty(blocks());
    }

    [Fact]
    public void ResultShowsLowestWeightCountsAndTitleAndTheBestIsReadOnTheNextLaunch()
    {
        Launch();
        Pause(true);
        StartRound();
        TouchByPlayer();
        Pause(false);
        // Half a second after the touch takes 0.1 kg more, so the lowest weight is 94.9 and the
        // under-95 title appears.
        Engine.Run(0.5f);
        Fall();
        // Exact order of the last OnGUI pass: the start button first, then the result window's
        // labels and buttons, with no Facebook button.
        Assert.Equal(new[] { "[Start]", "Lowest weight: 94.9kg", "Ramen: 0 bowls", "Big cakes: 0", "Under 95kg achieved!", "Diet has begun level", "[Twitter]", "[LINE]" }, Engine.Drawn);
        Assert.True(Shown("BestText"));

        Relaunch();
        // The best saved at GameOver is read back by the newly built WeightText.
        Assert.Equal("BEST:94.9kg", Find<WeightText>().getLightWeightText());
    }

    [Fact]
    public void NoTitleAt95KgAndBestTextOnlyWhenTheBestImproved()
    {
        Launch();
        Pause(true);
        StartRound();
        TouchByPlayer();
        Fall();
        // Exactly 95.0 is not under 95, so no title is drawn, yet the best improved and BestText
        // shows.
        Assert.Contains("Lowest weight: 95.0kg", Engine.Drawn);
        Assert.DoesNotContain(Engine.Drawn, text => text.StartsWith("Under"));
        Assert.True(Shown("BestText"));

        StartRound();
        // A round ended at once stays at 100.0, which does not beat the 95.0 best, so BestText
        // stays hidden.
        Fall();
        Assert.Contains("Lowest weight: 100.0kg", Engine.Drawn);
        Assert.False(Shown("BestText"));
    }

    [Fact]
    public void TwitterButtonLogsCapturesAndOpensTheTwitterShare()
    {
        Launch();
        // GameOver without a Start still shows the result window.
        Fall();
        Engine.Click("Twitter");
        // 1.1 s lets the delayed capture run. The tweet text is "%20" because both the share text
        // and the URL are empty here.
        Engine.Run(1.1f);
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "screenshot*.png"));
        Assert.Equal(new[] { "LogEvent: ScreenShot/share_result/twitter/0", "OpenURL: https://twitter.com/intent/tweet?text=%20", "LogEvent: ScreenShot/capture/capture screen/0" }, Engine.Log);
    }

    [Fact]
    public void LineButtonCapturesAndOpensLineWithTheImagePath()
    {
        Launch();
        Fall();
        Engine.Click("LINE");
        Engine.Run(1.1f);
        string shot = Directory.GetFiles(Application.persistentDataPath, "screenshot*.png").Single();
        // LINE receives the full path of the single screenshot file.
        Assert.Equal(new[] { "LogEvent: ScreenShot/share_result/LINE/0", "OpenURL: line://msg/image/" + shot }, Engine.Log);
    }

    [Fact]
    public void JapaneseTextsComeFromTheTableAndMissingKeysKeepTheDefault()
    {
        // The table is Resources/Japanese.txt beside the test assembly, named by the language
        // enum's text.
        Launch(firstLaunch: true, language: SystemLanguage.Japanese);
        Assert.Contains(Engine.Drawn, text => text.StartsWith("ピエロはサーカスの最終公演を終えて眠りについた。\n\n"));

        PlayerPrefs.SetInt("isFirstLaunch", 0);
        Relaunch();
        Assert.Equal("最低記録:100.0kg", Find<WeightText>().getLightWeightText());
        Fall();
        Assert.Contains("最低体重: 100.0kg", Engine.Drawn);
    }

    [Fact]
    public void FontSizesScaleWithDpiOver160AndStayAtDpi0()
    {
        Launch();
        // Boot sets 320 dpi, so Density.Value is 2 and the 18 set in BuildScene reads 36.
        Assert.Equal(36, Find<ResultWindow>().textStyle.fontSize);

        Program.Boot();
        // Set after Boot, which would otherwise restore 320. The scene rebuilt in the frames below
        // then sees Density.Value 1 and keeps 18.
        Screen.dpi = 0;
        Engine.Run(0.1f);
        Assert.Equal(18, Find<ResultWindow>().textStyle.fontSize);
    }
}
