/*
 * Shows a one-time jackpot win for a Minor, Major or Grand tier and pays it out on close.
 * F_ShowAlert takes the mission that is playing now and shows its OnceRewardNum. It also turns on
 * the tier's panel and plays the win sound. Start plays the mission's optional select clip and
 * schedules an auto-close after 10 seconds. Closing stops that clip, zeroes the mission's Once
 * counters, adds the coins and sends CanSpin only when no free spins remain.
 */
using UnityEngine;

public class OnceJackPotBonus_pre : ViewBase,AlertHandler,EventHandler 
{
    public GameObject[]     winJackPotAlert;
    public GameObject       winEff;
    public UILabel          WinBonus;
    public AudioClip[]      WinSoundEff;

    /// <summary>
    /// Set in F_ShowAlert and written through in OnClickClose, so F_ShowAlert has to run before the
    /// popup closes.
    /// </summary>
    MissionDB.MissionInfo m_myMission;
    AudioClip m_Audio;
    AudioSource m_Source;
    // Use this for initialization
    void Start()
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
        WinBonus.text = m_myMission.OnceRewardNum.ToString("n0");

        // An unmatched parameter activates no tier panel, but the effect and win sound below still
        // run.
        if (Parameter == "Minor")
        {
            winJackPotAlert[0].SetActive(true);
        }
        else if (Parameter == "Major")
        {
            winJackPotAlert[1].SetActive(true);
        }
        else if (Parameter == "Grand")
        {
            winJackPotAlert[2].SetActive(true);
        }
        winEff.SetActive(true);
        // This win sound plays regardless of the V_Effect setting that gates the select clip.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
    }

    public void Update()
    {
        // Resets the local position every frame, so anything else moving this popup is undone on
        // the next frame.
        transform.localPosition = new Vector3(0, 180, -100);
    }
    public void OnClickClose()
    {
        StopDiamondStartEff();
        // Zeroes all three tier counters on the shared mission record, whichever tier was shown.
        m_myMission.OnceMinor = 0;
        m_myMission.OnceMajor = 0;
        m_myMission.OnceGrand = 0;

        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.OnceRewardNum.ToString(), "false");        
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);

        // Spinning is re-enabled here only with no free spins left; otherwise this close does not
        // send CanSpin.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <=0)
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
    }
    void OnClickGoto()
    {
        OnClickClose();
    }


    void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;       
        // The clip is fetched twice; m_Audio ends up null when the mission pack has no
        // "JackPotSelect" clip.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "JackPotSelect") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "JackPotSelect");

        }
        else
        {
            m_Audio = null;
        }
    }
    void PlayDiamondStartEff()
    {
        // With effects off (V_Effect 0) nothing plays and m_Source stays unassigned.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);

        }

    }
    void StopDiamondStartEff()
    {
        // Gated on the same setting as the play call, so it only stops a source that
        // PlayDiamondStartEff started.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
                m_Source.Stop();

        }

    }
}
