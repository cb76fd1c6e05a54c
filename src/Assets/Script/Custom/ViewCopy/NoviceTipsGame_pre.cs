/*
 * Runs an in-game tutorial as a chain of one-shot timers in Update. F_Init dims Background and
 * shows SpinLab, and 5 seconds later it shows the spin prompt by moving SpinBox to z -130 and
 * enabling Anim1. OnSpin moves SpinBox back to z -1 and hides the prompt. OnSpinOK starts a
 * 4-second wait, then SpiningLab shows for 5 seconds, then HomeLab for 5 seconds, then EndHome
 * brings the home buttons forward, shows Anim2 and writes the tutorial flags. Tracking events go
 * to m_PhoneHelper only while V_NoviceTips is 0 and the level is 1.
 */
using UnityEngine;

public class NoviceTipsGame_pre : ViewBase
{
	public GameObject NoviceBG;
	public GameObject SpinLab;
	public GameObject SpiningLab;
	public GameObject HomeLab;
	public GameObject DiamondNotice;
	public GameObject TellersNotice;
	public GameObject NewNotice;
	public GameObject EnterSound;
	public GameObject Anim0A;
	public GameObject Anim0B;
	public GameObject Anim0_Obj;
	public GameObject Anim1;
	public GameObject Anim1_Obj;
	public GameObject Anim2;
	public GameObject Anim2_Obj;
	public GameObject Background;
	public GameObject PropBackground;
	public GameObject SpinBox;
	public GameObject AddBox;
	public GameObject ReduceBox;
	public GameObject CoinPic;
	public GameObject BackHome;
	public GameObject BackHomeRace;
	public GameObject BackHome1;
	public GameObject BackHome2;
	public RaceingPanel_pre raceScr;

	/// <summary>
	/// Set only by F_Init; Start skips the bar-specific notices when it is true, so F_Init has to
	/// run before Start to suppress them.
	/// </summary>
	private bool m_IfNewNotice = false;
	/// <summary>
	/// Each flag/elapsed/limit triple below is a one-shot timer: while the flag is set, Update adds
	/// deltaTime, and once elapsed exceeds the limit it zeroes elapsed, clears the flag and runs
	/// the next step.
	/// </summary>
	private bool m_delay = false;
	private float m_delayTimeGo = 0;
	private float m_delayTime = 5;
	private bool m_delay2 = false;
	private float m_delayTimeGo2 = 0;
	private float m_delayTime2 = 5;
	private bool m_delay2A = false;
	private float m_delayTimeGo2A = 0;
	private float m_delayTime2A = 5;
	private bool m_delay3 = false;
	private float m_delayTimeGo3 = 0;
	private float m_delayTime3 = 5;
	private bool m_delayAdd = false;
	private float m_delayAddTimeGo = 0;
	private float m_delayAddTime = 0.5f;
	private bool m_delayMinus = false;
	private float m_delayMinusTimeGo = 0;
	private float m_delayMinusTime = 0.5f;
	private bool m_IfDelaySpinOk = false;
	private float m_delaySpinOkGo = 0;
	private float m_delaySpinOk = 4f;

