/*
 * Holds the player's friend-gift and invite state fetched from a web service. Each public request
 * method posts a named action through m_ControlMgr.m_WebHelper with a callback. The callback
 * parses the XML reply into fields, then raises a game event so other code can read the results
 * through the V_ properties. Every callback reuses one XmlDocument, so each reply replaces the one
 * loaded before it. The base lifecycle overrides do nothing here.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class FriendGiftDB : DataBase
{
	/// <summary>
	/// One entry parsed from a "gift" node of the gift list reply.
	/// </summary>
	public class GiftItem {
		public int index;					//礼物序号
		public string giftId;				//礼物ID
		public string FBId;					//礼物来源ID
		public bool isCanBack;				//是否可以回赠
		public int type;					//礼物类型
		public string Gval;					//礼物阶段值
	}
	
	/// <summary>
	/// 当日能够赠送的礼物标志
	/// </summary>
	private bool m_IsCanSendGift = false;
	
	/// <summary>
	/// Gifts keyed by their index attribute; when an index repeats, the first entry is kept.
	/// </summary>
	private Dictionary<int,GiftItem> m_GiftInfo = new Dictionary<int,GiftItem>();
	
	private XmlDocument m_xmlDoc = new XmlDocument();
	
	private bool m_inviteSuccess = false;				//FB邀请
	
	private bool m_ifGetFBInviteInfo = false;
	
	/// <summary>
	/// This and the next two fields hold the values of the last "win" node in an invite reply. They
	/// are not cleared when a later reply has none.
	/// </summary>
	private int m_getFBInviteID = 0;
	
	private string m_getFBInviteNum = null;
	
	private string m_getFBInviteBonus = null;
	
	public FriendGiftDB()
	{
		// With a null resolver the document does not fetch external resources referenced by server
		// XML.
		m_xmlDoc.XmlResolver = null;
	}
	
	public override void F_InitData()
	{
		
	}
	
	protected override void CheckAllDataReal()
	{
		
	}
	
	public override void F_GetGameDataFromServer ()
	{
		
	}
	
	public override void F_ReSetData ()
	{
		
	}
	
	#region 与服务器通信
	/// <summary>
	/// 获取礼物详细信息
	/// </summary>
	public void F_GetGiftInfo()
	{
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(GiftInfo_CallBack);
		// The action takes no parameters, so the table is null.
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGiftList",null,callback);

	}
	
	private void GiftInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		// When no node matches, the list is empty rather than null, so the dictionary is still
		// cleared and the event still raised.
		XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/gift");
		if(nodeList != null)
		{
			//清空
			m_GiftInfo.Clear();
			
			for(int i = 0;i < nodeList.Count;i++)
			{
				GiftItem item = new GiftItem();
				item.index = int.Parse(nodeList[i].Attributes["index"].Value);
				item.giftId = nodeList[i].Attributes["glid"].Value;
				item.FBId = nodeList[i].Attributes["fid"].Value;
				// A ptype of 0 means the gift can be returned; any other value, for example 1,
				// gives false.
				item.isCanBack = (int.Parse(nodeList[i].Attributes["ptype"].Value) == 0);
				item.Gval = nodeList[i].Attributes["value"].Value;
				item.type = int.Parse(nodeList[i].Attributes["gtype"].Value);
				
				// A later gift with an index already stored is logged and skipped.
				if(m_GiftInfo.ContainsKey(item.index))
				{
					Debug.LogError("接收礼物有重复序号的信息，序号为："+item.index);
					continue;
				}
				
				m_GiftInfo.Add(item.index,item);
				
			}
			
			// Raised once, after all nodes are processed.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk,null);
		}

	}
	
	/// <summary>
	/// 发送赠送礼物请求
	/// </summary>
	public void F_SendFriendGift(string Friends)
	{
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(SendGift_CallBack);
		
		Hashtable table = new Hashtable();
		
		// The whole friend string goes as one "fid" value, and "gid" is fixed at "0".
		table.Add("fid",Friends);
		table.Add("aid",m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
		table.Add("gid","0");
		
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGift",table,callback);
		
	}
	
	private void SendGift_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode resultNode = m_xmlDoc.SelectSingleNode("result");
		if(resultNode != null)
		{
			//关闭弹出框
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
			
			// The open alert is closed first. A "suc" of 0 means failure and any other value
			// success. Either way a message box is shown, built from two text ids joined by "^".
			if(int.Parse(resultNode.Attributes["suc"].Value) == 0)
			{
				//发送失败
				//弹出提示框信息
				string strContent = m_ControlMgr.m_DBMgr.F_GetStrById(30005);
				string strDescription = m_ControlMgr.m_DBMgr.F_GetStrById(30006);
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox,strContent+"^"+strDescription);
			}
			else
			{
				
				//弹出提示框信息
				string strContent = m_ControlMgr.m_DBMgr.F_GetStrById(30007);
				string strDescription = m_ControlMgr.m_DBMgr.F_GetStrById(30008);
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox,strContent+"^"+strDescription);
			}
		}
	}
	
	/// <summary>
	/// 收取礼物请求
	/// </summary>
	public void F_CollectGift(string giftId)
	{
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(Collect_CallBack);
		Hashtable table = new Hashtable();
		
		table.Add("aid",m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
		table.Add("gid",giftId);
		
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCollectGift",table,callback);
	}
	
	/// <summary>
	/// Sets the player's points from "plg", then raises the same CollectGiftInfoOk event as the
	/// gift list fetch, so listeners refresh in both cases.
	/// </summary>
	private void Collect_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode resultNode = m_xmlDoc.SelectSingleNode("result");
		if(resultNode != null)
		{
			//关闭弹出框
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
			
			//更新玩家点数，并通知刷新礼物信息
			int pg = int.Parse(resultNode.Attributes["plg"].Value);
			m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(pg);
			
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk,null);
		}
	}
	
	/// <summary>
	/// 询问当前礼物赠送权限
	/// </summary>
	public void F_IsSendGift()
	{
		NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(IsSend_CallBack);
		
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift",null,callback);
	}
	
	private void IsSend_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		// Only the last node's "num" decides the flag: nodes with 3 then 0 give false. With no
		// nodes, the flag keeps its earlier value.
		XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/gif");
		if(nodeList != null)
		{
			for(int i = 0;i < nodeList.Count;i++)
			{
				m_IsCanSendGift = (int.Parse(nodeList[i].Attributes["num"].Value) > 0);
			}
			
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSendInfoOk,null);
		}
	}
	#endregion
	
	#region FB 邀请
	/// <summary>
	/// FB邀请好友
	/// </summary>
	/// <param name='friendList'>
	/// Friends.
	/// </param>
	public void F_FBInviteFriend(string friendList)
	{
		Hashtable table = new Hashtable();
		table.Add("invite",friendList);
		table.Add("type","1");
		
		Debug.LogError("F_FBInviteFriend");
		
		// The reply is only logged by Invite_CallBack. InviteSuccessOk is raised right after
		// posting, before any reply arrives.
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getInviteFriend",table,new NetManager.RequestCallbackStringTable(Invite_CallBack));
		
		//发送邀请信息成功却不一定冲正常的发送邀请
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessOk,null);
		
		
	}
	
	private void Invite_CallBack(string xml)
	{
		Debug.Log("服务器收到邀请"+xml);
	}
	
	//获取FB邀请处理
	public void FBInviteInfo_CallBack(string xml)
	{
		// The flag is reset to false and set to true only when at least one "win" node exists. The
		// event below is raised in every branch, even when nothing was found.
		m_xmlDoc.LoadXml(xml);
		XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/win");
		if(nodeList != null)
		{
			m_ifGetFBInviteInfo = false;
			if(nodeList.Count > 0)
			{
				for(int i = 0;i < nodeList.Count;i++)
				{
					m_getFBInviteID = int.Parse(nodeList[i].Attributes["bid"].Value);
					m_getFBInviteNum = nodeList[i].Attributes["value"].Value;
					m_getFBInviteBonus = nodeList[i].Attributes["bonus"].Value;
				}
				
				m_ifGetFBInviteInfo = true;
			}
		}
		else
		{
			m_ifGetFBInviteInfo = false;
		}
		
		//发送得到消息
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBInvite,null);
	}
	#endregion
	
	#region 提供给外部使用的接口
	/// <summary>
	/// The only writer of m_inviteSuccess in this class; the invite methods here do not set it.
	/// </summary>
	public bool V_InviteSuccess
	{
		get
		{
			return m_inviteSuccess;
		}
		set
		{
			m_inviteSuccess = value;
		}
	}
	
	/// <summary>
	/// Counts distinct indexes, since duplicates are skipped.
	/// </summary>
	public int V_GiftItemNum
	{
		get {return m_GiftInfo.Count;}
	}
	
	public bool V_IsCanSendGift
	{
		get{return m_IsCanSendGift;}
	}
	
	public bool V_IsFBFriendInvited
	{
		get {return m_ifGetFBInviteInfo;}
	}
	
	public int V_FBFriendInvitedID
	{
		get {return m_getFBInviteID;}
	}
	
	/// <summary>
	/// Null until an invite reply with a "win" node arrives.
	/// </summary>
	public string V_FBFriendInvitedNum
	{
		get {return m_getFBInviteNum;}
	}
	
	public string V_FBFriendInvitedBonus
	{
		get {return m_getFBInviteBonus;}
	}
	#endregion
}
