/*
 * A coin offer panel: the ad button grants AddCoinNum coins after a watched rewarded ad, or at
 * once in the Windows editor, where no ad runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldView : BasePanel
{
    CoinShow coin;
    public int AddCoinNum = 450;
    public Button CloseBtn;
    public Button ADButton;
    void Awake()
    {
        CloseBtn.onClick.AddListener(ClosePnael);
        ADButton.onClick.AddListener(WatchAdBtnClick);
    }

    void ClosePnael()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        base.OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
    }
    public override void OnExit()
    {
        base.OnExit();
    }
    public void WatchAdBtnClick()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Adding goes through DataMgr's CoinNum setter, which saves the total and raises
            // coinEvent.
            DataMgr.Instance.CoinNum += AddCoinNum;
        }
        else
        {

            TJADHelp.ShowIncent((bool success) =>
            {
                if (success)
                {
                    TGAnalyzeEventHelp.AnalyzeEvent("ADgold");
                    DataMgr.Instance.CoinNum += AddCoinNum;
                }else{
                    // When no ad is available, no coins are given.
                    TJApp.ShowToast("暂无视频广告");
                }
            });
            
        }

    }

}
