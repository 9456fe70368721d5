/*
 * Plays background music and sound effects through two AudioSources and keeps an on/off switch for
 * each in PlayerPrefs. Music counts as on only when the saved value is exactly 0.6, and sound only
 * when it is exactly 1, so every read and write here uses those same values; a missing key means
 * on. An effect that arrives while the main effect source is busy gets a temporary AudioSource of
 * its own.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    public static SoundManger Instance;
    public AudioSource bgAudioSource;
    public AudioSource soundAudioSource;

    public AudioClip[] bgs;
    //0.小鱼出生 1.角色移动 2.吃食物 3.吃鱼 4.按暂停 5.飞金币 6.玩家启动 7.玩家停止 8.失败音效 9.胜利
    public AudioClip[] clips;
    public float musicVolume = 1;
    public float soundVolume = 1;

    private void Awake()
    {
        Instance = this;

        if(PlayerPrefs.GetFloat("MusicVolume", 0.6f) == 0.6f)
        {
            musicVolume = 0.6f;
        }
        else
        {
            musicVolume = 0;
        }
        if (PlayerPrefs.GetFloat("SoundVolume", 1) == 1)
        {
            soundVolume = 1;
        }
        else
        {
            soundVolume = 0;
        }

        // Survives scene loads, so Instance keeps pointing at this object across scenes.
        DontDestroyOnLoad(gameObject);
        bgAudioSource.volume = musicVolume;
        soundAudioSource.volume = soundVolume;
    }

    public void SetUp()
    {
        
    }

    public bool IsMusicOpen()
    {
        return (PlayerPrefs.GetFloat("MusicVolume", 0.6f) == 0.6f);
    }

    public bool IsSoundOpen()
    {
        return (PlayerPrefs.GetFloat("SoundVolume", 1) == 1);
    }

    public void PlayMenuMusic()
    {
        PlayMusic("loop");
    }

    public void PlayGameMusic()
    {
        // Integer Random.Range excludes the upper bound, so one of bgs[1] to bgs[5] is picked; an
        // index beyond the end of bgs keeps the current clip.
        PlayMusic(Random.Range(1, 6));
    }

    public void PlayEatWaterSound()
    {
        // Picks one of clips[5] to clips[8] with no bounds check, so clips needs at least nine
        // entries.
        PlaySound(clips[Random.Range(5, 9)]);
    }

    public void PlayMusic(string audioName)
    {
        // There is no break, so the last clip with that name wins; with no match, the previous
        // clip is replayed.
        foreach (AudioClip clip in bgs)
        {
            if(clip.name == audioName)
            {
                bgAudioSource.clip = clip;
            }
        }
        bgAudioSource.Play();
    }

    public void PlayMusic(int index)
    {
        if(index >= 0 && index < bgs.Length)
        {
            bgAudioSource.clip = bgs[index];
        }
        bgAudioSource.Play();
    }

    public void openMusic()
    {
        musicVolume = 0.6f;
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        bgAudioSource.volume = musicVolume;
    }

    public void closeMusic()
    {
        musicVolume = 0;
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        bgAudioSource.volume = musicVolume;
    }

    public void openSound()
    {
        soundVolume = 1;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        soundAudioSource.volume = soundVolume;
    }

    public void closeSound()
    {
        soundVolume = 0;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        soundAudioSource.volume = soundVolume;
    }

    public void PlaySound(string audioName)
    {
        // Every clip with a matching name is played, not just the first.
        foreach (AudioClip clip in clips)
        {
            if (clip.name == audioName)
            {
                PlaySound(clip);
            }
        }
    }

    public void PlaySound(int index)
    {
        if (index >= 0 && index < clips.Length)
        {
            PlaySound(clips[index]);
        }
    }

    public void PlaySound(AudioClip clip)
    {
        if(soundAudioSource.isPlaying == false)
        {
            soundAudioSource.clip = clip;
            soundAudioSource.Play();
        }
        else
        {
            AudioSource audioSorce = this.gameObject.AddComponent<AudioSource>();
            audioSorce.playOnAwake = false;
            audioSorce.loop = false;
            // The volume is copied when the source is created, so closeSound does not mute an
            // effect already playing; the extra source is removed once the clip's length has
            // passed.
            audioSorce.volume = soundAudioSource.volume;
            audioSorce.clip = clip;
            audioSorce.Play();
            Destroy(audioSorce, clip.length);
        }
    }
}
