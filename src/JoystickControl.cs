/*
 * Feeds a LeoLuz.PlugAndPlayJoystick touch knob into FishMoveController and tracks a held Jump
 * button as a speed-up flag. Knob touches start, steer and stop the fish only while the game is
 * started, and game state events switch that on and off and show or hide the stick object.
 * Listeners are added in OnEnable and removed in OnDisable, so a disabled component ignores both
 * touches and game events.
 */
using UnityEngine;

public class JoystickControl : MonoBehaviour
{
    //水平方向控制轴
    public string HorizontalAxis = "Horizontal";
    //垂直方向控制轴
    public string VerticalAxis = "Vertical";
    //跳跃控制按键
    public string JumpAxis = "Jump";

    // Analogic knob base of the joystick (Object that is touched by the User.)
    public LeoLuz.PlugAndPlayJoystick.AnalogicKnob analogicKnob;
    //摇杆物体
    public GameObject stickJoy;

    public bool isStart = false;
    //在此设定速度加成参数
    public bool isSpeedUp = false;

    public static JoystickControl Instance;

    void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        GameManager.gameEvent += GameEvent;
        analogicKnob.OnTouchBegan.AddListener(TouchBegan);
        analogicKnob.OnTouchMove.AddListener(TouchMove);
        analogicKnob.OnTouchEnd.AddListener(TouchEnd);
    }

    private void OnDisable()
    {
        GameManager.gameEvent -= GameEvent;
        analogicKnob.OnTouchBegan.RemoveListener(TouchBegan);
        analogicKnob.OnTouchMove.RemoveListener(TouchMove);
        analogicKnob.OnTouchEnd.RemoveListener(TouchEnd);
    }

    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            // A new round begins with speed-up off and the stick shown.
            isStart = true;
            isSpeedUp = false;
            stickJoy.SetActive(true);
        }
        else if (state == E_GameState.recycleLevel)
        {
            isStart = false;
            isSpeedUp = false; 
            stickJoy.SetActive(false);
        }
        else if (state == E_GameState.finish)
        {
            isStart = false;
            isSpeedUp = false; 
            stickJoy.SetActive(false);
            // Only finish stops the fish; recycleLevel just hides the stick.
            FishMoveController.Instance.StopMove();
        }
    }

    void Update()
    {
        if (!isStart) return ;

        //是否开始了加速
        if (Input.GetButtonDown(JumpAxis))
            isSpeedUp = true;
        else if (Input.GetButtonUp(JumpAxis))
            isSpeedUp = false;
    }

    private void TouchBegan()
    {
        if (!isStart) return;
        FishMoveController.Instance.StartMove();
    }

    private void TouchMove()
    {
        if (!isStart) return ;
        // The direction comes from the named input axes, not from the knob itself, and GetAxis
        // yields each component in the range -1 to 1.
        Vector2 moveVector = new Vector2(Input.GetAxis(HorizontalAxis), Input.GetAxis(VerticalAxis));
        FishMoveController.Instance.Move(moveVector);
    }

    private void TouchEnd()
    {
        if (!isStart) return;
        FishMoveController.Instance.StopMove();
    }
}
