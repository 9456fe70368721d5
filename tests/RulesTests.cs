// The game's rules, called directly on its classes in the scene its start builds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each fact, so every test begins from the state that Engine.Start
/// and Engine.FreshPrefs leave.
/// </summary>
public class RulesTests
{
    public RulesTests()
    {
        Engine.Start();
        Engine.FreshPrefs();
    }

    [Fact]
    public void CoinsClampAndRecordTheOldNewPairBeforeSaving()
    {
        // The start screen's coin counter reads the pair first; the handler below still gets it.
        UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
        var data = DataMgr.Instance;
        int[] pair = null;
        int storedDuringEvent = -1;
        // The handler records the old/new pair and the stored coin count while the event is being
        // raised.
        CoinEventHandler handler = () => { pair = data.CheckHasCoinAni(); storedDuringEvent = data.CoinNum; };
        // This is set before subscribing, so the starting value of 100 raises nothing in the
        // handler.
        data.CoinNum = 100;
        DataMgr.coinEvent += handler;
        // 100 - 120 would be -20, so the count is clamped to 0 and the pair becomes {100, 0}.
        data.CoinNum -= 120;
        DataMgr.coinEvent -= handler;
        Assert.Equal(new[] { 100, 0 }, pair);
        // The handler still reads 100, so the event is raised before the clamped value is stored.
        Assert.Equal(100, storedDuringEvent);
        Assert.Equal(0, data.CoinNum);
        // Playing the animation clears the pair back to {0, 0}.
        data.PlayCoinAni();
        Assert.Equal(new[] { 0, 0 }, data.CheckHasCoinAni());
    }

    [Fact]
    public void UnplayedLevelTimeIsAnHourAndUnlockedSkinsLeaveTheLockedList()
    {
        var data = DataMgr.Instance;
        // A level with no recorded time reads 3599 seconds, one second short of an hour.
        Assert.Equal(3599f, data.GetTimeOfLevel(3));
        // Called with no argument, UnlockSkin returns the skins that are still locked; after fresh
        // prefs those are 1 to 5.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, data.UnlockSkin());
        data.UnlockSkin(3);
        Assert.Equal(new[] { 1, 2, 4, 5 }, data.UnlockSkin());
    }

    [Fact]
    public void TasksAreThreeDistinctOfTheLevelAndOnlyFinishedOnesPay()
    {
        var tasks = TaskManager.Instance;
        DataMgr.Instance.CurrentLevel = 0;
        var levelTasks = DataMgr.Instance.levelDataList[0].taska.Select(t => t.ID).ToList();
        // Ten rounds of CreateTask give a repeated ID, or one outside the level's list, ten
        // chances to show up.
        for (int i = 0; i < 10; i++)
        {
            tasks.CreateTask();
            var ids = tasks.GetTask().Select(t => t.ID).ToList();
            Assert.Equal(3, ids.Distinct().Count());
            Assert.All(ids, id => Assert.Contains(id, levelTasks));
        }
        DataMgr.Instance.CurrentLevel = 1;
        tasks.CreateTask();
        var progress = new List<string>();
        // Each progress event is recorded as the task's fish type with its count out of its total.
        TaskEventHandler handler = (index, cur, total) => progress.Add(tasks.GetTask()[index].fishType + " " + cur + "/" + total);
        TaskManager.taskEvent += handler;
        // Carp is not one of level 1's tasks, so it raises no progress event.
        tasks.GetFish(FishType.carp);
        tasks.GetFish(FishType.starFish);
        // Only one of the two starfish is caught, so that task pays nothing yet.
        Assert.Equal(0, tasks.GetTaskCoinReward());
        tasks.GetFish(FishType.starFish);
        Assert.Equal(50, tasks.GetTaskCoinReward());
        tasks.GetFish(FishType.smallorcas);
        TaskManager.taskEvent -= handler;
        // The finished smallorcas task adds 100 to the 50 from the starfish task.
        Assert.Equal(150, tasks.GetTaskCoinReward());
        Assert.Equal(new[] { "starFish 1/2", "starFish 2/2", "smallorcas 1/1" }, progress);
    }

