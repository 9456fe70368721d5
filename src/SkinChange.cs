/*
 * Offers a random unlocked skin in a popup and lets the player apply it by watching a rewarded ad.
 * Each successful ad adds to a per-skin count in PlayerPrefs under "ADSkionNum" plus the skin
 * index. SkinView uses the same key, so progress is shared between the two screens. Five views
 * unlock the skin, and leaving the popup always moves on to the task view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class SkinChange : MonoBehaviour
{
    /// <summary>
    /// 更换皮肤的面板
    /// </summary>
    public GameObject skinChangePanel;
    /// <summary>
    /// 总panel
    /// </summary>
    public GameObject panelRoot;
    /// <summary>
    /// 猫咪数组
    /// </summary>
    public GameObject[] skins;
    /// <summary>
    /// 当前皮肤
    /// </summary>
    private int CurrentSkin;
    /// <summary>
    /// 看广告次数
    /// </summary>
    public Text ADNum;
    /// <summary>
    /// 跳过按钮
    /// </summary>
    public GameObject JumpBtn;
    /// <summary>
    /// 显示ad数量
    /// </summary>
    private int NeedNum;
    private void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Releasing the M key rerolls the shown skin.
        if (Input.GetKeyUp(KeyCode.M))
        {
            ChangeSkin();
        }
    }
    /// <summary>
    /// 初始化换肤面板
    /// </summary>
    public void PanelEnter()
    {
        ChangeSkin();
        gameObject.SetActive(true);
        panelRoot.transform.localScale = Vector3.zero;
        // The skip button stays hidden until the pop-in finishes, and JumpBtnshow then waits one
        // more second of scaled time. StartCoroutine is called by name, so the string must match
        // the method name.
        panelRoot.transform.DOScale(Vector3.one, 0.2f).OnComplete(() => StartCoroutine("JumpBtnshow"));
        JumpBtn.SetActive(false);
    }
    // 延迟调用跳过按钮
    IEnumerator JumpBtnshow()
    {
        yield return new WaitForSeconds(1);
        JumpBtn.SetActive(true);
    }
    /// <summary>
    /// 界面状态初始化
    /// </summary>
    public void PnaelExit()
    {
        JumpBtn.SetActive(false);
        skinChangePanel.SetActive(false);
        panelRoot.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
        UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
        UIManager.Instance.GetPanel(PanelType.StartView).OnExit();
        UIManager.Instance.GetPanel(PanelType.TaskView).OnEnter();

    }
    /// <summary>
    /// 点击跳过按钮的事件
    /// </summary>
    public void JumpBtnClick()
    {

        TGAnalyzeEventHelp.AnalyzeEvent("skinchargeout");
        PnaelExit();
    }
    /// <summary>
    /// 换皮肤的方法
    /// </summary>
    public void ChangeSkin()
    {
        //从解锁的皮肤里随机一个出来
        int rand = Random.Range(0, DataMgr.Instance.UnlockSkin().Count);
        // Random.Range with ints excludes the upper bound, so rand always indexes the unlocked
        // list; with three unlocked skins it is 0, 1 or 2, and CurrentSkin is the skin index
        // stored at that position.
        CurrentSkin = DataMgr.Instance.UnlockSkin()[rand];
        //数组下标满足条件进行皮肤展示，其他关闭不显示
        for (int i = 0; i < skins.Length; i++)
        {
            if (i == CurrentSkin)
            {
                skins[i].SetActive(true);
            }
            else
            {
                skins[i].SetActive(false);
            }
        }
        //读取保存的数据
        Debug.Log("当前皮肤" + CurrentSkin);
        // A missing key reads as 0, so a skin with no ad views yet shows "(0/5)".
        NeedNum = PlayerPrefs.GetInt("ADSkionNum" + CurrentSkin);
        ADNum.text = "(" + NeedNum + "/5)";
    }
    /// <summary>
    /// 点击领取，ad回调播放皮肤
    /// </summary>
    public void UseSkin()
    {
        Debug.Log("当前皮肤" + CurrentSkin);
        // PnaelExit below runs right after the ad is requested, not after it finishes, so the
        // callback can fire once the popup is already hidden; the callback only uses CurrentSkin
        // and NeedNum, which stay set.
        TJADHelp.ShowIncentWithoutShowNormal((ok) => 
        {
            if (ok)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("adskin");
                Debug.Log(CurrentSkin);
                DataMgr.Instance.CurSkinIndex = CurrentSkin;
                // Example: a count of 4 becomes 5, is saved and meets the threshold, so the skin
                // unlocks; the skin is equipped on every successful ad, even before it is
                // unlocked.
                NeedNum++;
                PlayerPrefs.SetInt("ADSkionNum" + CurrentSkin, NeedNum);
                Debug.Log(DataMgr.Instance.CurSkinIndex);
                if (NeedNum >= 5)
                {
                    DataMgr.Instance.UnlockSkin(CurrentSkin);
                }
            }
            else
            {
                TJApp.ShowToast("暂无视频广告");
            }
        });
        PnaelExit();

    }
}
