/*
 * Loads the fish, level and task tables once from a Resources asset into a lazily created
 * singleton. It also wraps PlayerPrefs for everything the game keeps on the device: the guide
 * flag, per-level times, coins, unlocked skins and chosen skins. Every setter writes its key and
 * saves at once. The coin setter clamps the value, records an old/new pair for a coin animation
 * and raises coinEvent. Screens read that pair with CheckHasCoinAni; PlayCoinAni clears it once
 * every handler has read it, or once a screen shows it on opening.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class DataMgr
{
    /// <summary>
    /// Created on the first read of Instance; the private constructor keeps other classes from
    /// making their own copy, so the tables load only once.
    /// </summary>
    private static DataMgr instance = null;
    public static DataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataMgr();
            }
            return instance;
        }
    }

    public List<FishData> fishDataList = new List<FishData>();
    public List<LevelData> levelDataList = new List<LevelData>();
    public List<TaskData> taskDataList = new List<TaskData>();
    public int CurrentLevel = 0;

    private DataMgr()
    {
        InitData();
    }
    // 初始化数据
    void InitData()
    {
        // 数据库加载数据，到列表中
        DataAsset asset = Resources.Load<DataAsset>("Asset/" + typeof(DataAsset).ToString());
        // The asset path is "Asset/" plus the type's full name. If nothing is found there, asset
        // is null and this first loop throws before any list is filled.
        for (int i = 0; i < asset.fishDataList.Count; i++)
        {
            fishDataList.Add(asset.fishDataList[i]);
        }
        for (int i = 0; i < asset.levelDataList.Count; i++)
        {
            levelDataList.Add(asset.levelDataList[i]);
        }
        for (int i = 0; i < asset.taskDataList.Count; i++)
        {
            taskDataList.Add(asset.taskDataList[i]);
        }
    }
    // 根据类型获取fish数据（生成特定种类预制体使用）
    #region 根据类型获取魚的信息
    public FishData GetFishDataByType(FishType type)
    {
        // Find returns the first entry whose type matches, or the default value when none does;
        // GetLevelDataById works the same way on ID.
        return Instance.fishDataList.Find(f => f.type == type);
    }
    #endregion
    #region 获取任务信息
    public LevelData GetLevelDataById(int id)
    {
        return Instance.levelDataList.Find(f => f.ID == id);
    }
    #endregion
    #region 新手引导
    public bool HasGuide()
    {
        // The flag is stored as 0 or 1, and a missing key reads as 0, so the guide counts as not
        // done on a fresh install.
        return PlayerPrefs.GetInt("HasGuide", 0) == 1;
    }
    public void SetGuide()
    {
        PlayerPrefs.SetInt("HasGuide", 1);
        PlayerPrefs.Save();
    }
    #endregion
    #region 关卡耗时
    public void SetTimeOfLevel(int index, float time)
    {
        // Keys are "LevelTime" plus the index, so index 3 uses "LevelTime3". A level with no
        // stored time reads back as 3599.
        PlayerPrefs.SetFloat("LevelTime" + index, time);
        PlayerPrefs.Save();
    }

    public float GetTimeOfLevel(int index)
    {
        return PlayerPrefs.GetFloat("LevelTime" + index, 3599 );
    }

    #endregion
    #region 金币处理

    public int CoinNum
    {
        get
        {
            return PlayerPrefs.GetInt("CoinNum", 0);
        }
        set
        {
            // Negative values are clamped. For example, with 100 stored, setting -20 records the
            // pair (100, 0) and stores 0.
            if (value < 0)
            {
                value = 0;
            }
            // The old value is read from PlayerPrefs before the write, and the event fires before
            // the write too. A handler therefore gets the pair from CheckHasCoinAni, while CoinNum
            // still returns the old amount.
            SetCoinAniData(CoinNum, value);
            if (coinEvent != null)
            {
                coinEvent();
                PlayCoinAni();
            }
            PlayerPrefs.SetInt("CoinNum", value);
            PlayerPrefs.Save();
        }
    }
    int oldValueCoin;
    int newValueCoin;
    public static event CoinEventHandler coinEvent;
    void SetCoinAniData(int oldData, int newData)
    {
        oldValueCoin = oldData;
        newValueCoin = newData;
    }
    /// <summary>
    /// Returns the last recorded (old, new) pair; after PlayCoinAni it is (0, 0).
    /// </summary>
    public int[] CheckHasCoinAni()
    {
        return new[] { oldValueCoin,newValueCoin};
    }
    public void PlayCoinAni()
    {
        oldValueCoin = 0;
        newValueCoin = 0;
    }
    #endregion
    #region 皮肤处理
    /// <summary>
    /// Lists the locked skins among indices 1 to 5. Skin 0 always counts as unlocked and is never
    /// listed, so an empty list means all five are owned.
    /// </summary>
    public List<int> UnlockSkin()
    {
        List<int> list = new List<int>();
        for (int i = 1; i < 6; i++)
        {
            if (!IsSkinUnlock(i))
            {
                list.Add(i);
            }
        }
        return list;
    }

    public bool IsSkinUnlock(int index)
    {
        if (index == 0)
            return true;
        return PlayerPrefs.GetInt("UnlockSkin_" + index, 0) == 1;
    }
    public void UnlockSkin(int index)
    {
        PlayerPrefs.SetInt("UnlockSkin_" + index, 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The current skin and the viewed skin use separate keys, and both default to 0.
    /// </summary>
    public int CurSkinIndex
    {
        get
        {
            return PlayerPrefs.GetInt("CurSkinIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CurSkinIndex", value);
            PlayerPrefs.Save();
        }
    }
    public int SkinViewSkinIndex
    {
        get
        {
            return PlayerPrefs.GetInt("viewSkinIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("viewSkinIndex", value);
            PlayerPrefs.Save();
        }
    }
    #endregion
}
