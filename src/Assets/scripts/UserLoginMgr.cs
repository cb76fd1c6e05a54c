/*
 * Handles the login screen's two buttons. Facebook login reuses an active session and otherwise
 * starts the SDK login flow, while guest login resets the account to a guest with id "0". The
 * successful paths send ShowGetServerInfo to ViewObj.
 */
using UnityEngine;

public class UserLoginMgr : ViewBase {

    public GameObject ViewObj;

    /** 点击fb登陆 **/
    void OnClickFBLogin()
    {
        if (FB.IsLoggedIn && FB.UserId != string.Empty)
        {
            IfIsLoginSucce(string.Empty);
        }
        else
        {
            CallFBLogin();
        }

    }

    /** 点击游客登陆 **/
    void OnClickGuestLogin()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
        m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
        m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
        ViewObj.SendMessage("ShowGetServerInfo");
    }

    #region 自己改的

    void CallFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    //fb登陆成功
    void IfIsLoginSucce(string xml)
    {
        // V_UserId is reset to "0" even for Facebook login; the Facebook id goes into
        // F_FBUserLogin and V_FBAccount instead.
        m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
        m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
        m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
        ViewObj.SendMessage("ShowGetServerInfo");
    }
    #endregion
}
