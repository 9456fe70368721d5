/*
 * Serializable task entry: a fish type and count, a reward, a weight and an icon.
 */
using UnityEngine;

[System.Serializable]
public class TaskData
{
	public int ID;
	public string des;
	public FishType fishType;
	public int fishNum;
	public int rewardNum; //奖品数
	public float weight; //权重
	public Sprite iconSprite;

}
