/*
 * Plays looping background music from the inspector clip array, and effect clips on extra
 * AudioSource components added at runtime. Background changes are queued in m_ChangeType and
 * applied by Update on the next frame. A stop request (None) is the exception and is applied at
 * once, because Update skips None. Effect sources are kept in m_TempAudioSource and reused per
 * clip, and they are stopped and destroyed whenever a new level loads. Volume settings are read
 * only when a clip starts, so changing them does not affect sound already playing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景音乐(整首)
/// </summary>
public enum EM_BGMusic
{
    None = -1,
    MusicLogin = 0,         //登陆
    MusicMission = 1,
    MusicShop = 2,
    /// <summary>
    /// Values are indices into BackGroundMusic. From here on each is written as n - 1, so
    /// MusicSlots is 2, the same index as MusicShop, and pop_win is 3.
    /// </summary>
    MusicSlots = 3 - 1,

    pop_win = 4 - 1, //一般胜利
    pop_repick = 5 - 1, //收集红星
    pop_free = 6 - 1, //免费
    pop_tape = 7 - 1, //带子

    pop_npc = 8 - 1, //一般npc触发时的音乐

    get_bonus = 9 - 1, //获取符号时音乐

    symbol_fix = 10 - 1, //固定符号
    symbol_center = 11 - 1, //掉落中间符号
    symbol_free = 12 - 1, //中间小图标免费滚动
    symbol_free1 = 13 - 1,    //免费滚动阶段下面的美术字变化的时候
    symbol_free2 = 14 - 1,    //关键玩法连锁消除出现的时候
    symbol_star = 15 - 1, //集齐星
}

/// <summary>
/// 背景音乐(碎片)
/// </summary>
public enum EM_BGAudioClip
{
    audioclip_bg_up = 0,
    audioclip_bg_down = 1,
}

public class GameSoundManager : ViewBase {

    /** 背景音乐音源 **/
    public AudioClip[] BackGroundMusic;

    /** 背景音乐组件 **/
    private AudioSource m_BackGroundObj = null;

    private EM_BGMusic m_playingType = EM_BGMusic.None;
    private float m_BackSoundVol = 1f;
    private float m_effectSoundVol = 1f;

    /// <summary>
    /// Requested track waiting for Update; None means no change is pending.
    /// </summary>
    private EM_BGMusic m_ChangeType = EM_BGMusic.None;

    //临时播放的音源列表(SoundEff或者SoundPice}
    private List<AudioSource> m_TempAudioSource = new List<AudioSource>();

    void Awake()
    {
        safeUseDB();
        InitSoundSource();
        m_playingType = EM_BGMusic.None;
        m_ChangeType = EM_BGMusic.None;
    }

    void OnLevelWasLoaded(int level)
    {
        F_StopAllNewAudioClip();
    }

    //为每个AudioSource赋值
    private void InitSoundSource()
    {
        m_BackGroundObj = (AudioSource)this.gameObject.AddComponent("AudioSource");
        m_BackGroundObj.volume = m_BackSoundVol;
        m_BackGroundObj.loop = true;
    }

    public bool F_PlayNewBGMusic(EM_BGMusic musicType)
    {
        // Asking for the track already playing does nothing and returns false. m_playingType
        // changes only in playerBGMusic, so a repeat request made before Update applies the first
        // one is not caught here.
        if (m_playingType == musicType)
        {
            return false;
        }

        m_ChangeType = musicType;
        // None must be applied here, because Update acts only when m_ChangeType is not None and
        // would never run a stop request.
        if (musicType == EM_BGMusic.None)
        {
            return playerBGMusic();
        }
        return true;
    }


    void Update()
    {
        if (m_ChangeType != EM_BGMusic.None)
        {
            playerBGMusic();
        }
    }


    /// <summary>
    /// 播放指定的背景音乐
    /// </summary>
    private bool playerBGMusic()
    {
        if (m_BackGroundObj != null)
        {
            int index = (int)m_ChangeType;
            // Index -1 (None) stops the source. Any other out-of-range index leaves the source as
            // it is but is still recorded as the playing type.
            if (index >= 0 && index < BackGroundMusic.Length)
            {
                m_BackGroundObj.volume = m_BackSoundVol;
                m_BackGroundObj.clip = BackGroundMusic[index];
                m_BackGroundObj.loop = true;
                m_BackGroundObj.Play();
            }
            else if (index == (int)EM_BGMusic.None)
            {
                m_BackGroundObj.Stop();
            }

            m_playingType = m_ChangeType;
            m_ChangeType = EM_BGMusic.None;
            return true;
        }
        else
        {
            Debug.LogError("背景音乐");
            return false;
        }
    }

    public AudioClip F_GetLocalOggAudioClicp(string pathAndName)
    {

        string path = string.Empty;
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            path = pathAndName;
        }
        else
        {
            path = "file:///" + pathAndName;
        }

        Debug.LogWarning("当前本地ogg音乐路径为：" + path);
        WWW www = new WWW(path);
        // Spins until the download finishes, blocking the caller's frame for the whole load.
        while (!www.isDone)
        {
        }

        return www.GetAudioClip();
    }


    public AudioClip F_GetResAudioClip(string AudioName)
    {
        AudioClip clip = Resources.Load(AudioName) as AudioClip;
        return clip;
    }

    public AudioSource F_PlayNewAudioClip(AudioClip clip, bool IsLoop = false)
    {
        if (clip != null)
        {
            // A clip already held by a tracked source is restarted on that source, so repeated
            // calls for one clip share one source instead of adding components.
            for (int i = 0; i < m_TempAudioSource.Count; i++)
            {
                if (m_TempAudioSource[i].clip == clip)
                {
                    m_TempAudioSource[i].clip = clip;
                    m_TempAudioSource[i].volume = m_effectSoundVol;
                    m_TempAudioSource[i].loop = IsLoop;
                    m_TempAudioSource[i].Play();
                    return m_TempAudioSource[i];
                }
            }

            AudioSource temp = (AudioSource)this.gameObject.AddComponent("AudioSource");
            temp.volume = m_effectSoundVol;
            temp.loop = IsLoop;
            temp.clip = clip;
            temp.Play();
            m_TempAudioSource.Add(temp);
            return temp;
        }
        else
        {
            Debug.LogError("要求播放音源为空！");
            return null;
        }
    }

    public void F_StopAllNewAudioClip(bool NeedClean = true)
    {
        // Walks the list backwards. With NeedClean false the sources are only stopped and kept for
        // reuse; with true each component is destroyed and the list is emptied.
        for (int i = m_TempAudioSource.Count - 1; i >= 0; i--)
        {
            if (m_TempAudioSource[i].isPlaying)
            {
                m_TempAudioSource[i].Stop();
            }
            if (NeedClean)
            {
                GameObject.Destroy(m_TempAudioSource[i]);
            }
        }
        if (NeedClean)
        {
            m_TempAudioSource.Clear();
        }
    }


    public float V_BGSoundVolume
    {
        get
        {
            return m_BackSoundVol;
        }
        set
        {
            // Only stored here; the background source picks it up at the next track change.
            m_BackSoundVol = value;
        }
    }

    public float V_EffSoundVolume
    {
        get
        {
            return m_effectSoundVol;
        }
        set
        {
            m_effectSoundVol = value;
        }
    }

    public bool F_IsPlayingSoundEff(AudioClip clip)
    {
        if (clip != null)
        {
            for (int i = 0; i < m_TempAudioSource.Count; i++)
            {
                // Null, or a clip that no tracked source is currently playing, gives false.
                if (m_TempAudioSource[i].isPlaying && m_TempAudioSource[i].clip == clip)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            return false;
        }
    }
}
