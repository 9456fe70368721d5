/*
 * Drives the player fish: joystick movement, facing and sprite flipping, water entry and exit
 * physics, eating smaller fish and growing. Length starts at the first stage goal of the current
 * level. Every growth passes through ChangeSize, which reports the new length to GameManager and
 * rescales the body. A finish event stops input and eating for good. Leaving water switches on
 * gravity until the fish splashes back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishMoveController : Fish
{
    public static FishMoveController Instance;
    private Rigidbody2D rig;
    public bool isOutWater;
    public bool hasFinish;
    Vector3 prePos;
    Vector3 offsetPos;

    private void Awake()
    {
        // A static reference that Prawn, Shark, Shrimp and Tynny read in their own Start methods.
        Instance = this;
        rig = GetComponent<Rigidbody2D>();
        GameManager.gameEvent += GameEvent;
    }
    public override void Start()
    {
        base.Start();
        Length = DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].stageData[0].stageGoal;
        ChangeSize();
        var skin = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < skin.Length; i++)
        {
            // Raises every child sprite by 10 sorting orders so the player draws above the other
            // fish.
            skin[i].sortingOrder += 10;
        }
    }
    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
    }
    public void GameEvent(E_GameState state)
    {
        switch (state)
        {
            case E_GameState.start:
                break;
            case E_GameState.finish:
                hasFinish = true;
                break;
            default:
                break;
        }
    }
    public void Move(Vector2 dir)
    {
        // Input is ignored in the air, so gravity alone shapes the jump, and also after finish.
        if (isOutWater||hasFinish)
        {
            return;
        }
        SetRotate(dir);
        // Speed scales with body size and the boost. With Speed 5, scale 1 and a unit dir this
        // gives 4, or 6 while boosted.
        rig.velocity = dir * Speed * 0.8f * transform.localScale.x*(JoystickControl.Instance.isSpeedUp?1.5f:1);
    }
    public override void FixedUpdate()
    {
        if (isOutWater)
        {
            // In the air, the sprite turns to follow the falling velocity.
            SetRotate(rig.velocity);
        }
    }
    public void StartMove()
    {
        if (hasFinish)
        {
            return;
        }
        PlayerSkinMgr.Instance.Run();
    }
    public void StopMove()
    {
        if (hasFinish)
        {
            return;
        }
        StartCoroutine(IStopMove());
        PlayerSkinMgr.Instance.Idle();
    }
    IEnumerator IStopMove()
    {
        // Each frame keeps 97% of the velocity, for example 10 then 9.7, until it falls below 0.1.
        // It stops early if the fish leaves the water, so gravity stays in charge.
        while (rig.velocity.magnitude > 0.1f)
        {
            if (isOutWater)
            {
                yield break;
            }
            rig.velocity = Vector2.Lerp(rig.velocity, Vector2.zero, 0.03f);
            yield return 1;
        }
    }
    private void SetRotate(Vector2 dir)
    {
        // Right (1,0) gives 0, up (0,1) gives 90 and left (-1,0) gives 180. The angle from up is
        // signed by x, offset by 90 and negated.
        var rotation = -(Vector2.Angle(Vector2.up, dir) * (dir.x >= 0 ? 1 : -1) - 90);

        PlayerSkinMgr.Instance.curSkin.transform.eulerAngles = new Vector3(0f, 0f, rotation);

        // The read-back angle is wrapped into 0..180 and sets the y flip. Moving upward flips when
        // it is 89 or more, moving downward flips when it is below 89. Up, at 90, is flipped.
        var z = Mathf.Abs( PlayerSkinMgr.Instance.curSkin.transform.eulerAngles.z)%180;

        if (dir.y >= 0)
        {
            int scaley = z >= 89 ? -1 : 1;
            PlayerSkinMgr.Instance.curSkin.transform.localScale = new Vector3(1, scaley, 1);
        }
        else
        {
            int scaley = z >= 89 ? 1 : -1;
            PlayerSkinMgr.Instance.curSkin.transform.localScale = new Vector3(1, scaley, 1);
        }
    }
    public override void TargetDir(Vector3 dir, bool isLocal = false)
    {
        base.TargetDir(dir);
        if (PlayerSkinMgr.Instance.curSkin.transform.localScale.y < 0)
        {
            // A skin flipped in y gets 180 added to the eye's z angle, to make up for the mirrored
            // parent.
            dir += Vector3.forward * 180;
        }
        if (!isLocal)
        {
            PlayerSkinMgr.Instance.curSkin.eyeTrans.eulerAngles = dir;
        }
        else
        {
            PlayerSkinMgr.Instance.curSkin.eyeTrans.localEulerAngles = dir;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Water"))
        {
            SoundManger.Instance.PlaySound("splash11");
            // Gravity is switched off only after 0.1 s, so the fish dips into the water before it
            // floats.
            StartCoroutine(wait());
        }
        if (other.gameObject.tag.Equals("Fish") && !hasFinish)
        {
            var fish = other.gameObject.GetComponent<Fish>();
            if (fish != null && !fish.Eat)
            {
                // Equal lengths can be eaten. The prey's collider is removed first so the same
                // fish is not eaten twice, then the length grows before the prey and GameManager
                // are told.
                if (fish.Length <= Length)
                {
                    Destroy(other.gameObject.GetComponent<Collider2D>());
                    PlayerSkinMgr.Instance.EatFish();
                    Length += fish.AddLength;
                    ChangeSize();
                    fish.WasEat(PlayerSkinMgr.Instance.curSkin.mouth);
                    GameManager.Instance.EatFish(fish);
                }
            }
            else
            {
                Debug.Log("null");
            }
        }
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.1f);
        rig.gravityScale = 0f;
        isOutWater = false;
        StopMove();
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Water"))
        {
            // Gravity while out of water grows with size: scale 0.5 gives a gravity scale of 4.
            rig.gravityScale = transform.localScale.x * 8f;
            isOutWater = true;
            SoundManger.Instance.PlaySound( "splashout1");
        }
    }
    private void ChangeSize()
    {
        GameManager.Instance.CheckLevelGoal(Length);
        // Scale is Length × 0.3 / 4.96: a length of 4.96 gives 0.3 and a length of 10 about 0.605.
        ScaleSize = Length * 0.3f/ 4.96f;
        transform.localScale = ScaleSize * Vector2.one;
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (hasFinish)
        {
            return;
        }
        // Contacts reset angular velocity so collisions never leave the body spinning.
        rig.angularVelocity = 0;
        if (other.gameObject.tag.Equals("Fish"))
        {
            var fish = other.gameObject.GetComponent<Fish>();
            if (fish != null && !fish.Eat)
            {
                // Solid collisions follow the same eating rule as triggers, but only before
                // finish.
                if (fish.Length <= Length)
                {
                    Destroy(other.gameObject.GetComponent<Collider2D>());
                    PlayerSkinMgr.Instance.EatFish();
                    Length += fish.AddLength;
                    ChangeSize();
                    fish.WasEat(PlayerSkinMgr.Instance.curSkin.mouth);
                    GameManager.Instance.EatFish(fish);
                }
            }
            else
            {
                Debug.Log("null");
            }
        }
    }
    bool isEnter;
    private void OnCollisionStay2D(Collision2D collision)
    {
        isEnter = true;
        rig.angularVelocity = 0;
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        rig.angularVelocity = 0;
    }
    void Update()
    {
        // Each frame P is held adds 1 to Length. Scale and the goal check catch up only at the
        // next ChangeSize.
        if (Input.GetKey(KeyCode.P))
        {
            Length += 1;
        }
    }
}
