using System.Collections.Generic;
using UnityEngine;

public class ViewManager : MonoBehaviour
{
    public ViewBase startView;
    
    public ViewBase levelView;
    
    public ViewBase gameView;
    
    public ViewBase pauseView;
    
    public ViewBase endView;

    public ViewBase settingView;

    public ViewBase skinView;

    public ViewBase taskView;

    public ViewBase goldView;

    public ViewBase changeSkinView;
    
    //视图字典：用来管理视图以及访问视图
    private Dictionary<ViewType, ViewBase> viewDic=new Dictionary<ViewType, ViewBase>();

    //记录当前视图
    private ViewBase curView;
    private ViewBase preView;

    private ViewBase curPopView;
    private ViewBase prePopView;

    public static ViewManager Instance;

    private void Awake()
    {
        // Awake runs before any Start, so other scripts can use Instance from their own Start; a
        // second ViewManager would overwrite it.
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        //记录视图
        viewDic.Add(ViewType.Start, startView);
        // The map is filled in Start, so SwitchView or ShowPopView called before then throws
        // KeyNotFoundException. Add also throws if a ViewType key repeats.
        viewDic.Add(ViewType.Level, levelView);
        viewDic.Add(ViewType.Game, gameView);
        viewDic.Add(ViewType.Pause, pauseView);
        viewDic.Add(ViewType.End, endView);
        viewDic.Add(ViewType.Setting, settingView);
        viewDic.Add(ViewType.Skin, skinView);
        viewDic.Add(ViewType.Task,taskView);
        viewDic.Add(ViewType.Gold,goldView);
        viewDic.Add(ViewType.ChangeSkin,changeSkinView);
    }

    public ViewBase GetCurView()
    {
        return curView;
    }
    
    public ViewBase SwitchView(ViewType viewType)
    {
        // Switching to the type already shown exits and re-enters the same view, and leaves
        // preView equal to curView.
        preView = curView;
        if (preView!=null)
        {
            preView.Exit();
        }
        
        //根据类型索引视图
        curView = viewDic[viewType];
        
        //显示视图
        curView.Enter();

        return curView;
    }

    /// <summary>
    /// Only one step of history is kept. After going back, preView still equals curView, so a
    /// second BackView exits and re-enters the same view.
    /// </summary>
    public void BackView()
    {
        if (preView!=null)
        {
            //隐藏当前视图
            curView.Exit();
            //更新视图
            curView = preView;
            //显示当前视图
            curView.Enter();
        }
    }

    /// <summary>
    /// 当前弹窗二级界面
    /// </summary>
    public ViewBase ShowPopView(ViewType viewType)
    {
        //更新当前弹窗  任务弹窗=》金币弹窗
        prePopView = curPopView;
        //根据类型索引视图
        curPopView = viewDic[viewType];
        //显示视图
        curPopView.Enter();
        return curPopView;
    }

    /// <summary>
    /// Opening a pop view does not close the one before it, so Task then Gold shows both. HideView
    /// then exits Gold and makes Task current without re-entering it.
    /// </summary>
    public void HideView()
    {
        
        // Calling HideView before any pop view is shown throws here, because curPopView is null.
        curPopView.Exit();
        curPopView = prePopView;
    }
}
