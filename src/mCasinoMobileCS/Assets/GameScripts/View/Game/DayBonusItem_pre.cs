/*
 * Draws one day of a five-day bonus row. Start reads how many days the player has collected and
 * styles this item as collected, collectable or pending. It then fills the day and coins labels
 * from string ids.
 */
using UnityEngine;

public class DayBonusItem_pre : ViewBase {
	
	public UISprite BackGround;
	public UISprite Collected;
	public UISprite GoldDay;
	public UILabel DayNumStr;
	public UILabel BonusStr;
	public UILabel CoinsStr;
	/// <summary>
	/// Position of this item in the row, from 1 to 5, set per instance; item 1 uses its own
	/// background sprites.
	/// </summary>
	public int DayNum = 1;
	private int m_CollectDay;
	
	private string m_notCollect = "DefaultBg";
	private string m_CanCollect = "CanCollectBg";
	private string m_notCollectFirst = "DefaultBgFirst";
	private string m_CanCollectFirst = "CanCollectBgFirst";

	void Start () {
		
		safeUseDB ();
		
		ShowDayBonusInfo();
		ShowCanGetGold();
		
		DayNumStr.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById(10043), DayNum);
		CoinsStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(10044);
	}
	
	private void ShowDayBonusInfo() {
		m_CollectDay = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.day;
		// With 2 days collected, days 1 and 2 show as collected, day 3 as collectable and days 4
		// and 5 as pending. From 5 collected on, day 5 stays collectable and the others show as
		// collected.
		if(m_CollectDay < 5){
			if(m_CollectDay >= DayNum){
				ShowCollected();
			} else if (m_CollectDay+1 == DayNum) {
				ShowCanCollect();
			} else {
				ShowNotCollect();
			}
		} else { 
			if(DayNum == 5){
				ShowCanCollect();
			} else {
				ShowCollected();
			}
		}
	}
	
	private void ShowCollected() {
		ShowBGImg(false);
		// Only the collected state tints the background grey; the other states leave its color
		// unchanged.
		BackGround.color = new Color(0.5019608f,0.5019608f,0.5019608f);
		Collected.enabled = true;
		BonusStr.enabled = false;
		CoinsStr.enabled = false;
	}

	private void ShowCanCollect() {
		ShowBGImg(true);
		Collected.enabled = false;
		BonusStr.enabled = true;
		CoinsStr.enabled = true;
	}
	
	private void ShowNotCollect() {
		ShowBGImg(false);
		Collected.enabled = false;
		BonusStr.enabled = true;
		CoinsStr.enabled = true;
	}
	
	private void ShowBGImg(bool canCollect) {
		if(DayNum == 1){
			if(canCollect){
				BackGround.spriteName = m_CanCollectFirst;
			} else {
				BackGround.spriteName = m_notCollectFirst;
			}
		} else {
			if(canCollect){
				BackGround.spriteName = m_CanCollect;
			} else {
				BackGround.spriteName = m_notCollect;
			}
		}
	}
	
	
	private void ShowCanGetGold() {
	}
}
