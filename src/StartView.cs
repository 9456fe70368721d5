/*
 * Main menu panel that shows the coin count and the top banner on entry and routes its buttons to
 * the level, skin shop, settings and gold views.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartView : BasePanel {
    public Button StartBtn;
    public Button SkinShopBtn;
    public Button SettingBtn;
    public Button GlodAddBtn;
    public Text GoldText;

    public void Awake()
    {
        StartBtn.onClick.AddListener(StartBtnClick);
        SkinShopBtn.onClick.AddListener(SkinBtnClick);
        SettingBtn.onClick.AddListener(SettingBtnClick);
        //购买金币
        GlodAddBtn.onClick.AddListener(GlodAddClick);
    }
    public override void OnEnter()
    {
        // The coin text is refreshed on every entry, so coin changes made in other panels show
        // when returning here.
        GoldText.text = "" + DataMgr.Instance.CoinNum;
        base.OnEnter();
        TJADHelp.ShowUpBanner();
    }

    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
    }
    /// <summary>
    /// 点击开始按钮的事件
    /// </summary>
    public void StartBtnClick()
    {
        // Every Fishlist entry is zeroed in place, keeping the list's count, before the level list
        // opens.
        for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
        {
            gamedata.Instance.Fishlist[i] = 0;
        }
        UIManager.Instance.GetPanel(PanelType.LevelView).OnEnter();
    }
    public void SettingBtnClick()
    {
        Debug.Log("进入设置");
        UIManager.Instance.GetPanel(PanelType.SettingView).OnEnter();
    }
    public void SkinBtnClick()
    {
        Debug.Log("进入皮肤商店");
        UIManager.Instance.GetPanel(PanelType.SkinView).OnEnter();
    }
    public void GlodAddClick()
    {
        Debug.Log("进入金币购买");
        UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();
    }
}
