/*
 * Shows a version update prompt in one of two layouts and reports back when the user declines.
 * F_ShowAlert parses its parameter, and 1 selects the "current mode needs an update" text. Any
 * other number selects the version change text. Start reads that flag to pick the layout. Yes
 * opens an update target without closing, while No or F_ClosedAlert sends CheckVerOk and releases
 * the alert.
 */
using UnityEngine;

public class NeedUpdateVer_pre : ViewBase,AlertHandler,EventHandler
{
    public GameObject First;
    public GameObject Second;
    public UILabel InfoLab;
    public UILabel YesBtnLab;
    public UILabel NoBtnLab;

    /// <summary>
    /// Set by F_ShowAlert and read in Start, so F_ShowAlert must run first for the
    /// update-for-this-mode layout to appear.
    /// </summary>
    bool m_IsPlayNewMission = false;
    /// <summary>
    /// Opens the update URL path when one is set, otherwise the store purchase path; the prompt
    /// stays open afterward.
    /// </summary>
    void OnClickYes()
    {
        if (m_ControlMgr.m_PhoneHelper.m_UpdateUrl != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_GotoNewPlayLike();
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
        }
    }

    /// <summary>
    /// Unregisters first, then tells listeners the version check is done and releases the alert
    /// with forgo.
    /// </summary>
    void OnClickClose()
    {


        UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk, null, null);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    void OnClickNo()
    {
        OnClickClose();
    }
    public void F_ShowAlert(string Parameter)
    {
        // Parameter must be an integer string; int.Parse throws on anything else, including empty.
        m_IsPlayNewMission = int.Parse(Parameter) == 1;
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        if (m_IsPlayNewMission)
            ShowWantPlayNeedUpdate();
        else
            ShowVerChange();

    }
    /// <summary>
    /// Escape is registered in Start but handled with no action here, so only the buttons close
    /// this prompt.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    /// <summary>
    /// 版本变化提示
    /// </summary>
    void ShowVerChange()
    {
        // Text with an underscore shows only its second piece in the Second layout, e.g. "2_New
        // levels" shows "New levels" and "a_b_c" shows "b". Text without one fills the First
        // layout whole, and empty text falls back to the string table.
        if (m_ControlMgr.m_PhoneHelper.m_UpdateMsg != string.Empty)
        {
            string[] temp = m_ControlMgr.m_PhoneHelper.m_UpdateMsg.Split('_');
            if (temp.Length > 1)
            {
                Second.SetActive(true);
                InfoLab.text = temp[1];
            }
            else
            {
                First.SetActive(true);
                InfoLab.text = m_ControlMgr.m_PhoneHelper.m_UpdateMsg;
            }
        }
        else
        {
            First.SetActive(true);
            InfoLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10011);
        }
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30018);
    }
    /// <summary>
    /// 当前玩法版本需要更新
    /// </summary>
    void ShowWantPlayNeedUpdate()
    {
        // This layout always uses the First panel and its own No-button text.
        First.SetActive(true);
        InfoLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10058);
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10059);
    }

}
