/*
 * Task screen shown before a level. On entry it has TaskManager build tasks, fills one TaskPanel
 * per task and fans the panel cards with a rotation tween. StartGame builds the level goal from
 * DataMgr, hands it to GameManager and the GameView, starts play and closes this view.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TaskView : BasePanel
{
    /// <summary>
    /// 显示的面板
    /// </summary>
    public TaskPanel[] taskPanels;
    /// <summary>
    /// 每个任务面板的中心
    /// </summary>
    public Transform[] taskCenters;

    public override void OnEnter()
    {
        base.OnEnter();
        TJADHelp.ShowDownBanner();
        InitTaskData();
        ShowAni();
    }
    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
    }
    /// <summary>
    /// 初始化任务面板
    /// </summary>
    void InitTaskData()
    {
        TaskManager.Instance.CreateTask();
        List<TaskData> data = TaskManager.Instance.GetTask();
        for (int i = 0; i < taskPanels.Length; i++)
        {
            // GetTask must return at least as many entries as there are panels, since data is
            // indexed by panel position.
            taskPanels[i].SetTaskData(data[i]);
        }
    }
    /// <summary>
    /// 渲染一个动画
    /// </summary>
    /// <param name="type"></param>
    public void ShowAni(int type = 0)
    {
        // Type 0 resets all three centers, then tilts center 0 to +9 degrees and center 2 to -9 on
        // z while center 1 stays flat. OutBack overshoots slightly, and SetUpdate(true) keeps the
        // tween running while timeScale is 0.
        if (type == 0)
        {
            taskCenters[0].localEulerAngles = Vector3.zero;
            taskCenters[1].localEulerAngles = Vector3.zero;
            taskCenters[2].localEulerAngles = Vector3.zero;
            taskCenters[0].DORotate(Vector3.forward * 9, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f).SetUpdate(true);
            taskCenters[2].DORotate(Vector3.back * 9, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f).SetUpdate(true);
        }
        else if (type == 1)
        {
            taskCenters[1].localEulerAngles = Vector3.forward * 9;
            taskCenters[2].localEulerAngles = Vector3.forward * 9;
            // Type 1 starts centers 1 and 2 at +9 and swings them to 0 and -9; center 2 starts
            // later and moves longer, so it lands after center 1.
            taskCenters[1].DORotate(Vector3.zero, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f).SetUpdate(true);
            taskCenters[2].DORotate(Vector3.back * 9, 0.8f).SetEase(Ease.OutBack).SetDelay(0.3f).SetUpdate(true);
        }
    }
    /// <summary>
    /// 选择任务点击开始的函数
    /// </summary>
    public void StartGame()
    {
        GoalData goalData = new GoalData();
        goalData.levelIndex = DataMgr.Instance.CurrentLevel;
        goalData.weight = DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].goal;
        goalData.goalTimes = new float[] { 150, 180, 300 };
        // The goal is set before GameStart so the level begins with it in place.
        GameManager.Instance.SetLevelGoal(goalData);
        ((GameView)UIManager.Instance.GetPanel(PanelType.GameView)).SetTargetLength(goalData.weight);
        GameManager.Instance.GameStart();
        OnExit();
        // The level is reported 1-based, as in PauseView, so a CurrentLevel of 2 sends "level3".
        TGAnalyzeEventHelp.AnalyzeLevelStart("level" + (DataMgr.Instance.CurrentLevel + 1));
    }
}
