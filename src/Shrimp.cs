/*
 * Makes a shrimp wander across the stage camera's view like the other side-to-side swimmers. It
 * starts on a random side, heads for a point past the far edge and reverses on arrival or at a
 * border. It also keeps a random proximity check against the player and direction-flip helpers.
 */
using DG.Tweening;
using UnityEngine;

public class Shrimp : Fish
{
    #region 逃跑样式1
    bool Danger;
    Vector2 targetDir;
    bool Enter;

    private void ChangeDirection()
    {
        if (FishMoveController.Instance.transform.root.localScale.y < 0)
        {
            // Reverses dir and mirrors the x scale.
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
    public bool IsDanger1()
    {
        // True within CheckDistance + 3 when the shrimp is shorter than the player, and then only
        // 30% of the time. Two calls in a row can disagree.
        if (Vector3.Distance(transform.position, target.position) < CheckDistance + 3 && Random.value < .3f && Length < FishMoveController.Instance.Length)//危险值在开启
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 逃跑样式2
    bool danger;
    private void RunAway()
    {
        // Refreshes the facing and picks a new edge target on the current side, without flipping
        // dir1.
        ChangeDir();
        SetTarget();
    }
    /// <summary>
    /// 闲置
    /// </summary>
    private void Idle(bool turnDir)
    {
        if (turnDir)
        {
            // With turnDir set, reverses dir and mirrors the sprite.
            dir = dir == Vector2.right ? Vector2.left : Vector2.right;
            var scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
        }
    }
    #endregion
    public float TotalSeconds
    {
        get;
        private set;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            // A border flips the side, refacing and retargeting at once.
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
          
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
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border")
            || collision.gameObject.tag.Equals("Fish")
            || collision.gameObject.layer == LayerMask.NameToLayer("Default"))
        {
        }
    }
    

    private void OnDestroy()
    {
        // Destruction defers to the base OnDestroyCreateFish.
        OnDestroyCreateFish();
    }
    public FishDir dir1;
   
    private void Move()
    {
        Free();
    }
    private void ChangeDir()
    {
        var scale = transform.localScale;
        if (dir1 == FishDir.left)
        {
            // The sign of the x scale picks the facing. Its size is reset to ScaleSize.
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
        // Arrival counts within 10 world units, after which the shrimp heads for the other side.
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
        // Speed ±0.5 and CheckDistance ±1 jitter keep the shrimps apart.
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
        // Viewport x of -0.2 or 1.2 sits 20% beyond the edge, and y is random. Depth is the
        // negated camera z.
        var xP = dir1 == FishDir.left ? -0.2f : 1.2f;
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
            // An eaten shrimp no longer moves itself.
            return;
        }
        Move();
    }
}
