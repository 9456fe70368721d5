/*
 * Runs one round of play as a global hub: SetLevelGoal builds the level and announces createLevel
 * and stage 0, GameStart announces start, and CheckLevelGoal, fed the player's weight, announces
 * newly reached stages and wins the round at the goal weight. Other components react through the
 * static gameEvent and gameStage events, so they rely on the order of these announcements. A win
 * ends through the slow-motion EndView coroutine and a loss through GameOver, and both end with
 * recycleLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum E_GameState
{
    menu,
    select,
    start,
    init,
    createLevel,
    recycleLevel,
    fail,
    finish
}

public delegate void GameEventHandler(E_GameState state);
public delegate void GameStageHandler(int stage);

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public static event GameEventHandler gameEvent;
    public static event GameStageHandler gameStage;

    private List<Fish> eatFishList = new List<Fish>();

    private GoalData goalData;

    public bool isStart = false;

    private float curLevelTime = 0;

    public int curStage = 0;


    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        SoundManger.Instance.PlayMenuMusic();
        GameMenu();
    }

    private void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                DataMgr.Instance.CoinNum += 100;
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                DataMgr.Instance.CoinNum -= 100;
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }

    public void SetLevelGoal(GoalData data)
    {
        goalData = data;
        LevelManager.Instance.CreateLevel(data.levelIndex);
        gameEvent?.Invoke(E_GameState.createLevel);
        curStage = 0;
        gameStage?.Invoke(curStage);
    }

    public GoalData GetGoalData()
    {
        return goalData;
    }

    public void EatFish(Fish fish)
    {
        // Kept until GameStart clears it; GetEatFish returns this same list, not a copy.
        eatFishList.Add(fish);
        TaskManager.Instance.GetFish(fish.fishType);
    }

    public List<Fish> GetEatFish()
    {
        return eatFishList;
    }

    public float GetLevelTime()
    {
        return curLevelTime;
    }

    //检查是否达成目标
    public void CheckLevelGoal(float weight)
    {
        ((GameView)UIManager.Instance.GetPanel(PanelType.GameView)).SetLength(weight);
        if (((GameView)UIManager.Instance.GetPanel(PanelType.GameView)).Closing)
        {
            UIManager.Instance.GetPanel(PanelType.GameView).OnEnter();
        }

        StageData[] stageDatas = LevelManager.Instance.GetLevel().levelData.stageData;
        // Stages only move forward and each newly passed one fires in order: with goals 0, 10, 20
        // and curStage 0, a weight of 25 fires stage 1 and then stage 2.
        for (int i = 0; i < stageDatas.Length; i++)
        {
            if (weight >= stageDatas[i].stageGoal && curStage < i)
            {
                curStage = i;
                gameStage?.Invoke(curStage);
            }
        }
        if(weight >= goalData.weight)
        {
            GameFinish();
        }
    }

    //记录挑战时间
    public void SetGameTime(float time)
    {
        curLevelTime = time;
        // Lower is better: the stored time is replaced only by a faster one.
        if(DataMgr.Instance.GetTimeOfLevel(goalData.levelIndex) > time)
        {
            DataMgr.Instance.SetTimeOfLevel(goalData.levelIndex, time);
        }
    }

    public void GameMenu()
    {
        
    }

    public void GameSelect()
    {
    }

    public void GameStart()
    {
        eatFishList.Clear();
        curLevelTime = 0;
        isStart = true;
        gameEvent?.Invoke(E_GameState.start);
        SoundManger.Instance.PlayGameMusic();
    }

    public void GameFinish()
    {
        isStart = false;
        gameEvent?.Invoke(E_GameState.finish);
        SoundManger.Instance.PlaySound(9);
        // Started by its name string, so renaming EndView breaks this call.
        StartCoroutine("EndView");
    }

    IEnumerator EndView()
    {
        float time = 15;
        // Fifteen steps of 0.1 real seconds, about 1.5 s in all, are measured in real time because
        // the game clock itself is slowing; starting from 1, the time scale falls by 0.1 per step
        // to about 0.1.
        while(time > 0)
        {
            time--;
            if(Time.timeScale > 0.1f)
            {
                Time.timeScale -= 0.1f; 
            }
            yield return new WaitForSecondsRealtime(0.1f);
        }
        UIManager.Instance.GetPanel(PanelType.EndView).OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("endshow", null);
        SoundManger.Instance.PlayMenuMusic();
        // Reset before recycling so the next round does not start in slow motion.
        Time.timeScale = 1;
        GameRecycle();
    }

    public void GameOver()
    {
        isStart = false;
        // Sends finish like a win but skips the slow motion and end panel, recycling at once.
        gameEvent?.Invoke(E_GameState.finish);
        SoundManger.Instance.PlayMenuMusic();
        Time.timeScale = 1;
        GameRecycle();
    }

    public void GameRecycle()
    {
        gameEvent?.Invoke(E_GameState.recycleLevel);
    }
}
