/*
 * Runs the shop alert. Start subscribes to events and requests the shop data. The ShopOk event
 * replaces the loading view with the shop, fills in the wild and double item labels, and shows the
 * chosen panel. F_ShowAlert picks that panel from its parameter, and "0" also marks the player as
 * short of funds, which on close may open an extra ActiveInfoBox alert. Buying deducts diamonds at
 * once, shows a waiting state and asks the shop data to check the purchase. The GetBuyPropResult
 * event then restores the panels and, for result "1", refunds the diamonds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shop_pre : ViewBase,AlertHandler,EventHandler
{
	public GameObject ShopFather;
	public GameObject CoinsLoading;

	public BoxCollider PropWildBox;
	public BoxCollider PropDoubleBox;
	public UISprite PropWildSprite;
	public UILabel PropWildLab;
	public UISprite PropDoubleSprite;

	public GameObject NotEnoughDiam;
	public TweenScale NotEnoughDiamScale;


	public GameObject[] Palnes;
	public UISprite[] Sprites;

	public UILabel[] DoubleValues;
	public UILabel[] DoublePrice;
	public UILabel[] WildValues;
	public UILabel[] WildPrice;

	public GameObject DoubleFather;
	public GameObject DoubleWait;
	public GameObject WildFather;
	public GameObject WildWait;

	/// <summary>
	/// Item lists for ids 1001 (wild labels) and 1002 (double labels); each label array must be at
	/// least as long as its list.
	/// </summary>
	private List<ShopDB.PropItem> m_PropItem1001 = new List<ShopDB.PropItem>();
	private List<ShopDB.PropItem> m_PropItem1002 = new List<ShopDB.PropItem>();

	private int m_ShowShopIndex = 0;
	/// <summary>
	/// Price of the latest purchase, kept so that a "1" result can give it back.
	/// </summary>
	private int m_BuyPropDiam;

	/// <summary>
	/// False only after F_ShowAlert("0"); OnClickClose then checks whether to show the extra alert.
	/// </summary>
	private bool m_IsEnough = true;

	void Start ()
	{
		safeUseDB();

		RegisterEventHandle (EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle (EM_GAMEEVENT.GetBuyPropResult, this);
		RegisterEventHandle (EM_GAMEEVENT.ShopOk, this);

		m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo ();

	}

	public void F_ShowAlert(string Parameter)
	{
		// "0" and "1" both open panel 0, and any other value keeps the current index.
		if(Parameter == "0")
		{
			m_IsEnough = false;
            m_ShowShopIndex = 0;
		}
		else if(Parameter == "1")
		{
			m_ShowShopIndex = 0;
		}
		else if(Parameter == "2")
		{
			m_ShowShopIndex = 1;
		}
		else if(Parameter == "3")
		{
			m_ShowShopIndex = 2;
		}
		else if(Parameter == "4")
		{
			m_ShowShopIndex = 3;
		}
	}

	public void F_ClosedAlert()
	{
		OnClickClose ();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
		
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}

		if(EventId == EM_GAMEEVENT.CheckPay)
		{
			// CheckPay closes the shop with the forgo result and frees the resources tagged
			// "shop".
			UnregisterObjEvent(this);
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("shop",true);
		}

		if(EventId == EM_GAMEEVENT.GetBuyPropResult)
		{
			if(Parameter1 == "0")
			{
				WildWait.SetActive(false);
				WildFather.SetActive(true);
				DoubleWait.SetActive(false);
				DoubleFather.SetActive(true);
			}
			else if(Parameter1 == "1")
			{
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam(m_BuyPropDiam);
				WildWait.SetActive(false);
				WildFather.SetActive(true);
				DoubleWait.SetActive(false);
				DoubleFather.SetActive(true);
			}
		}

		if(EventId == EM_GAMEEVENT.ShopOk)
		{
			ShopFather.SetActive(true);
			CoinsLoading.SetActive(false);
			InitShopValue();
			RefilshShop();
		}
	}

	private void OnClickClose()
	{
		UnregisterObjEvent(this);

		if(m_IsEnough == true)
		{

		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.F_IsDouble(3))
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox,m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(3),null,string.Empty);
			}
		}

		// A user close returns Cancel, while CheckPay returns forgo.
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty,string.Empty);
	}

	private void InitShopValue()
	{
		m_PropItem1001 = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetPropItemByIndex(1001);
		m_PropItem1002 = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetPropItemByIndex(1002);

		for(int i = 0;i<m_PropItem1001.Count;i++)
		{
			WildValues[i].text = m_PropItem1001[i].PropNum.ToString();
			WildPrice[i].text = m_PropItem1001[i].PropDiam.ToString();
		}

		for(int i = 0;i<m_PropItem1002.Count;i++)
		{
			DoubleValues[i].text = m_PropItem1002[i].PropNum.ToString();
			DoublePrice[i].text = m_PropItem1002[i].PropDiam.ToString();
		}
	}

	private void RefilshShop()
	{
		// Only panels 2 and 3 are switched off here, so panels 0 and 1 keep whatever state they
		// had.
		Sprites [2].enabled = false;
		Palnes [2].SetActive (false);

		Sprites [3].enabled = false;
		Palnes [3].SetActive (false);

		Sprites [m_ShowShopIndex].enabled = true;
		Palnes [m_ShowShopIndex].SetActive (true);
	}

	#region ButtonEvent

	private void OnClickCoins3()
	{
		m_ShowShopIndex = 2;
		RefilshShop ();
	}

	private void OnClickCoins4()
	{
		m_ShowShopIndex = 3;
		RefilshShop ();
	}

	private void OnClickBuyWild1()
	{
		BuyWild (0);
	}

	private void OnClickBuyWild2()
	{
		BuyWild (1);
	}

	private void OnClickBuyWild3()
	{
		BuyWild (2);
	}

	private void OnClickBuyWild4()
	{
		BuyWild (3);
	}

	private void OnClickBuyWild5()
	{
		BuyWild (4);
	}

	private void OnClickBuyWild6()
	{
		BuyWild (5);
	}

	private void OnClickBuyDouble1()
	{
		BuyDouble (0);
	}

	private void OnClickBuyDouble2()
	{
		BuyDouble (1);
	}

	private void OnClickBuyDouble3()
	{
		BuyDouble (2);
	}

	private void OnClickBuyDouble4()
	{
		BuyDouble (3);
	}

	private void OnClickBuyDouble5()
	{
		BuyDouble (4);
	}

	private void OnClickBuyDouble6()
	{

		BuyDouble (5);
	}

	private void BuyWild(int index)
	{
		// A price equal to the balance is allowed; a higher price returns with nothing changed.
		// The index must be below the list count.
		if(m_PropItem1001[index].PropDiam > m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim)
		{
			return;
		}

		m_BuyPropDiam = m_PropItem1001 [index].PropDiam;
		// Diamonds are taken before the purchase check. With 50 diamonds and a 20-diamond item,
		// the balance drops to 30, and a "1" result brings it back to 50.
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam (-m_BuyPropDiam);

		WildWait.SetActive(true);
		WildFather.SetActive(false);
		DoubleWait.SetActive(true);
		DoubleFather.SetActive(false);

		m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyProp (m_PropItem1001[index].PropPid,m_PropItem1001[index].PropId);
	}

	private void BuyDouble(int index)
	{
		if(m_PropItem1002[index].PropDiam > m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim)
		{
			return;
		}
		
		m_BuyPropDiam = m_PropItem1002 [index].PropDiam;
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam (-m_BuyPropDiam);

		WildWait.SetActive(true);
		WildFather.SetActive(false);
		DoubleWait.SetActive(true);
		DoubleFather.SetActive(false);
		
		m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyProp (m_PropItem1002[index].PropPid,m_PropItem1002[index].PropId);
	}

	private void OnclickCloseBuyDiam()
	{
		NotEnoughDiam.SetActive (false);
	}
	#endregion
}
