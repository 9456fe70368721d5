/*
 * The in-game HUD. It counts play time while the game is started and unpaused, shows it formatted,
 * and fills a length bar toward a target. GameManager's start event resets the clock, and its
 * finish event hands the elapsed time back through SetGameTime. Entering also shows a bottom
 * banner and refreshes it on a repeating timer, which EndView stops.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameView : BasePanel
{
    // 目标体长
    float targetLength = 1f;
    //当前体长度
    float curLength;
    //进度条
    public Image progress;
    //当前体长显示
    public Text curLengthText;
    //暂停Panel
    public PauseView pause;
    //用于计算时间
    float timeCount;
    //时间显示
    public Text timeText;
    bool isStart;//标记时间是否要记录
    bool isPause;//标记是否是暂停状态
    //游戏摇杆
    public GameObject joyStick;
    public override void OnEnter()
    {
        TJADHelp.ShowDownBanner();
        // This timer name must match the one EndView.BackBtnClick looks up and destroys.
        TimerManager.AddTimerRepeat("showDownBanner", 30, (args) => 
        {
            TJADHelp.ShowDownBanner() ;
        });
        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
    public RectTransform targetArrow;
    public RectTransform targetFrame;
    public Image arrowSprite;
    public Image frameSprite;
    void Awake()
    {
        pause.gameObject.SetActive(false);
        GameManager.gameEvent += new GameEventHandler(GameEvent);
        // Hands this view's arrow and frame objects to TargetCheck, so they must be assigned in
        // the inspector.
        TargetCheck._Instance.targetArrow = targetArrow;
        TargetCheck._Instance.targetFrame = targetFrame;
        TargetCheck._Instance.arrowSprite = arrowSprite;
        TargetCheck._Instance.frameSprite = frameSprite;
    }
    void OnDestroy()
    {

        GameManager.gameEvent -= new GameEventHandler(GameEvent);
    }

    // 暂停按钮
    public void PauseBtnClick()
    {
        pause.Enter();
    }
    // 游戏状态
    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            isStart = true;
            isPause = false;
            timeCount = 0;
        }
        else if (state == E_GameState.finish)
        {
            isStart = isPause = false;
            // The time is handed over before the counter is reset to zero.
            GameManager.Instance.SetGameTime(timeCount);
            timeCount = 0;
        }
    }
    //设置目标体长
    public void SetTargetLength(float value)
    {
        targetLength = value;
    }
    // 设置体长，传入值为当前体长
    public void SetLength(float value)
    {
        curLength = value;
        // The fill is the current length over the target; for example, 0.5 of 2 fills a quarter.
        // targetLength stays at 1 until SetTargetLength changes it.
        progress.fillAmount = value / targetLength;
        // 显示 字符串
        curLengthText.text = curLength.ToString("0.00") + "厘米";
    }

    void Update()
    {
        if (isStart && !isPause)
        {
            // deltaTime is scaled, so the clock stops while Time.timeScale is 0.
            timeCount += Time.deltaTime;
            timeText.text = Util.formatTimeFull(timeCount);
        }
    }
}
