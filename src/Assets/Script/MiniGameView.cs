/*
 * Coordinates a mini-game scene through two events. miniGameOk hides the start panel, then either
 * raises an error alert or starts play. miniGameEnd starts a three-second delay counted in Update,
 * after which the end manager shows its result window. Leaving goes through ResultInfoEnd, which
 * is reached from the end manager's message or from the alert's OnClickEnd callback, and changes
 * to the Game scene. Background music plays at Start only when the effect setting is nonzero.
 */
using UnityEngine;
/// <summary>
/// 小游戏主管器，负责协调启动，开奖，结束的流程。
/// </summary>
public class MiniGameView : ViewBase,EventHandler {
   
    public MiniStartMgr StartObj;
    public MiniEndMgr EndObj;
    public MiniPlayMgr PlayObj;

    private bool m_canShowEndWindow = false;

    private bool m_IfEndWait = false;

    /// <summary>
    /// Seconds between the miniGameEnd event and the result window; the timer must exceed this
    /// value, since the check is a strict greater-than.
    /// </summary>
    private float m_IfEndWaitTime = 3F;

    private float m_IfEndWaitGo = 0;

    private AudioClip m_MiniGameBGAudio = null;

	// Use this for initialization
	void Start () {
        //添加事件监听

        RegisterEventHandle(EM_GAMEEVENT.miniGameOk, this);
        RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);
        //初始化
        safeUseDB();
        initScence();
}


	// Update is called once per frame
	void Update () {
        if (m_IfEndWait) {
			m_IfEndWaitGo += Time.deltaTime;
			if(m_IfEndWaitGo > m_IfEndWaitTime){
				// The elapsed time is reset, so a later GameEnd call waits the full delay again.
				m_IfEndWaitGo = 0;
				m_IfEndWait = false;
				m_canShowEndWindow = true;
			}
		}

        if (m_canShowEndWindow) { 
            m_canShowEndWindow =false;
            PlayEnd();
        }


	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameOk)
        {
            // Parameter1 must parse as an integer; -1 means the start failed, and any other value
            // goes on to play.
            int iStatus = int.Parse(Parameter1);
            if (iStatus == -1)
            {   //开启失败
                StartObj.gameObject.SetActive(false);
                // The alert calls back OnClickEnd on this object, which leaves to the Game scene.
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,99999.ToString(), gameObject, "OnClickEnd", true);
            }
            else
            {//开启成功
                StartObj.gameObject.SetActive(false);
                PlayObj.F_StartPlayMiniGame();
            }
        }
        else if (EventId == EM_GAMEEVENT.miniGameEnd)
        {   //小游戏结束
            GameEnd();
        }

    }

    void PlayEnd()
    {
        EndObj.F_ShowResultWin();

    }

    void ResultInfoEnd() {

        m_ControlMgr.m_DBMgr.F_ChangeScence("Game",false,false, true);

    }

    void OnClickEnd() {
        ResultInfoEnd();
    }

    void GameEnd() {
        m_IfEndWait = true;
    }

    void initScence()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            string slotName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            
            m_MiniGameBGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotName, "MiniGameBGSound");
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGAudio, true);
        }
    }
}
