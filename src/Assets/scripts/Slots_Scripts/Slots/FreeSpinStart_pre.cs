/*
 * Drives the free-spin popup that opens when free spins are won or retriggered. Start sends
 * EndFreeSpin and, when an intro effect index is set and the spin counts mark a fresh start,
 * spawns a timed intro effect. Otherwise it goes straight to StartAlert, which also runs when that
 * intro finishes. StartAlert picks one of three layouts: a retrigger display (a flying add-icon
 * animation or a retrigger banner), a custom start background, or the default panel with the
 * mission icon. Update runs independent flag-and-timer pairs for the intro, the vibration pulses
 * and the automatic close. Every close path ends in OnClickStart, which reports OK to the alert
 * manager.
 */
using UnityEngine;

/// <summary>
/// HandleEventMsg, F_ShowAlert and F_ClosedAlert are public entry points called from outside this
/// class; the rest of the flow runs from Start and Update.
/// </summary>
public class FreeSpinStart_pre : ViewBase,AlertHandler,EventHandler {
	public TweenAlpha AutoEnd;
	public TweenPosition IconAdnimPos;
	public GameObject IconAdnim;
	public GameObject IconAdnimEff;
	public UILabel IconAdnimEffLab;
	/// <summary>
	/// StartEffList and StartEffListOld are indexed by the parsed effect index, and StartEffTime
	/// supplies that index's intro duration for both lists; StartEffList2 slots are overwritten at
	/// runtime by StartAlert.
	/// </summary>
	public GameObject[] StartEffList;
	public GameObject[] StartEffList2;
	public GameObject[] StartEffListOld;
	public float[] StartEffTime;
	public BoxCollider EndEffBox;
	public GameObject ZeroObj;
	public GameObject FirstObj;
	public GameObject SecondObj;
	public GameObject ThirdObj;
	public UISprite StartBG;
	public UILabel FreeSpinNum2;
	public UILabel FreeSpinLab;
	public GameObject StartBox;
	public UISprite RestingerBG;
	public UILabel RestingerNum;
	public GameObject StartFreeSpinObj;
	public GameObject MoreFreeSpinObj;
	public GameObject StartFreeStr;
	public GameObject MoreFreeStr;
	public UILabel FreeSpinNum;
	public UILabel FreeMoreNum;
	public UISprite MissionIcon;
	public AudioClip SoundEff2;
	public AudioClip SoundEff;
	private AudioSource m_EffSource;
	public UIAtlas[] PrefabIconAtlas;
	private GameObject EffObj;
	private UILabel EffObjLable;
	public UIFont font;
	/// <summary>
	/// Durations in seconds, compared against accumulators built from Time.deltaTime;
	/// m_StartEffAll's 4 is replaced by the StartEffTime entry once an intro starts.
	/// </summary>
	private float m_StartEffAll = 4;
	private float m_RestingerfAll = 4;
	private float m_EffTimeSound1 = 2;
	
	/// <summary>
	/// Each bool gates its accumulator: Update adds deltaTime only while the flag is true and
	/// clears both when the limit is passed.
	/// </summary>
	private bool m_IfStartEff=false;
	private float m_StartEffGo = 0;
	private bool m_IfRestinger=false;
	private float m_RestingerGo = 0;
	private bool m_IfEffSound1=false;
	private float m_EffTimeSoundGo1 = 0;
	
	/// <summary>
	/// Vibration countdown: while enabled, Update vibrates once each time more than m_Timezhendong
	/// seconds pass, until m_ZhendongTime reaches zero, so 8 pulses at 0.5 s take about 4 s.
	/// </summary>
	private int m_ZhendongTime = 8;
	private float m_Timezhendong = 0.5f;
	private float m_TimezhendongGo = 0.0f;
	private bool m_Ifzhendong= false;
	
	private AudioClip m_Audio;
	private AudioSource m_Source;
	private AudioClip m_RestingerAudio;
	private AudioSource m_RestingerSource;
	private AudioClip m_FreeSpinAddAudio;
	private AudioSource m_FreeSpinAddSource;
	private AudioSource m_PlayingSource;
	// Use this for initialization
	void Start () {
		name = "FreeSpinStart";
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin,"0",null);
		
