/*
 * Marks the object visible and stores the main camera's position once any camera starts rendering
 * it; nothing here clears either.
 */
using UnityEngine;

public class VisibleOrInvisible : MonoBehaviour
{
    public bool isVisible;
    public Vector3 camaraPos = Vector3.zero;

    void OnBecameVisible()
    {
        isVisible = true;
        camaraPos = Camera.main.transform.position;
    }

    void OnBecameInvisible()
    {

    }
}
