/*
 * Swims the fish between random points just outside the left and right edges of the current
 * stage's level camera, mirroring it on each turn. A turn happens on arrival within 10 units, or
 * on touching a Border by trigger or collision. Each turn picks a new target on the new side, and
 * nothing moves once the fish is eaten.
 */
using UnityEngine;

public class Frogman : Fish
{
    public FishDir dir1;

    Transform target;

    Vector3 target1;

    Rigidbody2D rig;

    void Move()
    {
        Free();
    }
    void ChangeDir()
    {
        Vector3 temp = transform.localScale;
        if (dir1 == FishDir.left)
        {
           
            // Left-facing uses negative ScaleSize on x and right-facing positive, so ScaleSize 1.5
            // gives -1.5 or 1.5.
            temp.x = -1 * ScaleSize;
        }
        else
        {
         
            temp.x = ScaleSize * 1;
        }
        transform.localScale = temp;
    }
    void Free()
    {
        // Rotation is cleared each step so the sprite stays level.
        transform.localEulerAngles = Vector3.zero;

        transform.position = Vector3.MoveTowards(transform.position, target1, Speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target1) <= 10f)
        {
            // Only left and right are swapped; any other FishDir value is kept.
            if(dir1 == FishDir.left)
            {
                dir1 = FishDir.right;
            }
            else if(dir1 == FishDir.right)
            {
                dir1 = FishDir.left;
            }
            
            ChangeDir();
            SetTarget();
        }
    }
    public override void Start()
    {
        base.Start();
        Speed += Random.Range(-0.5f, 0.5f);
        // CheckDistance shifts by up to one unit either way, and Speed by up to half a unit.
        CheckDistance += Random.Range(-1f, 1f);
        rig = GetComponent<Rigidbody2D>();
        target = FishMoveController.Instance.transform;

        if (Random.value > 0.5f)
        {
            dir1 = FishDir.left;
        }
        else
        {
            dir1 = FishDir.right;
        }

        ChangeDir();
        SetTarget();
    }
    void SetTarget()
    {
        var x = dir1 == FishDir.left ? -0.2f : 1.2f;
        // x is 20% of the screen width outside the edge on the side being headed to, and y is a
        // random height within the view.
        Vector3 worldPos = new Vector3(x, Random.value,
        -Level._instance.LevelCamera[GameManager.Instance.curStage].transform.position.z);
        target1 = Level._instance.LevelCamera[GameManager.Instance.curStage].ViewportToWorldPoint(worldPos);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            // A Border hit flips side and retargets at once, without waiting to reach target1.
            if (dir1 == FishDir.left)
            {
                dir1 = FishDir.right;
            }
            else if (dir1 == FishDir.right)
            {
                dir1 = FishDir.left;
            }
            ChangeDir();
            SetTarget();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            if (dir1 == FishDir.left)
            {
                dir1 = FishDir.right;
            }
            else if (dir1 == FishDir.right)
            {
                dir1 = FishDir.left;
            }
            ChangeDir();
            SetTarget();
        }
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        // Once WasEat has run, the fish stops steering and the eat tween alone moves it.
        if (Eat)
        {
            return;
        }
        Move();
    }
}
