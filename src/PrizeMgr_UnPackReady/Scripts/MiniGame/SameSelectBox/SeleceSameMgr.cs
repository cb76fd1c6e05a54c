/*
 * Runs a matching mini game. Boxes are built from the RedoubleDB game data; each pick asks the
 * database for a score and shows the image tied to that score, and a repeated score counts as a
 * match. After each pick Update waits 0.2 s, unlocks picking, counts the pick, flashes the
 * matching boxes and plays a sound. When the count passes V_StopGameStepNum, it ends every box and
 * sends miniGameEnd. Two optional light sprites swing back and forth while the object runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeleceSameMgr : ViewBase
{
		public GameObject  SelSameBoxPre;
		
		public AudioClip	m_MatchTwo;
		public AudioClip	m_MatchSec;
		
		private List<SelectSameItem_pre>	m_canSelBox	= new List<SelectSameItem_pre>();
		
		/// <summary>
		/// Maps each score already shown to its image name, so equal scores always show the same
		/// image.
		/// </summary>
		private	Dictionary<int,string>		m_scoreImg	= new Dictionary<int, string>();
		
		private int m_ShowItemNum;
		
		private int	m_OpenTime;
		private bool		m_isCanEndGame;
		private bool		m_isCanSelOther	= true;
		
		private	RedoubleDB.SelectLimtMiniGame	m_GameInfo;
		
		private float	m_waitCount;
		private float	m_waitMax = 0.2f;
		/// <summary>
		/// Set by GetScoreImgName to the score of the last pick when it repeated an earlier one,
		/// otherwise -1.
		/// </summary>
		private int		m_NeedFlashSameScore	= -1;
		
		public UISprite		LightLeft;
		public UISprite		LightRight;
		private bool		m_ifLight;
		private float		tempLeft;
		private float		tempRight;

		void Start ()
		{
				safeUseDB();
				
				m_GameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos;
				if (m_GameInfo != null)
				{
						m_ShowItemNum = m_GameInfo.ContentInfo.Count;
						GetCanShowBox();
						// The lights are shown only when a left light image name is given; the
						// right name is then used as well.
						if (m_GameInfo.LightLeft != string.Empty)
						{
								InitLight();
						}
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
								
								m_OpenTime ++;
								
								// A matching pick makes every box run its flash check for that
								// score.
								if (m_NeedFlashSameScore != -1)
								{
										for (int i=0; i<m_canSelBox.Count; i++)
										{
												m_canSelBox[i].F_SameScoreFlash(m_NeedFlashSameScore);
										}
										// The pair sound plays only while the game goes on; the
										// pick that ends it gets the final sound instead.
										if (m_OpenTime <= m_ControlMgr.m_DBMgr.m_RedoubleDB.V_StopGameStepNum)
										{
												//配对通过获得一点
												PlaySelectSameEff(false);
										}
								}
								
								if (m_OpenTime > m_ControlMgr.m_DBMgr.m_RedoubleDB.V_StopGameStepNum)
								{
										m_isCanEndGame	= true;
										//全部通过
										PlaySelectSameEff(true);
										
										for (int i=0; i<m_canSelBox.Count; i++)
										{
												m_canSelBox[i].F_GameEnd();
										}
								}
						}
				}
				if (m_isCanEndGame == true)
				{
						m_waitCount += Time.deltaTime;
						if (m_waitCount >= m_waitMax)
						{
								m_waitCount = 0.0f;
								m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameEnd,	null,		null);
						}
				}
				if (m_ifLight == true)
				{
						// Each light swings about its own z axis. localEulerAngles.z lies in 0 to
						// 360, so the left light reverses when it leaves the band from 330 through
						// 0 to 50 degrees, for example at 52 degrees, and the right light reverses
						// outside 310 through 0 to 30.
						if (LightLeft.transform.localEulerAngles.z > 50.0f)
						{
								if (LightLeft.transform.localEulerAngles.z < 180.0f)
								{
										tempLeft = - tempLeft;
								}
						}
						if (LightLeft.transform.localEulerAngles.z < 330.0f)
						{
								if (LightLeft.transform.localEulerAngles.z > 180.0f)
								{
										tempLeft = - tempLeft;
								}
						}
						LightLeft.transform.RotateAround(LightLeft.transform.position, Vector3.forward, tempLeft * Time.deltaTime);

						if (LightRight.transform.localEulerAngles.z > 30.0f)
						{
								if (LightRight.transform.localEulerAngles.z < 180.0f)
								{
										tempRight = - tempRight;
								}
						}
						if (LightRight.transform.localEulerAngles.z < 310.0f)
						{
								if (LightRight.transform.localEulerAngles.z > 180.0f)
								{
										tempRight = - tempRight;
								}
						}
						LightRight.transform.RotateAround(LightRight.transform.position, Vector3.forward, tempRight * Time.deltaTime);
				}
		}
		
		void InitLight()
		{
				LightLeft.gameObject.SetActive(true);
				LightRight.gameObject.SetActive(true);
				m_ifLight		= true;
				
				string packName	= m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				Texture2D img	= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, m_GameInfo.LightLeft);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(LightLeft, m_GameInfo.LightLeft, img, "AllPngWH", string.Empty);
				LightLeft.MakePixelPerfect();
				
				img				= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, m_GameInfo.LightRight);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(LightRight, m_GameInfo.LightRight, img, "AllPngWH", string.Empty);
				LightRight.MakePixelPerfect();
				
				// Swing speeds in degrees per second, chosen once between 10 and 15; later only
				// their sign changes.
				tempLeft	= Random.Range(10.0f, 15.0f);
				tempRight	= Random.Range(10.0f, 15.0f);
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
		
		string GetScoreImgName(int score)
		{
				if (m_scoreImg.ContainsKey(score))
				{
						m_NeedFlashSameScore	= score;
						return m_scoreImg[score];
				}
				else
				{
						// A new score takes a random image and removes it from ContentImgList, so
						// two scores do not draw the same list entry; with 5 images left, a roll
						// of 57 picks index 2. The list must not be empty, or the modulo throws
						// DivideByZeroException.
						int ranNum	= Random.Range(0, 100);
						ranNum %= m_GameInfo.ContentImgList.Count;
						m_scoreImg.Add(score,m_GameInfo.ContentImgList[ranNum]);
						m_GameInfo.ContentImgList.RemoveAt(ranNum);
						m_NeedFlashSameScore	= -1;
						
						return m_scoreImg[score];
				}
		}
	
		private void CreateBox(int index)
		{
				Vector2 localPos = m_GameInfo.ContentInfo[index];
				GameObject go = GameObject.Instantiate(SelSameBoxPre) as GameObject;
				go.name = "selSame_" + index;
				
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(localPos.x, localPos.y, -1 * index);
				go.transform.localScale	= new Vector3(1, 1, 1);
				
				SelectSameItem_pre selBox = go.GetComponent<SelectSameItem_pre>();
				if (selBox != null)
				{
						selBox.F_InitSameBox( GetRandomCover(index),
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
				if (!m_isCanEndGame)
				{
						if (m_isCanSelOther)
						{
								int showNum = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetShowScore();
								m_isCanSelOther = false;
								m_canSelBox[Index].F_OpenItem(showNum,GetScoreImgName(showNum));
						}
				}
				else
				{
						// After the game ends, picks open boxes without the one-at-a-time lock and
						// are not counted.
						int showNum = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetShowScore();
						m_canSelBox[Index].F_OpenItem(showNum,GetScoreImgName(showNum));
				}
		}
		
		private void PlaySelectSameEff(bool isTreeSame)
		{
				// Sounds play only when the effect setting is non-zero; true selects m_MatchSec,
				// false selects m_MatchTwo.
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
						if (isTreeSame)
						{
								m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MatchSec, false);
						}
						else
						{
								m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MatchTwo, false);
						}
				}
		}
}
