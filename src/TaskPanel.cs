using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : MonoBehaviour
{
    /// <summary>
    /// 任务描述信息
    /// </summary>
    public Text taskInfoText;
    /// <summary>
    /// 任务奖励文本
    /// </summary>
    public Text taskRewardText;
    /// <summary>
    /// 任务图片
    /// </summary>
    public Image targetImage;
    /// <summary>
    /// 应为任务面板有三个，将任务信息依次传入显示在UI
    /// </summary>
    /// <param name="data"></param>
    public void SetTaskData(TaskData data)
    {
        taskInfoText.text = data.des;
        taskRewardText.text = "+" + data.rewardNum.ToString();
        targetImage.sprite = data.iconSprite;
        targetImage.SetNativeSize();
    }
}
