/*
 * Samples the frame rate every half second into an eight-slot ring buffer. When the callback
 * scheduled in Start runs, it lowers the screen resolution to 70% or 50% if the average is low.
 * Update feeds the buffer through FPSUpdate, and IsStandFPS reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FPS : MonoBehaviour
{
    private Queue<float> updatePoints = new Queue<float>();
    private Text fpsShow;
    private float f_UpdateInterval = 0.5f;
    private void Awake()
    {
    }


    private bool FpsHasChange;
    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;
    private const int fpsArrayLen = 8;
    private float[] fpsArray = new float[fpsArrayLen];
    private int fpsIndex = 0;

    private const int standardFPS = 26;
    
    void Start()
    {
        
        DelayHelper.DelayToDo(this, 5, () =>
        {
            if (IsStandFPS()==2)
            {
                Debug.Log("当前需要更改0.7");
                int width_7 = (int)(Screen.currentResolution.width * 0.7f);
                // For example, a 1920x1080 display becomes 1344x756. Sizes come from the display
                // resolution and are truncated to int.
                int height_7 = (int)(Screen.currentResolution.height * 0.7f);

                Screen.SetResolution(width_7, height_7, true);
            }
            else if (IsStandFPS()==1)
            {
                Debug.Log("当前需要更改0.5");
                int width_5 = (int)(Screen.currentResolution.width * 0.5f);
                int height_5 = (int)(Screen.currentResolution.height * 0.5f);

                Screen.SetResolution(width_5, height_5, true);
            }
        },false);
    }
    
    void Update()
    {
        FPSUpdate();
    }
    void FpsUpdate()
    {
        transform.SetAsLastSibling();
        while (updatePoints.Count > 0)
        {
            if (Time.unscaledTime - updatePoints.Peek() > 1)
            {
                updatePoints.Dequeue();
            }
            else
            {
                break;
            }
        }
       
        updatePoints.Enqueue(Time.unscaledTime);
 
    }

    void FPSUpdate()
    {
        ++i_Frames;//i_Frame为每次刷新Renderer的次数  
        // f_LastInterval starts at 0, so the first sample averages over all the time since
        // startup.
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)//实时获取时间  
        {
            // Frames are divided by elapsed real time; for example, 30 frames over 0.5 s gives 60.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
            fpsArray[fpsIndex] = f_Fps;
            // The index wraps modulo 8, so each new sample overwrites the oldest one.
            fpsIndex = (++fpsIndex)%fpsArrayLen;

        }
    }
    int IsStandFPS()
    {
        float sum = 0;
        for (int i = 0; i < fpsArray.Length; i++)
        {
            sum += fpsArray[i];
        }
        // The sum is always divided by 8, so unfilled slots count as 0; for example, four samples
        // of 30 average 15.
        float avgFPS = sum / fpsArray.Length;
        // Returns 1 (half size) below 15, 2 (70%) below 25, and 0 (no change) otherwise.
        if (avgFPS < 15)
        {
            return 1; //更换1/2
        }
        else if (avgFPS < 25)
        {
            return 2; //更换7/10
        }
        return 0; //不更改
    }
}
