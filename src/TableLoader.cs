/*
 * LoadTable fills Table<T> from the asset type T2 in one call.
 */
using UnityEngine;

public class TableLoader : MonoBehaviour
{
    public static void LoadTable<T, T2>() where T2 : TableAsset<T>, new() where T : BaseData
    { Table<T>.Load<T2>(""); }

    void Awake()
    {
        
    }
}
