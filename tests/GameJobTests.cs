using System.IO;
using Xunit;

public class GameJobTests
{
    [Fact]
    public void StartScreenShowsCoinsAndPlaysMenuMusic()
    {
        var output = GameRun.Run("wait 1.5; show");
        Assert.Contains("StartView(Clone)/GoldText text=\"0\"", output);
        Assert.Contains("Scripts audio=loop", output);
        Assert.Contains("TimerManager", output);
    }

    [Fact]
    public void LevelReachesResultsAndPaysRewardThatCarriesOver()
    {
        var dir = GameRun.NewDataDir();
        var output = GameRun.Run(GameRun.EatAndFinish + "; show; click EndView(Clone)/BackBtn; wait 3", dir);
        Assert.Contains("EndView(Clone)/EatNumText text=\"累计吞食量: 2\"", output);
        Assert.Contains("EndView(Clone)/RewardText text=\"+150\"", output);
        var again = GameRun.Run("wait 0.5; show; click StartBtn; show", dir);
        Assert.Contains("StartView(Clone)/GoldText text=\"150\"", again);
        Assert.Contains("LevelView(Clone)/Level2 [button]", again);
    }
}
