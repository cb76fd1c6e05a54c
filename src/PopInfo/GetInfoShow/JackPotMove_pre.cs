/*
 * Runs a timed notice that slides a jackpot or tournament announcement onto the screen. Start and
 * the JackPotMissonOk event arm a timer when the mission data has a jackpot or tournament entry.
 * Update picks one entry every 10 seconds, fills the matching label pair and plays its tween
 * forward. The two end handlers play the tween back and then free the notice, so only one notice
 * is shown at a time.
 */
using UnityEngine;

public class JackPotMove_pre : ViewBase, EventHandler
{
	// //进入场景
	public bool IfScence = false;
	public UILabel JackPotStr;
	public UILabel JackPotBonus;
	public TweenPosition JackPotTween;

	public UILabel JackPotStr2;
	public UILabel JackPotBonus2;
	public TweenPosition JackPotTween2;

	/// <summary>
	/// Holds the last record fetched, whether it came from the jackpot or the tournament lookup;
	/// both lookups return this same type.
	/// </summary>
	private MissionDB.ScenceJackPotInfo m_JackPotNoticeInfo;

	/// <summary>
	/// Enables the timer in Update. It is cleared when there is nothing to show or the game state
	/// blocks a notice, and is set again only in Start or by the JackPotMissonOk event.
	/// </summary>
	private bool m_StartMove = false;
	/// <summary>
	/// True while a notice is sliding forward; the end handlers use it to tell the forward finish
	/// from the return finish.
	/// </summary>
	private bool m_StartMoving = false;
	/// <summary>
	/// True from the start of a notice until its return slide ends, and blocks any new notice in
	/// that time.
	/// </summary>
	private bool m_startMove = false;

	/// <summary>
	/// Starting at the interval value makes the first check pass on the first Update frame, so the
	/// first notice shows at once and later ones 10 seconds apart.
	/// </summary>
	private float m_StartMoveGo = 10;
	private float m_StartMoveTime = 10;

	void Start()
	{
		safeUseDB();

		RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);

		if(m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex() || m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex()){
			m_StartMove = true;
		}
	}

	void Update()
	{
		if(m_StartMove){
			m_StartMoveGo += UnityEngine.Time.deltaTime;
			if(m_StartMoveGo > m_StartMoveTime)
			{
				// Outside the scene, a notice is shown only when no free spins are left and no
				// respin is running.
				if(IfScence || !IfScence && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime <= 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin){
					if(m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex() && m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex()){
						// The integer overload excludes the upper bound, so this gives 0 or 1 with
						// equal chance.
						int ranNum = Random.Range(0, 2);

						if(ranNum < 1){
							// The timer restarts even if the notice below is skipped because one
							// is still showing, so the next try comes 10 seconds later.
							m_StartMoveGo = 0;
							m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPot(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPotIndex());
							if(m_JackPotNoticeInfo != null && !m_startMove && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)								
							{
								string str = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
								// Drops one trailing digit from the chapter name, so "Reef2"
								// becomes "Reef" but "Reef12" becomes "Reef1".
								if(str[str.Length - 1] >= '0' && str[str.Length - 1] <= '9'){
									str = str.Substring(0, str.Length-1);
								}
								JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10272), m_JackPotNoticeInfo.name, str);
								// The bonus arrives as a string. It is parsed to a float, and "n0"
								// rounds it with group separators in the current culture, so
								// "1234567.6" becomes "1,234,568".
								JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
								m_startMove = true;
								m_StartMoving = true;
								JackPotTween.Play(true);
							}							
						}else{
							m_StartMoveGo = 0;
							m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());
							if(m_JackPotNoticeInfo != null && !m_startMove && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)								
							{							
								string strName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
								if(strName[strName.Length - 1] >= '0' && strName[strName.Length - 1] <= '9'){
									strName = strName.Substring(0, strName.Length-1);
								}								
								JackPotStr2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), m_JackPotNoticeInfo.name, strName);
								JackPotBonus2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
								m_startMove = true;
								m_StartMoving = true;
								JackPotTween2.Play(true);
							}
						}

					}else if(m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex()){
						m_StartMoveGo = 0;
						m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPot(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPotIndex());
						if(m_JackPotNoticeInfo != null && !m_startMove && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)								
						{
							string str = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
							if(str[str.Length - 1] >= '0' && str[str.Length - 1] <= '9'){
								str = str.Substring(0, str.Length-1);
							}							
							JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10272), m_JackPotNoticeInfo.name, str);
							JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
							m_startMove = true;
							m_StartMoving = true;
							JackPotTween.Play(true);
						}
					}else if(m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex()){
						m_StartMoveGo = 0;
						m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());
						if(m_JackPotNoticeInfo != null && !m_startMove && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
						{
							string strName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
							if(strName[strName.Length - 1] >= '0' && strName[strName.Length - 1] <= '9'){
								strName = strName.Substring(0, strName.Length-1);
							}							
							JackPotStr2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), m_JackPotNoticeInfo.name, strName);
							JackPotBonus2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
							m_startMove = true;
							m_StartMoving = true;
							JackPotTween2.Play(true);
						}

					}else{
						// Neither entry exists, so the timer stops until the event arms it again.
						m_StartMoveGo = 0;
						m_StartMove = false;
					}

				}else{
					// Free spins or a respin block the notice, so the timer stops and restarts
					// only through the event handler.
					m_StartMoveGo = 0;
					m_StartMove = false;
				}
			}

		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.JackPotMissonOk){
			// Only the parameters "1" and "2" restart the timer, and only while it is stopped and
			// an entry exists.
			if(Parameter1 == "1" || Parameter1 == "2"){
				if(!m_StartMove){
					if(m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex() || m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex()){
						m_StartMove = true;
					}
				}
			}
		}
	}

	//奖池滚动结束
	private void JackPotMoveEnd()
	{
		// This runs twice per notice: after the forward slide it plays the tween back, and after
		// the return it clears m_startMove so Update may start the next notice.
		if(m_StartMoving){
			JackPotTween.Play(false);
			m_StartMoving = false;
		}else{
			m_startMove = false;
		}
	}

	//比赛滚动结束
	private void RaceMoveEnd()
	{
		// Works the same way as JackPotMoveEnd, but for the tournament tween.
		if(m_StartMoving){
			JackPotTween2.Play(false);
			m_StartMoving = false;
		}else{
			m_startMove = false;
		}
	}
}