    [Fact]
    public void StagesAdvanceToTheHighestReachedAndTheGoalFinishes()
    {
        var gm = GameManager.Instance;
        var stages = new List<int>();
        var events = new List<E_GameState>();
        GameStageHandler onStage = s => stages.Add(s);
        GameEventHandler onEvent = e => events.Add(e);
        GameManager.gameStage += onStage;
        GameManager.gameEvent += onEvent;
        try
        {
            DataMgr.Instance.CurrentLevel = 1;
            gm.SetLevelGoal(new GoalData { levelIndex = 1, weight = 3, goalTimes = new float[] { 150, 180, 300 } });
            gm.GameStart();
            // Between them, GameStart and this call raise stages 0, 1 and 2; the later, smaller
            // 1.6 adds none, so the stage never falls back.
            gm.CheckLevelGoal(2.3f);
            gm.CheckLevelGoal(1.6f);
            Assert.Equal(new[] { 0, 1, 2 }, stages);
            Assert.Equal(2, gm.curStage);
            Assert.True(gm.isStart);
            Assert.True(GameObject.Find("LevelParent/Level2(Clone)/Stage2Border") != null);
            gm.SetGameTime(160);
            // The slower 200 does not replace the recorded time of 160, as the check below shows.
            gm.SetGameTime(200);
            Assert.Equal(160f, DataMgr.Instance.GetTimeOfLevel(1));
            // A value of 3 reaches the goal weight, which finishes the game and clears isStart.
            gm.CheckLevelGoal(3f);
            Assert.False(gm.isStart);
            // A fish whose trigger reaches the player after the goal is not eaten and finishes nothing again.
            Engine.Frames(0.1f);
            FishMoveController.Instance.Length = 3f;
            var fish = LevelManager.Instance.GetLevel().fishParent.GetComponentsInChildren<Fish>()[0];
            fish.GetComponent<Collider2D>().isTrigger = true;
            // The fish is made a trigger and placed on the player so that the two overlap after
            // the goal.
            fish.transform.position = FishMoveController.Instance.transform.position;
            Engine.Frames(0.1f);
            Assert.False(fish.Eat);
            Engine.Frames(0.5f);
            // After the finish, time runs slowed for a while, then returns to normal, and the end
            // view opens.
            Assert.True(Time.timeScale < 1);
            Engine.Frames(1.5f);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(UIManager.Instance.GetPanel(PanelType.EndView).gameObject.activeSelf);
            // The game events arrive in the order create, start, finish, recycle.
            Assert.Equal(new[] { E_GameState.createLevel, E_GameState.start, E_GameState.finish, E_GameState.recycleLevel }, events);
        }
        finally
        {
            // The events are static, so handlers are unsubscribed and the end view is closed in
            // finally, even when an assertion fails, to keep later tests free of them.
            GameManager.gameStage -= onStage;
            GameManager.gameEvent -= onEvent;
            UIManager.Instance.GetPanel(PanelType.EndView).OnExit();
        }
    }

    [Fact]
    public void SwimmingFishKeepToThePlayersPlaneAndTakeANewState()
    {
        var gm = GameManager.Instance;
        DataMgr.Instance.CurrentLevel = 0;
        gm.SetLevelGoal(new GoalData { levelIndex = 0, weight = 1.5f, goalTimes = new float[] { 150, 180, 300 } });
        // Three seconds of frames let the level spawn its fish.
        Engine.Frames(3f);
        var fishes = LevelManager.Instance.GetLevel().fishParent.GetComponentsInChildren<Fish>();
        Assert.Contains(fishes, f => f is Carp);
        Assert.Contains(fishes, f => f is Shrimp);
        // Every fish keeps z at 0, checked to two decimal places.
        Assert.All(fishes, f => Assert.Equal(0f, f.transform.position.z, 2));
        var carp = fishes.First(f => f is Carp);
        // Reading canRote, as the turning species do, holds back no state change.
        _ = carp.canRote;
        carp.state = FishState.runaway;
        Assert.Equal(FishState.runaway, carp.state);
        // The extra frame lets the recycle take effect before the next test.
        gm.GameRecycle();
        Engine.Frames(0.1f);
    }

    [Fact]
    public void ResultsStarsRewardAndMaxLevel()
    {
        var gm = GameManager.Instance;
        DataMgr.Instance.CurrentLevel = 1;
        gm.SetLevelGoal(new GoalData { levelIndex = 1, weight = 3, goalTimes = new float[] { 150, 180, 300 } });
        gm.SetGameTime(160);
        TaskManager.Instance.CreateTask();
        TaskManager.Instance.GetFish(FishType.smallorcas);
        var end = (EndView)UIManager.Instance.GetPanel(PanelType.EndView);
        end.OnEnter();
        // A time of 160 misses the 150 goal but meets 180 and 300, so only the first star stays
        // off.
        Assert.Equal(new[] { false, true, true }, end.stars.Select(s => s.activeSelf));
        Assert.Equal("+200", end.rewardNumText.text);
        // 160 seconds is shown as minutes, seconds and hundredths: 2:40.00.
        Assert.Equal("时间: 2:40.00", end.curTimeText.text);
        // Finishing level index 1 stores MaxLevel 2.
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel", 0));
        end.OnExit();
        DataMgr.Instance.CurrentLevel = 0;
        end.OnEnter();
        // Replaying level 0 leaves the higher MaxLevel in place.
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel", 0));
        int coins = DataMgr.Instance.CoinNum;
        end.BackBtnClick();
        Assert.Equal(coins + 200, DataMgr.Instance.CoinNum);
        gm.GameRecycle();
        Engine.Frames(0.1f);
    }