	public void F_Init ()
	{
		safeUseDB ();
		m_IfNewNotice = true;
		// Sets Background to z -80 and sets the first UISprite found on it or its children to
		// alpha 0.3, keeping that sprite's colour.
		Background.transform.localPosition = new Vector3 (Background.transform.localPosition.x, Background.transform.localPosition.y, -80);
		Color SetColor = Background.GetComponentInChildren<UISprite> ().color;
		Background.GetComponentInChildren<UISprite> ().color = new Color (SetColor.r, SetColor.g, SetColor.b, 0.3f);
		SpinLab.SetActive (true);
		// Starts the 5-second timer that ends the intro and shows the spin prompt.
		m_delay2 = true;
	}
	void Start ()
	{
		if (!m_IfNewNotice) {
			safeUseDB ();
			// The notice shown depends on V_DiamondBarName; any other name shows neither notice.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar") {
				DiamondNotice.SetActive (true);
			} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar") {
				TellersNotice.SetActive (true);
			} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar") {
				// ArcticBar reuses the TellersNotice object, shifted 70 units along local x.
				TellersNotice.transform.localPosition = new Vector3 (TellersNotice.transform.localPosition.x + 70, TellersNotice.transform.localPosition.y, TellersNotice.transform.localPosition.z);
				TellersNotice.SetActive (true);
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_EnterSound != string.Empty) {
				EnterSound.SetActive (true);
			}
		}
	}
	public void OnMinusOK ()
	{
		Anim0_Obj.SetActive (false);
		SpinBox.transform.localPosition = new Vector3 (SpinBox.transform.localPosition.x, SpinBox.transform.localPosition.y, -130);
		Anim1.SetActive (true);
		// Each tracking pair sends a step count of 1 and then the current points from
		// V_GetNowPoint.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("9_ClickSpin", "TutorialStep", "Tutorial", 1);
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("9_ClickSpinCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
		}
	}
	public void OnAddOK ()
	{
		// Adding and reducing lead to the same spin prompt.
		OnMinusOK ();
	}
	void Update ()
	{
		if (m_delay) {
			m_delayTimeGo += Time.deltaTime;
			if (m_delayTimeGo > m_delayTime) {
				m_delayTimeGo = 0;
				m_delay = false;
				EndHome ();
			}
		}
		// Set by F_Init.
		if (m_delay2) {
			m_delayTimeGo2 += Time.deltaTime;
			if (m_delayTimeGo2 > m_delayTime2) {
				m_delayTimeGo2 = 0;
				m_delay2 = false;
				NoviceBG.SetActive (false);
				SpinLab.SetActive (false);
				OnAddOK ();
			}
		}
		// Set when the spin-result wait ends; after 5 more seconds, it hands over to EndBigWin.
		if (m_delay2A) {
			m_delayTimeGo2A += Time.deltaTime;
			if (m_delayTimeGo2A > m_delayTime2A) {
				m_delayTimeGo2A = 0;
				m_delay2A = false;
				SpiningLab.SetActive (false);
				EndBigWin ();
			}
		}
		// Set by EndBigWin; 5 seconds later, it finishes through OnClickOK. From OnSpinOK to
		// EndHome is therefore at least 4 + 5 + 5 = 14 seconds.
		if (m_delay3) {
			m_delayTimeGo3 += Time.deltaTime;
			if (m_delayTimeGo3 > m_delayTime3) {
				m_delayTimeGo3 = 0;
				m_delay3 = false;
				OnClickOK ();
			}
		}
		if (m_delayAdd) {
			m_delayAddTimeGo += Time.deltaTime;
			if (m_delayAddTimeGo > m_delayAddTime) {
				m_delayAddTimeGo = 0;
				m_delayAdd = false;
				ReduceBox.transform.localPosition = new Vector3 (ReduceBox.transform.localPosition.x, ReduceBox.transform.localPosition.y, -130);
				Anim0B.SetActive (true);
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
					
				}
			}
		}
		if (m_delayMinus) {
			m_delayMinusTimeGo += Time.deltaTime;
			if (m_delayMinusTimeGo > m_delayMinusTime) {
				m_delayMinusTimeGo = 0;
				m_delayMinus = false;
				SpinBox.transform.localPosition = new Vector3 (SpinBox.transform.localPosition.x, SpinBox.transform.localPosition.y, -130);
				Anim1.SetActive (true);
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
					
				}
			}
		}
		// Set by OnSpinOK; after 4 seconds, it re-dims the background and shows the spinning
		// label.
		if (m_IfDelaySpinOk) {
			m_delaySpinOkGo += Time.deltaTime;
			if (m_delaySpinOkGo > m_delaySpinOk) {
				m_delaySpinOkGo = 0;
				m_IfDelaySpinOk = false;
				Color SetColor = Background.GetComponentInChildren<UISprite> ().color;
				Background.GetComponentInChildren<UISprite> ().color = new Color (SetColor.r, SetColor.g, SetColor.b, 0.3f);
				m_delay2A = true;			
				NoviceBG.SetActive (true);	
				SpiningLab.SetActive (true);
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("10_SpinResult", "TutorialStep", "Tutorial", 1);
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("10_SpinResultCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
				}
			}
		}
	}
	void EndBigWin ()
	{
		SpiningLab.SetActive (false);
		HomeLab.SetActive (true);
		m_delay3 = true;
	}
	public void OnSpin ()
	{
		// Moves SpinBox back from the z -130 that OnMinusOK gave it.
		SpinBox.transform.localPosition = new Vector3 (SpinBox.transform.localPosition.x, SpinBox.transform.localPosition.y, -1);
		Anim1.SetActive (false);
	}
	public void OnSpinOK ()
	{
		// A second call during the wait does not restart it, because the elapsed time is not reset
		// here.
		m_IfDelaySpinOk = true;
	}
	void OnClickOK ()
	{
		EndHome ();
	}
	void EndHome ()
	{
		// Leaves the background at alpha 0.5, lighter than the 0.3 used during the tutorial steps.
		Color SetColor = Background.GetComponentInChildren<UISprite> ().color;
		Background.GetComponentInChildren<UISprite> ().color = new Color (SetColor.r, SetColor.g, SetColor.b, 0.5f);
		BackHome.transform.localPosition = new Vector3 (BackHome.transform.localPosition.x, BackHome.transform.localPosition.y, -70);
		BackHomeRace.transform.localPosition = new Vector3 (BackHomeRace.transform.localPosition.x, BackHomeRace.transform.localPosition.y, -70);
		Background.transform.localPosition = new Vector3 (Background.transform.localPosition.x, Background.transform.localPosition.y, -60);
		PropBackground.transform.localPosition = new Vector3 (Background.transform.localPosition.x, Background.transform.localPosition.y, 60);
		HomeLab.SetActive (false);
		NoviceBG.SetActive (false);
		Anim2.SetActive (true);
		// Resetting V_IfNoviceTipsThird to 0 is what makes NoviceTipsScence_pre.Start take its
		// collect-bonus path next time.
		m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird = 0;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFourth = 0;
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("11_AfterTutorial", "TutorialStep", "Tutorial", 1);
			m_ControlMgr.m_PhoneHelper.GetEventTrack ("11_AfterTutorialCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
		}
	}
}
