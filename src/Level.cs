/*
 * Keeps a lazily found scene instance of Level and switches stage borders when GameManager reports
 * a stage change. ChangeEvent is an inspector-serializable event that carries an int.
 */
using UnityEngine;

[System.Serializable]
public class ChangeEvent : UnityEngine.Events.UnityEvent<int> { }

public class Level : MonoBehaviour {

    static Level instance;
    public static Level _instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<Level>();
            }
            return instance;
        }
    }
    public Fish player;
    public Transform fishParent;
    public GameObject[] stageBorders;
    [HideInInspector]
    public LevelData levelData;
    public Camera[] LevelCamera;
    void Awake()
    {
        // Subscribing in Awake and removing in OnDestroy keeps the static event from calling a
        // destroyed object.
        GameManager.gameStage += new GameStageHandler(GameStage);
    }

    void OnDestroy()
    {
        GameManager.gameStage -= new GameStageHandler(GameStage);
    }

    public void GameStage(int stage)
    {
        // Only the border at the stage index stays active; a stage outside the array turns them
        // all off.
        for (int i = 0; i < stageBorders.Length; i++)
        {
            stageBorders[i].SetActive(i == stage);
        }
    }
}
