/*
 * Runs the scene-level tutorial and picks one of two paths in Start from V_IfNoviceTipsThird. When
 * it is 0 (as NoviceTipsGame_pre.EndHome leaves it), BonusLab shows for 6 seconds, then CollectBox
 * is moved to z -90 with the Anim1 prompt. OnClickCollectOKDelay then waits 5 seconds before
 * OnClickCollectBonus sets the flag to 1 and calls CheckNeedShowOtherWin. Otherwise WelcomeLab
 * shows for 6 seconds, then comes either the welcome-gold alert (when V_IFNoviceShow is set) or
 * GameLab. GameLab shows for 6 seconds and then OnClickCollectOK, which restores positions and
 * sends NewPlayerNotice.
 */
using UnityEngine;

public class NoviceTipsScence_pre : ViewBase
{
	public GameObject NoviceBG1;
	public GameObject NoviceBG2;
	public ScenceView MyScenceView;
	public TypewriterEffect WelWrate;
	public BoxCollider BoxWelcome;
	public GameObject FirstNew;
	public GameObject SecondNew;
	public GameObject WelcomeAlert;
	public GameObject WelcomeLab;
	public GameObject GameLab;
	public GameObject BonusLab;
	public UILabel InfoLab1;
	public GameObject Anim1;
	public GameObject Anim1_Obj;
	public GameObject Anim2;
	public GameObject Anim2_Obj;
	public GameObject Background;
	public GameObject Background2;
	public GameObject CollectBox;
	public GameObject CollectCoins;
	/// <summary>
	/// Each flag/elapsed/limit triple is a one-shot timer that Update advances by deltaTime and
	/// fires once when elapsed passes the limit.
	/// </summary>
	private bool m_IfDelay = false;
	private float m_DealyTimeGo = 0;
	private float m_DealyTime = 6;
	private bool m_IfDelayA = false;
	private float m_DealyTimeGoA = 0;
	private float m_DealyTimeA = 3;
	private bool m_IfDelay2 = false;
	private float m_DealyTimeGo2 = 0;
	private float m_DealyTime2 = 5;
	private bool m_IfDelay3 = false;
	private float m_DealyTimeGo3 = 0;
	private float m_DealyTime3 = 6;
	private bool m_IfDelay4 = false;
	private float m_DealyTimeGo4 = 0;
	private float m_DealyTime4 = 6;
	void Start ()
	{
		safeUseDB ();
		// 0 selects the collect-bonus path; any other value selects the welcome path.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0) {
			SecondNew.SetActive (true);
			Background.transform.localPosition = new Vector3 (Background.transform.localPosition.x, Background.transform.localPosition.y, -80);
			m_IfDelay3 = true;
			BonusLab.SetActive (true);
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("11_CollectBonus", "TutorialStep", "Tutorial", 1);
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("11_CollectBonusCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
			}
		} else {
			FirstNew.SetActive (true);
			// Starts the 6-second welcome timer.
			OnClickStart ();
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("2_EnterGame", "TutorialStep", "Tutorial", 1);
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("2_EnterGameCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
			}
		}
	}
	void OnClickLab ()
	{
		// Setting elapsed to the limit makes the >= check in Update pass on the next frame, so a
		// click cuts the welcome short while m_IfDelay is set.
		m_DealyTimeGo = m_DealyTime;
		WelWrate.EndWrite ();
	}
	void Update ()
	{
		if (m_IfDelayA) {
			m_DealyTimeGoA += Time.deltaTime;
			if (m_DealyTimeGoA > m_DealyTimeA) {
				m_IfDelayA = false;
				m_DealyTimeGoA = 0;
				NoviceBG1.SetActive (true);
				// Reached 3 seconds after OnClickCollectCoins closes the alert.
				AfterCollectCoins ();
			}
		}
		if (m_IfDelay) {
			m_DealyTimeGo += Time.deltaTime;
			if (m_DealyTimeGo >= m_DealyTime) {
				m_IfDelay = false;
				m_DealyTimeGo = 0;
				BoxWelcome.enabled = false;
				WelcomeLab.SetActive (false);
				// The flag is cleared here, so the welcome-gold alert shows only once.
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFNoviceShow) {
					NoviceBG1.SetActive (false);
					m_ControlMgr.m_DBMgr.m_LvDB.V_IFNoviceShow = false;
					// Fills text 10240 with V_NoviceGold.
					InfoLab1.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10240), m_ControlMgr.m_DBMgr.m_LvDB.V_NoviceGold);
					WelcomeAlert.SetActive (true);
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
						m_ControlMgr.m_PhoneHelper.GetEventTrack ("3_WelcomeBonus", "TutorialStep", "Tutorial", 1);
						m_ControlMgr.m_PhoneHelper.GetEventTrack ("3_WelcomeBonusCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
					}
				} else {
					AfterCollectCoins ();
				}
			}
		}
		if (m_IfDelay3) {
			m_DealyTimeGo3 += Time.deltaTime;
			if (m_DealyTimeGo3 > m_DealyTime3) {
				m_IfDelay3 = false;
				m_DealyTimeGo3 = 0;
				BonusLab.SetActive (false);
				NoviceBG2.SetActive (false);
				CollectBox.transform.localPosition = new Vector3 (CollectBox.transform.localPosition.x, CollectBox.transform.localPosition.y, -90);
				Anim1.SetActive (true);
				// After 6 seconds of BonusLab, CollectBox is moved to z -90 with its prompt.
				CollectBox.GetComponent<CollectBox_pre> ().F_NoviceError ();
			}
		}
		if (m_IfDelay2) {
			m_DealyTimeGo2 += Time.deltaTime;
			if (m_DealyTimeGo2 > m_DealyTime2) {
				m_IfDelay2 = false;
				m_DealyTimeGo2 = 0;
				// Reached 5 seconds after OnClickCollectOKDelay.
				OnClickCollectBonus ();
			}
		}
		if (m_IfDelay4) {
			m_DealyTimeGo4 += Time.deltaTime;
			if (m_DealyTimeGo4 > m_DealyTime4) {
				m_IfDelay4 = false;
				m_DealyTimeGo4 = 0;
				NoviceBG1.SetActive (false);
				GameLab.SetActive (false);
				// Reached 6 seconds after AfterCollectCoins shows GameLab.
				OnClickCollectOK ();
			}
		}
	}
	void OnClickClosed ()
	{
		m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
		// Deactivating this object also stops its Update, so any pending timers stop firing.
		gameObject.SetActive (false);
	}
	void OnClickStart ()
	{
		WelcomeLab.SetActive (true);
		m_IfDelay = true;
	}
	void AfterCollectCoins ()
	{
		GameLab.SetActive (true);
		// Starts the 6-second timer that hides GameLab and calls OnClickCollectOK.
		m_IfDelay4 = true;
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
		}
	}
	public void OnClickCollect ()
	{
		Color SetColor = Background2.GetComponentInChildren<UISprite> ().color;
		// Background2 goes to alpha 0.3 here and to 0.4 in OnClickCollectNot.
		Background2.GetComponentInChildren<UISprite> ().color = new Color (SetColor.r, SetColor.g, SetColor.b, 0.3f);
		Anim1.SetActive (false);
	}
	public void OnClickCollectNot ()
	{
		Color SetColor = Background2.GetComponentInChildren<UISprite> ().color;
		Background2.GetComponentInChildren<UISprite> ().color = new Color (SetColor.r, SetColor.g, SetColor.b, 0.4f);
	}
	public void OnClickCollectBonus ()
	{
		Anim1.SetActive (false);
		SecondNew.SetActive (false);
		// Marking the step done makes Start choose the welcome path from then on.
		m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird = 1;
		MyScenceView.CheckNeedShowOtherWin ();
	}
	public void OnClickCollectOK ()
	{
		Color SetColor = Background.GetComponentInChildren<UISprite> ().color;
		Background.GetComponentInChildren<UISprite> ().color = new Color (SetColor.r, SetColor.g, SetColor.b, 0.4f);
		// Puts CollectBox and Background back to z -1 and z -60 after the earlier z -90 and z -80.
		CollectBox.transform.localPosition = new Vector3 (CollectBox.transform.localPosition.x, CollectBox.transform.localPosition.y, -1);
		Background.transform.localPosition = new Vector3 (Background.transform.localPosition.x, Background.transform.localPosition.y, -60);
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.NewPlayerNotice, "0", "1");
	}
	public void OnClickCollectOKDelay ()
	{
		// The bonus step is completed 5 seconds later by OnClickCollectBonus; the box is lowered
		// and the prompt hidden right away.
		m_IfDelay2 = true;
		Anim1.SetActive (false);
		CollectBox.transform.localPosition = new Vector3 (CollectBox.transform.localPosition.x, CollectBox.transform.localPosition.y, -1);
	}
	void OnClickCollectCoins ()
	{
		m_IfDelayA = true;
		WelcomeAlert.SetActive (false);
		// Passes the welcome gold amount and "true" with the OnlyAddCoinAdmin event; the tutorial
		// continues after the 3-second m_IfDelayA timer.
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_NoviceGold, "true");
	}
}
