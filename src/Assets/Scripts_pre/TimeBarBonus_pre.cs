/*
 * Shows a time-bar bonus summary and pays it out on close. Start announces the panel with a
 * TimeBar "0" event, listens for EscCloseAlert, fills the labels from the slots data and plays the
 * win sound. Closing through F_ClosedAlert or Escape sends the coin and TimeBar "2" events at
 * once. Three seconds later, Update clears V_TimeBarBonusAll and releases the alert.
 */
using UnityEngine;

public class TimeBarBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite MainBG;
    public GameObject main;
    public UILabel TimeBarC;
    public UILabel TimeBarI;
    public UILabel TimeBarI2;
    public UILabel TimeBarT;

    /// <summary>
    /// Set by the first close; it blocks repeated closes and starts the delay counted in
    /// m_DelayGo5.
    /// </summary>
    bool m_IfDelay5 = false;
    float m_DelayGo5 = 0;
    float m_DelayTime5 = 3;
    void Start () {
        safeUseDB();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, "0", null);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitTimaBarBonus();
        PlaySoundEff();

    }

    void Update () {
        if (m_IfDelay5)
        {
            m_DelayGo5 += Time.deltaTime;
            if (m_DelayGo5 > m_DelayTime5)
            {
                m_IfDelay5 = false;
                // Unregisters before m_IfDelay5 is false again, so a later Escape event cannot
                // re-enter OnClickClose.
                UnregisterObjEvent(this);
                // Zeroed only here, after OnClickClose has already sent the value in the coin
                // event.
                m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
            }
        }
    }

    void InitTimaBarBonus()
    {
        string path = "TimeBarBonus";

        string Type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(Type, path);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MainBG, path, tex, "AllPngWH", string.Empty);
        MainBG.MakePixelPerfect();

        long getC = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusC;
        long getT = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusT;
        long getAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll;

        TimeBarC.text = "$" + getC.ToString("n0");
        // When C equals the total, the T amount goes to TimeBarI2, otherwise to TimeBarI; only the
        // chosen label is enabled here.
        if (getC == getAll) {
            TimeBarI2.enabled = true;
            TimeBarI2.text = "$" + getT.ToString("n0");
        } else {
            TimeBarI.enabled = true;
            TimeBarI.text = "$" + getT.ToString("n0");
        }
        TimeBarT.text = "$" + getAll.ToString("n0");
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickClose()
    {
        if (m_IfDelay5)
            return;
        m_IfDelay5 = true;
        main.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        // Sends the full total with "false" as the second parameter and hides the panel content
        // while the delay runs.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll.ToString(), "false");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, "2", null);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		}
    }

    /// <summary>
    /// Plays "TimeBarWinEff" only if the mission pack has it and the effects setting is non-zero.
    /// </summary>
    void PlaySoundEff()
    {
        string currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, "TimeBarWinEff") != null)
        {
            if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, "TimeBarWinEff"), false);
        }
    }
}
