/*
 * The results screen shown after a level. It unlocks the next level, sends analytics, shows ads,
 * displays the time, the eaten count and the stars earned, and computes a coin reward. Leaving by
 * the back button pays the reward once, while a successful rewarded ad pays it three times. OnExit
 * returns to the start screen and closes the game view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class EndView : BasePanel
{
    //当前时间显示
    public Text curTimeText;
    //星星
    public GameObject[] stars;

    //吞食数量
    public Text eatNumText;
    List<Fish> fishList;
    //任务金币数量
    public Text rewardNumText;
    int taskRewardCoinNum;

    public GameObject ADController;
    public void BackBtnClick()
    {
        // Stops GameView's repeating banner timer and removes the banner, but only if that timer
        // still exists.
        if ( TimerManager.IsHaveTimer("showDownBanner") ){
            TimerManager.Destroy("showDownBanner");
            TJADHelp.RemoveBanner();
        }
        TGAnalyzeEventHelp.AnalyzeEvent("PTend");
        DataMgr.Instance.CoinNum += taskRewardCoinNum;
        OnExit();
    }

    public override void OnEnter()
    {
        DataMgr.Instance.CurSkinIndex = 0;
        base.OnEnter();
        ADController.SetActive(TJCfgHelp.TJCfgCanShowAD());

        int curLevelNum = DataMgr.Instance.CurrentLevel;
        Debug.Log(curLevelNum);
        // Clearing the furthest unlocked level raises MaxLevel. For example, finishing level 2
        // with MaxLevel 2 stores 3, and LevelView then enables buttons 0 to 3.
        if (curLevelNum >= PlayerPrefs.GetInt("MaxLevel", 0))
        {
             PlayerPrefs.SetInt("MaxLevel", curLevelNum + 1);
        }

        TJADHelp.ShowDownBanner();
        // dailyIn starts at 1, so the first results screen reaches 2 and shows an interstitial.
        // After the reset to 0, every second screen shows one.
        dailyIn++;
        if ( dailyIn>=2 ){
        	TJADHelp.ShowNormal();
        	dailyIn=0;
        }
        
        TGAnalyzeEventHelp.AnalyzeEvent("end");
        curTimeText.text = "时间: " + Util.formatTimeFull(GameManager.Instance.GetLevelTime());
        fishList = GameManager.Instance.GetEatFish();
        eatNumText.text = "累计吞食量: " + fishList.Count;
        for (int i = 0; i < stars.Length; i++)
        {
            // Star i shows only when the level time is below goalTimes[i], so goalTimes needs at
            // least stars.Length entries.
            stars[i].gameObject.SetActive(GameManager.Instance.GetLevelTime() < GameManager.Instance.GetGoalData().goalTimes[i]);
        }
        //金币
        taskRewardCoinNum = 100 + TaskManager.Instance.GetTaskCoinReward();
        // The reward is 100 plus the task reward. For example, a task reward of 50 pays 150 on
        // back, 450 after a watched ad, and 150 when no ad is available.
        rewardNumText.text = "+" + taskRewardCoinNum;
    }
    public override void OnExit()
    {
        base.OnExit();
        TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
        TJADHelp.RemoveBanner();
        UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
        UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
    }

    public void WatchAdBtnClick()
    {
        TJADHelp.ShowIncent((bool success) =>
        {
            if (success)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("ADend");
                DataMgr.Instance.CoinNum += taskRewardCoinNum*3;
                UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
                OnExit();
            }else{
                TJApp.ShowToast("暂无视频广告");
                DataMgr.Instance.CoinNum += taskRewardCoinNum;
                OnExit();
            }
        });
    }
    public static int dailyIn=1;


}
