/*
 * Draws three fish-collecting tasks for the current level and counts matching catches against
 * them. Index i of taskDataTables, finishs and getFishNum all describe the same task, so
 * CreateTask must run before GetFish or GetTaskCoinReward. Each catch raises taskEvent with the
 * task index, the count so far and the target.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void TaskEventHandler(int index, int fishNum, int getfishNum);

public class TaskManager : MonoBehaviour
{
    public static TaskManager Instance;

    List<TaskData> taskDataTables = new List<TaskData>();

    bool[] finishs = new bool[3];

    int[] getFishNum = new int[3];

    private void Awake()
    {
        Instance = this;
    }

    public void CreateTask()
    {
        taskDataTables.Clear();
        List<TaskData> list = new List<TaskData>();
        for (int i = 0; i < DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].taska.Length; i++)
        {
            list.Add(DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].taska[i]);
        }

        Debug.Log("任务数" + list.Count);

        for (int i = 0; i < 3; i++)
        {
            // Picks are drawn without repeats by removing each one, so the level needs at least
            // three entries in taska.
            TaskData temp = list[UnityEngine.Random.Range(0, list.Count)];
            list.Remove(temp);
            taskDataTables.Add(temp);
            finishs[i] = false;
            getFishNum[i] = 0;
        }
    }

    public List<TaskData> GetTask()
    {
        return taskDataTables;
    }

    public int GetTaskCoinReward()
    {
        int coinNum = 0;
        for (int i = 0; i < finishs.Length; i++)
        {
            if (finishs[i])
            {
                coinNum += taskDataTables[i].rewardNum;
            }
        }
        return coinNum;
    }

    public void GetFish(FishType fishId)
    {
        // Only the first task with this fish type is credited; counting goes on past the target,
        // and a finished task stays finished.
        int index = taskDataTables.FindIndex(data => data.fishType == fishId);
        if(index >= 0)
        {
            getFishNum[index]++;
            taskEvent?.Invoke(index, getFishNum[index], taskDataTables[index].fishNum);
            if(getFishNum[index] >= taskDataTables[index].fishNum)
            {
                finishs[index] = true;
            }
        }
    }

    public static event TaskEventHandler taskEvent;
}
