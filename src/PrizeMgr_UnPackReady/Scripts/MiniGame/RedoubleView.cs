/*
 * Hosts the mini game scene. Awake swaps in the background and particle textures from the current
 * mission's resource pack. Start registers for the miniGameOk and miniGameEnd events, starts the
 * background audio and shows the start box. Clicking start requests game data; a miniGameOk reply
 * either opens the game box or shows an error alert that leads back to the Game scene. A
 * miniGameEnd event starts a three-second wait in Update, after which the end box appears.
 */
using UnityEngine;

public class RedoubleView : ViewBase ,EventHandler
{
		public GameObject		startBox;
		public GameObject		endBox;
		public GameObject		GameBox;
		
		public UISprite			BackGroundImg;
		
		public Material			AddPicks;
		public Material			AddMutil;
		
		private bool			m_IfEndWait;
		private float			m_IfEndWaitGo;
		private float			m_IfEndWaitTime	= 3.0f;
		private bool			m_canShowEndWindow	= false;
		
		private AudioClip		m_MiniGameBGAudio;

		private Texture2D		m_Change;
		
		/// <summary>
		/// Blocks repeated start requests until a successful miniGameOk reply sets it back to true.
		/// </summary>
		private bool			m_canClickStart	= true;
		
		private string 			packName		= string.Empty;

		private void Awake()
		{
				safeUseDB();
				packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				
				m_Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "MiniGame");
				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, m_Change);
				
				// Must run after packName is set above, since it loads its textures from that
				// pack.
				ChangeParSysRes();
		}


		void Start ()
		{
				RegisterEventHandle(EM_GAMEEVENT.miniGameOk,	this);
				RegisterEventHandle(EM_GAMEEVENT.miniGameEnd,	this);

				initScence();
				ShowStartBox();
		}
		
		void Update()
		{
				if (m_IfEndWait == true)
				{
						m_IfEndWaitGo	+= Time.deltaTime;

						if (m_IfEndWaitGo > m_IfEndWaitTime)
						{
								m_IfEndWaitGo	= 0;
								m_IfEndWait		= false;
								m_canShowEndWindow = true;
						}
				}
				if (m_canShowEndWindow == true)
				{
						m_canShowEndWindow	= false;
						ShowEndBox();
				}
		}

		public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
		{
				if (EventId == EM_GAMEEVENT.miniGameOk)
				{
						// Parameter1 carries a result code; int.Parse throws if it is not an
						// integer.
						int code = int.Parse(Parameter1);
						if (code == -1)
						{
								startBox.SetActive(false);
								// The alert gets this object and the method name OnClickEnd as its
								// handler, so closing it changes to the Game scene;
								// m_canClickStart stays false on this path.
								m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 99999.ToString(), gameObject, "OnClickEnd", true);
						}
						else
						{
								CloseStartBox();
								m_canClickStart = true;
						}
				}
				else if (EventId == EM_GAMEEVENT.miniGameEnd)
				{
						GameEnd();
				}
		}

		private	void 	initScence()
		{
				// Background audio plays only when the effect setting is non-zero.
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
						string gameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
						m_MiniGameBGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "MiniGameBGSound");
						m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGAudio, true);
				}
		}
		private void OnClickStart()
		{
				if (m_canClickStart == true)
				{
						m_canClickStart = false;
						m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetMiniGameInfo();
				}
		}
		
		private void OnClickEnd()
		{
				m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, true, false);
		}
		
		private void ShowStartBox()
		{
				startBox.SetActive(true);
		}
		
		private void CloseStartBox()
		{
				startBox.SetActive(false);
				GameBox.SetActive(true);
		}
		
		private	void ShowEndBox()
		{
				endBox.SetActive(true);
		}
		
		private	void GameEnd()
		{
				m_IfEndWait	= true;
		}
		
		void ChangeParSysRes()
		{
				string changMaterialName = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ChangePicks;
				// Each material gets a new texture only when it is assigned, the name is not empty
				// and the pack returns a texture; otherwise it keeps its current texture.
				if ((AddPicks != null) && (changMaterialName != string.Empty))
				{
						m_Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, changMaterialName);
						if (m_Change != null)
						{
								AddPicks.mainTexture = m_Change;
						}
				}
				
				changMaterialName = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ChangeMutil;
				if ((AddMutil != null) && (changMaterialName != string.Empty))
				{
						m_Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, changMaterialName);
						if (m_Change != null)
						{
								AddMutil.mainTexture = m_Change;
						}
				}
		}
}
