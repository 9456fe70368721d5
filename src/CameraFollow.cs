/*
 * Moves the camera toward the player each frame, inside the active stage's border, and widens the
 * field of view as the player grows. GameManager's stage event supplies the border rectangle. Its
 * state event starts following on start and stops it on finish. LateUpdate stays idle until a
 * level, a border and a start have all been seen.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    bool isStart;
    Level curLevel;
    StageData levelBorder;
    private void Awake()
    {
        // Handlers are added here and removed in OnDestroy, so a destroyed camera is never called
        // by the static events.
        GameManager.gameEvent += GameEvent;
        GameManager.gameStage += GameStage;
    }
    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
        GameManager.gameStage -= GameStage;
    }
    public void GameStage(int stage)
    {
        // The border comes from the level that LevelManager currently returns, indexed by stage,
        // so a stage index outside stageData throws here.
        levelBorder = LevelManager.Instance.GetLevel().levelData.stageData[stage];
    }
    public void GameEvent(E_GameState state)
    {
        switch (state)
        {
            case E_GameState.start:
                curLevel = LevelManager.Instance.GetLevel();
                isStart = true;
                break;
            case E_GameState.finish:
                isStart = false;
                break;
        }
    }
    void LateUpdate()
    {
        // Following waits until a start event has set curLevel and a stage event has set
        // levelBorder, in either order.
        if (!isStart || curLevel == null || levelBorder == null)
        {
            return;
        }
        Vector3 vector3 = transform.position;
        // A lerp factor of 0.5 closes half of the remaining gap each frame: with the camera at x 0
        // and a clamped target of 10, it goes to 5, then 7.5.
        vector3.x = Mathf.Lerp(transform.position.x, Mathf.Clamp(curLevel.player.transform.position.x, levelBorder.border_left, levelBorder.border_right),0.5f);
        vector3.y = Mathf.Lerp(transform.position.y, Mathf.Clamp(curLevel.player.transform.position.y, levelBorder.border_down, levelBorder.border_up), 0.5f);
        transform.position = vector3;

        // The field of view is (100000 × player scale)^(1/2.7). Scale 1 gives about 71 and scale
        // 0.1 about 30, so a bigger player sees more.
        Camera.main.fieldOfView = Mathf.Pow(100000 * curLevel.player.transform.localScale.x, 1f / 2.7f);
    }
}
