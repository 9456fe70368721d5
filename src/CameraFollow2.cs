/*
 * Eases this object toward its target during every physics step while keeping its own height.
 */
using UnityEngine;

public class CameraFollow2 : MonoBehaviour
{

	public Transform target;
	public float ZOffset;
	// Use this for initialization
	void Start()
	{

	}

	void FixedUpdate()
	{
		Vector3 tempPos = new Vector3(target.position.x, transform.position.y, target.position.z + ZOffset);
		// Each step covers a tenth of the remaining distance, so the camera trails the target and
		// slows as it gets close.
		transform.position = Vector3.Lerp(transform.position, tempPos, 0.1f);
	}
}
