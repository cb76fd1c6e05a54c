/*
 * Slides in a jackpot notice for the current scene tournament. While m_StartMove is set, Update
 * checks every 10 seconds whether a tournament index still exists. If it does and no notice is in
 * progress, it fills both labels from the tournament and its chapter and plays the tween forward.
 * If it does not, checking stops. A JackPotMissonOk event with Parameter1 "2" restarts checking if
 * a tournament exists.
 */
using UnityEngine;

public class RaceMove_pre : ViewBase , EventHandler
{

    public UILabel JackPotStr;
    public UILabel JackPotBonus;
    public TweenPosition JackPotTween;
    private MissionDB.ScenceJackPotInfo m_JackPotNoticeInfo;
    private bool m_StartMove = false;
    private float m_StartMoveTime = 10f;
    /// <summary>
    /// Starting at the interval makes the first check run on the first frame.
    /// </summary>
    private float m_StartMoveGo = 10f;
    private bool m_StartMoving = false;
    /// <summary>
    /// Stays set from the start of a notice until the end of its return run, blocking a new notice.
    /// m_StartMoving marks only the forward run.
    /// </summary>
    private bool m_startMove = false;
    // Use this for initialization
	void Start () 
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk,this);
        if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
        {
            m_StartMove = true;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_StartMove)
        {
            m_StartMoveGo += Time.deltaTime;
            if (m_StartMoveGo > m_StartMoveTime)
            {
                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                {
                    m_StartMoveGo = 0f;
                    m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());
                    if ((m_JackPotNoticeInfo != null) && (!m_startMove))
                    {
                        if (null != m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid))
                        {
                            JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), m_JackPotNoticeInfo.name, m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name);
                            // The bonus is parsed as a float and formatted with "n0", giving group
                            // separators and no decimals; e.g. "1234567" shows as 1,234,567 under
                            // a comma-grouping culture.
                            JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), (float.Parse(m_JackPotNoticeInfo.bonus)).ToString("n0"));
                            m_startMove = true;
                            m_StartMoving = true;
                            JackPotTween.Play(true);
                        }
                    }
                }
                else
                {
                    m_StartMove = false;
                }
            }
        }
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) 
    {
        if (EventId == EM_GAMEEVENT.JackPotMissonOk)
        {
            if (Parameter1 == "2"){
                if (!m_StartMove) {
	                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
	                {
	                    m_StartMove = true;
	                }
                }
            }
        }
    }

    private void JackPotMoveEnd()
    {
        // The first call after a forward run plays the tween back; the call after that return run
        // clears m_startMove so the next check may show a new notice.
        if (m_StartMoving)
        {
            JackPotTween.Play(false);
            m_StartMoving = false;
        }
        else
        {
            m_startMove = false;
        }
    }
}
