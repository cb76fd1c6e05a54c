/*
 * One day slot in the sign-in row. It shows normal and VIP diamond, prop-type and prop-amount
 * values plus a "month/day" label. An overlay marks signed days, a "today" background marks today,
 * and a hand pointer appears while today is unsigned. Earlier days get the old background.
 * Clicking today's unsigned slot hides the hand and sends OnClickToday to the parent once.
 */
using UnityEngine;

public class DayBonus_Btn_pre : ViewBase
{
	public UISprite DayBonusBG;
	public UISprite DayBonusBGOld;
	public UISprite DayBonusBGZhe;
	public UILabel DayBonusLab;
	public GameObject Hand;
	private GameObject m_DayBonusFather;

	public UILabel DiamLab;
	public UISprite PTypeSprite;
	public UILabel PValueLab;

	public UILabel VipDiamLab;
	public UISprite VipPTypeSprite;
	public UILabel VipPValueLab;

	private bool m_IfBg;
	private bool m_IfYes;

	void Start()
	{
		safeUseDB();
	}
	public void InitDayBonusBtn(int index,int day,bool IfYes,int Month,bool IfBg,int diam,int pType,int pValue,int Vipdiam,int VippType,int VippValue,GameObject father)
	{
		DiamLab.text = diam.ToString() + "x";
		// The prop type number is used directly as the sprite name; for example, 3 gives "3".
		PTypeSprite.spriteName = pType.ToString();
		PValueLab.text = pValue.ToString() + "x";

		VipDiamLab.text = Vipdiam.ToString() + "x";
		VipPTypeSprite.spriteName = VippType.ToString();
		VipPValueLab.text = VippValue.ToString() + "x";

		m_IfBg = IfBg;
		m_IfYes = IfYes;
		DayBonusLab.text = Month.ToString()+ "/" + day.ToString();
		if(IfYes)
		{
			DayBonusBGZhe.enabled = true;
		}
		if(IfBg)
		{
			if(IfYes)
			{
				DayBonusBG.spriteName = "today";
			}
			else
			{
				Hand.SetActive(true);
				DayBonusBG.spriteName = "today";
			}
		}
		else if(day < m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.DayBonusDay)
		{
			// Days before the player's current day get the old background.
			DayBonusBGOld.enabled = true;
		}
		m_DayBonusFather = father;
	}
	public void SetYes()
	{
		DayBonusBGZhe.enabled = true;
	}
	void Update()
	{
	}
	void OnClickToday()
	{
		// The guard means only the first click on today's unsigned slot reaches the parent.
		if(m_IfBg && !m_IfYes)
		{
			m_IfYes = true;
			Hand.SetActive(false);
			// With default SendMessage options, the parent must have an OnClickToday receiver.
			m_DayBonusFather.SendMessage("OnClickToday");
		}
	}
}
