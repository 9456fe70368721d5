/*
 * Settings panel that toggles sound and music through SoundManger and redeems typed gift codes.
 * Each toggle flips the manager's state and then redraws a pair of on/off dots from it. The gift
 * code path checks the length and a five-letter prefix, parses the rest as a number, and records
 * each gift in PlayerPrefs so it can be redeemed only once. Opening swaps in the bottom banner,
 * and closing restores the top one.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static UIManager;


public class SettingView : BasePanel
{
    public GameObject[] soundDot;
    public GameObject[] musicDot;

    public Button MusicChangeBtn;//音效按钮
    public Button MusicTexChangeBtn;//音乐按钮
    public Button GetRewwardBtn;//兑换礼包按钮
    public Button ClosePanelBtn;//关闭按钮
    public InputField Input;//输入框

    /// <summary>
    /// Each flag is kept in PlayerPrefs as bool.ToString text and read back with bool.Parse; the
    /// FalseString default makes an unset key read as false.
    /// </summary>
    public static bool HasGive_200_CoinGift { get { return bool.Parse(PlayerPrefs.GetString("HasGive_200_CoinGift", bool.FalseString)); } set { PlayerPrefs.SetString("HasGive_200_CoinGift", value.ToString()); Debug.Log("HasGive_200_CoinGift"); } }
    public static bool HasGive_300_CoinGift { get { return bool.Parse(PlayerPrefs.GetString("HasGive_300_CoinGift", bool.FalseString)); } set { PlayerPrefs.SetString("HasGive_300_CoinGift", value.ToString()); Debug.Log("HasGive_300_CoinGift"); } }
    public static bool HasGive_4_HintGift { get { return bool.Parse(PlayerPrefs.GetString("HasGive_4_HintGift", bool.FalseString)); } set { PlayerPrefs.SetString("HasGive_4_HintGift", value.ToString()); Debug.Log("HasGive_4_HintGift"); } }
    public static bool HasGive_500_CoinGift { get { return bool.Parse(PlayerPrefs.GetString("HasGive_500_CoinGift", bool.FalseString)); } set { PlayerPrefs.SetString("HasGive_500_CoinGift", value.ToString()); Debug.Log("HasGive_500_CoinGift"); } }

    void Awake()
    {
        MusicChangeBtn.onClick.AddListener(SwitchMusicBtnClick);
        MusicTexChangeBtn.onClick.AddListener(SwitchSoundBtnClick);
        GetRewwardBtn.onClick.AddListener(ExchangeGift);
        ClosePanelBtn.onClick.AddListener(ClosePanel);
    }
    public override void OnEnter()
    {
        base.OnEnter();
        TJADHelp.RemoveBanner();
        TJADHelp.ShowDownBanner();
        gameObject.SetActive(true);
        FreshSoundState(false);
        FreshMusicState(false);
    }
    public void ClosePanel()
    {
        OnExit();
    }
    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
        TJADHelp.ShowUpBanner();
    }

    private void FreshSoundState(bool hasAni = true)
    {
        // Dot 0 mirrors the manager state, and dot 1 is set from dot 0's activeSelf just assigned,
        // so exactly one dot of the pair is shown.
        soundDot[0].SetActive(SoundManger.Instance.IsSoundOpen());
        soundDot[1].SetActive(!(soundDot[0].activeSelf));
    }

    private void FreshMusicState(bool hasAni = true)
    {
        musicDot[0].SetActive(SoundManger.Instance.IsMusicOpen());
        musicDot[1].SetActive(!(musicDot[0].activeSelf));
    }

    public void SwitchSoundBtnClick()
    {
        // The toggle reads the current state from the manager rather than from the dots, so the UI
        // follows the manager.
        if (SoundManger.Instance.IsSoundOpen())
            SoundManger.Instance.closeSound();
        else
            SoundManger.Instance.openSound();
        FreshSoundState();
    }

    public void SwitchMusicBtnClick()
    {
        if (SoundManger.Instance.IsMusicOpen())
            SoundManger.Instance.closeMusic();
        else
            SoundManger.Instance.openMusic();
        FreshMusicState();
    }

    public void AddCoinBtnClick()
    {
        Debug.Log("AddCoinBtnClick");
    }
    /// <summary>
    /// Returns defaultValue for null, empty or non-numeric text after trimming; for example, " 42 "
    /// gives 42 and "4a" gives 0.
    /// </summary>
    public static int IntParse(string value, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }

        value = value.Trim();

        int result;
        if (int.TryParse(value, out result))
        {
            return result;
        }
        return defaultValue;
    }
    public void ExchangeGift()
    {
        Debug.Log("输入的值是：" + Input.text);
        int count = 0;
        string str = Input.text;
        string str1 = Input.text;
        if (string.IsNullOrEmpty(Input.text))
        { 
            HintMgr.Instance.ShowToast("请输入兑换码");
            return;
        }
        // A code is a five-letter prefix plus four or five more characters, so only lengths 9 and
        // 10 get past this check.
        if (str1.Length != 9 && str1.Length != 10)
        {
            HintMgr.Instance.ShowToast("输入兑换码错误");
            return;
        }
        // Example: "ASBYX0123" has length 9, Replace leaves "0123", and IntParse gives 123, which
        // lies in 1..8000, so the 200-coin flag is checked and then set. Replace removes every
        // occurrence of the prefix, not only the leading one.
        if (str1.StartsWith("ASBYX"))
        {
            count = IntParse(str.Replace("ASBYX", ""), 0);
            // A number outside the range, or text that won't parse (IntParse gives 0), falls
            // through with no toast and no change.
            if (1<=count && count <= 8000)
            {
                // Checking the flag before setting it lets each gift be redeemed once; a later
                // code with the same prefix gets the already-redeemed toast.
                if (HasGive_200_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("200金币兑换成功");
                HasGive_200_CoinGift = true;
            }

        }
        else if (str1.StartsWith("BSBYX"))
        {
            count = IntParse(str.Replace("BSBYX", ""), 0);
            if (1 <= count && count <= 10000)
            {
                if (HasGive_300_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("300金币兑换成功");
                HasGive_300_CoinGift = true;
            }
        }
        else if (str1.StartsWith("CSBYX"))
        {
            count = IntParse(str.Replace("CSBYX", ""), 0);
            if (1 <= count && count <= 8000)
            {
                if (HasGive_4_HintGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("4个提示兑换成功");
                HasGive_4_HintGift = true;
            }
        }
        else if (str1.StartsWith("DSBYX"))
        {
            count = IntParse(str.Replace("DSBYX", ""), 0);
            if (1 <= count && count <= 5000)
            {
                if (HasGive_500_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("500金币兑换成功");
                HasGive_500_CoinGift = true;
            }
        }
        else
        {
            HintMgr.Instance.ShowToast("输入兑换码错误");
        }
    }
}
