/*
 * Level select. It enables level buttons up to the saved MaxLevel. When a level is chosen, it
 * records it, clears the shared fish counts and opens either the skin panel or the task view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelView : BasePanel {
    public SkinChange skin;
    //显示当前关卡目标时间和最高记录的面板
    public GoalPanel goalPanel;
    //所有关卡按钮
    public Button[] Level;
    //返回主页
    public Button BackBtn;
    void Awake()
    {
        BackBtn.onClick.AddListener(BackToMain);
    }
    public override void OnEnter()
    {
        base.OnEnter();
        RefreshLevel();
        TJADHelp.ShowDownBanner();
    }

    public void StartBtnClick(int level){
        DataMgr.Instance.CurrentLevel = level;
        for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
        {
            gamedata.Instance.Fishlist[i] = 0;
        }
        // The skin panel opens only while some skin from 1 to 5 is locked and ads are allowed.
        // Otherwise the task view opens and the level and start screens close.
        if(DataMgr.Instance.UnlockSkin().Count > 0&&TJCfgHelp.TJCfgCanShowAD()){
            skin.PanelEnter();
        }else{
            UIManager.Instance.GetPanel(PanelType.TaskView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
            UIManager.Instance.GetPanel(PanelType.StartView).OnExit();
        }
    }

    //刷新关卡开启情况
    public void RefreshLevel()
    {
        for (int i = 0; i < Level.Length; i++)
        {
            // Buttons are enabled up to and including MaxLevel; for example, MaxLevel 0 enables
            // only the first.
            if (i <= PlayerPrefs.GetInt("MaxLevel", 0))
                Level[i].interactable = true;
            else
                Level[i].interactable = false;
        }
    }
    public void BackToMain()
    {
        OnExit();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}
