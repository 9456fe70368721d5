/*
 * Serializable pair of alpha values, defaulting to 0.5 and 1.
 */
using System;
using UnityEngine;

[Serializable]
public class AlphaControll
{
    public float idleAlpha = 0.5f;
    public float pressedAlpha = 1f;
}
