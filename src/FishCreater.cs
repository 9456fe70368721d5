/*
 * Keeps a static instance while alive and maps each fish type name to a transform looked up under
 * this object by that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class FishCreater : MonoBehaviour
{

    public static FishCreater ins;
    //数量管理
    int ShrimpMaxNumber = 0;

    void Awake()
    {
        ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        root.Clear();
    }

    public Dictionary<string, Transform> root = new Dictionary<string, Transform>();
    public void CreateFishItem(FishType fishId,int max)
    {
        Create(fishId, max);
    }
    private void Create(FishType fishID,int max)
    {
        string type = DataMgr.Instance.GetFishDataByType(fishID).type.ToString();
        Transform go = transform.FindRecursivelyLike(type);
        // Only the first transform stored for a type is kept; later calls with the same type leave
        // the map unchanged.
        if (!root.ContainsKey(type))
        {
            root.Add(type, go);
        }
    }

    private void OnDestroy()
    {
        ins = null;
    }
}
