/*
 * Runs a pick-a-box mini game that ends with a multiplier. Start builds one box per ContentInfo
 * position from the RedoubleDB game data and fills the picks, reward and multiplier panels.
 * askOpenOther opens one box and locks picking; Update then waits 0.2 s, unlocks, refreshes the
 * panels and counts the pick. Once the count passes V_StopGameStepNum, Update reveals the
 * still-closed boxes, waits one more second and plays the multiplier animation. When that
 * animation finishes, the total reward is shown and miniGameEnd is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MutliMgr : ViewBase
{
		public GameObject  SelBoxPre;	
		public PicksNum_pre	PicksNumPanel;
		public GameInfo_pre	ScorePanel;
		public AddMutilNum_pre MutilNum;
		
		/// <summary>
		/// Holds one entry per created box that had a MutilBox_pre component, in creation order;
		/// askOpenOther indexes it directly.
		/// </summary>
		private List<MutilBox_pre>	m_canSelBox	= new List<MutilBox_pre>();
		
		private int m_ShowItemNum;
		
		/// <summary>
		/// Counts completed picks; with V_StopGameStepNum 3, the fourth pick brings it to 4 and
		/// starts the ending.
		/// </summary>
		private int	m_OpenTime;
		private bool		m_isCanEndGame;
		private bool		m_isCanSelOther	= true;
		private bool		m_isShowMulti	= false;
		
		private	RedoubleDB.SelectLimtMiniGame	m_GameInfo;
		
		private float	m_waitCount;
		private float	m_waitMax = 0.2f;
		
		/// <summary>
		/// A separate timer for the one-second pause between revealing the remaining boxes and the
		/// multiplier animation.
		/// </summary>
		private float m_MutilCount;
		private float m_MutilMax = 1.0f;

		void Start ()
		{
				safeUseDB();
				m_GameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos;
				// Without game data no boxes are built, but the panels are still filled.
				if (m_GameInfo != null)
				{
						m_ShowItemNum = m_GameInfo.ContentInfo.Count;
						GetCanShowBox();
				}
				ShowGameInfo();
		}
		
		void Update ()
		{
				if (m_isCanSelOther == false)
				{
						m_waitCount += Time.deltaTime;
						if (m_waitCount >= m_waitMax)
						{
								m_waitCount			= 0.0f;
								m_isCanSelOther	= true;
								ShowGameInfo();
								m_OpenTime ++;
								if (m_OpenTime > m_ControlMgr.m_DBMgr.m_RedoubleDB.V_StopGameStepNum)
								{
										m_isCanEndGame	= true;
								}
						}
				}
				if (m_isCanEndGame == true)
				{
						// m_waitCount was zeroed on the unlocking frame, so the reveal comes about
						// 0.2 s after the last pick.
						m_waitCount += Time.deltaTime;
						if (m_waitCount >= m_waitMax)
						{
								m_isCanEndGame = false;
								OpenAllCloseBox();
								m_isShowMulti = true;
						}
				}
				if (m_isShowMulti == true)
				{
						m_MutilCount += Time.deltaTime;
						if (m_MutilCount >= m_MutilMax)
						{
								m_isShowMulti = false;
								PlayAddMutilAnim();
						}
				}
		}
		
		void OpenAllCloseBox()
		{
				for (int i=0; i<m_canSelBox.Count; i++)
				{
						if (m_canSelBox[i].V_IsOpen == false)
						{
								m_canSelBox[i].F_GameEnd();
								m_OpenTime ++;
						}
				}
		}
		
		void GetCanShowBox()
		{
				for (int i = 0 ; i < m_ShowItemNum ; i ++)
				{
						CreateBox(i);
				}
		}

		string GetRandomCover(int i)
		{
				return m_GameInfo.CovertImgList[i];
		}
		
	
		private void CreateBox(int index)
		{
				Vector2 localPos = m_GameInfo.ContentInfo[index];
				GameObject go = GameObject.Instantiate(SelBoxPre) as GameObject;
				go.name = "selBox_" + index;
				
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(localPos.x, localPos.y, -1 * index);
				go.transform.localScale	= new Vector3(1, 1, 1);
				
				MutilBox_pre selBox = go.GetComponent<MutilBox_pre>();
				if (selBox != null)
				{
						selBox.F_InitSelBox( GetRandomCover(index),
											 m_GameInfo.ContentScore,
											 m_GameInfo.ContentMulti,
											 m_GameInfo.ContentPicks,
											 m_GameInfo.CovertImgSize.x,
											 m_GameInfo.CovertImgSize.y,
											 index
											);
						m_canSelBox.Add(selBox);
				}
				else
				{
						Debug.LogError("创建小游戏可点击btn时无法找到指定脚本！");
				}
		}

		private void askOpenOther(int Index)
		{
				if ((!m_isCanEndGame) && (m_isCanSelOther))
				{
						m_isCanSelOther = false;
						m_canSelBox[Index].F_OpenItem();
				}
		}
		
		void ShowGameInfo()
		{
				PicksNumPanel.F_ShowLastPickNum				(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_LeftPicks);
				ScorePanel.F_ChangeToValue					(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_SelectReward);
				MutilNum.F_ChangeToValue					(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_LeftMutil);
		}
		
		void PlayAddMutilAnim()
		{
				MutilNum.F_EndGameStartAddMutil				(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.scor , MutilAnimPlayEnd);
		}
		
		/// <summary>
		/// Callback from MutilNum when the multiplier animation ends; RedoubleView handles the
		/// event and shows the end window after its own delay.
		/// </summary>
		void MutilAnimPlayEnd(string xml)
		{
				ScorePanel.F_ChangeToValue					(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameEnd,	null,		null);
		}
		
}
