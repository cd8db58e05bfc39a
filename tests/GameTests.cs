/*
 * Plays the game in one process through Game.Launch and Game.Do, and checks what it printed and
 * which objects show. Output swaps Console.Out for a StringWriter around a call and its actions.
 * Start relaunches with GGTYPE set, while Run carries on the current game, so each test opens with
 * Start (or Running) and then chains Run calls. The engine's objects and timers, PlayerPrefs, the
 * Chartboost cache, ADManager._instance and Console.Out are static and shared between tests. The
 * helpers look objects up among active ones only, so an inactive or destroyed object counts as not
 * shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, played through the start program's scenes and typed actions.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The line the Android bridge prints when an interstitial is asked for.
    /// </summary>
    const string Insert = "android: showInsert()";

    // A fresh launch at the menu, with GGTYPE as the Android side's ad strategy; returns what it printed.
    static string Start(string region, string ggtype, params string[] actions)
    {
        // Set before Launch, so the strategy read while the menu starts up is this value; null
        // removes the variable and the bridge then reads 0.
        Environment.SetEnvironmentVariable("GGTYPE", ggtype);
        return Output(() => Game.Launch(region), actions);
    }

    static string Run(params string[] actions) => Output(() => { }, actions);

    /// <summary>
    /// Console.Out is restored in finally because Game.Do, unlike Main, lets an action's exception
    /// escape.
    /// </summary>
    static string Output(Action call, params string[] actions)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            call();
            foreach (var action in actions) Game.Do(action);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // A level entered from the menu, the run started and the tip closed; strategy 4 has no interstitial cooldown.
    static CareerRushPlayer Running()
    {
        // The two waits give the menu, and then level 1, a few frames to start before the tap.
        Start("cn", "4", "wait 0.1", "send levelloder PlayGame", "wait 0.1", "send Player PlayGame", "send UiManager close");
        return Player;
    }

    /// <summary>
    /// This and the Text helper throw when the object is inactive or missing, because Find then
    /// gives null.
    /// </summary>
    static CareerRushPlayer Player => GameObject.Find("Player").GetComponent<CareerRushPlayer>();
    /// <summary>
    /// A GameObject converts to false when null, so this is true only for an active object of that
    /// name.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// The line is escaped because searched lines contain parentheses, e.g. "android:
    /// showInsert()".
    /// </summary>
    static int Count(string output, string line) => Regex.Matches(output, Regex.Escape(line)).Count;

    /// <summary>
    /// Records each callback with its index, in the order received.
    /// </summary>
    class Answers : ADCallback
    {
        public List<string> got = new List<string>();
        public void onVideoShow(int index) => got.Add("show " + index);
        public void onVideoComplete(int index) => got.Add("complete " + index);
        public void onVideoFailed(int index) => got.Add("failed " + index);
        public void onVideoClose(int index) => got.Add("close " + index);
    }

    [Fact]
    public void MenuOpensWithTheLevelsAndAnInterstitialAfterThreeAndAHalfSeconds()
    {
        // 3.4 s is 102 frames with no interstitial; 0.2 s more (6 frames) crosses 3.5 s.
        Assert.DoesNotContain(Insert, Start("en", null, "wait 3.4"));
        Assert.True(Shown("menu") && !Shown("shop") && !Shown("loading"));
        // On a first run the labels show 0 and 1.
        Assert.Equal(("0", "1"), (Text("levelnum1"), Text("levelnum2")));
        Assert.Contains(Insert, Run("wait 0.2"));
    }

    [Fact]
    public void OnceTheCnLogoHasGoneTheMenuAsksAfterOneSecond()
    {
        Start("cn", "3", "wait 0.1");
        Assert.True(Shown("Image"));
        Run("wait 2.5", "send levelloder PlayGame", "wait 2", "send UiManager mun");
        Assert.False(Shown("Image"));
        // Split into 0.9 s and 0.2 s to bracket the ask one second after the menu reopens.
        var first = Run("wait 0.9");
        Assert.DoesNotContain("==showInsert==", first);
        Assert.DoesNotContain("插屏间隔未到", first);
        Assert.Contains(Insert, Run("wait 0.2"));
    }

    [Fact]
    public void ShopShowsLoadingForOneSecondThenTheShop()
    {
        Start("en", null, "wait 0.1", "send levelloder shopPanel", "wait 0.9");
        Assert.True(Shown("loading") && !Shown("shop"));
        Run("wait 0.2");
        Assert.True(!Shown("loading") && Shown("shop"));
    }

    [Fact]
    public void PlayStoresLevelOneOnAFirstRunAndLoadsTheSavedLevel()
    {
        Start("en", null, "send levelloder PlayGame");
        // Tuples compare element by element: the saved level and the loaded scene are both 1.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("level"), Scene));
        PlayerPrefs.SetInt("level", 3);
        Run("send UiManager mun", "send levelloder PlayGame");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void PlayFromLevelFiveLoadsARandomLevelOneToFour()
    {
        Start("en", null);
        PlayerPrefs.SetInt("level", 5);
        // The query is deferred, so the 40 loads happen when Distinct enumerates it inside
        // Assert.Equal. If the four levels are equally likely, one is missed in 40 draws with a
        // chance of about 4 × 0.75^40 ≈ 0.00004.
        var seen = Enumerable.Range(0, 40).Select(_ =>
        {
            Run("send levelloder PlayGame");
            int scene = Scene;
            Run("send UiManager mun");
            return scene;
        });
        Assert.Equal(new[] { 1, 2, 3, 4 }, seen.Distinct().OrderBy(s => s));
        // Loading a random level leaves the saved level at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void VivoRewardHidesBothButtonsAndIsKeptForTheDay()
    {
        Start("en", null, "wait 0.1", "send VivoScript clickbtn");
        Assert.Contains("android: enterVivoGameCenter()", Run("send VivoScript open"));
        Assert.True(Shown("btn1") && Shown("btn2"));
        Assert.Contains("android: androidToast(恭喜获得奖励)", Run("send ADManager enterVivoGameCenterSucccess"));
        Assert.False(Shown("btn1") || Shown("btn2"));
        // The day is stored as whole days since DateTime.MinValue.
        Assert.Equal((int)(DateTime.Now - DateTime.MinValue).TotalDays, PlayerPrefs.GetInt("vivo_gamecenter_day"));
        Run("send levelloder PlayGame", "send UiManager mun", "wait 0.1");
        Assert.False(Shown("btn1"));
    }

    [Fact]
    public void MoreGamesAndPrivacyShowInCnOnlyAndAskAndroid()
    {
        Start("en", null, "wait 0.1");
        Assert.False(Shown("More") || Shown("Privacy"));
        // Relaunches in CN with strategy 1; both clicks' Android calls land in one output.
        var clicks = Start("cn", "1", "wait 0.1", "send More clickMore", "send Privacy clickMore");
        Assert.Contains("android: more()", clicks);
        Assert.Contains("android: yszc()", clicks);
    }

    [Fact]
    public void InsShowAsksWhenEnabledAtOnceOrLaterRefreshesTheBannerAndAsksWhenDisabled()
    {
        Start("cn", "4", "wait 0.1");
        Assert.Equal(1, Count(Run("send VivoScript clickbtn"), Insert));
        Assert.Contains("android: showBanner()", Run("send levelloder shopPanel"));
        Assert.Equal(1, Count(Run("wait 1.1"), Insert));
        Assert.Equal(1, Count(Run("wait 0.5"), Insert));
    }

    [Fact]
    public void ADGGTypeHidesItsObjectWithoutAdsAndInertEnableCountsEveryEnable()
    {
        Start("cn", null, "wait 0.1");
        Assert.False(Shown("videoButton"));
        var log = Start("en", null, "wait 0.1", "send levelloder shopPanel", "wait 1.1");
        Assert.True(Shown("videoButton"));
        // Takes the number from each "loading==onenableN" or "shop==onenableN" line; there must be
        // two, the second one higher by 1.
        var counts = Regex.Matches(log, @"(loading|shop)==onenable(\d+)").Select(m => int.Parse(m.Groups[2].Value)).ToArray();
        Assert.Equal(2, counts.Length);
        Assert.Equal(counts[0] + 1, counts[1]);
    }

    [Fact]
    public void LevelOpensWithPanelsHiddenItsLabelAndAnInterstitialAfterOneSecond()
    {
        Start("cn", "4", "wait 0.1", "send levelloder PlayGame");
        Assert.Equal(0, Count(Run("wait 0.9"), Insert));
        Assert.False(Shown("winpanel") || Shown("losspanel") || Shown("tishichuang") || Shown("pause"));
        Assert.Equal("关卡 1", Text("levelNo"));
        Assert.Equal(1, Count(Run("wait 0.2"), Insert));
    }

    [Fact]
    public void TapStartsTheRunAndTheFirstTipStopsTimeUntilClosed()
    {
        Start("cn", "4", "wait 0.1", "send levelloder PlayGame", "wait 1.1", "send Player PlayGame");
        var p = Player;
        // Tapping sets cash to 1, speed to 4 and the first status word.
        Assert.Equal((1, 4f, "失业者"), (p.levelCash, p.spline.followSpeed, p.statusText.text));
        Assert.True(p.PlayerAnim[0].flags["walk"] && !Shown("taptostart") && Shown("tishichuang"));
        // The tip holds timeScale at 0 until UiManager close; a second tap afterwards leaves it at
        // 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Count(Run("wait 0.9"), Insert));
        Assert.Equal(1, Count(Run("wait 0.2"), Insert));
        Run("send UiManager close");
        Assert.Equal(1, Time.timeScale);
        Run("send Player PlayGame");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MovingTouchesShiftTheRunnerAtMostThreeAndItRunsForward()
    {
        var p = Running();
        Run("swipe 10");
        // One swipe of 10 moves x to 50 × Deg2Rad ≈ 0.873; larger swipes are held to ±3.
        Assert.Equal(50 * Mathf.Deg2Rad, p.transform.position.x, 3);
        Run("swipe 100", "swipe 100");
        Assert.Equal(3, p.transform.position.x, 3);
        Run("swipe -1000", "swipe -1000", "swipe -1000");
        Assert.Equal(-3, p.transform.position.x, 3);
        var z = p.transform.position.z;
        Run("wait 1");
        // A speed of 4 over 30 frames of 1/30 s moves z by 4, checked to one decimal place.
        Assert.Equal(z + 4, p.transform.position.z, 1);
    }

    [Fact]
    public void PickupsAndObstaclesChangeTheCashByTheirTag()
    {
        var p = Running();
        // From the starting cash of 1 the changes add up to +10, so the total later shows "11$".
        // The last one, atm_machine_loss, leaves minus20Text and the loss particles on.
        foreach (var (tag, change) in new[] { ("atm_machine", 20), ("atm_machine", 20), ("Cash", 1), ("bundle_cash", 5), ("GoodDoor", 15),
            ("BadDoor", -15), ("Trash", -1), ("badBag", -5), ("Npc", -10), ("atm_machine_loss", -20) })
        {
            int before = p.levelCash;
            Run("touch " + tag);
            Assert.Equal(before + change, p.levelCash);
        }
        Assert.True(Shown("minus20Text") && p.cashParticleLoose.playing);
        // 1.1 s later the floating texts and the particles are gone.
        Run("wait 1.1");
        Assert.Equal("11$", Text("totalCash"));
        Assert.False(Shown("minus20Text") || Shown("minus10Text") || p.cashParticleLoose.playing);
    }

    [Fact]
    public void EachKindOfGateWorksItsSumOnTheCash()
    {
        var p = Running();
        // Each expected value is the cash after that gate, counted from 1: add20 gives 21, and
        // multi2 then gives 42.
        foreach (var (gate, cash) in new[] { ("add20", 21), ("multi2", 42), ("taxes20", 34), ("fls", 32) })
        {
            Run("touch " + gate);
            Assert.Equal(cash, p.levelCash);
        }
        // Restart rebuilds the level, so the player is fetched again; one atm_machine takes cash
        // from 1 to 21 for the second row.
        Run("send UiManager restartlevel", "wait 0.1", "send Player PlayGame", "send UiManager close", "touch atm_machine");
        p = Player;
        foreach (var (gate, cash) in new[] { ("decrease10", 11), ("div2", 5), ("rdm_taxes20", 6), ("tr", 8) })
        {
            Run("touch " + gate);
            Assert.Equal(cash, p.levelCash);
        }
    }

    [Fact]
    public void AGateCountsOnceAndSwitchesItsPairOff()
    {
        var p = Running();
        // The second pass through add20, and its switched-off pair decrease10, change nothing: 1 +
        // 20 = 21.
        Run("touch add20", "touch add20", "touch decrease10");
        Assert.Equal(21, p.levelCash);
    }

    [Fact]
    public void ALosingGateDownToZeroStopsTheRunAndFails()
    {
        var p = Running();
        // 1 + 5 + 4 × 1 = 10, and decrease10 brings it to exactly 0.
        Run("touch bundle_cash", "touch Cash", "touch Cash", "touch Cash", "touch Cash", "touch decrease10");
        Assert.Equal((0, 0f), (p.levelCash, p.spline.followSpeed));
        var fail = Run("wait 3.1");
        Assert.True(Shown("losspanel"));
        Assert.Contains("sound: play LevelFail", fail);
    }

    [Fact]
    public void CashBelowZeroFailsTheRun()
    {
        var p = Running();
        // Npc takes 10 from 1, leaving −9.
        Run("touch Npc", "wait 0.1");
        Assert.True(p.PlayerAnim[0].flags["fail"] && !Shown("statusText"));
        Assert.Contains("sound: play LevelFail", Run("wait 3"));
        Assert.True(Shown("losspanel"));
    }

    [Fact]
    public void OutfitsSwapTheDressAndTheStatus()
    {
        var p = Running();
        foreach (var (tag, dress, status) in new[] { ("gamer", 1, "玩家"), ("astronaut", 2, "宇航员"), ("racer", 3, "比赛者"), ("clown", 4, "小丑") })
        {
            Run("touch " + tag);
            Assert.True(Shown("Dress" + dress) && !Shown("Dress0") && p.PlayerAnim[dress].flags["walk"]);
            Assert.Equal((status, Color.red), (p.statusText.text, p.statusText.color));
        }
    }

    [Fact]
    public void EachCashBandShowsItsStackAndGauge()
    {
        var p = Running();
        // Each row gives cash, active stacks, gauge fill and colour; Max is set only at 120 and
        // above, so only the last row has it.
        foreach (var (cash, stacks, fill, color) in new[] { (5, 1, 0.01f, Color.red), (20, 8, 0.01f, Color.red), (40, 21, 0.01f, Color.red),
            (80, 31, 0.01f, Color.red), (90, 41, 0.72f, Color.cyan), (110, 51, 0.88f, Color.black), (130, 61, 1f, Color.cyan) })
        {
            p.levelCash = cash;
            // 0.04 s rounds to a single frame.
            Run("wait 0.04");
            Assert.Equal(stacks, p.CareerMoney.Count(m => m.activeSelf));
            Assert.Equal(fill, p.gaugeImg.fillAmount, 3);
            Assert.Equal(color, p.gaugeImg.color);
            Assert.Equal(cash >= 120, p.GaugeAnim.flags.ContainsKey("Max"));
        }
    }

    [Fact]
    public void FinishAboveEightyOpensTheDoorAndShowsTheWinPanelLater()
    {
        var p = Running();
        // Four ATMs take cash from 1 to 81, which is above 80.
        for (int i = 0; i < 4; i++) Run("touch atm_machine");
        Run("touch Finish");
        Assert.Equal(0, p.spline.followSpeed);
        Assert.False(Shown("gaugeHolder") || Shown("statusText"));
        Assert.True(p.DoorAnim.flags["Open"] && p.PlayerAnim.All(a => a.flags["victory"]));
        // At 4.4 s the panel is still hidden; by 4.6 s it shows.
        Run("wait 4.4");
        Assert.False(Shown("winpanel"));
        var win = Run("wait 0.2");
        Assert.True(Shown("winpanel"));
        Assert.Contains("sound: play LevelCom", win);
        Assert.Contains("vibrate", win);
        Assert.Equal(0, Count(Run("wait 0.9"), Insert));
        Assert.Equal(1, Count(Run("wait 0.2"), Insert));
    }

    [Fact]
    public void FinishWinsAboveThirtyAndOpensTheDoorAboveEighty()
    {
        // Each row relaunches the game. 30 loses, 80 wins with the door shut, and 81 also opens
        // the door.
        foreach (var (cash, won, door) in new[] { (30, false, false), (80, true, false), (81, true, true) })
        {
            var p = Running();
            p.levelCash = cash;
            Run("touch Finish", "wait 5");
            Assert.Equal((won, !won, door), (Shown("winpanel"), Shown("losspanel"), p.DoorAnim.flags.ContainsKey("Open")));
        }
    }

    [Fact]
    public void LevelButtonsPauseResumeAndMoveBetweenScenes()
    {
        Running();
        Run("send UiManager Pause");
        Assert.True(Shown("pause") && Time.timeScale == 0);
        Assert.Equal(1, Count(Run("wait 1.1"), Insert));
        Run("send UiManager gamejix");
        Assert.True(!Shown("pause") && Time.timeScale == 1);
        Run("send UiManager nextlevel");
        // Next from level 1 saves level 2 and loads it; restart then reloads the same scene.
        Assert.Equal((2, 2), (Scene, PlayerPrefs.GetInt("level")));
        Run("send UiManager restartlevel");
        Assert.Equal(2, Scene);
        Run("send UiManager mun");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void NextLevelPastFourCountsOnAndLoadsARandomLevel()
    {
        Running();
        PlayerPrefs.SetInt("level", 5);
        Run("send UiManager nextlevel");
        Assert.Equal(6, PlayerPrefs.GetInt("level"));
        // From saved level 5, next saves 6 and, by this check, loads a scene from 1 to 3.
        Assert.InRange(Scene, 1, 3);
    }

    [Fact]
    public void ChartboostButtonShowsACachedInterstitialOnceAScene()
    {
        Running();
        Assert.Contains("chartboost: interstitial shown", Run("send UiManager Ads"));
        Assert.DoesNotContain("chartboost", Run("send UiManager Ads"));
    }

    [Fact]
    public void GoalIdlesTheRunnerShowsThePopsThenTheWinPanel()
    {
        var p = Running();
        Run("touch goal");
        Assert.True(!Shown("sliderholder") && p.PlayerAnim[0].flags["idle"]);
        Run("wait 0.55");
        Assert.True(Shown("pop") && Shown("pop1") && !Shown("winpanel"));
        var win = Run("wait 1");
        Assert.True(Shown("winpanel"));
        Assert.Contains("sound: play LevelCom", win);
        Assert.Contains("vibrate", win);
    }

    [Fact]
    public void PlayerFailSoundsAtOnceAndShowsTheLossPanelAfterTwoSeconds()
    {
        Running();
        var fail = Run("send Player playerfail");
        Assert.Contains("sound: play LevelFail", fail);
        Assert.Contains("vibrate", fail);
        Run("wait 1.9");
        Assert.False(Shown("losspanel"));
        Run("wait 0.2");
        Assert.True(Shown("losspanel"));
    }

    [Fact]
    public void TheFinishShowsItsEffectAndAPowerUpRemovesItsParent()
    {
        Running();
        Run("touch Finish", "touch PowerUp");
        Assert.True(Shown("winFX") && !Shown("PowerUpParent"));
    }

    [Fact]
    public void DragsMoveTheirObjectsSideways()
    {
        Running();
        Run("drag DragMouse 648");
        Assert.Equal(1f, GameObject.Find("DragMouse").transform.position.x, 3);
        // MouseDrag1 sits at screen x 540; x 648 maps back to (648 − 540) × 10 / 1000 = 1.08 at
        // depth 10.
        Run("drag MouseDrag1 648");
        Assert.Equal(1.08f, GameObject.Find("MouseDrag1").transform.position.x, 3);
    }

    [Fact]
    public void SoundsPlayAndPauseWithALittleRandomVolumeAndPitch()
    {
        var log = Start("en", null, "send AudioManager Play LevelCom", "send AudioManager Pause LevelFail", "send AudioManager Play nothing");
        var play = Regex.Match(log, @"sound: play LevelCom volume ([\d.]+) pitch ([\d.]+)");
        // Play varies volume and pitch, and the printed values must fall in these ranges.
        Assert.InRange(float.Parse(play.Groups[1].Value), 0.71f, 0.79f);
        Assert.InRange(float.Parse(play.Groups[2].Value), 0.95f, 1.05f);
        Assert.Contains("sound: pause LevelFail", log);
        // An unknown name is reported through Debug.LogWarning.
        Assert.Contains("warning: Sound: nothing not found!", log);
    }

    [Fact]
    public void FanyiTranslatesTheFourStatusWords()
    {
        Running();
        // fanyi is passed as a method group; an unlisted word, here "Trade", comes back unchanged.
        var words = new[] { "Exchange", "Invest", "Borrow", "trade", "Trade" }.Select(Player.fanyi);
        Assert.Equal(new[] { "兑换", "投资", "借入", "买卖", "Trade" }, words);
    }

    [Fact]
    public void OneADManagerAndAudioManagerSurviveTheStrategyIsReadAndTheCnLogoShows()
    {
        var start = Start("cn", "2", "wait 0.1");
        var ad = ADManager._instance;
        Assert.Equal(2, ad.ggtype);
        Assert.Contains("android: showBanner()", start);
        // Menu gave bannerTest a rect height of 100.
        Assert.Equal(50, GameObject.Find("bannerTest").transform.position.y);
        Assert.True(Shown("Image"));
        Run("wait 2.5");
        Assert.True(!Shown("Image") && ad.isshowjk);
        Run("send levelloder PlayGame", "send UiManager mun", "wait 0.1");
        // Back at the menu the same ADManager is kept, and no second ADManager or AudioManager is
        // added.
        Assert.Same(ad, ADManager._instance);
        Assert.Equal(1, GameObject.all.Count(g => g.name == "ADManager"));
        Assert.Equal(1, GameObject.all.Count(g => g.name == "AudioManager"));
        Start("en", "1", "wait 0.1");
        // In EN, a GGTYPE of 1 reads back as strategy 3.
        Assert.Equal(3, ADManager._instance.ggtype);
    }

    [Fact]
    public void ShowInsertRefusesDuringTheCooldownOfItsStrategy()
    {
        foreach (var (ggtype, cooldown) in new[] { ("1", 60), ("2", 20), ("3", 1) })
        {
            Start("cn", ggtype, "wait 0.1");
            var ad = ADManager._instance;
            Assert.Contains(Insert, Output(ad.showInsert));
            // cooldown - 0.2 becomes a double, e.g. "wait 59.8". The ask is refused just before
            // the cooldown ends and allowed 0.1 s after it.
            Run("wait " + (cooldown - 0.2));
            Assert.DoesNotContain(Insert, Output(ad.showInsert));
            Run("wait 0.3");
            Assert.Contains(Insert, Output(ad.showInsert));
        }
    }

    [Fact]
    public void NoInterstitialOrBannerWithoutAdsOrWhenPaid()
    {
        Start("cn", null, "wait 0.1");
        // Neither with strategy 0 (GGTYPE unset) nor with pay_noad set does either call reach
        // Android.
        Assert.DoesNotContain("android:", Output(() => { ADManager._instance.showInsert(); ADManager._instance.showBanner(); }));
        Start("cn", "1", "wait 0.1");
        PlayerPrefs.SetInt("pay_noad", 1);
        Assert.DoesNotContain("android:", Output(() => { ADManager._instance.showInsert(); ADManager._instance.showBanner(); }));
    }

    [Fact]
    public void TheBannerIsAskedForEveryFifteenSecondsAndEnInterstitialsEveryMinute()
    {
        // After the first 4 s, the next 15 s hold one banner ask. For interstitials there is none
        // by 59.8 s and one by 60.2 s.
        Start("en", null, "wait 4");
        Assert.Equal(1, Count(Run("wait 15"), "android: showBanner()"));
        Assert.Equal(0, Count(Run("wait 40.8"), Insert));
        Assert.Equal(1, Count(Run("wait 0.4"), Insert));
    }

    [Fact]
    public void RewardedVideoAnswersRunTheCallbacksAndToastInTheRegionsLanguage()
    {
        Start("en", null, "wait 0.1");
        var answers = new Answers();
        Assert.Contains("android: showVideo()", Output(() => ADManager._instance.showVideo(answers, 7)));
        // The Android side's answers arrive as messages to ADManager, as the start program's send
        // action delivers them.
        var log = Run("send ADManager onVideoShow", "send ADManager onVideoComplete");
        Assert.Equal(new[] { "show 7", "complete 7" }, answers.got);
        Assert.Contains("android: androidToast(Reward for success)", log);

        bool rewarded = false, failed = false;
        Start("cn", "1", "wait 0.1");
        Assert.Contains("android: showVideo()", Output(() => ADManager._instance.showVideo(() => rewarded = true, () => failed = true)));
        // In CN the failure toast is in Chinese; the fail action runs, and the reward waits for
        // onVideoComplete.
        Assert.Contains("android: androidToast(暂时无广告)", Run("send ADManager onVideoFailed"));
        Assert.True(failed && !rewarded);
        Run("send ADManager onVideoComplete");
        Assert.True(rewarded);
    }

    [Fact]
    public void VideoRewardsAtOnceWithoutAdsOrWhenPaidButNotWithoutAnObjectNamedADManager()
    {
        int rewards = 0;
        Start("cn", null, "wait 0.1");
        Assert.DoesNotContain("android: showVideo", Output(() => ADManager._instance.showVideo(() => rewards++)));
        Assert.Equal(1, rewards);
        Start("cn", "1", "wait 0.1");
        PlayerPrefs.SetInt("pay_noad", 1);
        var answers = new Answers();
        ADManager._instance.showVideo(answers, 3);
        Assert.Equal(new[] { "complete 3" }, answers.got);
        // Once no object is named ADManager, showVideo gives no reward.
        ADManager._instance.gameObject.name = "renamed";
        ADManager._instance.showVideo(() => rewards++);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void ExitTriesAnInterstitialAsksAndroidAndRunsTheExitAction()
    {
        Start("en", null, "wait 5");
        bool exited = false;
        // The exit action runs only when Android answers with unityExitGame.
        ADManager._instance.reigstExitCb(() => exited = true);
        var log = Output(ADManager._instance.exitGame);
        Assert.Contains(Insert, log);
        Assert.Contains("android: exitGame()", log);
        Assert.False(exited);
        Run("send ADManager unityExitGame");
        Assert.True(exited);
    }

    [Fact]
    public void SetTimeOutRunsOnceAfterItsSecondsOfRealTime()
    {
        Running();
        // Pause sets timeScale to 0, so a firing after 2 s shows that setTimeOut counts real time.
        Run("send UiManager Pause");
        int fired = 0;
        ADManager._instance.setTimeOut(() => fired++, 2);
        Run("wait 1.9");
        Assert.Equal(0, fired);
        Run("wait 0.2");
        Assert.Equal(1, fired);
        Run("wait 2");
        Assert.Equal(1, fired);
        // A callback can set itself again.
        Action again = null;
        // The callback re-arms only when fired reaches 2, so the third call comes 1 s later and
        // none follow.
        again = () => { if (++fired == 2) ADManager._instance.setTimeOut(again, 1); };
        ADManager._instance.setTimeOut(again, 1);
        Run("wait 1.1");
        Assert.Equal(2, fired);
        Run("wait 1");
        Assert.Equal(3, fired);
    }

    [Fact]
    public void AndroidToastPassesItsText()
    {
        Start("en", null);
        Assert.Contains("android: androidToast(你好)", Output(() => ADManager._instance.androidToast("你好")));
    }
}
