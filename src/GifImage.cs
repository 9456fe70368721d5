/*
 * Plays an animated GIF on a RawImage by swapping its texture frame by frame. SetGifFromBytes
 * starts a coroutine that clears old frames, enters Loading and hands the bytes to UniGif.
 * UniGif's callback stores the frame list, loop count and size, moves to Ready and, if asked,
 * calls Play. Update then drives the state machine: while Loading it can spin the object, and
 * while Playing it advances a frame once the current frame's delay has passed. Play, Stop, Pause
 * and Resume move only from the states their guards allow, logging a warning otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class GifImage : RawImage
{
    public FilterMode m_filterMode;
    public TextureWrapMode m_wrapMode = TextureWrapMode.Clamp;
    public bool m_rotateOnLoading = false;
    public bool m_outputDebugLog = false;


    List<UniGif.GifTexture> m_gifTextureList = null;
    /// <summary>
    /// Time.time at which the shown frame expires.
    /// </summary>
    float m_delayTime = 0f;

    int m_gifTextureIndex = 0;
    /// <summary>
    /// Completed passes over all frames in the current play, compared against loopCount.
    /// </summary>
    int m_nowLoopCount = 0;

    public State nowState { get; private set; }
    public int loopCount { get; private set; }
    public int width { get; private set; }
    public int height { get; private set; }

    public void SetGifFromBytes(byte[] bytes, bool autoPlay = true)
    {
        StartCoroutine(SetGifFromBytesCoroutine(bytes, autoPlay));
    }

    public IEnumerator SetGifFromBytesCoroutine(byte[] bytes, bool autoPlay = true)
    {
        if (bytes == null)
        {
            Debug.LogError("bytes is null.");
            yield break;
        }

        // A second load while one is still running is refused, not queued.
        if (this.nowState == State.Loading)
        {
            Debug.LogWarning("Already loading.");
            yield break;
        }

        Clear();
        nowState = State.Loading;

        yield return StartCoroutine(UniGif.GetTextureListCoroutine(bytes, (gifTexList, loopCount, width, height) =>
        {
            if (gifTexList != null)
            {
                m_gifTextureList = gifTexList;

                this.loopCount = loopCount;
                this.width = width;
                this.height = height;

                nowState = State.Ready;

                if (m_rotateOnLoading)
                {
                    transform.localEulerAngles = Vector3.zero;
                }

                if (autoPlay)
                {
                    Play();
                }
            }
            else
            {
                Debug.LogError("Gif texture get error.");
                nowState = State.None;
            }
        }, m_filterMode, m_wrapMode, m_outputDebugLog));
    }

    /// <summary>
    /// Destroys each frame texture explicitly, then drops the list and returns to None, which also
    /// lets a new load start.
    /// </summary>
    public void Clear()
    {
        texture = null;
        if (m_gifTextureList != null)
        {
            for (int i = 0; i < m_gifTextureList.Count; i++)
            {
                if (m_gifTextureList[i] != null)
                {
                    if (m_gifTextureList[i].m_texture2d != null)
                    {
                        UnityEngine.Object.Destroy(m_gifTextureList[i].m_texture2d);
                        m_gifTextureList[i].m_texture2d = null;
                    }
                    m_gifTextureList[i] = null;
                }
            }
            m_gifTextureList.Clear();
            m_gifTextureList = null;
        }
        nowState = State.None;
    }

    void OnDestroy()
    {
        base.OnDestroy();
        Clear();
    }

    void Update()
    {
        switch (nowState)
        {
            case State.Loading:
                if (m_rotateOnLoading)
                {
                    // Spins 30 degrees per second about the world Z axis; the load callback resets
                    // the rotation once frames arrive.
                    transform.Rotate(0f, 0f, 30 * Time.deltaTime, Space.World);
                }
                break;

            case State.Playing:
                if (m_gifTextureList == null || m_gifTextureList.Count <= 0) return;
                if (m_delayTime > Time.time) return;

                m_gifTextureIndex++;
                if (m_gifTextureIndex >= m_gifTextureList.Count)
                {
                    m_gifTextureIndex = 0;
                    // A loopCount of zero or less repeats forever. Example with loopCount 2 and
                    // three frames: frames 0, 1 and 2 show, the wrap sets the counter to 1, they
                    // show again, and the second wrap reaches 2 and stops with frame 2 still
                    // displayed.
                    if (loopCount > 0)
                    {
                        m_nowLoopCount++;
                        if (m_nowLoopCount >= loopCount)
                        {
                            Stop();
                            return;
                        }
                    }
                }

                texture = m_gifTextureList[m_gifTextureIndex].m_texture2d;
                // The delay is measured from the Update that switched frames, so a frame delay of
                // zero advances one frame per Update.
                m_delayTime = Time.time + m_gifTextureList[m_gifTextureIndex].m_delaySec;
                break;
        }
    }

    public void Play()
    {
        if (this.nowState != State.Ready)
        {
            Debug.LogWarning("State is not READY.");
            return;
        }
        if (m_gifTextureList == null || m_gifTextureList.Count <= 0)
        {
            Debug.LogError("Raw Image or GIF Texture is nothing.");
            return;
        }

        nowState = State.Playing;

        // Play restarts from the first frame and resets the loop counter.
        texture = m_gifTextureList[0].m_texture2d;
        m_delayTime = Time.time + m_gifTextureList[0].m_delaySec;
        m_gifTextureIndex = 0;
        m_nowLoopCount = 0;
    }

    public void Stop()
    {
        if (this.nowState != State.Playing && this.nowState != State.Pause)
        {
            Debug.LogWarning("State is not Playing and Pause.");
            return;
        }
        // Stop keeps the current texture; a later Play restarts from frame 0.
        nowState = State.Ready;
    }

    public void Pause()
    {
        if (this.nowState != State.Playing)
        {
            Debug.LogWarning("State is not Playing.");
            return;
        }
        nowState = State.Pause;
    }

    public void Resume()
    {
        if (this.nowState != State.Pause)
        {
            Debug.LogWarning("State is not Pause.");
            return;
        }
        nowState = State.Playing;
    }

    public enum State
    {
        None,
        Loading,
        Ready,
        Playing,
        Pause
    }
}
