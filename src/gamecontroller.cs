/*
 * On start, opens the start screen and registers a repeating timer named GCCollect that forces a
 * full garbage collection at interval 1.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;


public class gamecontroller : MonoBehaviour {
	void Start () {
        UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
        TimerManager.AddTimerRepeat("GCCollect",1, (args) =>
        {
            GC.Collect();
        });
    }
    void GCCollect()
    {
        GC.Collect();
    }
	
	// Update is called once per frame
	void Update () {
	}


}
