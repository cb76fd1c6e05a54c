/*
 * Popup that shows a coin gift read from V_SendCoinStr and lets the player collect it through
 * LvDB.F_SendCoin before closing with Cancel.
 */
using UnityEngine;

public class SendCoins_pre : ViewBase, AlertHandler,EventHandler 
{

    public UILabel InfoLab1;
    public UILabel InfoLab2;
    public UILabel InfoLab3;

    private string m_SendCoinsValue = string.Empty;
    private string m_SendCoinsValueNow = string.Empty;
    private string m_SendCoinsValueAll = string.Empty;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // V_SendCoinStr must hold at least three comma-separated parts: the value, then the Now
        // and All values for string 10213. "500,2,5" puts 500 in the second line and 2 and 5 in
        // the third. Fewer parts throw.
        string[] temp = m_ControlMgr.m_WebHelper.V_SendCoinStr.Split(',');
        m_SendCoinsValue = temp[0];
        m_SendCoinsValueNow = temp[1];
        m_SendCoinsValueAll = temp[2];
        InfoLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10211));
        InfoLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10212), m_SendCoinsValue);
        InfoLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10213), m_SendCoinsValueNow, m_SendCoinsValueAll);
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

    }

    public void F_ClosedAlert()
    {

    }

    /// <summary>
    /// F_SendCoin runs before closing, so collecting and Esc both end with Cancel.
    /// </summary>
    private void OnClickCollect()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_SendCoin();
        OnClickClose();
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
