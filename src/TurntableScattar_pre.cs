/*
 * Runs a bonus wheel. An intro effect plays with a sound for 4.5 s, or until OnClickEnd skips it,
 * and then the wheel and its value labels appear. Setting the public m_IfStart flag starts a spin
 * that eases along an arctangent curve to an angle chosen from the stored result. Two seconds
 * after the wheel stops, OnClickClose either credits a prize or plays the position tween in
 * reverse. TurnTableMove reveals the start button on its first call and on each later call returns
 * Cancel and releases the wheel atlas.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurntableScattar_pre :ViewBase ,AlertHandler,EventHandler {
	
	public GameObject EffObj;
	public GameObject EffStart;
	public TweenPosition TurnTableTween;
	public UISprite TurnTableMain;
	public UISprite TurnTableMainSpin;
	public UISprite TurnTableMainSRaw;
	public GameObject TurntableObj;
	public GameObject [] EffList;
	public List<UILabel> TurntableList;
	public Transform TurntablePre;
	public GameObject StartObj;
	
	private float m_EffTimeSound0 = 4.5f;
	private bool m_IfEffSound0 = false;
	private float m_EffTimeSoundGo0 = 0;
	private float m_EffTimeSound1 = 2.0f;
	private bool m_IfEffSound1 = false;
	private float m_EffTimeSoundGo1 = 0;
	private int m_EffInde = 0;
	private List<int> m_TurntableList = new List<int>();
	public float m_dCurveMid  = 7.0f;
	public float m_dCurveParam = 1.0f;
	public float m_dRotateAngle = 3600f;
	public float m_dwRotateTime = 15f;
	private float m_dCurAngle;
	private float m_dTime;
	private float m_dCurveScale;
	private float m_dCurveOffset;
	public bool m_IfStartRotation = false;
	private bool m_IfMoveStart = true;

	public bool m_IfStart = false;
	
	//start music var
	public AudioClip WheelSound;
	private AudioSource m_wheelSound;
	private AudioClip m_IconAudio;//icon audio
	private AudioSource m_IconSource;

	void Start () 
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle(EM_GAMEEVENT.DiamondPoint, this);
		// V_TurntableType picks the intro effect by index; OnClickClose only credits the prize
		// when it is below 3.
		m_EffInde = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType);
		EffList[m_EffInde].SetActive(true);
		
		// Narrow screens, with a ratio of at most 1.65 (4:3 is 1.33, 16:10 is 1.6, but 16:9 is
		// 1.78), get the effect moved down 40 units.
		if((float)m_ControlMgr.m_DBMgr.V_ScreenW/(float)m_ControlMgr.m_DBMgr.V_ScreenH <= 1.65f)
		{
			EffObj.transform.localPosition = new Vector3(0f,-40f,0f);
		}
		string EffName = "Turntable";
		string SpinEffName = "TurntableSpin";
		string RawEffName = "TurntableRow";
		string WheelType = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D spriteTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(WheelType, EffName);
		
		if (null != spriteTexture)
		{
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableMain, EffName, spriteTexture, "AllPngWH", "TurnTable");
			TurnTableMain.transform.localScale = new Vector3(1104, 1093, 1);
		}
		
		Texture2D sRtexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(WheelType, SpinEffName);
		
		if (null != sRtexture)
		{
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableMainSpin, SpinEffName, sRtexture, "AllPngWH", "TurnTable");
			TurnTableMainSpin.MakePixelPerfect();
		}
		
		Texture2D sTtexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(WheelType, RawEffName);
		
		if (null != sTtexture)
		{
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TurnTableMainSRaw, RawEffName, sTtexture, "AllPngWH", "TurnTable");
			TurnTableMainSRaw.MakePixelPerfect();
		}
		
		initSoundEff();
		m_IfEffSound0 = true;
		PlayIconSound();
	}
	
	public void F_ShowAlert(string Parameter)
	{
		safeUseDB();
	}
	
	public void F_ClosedAlert()
	{
		
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			// Escape is ignored while the wheel is open.
			return;
 		}
		else if(EventId == EM_GAMEEVENT.DiamondPoint)
		{
			if(Parameter1 == "1")
			{
				TurnTableTween.Play(false);
			}
		}
	}
	
	void OnClickClose()
	{
		if(m_EffInde<3 && m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 4)
		{
			// The value at index 4 is added and wraps past V_IconFullNum once: 80 + 30 with a full
			// value of 100 leaves 10. The closing tween then waits for a DiamondPoint event
			// carrying "1".
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum += m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarList[4];
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum >= m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum)
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum -= m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum;
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint,"0",null);
			m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.1f);
		}
		else
		{
			TurnTableTween.Play(false);
		}
	}
	
	void Update () 
	{
		if(m_IfStart)
		{
			m_IfStart = false;
			OnClickSpin();
		}
		//删除特效
		if(m_IfEffSound0)
		{
			// OnClickEnd sets the elapsed time to the limit; the check is strictly greater, so the
			// next frame's deltaTime ends the intro.
			m_EffTimeSoundGo0 = m_EffTimeSoundGo0 + Time.deltaTime;
			if(m_EffTimeSoundGo0>m_EffTimeSound0)
			{
				m_EffTimeSoundGo0 = 0f;
				m_IfEffSound0 = false;
				StopIconSound();
				Destroy(EffList[m_EffInde]);
				InitTurntable();
				TurntableObj.SetActive(true);
			}
		}
		//弹出界面
		if(m_IfEffSound1)
		{
			m_EffTimeSoundGo1 = m_EffTimeSoundGo1 + Time.deltaTime;
			if(m_EffTimeSoundGo1>m_EffTimeSound1)
			{
				m_EffTimeSoundGo1 = 1f;
				m_IfEffSound1 = false;
				OnClickClose();
			}
		}
		
		if(m_IfStartRotation)
		{
			m_dTime = m_dTime + Time.deltaTime;
			if(m_dTime <= m_dwRotateTime)
			{
				// The offset makes the angle 0 at t = 0 and the scale makes it reach
				// m_dRotateAngle at t = m_dwRotateTime, with the fastest turn at t = m_dCurveMid.
				// The angle is negated so the wheel turns toward negative z.
				m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
				m_dCurAngle = -m_dCurAngle;
				TurntablePre.localEulerAngles = new Vector3(0f,0f,m_dCurAngle);
			}
			else
			{
				m_IfStartRotation = false;
				m_dTime = 0f;
				m_dCurAngle = 0f;
				m_IfEffSound1 = true;
				if(m_wheelSound!=null&& m_wheelSound.isPlaying == true)
				{
					m_wheelSound.Stop();
				}
				EffStart.SetActive(true);
			}
		}
	}
	
	void TurnTableMove()
	{
		if(m_IfMoveStart)
		{
			m_IfMoveStart = false;
			StartObj.SetActive(true);
		}
		else
		{
			UnregisterObjEvent(this);
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty,string.Empty);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("TurnTable", false);
		}
	}
	
	void InitTurntable()
	{
		m_TurntableList = m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarList;
		for(int i = 0;i<5;i++)
		{
			// Labels 5–9 repeat the same five values as labels 0–4, with "n0" adding group
			// separators.
			TurntableList[i].text = m_TurntableList[i].ToString("n0");
		}
		for(int j = 0;j<5;j++)
		{
			TurntableList[j+5].text = m_TurntableList[j].ToString("n0");
		}
	}
	
	void OnClickEnd()
	{
		m_EffTimeSoundGo0 = m_EffTimeSound0;
	}
	
	void OnClickSpin()
	{
		StartObj.SetActive(false);
		//此处之前已经处理过，掉落数据和是否中奖；
		int SpinResult = m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
		// Each result step moves the stop back 36 degrees, a tenth of a turn. With 3600 and result
		// 4 the target is 3636. Since atan(-7) ≈ -1.429 and atan(8) ≈ 1.446, the scale is 3636 /
		// 2.875 ≈ 1265.
		m_dRotateAngle = m_dRotateAngle + 180 - SpinResult*36;
		m_IfStartRotation = true;
		m_dCurveOffset = Mathf.Atan(-m_dCurveMid/m_dCurveParam);
		m_dCurveScale = m_dRotateAngle/(Mathf.Atan((m_dwRotateTime - m_dCurveMid)/m_dCurveParam)-m_dCurveOffset);
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound,false);
		}
	}
	
	//声音
	//初始化特效音效
	void initSoundEff(){
		string WheelType = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (null != m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(WheelType, "TurntableSound"))
		{
			m_IconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(WheelType, "TurntableSound");
		}
		else{
			m_IconAudio = null;
		}
	}
	//播放图标动画时的声音
	private void PlayIconSound(){
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_IconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio,false);
		}
	}
	//停止
	void StopIconSound(){
		if(m_IconSource!=null&& m_IconSource.isPlaying == true){
			m_IconSource.Stop();
		}
	}
}
