/*
 * Shows a short race-related alert that closes itself after three seconds, on Esc, or from its
 * buttons, and keeps one toggle sprite that mirrors the race setting V_IfSendMeResule. Start
 * copies that setting into the sprite's visibility and plays the effect clip when effects are on.
 * Every close path goes through OnClickClose, which writes the sprite state back to the setting,
 * stops the clip, unregisters events and reports forgo to the alert manager.
 */
using UnityEngine;

public class OnlyEndRace_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite YesSellect;
    public AudioClip SoundEff;
    private AudioSource m_EffSource;
    private bool m_IfDestory=true;
    /// <summary>
    /// Seconds left before Update closes the alert; m_IfDestory makes this countdown close it only
    /// once.
    /// </summary>
    private float m_DestoryTimeGo=3f;
    void Start()
    {
        safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff,false);
        }

        setInfo();

        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule)
        {
            YesSellect.enabled = true;
        }
        else
        {
            YesSellect.enabled = false;
        }
    }

    void Update()
    {
        if (m_IfDestory)
        {
            m_DestoryTimeGo-=Time.deltaTime;
            if (m_DestoryTimeGo<=0f)
            {
                m_IfDestory = false;
                OnClickClose();
            }
        }


    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }

    }


    void setInfo()
    {

    }
    public void F_ShowAlert(string Parameter)
    {
    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickBackGame()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        if (YesSellect.enabled)
        {
            m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule = true;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule = false;
        }

        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
    }

    void OnClickOther()
    {
        OnClickClose();
        // Runs after the alert has already reported forgo: loaded resource packs are cleared
        // first, then the scene switches to "Scence".
        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);
    }

    void OnClickSend()
    {
        // Only the sprite changes here; the setting is written when the alert closes.
        YesSellect.enabled=!YesSellect.enabled;
    }
}
