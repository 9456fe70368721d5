/*
 * Holds a speed-up flag that SpeedPointDown sets and SpeedPointUp clears, honoured only between
 * the game's start and finish events, both of which also clear it.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour
{
    //在此设定速度加成参数
    public bool isSpeedUp = false;

    public static SpeedUp Instance;

    private bool isStart = false;

    private void Awake()
    {
        Instance = this;
        GameManager.gameEvent += GameEvent;
    }

    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
    }

    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            isStart = true;
            isSpeedUp = false;
        }
        else if (state == E_GameState.finish)
        {
            isStart = false;
            isSpeedUp = false;
        }
    }
    //按下加速
    public void SpeedPointDown()
    {
        // Presses before the round starts are ignored, and a press held through finish is reset by
        // GameEvent.
        if (!isStart) return;
        isSpeedUp = true;
    }
    //抬手
    public void SpeedPointUp()
    {
        if (!isStart) return;
        isSpeedUp = false;
    }
}
