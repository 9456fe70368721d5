// The built game run as a user runs it: typed commands in, its output read.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class GameSessionTests
{
    /// <summary>
    /// Returns the last line that contains path, so when output holds several show blocks the
    /// latest state is used; if none matches, Last throws and the test fails.
    /// </summary>
    static string Line(string output, string path)
    {
        return output.Split('\n').Last(l => l.Contains(path));
    }

    /// <summary>
    /// Takes the first number after "pos=(", parsed with the invariant culture; for "pos=(-1.5,2)"
    /// it returns -1.5.
    /// </summary>
    static float PosX(string line)
    {
        return float.Parse(Regex.Match(line, @"pos=\(([-\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    static float F(string s)
    {
        return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Writes a PlayerPrefs.json into a new data directory before the game starts, e.g. maxLevel 1
    /// gives {"ints":{"MaxLevel":1}}, so a run can open levels that a fresh save keeps disabled.
    /// </summary>
    static string WithMaxLevel(int maxLevel)
    {
        var dir = GameRun.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{\"ints\":{\"MaxLevel\":" + maxLevel + "}}");
        return dir;
    }

    [Fact]
    public void StartScreenShowsCoinsAndPlaysMenuMusic()
    {
        var output = GameRun.Run("wait 1.5; show");
        Assert.Contains("StartView(Clone)/GoldText text=\"0\"", output);
        Assert.Contains("Scripts audio=loop", output);
        Assert.Contains("TimerManager", output);
    }

    [Fact]
    public void LevelSelectEnablesUnlockedLevelsAndGoesBack()
    {
        var output = GameRun.Run("click StartBtn; show; click Level2; click LevelView(Clone)/BackBtn; wait 0.5; show");
        Assert.Contains("LevelView(Clone)/Level1 [button]", output);
        Assert.Contains("LevelView(Clone)/Level2 [button disabled]", output);
        // Each show prints a block that begins with "== time", so the text after the last such
        // marker is the final screen; the level view must be gone there.
        Assert.DoesNotContain("LevelView(Clone)", output.Substring(output.LastIndexOf("== time")));
    }

    [Fact]
    public void SettingsToggleAndSaveAndAnswerGiftCodes()
    {
        var dir = GameRun.NewDataDir();
        var output = GameRun.Run("click SettingBtn; click SoundBtn; click MusicBtn; click ExchangeBtn; type CodeInput 123; click ExchangeBtn; "
            + "type CodeInput ASBYX1234; click ExchangeBtn; click ExchangeBtn; type CodeInput DSBYX1234; click ExchangeBtn; "
            + "type CodeInput BSBYX1234; click ExchangeBtn; type CodeInput CSBYX1234; click ExchangeBtn; type CodeInput ASBYX99999; click ExchangeBtn; "
            + "type CodeInput ZZZZZ1234; click ExchangeBtn; show; click SettingView(Clone)/CloseBtn; wait 0.5; show", dir);
        Assert.Contains("SettingView(Clone)/SoundOff", output);
        Assert.Contains("SettingView(Clone)/MusicOff", output);
        Assert.Contains("Scripts audio=loop(muted)", output);
        // The Tip texts are collected in output order and only the first eight are kept; nine
        // exchange clicks are made, with ASBYX1234 submitted twice so that the second submission
        // must give a different toast from the first.
        var toasts = Regex.Matches(output, "Tip\\(Clone\\)/Text text=\"([^\"]*)\"").Select(m => m.Groups[1].Value).Take(8).ToArray();
        Assert.Equal(new[] { "请输入兑换码", "输入兑换码错误", "200金币兑换成功", "您已兑换过此礼包", "500金币兑换成功", "300金币兑换成功", "4个提示兑换成功", "输入兑换码错误" }, toasts);
        Assert.DoesNotContain("SettingView(Clone)", output.Substring(output.LastIndexOf("== time")));
        // The second run reuses dir, so the muted music found here must have been saved by the
        // first run.
        var again = GameRun.Run("click SettingBtn; show", dir);
        Assert.Contains("SettingView(Clone)/MusicOff", again);
        Assert.Contains("audio=loop(muted)", again);
    }

    [Fact]
    public void CoinOfferAdAddsCoinsThatCountUpAndFly()
    {
        var output = GameRun.Run("click GlodAddBtn; click ADButton; show; wait 2.5; show");
        Assert.Contains("Canvas/Coins/CoinFly(Clone)", output);
        // Both checks use only the last show, taken 2.5 after the ad: by then the count must read
        // 450 and no flying coin may remain.
        Assert.Contains("CoinShow/ValueText text=\"450\"", output.Substring(output.LastIndexOf("== time")));
        Assert.DoesNotContain("CoinFly(Clone)", output.Substring(output.LastIndexOf("== time")));
    }

    [Fact]
    public void SkinShopBuysOpensOfferUnlocksByAdsAndSwipes()
    {
        var dir = GameRun.NewDataDir();
        // The coin ad runs first so the first purchase can be paid; the second BuyBtn is expected
        // to open the gold offer instead, and three ADBtn clicks then unlock Page2.
        var output = GameRun.Run("click GlodAddBtn; click ADButton; click GoldView(Clone)/CloseBtn; click SkinShopBtn; click RightBtn; click BuyBtn; show; "
            + "click RightBtn; click BuyBtn; wait 0.3; show; click GoldView(Clone)/CloseBtn; click ADBtn; click ADBtn; click ADBtn; show; "
            + "drag PageView -500 0; drop PageView; show", dir);
        // Text before the first marker lands at index 0, so shows[n] is the n-th show block.
        var shows = output.Split("== time");
        Assert.Contains("SkinView(Clone)/GoldText text=\"150\"", shows[1]);
        Assert.DoesNotContain("Page1/Lock", shows[1]);
        Assert.Contains("SkinView(Clone)/UsingBtn", shows[1]);
        Assert.Contains("GoldView(Clone)/ADButton", shows[2]);
        Assert.Contains("Page2/Lock", shows[2]);
        Assert.DoesNotContain("Page2/Lock", shows[3]);
        Assert.Contains("SkinParent/SkinModel3(Clone)", shows[4]);
        Assert.Contains("AdNumText text=\"(0/4)\"", shows[4]);
        // Same dir again: both unlocks and the chosen SkinModel2 must have been saved, while Page3
        // stays locked.
        var again = GameRun.Run("click SkinShopBtn; show", dir);
        Assert.DoesNotContain("Page1/Lock", again);
        Assert.DoesNotContain("Page2/Lock", again);
        Assert.Contains("Page3/Lock", again);
        Assert.Contains("SkinParent/SkinModel2(Clone)", again);
    }

    [Fact]
    public void SkinTrialOffersLockedSkinAndTriesIt()
    {
        var output = GameRun.Run("click StartBtn; click Level1; wait 0.5; show; wait 1; show; click UseSkinBtn; wait 0.5; click TaskView(Clone)/StartBtn; wait 0.5; show; "
            + "click PauseBtn; click HomeBtn; click StartBtn; click Level1; wait 1.5; show; click JumpBtn; wait 0.5; show");
        var shows = output.Split("== time");
        Assert.Contains("SkinChange/PanelRoot/ADNum text=\"(0/5)\"", shows[1]);
        // JumpBtn must be absent 0.5 after opening the level and present one wait later, so it
        // appears only after a delay.
        Assert.DoesNotContain("JumpBtn", shows[1]);
        Assert.Contains("JumpBtn [button]", shows[2]);
        // The trial skin is picked at random, so its number is read from the logged text and cast
        // to E_SkinType to build the expected Player child name.
        int skin = int.Parse(Regex.Match(output, "当前皮肤(\\d)").Groups[1].Value);
        Assert.InRange(skin, 1, 5);
        Assert.Contains("Player/" + (E_SkinType)skin + " ", shows[3]);
        Assert.Contains("SkinChange/PanelRoot/UseSkinBtn [button]", shows[4]);
        Assert.Contains("SkinChange/PanelRoot/JumpBtn [button]", shows[4]);
        Assert.Contains("TaskView(Clone)/StartBtn [button]", shows[5]);
    }

    [Fact]
    public void TasksShowAndLevelStartsWithFishAndClock()
    {
        var output = GameRun.Run(GameRun.ToTaskView + "; show; click TaskView(Clone)/StartBtn; wait 1; show");
        // Before the level starts the camera has size 3; after StartBtn it must read size 5 and
        // fov 25.15.
        Assert.Contains("Main Camera pos=(0,0) size=3 fov=60", output.Split("== time")[1]);
        var shows = output.Split("== time");
        Assert.Equal(3, Regex.Matches(shows[1], "TaskPanel/Info text=\"吃掉").Count);
        Assert.Contains("GameView(Clone)/LengthText text=\"1.00厘米\"", shows[2]);
        Assert.Contains("GameView(Clone)/Progress fill=0.67", shows[2]);
        // One second after starting, the clock may still show 0:00 or already 0:01.
        Assert.Matches("TimeText text=\"0:0[01]\\.", shows[2]);
        Assert.Contains("Fish/starFish(Clone)", shows[2]);
        Assert.Contains("size=5 fov=25.15", Line(shows[2], "Main Camera"));
        Assert.Contains("Scripts audio=bg", shows[2]);
        Assert.Contains("\"id\":\"level1\"", output);
    }

    [Fact]
    public void SteeringMovesTurnsSpeedsUpAndFallsBackIntoWater()
    {
        var output = GameRun.Run(GameRun.StartLevel + "; drag Knob 0 100; wait 1; show; hold Jump; wait 1; show; wait 3; show; release Jump; drop Knob; wait 2; show");
        var shows = output.Split("== time");
        // With the knob dragged straight up the player stays at x 0, so only y is read from each
        // block.
        float y1 = F(Regex.Match(shows[1], @"Player pos=\(0,([-\d.]+)\)").Groups[1].Value);
        float y2 = F(Regex.Match(shows[2], @"Player pos=\(0,([-\d.]+)\)").Groups[1].Value);
        Assert.InRange(y1, 2, 4);
        // The rise during the held-Jump second must exceed 1.3 times the first second's rise; e.g.
        // y1 = 3 needs y2 above 6.9.
        Assert.True(y2 - y1 > 1.3f * y1, "Jump speeds the fish up");
        Assert.Contains("Player/GoldFish rot=90 pos=(0,", shows[1]);
        Assert.Contains("GoldFish/Tail anim=TailRun", shows[1]);
        Assert.Contains("audio=splashout1", output);
        float y4 = F(Regex.Match(shows[4], @"Player pos=\(0,([-\d.]+)\)").Groups[1].Value);
        // shows[4] comes 2 after releasing Jump and the knob, following 3 more held seconds.
        Assert.True(y4 <= 10.5f, "out of the water it falls back");
        Assert.Contains("audio=splash11", output);
        // A separate run holds the joystick left for 25 and expects the player's x between -24 and
        // -20.
        var joy = GameRun.Run(GameRun.StartLevel + "; drag JoyStick -100 0; wait 25; show");
        Assert.InRange(PosX(Line(joy, "Player pos=")), -24f, -20f);
    }

    [Fact]
    public void EatingGrowsAdvancesTasksAndStages()
    {
        // WithMaxLevel(1) is needed because Level2 is disabled on a fresh save, as the
        // level-select test checks.
        var output = GameRun.Run("click StartBtn; click Level2; wait 1.5; click JumpBtn; wait 0.5; click TaskView(Clone)/StartBtn; wait 1; "
            + "drag JoyStick 100 0; wait 0.15; show; wait 0.35; show; wait 1.5; show", WithMaxLevel(1));
        var shows = output.Split("== time");
        // The three shows fall 0.15, 0.5 and 2 after the drag starts.
        Assert.Contains("GameView(Clone)/TargetArrow rot=270", shows[1]);
        Assert.Contains("GameView(Clone)/TargetFrame", shows[1]);
        Assert.True(PosX(Line(shows[1], "Main Camera pos=")) > 0.2f, "the camera follows");
        Assert.Contains("LengthText text=\"1.30厘米\"", shows[2]);
        Assert.Matches("GameTask/Count\\d text=\"1/2\"", shows[2]);
        Assert.Contains("Player/GoldFish/Mouth anim=EatFish", shows[2]);
        Assert.Contains("LengthText text=\"1.60厘米\"", shows[3]);
        Assert.Matches("GameTask/Got\\d", shows[3]);
        Assert.Contains("Level2(Clone)/Stage1Border", shows[3]);
        Assert.DoesNotContain("Level2(Clone)/Stage0Border", shows[3]);
        Assert.Contains("Fish/kayak(Clone)", shows[3]);
    }

    [Fact]
    public void FishSwimAndTurn()
    {
        // The only paced run here: UNPACED is left unset, and the data directory and frame rate
        // stay at their defaults.
        var output = GameRun.Run(GameRun.StartLevel + "; show; wait 14; show; wait 8; show; wait 3; show", null, null, true);
        var shows = output.Split("== time");
        Assert.Contains("duck(Clone) pos=", shows[1]);
        Assert.Contains("scale=(0.08,0.08)", Line(shows[1], "duck(Clone)"));
        // The duck's x scale turning negative between the first two shows marks its turn.
        Assert.Contains("scale=(-0.08,0.08)", Line(shows[2], "duck(Clone)"));
        Assert.True(PosX(Line(shows[2], "duck(Clone)")) < 24f, "the duck turned back at the right border");
        Assert.NotEqual(Line(shows[1], "Fish/carp(Clone)"), Line(shows[2], "Fish/carp(Clone)"));
        // The starfish line must not change over 14, while the carp's must.
        Assert.Equal(Line(shows[1], "Fish/starFish(Clone)"), Line(shows[2], "Fish/starFish(Clone)"));
        Assert.Contains("shrimp(Clone) pos=", shows[2]);
        // shows[3] and shows[4] are 3 apart; a smaller x later means the carb is heading left.
        float carbAfterWall = PosX(Line(shows[3], "carb(Clone)")), carbLater = PosX(Line(shows[4], "carb(Clone)"));
        Assert.True(carbLater < carbAfterWall && carbAfterWall < 22.7f, "the carb walked back from the right wall");
    }

    [Fact]
    public void PauseStopsTheClockAndHomeReturnsToStart()
    {
        var output = GameRun.Run(GameRun.StartLevel + "; click PauseBtn; show; wait 1; show; click ContinueBtn; wait 1; show; click PauseBtn; click HomeBtn; wait 0.5; show");
        var shows = output.Split("== time");
        Assert.Contains("timeScale 0", shows[1]);
        // While paused, the clock line must be identical across a wait of 1; after ContinueBtn and
        // another 1 it must differ.
        Assert.Equal(Line(shows[1], "TimeText"), Line(shows[2], "TimeText"));
        Assert.Contains("PauseView/PanelRoot/ContinueBtn", shows[2]);
        Assert.NotEqual(Line(shows[2], "TimeText"), Line(shows[3], "TimeText"));
        Assert.Contains("timeScale 1", shows[3]);
        Assert.Contains("StartView(Clone)/StartBtn", shows[4]);
        Assert.DoesNotContain("GameView(Clone)", shows[4]);
        Assert.DoesNotContain("Level1(Clone)", shows[4]);
    }

    [Fact]
    public void FinishShowsResultsUnlocksNextAndAdPaysThreeTimes()
    {
        var dir = GameRun.NewDataDir();
        var output = GameRun.Run(GameRun.EatAndFinish + "; show; click WatchAdBtn; wait 2.5; show", dir);
        var shows = output.Split("== time");
        Assert.Contains("EndView(Clone)/TimeText text=\"时间: 0:01.", shows[1]);
        Assert.Contains("EndView(Clone)/EatNumText text=\"累计吞食量: 2\"", shows[1]);
        Assert.Contains("EndView(Clone)/Star2", shows[1]);
        // Tasks are three of the level's four at random; the starfish one pays 50 when it was chosen.
        int reward = 100 + (shows[1].Contains("GameTask/Got") ? 50 : 0);
        Assert.Contains("EndView(Clone)/RewardText text=\"+" + reward + "\"", shows[1]);
        // WatchAdBtn must triple the reward: with the starfish task 150 gives 450 coins, without
        // it 100 gives 300.
        Assert.Contains("CoinShow/ValueText text=\"" + 3 * reward + "\"", shows[2]);
        var prefs = File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json"));
        // Finishing Level1 must save MaxLevel 1, and LevelTime0 is matched only up to "1.", so any
        // saved time from 1 up to just under 2 passes.
        Assert.Contains("\"MaxLevel\":1", prefs);
        Assert.Contains("\"LevelTime0\":1.", prefs);
    }

    [Fact]
    public void EscapeQuits()
    {
        var output = GameRun.Run("wait 0.5; press Escape; show");
        Assert.Contains("Application.Quit", output);
        // No "== time" block appears, so the show after Escape is never printed.
        Assert.DoesNotContain("== time", output);
    }

    [Fact]
    public void LowFrameRateLowersResolutionAfterFiveSeconds()
    {
        // With FRAME_RATE 10, nothing is set 4.5 in but 360x640 is by 6; FRAME_RATE 20 gives
        // 504x896, and the default rate gives none.
        Assert.DoesNotContain("SetResolution", GameRun.Run("wait 4.5", null, "10"));
        Assert.Contains("Screen.SetResolution 360x640", GameRun.Run("wait 6", null, "10"));
        Assert.Contains("Screen.SetResolution 504x896", GameRun.Run("wait 6", null, "20"));
        Assert.DoesNotContain("SetResolution", GameRun.Run("wait 6"));
    }
}
