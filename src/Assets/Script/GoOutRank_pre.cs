/*
 * Shows the player's race rank and that rank's reward, expanded from a K or M suffix into a full
 * number. Leave also sends an existing RaceingPanel home. Every exit path returns forgo to the
 * alert manager.
 */
using UnityEngine;

public class GoOutRank_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel rankNum;
    public UILabel winNum;

    private string winReward;
    private string KorW;


    void Start()
    {
        rankNum.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank;
        // Rank is used as a 1-based index into the full rank list. The reward's last character is
        // a unit suffix and the rest is the number, so "1.5K" gives "1.5" and "K".
        KorW = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Substring(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Length - 1, 1);
        winReward = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Remove(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Length - 1, 1);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // Example: 1.5 * 1000 shows as "1,500". Any suffix other than K or M leaves winNum
        // untouched.
        if (KorW == "K")
        {
            winNum.text = (double.Parse(winReward) * 1000).ToString("n0");
        }
        if (KorW == "M")
        {
            winNum.text = (double.Parse(winReward) * 1000000).ToString("n0");
        }
    }


    /// <summary>
    /// Sends the race panel home when it is present, then closes like the other exits.
    /// </summary>
    private void OnClickLeave()
    {
        if (GameObject.Find("RaceingPanel"))
        {
            GameObject.Find("RaceingPanel").GetComponent<RaceingPanel_pre>().OnClickBackHome2();
        }
        OnClickClose();
    }

    private void OnClickPlay()
    {
        OnClickClose();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }

    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    public void F_ShowAlert( string Parameter )
    {
        
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    
}
