/*
 * Drives the login scene. On Start it records a loading-start tracking event, sends each
 * tutorial-step tracking event at most once by clearing its flag, clears notifications and starts
 * the background sound. Update maps the Escape key to closing an open alert or showing a quit
 * confirmation. The other methods switch which of the init and loading panels is visible, or open
 * the contact alert.
 */
using UnityEngine;
using System.Net.Sockets;

public class UserLoginView : ViewBase
{
    public UserInitMgr InitPanel;
    public UserLoadingMgr LoadingPanel;
    public AudioClip BGSound;
    private AudioSource m_BGSound;
    #region Const

    #endregion
    #region To Setting Method

    #endregion

    #region Internal

    #endregion

    #region Edit


    #endregion

    /// <summary>
    /// Plays only when V_Effect is nonzero. Any source still playing is stopped first, so two
    /// looping copies never overlap.
    /// </summary>
    private void PlayBGSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null && m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
            m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound, true);
        }
    }

    #region MonoBehavior

    void Start()
    {
        safeUseDB();
        m_ControlMgr.m_PhoneHelper.GetTimingTrackLoadingStart();
        m_ControlMgr.m_DBMgr.m_LvDB.V_IfFirstPayScence = true;
        // Each step flag is cleared before its event is sent, and only while V_TestInfo is "0".
        // Because the flag stays false afterwards, that event is sent once.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0"&&m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep0 == true)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep0 = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin", "TutorialStep", "Tutorial");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1 == true)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1 = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N", "TutorialStep", "Tutorial");
        }
        m_ControlMgr.m_PhoneHelper.F_GcmCleam();
        PlayBGSound();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With an alert open, Escape closes it through the event. Otherwise Escape asks to
            // quit and records the quit timing.
            if (m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
            }
            else
            {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuitConfirm, string.Empty, null);
                    m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
            }
        }

    }

    /// <summary>
    /// Hides both panels and leaves whatever login UI sits outside them visible.
    /// </summary>
    void ShowLoginPanel()
    {
        InitPanel.transform.gameObject.SetActive(false);
        LoadingPanel.transform.gameObject.SetActive(false);
    }


    /// <summary>
    /// Shows the loading panel in place of the init panel.
    /// </summary>
    void ShowGetServerInfo()
    {
        
        InitPanel.transform.gameObject.SetActive(false);
        LoadingPanel.transform.gameObject.SetActive(true);
    }

    #endregion    

    #region interface for NGUI


    #endregion
    #region Call Back


    #endregion
    #region Fun


    #endregion

    void OnClickHelp()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ContactUs, string.Empty, null);
    }
}
