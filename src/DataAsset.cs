/*
 * ScriptableObject asset that keeps the fish, level and task lists together as one serialized
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DataAsset : ScriptableObject
{

	public List<FishData> fishDataList;
	public List<LevelData> levelDataList;
	public List<TaskData> taskDataList;

}
