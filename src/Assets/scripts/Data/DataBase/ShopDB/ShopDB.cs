/*
 * Keeps the shop catalogue sent by the server and sends in-app purchases to the server for
 * verification, crediting whatever the reply reports. F_GetShopInfo posts a "mall" request, and
 * ShopInfo_CallBack splits the reply into diamond packs (DiamInfo_CallBack), per-mall prop lists
 * (PropInfo_CallBack), display settings and the priced gold packs, then raises ShopOk. Each
 * purchase kind (piggy, race, wheel, regular or diamond) has a first-attempt sender and a callback
 * that resends once after an empty "<root></root>" reply. The first-attempt sender stores a
 * pending purchase in SettingDB and remembers pid, json and sign in shared fields. A "2" sender
 * resends a stored purchase and deletes it once a result arrives, and a "False" sender posts
 * status 1. Every callback reloads the one shared XmlDocument before querying it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;

public class ShopDB : DataBase {
	/// <summary>
	/// Backs V_IfShopProp and is read and written only through that property.
	/// </summary>
	private bool m_IfShopProp = false;
	/// <summary>
	/// 存储商城信息
	/// </summary>
	public class ShopItem {
		/// <summary>
		/// Filled by ShopInfo_CallBack from one root/pay element: index comes from "index" and is
		/// also the m_ShopInfo key, Pid from "pid", GoldNum from "value", freeBet from "free",
		/// GiveNum from "pvalue" and AddVipExp from "vippo".
		/// </summary>
		public int index;
		public string Pid;
		public long GoldNum;
		public string freeBet;
		public long GiveNum;
		/// <summary>
		/// Holds the "price" attribute with "$" put in front, so a price of "4.99" is stored as
		/// "$4.99".
		/// </summary>
		public string NeedMoney;
		public int type;
		public string AddVipExp;
	}

	/// <summary>
	/// One root/diams/diam entry: DiamNum is parsed from "diam", DiamPid is taken from "pid", and
	/// DiamPrice keeps the raw "price" text.
	/// </summary>
	public class DiamItem {
		public string DiamPid;
		public int DiamNum;
		public string DiamPrice;
	}

	/// <summary>
	/// One item of a mall list. PropInfo_CallBack parses all four attributes (id, pid, num, diam)
	/// with int.Parse, which throws on a missing or non-numeric value.
	/// </summary>
	public class PropItem {
		public int PropId;
		public int PropPid;
		public int PropNum;
		public int PropDiam;
	}

	/// <summary>
	/// Gold packs keyed by their index attribute. The dictionary is rebuilt from every shop reply,
	/// and when two packs share an index the first one is kept.
	/// </summary>
	private Dictionary<int, ShopItem> m_ShopInfo = new Dictionary<int, ShopItem>();

	/// <summary>
	/// Prop lists keyed by the mall's "prop" attribute. Once a key is added it is never replaced,
	/// so a later reply for the same mall leaves the first list in place.
	/// </summary>
	private Dictionary<int, List<PropItem>> m_PropInfo = new Dictionary<int, List<PropItem>>();

	/// <summary>
	/// Diamond packs in reply order. The list is cleared only when a new reply holds at least one
	/// diam node, so an empty reply keeps the old packs.
	/// </summary>
	private List<DiamItem> m_DiamInfo = new List<DiamItem>();

	/// <summary>
	/// One parser shared by every callback. Each LoadXml replaces the whole document, so nodes from
	/// an earlier load must be read before another call reloads it.
	/// </summary>
	private XmlDocument m_xmlDoc = new XmlDocument();

	/// <summary>
	/// Shop description from the "desc" attribute of the last root/payinfo node.
	/// </summary>
	public string V_ShopDesc = string.Empty;

	/// <summary>
	/// Background picture name: "bg", overridden by "nbg" when that attribute is present.
	/// </summary>
	public string V_ShopBGPic = string.Empty;

	public string V_ShopBuyPic = string.Empty;

	public string V_ShopClosePic = string.Empty;

	/// <summary>
	/// Taken from the payinfo "id" attribute and sent as "payid" by the Amazon and iOS verification
	/// requests.
	/// </summary>
	public string V_ShopInfoId = string.Empty;
	/// <summary>
	/// Value attribute of root/freeCoins. It keeps its old value when a reply has no such node.
	/// </summary>
	public string V_ShopCoins = string.Empty;
	/// <summary>
	/// Parsed from payinfo "extra". It keeps its previous value when the attribute is absent,
	/// unlike V_BuyEffect.
	/// </summary>
	public int V_ShopInfoExtra = 0;
	/// <summary>
	/// Payinfo "special" attribute, reset to empty when that attribute is absent.
	/// </summary>
	public string V_BuyEffect = string.Empty;

	public string hasCollectCoins = "false";

	/// <summary>
	/// Gold reported by the latest verification reply. The "False" callbacks set it to 0.
	/// </summary>
	public long V_GetGold;
	/// <summary>
	/// With V_FirstBuy and V_NorGold, this is filled only when a reply has isSuc 0. V_NorGold is
	/// the gold minus the first-buy bonus when that bonus is positive, otherwise minus the VIP
	/// bonus. For example, gold 1200 with isFirst 200 gives 1000.
	/// </summary>
	public long V_VipBonus;
	public long V_FirstBuy;
	public long V_NorGold;
	/// <summary>
	/// Race slot from the "index" attribute, set only when a race purchase reply has isSuc 0.
	/// </summary>
	public int V_RaceIndex;

	/// <summary>
	/// Desc code of the pending regular purchase, so a resend can rebuild the same desc string. It
	/// is cleared to 0 after a result.
	/// </summary>
	private int m_Int;
	/// <summary>
	/// Counts empty replies for the current pending purchase. A first attempt (IfDisConnect true)
	/// resets it, and so does a reply that carries a result.
	/// </summary>
	private int ReConnectTime;
	/// <summary>
	/// With m_Json and m_Sign, this remembers the last purchase sent by a first-attempt sender. The
	/// resend uses them, and they are passed to the phone helper's report call before being cleared
	/// on a result.
	/// </summary>
	private string m_PidId = string.Empty;
	private string m_Json = string.Empty;
	private string m_Sign = string.Empty;

    /// <summary>
    /// The DataBase lifecycle overrides do nothing. Shop data arrives only through F_GetShopInfo
    /// and its callback.
    /// </summary>
    public override void F_InitData() {

	}

    protected override void CheckAllDataReal() {

	}

    public override void F_GetGameDataFromServer() {

	}

    public override void F_ReSetData() {

	}

	public int V_ShopItemNum {
		get {return m_ShopInfo.Count;}
	}

	public int V_DiamItemNum {
		get {return m_DiamInfo.Count;}
	}

	public bool V_IfShopProp {
		get {return m_IfShopProp;}
		set {m_IfShopProp = value;}
	}

	/// <summary>
	/// Returns the stored list itself, so changes by the caller affect this database. It returns
	/// null instead of an empty list, so callers must check for null.
	/// </summary>
	public List<DiamItem> F_GetDiamItemByIndex() {
		if (m_DiamInfo.Count > 0) {
			return m_DiamInfo;
		} else {
			return null;
		}
	}

	/// <summary>
	/// 解析钻石
	/// </summary>
	public void DiamInfo_CallBack(string xml) {
		Debuger.Log("收到DiamInfo返回值：" + xml);
		// The XML is expected to have a "diams" root with "diam" children. A missing attribute
		// throws before the list is filled, which leaves m_DiamInfo partly rebuilt.
		m_xmlDoc.LoadXml(xml);
		XmlNodeList diamNodeList = m_xmlDoc.SelectNodes("diams/diam");
		if (diamNodeList != null) {
			if (diamNodeList.Count > 0) {
				// Clearing waits until at least one node exists, so a reply with no diam entries
				// does not erase the known packs.
				m_DiamInfo.Clear();
				for (int i = 0; i < diamNodeList.Count; i++) {
					DiamItem temp = new DiamItem();
					temp.DiamNum = int.Parse(diamNodeList[i].Attributes["diam"].Value);
					temp.DiamPid = diamNodeList[i].Attributes["pid"].Value;
					temp.DiamPrice = diamNodeList[i].Attributes["price"].Value;
					m_DiamInfo.Add(temp);
				}
			}
		}
	}

	/// <summary>
	/// Returns the stored list instance for that mall's prop key. An unknown key logs an error and
	/// returns null.
	/// </summary>
	public List<PropItem> F_GetPropItemByIndex(int index) {
		if (m_PropInfo.ContainsKey(index)) {
			return m_PropInfo[index];
		} else {
			Debug.LogError("无法查到商品信息，序号为：" + index);
			return null;
		}
	}

	/// <summary>
	/// 解析道具
	/// </summary>
	public void PropInfo_CallBack(string xml) {
		Debuger.Log("收到PropInfo返回值：" + xml);
		int mallIndex = 0;
		m_xmlDoc.LoadXml(xml);
		// A mall element without a "prop" attribute is skipped entirely, because that attribute is
		// its key.
		XmlNode mallNode = m_xmlDoc.SelectSingleNode("mall");
		if (mallNode != null && mallNode.Attributes["prop"] != null) {
			mallIndex = int.Parse(mallNode.Attributes["prop"].Value);
			// The first reply for a mall wins, and later replies with the same prop key are
			// ignored.
			if (!m_PropInfo.ContainsKey(mallIndex)) {
				XmlNodeList itemNodeList = m_xmlDoc.SelectNodes("mall/item");
				List<PropItem> tempitemList = new List<PropItem>();
				if (itemNodeList != null) {
					// The list is registered only when the mall has at least one item. A mall with
					// no items is not recorded and can still be filled by a later reply.
					if (itemNodeList.Count > 0) {
						tempitemList.Clear();
						for (int i = 0; i < itemNodeList.Count; i++) {
							PropItem temp = new PropItem();
							temp.PropId = int.Parse(itemNodeList[i].Attributes["id"].Value);
							temp.PropPid = int.Parse(itemNodeList[i].Attributes["pid"].Value);
							temp.PropNum = int.Parse(itemNodeList[i].Attributes["num"].Value);
							temp.PropDiam = int.Parse(itemNodeList[i].Attributes["diam"].Value);
							tempitemList.Add(temp);
						}
				
						m_PropInfo.Add(mallIndex, tempitemList);
					}
				}
			}
		}
	}



	/// <summary>
	/// 与服务器取得商城信息
	/// </summary>
	public void F_GetShopInfo() {
		// Posts the "mall" action with no parameters; the reply string goes to ShopInfo_CallBack.
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(ShopInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("mall", null, callback);
	}

	/// <summary>
	/// 与服务器取得商城信息回调
	/// </summary>
	/// <param name="xml">商城信息</param>
	public void ShopInfo_CallBack(string xml) {
		// The reply is read in this order: diamond packs, mall prop lists, payinfo display
		// settings, free coins, gold packs, and finally the ShopOk event.
		Debuger.Log("收到商城返回值：" + xml);
		m_xmlDoc.LoadXml(xml);
		// The diams element is passed as OuterXml, so DiamInfo_CallBack sees "diams" as its root.
		// That call reloads the shared document, which is why the full reply is loaded again
		// below.
		XmlNode diamNode = m_xmlDoc.SelectSingleNode("root/diams");
		if (diamNode != null) {
			m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(diamNode.OuterXml);
		}

		m_xmlDoc.LoadXml(xml);
		// Each mall is handed over separately as its own document. Each call replaces m_xmlDoc, so
		// the reply is reloaded once the loop ends.
		XmlNodeList mallNodeList = m_xmlDoc.SelectNodes("root/mall");
		if (mallNodeList != null) {
			for (int i = 0; i < mallNodeList.Count; i++) {
				m_ControlMgr.m_DBMgr.m_ShopDB.PropInfo_CallBack(mallNodeList[i].OuterXml);
			}
		}
		m_xmlDoc.LoadXml(xml);
		XmlNodeList img = m_xmlDoc.SelectNodes("root/payinfo");
		if (img != null) {
			// When there are several payinfo nodes, each one overwrites the fields, so the last
			// node's values remain.
			for (int a = 0; a < img.Count; a++) {
				V_ShopDesc = img[a].Attributes["desc"].Value;
				V_ShopBGPic = img[a].Attributes["bg"].Value;
				if (img[a].Attributes["nbg"] != null) {
					V_ShopBGPic = img[a].Attributes["nbg"].Value;
				}

				V_ShopInfoId = img[a].Attributes["id"].Value;

				if (img[a].Attributes["special"] != null) {
					V_BuyEffect = img[a].Attributes["special"].Value;
				} else {
					V_BuyEffect = string.Empty;
				}
				if (img[a].Attributes["extra"] != null) {
					V_ShopInfoExtra = int.Parse(img[a].Attributes["extra"].Value);
				}
			}
		}
		// Reloaded because the earlier steps left a sub-document in m_xmlDoc. The freeCoins and
		// pay queries both read from this one load.
		m_xmlDoc.LoadXml(xml);
		XmlNode fr = m_xmlDoc.SelectSingleNode("root/freeCoins");
		if (fr != null) {
			V_ShopCoins = fr.Attributes["value"].Value;
		}

		XmlNodeList itemNodeList = m_xmlDoc.SelectNodes("root/pay");
		if (itemNodeList != null) {
			// The gold pack dictionary is rebuilt from scratch, and ShopOk follows once every pay
			// node has been processed.
			m_ShopInfo.Clear();
			for (int i = 0; i < itemNodeList.Count; i++) {
				ShopItem temp = new ShopItem();
				// Index, value and pvalue are parsed as numbers, and a non-numeric value throws.
				// Pid, free and vippo are kept as text.
				temp.index = int.Parse(itemNodeList[i].Attributes["index"].Value);
				temp.Pid = itemNodeList[i].Attributes["pid"].Value;
				temp.NeedMoney = "$" + itemNodeList[i].Attributes["price"].Value;
				temp.GoldNum = long.Parse(itemNodeList[i].Attributes["value"].Value);
				temp.freeBet = itemNodeList[i].Attributes["free"].Value;
				temp.GiveNum = long.Parse(itemNodeList[i].Attributes["pvalue"].Value);
				temp.AddVipExp = itemNodeList[i].Attributes["vippo"].Value;
				// A repeated index logs an error and keeps the entry that came first.
				if (m_ShopInfo.ContainsKey(temp.index)) {
					Debug.LogError("商城有重复序号的信息，序号为：" + temp.index);
				} else {
					m_ShopInfo.Add(temp.index, temp);
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShopOk, null, null);
		}
	}

	/// <summary>
	/// 根据序号取得商城的信息
	/// </summary>
	/// <param name="index">序号</param>
	/// <returns>商城的信息</returns>
	public ShopItem F_GetItemByIndex(int index) {
		// Looks up the gold pack by its index attribute. A missing index logs an error and returns
		// null.
		if (m_ShopInfo.ContainsKey(index)) {
			return m_ShopInfo[index];
		} else {
			Debug.LogError("无法查到商品信息，序号为：" + index);
			return null;
		}
	}

	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccessPigFalse(string PidId, string Json, string sign = "", string Desc = "") {
		// Reports a piggy purchase with status "1" and a desc chosen by the caller. Nothing is
		// stored in SettingDB and no fields are remembered, so there is no resend.
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBackPig);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "1");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", Desc);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", PurchaseHashtable, callback, true);

		m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0");
	}

	private void CheckBuyFalse_CallBackPig(string xml) {
		// Whatever the reply says, this applies any VIP update, sets V_GetGold to 0, raises
		// CheckPay and PayOver, and shows the ShopPayEnd alert with "false". Only the log line
		// differs between result and no result.
		m_ControlMgr.m_PhoneHelper.GetEventTrack("after_send_belravex_false", "GoogleBUY", "GoogleBUY", 1L);

		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			Debug.Log("成功");
		} else {
			Debug.Log("失败");
		}
		V_GetGold = 0;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
	}

	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccessPig(string PidId, string Json, string sign = "", bool IfDisConnect = true) {
		// First piggy verification with status "0" and desc "PIGY", posted as str1 (json), str2
		// (sign) and pid.
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackPig);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", "PIGY");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", PurchaseHashtable, callback, true);

		// IfDisConnect is true on a first attempt. It then resets the retry count and stores a
		// type-1 pending purchase holding json, sign, pid and "PIGY". Resends pass false, so no
		// second record is written.
		if (IfDisConnect) {
			ReConnectTime = 0;
			m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0");
			SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
			info.PurchaseType = 1;
			info.PurchaseValue1 = Json;
			info.PurchaseValue2 = sign;
			info.PurchaseValue3 = PidId;
			info.PurchaseValue4 = "PIGY";
			m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
		}
		// Remembered so that CheckBuy_CallBackPig can resend after an empty reply and report the
		// purchase once it is confirmed.
		m_PidId = PidId;
		m_Json = Json;
		m_Sign = sign;
	}

	public void F_CheckBuyIsSuccessPig2(string PidId, string Json, string sign = "") {
		// Resends a stored piggy purchase. It does not touch SettingDB or the remembered fields,
		// and its reply goes to CheckBuy_CallBackPig2.
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackPig2);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", "PIGY");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", PurchaseHashtable, callback, true);

		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0");
	}

	private void CheckBuy_CallBackPig2(string xml) {
		// LoadXml runs before the try, so a reply that is not valid XML throws to the caller
		// instead of reaching the catch.
		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				#region 处理购买单

				// A result removes the stored purchase before anything else is checked, so even a
				// "repeat" reply deletes it.
				m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
				#endregion

				// A "repeat" attribute ends handling without crediting gold, raising events or
				// unlocking achievements.
				if (itemNode.Attributes["repeat"] != null) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat");
					return;
				}
				m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
				// "plg" is compared with the player's current points. When they differ, the
				// reported gold is added, for example 500 gold when local points are 1000 and plg
				// is 1500. When they are equal, nothing is added.
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success");
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				} else {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false");
				}
				// Checked after the VIP node above has been applied, so a purchase that raises the
				// VIP level can unlock both achievements in the same reply.
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}
			}
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false");
		}
	}

	private void CheckBuy_CallBackPig(string xml) {
		// An empty root counts as a failed attempt. The first one resends with IfDisConnect false,
		// which keeps the stored record. The second raises PayOver and stops, and the stored
		// record stays for a later resend.
		if (xml == "<root></root>") {
			ReConnectTime++;
			if (ReConnectTime < 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime);
				F_CheckBuyIsSuccessPig(m_PidId, m_Json, m_Sign, false);
			} else if (ReConnectTime == 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
			}
			return;
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1");
		#region 删除最后一笔购买单
		// Any non-empty reply deletes the stored purchase before parsing, whether or not it
		// contains a result.
		m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
		#endregion

		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				// Reports the confirmed purchase with its remembered pid, json and sign, then
				// clears them with the retry count so the next purchase starts fresh.
				m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
				ReConnectTime = 0;
				m_PidId = string.Empty;
				m_Json = string.Empty;
				m_Sign = string.Empty;
				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success");
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				} else {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false");
				}
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}
			}
			// PayOver is raised whether or not a result was present, but not when parsing threw
			// inside the try.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false");
		}
	}



	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccessRaceFalse(string PidId, string Json, string sign = "", string Desc = "") {
		// Reports a race purchase with status "1" on "tourSpinPay", adding the turntable id of the
		// current race end info as tourId. Nothing is stored and there is no resend.
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuyRaceFalse_CallBack);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "1");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", Desc);
		PurchaseHashtable.Add("tourId", m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", PurchaseHashtable, callback, true);

		m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0");
	}

	private void CheckBuyRaceFalse_CallBack(string xml) {
		// Logs the outcome through the tracking call, sets V_GetGold to 0 and raises CheckPay.
		// Unlike the piggy and wheel versions, it raises no PayOver and shows no alert.
		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success");
			Debug.Log("成功");
		} else {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false");
			Debug.Log("失败");
		}
		V_GetGold = 0;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
	}



	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccessRace(string PidId, string Json, string sign = "", bool IfDisConnect = true) {
		// First race verification with desc "TOUR_MEGA" and the current turntable id as tourId.
		Debuger.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackRace);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", "TOUR_MEGA");
		PurchaseHashtable.Add("tourId", m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", PurchaseHashtable, callback, true);

		if (IfDisConnect) {
			ReConnectTime = 0;
			m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0");
			SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
			// The record type depends on the platform: 5 for Amazon, 4 for Google. Other platform
			// types leave PurchaseType at whatever PuchaseInfo starts with.
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Amazon:
				info.PurchaseType = 5;
				break;
			case EM_PlatformType.Google:
				info.PurchaseType = 4;
				break;
			}
			info.PurchaseValue1 = Json;
			info.PurchaseValue2 = sign;
			info.PurchaseValue3 = PidId;
			// The fourth value is the tour id, not the desc, so F_CheckBuyIsSuccessRace2 can be
			// given it back as its tourid argument.
			info.PurchaseValue4 = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId;
			m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
		}
		m_PidId = PidId;
		m_Json = Json;
		m_Sign = sign;
	}

	public void F_CheckBuyIsSuccessRace2(string PidId, string Json, string sign = "", string tourid = "") {
		// Resends a stored race purchase using the tour id saved in the record rather than the
		// current race info.
		Debuger.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackRace2);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", "TOUR_MEGA");
		PurchaseHashtable.Add("tourId", tourid);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", PurchaseHashtable, callback, true);

		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0");
	}

	private void CheckBuy_CallBackRace2(string xml) {
		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				#region 处理购买单

				m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
				#endregion

				if (itemNode.Attributes["repeat"] != null) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat");
					return;
				}

				m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				// Gold is parsed with int.Parse here, so a value outside the int range throws and
				// is handled by the catch below.
				V_GetGold = int.Parse(itemNode.Attributes["gold"].Value);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				}


				// An "isSuc" of 0 means the race slot is read from "index"; any other value only
				// tracks the failure. The variable tempPoint is reused for this flag.
				tempPoint = int.Parse(itemNode.Attributes["isSuc"].Value);
				if (tempPoint == 0) {
					V_RaceIndex = int.Parse(itemNode.Attributes["index"].Value);
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success");
				} else {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false");
				}

				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}
			}
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false");
		}
	}

	private void CheckBuy_CallBackRace(string xml) {
		// Same resend rule as the piggy flow: one resend without storing a record, then PayOver
		// after the second empty reply.
		if (xml == "<root></root>") {
			ReConnectTime++;
			if (ReConnectTime < 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime);
				F_CheckBuyIsSuccessRace(m_PidId, m_Json, m_Sign, false);
			} else if (ReConnectTime == 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
			}
			return;
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1");

		#region 删除最后一笔购买单
		m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
		#endregion

		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
				ReConnectTime = 0;
				m_PidId = string.Empty;
				m_Json = string.Empty;
				m_Sign = string.Empty;
				// Gold is added only when the server's points differ from the player's local
				// points, as in the piggy callback.
				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				}

				// When isSuc is 0, V_RaceIndex takes the server's index. Otherwise V_RaceIndex
				// keeps its previous value.
				tempPoint = int.Parse(itemNode.Attributes["isSuc"].Value);
				if (tempPoint == 0) {
					V_RaceIndex = int.Parse(itemNode.Attributes["index"].Value);
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success");
				} else {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false");
				}
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);

				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}

			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false");
		}
	}





	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccessWheelFalse(string PidId, string Json, string sign = "", string Desc = "") {

		// Reports a wheel purchase with status "1" on "getMegaSpinPay", using a desc from the
		// caller.
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuyWheelFalse_CallBack);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "1");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", Desc);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", PurchaseHashtable, callback, true);

		m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0");
	}

	private void CheckBuyWheelFalse_CallBack(string xml) {
		// Like the piggy version, this ends with CheckPay, PayOver and a ShopPayEnd alert of
		// "false" whether or not a result came back, and V_GetGold is set to 0.
		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			Debug.Log("成功");

			m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success");
		} else {
			Debug.Log("失败");
			m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false");
		}
		V_GetGold = 0;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
	}



	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccessWheel(string PidId, string Json, string sign = "", bool IfDisConnect = true) {
		// First wheel verification with desc "MEGA". With IfDisConnect true it stores a type-2
		// record holding json, sign, pid and "MEGA".
		Debuger.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackWheel);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", "MEGA");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", PurchaseHashtable, callback, true);

		if (IfDisConnect) {
			ReConnectTime = 0;
			m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0");
			SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
			info.PurchaseType = 2;
			info.PurchaseValue1 = Json;
			info.PurchaseValue2 = sign;
			info.PurchaseValue3 = PidId;
			info.PurchaseValue4 = "MEGA";
			m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
		}
		m_PidId = PidId;
		m_Json = Json;
		m_Sign = sign;
	}

	public void F_CheckBuyIsSuccessWheel2(string PidId, string Json, string sign = "") {
		// Resends a stored wheel purchase, and its reply goes to CheckBuy_CallBackWheel2.
		Debuger.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackWheel2);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("str1", Json);
		PurchaseHashtable.Add("str2", sign);
		PurchaseHashtable.Add("pid", PidId);
		PurchaseHashtable.Add("desc", "MEGA");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", PurchaseHashtable, callback, true);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0");
	}

	private void CheckBuy_CallBackWheel2(string xml) {
		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				#region 处理购买单

				m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
				#endregion

				if (itemNode.Attributes["repeat"] != null) {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat");
					return;
				}
				m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				}

				// When isSuc is 0 the gold is split. For example, gold 1500 with isFirst 0 and
				// vipbonus 300 gives V_NorGold 1200. A positive isFirst is subtracted instead of
				// the VIP bonus.
				tempPoint = int.Parse(itemNode.Attributes["isSuc"].Value);
				if (tempPoint == 0) {
					V_VipBonus = long.Parse(itemNode.Attributes["vipbonus"].Value);
					V_FirstBuy = long.Parse(itemNode.Attributes["isFirst"].Value);
					if (V_FirstBuy > 0) {
						V_NorGold = V_GetGold - V_FirstBuy;
					} else {
						V_NorGold = V_GetGold - V_VipBonus;
					}
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success");
				} else {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false");
				}


				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}
			}
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false");
		}
	}

	private void CheckBuy_CallBackWheel(string xml) {
		// Same one-resend rule as the other first-attempt callbacks, using
		// F_CheckBuyIsSuccessWheel with IfDisConnect false.
		if (xml == "<root></root>") {
			ReConnectTime++;
			if (ReConnectTime < 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime);
				F_CheckBuyIsSuccessWheel(m_PidId, m_Json, m_Sign, false);
			} else if (ReConnectTime == 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
			}
			return;
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1");
		#region 删除最后一笔购买单
		m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
		#endregion

		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
				ReConnectTime = 0;
				m_PidId = string.Empty;
				m_Json = string.Empty;
				m_Sign = string.Empty;

				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				}

				// The bonus split here matches CheckBuy_CallBackWheel2 and is worked out after the
				// gold has been applied to the player's points.
				tempPoint = int.Parse(itemNode.Attributes["isSuc"].Value);
				if (tempPoint == 0) {
					V_VipBonus = long.Parse(itemNode.Attributes["vipbonus"].Value);
					V_FirstBuy = long.Parse(itemNode.Attributes["isFirst"].Value);
					if (V_FirstBuy > 0) {
						V_NorGold = V_GetGold - V_FirstBuy;
					} else {
						V_NorGold = V_GetGold - V_VipBonus;
					}
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success");
				} else {
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false");
				}
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false");
		}
	}




	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyFalse(string PidId, string Json, string sign = "", string Desc = "") {

		// Reports a regular purchase with status "1" on "getPayVerify", which uses "pay" and
		// "sign" keys instead of str1 and str2.
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBack);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "1");
		PurchaseHashtable.Add("pay", Json);
		PurchaseHashtable.Add("sign", sign);
		PurchaseHashtable.Add("desc", Desc);
		PurchaseHashtable.Add("pid", PidId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", PurchaseHashtable, callback, true);

		m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0");
	}

	private void CheckBuyFalse_CallBack(string xml) {
		// Only applies the VIP update and tracks whether a result came back. It raises no event
		// and shows no alert.
		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success");
		} else {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false");
		}
	}

	/// <summary>
	/// 然它发送验证
	/// </summary>
	/// <param name="PidId">验证参数</param>
	public void F_CheckBuyIsSuccess(string PidId, string Json, string sign = "", int Desc = 0, bool IfDisConnect = true) {
		// Maps the code to the desc string: 1 gives "FIRST", 4 gives "EVENT" and 5 gives "SHOP".
		// Any other code above 3 gives "ACTI" plus the number, so 6 gives "ACTI6". Codes 0, 2 and
		// 3 send an empty desc.
		string sendDesc = string.Empty;
		if (Desc == 1) {
			sendDesc = "FIRST";
		} else if (Desc == 4) {
			sendDesc = "EVENT";
		} else if (Desc == 5) {
			sendDesc = "SHOP";
		} else if (Desc > 3) {
			sendDesc = "ACTI" + Desc.ToString("n0");
		}

		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback;

		// Codes 6 and 7 go to the diamond callback, which reads absolute points, diamonds and
		// props. All other codes go to the gold callback.
		if (Desc == 6 || Desc == 7) {
			callback = new NetManager.RequestCallbackStringTable(CheckBuyDiam_CallBack);
		} else {
			callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);
		}
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("pay", Json);
		PurchaseHashtable.Add("sign", sign);
		PurchaseHashtable.Add("desc", sendDesc);
		PurchaseHashtable.Add("pid", PidId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", PurchaseHashtable, callback, true);
		if (IfDisConnect) {
			ReConnectTime = 0;
			m_ControlMgr.m_PhoneHelper.GetEventTrack("before_send_belravex_success", "GoogleBUY", "GoogleBUY", 1L);
			SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
			// The type-3 record stores desc in the third value and pid in the fourth, the reverse
			// of the other record types. This is the order F_CheckBuyIsSuccess2's caller must pass
			// them back in.
			info.PurchaseType = 3;
			info.PurchaseValue1 = Json;
			info.PurchaseValue2 = sign;
			info.PurchaseValue3 = sendDesc;
			info.PurchaseValue4 = PidId;
			m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
		}
		m_PidId = PidId;
		m_Json = Json;
		m_Sign = sign;
		// The code is kept so the resend can call this method again with the same argument.
		m_Int = Desc;
	}

	/// <summary>
	/// Resends a stored regular purchase using the desc string as stored. "ACTI6" and "ACTI7" match
	/// the strings produced for codes 6 and 7 above.
	/// </summary>
	public void F_CheckBuyIsSuccess2(string PidId, string Json, string sign = "", string Desc = "") {
		Debug.Log("发送购买验证,json为:" + Json);
		NetManager.RequestCallbackStringTable callback;

		if (Desc == "ACTI6" || Desc == "ACTI7") {
			callback = new NetManager.RequestCallbackStringTable(CheckBuyDiam_CallBack2);
		} else {
			callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack2);
		}
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("status", "0");
		PurchaseHashtable.Add("pay", Json);
		PurchaseHashtable.Add("sign", sign);
		PurchaseHashtable.Add("desc", Desc);
		PurchaseHashtable.Add("pid", PidId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", PurchaseHashtable, callback, true);
	}

	private void CheckBuyDiam_CallBack2(string xml) {
		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		Debug.Log("购买回调：" + xml);

		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			#region 处理购买单

			// A result deletes the stored record first, and a "repeat" attribute then stops
			// without applying anything.
			m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
			#endregion

			if (itemNode.Attributes["repeat"] != null) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "PurchaseErr", "PurchaseErr", 1);
				return;
			}


			m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
			// "plg" is the absolute point total, and only the difference is added. With 1000 local
			// points and plg 1300, 300 is added.
			long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(tempPoint - m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
			}

			// Diamonds are set to the server's absolute count, and the PropCoinDiamEff effect "3"
			// is raised only when that count changed.
			int tempDiam = int.Parse(itemNode.Attributes["diam"].Value);
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != tempDiam) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(tempDiam);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3");
			}

			// "props" is a comma list of id*count pairs, for example "1001*3,1002*5", and each
			// pair sets that prop's count. A pair without "*" throws when its second part is read.
			if (itemNode.Attributes["props"] != null && itemNode.Attributes["props"].Value != string.Empty) {
				string[] tempProArr = itemNode.Attributes["props"].Value.Split(',');
				for (int i = 0; i < tempProArr.Length; i++) {
					string[] tempPro = tempProArr[i].Split('*');
					m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(tempPro[0]), int.Parse(tempPro[1]));
				}
			}

		}
	}

	private void CheckBuy_CallBack2(string xml) {
		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		Debug.Log("购买回调：" + xml);

		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			#region 处理购买单

			m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
			#endregion

			if (itemNode.Attributes["repeat"] != null) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat");
				return;
			}
			// Here the gold is the amount added when plg differs from local points.
			// OnlyAddCoinAdmin carries the same amount along with "true".
			V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
			long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
			}
			tempPoint = int.Parse(itemNode.Attributes["isSuc"].Value);
			Debuger.Log("OnlyAddCoinAdmin1");
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");

			// Both branches show the same ShopPayEnd alert. Only a reply with isSuc 0 updates the
			// bonus split fields.
			if (tempPoint == 0) {
				V_VipBonus = long.Parse(itemNode.Attributes["vipbonus"].Value);
				V_FirstBuy = long.Parse(itemNode.Attributes["isFirst"].Value);
				if (V_FirstBuy > 0) {
					V_NorGold = V_GetGold - V_FirstBuy;
				} else {
					V_NorGold = V_GetGold - V_VipBonus;
				}
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, string.Empty);
			} else {
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, string.Empty);
			}

			if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
				m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
			}
			if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
				m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		}
	}

	private void CheckBuyDiam_CallBack(string xml) {
		// On the first empty reply the purchase is resent through F_CheckBuyIsSuccess with the
		// remembered arguments. On the second, it is stored again as a type-3 record whose desc is
		// rebuilt from m_Int by the same mapping.
		if (xml == "<root></root>") {
			ReConnectTime++;
			if (ReConnectTime < 2) {
				F_CheckBuyIsSuccess(m_PidId, m_Json, m_Sign, m_Int, true);
				m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_buy");
			} else if (ReConnectTime == 2) {
				string sendDesc = string.Empty;
				if (m_Int == 1) {
					sendDesc = "FIRST";
				} else if (m_Int == 4) {
					sendDesc = "EVENT";
				} else if (m_Int == 5) {
					sendDesc = "SHOP";
				} else if (m_Int > 3) {
					sendDesc = "ACTI" + m_Int.ToString("n0");
				}
				SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
				info.PurchaseType = 3;
				info.PurchaseValue1 = m_Json;
				info.PurchaseValue2 = m_Sign;
				info.PurchaseValue3 = sendDesc;
				info.PurchaseValue4 = m_PidId;
				m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
			}
			return;
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("after_send_belravex_success", "GoogleBUY", "GoogleBUY", 1L);

		m_xmlDoc.LoadXml(xml);
		XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
		if (vipNode != null) {
			m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
		}
		Debug.Log("购买回调：" + xml);

		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			// A result clears all remembered purchase fields, including m_Int, after reporting
			// them. Points, diamonds and props are then applied as absolute server values, as in
			// CheckBuyDiam_CallBack2.
			m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
			ReConnectTime = 0;
			m_PidId = string.Empty;
			m_Json = string.Empty;
			m_Sign = string.Empty;
			m_Int = 0;
			long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(tempPoint - m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
			}

			int tempDiam = int.Parse(itemNode.Attributes["diam"].Value);
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != tempDiam) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(tempDiam);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3");
			}

			if (itemNode.Attributes["props"] != null && itemNode.Attributes["props"].Value != string.Empty) {
				string[] tempProArr = itemNode.Attributes["props"].Value.Split(',');
				for (int i = 0; i < tempProArr.Length; i++) {
					string[] tempPro = tempProArr[i].Split('*');
					m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(tempPro[0]), int.Parse(tempPro[1]));
				}
			}

		}
	}

	private void CheckBuy_CallBack(string xml) {
		// An empty root follows the one-resend rule, calling F_CheckBuyIsSuccess with IfDisConnect
		// false so no second record is stored. The second empty reply raises PayOver.
		if (xml == "<root></root>") {
			ReConnectTime++;
			if (ReConnectTime < 2) {
				F_CheckBuyIsSuccess(m_PidId, m_Json, m_Sign, m_Int, false);
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime);
			} else if (ReConnectTime == 2) {
				m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
			}
			return;
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1");
		#region 删除最后一笔购买单
		// Any non-empty reply deletes the stored purchase before parsing.
		m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
		#endregion

		m_xmlDoc.LoadXml(xml);
		try {
			XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vip");
			if (vipNode != null) {
				m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(vipNode.OuterXml);
			}
			Debug.Log("购买回调：" + xml);

			XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
			if (itemNode != null) {
				m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
				ReConnectTime = 0;
				m_PidId = string.Empty;
				m_Json = string.Empty;
				m_Sign = string.Empty;
				m_Int = 0;
				// Gold is added only when "plg" differs from local points. CheckPay is raised at
				// the end of the result branch and PayOver after it, as long as nothing threw.
				V_GetGold = long.Parse(itemNode.Attributes["gold"].Value);
				long tempPoint = long.Parse(itemNode.Attributes["plg"].Value);
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempPoint) {
					m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
				}

				tempPoint = int.Parse(itemNode.Attributes["isSuc"].Value);
				Debuger.Log("OnlyAddCoinAdmin1");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
				if (tempPoint == 0) {
					V_VipBonus = long.Parse(itemNode.Attributes["vipbonus"].Value);
					V_FirstBuy = long.Parse(itemNode.Attributes["isFirst"].Value);
					if (V_FirstBuy > 0) {
						V_NorGold = V_GetGold - V_FirstBuy;
					} else {
						V_NorGold = V_GetGold - V_VipBonus;
					}
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, string.Empty);
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success");
				} else {
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, string.Empty);
					m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false");
				}

				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
				}
				if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10) {
					m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
				}
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
		} catch {
			m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false");
		}
	}

	/// <summary>
	/// 然它发送验证
	/// </summary>
	public void F_CheckBuyAmazonIsSuccess(string token, string userid, string sku) {
		// The app-event call is wrapped so that a failure there cannot stop the verification
		// request that follows.
		try {
			FB.AppEvents.LogEvent("purchase_success");
		} catch (System.Exception) {
		}
		// Sends token, user id, sku as "pid", and the shop's payinfo id. The reply is handled by
		// CheckBuy_CallBack, the same as regular purchases, and no pending record is stored.
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("token", token);
		PurchaseHashtable.Add("userid", userid);
		PurchaseHashtable.Add("pid", sku);
		PurchaseHashtable.Add("payid", V_ShopInfoId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAmazonPayVerify", PurchaseHashtable, callback, true);
	}

	/// <summary>
	/// ios 验证线上购买
	/// </summary>
	public void F_CheckBuyIosIsSuccess(string token, string pid) {
		// Sends the receipt and pid with the payinfo id to the iOS verification action. The reply
		// also goes to CheckBuy_CallBack.
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("receipt", token);
		PurchaseHashtable.Add("pid", pid);
		PurchaseHashtable.Add("payid", V_ShopInfoId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getIOSPayVerify", PurchaseHashtable, callback, true);
	}

	/// <summary>
	/// 道具购买
	/// </summary>
	public void F_CheckBuyProp(int pid, int id) {
		// Buys a prop with diamonds: pid is sent as "prop" and id as "item". No pending record is
		// stored.
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(CheckBuyProp_CallBack);
		Hashtable PurchaseHashtable = new Hashtable();
		PurchaseHashtable.Add("prop", pid.ToString());
		PurchaseHashtable.Add("item", id.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getDiamPurchase", PurchaseHashtable, callback, true);
	}

	private void CheckBuyProp_CallBack(string xml) {
		m_xmlDoc.LoadXml(xml);
		XmlNode itemNode = m_xmlDoc.SelectSingleNode("root/result");
		if (itemNode != null) {
			Debuger.Log("成功");
			// Diamonds are set to the server's absolute count only when it differs from the local
			// count.
			int tempdaim = int.Parse(itemNode.Attributes["diam"].Value);
			if (tempdaim != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(tempdaim);
			}

			int tempProp = int.Parse(itemNode.Attributes["prop"].Value);
			// Prop 1001 raises effect "5" and prop 1002 raises effect "4". Other props raise no
			// effect, but their count is still stored.
			if (tempProp == 1001) {
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "5");
			} else if (tempProp == 1002) {
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "4");
			}
			int tempNum = int.Parse(itemNode.Attributes["num"].Value);
			m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(tempProp, tempNum);
			// GetBuyPropResult carries "0" when a result arrived and "1" when it did not.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0");
		} else {
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "1");
		}
	}
}
