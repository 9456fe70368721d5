/*
 * Drives the object with a ConstantForce2D along the x axis. Touching a Border mirrors it,
 * reverses the force and clears its velocity, limited to one attempt per 0.3 s by the base turn
 * check.
 */
using UnityEngine;

public class Kayak : Fish
{
    public ConstantForce2D constantForce;
    public Rigidbody2D rigidbody;
    private bool enter = false;
    public override void Start()
    {
        base.Start();
        dir = transform.right;
        constantForce.force = Vector2.right * 1;
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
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
        // Stay repeats the turn attempt while the contact lasts, so a stuck object still turns
        // once the window opens.
        if (collision.gameObject.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }

    void ChangeDireciotn()
    {
        if (canRote)
        {
            // The first permitted Border contact only arms enter, so turning begins from the next
            // one.
            if (enter)
            {
                Vector3 temp = transform.localScale;
                temp.x = -temp.x;
                transform.localScale = temp;
                dir = -dir;
                // Force (1, 0) from Start becomes (-1, 0) here and flips back on the next turn;
                // clearing velocity drops the old momentum.
                constantForce.force = Vector2.right * -constantForce.force.x;
                rigidbody.velocity = Vector2.zero;
            }
            else
            {
                enter = true;
            }
        }
    }
}
