using UnityEngine;

//新Respin条(ALLTopCollect@allTopCollect=="ReSpinNew"，玩法59)：显示Minor/Major/Grand和respin次数，每次respin结束后开始下一次
public class ReSpinNew_pre : ViewBase, EventHandler
{
    public UILabel MinorLab;
    public UILabel MajorLab;
    public UILabel GrandLab;
    public UILabel SpinNumLab;
    public GameObject SpinNumObj;

    /// <summary>
    /// Set once in InitScr from V_NowMission; all redraws read through it.
    /// </summary>
    MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// Shows the mission's three jackpot amounts and the respin counter, redrawing them on
    /// ReSpinNewReset, ReSpinNewBouns and slotsResultOk. A ReSpinNewReset also sends ReSpinNewBGM
    /// and then CanSpin, so the next respin starts only after the display is refreshed.
    /// </summary>
    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewReset, this);
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        ShowReSpinInfo();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ReSpinNewReset)
        {
            //respin还有次数：切换respin背景音乐，开始下一次respin
            ShowReSpinInfo();
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewBGM, null, null);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
        else if (EventId == EM_GAMEEVENT.ReSpinNewBouns || EventId == EM_GAMEEVENT.slotsResultOk)
        {
            ShowReSpinInfo();
        }
    }

    private void ShowReSpinInfo()
    {
        MinorLab.text = m_myMission.OnceMinor.ToString("n0");
        MajorLab.text = m_myMission.OnceMajor.ToString("n0");
        GrandLab.text = m_myMission.OnceGrand.ToString("n0");
        // The counter shows only while RespinSpinNumNow is positive: 2 of 5 reads "2/5", and 0
        // hides it.
        if (m_myMission.RespinSpinNumNow > 0)
        {
            SpinNumObj.SetActive(true);
            SpinNumLab.text = m_myMission.RespinSpinNumNow + "/" + m_myMission.RespinSpinNumAll;
        }
        else
        {
            SpinNumObj.SetActive(false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
