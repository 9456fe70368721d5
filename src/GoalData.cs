/*
 * Data holder for one level: its index, star goal times and weight.
 */
using UnityEngine;

public class GoalData
{
    public int levelIndex;
    public float[] goalTimes;
    public float weight;
}
