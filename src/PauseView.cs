/*
 * Pause overlay that pops its panel in, shows ads and freezes game time on Enter, then unfreezes
 * time on Exit. The home button ends the level and swaps back to the start screen.
 */
using UnityEngine;
using DG.Tweening;

public class PauseView : MonoBehaviour
{
    public GameObject panelRoot;
    public void Enter()
    {
        gameObject.SetActive(true);
        panelRoot.transform.localScale = Vector3.zero;
        // SetUpdate(true) runs the pop-in on unscaled time, because timeScale is set to 0 just
        // below and would otherwise stall the tween.
        panelRoot.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true);
        TJADHelp.ShowDownBanner();
        TJADHelp.ShowNormal();
        TGAnalyzeEventHelp.AnalyzeEvent("stopshow");
        Time.timeScale = 0;
    }

    public void Exit()
    {
        gameObject.SetActive(false);
        panelRoot.transform.localScale = Vector3.zero;
        TJADHelp.RemoveBanner();

        Time.timeScale = 1;
    }

    public void ContinueBtnClick()
    {
        Exit();

    }
    public void HomeBtnClick()
    {
        // The level is reported 1-based, so a CurrentLevel of 0 sends "level1".
        TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
        DataMgr.Instance.CurSkinIndex = 0;
        if (TimerManager.IsHaveTimer("showDownBanner"))
        {
            TimerManager.Destroy("showDownBanner");
            TJADHelp.RemoveBanner();
        }
        GameManager.Instance.GameOver();
        // Exit restores timeScale to 1 before the start view is opened.
        Exit();
        UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
        UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
    }
}
