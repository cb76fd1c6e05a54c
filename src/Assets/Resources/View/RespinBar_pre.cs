/*
 * Fills the respin counter labels, showing the remaining and total respins from either the mission
 * data or the current game data.
 */
using UnityEngine;

public class RespinBar_pre : ViewBase {
    public UILabel RespinNum;
    public UILabel RespinAll;
    public UILabel RespinLab;
    
    public void InitRespinBarFromScence() {
        safeUseDB();

        RespinNum.enabled = true;
        RespinAll.enabled = true;
        RespinLab.enabled = true;
        //用then,此时还未进入,所以有1差异

        RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinNum).ToString();
        // Example: RespinAll 4 and RespinNum 1 give "3" remaining and "3" total.
        RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll - 1).ToString();
    }
    //来自game，在game内开启与关闭
    public void InitReSpinBarFromGame() {
        safeUseDB();

        RespinNum.enabled = true;
        RespinAll.enabled = true;
        RespinLab.enabled = true;
        //起到通知出来,所以没有差异

        RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum).ToString();
        RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
    }
    /// <summary>
    /// It does not call safeUseDB itself. It subtracts one more than InitReSpinBarFromGame, so
    /// RespinAll 4 and RespinNum 1 show "2" remaining.
    /// </summary>
    public void ChangeReSpinBarFromGame() {
        RespinNum.enabled = true;
        RespinAll.enabled = true;
        RespinLab.enabled = true;
        //起到通知出来,所以没有差异

        RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum - 1).ToString();
        RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
    }

    // Use this for initialization
    void Start () {
    }
    void Update () {
    }
}
