/*
 * Asks the player to confirm a download: F_ShowAlert stores the text, Start fills the labels with
 * it, and Yes returns OK while No, Esc or close return forgo.
 */
using UnityEngine;

public class ConfireDownLoad_pre : ViewBase, AlertHandler, EventHandler
{
    private enum DownLoadInfo
    {
        WantDownLoad=1,
        DownLoadResOnlyOneByOne=2,
        DownLoadResSpaceNotEnough=3,
        DownLoadHowMuch
    }

    public UILabel TitleLab;
    public UILabel InfoLab;
    public UILabel YesBtnLab;
    public UILabel NoBtnLab;

    private string m_Info = string.Empty;

    void Start()
    {
        safeUseDB();
        ShowDownLoadConfirm();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    void Update()
    {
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
        m_Info = Parameter;
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// Unregisters before returning OK so Esc no longer reaches this popup.
    /// </summary>
    void OnClickYes()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
    }

    void OnClickNo()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    private void ShowDownLoadConfirm()
    {
        TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60026);
        // m_Info is set by F_ShowAlert, so it appears only if that call ran before Start.
        InfoLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10062), m_Info);
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30021);
    }
}
