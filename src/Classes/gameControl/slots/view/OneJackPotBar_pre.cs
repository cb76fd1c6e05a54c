/*
 * Runs a jackpot bar with three counters, for the minor, major and mega values, and a diamond
 * slider that shows collection progress. InitOneJackPot must run first: it loads textures and
 * sounds and shows the current values without animation. A slotsResultOk event sets new targets,
 * and StartMove starts 40-second count-ups toward them, which Update advances each frame. A
 * OneJackPot event with "0" spawns flying points, sometimes after an icon stage. Each point calls
 * EndWalletPoint on arrival, and Update then runs a timed chain: finish sound, then slider update,
 * then in bonus mode a DiamondPointEnd event. The bar shares state with other code through flags
 * in the slots database.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneJackPotBar_pre : ViewBase ,EventHandler {
	
	public GameObject MainObj;
	
	public GameObject[] EffList;
	
	public GameObject Icon_16Pre;
	public GameObject OneJackPotPointPre;
	public UISprite BGUp;
	public UISprite BGDown;
	public GameObject BGDownFather;
	public UISprite BGOld;
	public UISlider DiamondSlide;
	public UILabel MiniValue;
	public UILabel MajorValue;
	public UILabel MegaValue;
	public UILabel MegaMinBetLab;
	public GameObject MegaMinBet;
	
	/// <summary>
	/// Read during InitOneJackPot and on each slotsResultOk event; ChangeWalletValue dereferences
	/// it.
	/// </summary>
	private MissionDB.MissionInfo m_myMission;
	
	/// <summary>
	/// Target values for the three counters. They are whole numbers, while the displayed counters
	/// are doubles that climb toward them.
	/// </summary>
	private long m_JackPotDataMini;
	private long m_JackPotDataMajor;
	private long m_JackPotDataMega;
	
	/// <summary>
	/// Each flag lets its sound play only once until the flag is reset, which happens just before
	/// the sound is requested again.
	/// </summary>
	private bool m_IsPlayedDiamondStartEff = false;
	private bool m_IsPlayedDiamondFinishEff = false;
	
	// 大power游戏钻石条jackport获得特效音
	public AudioClip DiamondFinishAudioDef;
	// 添加钻石点时的特效
	public AudioClip DiamondStartAudioDef;
	
	private AudioClip m_DiamondFinishAudio;
	private AudioSource m_DiamondFinishSource;
	private AudioClip m_DiamondStartAudio;
	private AudioSource m_DiamondStartSource;
	
	/// <summary>
	/// First step of the collect chain: 0.1 s after the last EndWalletPoint, the finish sound plays
	/// and m_IfDelayCollect starts the second 0.1 s wait.
	/// </summary>
	private bool m_IfPointFinish = false;
	private float m_DiamondFinishTime = 0.1f;
	private float m_DiamondFinishTimeGo = 0;
	
	private bool m_IfDelayCollect = false;
	private float m_DelayCollectTime = 0.1f;
	private float m_DelayCollectTimeGo = 0;
	
	/////////////点值显示开始/////////////////////////
	
	private double m_JackPotValue1 = 0;
	/// <summary>
	/// Units per second, set to (target - current) / m_StartJackPotTime1, so the counter reaches
	/// the target as the time runs out.
	/// </summary>
	private double m_JackPotValueSpeed1 = 0;
	
	private bool m_IfStartJackPot1 = false;
	private float m_StartJackPotTime1 = 40;
	private float m_StartJackPotGo1 = 0;
	
	private double m_JackPotValue2 = 0;
	private double m_JackPotValueSpeed2 = 0;
	
	private bool m_IfStartJackPot2 = false;
	private float m_StartJackPotTime2 = 40;
	private float m_StartJackPotGo2 = 0;
	
	private double m_JackPotValue3 = 0;
	private double m_JackPotValueSpeed3 = 0;
	
	private bool m_IfStartJackPot3 = false;
	private float m_StartJackPotTime3 = 40;
	private float m_StartJackPotGo3 = 0;
	
	/// <summary>
	/// Slider fraction, OneJackPotGo / OneJackPotAll; m_JackPotValue4All is its target and
	/// m_StartJackPotTime4 is the 0.5 s animation length.
	/// </summary>
	private float m_JackPotValue4 = 0;
	private float m_JackPotValue4All = 0;
	private float m_JackPotValueSpeed4 = 0;

	private bool m_IfStartJackPot4 = false;
	private float m_StartJackPotTime4 = 0.5f;
	private float m_StartJackPotGo4 = 0;
	
	
	
	
	/////////////点值显示结束/////////////////////////
	
	private Dictionary<int, int> m_CreatPosList = new Dictionary<int, int>();
	
	////////////Icon16anim处理///////////////
	private List<Icon_16Anim_pre> Icon_16Scr = new List<Icon_16Anim_pre>();
	
	private List<OneJackPotPoint_pre> OneJackPotPoitnScr = new List<OneJackPotPoint_pre>();
	
	
	#region MonoBehaviour
	
	// Use this for initialization
	void Start () {
		
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk,this);
		RegisterEventHandle(EM_GAMEEVENT.JackPotEnd,this);
		RegisterEventHandle(EM_GAMEEVENT.OneJackPot,this);
		// V_OneJackPotType is used as an index into EffList, so it must lie within the array.
		EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType].SetActive(true);
		
		// Bonus layout "1" moves the three labels, the effect, the min-bet badge and both
		// background pieces to fixed positions.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1") {
			
			MiniValue.transform.localPosition = new Vector3(390, 336, -12);
			MajorValue.transform.localPosition = new Vector3(-350, 336, -12);
			MegaValue.transform.localPosition = new Vector3(18, 336, -12);
			EffList[0].transform.localPosition = new Vector3(23, -5, 90);
			EffList[0].transform.localScale = new Vector3(1.16f, 1.09f, 1.09f);
			MegaMinBet.transform.localPosition = new Vector3(44, -14, 0);
			BGOld.transform.localPosition = new Vector3(231, -228, 0);
			BGDown.transform.localPosition = new Vector3(20.2f, -241, 1);
			BGDown.transform.localScale = new Vector3(832, 15, 1);
				
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Example: if the target is 1000 and the counter starts at 500, the speed is 500 / 40 =
		// 12.5 per second, and after 40 s the value is snapped to exactly 1000.
		if (m_IfStartJackPot1) {
			
			m_StartJackPotGo1 += Time.deltaTime;
			m_JackPotValue1 += Time.deltaTime * m_JackPotValueSpeed1;
			if (m_StartJackPotGo1 >= m_StartJackPotTime1) {
				
				// Snapping removes the drift left by summing frame-sized steps, which rarely land
				// on the target exactly.
				m_JackPotValue1 = m_JackPotDataMini;
				m_IfStartJackPot1 = false;
				m_StartJackPotGo1 = 0;
				
			}
			
			MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue1.ToString("n2"));
			
		}
		
		if (m_IfStartJackPot2) {
			
			m_StartJackPotGo2 += Time.deltaTime;
			m_JackPotValue2 += Time.deltaTime * m_JackPotValueSpeed2;
			if (m_StartJackPotGo2 >= m_StartJackPotTime2) {
				
				m_JackPotValue2 = m_JackPotDataMajor;
				m_IfStartJackPot2 = false;
				m_StartJackPotGo2 = 0;
				
			}
			
			MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue2.ToString("n2"));
			
		}
		
		if (m_IfStartJackPot3) {
			
			
			m_StartJackPotGo3 += Time.deltaTime;
			m_JackPotValue3 += Time.deltaTime * m_JackPotValueSpeed3;
			if (m_StartJackPotGo3 >= m_StartJackPotTime3) {
				
				m_JackPotValue3 = m_JackPotDataMega;
				m_IfStartJackPot3 = false;
				m_StartJackPotGo3 = 0;
				
			}
			
			MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue3.ToString("n2"));
			
		}
		
		// The slider animation works the same way as the counters but lasts only 0.5 s. It clears
		// jackPotCollectFlag on every frame while it runs.
		if (m_IfStartJackPot4) {
			
			m_StartJackPotGo4 += Time.deltaTime;
			m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4;
			if (m_StartJackPotGo4 >= m_StartJackPotTime4) {
				
				m_JackPotValue4 = m_JackPotValue4All;
				m_IfStartJackPot4 = false;
				m_StartJackPotGo4 = 0;
				
			}
			
			DiamondSlide.sliderValue = m_JackPotValue4;
			m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
			
		}
		
		
		
		// Second step of the collect chain: it updates the slider. In bonus mode it also marks the
		// all-jackpot sequence as playing and sends DiamondPointEnd. In normal mode that event was
		// already sent before the points flew.
		if (m_IfDelayCollect) {
				
			m_DelayCollectTimeGo += Time.deltaTime;
			if (m_DelayCollectTimeGo > m_DelayCollectTime) {
				
				m_IfDelayCollect = false;
				m_DelayCollectTimeGo = 0;
				
				ChangeWalletValue();
				
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus) {
					
					m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = true;
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
					
				}
				
			}
				
		}
		
		
		if (m_IfPointFinish) {
			
			m_DiamondFinishTimeGo += Time.deltaTime;
			if (m_DiamondFinishTimeGo > m_DiamondFinishTime) {
				
				m_DiamondFinishTimeGo = 0;
				m_IfPointFinish = false;
				// The guard is reset first so that the finish sound can play for this collection
				// as well.
				m_IsPlayedDiamondFinishEff = false;
				PlayDiamondFinishEff();
				m_IfDelayCollect = true;
				
			}
		}
		
	}
	#endregion
	
	#region Event
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.slotsResultOk) {
			m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
			if (m_myMission != null) {
				
				// Outside bonus mode the targets come from the mission. In bonus mode they come
				// from V_JackPotOld, which needs at least three entries, in the order minor,
				// major, mega.
				if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus) {
					
					
					m_JackPotDataMini = m_myMission.OneJackPotMinor;
					m_JackPotDataMajor = m_myMission.OneJackPotMajor;
					m_JackPotDataMega = m_myMission.OneJackPotMega;
					
				}
				else {
					
					m_JackPotDataMini = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[0];
					m_JackPotDataMajor = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[1];
					m_JackPotDataMega = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[2];
					
				}
				
				
				StartMove();
				
			}
			
		}
		else if (EventId == EM_GAMEEVENT.JackPotEnd) {
			
			ChangeStatus();
			
		}
		else if (EventId == EM_GAMEEVENT.OneJackPot) {
			
			// "0" spawns collection points at the positions in V_OneJackPotPos. "1" zeroes every
			// target: StartMove then sets each positive counter to 0 / 2 = 0 with speed 0, so all
			// three labels read zero at once.
			if (Parameter1 == "0") {
				
				m_CreatPosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos;
				
				// When set, icon animations are spawned first and the points are created later
				// through EndIcon16_Anim; otherwise the points are created at once.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotAnim) {
					InitIcon_16Point();
				}
				else {
					
					InitOneJackPotPoint();
					
				}
				
			}
			else if (Parameter1 == "1") {
				
				m_JackPotDataMini = 0;
				m_JackPotDataMajor = 0;
				m_JackPotDataMega = 0;
				StartMove();
				
			}
			
		}
	}
	
	public void ActiveTitle(bool IfActive) {
		
		MainObj.SetActive(IfActive);
		
	}
	#endregion
	
	#region DynamicMethod
	
	/// <summary>
	/// Example: OneJackPotGo 30 and OneJackPotAll 100 give 0.3. From a slider at 0.2 the speed is
	/// (0.3 - 0.2) / 0.5 = 0.2 per second. A slider already above the target drops to it at once.
	/// If OneJackPotAll is 0, the float division yields Infinity or NaN rather than throwing.
	/// </summary>
	private void ChangeWalletValue() {
		
		m_JackPotValue4All = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;
		
		if (m_JackPotValue4 > m_JackPotValue4All) {
			
			m_JackPotValue4 = m_JackPotValue4All;
			
		}
		else {
			
			m_IfStartJackPot4 = true;
			m_StartJackPotGo4 = 0;
			m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
			
		}
		
		
		DiamondSlide.sliderValue = m_JackPotValue4;
		m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;

	}
	
	/// <summary>
	/// Shows the min-bet badge and sets V_IfJackPotMinBetStart only while the current cost is
	/// strictly below the jackpot minimum bet; an equal cost counts as enough.
	/// </summary>
	private void ChangeBetStatus() {
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet) {
			
			MegaMinBet.SetActive(true);
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = true;
			
		}
		else {
			
			MegaMinBet.SetActive(false);
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = false;
			
		}
		
	}
	
	/// <summary>
	/// Each arriving point sets the flag, and the 0.1 s timer is not restarted. Points that land
	/// within one window therefore start a single finish chain, and a point that lands after the
	/// chain has run starts it again.
	/// </summary>
	public void EndWalletPoint() {
		
		m_IfPointFinish = true;
		
	}
	
	private void InitIcon_16Point() {
		
		Icon_16Scr.Clear();
		
		foreach (int Num in m_CreatPosList.Keys) {
			
			Vector3 creatPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Num);
			
			CreateIcon_16Point(creatPos);
			
		}
		
	}
	
	/// <summary>
	/// Attaching the icon to the bar's parent first means the local position is given in that
	/// parent's space. Unity keeps the world position when the icon is then re-parented under this
	/// bar.
	/// </summary>
	private void CreateIcon_16Point(Vector3 Pos) {
		
		GameObject IconToCreat = (GameObject)GameObject.Instantiate(Icon_16Pre);
		IconToCreat.name = "new_Icon_16";
		IconToCreat.transform.parent = transform.parent;
		IconToCreat.transform.localPosition = new Vector3(Pos.x, Pos.y, -5);
		IconToCreat.transform.localScale = new Vector3(1,1,1);
		IconToCreat.transform.parent = transform;
		
		var iconScr = IconToCreat.GetComponent<Icon_16Anim_pre>();
		if (iconScr != null) {
			
			iconScr.F_Init2(gameObject);
			Icon_16Scr.Add(iconScr);
			
		}
		
	}
	
	public void EndIcon16_Anim() {
		
		InitOneJackPotPoint();
		
	}
	
	/// <summary>
	/// Outside bonus mode, DiamondPointEnd is sent before any point is created. The start-sound
	/// guard is cleared so that the sound plays once for this batch.
	/// </summary>
	private void InitOneJackPotPoint() {
		
		if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus) {
			
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
			
		}
		
		m_IsPlayedDiamondStartEff = false;
		
		PlayDiamondStartEff();
		
		
		OneJackPotPoitnScr.Clear();
		
		foreach (int Num in m_CreatPosList.Keys) {
			
			Vector3 creatPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Num);
			
			CreateOneJackPotPoint(creatPos, m_CreatPosList[Num]);
			
		}
		
	}
	
	/// <summary>
	/// Scales the reel position by 0.9 and subtracts the bar's own local position to get bar-local
	/// coordinates; types other than 1 add a (+25, -25) offset. Example: reel position (100, 200),
	/// bar at (0, -300) and type 0 give (90 + 25, 180 + 300 - 25) = (115, 455).
	/// </summary>
	private void CreateOneJackPotPoint(Vector3 Pos, int Num) {
		
		GameObject PointToCreat = (GameObject)GameObject.Instantiate(OneJackPotPointPre);
		PointToCreat.name = "WalletPointPre";
		PointToCreat.transform.parent = this.transform;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1) {
			
			PointToCreat.transform.localPosition = new Vector3((Pos.x * 0.9f) - this.transform.localPosition.x, (Pos.y * 0.9f) - this.transform.localPosition.y , -1);
			
		}
		else {
			
			PointToCreat.transform.localPosition = new Vector3((Pos.x * 0.9f) - this.transform.localPosition.x + 25, (Pos.y * 0.9f) - this.transform.localPosition.y - 25, -1);
			
		}
			
		PointToCreat.transform.localScale = new Vector3(1,1,1);
		var PointScr = PointToCreat.GetComponent<OneJackPotPoint_pre>();
		
		float curX = PointToCreat.transform.localPosition.x;
		float curY = PointToCreat.transform.localPosition.y;
		
		// The head image is the flight target; OneJackPotPoint_pre.F_Init adds its own x offset to
		// it.
		float endX = BGOld.transform.localPosition.x;
		float endY = BGOld.transform.localPosition.y;
		
		if (PointScr != null) {
			
			PointScr.F_Init(curX, curY, endX, endY, Num);
			OneJackPotPoitnScr.Add(PointScr);
			
		}
		
	}

	private void ChangeStatus() {
		
	}
	
	/// <summary>
	/// A value with a positive fractional part is shown with two decimals; any other value is shown
	/// as a whole number, using the current culture's grouping.
	/// </summary>
	private void OnEndMove() {
		
		double data = m_JackPotDataMini;
		
		if (data - (int)data > 0) {
			
			MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), data.ToString("n2"));
		}
		else {
			
			MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), data.ToString("n0"));
			
		}
		
		
		data = m_JackPotDataMajor;
		
		if (data - (int)data > 0) {
			
			MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), data.ToString("n2"));
		}
		else {
			
			MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), data.ToString("n0"));
			
		}
		
		
		data = m_JackPotDataMega;
		
		if (data - (int)data > 0) {
			
			MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), data.ToString("n2"));
		}
		else {
			
			MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), data.ToString("n0"));
			
		}
		
	}
	
	/// <summary>
	/// Each counter keeps climbing from its current value unless it is above the new target. That
	/// happens after a win resets the jackpot, and the counter then restarts from half the target.
	/// Example: a counter at 5000 with a new target of 1200 restarts at 600 and climbs at 600 / 40
	/// = 15 per second.
	/// </summary>
	private void StartMove() {
		
		if (m_JackPotValue1 > m_JackPotDataMini) {
			
			m_JackPotValue1 = m_JackPotDataMini/2f;
			
		}
		
		MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue1.ToString("n2"));
		m_JackPotValueSpeed1 = (m_JackPotDataMini - m_JackPotValue1) / m_StartJackPotTime1;
		m_IfStartJackPot1 = true;
		m_StartJackPotGo1 = 0;
		
		
		if (m_JackPotValue2 > m_JackPotDataMajor) {
			
			m_JackPotValue2 = m_JackPotDataMajor/2f;
			
		}
		
		MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue2.ToString("n2"));
		m_JackPotValueSpeed2 = (m_JackPotDataMajor - m_JackPotValue2) / m_StartJackPotTime2;
		m_IfStartJackPot2 = true;
		m_StartJackPotGo2 = 0;
		
		
		if (m_JackPotValue3 > m_JackPotDataMega) {
			
			m_JackPotValue3 = m_JackPotDataMega/2f;
			
		}
		
		MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue3.ToString("n2"));
		m_JackPotValueSpeed3 = (m_JackPotDataMega - m_JackPotValue3) / m_StartJackPotTime3;
		m_IfStartJackPot3 = true;
		m_StartJackPotGo3 = 0;
		
		
		
	}
	
	#endregion
	
	#region Init
	
	/// <summary>
	/// Must run before any events arrive. It sets up database and sound access and reskins the
	/// three bar images from the mission's resource pack. It then shows the targets directly, with
	/// counters equal to targets so no animation starts, and sets the slider to the current
	/// fraction.
	/// </summary>
	public void InitOneJackPot() {
		
		safeUseDB();
		initSoundEff();
		
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		
		string resName = "OneJackPotBar";
		string missionName = m_myMission.name;
		var texture_21 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, resName, texture_21, "AllPngWH", string.Empty);
		//小圆点的背景图
		BGUp.MakePixelPerfect();
		
		resName = "OneJackPotPro";
		texture_21 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGDown, resName, texture_21, "AllPngWH", string.Empty);
		//小圆点滑动条的背景图
		BGDown.transform.localScale = new Vector3(828, 22, 1);
		
		// Type 1 uses a narrower progress strip and moves the strip and its parent.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1) {
			
			BGDown.transform.localScale = new Vector3(815, 22, 1);
			BGDown.transform.localPosition = new Vector3(4, -236, 1);
			BGDownFather.transform.localPosition = new Vector3(-410, -12, 0);
			
		}
		
		// This mission-specific position is set after the type 1 adjustment, so it overrides it.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FairyForest") {
			
			BGDownFather.transform.localPosition = new Vector3(-445, -17, 0);
			
		}
		
		resName = "OneJackPotHead";
		texture_21 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGOld, resName, texture_21, "AllPngWH", string.Empty);
		BGOld.MakePixelPerfect();
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1) {
		
			BGOld.transform.localPosition = new Vector3(0, -230, 0);
			
		}
		
		if (m_myMission != null) {
			
			m_JackPotDataMini = m_myMission.OneJackPotMinor;
			m_JackPotDataMajor = m_myMission.OneJackPotMajor;
			m_JackPotDataMega = m_myMission.OneJackPotMega;
			
			// Starting the counters at their targets means the next StartMove continues from here
			// instead of restarting at half.
			m_JackPotValue1 = m_JackPotDataMini;
			m_JackPotValue2 = m_JackPotDataMajor;
			m_JackPotValue3 = m_JackPotDataMega;
			OnEndMove();
			m_JackPotValue4 = (float)m_myMission.OneJackPotGo/(float)m_myMission.OneJackPotAll;
			
			DiamondSlide.sliderValue = m_JackPotValue4;
			m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
			
		}
		
	}
	
	/// <summary>
	/// A clip in the mission's resource pack takes precedence over the default clip set in the
	/// inspector.
	/// </summary>
	private void initSoundEff() {
		
		string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectStart") != null) {
			m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectStart");
		}
		else {
			
			m_DiamondStartAudio = DiamondStartAudioDef;
			
		}
		
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectFinish") != null) {
			m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectFinish");
		}
		else {
			
			m_DiamondFinishAudio = DiamondFinishAudioDef;
			
		}
		
	}
	
	private void PlayDiamondFinishEff() {
		
		// Plays only while the effect setting is nonzero and the guard is clear; the returned
		// source is kept so that StopDiamondFinishEff can stop it.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff) {
			
			m_IsPlayedDiamondFinishEff = true;
			m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
			
		}
		
	}
	
	private void PlayDiamondStartEff() {
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff) {
			
			m_IsPlayedDiamondStartEff = true;
			
			m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
			
		}
		
	}
	
	private void StopDiamondFinishEff() {
		
		// Stops the source only if one exists and is still playing.
		if (m_DiamondFinishSource != null && m_DiamondFinishSource.isPlaying) {
			
			m_DiamondFinishSource.Stop();
			
		}
		
	}
	
	private void StopDiamondStartEff() {
		
		if (m_DiamondStartSource != null && m_DiamondStartSource.isPlaying) {
			
			m_DiamondStartSource.Stop();
			
		}
		
	}
	#endregion
	
}
