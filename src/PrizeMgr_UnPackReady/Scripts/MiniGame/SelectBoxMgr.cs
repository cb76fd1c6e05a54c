/*
 * Runs a pick-a-box mini game with score and fail counts. Start builds one box per ContentInfo
 * position, and askOpenOther opens one box and locks picking. Update unlocks after 0.2 s,
 * refreshes the error and score panels and counts the pick. When the count passes
 * V_StopGameStepNum, Update waits another 0.2 s and sends miniGameEnd once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectBoxMgr : ViewBase
{
		public GameObject  SelBoxPre;
		
		public GameErr_pre	ErrPanel;
		public GameInfo_pre ScorePanel;
		
		private List<SelectBox_pre>	m_canSelBox	= new List<SelectBox_pre>();
		
		private int m_ShowItemNum;
		
		private int	m_OpenTime;
		private bool		m_isCanEndGame;
		private bool		m_isCanSelOther	= true;
		
		private	RedoubleDB.SelectLimtMiniGame	m_GameInfo;
		
		private float	m_waitCount;
		private float	m_waitMax = 0.2f;
		void Start ()
		{
				safeUseDB();
				
				m_GameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos;
				if (m_GameInfo != null)
				{
						m_ShowItemNum = m_GameInfo.ContentInfo.Count;
						GetCanShowBox();
				}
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
								
								ErrPanel.F_checkDateChange();
								ScorePanel.F_changeValue();
								
								m_OpenTime ++;
								if (m_OpenTime > m_ControlMgr.m_DBMgr.m_RedoubleDB.V_StopGameStepNum)
								{
										m_isCanEndGame	= true;
								}
						}
				}
				if (m_isCanEndGame == true)
				{
						m_waitCount += Time.deltaTime;
						if (m_waitCount >= m_waitMax)
						{
								// Clearing the flag makes the end event fire only once.
								m_isCanEndGame = false;
								m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameEnd,	null,		null);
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
				// Returns the cover at the given index; no random choice is made.
				return m_GameInfo.CovertImgList[i];
		}
		
		
		private void CreateBox(int index)
		{
				Vector2 localPos = m_GameInfo.ContentInfo[index];
				GameObject go = GameObject.Instantiate(SelBoxPre) as GameObject;
				go.name = "selBox_" + index;
				
				go.transform.parent = transform;
				// Each box gets its own depth, so box 3 sits at z -3; the cover comes from
				// CovertImgList at the same index, so that list must be at least as long as
				// ContentInfo.
				go.transform.localPosition = new Vector3(localPos.x, localPos.y, -1 * index);
				go.transform.localScale	= new Vector3(1, 1, 1);
				
				SelectBox_pre selBox = go.GetComponent<SelectBox_pre>();
				if (selBox != null)
				{
						selBox.F_InitSelBox( GetRandomCover(index),
											 m_GameInfo.ContentScore,
											 m_GameInfo.ContentFails,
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
				// Ignored while a pick is settling or the game is ending.
				if ((!m_isCanEndGame) && (m_isCanSelOther))
				{
						m_isCanSelOther = false;
						m_canSelBox[Index].F_OpenItem();
				}
		}
}
