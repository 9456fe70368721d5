/*
 * Serializable level layout: a level holds a goal, a prefab, tasks and stages. Each stage holds
 * four borders, its own goal and fish spawn entries with positions and limits.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelData
{
	public int ID;
	public float goal; //目标进度	
	public StageData[] stageData;
	public GameObject prefab;
	public TaskData[] taska;
}

[Serializable]
public class StageData
{
	public float border_left;
	public float border_right;
	public float border_up;
	public float border_down;
	public float stageGoal;
	public ProductFishData[] productFish;
}

[Serializable]
public class ProductFishData
{
	public Fish fish;
	public Vector3[] poses;
	public int maxFishNum;
	/// <summary>
	/// maxNum defaults to 10 and freshTime to 1, while maxFishNum starts at 0.
	/// </summary>
	public int maxNum = 10;
	public float freshTime = 1f;
}
