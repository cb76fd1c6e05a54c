/*
 * Runs a watch-video-for-coins button inside a level-up popup. The button is shown only while an
 * active scene object named SpeedUp exists.
 */
using UnityEngine;

public class VideoCoins3_pre : ViewBase {
	
	public GameObject SpeedUp;
	public GameObject CoverAlert;
	public GameObject FatherAlert;
	
	void Start () {
		safeUseDB ();
	}

	void Update () {
		if(GameObject.Find("SpeedUp") != null && GameObject.Find("SpeedUp").activeSelf){
			SpeedUp.SetActive(true);
		} else {
			SpeedUp.SetActive(false);
		}
	}

	public void OnClick () {
		if(SpeedUp.activeSelf){
			CoverAlert.SetActive(true);
			
			// The reward is the level-up bonus, written as text into both the settings store and
			// the level store. The ad alert is then queued 2 seconds later with EndVideo as its
			// callback, and the level-up popup closes.
			m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString();
			m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString();
			UnityEngine.Debug.LogError("广告奖励金币：" + m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins);
			
			m_ControlMgr.m_PhoneHelper.ClickAdType = "3";
			m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoneyNotEnoughAd, 2.0f, "1", gameObject, "EndVideo");
			FatherAlert.GetComponent<PlayerLevelUpNew_pre>().OnClickclose();
		}
	}
	
	void EndVideo () {
		SyncMissionAndPay ();
	}
	
	void SyncMissionAndPay () {
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info ();
	}
}
