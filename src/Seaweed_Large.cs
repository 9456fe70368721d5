/*
 * A fish kind that adds no behaviour: Start and FixedUpdate only call the Fish base.
 */
using UnityEngine;

public class Seaweed_Large : Fish
{
    public override void Start()
    {
        base.Start();
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
