/*
 * Shows a video-reward button. Its SpeedUp marker appears while an active scene object named
 * "SpeedUp" exists, and it displays V_AdCoins with group separators. A click on the visible marker
 * opens an ad alert with EndVideo as the callback and closes the parent shop alert. EndVideo hides
 * the marker and asks the level database to refresh.
 */
using UnityEngine;

public class VideoCoins2_pre : ViewBase 
{
	public GameObject SpeedUp;
	//视频获得筹码数
	public UILabel CollectLable;
	public GameObject FatherAlert;
	
	// Use this for initialization
	void Start ()
	{
		safeUseDB();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameObject.Find("SpeedUp") && GameObject.Find("SpeedUp").activeSelf)
		{
			// long.Parse throws if V_AdCoins is not a whole number.
			CollectLable.text=long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins).ToString("n0");
			SpeedUp.SetActive(true);
		}else
		{
			SpeedUp.SetActive(false);
		}
	}
	
	void OnClick()
	{
		if(SpeedUp.activeSelf)
		{
			m_ControlMgr.m_PhoneHelper.ClickAdType="1";
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd,"1",gameObject, "EndVideo",true);
			FatherAlert.GetComponent<ShopNew2_pre>().F_ClosedAlert();
		}
	}
	
	void EndVideo()
	{
		SpeedUp.SetActive(false);
		SyncMissionAndPay();
	}
	
	private void SyncMissionAndPay()
	{
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
		
	}
}
