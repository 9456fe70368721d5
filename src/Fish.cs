/*
 * Base class for the creature types. Start copies per-type stats from DataMgr and sizes the
 * object, subclasses move it in FixedUpdate, and WasEat shrinks it into its eater, destroys it and
 * lowers the count in gamedata.Instance.Fishlist for its ID. Two clock-based throttles, one for
 * state changes and one for turns, reach subclasses through state and canRote.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Fish : MonoBehaviour
{
    public FishType fishType;//鱼种类
    public FishState state
    {
        get
        {
            // An unset state reads as normal.
            if (_state == FishState.Null)
            {
                return FishState.normal;
            }
            return _state;
        }
        set
        {
            // Writes are dropped unless 3 s have passed since the last accepted one. A passing
            // check also restarts the 3 s window.
            if (ISRunAway())
            {
                _state = value;
            }

        }
    }
    public bool canRote
    {
        get
        {
            // Reading canRote has a side effect: a true result starts a new 0.3 s window, so two
            // reads in the same window give true and then false.
            if (IsBusy())
            {

                return false;
            }
            return true;
        }
    }
    FishState  _state = FishState.Null;//当前状态

    private bool _rote;

    public float MinAngle = -45;
    public float MaxAngle = 45;
    public float Length;//鱼吃掉我增加的身体长度	
    public Vector2 dir = Vector2.right;
    public bool IsDanger { get
        {
            // Danger means this fish's Length is below FishMoveController.Instance.Length.
            if (Length < FishMoveController.Instance.Length)
            {
                return true;
            }
            return false;
        } }
    [HideInInspector]
    public int ID;//记录ID
    [HideInInspector]
    public float Speed;//速度
    [HideInInspector]
    public float AddLength;
    [HideInInspector]
    public float ScaleSize;//大小
    [HideInInspector]
    public float AttenuationCoefficient;//衰减系数
    [HideInInspector]
    public int Attack;//攻击力类型
    [HideInInspector]
    public float AttackValue;//伤害量	
    [HideInInspector]
    public float CheckDistance;//距离检查灵敏度
    [HideInInspector]
    public Color MarkColor;//颜色标记
    [HideInInspector]
    public List<AudioClip> audioClips;
    [HideInInspector]
    public bool outsideWater;
    [HideInInspector]
    public bool Eat = false;//是否被吃掉了
    /// <summary>
    /// The starting values lie long before any run, so the first turn and the first state change
    /// both pass.
    /// </summary>
    DateTime LastTurnTime = new DateTime(2019, 1, 1);
    DateTime LastRunAwayTime = new DateTime(2019, 1, 1);

    public virtual void Start()
    {
        FishData data = DataMgr.Instance.GetFishDataByType(fishType);
        Length = data.Length;
        ID = data.FishID;//记录ID
        Speed = data.Speed;//速度
        AddLength = data.AddLength;
        ScaleSize = data.ScaleSize;//大小
        AttenuationCoefficient = data.AttenuationCoefficient;//衰减系数
        Attack = data.Attack;//攻击力类型
        AttackValue = data.AttackValue;//伤害量	
        CheckDistance = data.CheckDistance;//距离检查灵敏度
        MarkColor = data.markColor;
        audioClips = data.audioClips;
        outsideWater = data.OutsideWater;
        // Scale is set uniformly first, then x is negated for a left-facing dir, e.g. ScaleSize 2
        // gives (-2, 2, 2).
        transform.localScale = Vector3.one * ScaleSize;

        if (dir == Vector2.left)
        {
            Vector3 temp = transform.localScale;
            temp.x = -temp.x;
            transform.localScale = temp;
        }
    }
    public void WasEat(Transform killer)
    {
        // A second call while the tween runs is ignored.
        if (Eat)
        {
            return;
        }
        Eat = true;
        if (!outsideWater)
        {
            SoundManger.Instance.PlayEatWaterSound();
        }
        if (audioClips.Count > 0)
        {
            SoundManger.Instance.PlaySound(audioClips[UnityEngine.Random.Range(0, audioClips.Count)]);
        }

        transform.DOScale(Vector3.zero, 0.5f).OnUpdate(() =>
        {
            // Lerp with 0.2 keeps a fifth of the gap on each tween update: 10 units from the eater
            // becomes 2, then 0.4.
            transform.position = Vector3.Lerp(killer.position, transform.position, 0.2f);
        }).OnComplete(() =>
        {
            Destroy(gameObject);
            gamedata.Instance.Fishlist[ID]--;
            if (UnityEngine.Random.value < 0.1f)
            {
                // Integer Random.Range excludes the max, so this passes 3 or 4, about one time in
                // ten.
                SoundManger.Instance.PlaySound(UnityEngine.Random.Range(3, 5));
            }
        });

           
    }

    public virtual void FixedUpdate()
    {

    }

    public void OnDestroyCreateFish()
    {
    }
    public virtual void TargetDir(Vector3 dir,bool isLoacal = false)
    {
    }
    bool ISRunAway()
    {
        if ((DateTime.Now - LastRunAwayTime).TotalSeconds < 3)
        {
            return false;
        }
        LastRunAwayTime = DateTime.Now;
        return true;
    }
    bool IsBusy()
    {
        if ((DateTime.Now - LastTurnTime).TotalSeconds < 0.3f)
        {
            return true;
        }
        LastTurnTime = DateTime.Now;
        return false;
    }
}
