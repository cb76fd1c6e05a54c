/*
 * Shows a jackpot bonus from the current mission, counting the amount up each frame and paying it
 * on close. F_ShowAlert stores the mission that Update reads, so it must run before the first
 * Update. Start registers Esc, schedules an automatic close after ten seconds and plays the win
 * sound.
 */
using UnityEngine;

/// <summary>
/// 获取jackpotBonus
/// </summary>

public class CollectIconJackPotBonus_pre : ViewBase, AlertHandler, EventHandler
{

    public UILabel WinBonus;
    private MissionDB.MissionInfo m_myMission;
    private float Bonus;
    public AudioClip[] WinSoundEff;
    AudioClip m_Audio;
    AudioSource m_Source;
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        Invoke("OnClickGoto", 10);

        initSoundEff();
        PlayDiamondStartEff();

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
    }

    public void Update()
    {
        // Forces the popup's local position on every frame.
        transform.localPosition = new Vector3(0, 180, -100);
        // Each frame adds 20% of the total times the frame time, at least 0.2; with a 1000 total
        // and 0.02 s frames that is 4 per frame. It stops one short of the total, then shows the
        // exact value.
        if(Bonus<float.Parse(m_myMission.CollectIconBonusNow)-1)
        {
            if (float.Parse(m_myMission.CollectIconBonusNow) * Time.deltaTime * 0.2f < 0.2f)
                Bonus += 0.2f;
            else
                Bonus += float.Parse(m_myMission.CollectIconBonusNow) * Time.deltaTime * 0.2f;
            WinBonus.text = "$" + Bonus.ToString("n0");
        }
        else
        {
            WinBonus.text = "$" + long.Parse(m_myMission.CollectIconBonusNow).ToString("n0");
        }
    }

    public void OnClickClose()
    {
        WinBonus.text = "$" + long.Parse(m_myMission.CollectIconBonusNow).ToString("n0");
        // Sets the paid slot at CollectIconBonusPos to "0" before the coins are sent.
        m_myMission.CollectIconBonus[m_myMission.CollectIconBonusPos] = "0";
        StopDiamondStartEff();
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.CollectIconBonusNow, "false");
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    void OnClickGoto()
    {
        OnClickClose();
    }

    void OnClickStopAdd()
    {
        // Jumps the counter to the total, so Update shows the final amount on its next frame.
        Bonus = float.Parse(m_myMission.CollectIconBonusNow);
    }

    void initSoundEff()
    {
        string _task_name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;  
        // Uses the mission's own JackPotSelect clip when its resource pack has one, otherwise the
        // first default clip.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(_task_name, "JackPotSelect") != null) //是否有资源包
        {
            this.m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(_task_name, "JackPotSelect");
        }
        else
        {
            this.m_Audio = WinSoundEff[0];
        }
    }

    void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // m_Source is only assigned when effects are on, which the same setting check guards
            // here.
            if (m_Source.isPlaying == true)
            {
                m_Source.Stop();
            }
        }
    }
}
