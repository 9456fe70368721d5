/*
 * Makes a prawn swim back and forth across the current stage camera's view. It picks a random
 * starting side, moves toward a point just beyond the opposite edge, and reverses on reaching it
 * or on touching a border.
 */
using UnityEngine;

public class Prawn : Fish
{
    public FishDir dir1;

    private void Move()
    {
        Free();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            // A border turns the prawn around and retargets it at once.
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    private void ChangeDir()
    {
        var scale = transform.localScale;
        if (dir1 == FishDir.left)
        {
            // The x scale's sign mirrors the sprite, and its size is always ScaleSize, so any
            // earlier x scale is replaced.
            scale.x = -1 * ScaleSize;
        }
        else
        {
            scale.x = 1 * ScaleSize;

        }
        transform.localScale = scale;
    }
    private void Free()
    {
        transform.localEulerAngles = Vector3.zero;
        transform.position = Vector3.MoveTowards(transform.position, target1, Speed * Time.deltaTime);
        // A target counts as reached within 10 world units, which is earlier than the exact
        // viewport edge point.
        if (Vector3.Distance(transform.position, target1) <= 10)
        {
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    public override void Start()
    {
        base.Start();
        // Speed varies by ±0.5 and CheckDistance by ±1, so the fish do not move in step.
        Speed += Random.Range(-0.5f, 0.5f);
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
    private void SetTarget()
    {
        var xP = dir1 == FishDir.left ? -0.2f : 1.2f;
        // Viewport x -0.2 or 1.2 is 20% past the left or right edge at a random height. The depth
        // is the negated camera z, so a camera at z -10 gives a point 10 units in front of it.
        var pos = new Vector3(xP, Random.value, -Level._instance.LevelCamera[GameManager.Instance.curStage].transform.position.z);
        target1 = Level._instance.LevelCamera[GameManager.Instance.curStage].ViewportToWorldPoint(pos);
    }
    private Transform target;
    private Vector3 target1;
    private Rigidbody2D rig;

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (Eat)
        {
            // Once eaten, the prawn stops its own movement.
            return;
        }
        Move();
    }
}
