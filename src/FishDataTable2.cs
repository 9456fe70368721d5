/*
 * Row type for the tab-separated fish table: TableAsset.Load fills its public fields by matching
 * header names and then calls PostLoad, which does nothing here. UID returns ID, so rows are
 * indexed by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FishDataTable2 : BaseData
{
    public int ID;
    public string FishType;
    public float Length;
    public float Speed;
    public float AddLength;
    public float ScaleSize;
    public int MaxNumber;
    public int Refresh;
    public float AttenuationCoefficient;
    public int Attack;
	public float AttackValue;
	public float CheckDistance;
	public List<AudioClip> audioClips;
	public bool OutsideWater;

	public int UID { get { return ID; } }
    public void PostLoad()
    {
    }
    public Color markColor = Color.white;
}
/// <summary>
/// Concrete asset type, so that Table&lt;FishDataTable2&gt;.Load can find it by its type name.
/// </summary>
public class FishDataTableAsset2 : TableAsset<FishDataTable2>
{
}
