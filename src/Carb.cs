/*
 * Moves the fish along its initial right vector at Speed on every physics step. On Border
 * collisions it reverses that vector, rate-limited by the base class turn check.
 */
using UnityEngine;

public class Carb : Fish
{
    public Rigidbody2D rigidbody;
    private bool enter;
    public override void Start()
    {
        base.Start();
        dir = transform.right;
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        transform.Translate(dir * Time.deltaTime * Speed, Space.World);
    }
    private void OnDestroy()
    {
        OnDestroyCreateFish();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }
    void OnCollisionStay2D(Collision2D collision)
    {
    }

    void ChangeDireciotn()
    {
        // canRote allows one turn per 0.3 s. The first allowed Border hit only sets enter; later
        // ones negate dir.
        if (canRote)
        {
            if (enter)
            {
                Vector3 temp = transform.localScale;
                transform.localScale = temp;
                dir = -dir;
            }
            else
            {
                enter = true;
            }
        }
    }
}
