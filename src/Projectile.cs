/*
 * Destroys its own object on any 2D collision, whatever it hits.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D col) {
		Destroy(gameObject);
	}
}
