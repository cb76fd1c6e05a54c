/*
 * Plays the current mission's enter sound when a notice ends and removes its parent object once
 * spinning starts. Awake registers for EndDiaMondNOtice and StartSpin, and loads the clip only
 * when V_EnterSound is non-empty. EndDiaMondNOtice with "0" plays the sound, and any other value
 * destroys the parent without playing. StartSpin stops the sound and destroys the parent.
 */
using UnityEngine;
using System;

public class VampireSound_pre : ViewBase, EventHandler
{
    private AudioClip m_Audio;
    private AudioSource m_Source;

    void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EndDiaMondNOtice, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_EnterSound != string.Empty)
        {
            initSoundEff();
        }
    }
    void Start()
    {
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.EndDiaMondNOtice == EventId)
        {
            if (Parameter1 == "0")              //钻石公告结束时（入加载关卡的公告，需要出现在公告面板之前）
            {
                PlayEff();                      //播放启动音乐
            }
            else
            { 
                //猎人哨兵自己启动关卡的时候，不会出现公告，若出现如下处理情况，则会消失该对象。素材目前是人工判断是否有人，并手动加上的，如果没有加上则不产生此问题。
                UnregisterObjEvent(this);
                Destroy(transform.parent.gameObject);               
            }
        }
        else if (EM_GAMEEVENT.StartSpin == EventId)
        {
            // Stops its own source, then unregisters before destroying the parent so no later
            // event reaches this object.
            if (m_Source)
            {
                m_Source.Stop();
            }
            UnregisterObjEvent(this);
            Destroy(transform.parent.gameObject);
        }
    }
    void Update()
    {
    }
    private void initSoundEff()
    {
        string NowUseSlotsName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The AudioClip is tested through UnityEngine.Object's bool conversion. If the clip is
        // missing, m_Audio stays null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowUseSlotsName, m_ControlMgr.m_DBMgr.m_slotsDB.V_EnterSound))
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowUseSlotsName, m_ControlMgr.m_DBMgr.m_slotsDB.V_EnterSound);
        }
    }

    /// <summary>
    /// When the clip is already playing, the stored source is stopped and a new one started, so the
    /// sound restarts instead of layering. Nothing plays when the effect setting is 0.
    /// </summary>
    public void PlayEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
            {
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
            }
            else
            {
                if (m_Source)
                {
                    m_Source.Stop();
                }
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
            }
        }
    }
}
