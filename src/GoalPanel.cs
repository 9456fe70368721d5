/*
 * Before play, shows a level's one-based number, its best time and its star goal times, then
 * starts the game with the stored goal. SetGoalData must run before StartBtnClick, which uses the
 * goal kept here.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoalPanel : MonoBehaviour
{
    public Text levelText;
    public Text bestTimeText;
    public Text[] goalTimeTexts;
    public Transform[] stars;
    GoalData goalData;

    // 显示目标面板
    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }
    // 关闭目标面板
    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    // 设置目标时间数据
    public void SetGoalData(GoalData goalData, float bestTime)
    {
        // 当前是第几关
        levelText.text = string.Format("第 {0} 关", goalData.levelIndex + 1);
        // 记录时间
        bestTimeText.text = "最高记录: " + Util.formatTimeFull(bestTime);
        // 目标时间设置
        for (int i = 0; i < goalData.goalTimes.Length; i++)
        {
            // 找到最高记录值要小于的目标星级
            stars[i].gameObject.SetActive(bestTime < goalData.goalTimes[i]);
            // 显示时间文本
            goalTimeTexts[i].text = Util.formatTimeFull(goalData.goalTimes[i]);
        }
        // The loop needs stars and goalTimeTexts to have as many entries as goalTimes. A star
        // lights only when the best time is strictly below its goal.
        this.goalData = goalData;
    }

    public void StartBtnClick()
    {
        ClosePanel();
        GameManager.Instance.SetLevelGoal(goalData);
        // The goal's weight becomes the target length, the denominator of GameView's length bar,
        // before the game starts.
        ViewManager.Instance.SwitchView(ViewType.Game).GetComponent<GameView>().SetTargetLength(goalData.weight);
        GameManager.Instance.GameStart();
        TGAnalyzeEventHelp.AnalyzeEvent("start");
    }
}
