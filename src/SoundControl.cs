/*
 * Plays sound effects and looping background music on AudioSource components added to this object,
 * and does nothing while the saved SoundIsOn preference is off. Each effect loads its clip through
 * ResourceManager, then adds a fresh source in the callback and tracks it in audioSources, and
 * Update destroys tracked sources once they stop. Music uses the single BG source, which is
 * replaced on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundControl : MonoBehaviour
{

    private static SoundControl _instance;
    public static SoundControl Instance
    {
        get
        {
            if (_instance == null)
            {
                // Resolved from the object named Scripts on first use and then cached.
                _instance = GameObject.Find("Scripts").GetComponent<SoundControl>();
            }

            return _instance;
        }
    }

    public bool SoundOpen
    {
        get
        {
            // Stored as a string: a missing key counts as on, and value + "" writes "True" or
            // "False".
            return PlayerPrefs.GetString("SoundIsOn", "True") == "True";
        }
        set
        {
            PlayerPrefs.SetString("SoundIsOn", value + "");
        }
    }

    

    private List<AudioSource> audioSources = new List<AudioSource>();
    public void PlaySound(string s,float _pitch = 1f)
    {
        if (!SoundOpen)
        {
            return;
        }

        ResourceManager.LoadRes("Sounds/" + s, args =>
        {
            AudioClip clip = args[0] as AudioClip;
            // Each effect gets its own source, so overlapping effects don't cut each other off.
            AudioSource nowAudioSource = this.gameObject.AddComponent<AudioSource>();
            audioSources.Add(nowAudioSource);
            nowAudioSource.clip = clip;
            nowAudioSource.volume = 0.5f;
            nowAudioSource.pitch = _pitch;
            nowAudioSource.Play();
        });
    }

    /// <summary>
    /// Follows the same steps as PlaySound: volume 0.5 and the given pitch.
    /// </summary>
    public void PlaySoundUI(string s, float _pitch = 1f)
    {
        if (!SoundOpen)
        {
            return;
        }

        ResourceManager.LoadRes("Sounds/" + s, args =>
        {
            AudioClip clip = args[0] as AudioClip;
            AudioSource nowAudioSource = this.gameObject.AddComponent<AudioSource>();
            audioSources.Add(nowAudioSource);
            nowAudioSource.clip = clip;
            nowAudioSource.volume = 0.5f;
            nowAudioSource.pitch = _pitch;
            nowAudioSource.Play();
        });
    }

    public void StopSound(string s)
    {
        for (int i = 0; i < audioSources.Count; i++)
        {
            // Matching is by clip name; stopped sources are then cleared by the next Update.
            if (audioSources[i].clip.name.Equals(s))
            {
                audioSources[i].Stop();
            }
        }
    }

    //播放背景音乐
    AudioSource BG;
    public void PlaySoundBG(string s,float _pitch = 1f)
    {
        if (!SoundOpen)
        {
            
            return;
        }

        if (BG != null)
        {
            // The previous music source is destroyed before loading, so only one loop plays at a
            // time.
            StopBG();
        }
        ResourceManager.LoadRes("Sounds/" + s, args =>
        {
            AudioClip clip = args[0] as AudioClip;
            BG = this.gameObject.AddComponent<AudioSource>();
            BG.loop = true;
            BG.clip = clip;
            BG.pitch = _pitch;
            BG.Play();
            
        });

    }


    //设置背景循环速度
    public void SetBGPitch(float _pitch = 0)
    {
        // Ignored while no music source exists.
        if (BG == null)
        {
            return;
        }

        BG.pitch = _pitch;
    }

    public void StopBG()
    {
        // Removes the component at the end of the frame; after that, BG compares equal to null
        // under Unity's overloaded equality.
        Destroy(BG);
    }

    AudioSource needToDestroy;
    private void Update()
    {
        for (int i = 0; i < audioSources.Count; i++)
        {
            needToDestroy = audioSources[i];
            // Finished sources are untracked and destroyed, so added components don't pile up.
            if (!needToDestroy.isPlaying)
            {
                audioSources.Remove(needToDestroy);
                Destroy(needToDestroy);
            }
        }
    }
}