    [Fact]
    public void TableLoadReadsHeaderSkipsTheSecondLineAndBadRows()
    {
        var asset = new FishDataTableAsset2();
        string text = "ID\tFishType\tLength\tSpeed\n" + "说明\n" + "1\tshrimp\t0.7\t1\textra\n" + "\n" + "2\tcarp\n"
            + "3\tcarp\tabc\t2\n" + "1\tdup\t9\t9\n" + "4\t\t1.5\t\n";
        var log = Engine.Log(() => asset.Load(new StringReader(text)));
        // The row that repeats ID 1 is dropped and the first row with that ID is kept.
        Assert.Equal(new[] { 1, 3, 4 }, asset.values.Select(v => v.ID));
        Assert.Equal("shrimp", asset.values[0].FishType);
        Assert.Equal(1f, asset.values[0].Speed);
        // Row 3's unparseable Length is left at 0, but the row itself is kept.
        Assert.Equal(0f, asset.values[1].Length);
        Assert.Equal(2f, asset.values[1].Speed);
        // An empty text field loads as null.
        Assert.Null(asset.values[2].FishType);
        Assert.Equal(1.5f, asset.values[2].Length);
        Assert.Contains("Not match Line:4", log);
        Assert.Contains("Can't Parse Line:5 Field:Single Length Value:abc", log);
    }

    [Fact]
    public void CallbackTablesKeepArityMapDevKitNamesAndIsolateFailures()
    {
        var cbi = new CallbackInfo();
        var calls = new List<string>();
        cbi.Add(VELMENEX.EventType.Reward, () => calls.Add("0a"));
        cbi.Add(VELMENEX.EventType.Reward, () => throw new InvalidOperationException("boom"));
        // The throwing handler sits between two others, to show that a failure is logged and does
        // not stop the rest.
        cbi.Add(VELMENEX.EventType.Reward, () => calls.Add("0b"));
        cbi.Add<string>(VELMENEX.EventType.Reward, s => calls.Add("1:" + s));
        cbi.Add<int, int>(VELMENEX.EventType.Reward, (a, b) => calls.Add("2:" + (a + b)));
        var log = Engine.Log(() =>
        {
            // The DevKit name reaches the handlers registered under Reward, and only the
            // zero-argument ones run.
            cbi.Run(VELMENEX.DevKit.EventType.发放奖励);
            cbi.Run(VELMENEX.EventType.Reward, "x");
            cbi.Run(VELMENEX.EventType.Reward, 1, 2);
        });
        Assert.Equal(new[] { "0a", "0b", "1:x", "2:3" }, calls);
        Assert.Contains("boom", log);

        calls.Clear();
        // After an int handler is added for Reward, running Reward with a string calls neither
        // one-argument handler.
        cbi.Add<int>(VELMENEX.EventType.Reward, i => calls.Add("int"));
        cbi.Run(VELMENEX.EventType.Reward, "y");
        Assert.Empty(calls);
        var clone = cbi.Clone();
        // Handlers added to the clone do not reach the original.
        clone.Add(VELMENEX.EventType.Close, () => calls.Add("clone"));
        cbi.Run(VELMENEX.EventType.Close);
        Assert.Empty(calls);
        cbi.Set(string.Empty, () => calls.Add("empty"));
        // A null name reaches the handlers set under the empty name.
        cbi.Run(null);
        Assert.Equal(new[] { "empty" }, calls);

        // Each DevKit name, registered by that name, is run through the EventType with the same
        // integer value, which shows that the two enums line up value by value.
        foreach (VELMENEX.DevKit.EventType name in Enum.GetValues(typeof(VELMENEX.DevKit.EventType)))
        {
            var info = new CallbackInfo();
            bool hit = false;
            info.Add(name, () => hit = true);
            ((VELMENEX.CallbackInfo)info).Run((VELMENEX.EventType)(int)name);
            Assert.True(hit, name.ToString());
        }
    }

}
