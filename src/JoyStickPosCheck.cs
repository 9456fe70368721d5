/*
 * Logs the screen mouse position when this object is clicked; Unity calls OnMouseDown only if the
 * object has a collider.
 */
using UnityEngine;

public class JoyStickPosCheck : MonoBehaviour
{
    public GameObject go;

    private void OnMouseDown()
    {
        Debug.Log(Input.mousePosition);
    }

    private void FixedUpdate()
    {
    }

    void Update()
    {
            
    }
}
