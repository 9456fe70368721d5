/*
 * Makes a shark swim straight along its local direction, reverse at borders and obstacles, and
 * flee from the player when the player is close and larger. A Danger flag with a 3-unit gap
 * between its start and clear distances keeps it from switching back and forth. Borders can turn
 * it only after the first contact.
 */
using UnityEngine;

public class Shark : Fish
{
    public override void Start()
    {
        base.Start();
        Speed += Random.Range(-0.5f, 0.5f);
        CheckDistance += Random.Range(-1f, 1f);
        rig = GetComponent<Rigidbody2D>();
        target = FishMoveController.Instance.transform;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (Eat)
        {
            return;
        }

        Move();
    }
    Transform target;
    Rigidbody2D rig;
    bool Danger;
    Vector2 targetDir;
    /// <summary>
    /// 转向
    /// </summary>
    private void ChangeDirection()
    {
        if (FishMoveController.Instance.transform.root.localScale.y < 0 && !Danger)
        {
            // Reverses the swim direction and mirrors the sprite in x.
            dir = dir == Vector2.right ? Vector2.left : Vector2.right;
            var scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
        }
        else
        {
            dir = dir == Vector2.right ? Vector2.left : Vector2.right;
            var scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
        }
    }
    private void Move()
    {
        var checkDistannce = Vector3.Distance(transform.position, target.position);
        // Fleeing starts within CheckDistance, only when the shark is shorter than the player, and
        // with a 30% chance each fixed step. It clears beyond CheckDistance + 3, so with
        // CheckDistance 5 it flees under 5 and calms past 8.
        if (checkDistannce < CheckDistance && Random.value < .3f && Length<FishMoveController.Instance.Length)//危险值在开启或结束
        {
            if (!Danger)
            {
                RunAway();
                Danger = true;
            }
        }
        else if (checkDistannce > CheckDistance + 3 && Danger)
        {
            Free();
            Danger = false;
        }
        // Translating in self space lets the rotation set by RunAway steer the shark.
        transform.Translate(dir * Speed * Time.deltaTime, Space.Self);
    }

    private void RunAway()
    {
        var direction = (transform.position - target.position);
        // The angle to the away vector is unsigned, 0 to 180, so down-right and up-right give the
        // same rotation.
        var angle = Vector3.Angle(Vector3.right, direction);
        var dirc = Vector3.zero;
        dirc.z = angle;
        transform.localEulerAngles = dirc;
        // Past 90 degrees the sprite would be upside down, so y is mirrored.
        if (angle > 90)
        {
            var scale = transform.localScale;
            scale.y = -scale.y;
            transform.localScale = scale;
        }
    }
    /// <summary>
    /// 闲置
    /// </summary>
    private void Idle(bool turnDir)
    {
        if (turnDir)
        {
            dir = dir == Vector2.right ? Vector2.left : Vector2.right;
            var scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
        }
    }
    private void Free()
    {
        // Calming down clears the rotation and the y mirroring that RunAway set.
        transform.localEulerAngles = Vector3.zero;
        var scale = transform.localScale;
        scale.y = Mathf.Abs(scale.y);
        transform.localScale = scale;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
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
    private void OnCollisionStay2D(Collision2D collision)
    {
        // Staying in contact with a border, a fish or anything on the Default layer keeps calling
        // the turn check.
        if (collision.gameObject.tag.Equals("Border")
            || collision.gameObject.tag.Equals("Fish")
            || collision.gameObject.layer == LayerMask.NameToLayer("Default"))
        {
            ChangeDireciotn();
        }
    }
    bool Enter;
    void ChangeDireciotn()
    {
        // Turning needs canRote. The first contact only sets Enter, and each later contact
        // reverses, mirrors and adds 30 degrees of tilt.
        if (canRote)
        {
            if (Enter)
            {
                dir = dir == Vector2.right ? Vector2.left : Vector2.right;
                var scale = transform.localScale;
                scale.x = -scale.x;
                transform.localScale = scale;
                transform.localEulerAngles += new Vector3(0, 0, 30);
            }
            else
            {
                Enter = true;
            }
        }
    }
    private void OnDestroy()
    {
        // Destruction defers to the base OnDestroyCreateFish.
        OnDestroyCreateFish();
    }
}
