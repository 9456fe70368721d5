/*
 * Serializable settings for each fish, covering size, speed, growth, attack, sound clips and a
 * mark color that defaults to white.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FishData
{
	public int FishID;
	/// <summary>
	/// A plain string kept beside the enum field type; nothing here keeps the two in step.
	/// </summary>
	public string FishType;
	public FishType type;
	public float Length;
	public float Speed;
	public float AddLength;
	public float ScaleSize;
    public float AttenuationCoefficient;
    public int Attack;
	public float AttackValue;
	public float CheckDistance;
	public List<AudioClip> audioClips;
	public bool OutsideWater;
	public Color markColor = Color.white;
}
