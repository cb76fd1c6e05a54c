/*
 * Drives an ad-for-coins button and a More link from game events. MoneyNotEnoughAd toggles
 * SpeedUp, and ReceiveVideo777 shows More and caches its image. A click opens the ad alert, and
 * EndVideo hides the button and requests fresh 777 info.
 */
using UnityEngine;
using Facebook;

public class VideoCoins_pre : ViewBase, EventHandler {
	
	public GameObject SpeedUp;
	public GameObject MoreObj;		//more
	
	void Start () {
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.MoneyNotEnoughAd, this);
		RegisterEventHandle (EM_GAMEEVENT.ReceiveVideo777, this);
	}
	
	void Update () {}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
		switch (EventId) {
			case EM_GAMEEVENT.MoneyNotEnoughAd: {
				// Parameter "6" shows the ad button and hides More, "1" hides the button, and any
				// other value changes nothing.
				if(Parameter1 == 6.ToString()){
					SpeedUp.SetActive(true);
					if(MoreObj != null){
						MoreObj.SetActive(false);
					}
				}else if(Parameter1 == 1.ToString()){
					SpeedUp.SetActive(false);
				}
				break;
			}
			case EM_GAMEEVENT.ReceiveVideo777: {
				if(Parameter1 == "0"){
					if(m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_If777){
						// More appears only while the ad button is hidden, so this path never
						// shows the two together.
						if(MoreObj != null && !SpeedUp.activeSelf){
							MoreObj.SetActive(true);
						}
						string FromWhere = m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_777Img;
						// The hashed Quit/ path is downloaded only when missing; the callback is
						// empty, so caching the file is the only effect.
						string Image = "Quit/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(FromWhere);
						if(FromWhere != string.Empty){
							if(!m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(Image)){
								m_ControlMgr.m_ResHelper.F_DownLoadFile(FromWhere,Image,DownFinsh_CallBack);
							}
						}
					}
				}
				break;
			} 
		}
	}

	private void DownFinsh_CallBack(string xml) {}
	
	void OnClick () {
		if(SpeedUp.activeSelf){
			m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", gameObject,"EndVideo", true);
		}
	}
	
	void OnClickMore () {
		m_ControlMgr.m_PhoneHelper.F_GotoGolgleShop (m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Url777);
		if(MoreObj != null){
			MoreObj.SetActive(false);
		}
	}
	
	void EndVideo () {
		SpeedUp.SetActive (false);
		SyncMissionAndPay ();
	}

	void SyncMissionAndPay () {
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info ();
	}
}
