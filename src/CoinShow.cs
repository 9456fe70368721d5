/*
 * Shows the player's coin count and animates it when DataMgr reports a change. Each enable
 * subscribes to DataMgr.coinEvent, refreshes the count at once and asks DataMgr to play any
 * pending coin animation. Each disable unsubscribes again. A rise in coins also sends flying coins
 * from the screen origin to this widget's coin icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CoinShow : MonoBehaviour
{
    Transform coinTrans;
    Button addBtn;
    Text coinNumText;

    private void Awake()
    {
        coinTrans = transform.Find("Coin");
        addBtn = transform.Find("Add").GetComponent<Button>();
        // The add button is visible only when the ad config allows ads.
        addBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
        coinNumText = transform.Find("ValueText").GetComponent<Text>();
        coinNumText.text = DataMgr.Instance.CoinNum.ToString();
    }
    void Start()
    {
        addBtn.onClick.AddListener(AddCoinBtnClick);
    }

    void OnDestroy()
    {
        addBtn.onClick.RemoveListener(AddCoinBtnClick);
    }

    void OnEnable()
    {
        addCoin();
    }
    void OnDisable()
    {
        DisCoin();
    }
    public void addCoin()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps hidden instances from
        // tweening the text.
        DataMgr.coinEvent += CoinEvent;
        CoinEvent();
        DataMgr.Instance.PlayCoinAni();
    }
    void DisCoin()
    {
        DataMgr.coinEvent -= CoinEvent;
    }
    void CoinEvent()
    {
        // Index 0 is taken as the value to count from and index 1 as the value to count to. When
        // they are equal there is nothing to animate.
        int[] CoinArr = DataMgr.Instance.CheckHasCoinAni();
        if (CoinArr[0] >= CoinArr[1] && CoinArr[0] <= CoinArr[1])
        {
            return;
        }
        int coinValue = CoinArr[0];
        // The count runs from the old value to the new one over 2 seconds with OutExpo.
        // SetUpdate(true) runs it on unscaled time, so it still plays while the game is paused.
        DOTween.To(() => coinValue, x => coinValue = x, CoinArr[1], 2f).OnUpdate(() =>
        {
            coinNumText.text = coinValue.ToString();
        }).SetUpdate(true).SetEase(Ease.OutExpo);
        if (CoinArr[0] < CoinArr[1])
        {
            // The flight target is the coin icon's position expressed in its grandparent's space,
            // from the parent's local position plus the icon's own.
            EffectMgr.Instance.PlayCoinEffect(Vector3.zero, coinTrans.parent.localPosition + coinTrans.localPosition);
        }

    }
    public void AddCoinBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("goldshow", null);
    }
}
