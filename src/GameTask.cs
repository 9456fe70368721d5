/*
 * Shows the current tasks' icons and progress counts and updates them whenever TaskManager raises
 * taskEvent. Tasks are reloaded and the handler subscribed each time the object is enabled, and
 * the handler is removed when it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTask : MonoBehaviour {
    /// <summary>
    /// Falls back to a scene search while the static Instance field is unset; within this class,
    /// only this getter assigns it.
    /// </summary>
    public static GameTask _instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = GameObject.FindObjectOfType<GameTask>();
            }
            return Instance;
        }
    }
    public static GameTask Instance;
    public Image[] images;
    public Text[] texts;
    public GameObject[] getSprites;
    List<TaskData> taskDataTables;


    private void OnEnable()
    {
        InitData();
        Debug.Log("注册委托1");
        TaskManager.taskEvent += new TaskEventHandler(GetFish);
        Debug.Log("注册委托2");
    }
    private void OnDisable()
    {
        Debug.Log("注销委托1");
        // Removing a freshly built delegate works because delegates compare equal when their
        // target and method match.
        TaskManager.taskEvent -= new TaskEventHandler(GetFish);
        Debug.Log("注销委托2");
    }

    public void GameEvent(E_GameState state)
    {
        Debug.Log(state);
        if (state == E_GameState.start)
        {
        }
        else if (state == E_GameState.finish)
        {
        }
    }

    void GetFish(int taskIndex, int cur, int total)
    {
        // Below the total, the text shows progress such as "3/5". At or past the total, the count
        // is hidden and the collected marker is shown.
        if (cur < total)
        {
            texts[taskIndex].text = cur + "/" + total;
        }
        else
        {
           texts[taskIndex].gameObject.SetActive(false);
           getSprites[taskIndex].SetActive(true);
        }
    }
    
    public void InitData()
    {
        Debug.Log("任务初始化");
        taskDataTables = TaskManager.Instance.GetTask();
        // images, texts and getSprites must each hold at least as many entries as there are tasks.
        // Each slot is reset to "0/N" with its marker hidden.
        for (int i = 0; i < taskDataTables.Count; i++)
        {
            
            images[i].sprite = taskDataTables[i].iconSprite;
            images[i].SetNativeSize();
            texts[i].text = "0/" + taskDataTables[i].fishNum;
            texts[i].gameObject.SetActive(true);
            getSprites[i].SetActive(false);
        }
    }
}