		// An intro effect is possible only when one of the two effect index strings is set; with
		// neither set, the popup opens at once.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce!=string.Empty||m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnceOld!=string.Empty)
		{
			int IntFreeNewAdd = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
			int IntFreeAdd = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
			// A non-negative difference means V_FreeSpinNum is at least V_NewFreeSpin, the same
			// test StartAlert uses for the "more spins" case, so no intro plays; e.g. 10 total and
			// 5 new gives 5, skipping the intro, while 3 total and 5 new gives -2 and plays it.
			if(IntFreeAdd-IntFreeNewAdd>=0)
			{
				StartAlert();
			}
			else
			{
				int FreeSpinResNameEff = 0;
			
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnceOld!=string.Empty)
				{
					// The Old index wins when both strings are set; int.Parse throws on text that
					// is not a number.
					FreeSpinResNameEff = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnceOld);
					// An index beyond the list skips the intro entirely and opens the popup
					// directly.
					if(StartEffListOld.Length>FreeSpinResNameEff)
					{
						initSoundEff();
						EffObj = (GameObject)(Instantiate(StartEffListOld[FreeSpinResNameEff]));
						EffObj.name = "EffObj";
						EffObj.transform.parent = this.transform;
						EffObj.transform.localScale = Vector3.one;
						EffObj.transform.localPosition = Vector3.zero;
						m_StartEffAll = StartEffTime[FreeSpinResNameEff];
						// Enabling EndEffBox while the intro runs pairs with OnClickEnd, which
						// disables it again and cuts the intro short.
						m_IfStartEff = true;
						EndEffBox.enabled=true;
						PlayDiamondStartEff();
					}
					else
					{
						StartAlert();
					}
				}
				else
				{
					FreeSpinResNameEff= int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce);
					// The bounds check uses StartEffList's length, but the prefab itself is loaded
					// by name from Resources, e.g. index 3 loads
					// "FreeSpinResources/FreeSpinStartPrefab/3_FreeSpinStartPrefab".
					if(StartEffList.Length>FreeSpinResNameEff)
					{
						initSoundEff();
						string FreeSpinStart = FreeSpinResNameEff+"_FreeSpinStartPrefab";
						EffObj = Instantiate(Resources.Load("FreeSpinResources/FreeSpinStartPrefab/"+FreeSpinStart)) as GameObject;
						// Only effect index 8 turns on the vibration countdown.
						if(FreeSpinResNameEff==8)
						{
							m_Ifzhendong= true;
							m_ZhendongTime = 8;
						}
						EffObj.name = "EffObj";
						EffObj.transform.parent = this.transform;
						EffObj.transform.localScale = Vector3.one;
						EffObj.transform.localPosition = Vector3.zero;
						m_StartEffAll = StartEffTime[FreeSpinResNameEff];
						m_IfStartEff = true;
						EndEffBox.enabled=true;
						PlaySoundEff();
						// Keeping EffObjLable non-null changes later behaviour: Update will not
						// destroy this effect, and StartAlert writes the new spin count into this
						// label instead of the default start number.
						if(EffObj.GetComponentInChildren<UILabel>()!=null)
						{
							EffObjLable = EffObj.GetComponentInChildren<UILabel>();
							EffObjLable.depth = 2;
							EffObjLable.font = font;
							EffObjLable.effectStyle = UILabel.Effect.Outline;
							EffObjLable.color = new Color32(255,255,0,255);
							EffObjLable.transform.localPosition = new Vector3(EffObjLable.transform.localPosition.x,-0.15f,EffObjLable.transform.localPosition.y);
						}
					}
					else
					{
						StartAlert();
					}
				}
			}
		}
		else
		{
			StartAlert();
		}
	}
	/// <summary>
	/// Setting the elapsed time to the full duration makes Update's strict greater-than test pass
	/// on the next frame with a positive deltaTime, so the intro ends through the normal path that
	/// calls StartAlert.
	/// </summary>
	void OnClickEnd()
	{
		m_Ifzhendong= false;
		m_ZhendongTime = 0;
		m_StartEffGo = m_StartEffAll;
		EndEffBox.enabled=false;
	}
	void StartAlert()
	{
		// With an intro label, the intro stays on screen as the count display and the default
		// background and number are hidden; without one, the intro sound is stopped here.
		if(EffObjLable!=null)
		{
			StartBG.gameObject.SetActive(false);
			FreeSpinNum2.gameObject.SetActive(false);
			EffObjLable.text=m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
		}
		else
		{
			StopDiamondStartEff();
		}
		
		ZeroObj.SetActive(false);
		int IntFreeNewAdd = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
		int IntFreeAdd = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		// The retrigger layout needs a retrigger image name and the "more spins" count relation;
		// anything else falls to the start layouts below.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger!=string.Empty&&IntFreeAdd-IntFreeNewAdd>=0)
		{
			// Add-spin variant: icons fly from the reels and m_IfEffSound1 makes Update close the
			// popup after m_EffTimeSound1 seconds (2 by default); the animation start point comes
			// from V_FreeSpinAddList[0], so the list needs at least one entry.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinAdd)
			{
				initFreeSpinAddSoundEff();
				m_IfEffSound1 = true;
				Vector3 AnimPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList[0]);
				IconAdnimPos.from = new Vector3(AnimPos.x,AnimPos.y,-223);
				IconAdnimEffLab.text="+"+m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddNum.ToString();
				IconAdnimEff.SetActive(true);
				
				GameObject parentObj = GameObject.FindGameObjectWithTag("SlotsAndReward");
				// Moving the effect under the object tagged SlotsAndReward places it in the reel
				// area's coordinate space used by F_GetPosByIconIndex.
				IconAdnimEff.transform.parent =  parentObj.transform;
				
				// One IconWildSon copy is created per listed reel cell, using that cell's icon id.
				for(int i=0;i<m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList.Count;i++)
				{
					CreateIconWildSon(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList[i],m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList[i]));
				}
				PlayFreeSpinAddEff();
			}
			else
			{
			    ThirdObj.SetActive(true);
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce!=string.Empty)
				{
					int FreeSpinResNameEff = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce);
					string someFreeSpinRetriggerPrefab = FreeSpinResNameEff+"_FreeSpinRetriggerPrefab";
					// The slot for this index is replaced with the loaded retrigger prefab, or
					// with null when none loads, so any inspector value at that index is
					// discarded.
					if(StartEffList2.Length>FreeSpinResNameEff&&Resources.Load("FreeSpinResources/FreeSpinRetriggerPrefab/"+someFreeSpinRetriggerPrefab))
						StartEffList2[FreeSpinResNameEff] = Resources.Load("FreeSpinResources/FreeSpinRetriggerPrefab/"+someFreeSpinRetriggerPrefab) as GameObject;
					else if(StartEffList2.Length>FreeSpinResNameEff)
						StartEffList2[FreeSpinResNameEff] = null;
					if(StartEffList2.Length>FreeSpinResNameEff&&StartEffList2[FreeSpinResNameEff]!=null)
					{
						if(StartEffList2.Length>FreeSpinResNameEff)
						{
							// Background alpha is 0.3 when a retrigger effect prefab is shown and
							// 0.8 when only the banner is shown.
							m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
							EffObj = (GameObject)(Instantiate(StartEffList2[FreeSpinResNameEff]));
							EffObj.name = "EffObj";
							EffObj.transform.parent = this.transform;
							EffObj.transform.localScale = Vector3.one;
							EffObj.transform.localPosition = Vector3.zero;
							// When the retrigger prefab has a label, that label carries the count
							// and the banner image and number are hidden.
							EffObjLable = EffObj.GetComponentInChildren<UILabel>();
							if(EffObj.GetComponentInChildren<UILabel>()!=null)
							{
								EffObjLable.text=IntFreeNewAdd.ToString();
								EffObjLable.depth = 2;
								EffObjLable.font = font;
								EffObjLable.effectStyle = UILabel.Effect.Outline;
								EffObjLable.color = new Color32(255,255,0,255);
								EffObjLable.transform.localPosition = new Vector3(EffObjLable.transform.localPosition.x,-0.15f,EffObjLable.transform.localPosition.y);
								RestingerBG.gameObject.SetActive(false);
								RestingerNum.gameObject.SetActive(false);
							}
						}
					}
					else
					{
						m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
					}
				}
				else
				{
					m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
				}
				
					// The banner image is loaded from the mission's resource pack even when the
					// effect label has hidden it.
					string FreeSpinRetrigger = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger;
					string nowMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
					Texture2D FreeSpinRetriggerTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(nowMissionName,FreeSpinRetrigger);
			        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(RestingerBG,FreeSpinRetrigger,FreeSpinRetriggerTex,"AllPngWH","FreeSpinStart");
					RestingerBG.MakePixelPerfect();
					
					// V_FreeSpinRetriggerNum holds "x,y", e.g. "120,-40" puts the number at (120,
					// -40, -1); fewer than two parts or non-numeric text makes the parse fail.
					string[] posNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetriggerNum.Split(',');
					
					RestingerNum.text = IntFreeNewAdd.ToString();
					RestingerNum.gameObject.transform.localPosition = new Vector3(float.Parse(posNum[0]),float.Parse(posNum[1]),-1.0f);
					// Update closes the popup automatically after m_RestingerfAll seconds (4).
					m_IfRestinger = true;
					initRestingerSoundEff();
					PlayRestingerEff();
					// For the alight name "Phoenix" the popup closes immediately instead of
					// waiting for the timer.
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName=="Phoenix")
					{
						OnClickStart();
					}
			}
		}
		else
		{
		    // Custom start layout: the image, number, button and optional label are all placed
		    // from "x,y" strings in the slots data.
		    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartBg!=string.Empty)
			{
				SecondObj.SetActive(true);
				string FreeSpinRetrigger = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartBg;
				string nowMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				Texture2D FreeSpinRetriggerTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(nowMissionName,FreeSpinRetrigger);
		        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(StartBG,FreeSpinRetrigger,FreeSpinRetriggerTex,"AllPngWH","FreeSpinStart");
				StartBG.MakePixelPerfect();
					
				string[] posNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosNum.Split(',');
				FreeSpinNum2.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
				FreeSpinNum2.gameObject.transform.localPosition = new Vector3(float.Parse(posNum[0]),float.Parse(posNum[1]),-1.0f);
				posNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosButton.Split(',');
				StartBox.gameObject.transform.localPosition = new Vector3(float.Parse(posNum[0]),float.Parse(posNum[1]),-1.0f);
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosLab!=string.Empty)
				{
					posNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosLab.Split(',');
					FreeSpinLab.enabled = true;
					FreeSpinLab.gameObject.transform.localPosition = new Vector3(float.Parse(posNum[0]),float.Parse(posNum[1]),-1.0f);
					// The string id is a base chosen by V_TurntableType plus
					// V_TurntableScattarResult, e.g. type "1" with result 2 gives 10294 + 2 =
					// 10296; any other type leaves the id at 0.
					int StrIndex = 0;
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType=="0"||m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType=="2")
					{
						StrIndex=10297;
						StrIndex+=m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType=="1")
					{
						StrIndex=10294;
						StrIndex+=m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType=="3"||m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType=="4")
					{
						StrIndex=10313;
						StrIndex+=m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
					}
					Debuger.Log("StrIndex:"+StrIndex);
					FreeSpinLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(StrIndex));
				}
			}
			else
			{
				// Default layout: the same count comparison as above chooses the "more spins" or
				// "start spins" text.
				FirstObj.SetActive(true);
				if(IntFreeAdd-IntFreeNewAdd>=0)
				{
					MoreFreeSpinObj.SetActive(true);
					MoreFreeStr.SetActive(true);
					FreeMoreNum.text=m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
				}
				else
				{
					StartFreeSpinObj.SetActive(true);
					StartFreeStr.SetActive(true);
					FreeSpinNum.text=m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
				}
				
				// A sprite named after the mission is searched for in every atlas, and the first
				// atlas that has it is used; without a match, the code tries to load
				// "icon/<mission>.png" from the resource files and leaves the icon unchanged if
				// that file is absent.
				bool haveSpirit = false;
				for(int i = 0;i<PrefabIconAtlas.Length;i++)
				{
					if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
					{
						haveSpirit = true;
					}
				}
				if(haveSpirit)
				{
					for(int i = 0;i<PrefabIconAtlas.Length;i++)
					{
						if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
						{
							MissionIcon.atlas=PrefabIconAtlas[i];
							break;
						}
					}
					MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				}
				else
				{
					string FreeSpinRetrigger = "icon/"+m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name+".png";
					if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(FreeSpinRetrigger))
					{
						Texture2D FreeSpinRetriggerTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(FreeSpinRetrigger);
				        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon,FreeSpinRetrigger,FreeSpinRetriggerTex,"AllPngWH","icon");
					}
				}
				MissionIcon.gameObject.transform.localScale = new Vector3(250,250,1);
			}
			// The generic sound plays only when effects are enabled and no intro label is reused;
			// it goes into m_EffSource, which OnClickStart stops.
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0&&EffObjLable==null)
			m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
		}
	}
	/// <summary>
	/// AnimPos is a reel cell index, used for position and depth; index is the icon id passed to
	/// InitICONAnim.
	/// </summary>
	void CreateIconWildSon(int AnimPos, int index)
	{
		Vector3 standWildEffPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(AnimPos);
		GameObject _standWildEffObj;
		_standWildEffObj = (GameObject)Instantiate(IconAdnim);
		_standWildEffObj.name = "IconWildSon";
		GameObject parentObj = GameObject.FindGameObjectWithTag("SlotsAndReward");
		_standWildEffObj.transform.parent = parentObj.transform;
		
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count>0||m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count>0)
		{
			// The depth offset keeps stacked icons ordered, e.g. a V_AddIconDList value of 5 gives
			// -223 - 0.005 - 0.2 = -223.205.
			float zValue = -223-m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[AnimPos]*0.001f-0.2f;
			_standWildEffObj.transform.localPosition = new Vector3(standWildEffPos.x,standWildEffPos.y,zValue);
		}
		else{
			_standWildEffObj.transform.localPosition = new Vector3(standWildEffPos.x,standWildEffPos.y,-223);
			}
		 _standWildEffObj.transform.localScale = new Vector3(1,1,1);
		ICONAnim_pre standWildEffEx = _standWildEffObj.GetComponent<ICONAnim_pre>();
		if (standWildEffEx != null)
		{
			standWildEffEx.InitICONAnim(index, 0);
		}
		else
		{
			Debug.LogError("没有找到standWild动画");
		}
	}
	/// <summary>
	/// The blocks run in this order each frame, so if the intro branch calls StartAlert and it
	/// starts the retrigger timer, that timer receives the same frame's deltaTime straight away.
	/// </summary>
	void Update ()
	{
		if(m_Ifzhendong)
		{
		m_TimezhendongGo+=Time.deltaTime;
		// Once the count reaches zero the flag stays set, but no further vibration happens.
		if(m_ZhendongTime>0&&m_TimezhendongGo>m_Timezhendong)
		{
			m_ZhendongTime-=1;
			m_TimezhendongGo=0;
			Handheld.Vibrate();
		}
		}
		
		if(m_IfEffSound1)
		{
			m_EffTimeSoundGo1+=Time.deltaTime;
			if(m_EffTimeSoundGo1>m_EffTimeSound1)
			{
				m_EffTimeSoundGo1 = 0;
				m_IfEffSound1 = false;
				OnClickStart();
				StopFreeSpinAddEff();
			}
		}
		if(m_IfStartEff)
		{
			m_StartEffGo+=Time.deltaTime;
			if(m_StartEffGo>m_StartEffAll)
			{
				m_StartEffGo = 0;
				m_IfStartEff = false;
				EndEffBox.enabled=false;
				
				// Only unlabelled intro effects are destroyed; a labelled one stays on screen as
				// part of the popup.
				if(EffObjLable==null)
				{
					Destroy(EffObj);
					StopSoundEff();
				}
				
				StartAlert();
			}
		}
		if(m_IfRestinger)
		{
			m_RestingerGo+=Time.deltaTime;
			if(m_RestingerGo>m_RestingerfAll)
			{
				m_RestingerGo = 0;
				m_IfRestinger = false;
				OnClickStart();
				StopRestingerEff();
			}
		}
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)	////////////ESC按键
		{
			OnClickStart();
		}
	}
	/// <summary>
	/// Close path: unregistering first means a later ESC event no longer reaches this view, then
	/// the alert result is set to OK.
	/// </summary>
	void OnClickStart()
	{
		if(m_EffSource!=null)
		{
			m_EffSource.Stop();
		}
		
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,"","");
		
		// V_IfTopFreeSpin is cleared before AddRank "3" is sent, so the event fires once per set
		// flag.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank,"3",null);
		}
	}
	/// <summary>
	/// Parameter is ignored; only the background alpha is set.
	/// </summary>
	public void F_ShowAlert(string Parameter)
	{
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
	}
	/// <summary>
	/// The database is refreshed through safeUseDB before the normal close path runs.
	/// </summary>
	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickStart();
	}
	
	
	
	/// <summary>
	/// A missing "ChangeBgOnceSound" clip leaves m_Audio null, which makes PlayDiamondStartEff fall
	/// back to SoundEff.
	/// </summary>
	private void initSoundEff()
	{
		string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"ChangeBgOnceSound")!=null)
		{
			m_Audio =  m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"ChangeBgOnceSound");
		}
	    else
		{
			m_Audio = null;
		}
	}
	/// <summary>
	/// An existing m_Source is replayed rather than a new source being requested; nothing plays
	/// while the V_Effect setting is 0.
	/// </summary>
	private void PlayDiamondStartEff()
	{
		if(m_Audio!=null)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
				if(m_Source==null)
					m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
				else
					m_Source.Play();
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
		}
	}
	/// <summary>
	/// Stops m_Source only when the mission clip was found, so the SoundEff fallback source is not
	/// stopped here.
	/// </summary>
	private void StopDiamondStartEff()
	{
		if(m_Audio!=null)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
				if(m_Source!=null&&m_Source.isPlaying)
					m_Source.Stop();
			}
		}
	}
	/// <summary>
	/// Same lookup pattern for the retrigger sound, with "RestingerSound" and a fallback to
	/// SoundEff2.
	/// </summary>
	private void initRestingerSoundEff()
	{
		string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"RestingerSound")!=null)
		{
			m_RestingerAudio =  m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"RestingerSound");
		}
	    else
		{
			m_RestingerAudio = null;
		}
	}	
	private void PlayRestingerEff()
	{
		if(m_RestingerAudio!=null)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
				if(m_RestingerSource==null)
					m_RestingerSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RestingerAudio, false);
				else
					m_RestingerSource.Play();
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			m_RestingerSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff2, false);
		}
	}
	/// <summary>
	/// Called from Update when the retrigger timer expires.
	/// </summary>
	private void StopRestingerEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			if(m_RestingerSource.isPlaying)
				m_RestingerSource.Stop();
		}
	}
	/// <summary>
	/// Same lookup pattern for the add-spin sound, with "FreeSpinAddSound" and a fallback to
	/// SoundEff.
	/// </summary>
	private void initFreeSpinAddSoundEff()
	{
		string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"FreeSpinAddSound")!=null)
		{
			m_FreeSpinAddAudio =  m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"FreeSpinAddSound");
		}
	    else
		{
			m_FreeSpinAddAudio = null;
		}
	}	
	private void PlayFreeSpinAddEff()
	{
		if(m_FreeSpinAddAudio!=null)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			{
				if(m_FreeSpinAddSource==null)
					m_FreeSpinAddSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAddAudio, false);
				else
					m_FreeSpinAddSource.Play();
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
			m_FreeSpinAddSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
		}
	}
	/// <summary>
	/// Called from Update when the add-spin timer expires.
	/// </summary>
	private void StopFreeSpinAddEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			if(m_FreeSpinAddSource.isPlaying)
				m_FreeSpinAddSource.Stop();
		}
	}
	/// <summary>
	/// Prefers the mission's "FreeSpinBigEff" clip in m_PlayingSource; when that clip is missing or
	/// effects are off, it defers to PlayDiamondStartEff, which also plays nothing while effects
	/// are off.
	/// </summary>
	private void PlaySoundEff()
	{
		string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"FreeSpinBigEff")!=null&&m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_PlayingSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"FreeSpinBigEff"), false);
		}
		else
		{
			PlayDiamondStartEff();
		}
	}
	/// <summary>
	/// Stops only m_PlayingSource; a sound started through the PlayDiamondStartEff fallback keeps
	/// playing.
	/// </summary>
	private void StopSoundEff()
	{
		if(m_PlayingSource!=null)
		{
			if(m_PlayingSource.isPlaying)
				m_PlayingSource.Stop();
		}
	}
}
