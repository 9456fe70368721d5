/*
 * Singleton found lazily that holds the unlocked fish types as ints; 18 is only the starting
 * capacity, so the list starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class gamedata : MonoBehaviour
{
    private static gamedata _instance;
    public static gamedata Instance
    {
        get
        {
            // The scene is searched only while nothing is cached, and the result is null if no
            // instance exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<gamedata>();
            }

            return _instance;
        }
    }
    //目前解锁的鱼的类型
    public List<int> Fishlist = new List<int>(18);
}
