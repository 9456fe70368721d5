/*
 * Destroys this object lifeTime seconds after Start, or earlier at its first collision.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public float lifeTime = 3f;

	private void Start()
	{
		Destroy(gameObject, lifeTime);
	}

	private void OnCollisionEnter()
	{
		Destroy(gameObject);
	}
}
