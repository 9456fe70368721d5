/*
 * Turns drags on a ScrollRect into a movement direction for FishMoveController, and is active only
 * between the game's start and finish events. The dragged content is held within a 100-unit radius
 * and snaps back to the centre when the drag ends or the round finishes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyStick : UnityEngine.UI.ScrollRect
{
    //摇杆的方向
    private Vector2 direction;
    //摇杆半径
    private float radius;

    //content相对原点的位置以及半径范围比例（0-1）
    private float currencyRadius;

    public bool isStart = false;

    protected override void Awake()
    {
        GameManager.gameEvent += GameEvent;
    }

    protected override void Start()
    {
        base.Start();
        direction = Vector2.zero;
        radius = 100f;
    }

    private void OnDestroy()
    {
        base.OnDestroy();
        GameManager.gameEvent -= GameEvent;
    }

    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            isStart = true;
        }
        else if (state == E_GameState.finish)
        {
            isStart = false;
            content.anchoredPosition = Vector2.zero;
            FishMoveController.Instance.StopMove();
        }
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Returning early also skips the base ScrollRect drag, so the knob does not move before
        // the round starts.
        if (!isStart) return;
        base.OnBeginDrag(eventData);
        FishMoveController.Instance.StartMove();
    }

    /// <summary>
    /// 拖拽中
    /// </summary>
    public override void OnDrag(PointerEventData eventData)
    {
        if (!isStart) return;
        base.OnDrag(eventData);

        Vector2 contentPosition = this.content.anchoredPosition;
        if (contentPosition.magnitude > radius)
        {
            contentPosition = contentPosition.normalized * radius;
            SetContentAnchoredPosition(contentPosition);
        }
        // The direction's length grows from 0 to 1 with the pull: content at (30, 40) gives (0.3,
        // 0.4), while content at (120, 160) is clamped to (60, 80) and gives (0.6, 0.8).
        currencyRadius = Mathf.Clamp(contentPosition.magnitude, 0, radius) / radius;
        direction = contentPosition.normalized * currencyRadius;
        FishMoveController.Instance.Move(direction);
    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (!isStart) return;
        base.OnEndDrag(eventData);
        content.anchoredPosition = Vector2.zero;
        FishMoveController.Instance.StopMove();
    }
}
