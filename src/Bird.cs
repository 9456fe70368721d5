/*
 * Drives the fish sideways along dir on each physics step. When it meets an object tagged Border,
 * by trigger or by collision, it reverses that direction. Movement stops once the base class marks
 * it eaten.
 */
using UnityEngine;

public class Bird : Fish
{
    bool Enter = true;
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        // Eat is set by WasEat. Skipping Move then lets the shrink tween pull the fish toward its
        // eater undisturbed.
        if (Eat)
        {
            return;
        }
        Move();
    }
    void ChangeDirection()
    {
        // Toggles between right and left and mirrors the sprite. It also steps one unit up when
        // turning right, or one unit down when turning left.
        dir = dir == Vector2.right ? Vector2.left : Vector2.right;
        Vector3 temp = transform.localScale;
        temp.x = -temp.x;
        transform.localScale = temp;
        if(dir == Vector2.right)
        {
            this.transform.position += Vector3.up;
        }
        else
        {
            this.transform.position -=  Vector3.up;
        }
    }
    void Move()
    {
        // Distance per step is Speed times deltaTime, e.g. Speed 3 over a 0.02 s step moves 0.06
        // units.
        this.transform.Translate(dir * this.Speed  * Time.deltaTime, Space.World);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }
    void ChangeDireciotn()
    {
        if (Enter)
        {
            dir = dir == Vector2.right ? Vector2.left : Vector2.right;
            Vector3 temp = transform.localScale;
            temp.x = -temp.x;
            transform.localScale = temp;

            Enter = true;
        }
        else
        {
            Enter = false;
        }
    }
}
