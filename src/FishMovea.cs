/*
 * Moves the object back and forth between random points just past the left and right edges of the
 * main camera view, mirroring it on each turn. It needs no other game class.
 */
using UnityEngine;

public class FishMovea : MonoBehaviour
{
    public float speed = 2;
    private FishDir dir;
    private Vector3 target;
    private void Start()
    {
        float r;
         // Rerolls an exact 0.5, so the side is decided by the value being strictly above or below
         // it.
         while((r = Random.value) == 0.5f) { }
        if(r > 0.5f)
        {
            dir = FishDir.left;
        }
        else
        {
            dir = FishDir.right;
        }
        ChangeDir();
        SetTarget();
    }

    private void Update()
    {
        Move();
    }
    private void ChangeDir()
    {
        Vector3 temp = transform.localScale;
        if (dir == FishDir.left)
        {
            // Left gives x scale 1 and right gives -1, the reverse of the subclasses of Fish.
            temp.x = 1;
        }
        else
        {
            temp.x = -1;
        }
        transform.localScale = temp;
    }

    private void SetTarget()
    {
        var x = dir == FishDir.left ? -0.2f : 1.2f;
        // The depth is minus the camera's z, so the target lands on the plane the camera sees at
        // that distance.
        Vector3 worldPos = new Vector3(x, Random.value,
            -Camera.main.transform.position.z);
        target = Camera.main.ViewportToWorldPoint(worldPos);
    }

    private void Move()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        // Arrival is anything under 10 units, checked every frame in Update.
        if (Vector3.Distance(transform.position, target) < 10f)
        {
            dir = dir == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }

    private enum FishDir
    {
        left = 0,
        right = 1,
    }
}
