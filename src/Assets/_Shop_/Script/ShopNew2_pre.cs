/*
 * Runs the coin shop popup. Start registers for shop and payment events, asks ShopDB for its
 * contents and shows a loading spinner. The ShopOk event fills the panel from ShopDB and hands a
 * comma-separated list of product ids to the phone helper. Purchases go from OnSelItem to the
 * phone helper, with a spinner that PayOver or a 30-second timer removes. Textures swapped in
 * under the "shop" tag are deleted on close or on CheckPay.
 */
using System;
using System.IO;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ShopNew2_pre : ViewBase,
	AlertHandler, EventHandler
{
	public UILabel CollectGoldLabel;
	public GameObject CollectPlane;
	public UILabel ShopTitle;
	public GameObject ShopFather;
	public GameObject CoinsLoading;
	public GameObject backgroundObject;
	public UILabel[] CoinsAll;
	public UILabel[] CoinsPrice;
	public UILabel[] CoinsVip;
	public UILabel[] CoinsAllOld;
	public UILabel[] CoinsExtra;
	public UILabel LevelValue2;
	public UILabel LevelValue;
	public UISprite Level;
	
	
	public ShopItem_pre Item1;
	public ShopItem_pre Item2;
	public ShopItem_pre Item3;
	public ShopItem_pre Item4;
	public ShopItem_pre Item5;
	public ShopItem_pre Item6;
	public UISprite ShopBackImg;
	
	private ShopDB.ShopItem m_ItemInfo;
	private XmlDocument m_xmlDoc = new XmlDocument();
	
	//记录购买状态
	private bool m_IsEnough = true;
	private List<string> m_ItemPid = new List<string>();
	private List<ShopDB.DiamItem> m_DiamInfo = new List<ShopDB.DiamItem>();
	private string m_BackImg = string.Empty;
	
	private void Start()
	{
		safeUseDB();
		
		//注册消息
		RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);
		RegisterEventHandle(EM_GAMEEVENT.ShopOk, this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
		
		//初始化商店信息 
		m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo();
		
		//设办加定中子
		CoinsLoading.SetActive(true);
		backgroundObject.SetActive(false);
	}
	
	#region Alert回调
	//设置弹出框参数
	public void F_ShowAlert(string Parameter)
	{
		if(Parameter == "0")
		{
			m_IsEnough = false;
		}
		else
		{
		}
	}

	//弹出框关闭
	public void F_ClosedAlert()
	{
		OnClickClose();
	}
	#endregion
	#region Event事件
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1,string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
		   
		}
		//IAP响应信息
		else if(EventId == EM_GAMEEVENT.CheckPay)
		{
			// A CheckPay event closes the shop as abandoned: it stops listening, reports forgo and
			// frees the shop textures before possibly opening the not-enough-coins box.
			UnregisterObjEvent(this);
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("shop",true);
			if(m_ControlMgr.m_WebHelper.m_ifShop == 1)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox,null,null,string.Empty,true);
			}
		}
		else if(EventId == EM_GAMEEVENT.ShopOk)
		{
			if(!string.IsNullOrEmpty(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins))
			{
				CollectPlane.SetActive(true);
				// V_ShopCoins is a numeric string; for example "1234567" shows as 1,234,567 under
				// the n0 format of the current culture.
				CollectGoldLabel.text = long.Parse(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins).ToString("n0");
			}
			else
			{
				CollectPlane.SetActive(false);
			}
				
			// A nonzero extra bonus uses the second background and leaves the title label
			// untouched; otherwise the title text is chosen from m_IsEnough, V_ShopDesc and two
			// string ids.
			if(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
			{
				ShopBackImg.spriteName = "ShopBG2";
			}
			else
			{
				ShopTitle.enabled = true;
				ShopBackImg.spriteName = "ShopBG";
				//不够买，自助获得金币
				if(m_IsEnough)
				{
					ShopTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60062);
				}
				else if(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc != string.Empty)
				{
					ShopTitle.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc;
				}
				else
				{
					ShopTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60067);
				}
			}
			
				
			ShopFather.SetActive(true);
			CoinsLoading.SetActive(false);
			
			LevelValue.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString("n0");
			LevelValue.enabled = true;
			LevelValue2.enabled = true;
			Level.enabled = true;
			
			//设置参数
			string ItemPids = string.Empty;

			InitShopValue();
			IsShopImgExit();
			SetPopIsSelect();
			
			// Builds the id string: each diamond id followed by a comma, then shop items 1 to
			// V_ShopItemNum separated by commas; with diamond id D1 and items p1, p2 it becomes
			// "D1,p1,p2".
			for(int i = 0, Max = m_DiamInfo.Count; i < Max; ++ i)
			{
				ItemPids += m_DiamInfo[i].DiamPid;
				ItemPids += ",";
			}
			
			for(int i = 1, Max = (int)m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum;i <= Max; ++ i)
			{
				m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
				if(m_ItemInfo != null)
				{
					ItemPids += m_ItemInfo.Pid;
					if(i < Max)
					{
						ItemPids += ",";
					}
				}
			}
			
			//初始化Pid
			m_ControlMgr.m_PhoneHelper.F_InitShopItem(ItemPids);
			
		}
		else if(EventId == EM_GAMEEVENT.PayOver)
		{
			DisableLoading();
		}
	}
	#endregion

	#region 点击操作
	//点击领取
	void OnClickCollect()
	{
		//领取
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMallFreeCoins",null,GetBonus_CallBackEff,true);
		// The pending coins and the panel are cleared right after the request is sent, without
		// waiting for the reply; the gold itself is added only in GetBonus_CallBackEff when the
		// server reports success.
		m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins = null;
		CollectPlane.SetActive(false);
		m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = "false";
	}
	
	//领取金币回调
	void GetBonus_CallBackEff(string xml)
	{
		Debug.Log("点击金币StartFacebookBonus_CallBackEff:"+ xml);
		m_xmlDoc.XmlResolver = null;
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("root/result");
		// Only a root/result node whose suc attribute is "true" grants gold; any other reply
		// changes nothing here.
		if(info != null && info.Attributes["suc"].Value == "true")
		{
			long GetGold = long.Parse(info.Attributes["gold"].Value);
			long GetDiamond = long.Parse(info.Attributes["plg"].Value);
			// The second event argument is "false" when a GameView sits on the object named Camera
			// and "true" otherwise; the player points change the same way in both cases.
			if(GameObject.Find("Camera").GetComponent<GameView>() != null)
			{
				Debug.Log("当前是游戏场景");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,GetGold.ToString(),"false");
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(GetGold);
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,GetGold.ToString(),"true");
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(GetGold);
			}
			
		}
	}
	//关闭按钮
	void OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("shop",true);
		// Closing after F_ShowAlert("0") may chain an ActiveInfoBox alert when F_IsDouble(3)
		// holds; the alert manager then gets Cancel.
		if(m_IsEnough)
		{
				
		}
		else 
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.F_IsDouble(3))
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox,m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(3),null,string.Empty,true);
			}
		}
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty,string.Empty);
        	
        // m_ifShop is reset to 0 before the box opens, so the not-enough-coins box follows one
        // shop close only.
        if(m_ControlMgr.m_WebHelper.m_ifShop == 1)
		{
			m_ControlMgr.m_WebHelper.m_ifShop = 0;
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox,null,null,string.Empty,true);
		}
	}
	#endregion	


	#region 功能函数
	private void InitShopValue()
	{
	}
	
	
	//选中商品后发起购买
	private void OnSelItem(int index)
	{
		m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(index);
		if(m_ItemInfo != null)
		{
			// The spinner, blocker and timer are skipped in the Windows and macOS editors;
			// CancelInvoke first keeps repeated taps from stacking timers, so the spinner hides 30
			// seconds after the latest tap unless PayOver comes first.
			if(Application.platform != RuntimePlatform.WindowsEditor
				&& Application.platform != RuntimePlatform.OSXEditor)
			{
				CoinsLoading.SetActive(true);
				backgroundObject.SetActive(true);
				CancelInvoke("DisableLoading");
				Invoke("DisableLoading" , 30);
			}
			
			//得向sdk传Pid
			m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ItemInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 5);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop","CLICK","BUY", 1);
		}
	}
	
	private void DisableLoading()
	{
		CancelInvoke("DisableLoading");
		CoinsLoading.SetActive(false);
		backgroundObject.SetActive(false);
	}
	
	//折扣和vip的信息
	private void SetPopIsSelect()
	{
		
		// Item indexes are 1-based while the label arrays are 0-based, so each array needs at
		// least V_ShopItemNum entries.
		for(int i = 1, Max = (int)m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; i <= Max; ++ i)	
		{
			m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
			if(m_ItemInfo != null)
			{
				CoinsPrice[i - 1].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10328), m_ItemInfo.NeedMoney);
				CoinsVip[i - 1].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10329), m_ItemInfo.AddVipExp.ToString());
				// With V_ShopInfoExtra 1 and GiveNum 1000, the old label shows 1,000, the total
				// 2,000 and the extra label "100%".
				if(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
				{
					CoinsAllOld[i - 1].text = m_ItemInfo.GiveNum.ToString("n0");
					CoinsAll[i - 1].text = (m_ItemInfo.GiveNum*(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra + 1)).ToString("n0");
					CoinsExtra[i - 1].text = (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra * 100).ToString() + "%";
					CoinsExtra[i - 1].enabled = true;
					CoinsAllOld[i - 1].enabled = true;
					CoinsAll[i - 1].transform.localScale = new Vector3(47,47,1);
				}
				else
				{
					CoinsAll[i - 1].text = m_ItemInfo.GiveNum.ToString("n0");
				}
			}
		}
	}
	
	//检测背景图片是否存在
	private void IsShopImgExit()
	{
		string url = m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopBGPic;
		//设置文件名
		m_BackImg = "shopNew/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(url);
		// The cache name is "shopNew/" plus the hash of the background URL, so a new URL misses
		// the cache and triggers a download, after the "shop" folder is emptied.
		if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
		{
			ShowShopImg();
		}
		else
		{
			//删除备选资源文件夹正在更新的文件信息
			string TempPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "shop");
			m_ControlMgr.m_ResHelper.F_DelPathAllFile(TempPath);
			m_ControlMgr.m_ResHelper.F_DownLoadFile(url,m_BackImg,DownFinsh_CallBack);
		}

	}

	//下载表态资源回调函数
	private void DownFinsh_CallBack(string xml)
	{
		ShowShopImg();
	}
	//展示静态资源
	private void ShowShopImg()
	{
		Texture2D tex = null;
		tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ShopBackImg,m_BackImg,tex,"AllPngWH","shop");
		
		if(ShopBackImg != null)
		{
			
			ShopBackImg.transform.localScale = new Vector3(997,591,1);
			ShopBackImg.transform.localPosition = new Vector3(0,10,-1.1f);
		}
		
		
	}
	#endregion
}
