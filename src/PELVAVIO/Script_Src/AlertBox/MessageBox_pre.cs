/*
 * Generic message alert. F_ShowAlert splits its parameter on '^' into a title and a body, and
 * Start copies them to the labels. Esc, the close button or F_ClosedAlert unregisters events and
 * reports Cancel.
 */
using UnityEngine;

//消息指示界面
public class MessageBox_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel TitleLab;
    public UILabel InfoLab;

    private string m_titleStr = string.Empty;
    private string m_InfoStr = string.Empty;


    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // The labels show empty strings unless F_ShowAlert has run before Start.
        TitleLab.text = m_titleStr;
        InfoLab.text = m_InfoStr;

    }

    private void Update()
    {

    }

    //拆分参数
    public void F_ShowAlert(string Parameter)
    {
        // "Notice^Saved" gives title Notice and body Saved. Without a '^', _text[1] throws
        // IndexOutOfRangeException, and any pieces after the second are ignored.
        string[] _text = Parameter.Split(new char[] { '^' });
        m_titleStr = _text[0];
        m_InfoStr = _text[1];
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    private void SplitPar(string title, string info)
    {

    }


    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
    }
}
