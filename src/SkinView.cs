/*
 * Skin shop carousel with one page per skin, where the current index drives a freshly instantiated
 * preview, the arrow buttons and which action buttons appear. Locked skins can be bought with
 * coins or unlocked after a per-skin number of rewarded ads, counted in PlayerPrefs. Unlocked
 * skins can be chosen, which stores the choice in DataMgr.SkinViewSkinIndex. PageView swipes and
 * the arrow buttons both go through OnPageChange, and each action that changes unlock or choice
 * state calls it again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 进入这里面主界面猫咪就会消失
/// </summary>
public class SkinView : BasePanel
{
    /// <summary>
    /// 可以滑动基类
    /// </summary>
    public PageView pageView;
    /// <summary>
    /// 当前渲染的页面索引
    /// </summary>
    private int curIndex = -1;
    /// <summary>
    /// 解锁的皮肤所需要的钱数
    /// </summary>
    public int[] skinPrices;
    /// <summary>
    /// 皮肤
    /// </summary>
    public GameObject[] skins;
    /// <summary>
    /// 锁皮肤
    /// </summary>
    public GameObject[] locks;
    /// <summary>
    /// 生成一个父物体
    /// </summary>
    public Transform skinParent;
    /// <summary>
    /// 购买解锁皮肤的UI部分
    /// </summary>
    public Text buySkinPriceText;
    /// <summary>
    /// 广告显示
    /// </summary>
    public Text AdNumPrice;
    /// <summary>
    /// 按钮的集合，根据条件来显示
    /// </summary>
    public GameObject[] buttons;

    public GameObject leftArrowBtn;
    public GameObject rightArrowBtn;
    /// <summary>
    /// 看广告解锁皮肤所需要看的次数
    /// </summary>
    public int[] SkinUseADNum;
    /// <summary>
    /// 已经获得的广告点击次数
    /// </summary>
    private int HasNum;
    /// <summary>
    /// 还需要需要多少次广告解锁
    /// </summary>
    private int NeedNum;

    public Text Gold;
    /// <summary>
    /// 金币增加按钮
    /// </summary>
    public Button AddGlod;
    private void Awake()
    {
        //购买金币
        AddGlod.onClick.AddListener(GlodAdd);
    }
    void GlodAdd()
    {
        UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();
    }
    public override void OnEnter()
    {
        base.OnEnter();
        TJADHelp.ShowDownBanner();
        // dailyIn is static and starts at 1, so the first entry takes it to 2, shows an
        // interstitial and resets it to 0. After that every second entry shows one: 0 to 1 shows
        // nothing, 1 to 2 shows one.
        dailyIn++;
        if (dailyIn >= 2)
        {
            TJADHelp.ShowNormal();
            dailyIn = 0; 
        }
        TGAnalyzeEventHelp.AnalyzeEvent("skinshow");
        CloseButton();
        // Opens on the stored chosen skin; OnPageChange sets curIndex before pageTo uses it.
        OnPageChange(DataMgr.Instance.SkinViewSkinIndex);
        pageView.pageTo(curIndex);
        for (int i = 0; i < locks.Length; i++)
        {
            if (locks[i] != null)
            {
                // A lock icon is shown for each locked skin; null slots are skipped, so a skin may
                // have no lock object.
                locks[i].SetActive(!DataMgr.Instance.IsSkinUnlock(i));
            }
        }
    }
    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
    }
    /// <summary>
    /// 开始的时候初始化UI状态
    /// </summary>
    void Start()
    {
        // Swipes reach OnPageChange through this listener, the same method the arrow buttons call.
        pageView.onChangeEvent.AddListener(OnPageChange);
    }
    public void BackBtnClick()
    {
        OnExit();
    }
    /// <summary>
    /// 渲染正在使用的皮肤
    /// </summary>
    /// <param name="index"></param>
    public void ShowSkin(int index)
    {
        //重新将相应的皮肤实例化
        if (skinParent.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so the old preview stays child 0 until
            // then; only that one child is removed each time.
            Destroy(skinParent.GetChild(0).gameObject);
        }
        Instantiate(skins[index], skinParent);
    }
    // 确定选中
    public void ChooseBtnClick()
    {
        // Only unlocked skins can be chosen; the redraw then shows the in-use button for this
        // page.
        if (DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            DataMgr.Instance.SkinViewSkinIndex = curIndex;
            OnPageChange(curIndex);
        }
    }
    /// <summary>
    /// 敬请期待按钮
    /// </summary>
    public void QiDaiBtnClick()
    {
        HintMgr.Instance.ShowToast("拼命开发中...");
    }
    /// <summary>
    /// 皮肤商店里金币的解锁
    /// </summary>
    public void BuyBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("goldskinkick");
        if (!DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            // Example: a price of 500 with 800 coins leaves 300, unlocks and equips the skin, and
            // refreshes the gold label. With 400 coins, the gold view opens when ads are allowed;
            // otherwise a not-enough-coins toast appears.
            if (DataMgr.Instance.CoinNum >= skinPrices[curIndex])
            {
                TGAnalyzeEventHelp.AnalyzeEvent("skinbuy");
                DataMgr.Instance.CoinNum -= skinPrices[curIndex];
                DataMgr.Instance.UnlockSkin(curIndex);
                DataMgr.Instance.SkinViewSkinIndex = curIndex;
                OnPageChange(curIndex);
                Gold.text = "" + DataMgr.Instance.CoinNum;
                if (locks[curIndex] != null)
                {
                    locks[curIndex].SetActive(false);
                }
            }
            else
            {
                if (TJCfgHelp.TJCfgCanShowAD())
                {
                    UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();
                    TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
                }
                else
                {
                    HintMgr.Instance.ShowToast("金币不足");
                }
            }
        }
    }
    /// <summary>
    /// 看广告解锁皮肤按钮
    /// </summary>
    public void ADButtonClick()
    {
        //如果没有解锁皮肤，就可以点击
        if (!DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            

            //用来播放广告
            TJADHelp.ShowIncent(ok => {
                if (ok)
                {
                    TGAnalyzeEventHelp.AnalyzeEvent("adskinget");
                    //满足条件解锁皮肤

                    NeedNum = PlayerPrefs.GetInt("ADSkionNum" + curIndex);
                    // NeedNum was just reloaded from PlayerPrefs, which SkinChange also writes
                    // under the same key, so ad views from either screen count together.
                    NeedNum++;
                    PlayerPrefs.SetInt("ADSkionNum" + curIndex, NeedNum);
                    Debug.Log("已经观看的" + PlayerPrefs.GetInt("ADSkionNum" + curIndex) + "需要的" + SkinUseADNum[curIndex]);
                    //满足条件是，解锁皮肤
                    if (PlayerPrefs.GetInt("ADSkionNum" + curIndex) >= SkinUseADNum[curIndex])
                    {
                        // Example: if SkinUseADNum[curIndex] is 3 and there were two earlier
                        // views, the count becomes 3, meets the requirement, and the skin is
                        // unlocked and equipped.
                        DataMgr.Instance.UnlockSkin(curIndex);
                        DataMgr.Instance.SkinViewSkinIndex = curIndex;
                        if (locks[curIndex] != null)
                        {
                            locks[curIndex].SetActive(false);
                        }
                    }
                    //更新皮肤
                    OnPageChange(curIndex);
                }
                else
                {
                    TJApp.ShowToast("暂无视频广告");
                }
            });
        }
    }

    public static int dailyIn = 1;
    /// <summary>
    /// 界面状态
    /// </summary>
    /// <param name="index"></param>
    public void OnPageChange(int index)
    {
        // Every slot is cleared first, so only the slots chosen below for this page stay visible.
        CloseButton();
        curIndex = index;// 获取当前页面
        // 展示对应的皮肤
        ShowSkin(curIndex);
        FreshArrowBtn();
        // The last index always shows only slot 3, whatever its lock state.
        if (index==skinPrices.Length-1)
        {
            ShowButton(3);
            return;
        }
        else
        {
            // Locked skins show slot 0, plus slot 4 when ads are allowed, along with the price and
            // the ad progress, such as "(1/3)". Unlocked skins show slot 1, or slot 2 if the skin
            // is the chosen one.
            if (!DataMgr.Instance.IsSkinUnlock(index))
            {
                // 未选中 按钮状态
                ShowButton(0);
                if (TJCfgHelp.TJCfgCanShowAD())
                {
                    ShowButton(4);
                }
                // 未解锁状态
                //进行按钮的显示与关闭
                // Unlock
                // 根据传入的Index赋值给解锁界面
                buySkinPriceText.text = skinPrices[index].ToString();
                //解锁的次数赋值给UI
                //显示已经获得的次数
                HasNum = PlayerPrefs.GetInt("ADSkionNum" + index,0);
                AdNumPrice.text = "(" + HasNum + "/" + SkinUseADNum[index] + ")";
            }
            else { 

           
                if (DataMgr.Instance.SkinViewSkinIndex != index)
                {
                    ShowButton(1);
                    // 选中 按钮状态
                }
                else
                {
                    ShowButton(2);
                    // 已使用
                }
            }
        }
    
    }
    private void ShowButton(int index)
    {
        buttons[index].SetActive(true);
    }
    private void CloseButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
    }
    public void FreshArrowBtn()
    {
        // Hiding the left arrow on page 0 and the right arrow on the last page keeps the arrow
        // handlers' curIndex-- and curIndex++ inside the arrays.
        leftArrowBtn.SetActive(curIndex != 0);
        rightArrowBtn.SetActive(curIndex != skinPrices.Length - 1);
    }
    public void LeftBtnClick()
    {
        curIndex--;
        OnPageChange(curIndex);
        pageView.pageTo(curIndex);
    }

    public void RightBtnClick()
    {
        curIndex++;
        OnPageChange(curIndex);
        pageView.pageTo(curIndex);
    }
}
