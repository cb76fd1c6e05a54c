/*
 * Settings popup that shows and toggles sound, notifications, touch spin and the Facebook account
 * link. Start reads the current state into three flags with CheckSet and renders them with
 * ShowSetInfo. Each toggle flips its flag, writes the new state to its backing store and redraws
 * through ShowSetInfo. Closing unregisters the Esc handler, returns forgo and sends a tracking
 * event.
 */
using UnityEngine;

public class SettingGame_pre : ViewBase, AlertHandler, EventHandler 
{

    public UISprite FBAccountBG;
    public UISprite SoundBG;
    public UILabel SoundStr;
    public UISprite NotifBG;
    public UILabel NotifStr;
    public UISprite TouchSpinBG;
    public UILabel TouchSpinStr;

    public UILabel AccountStr;
    public UILabel MIDStr;
    public UILabel VersionStr;

    private bool m_IsNotifOpen;//是否开启通知
    private bool m_IsSoundOpen;//是否开启声音

    private bool m_IfTouchSpin;//是否开启触屏spin

    /// <summary>
    /// Sprite names: m_ConFB and m_SwitchFB for the account button, m_OnSet and m_OffSet for each
    /// toggle row.
    /// </summary>
    private string m_ConFB = "SetFb";
    private string m_SwitchFB = "SetSwitch";
    private string m_OnSet = "SetNo";
    private string m_OffSet = "SetOf";


    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        
        CheckSet();
        ShowSetInfo();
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

    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    //检查各种设置
    private void CheckSet()
    {
        if (m_ControlMgr.m_SoundMgr.V_BGSoundVolume > 0)
        {
            m_IsSoundOpen = true;
        }

        if (m_ControlMgr.m_PhoneHelper.F_GetGcmState())
        {
            m_IsNotifOpen = true;
        }

        if (m_ControlMgr.m_PhoneHelper.IfTouchSpin)
        {
            m_IfTouchSpin = true;
        }
    }
    
    //显示设置
    private void ShowSetInfo()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            FBAccountBG.spriteName = m_SwitchFB;
            AccountStr.text = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
        }
        else
        {
            FBAccountBG.spriteName = m_ConFB;
            // A stored nickname of "0" means none, so the label falls back to string 10195
            // followed by the user id.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName != "0")
            {
                AccountStr.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
            }
            else
            {
                AccountStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10195)) + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
            }
        }

        MIDStr.text = m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;

        if (m_IsNotifOpen)
        {
            NotifBG.spriteName = m_OnSet;
            NotifStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
        }
        else
        {
            NotifBG.spriteName = m_OffSet;
            NotifStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
        }

        if (m_IfTouchSpin)
        {
            TouchSpinBG.spriteName = m_OnSet;
            TouchSpinStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
        }
        else
        {
            TouchSpinBG.spriteName = m_OffSet;
            TouchSpinStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
        }

        if (m_IsSoundOpen)
        {
            SoundBG.spriteName = m_OnSet;
            SoundStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
        }
        else
        {
            SoundBG.spriteName = m_OffSet;
            SoundStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
        }
    }

    private void OnClickFB()
    {
		// When already logged in, the stored user id, nickname and Facebook id are reset to "0",
		// the account becomes Guest, saved bet info is cleared and the SDK logs out before a fresh
		// login starts. When not logged in, it only starts the login.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{

            m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId = "0";
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName = "0";
            m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId = "0";
            m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
            m_ControlMgr.m_DBMgr.m_SettingDB.F_CleanUseBetInfo();
            FB.Logout();
            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
		}
        else
        {

            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }

        
    }

    private void OnClickNotif()
    {
        // The flag is flipped and the row redrawn before F_SetGcmState applies the new state.
        m_IsNotifOpen = !m_IsNotifOpen;
        ShowSetInfo();
        m_ControlMgr.m_PhoneHelper.F_SetGcmState(m_IsNotifOpen);
    }

    private void OnClickSound()
    {
        m_IsSoundOpen = !m_IsSoundOpen;
        // The sound and effect settings and both SoundMgr volumes move together to 1 or 0; there
        // is no separate effects toggle here.
        if (m_IsSoundOpen)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 1;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 1;
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 0;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 0;
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }
        ShowSetInfo();
    }

    private void OnClickTouchSpin()
    {
        m_IfTouchSpin = !m_IfTouchSpin;
        if (m_IfTouchSpin)
        {
            // The state is stored in PlayerPrefs under "TouchSpin" as "open" or "close" and saved
            // at once, then pushed to PhoneHelper.IfTouchSpin for the running session.
            PlayerPrefs.SetString("TouchSpin", "open");
        }
        else
        {
            PlayerPrefs.SetString("TouchSpin", "close");
        }

        PlayerPrefs.Save();

        ShowSetInfo();
        m_ControlMgr.m_PhoneHelper.IfTouchSpin = m_IfTouchSpin;
    }
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("back_settings", "QUIT", "QUIT", 1);
    }
}
