/*
 * Fetches the player's VIP standing from the server and turns it into display strings.
 * F_GetVipInfo posts a "getPlayerRank" request, and the XML reply reaches VipInfo_CallBack. The
 * callback parses the comma-separated attributes of the "vip" element into the one VIPInfo that
 * V_VipInfo exposes, then raises VipInfoOk so listeners know to read it. Fields are overwritten in
 * place, so any field the reply does not set keeps its earlier value.
 */
using UnityEngine;
using System;
using System.Xml;

public class VIPDB : DataBase
{
	/// <summary>
	/// Holds display-ready strings for the current and next VIP level; "-" marks a value that is
	/// not loaded or does not apply, and NowExp/NextExp hold the raw experience counts.
	/// </summary>
	public class VIPInfo
	{
		public int Lv = -1;
		public string Discount = "-";
		public string NextDiscount = "-";
		public string AddExp = "-";
		public string NextAddExp = "-";
		public string RaceReward = "-";
		public string NextRaceReward = "-";
		public string WeekReward = "-";
		public string NextWeekReward = "-";
		public string MedaSpin = "-";
		public string NextMedaSpin = "-";
		public string ShopAddExp = string.Empty;
		public long NowExp;
		public long NextExp;
		public bool isLvUp = false;
	}
	/// <summary>
	/// Static, so the "vip_player_login_1" event is logged at most once per run across all
	/// instances; if logging throws, it stays set so a later reply can try again.
	/// </summary>
	static bool vipLogEvent = true;
	
	private VIPInfo m_VipInfo = new VIPInfo();

	private XmlDocument m_xmlDoc = new XmlDocument();
	public VIPDB()
	{
	}
	
	public override void F_InitData ()
	{
	}
	
	protected override void CheckAllDataReal ()
	{
	}
	
	public override void F_GetGameDataFromServer ()
	{
	}
	
	public override void F_ReSetData ()
	{
	}

	public VIPInfo V_VipInfo
	{
		get{return m_VipInfo;}
	}
	
	public void F_GetVipInfo()
	{
		NetManager.RequestCallbackStringTable VipInfoRequest=new NetManager.RequestCallbackStringTable(VipInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerRank",null,VipInfoRequest,true);
	}
	
	public void VipInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList nodeGameList = m_xmlDoc.SelectNodes("vip");
		if(nodeGameList != null)
		{
			string[] tempStrArray;
			int value = 0;
			float valueF = 0.0f;
			for(int i = 0; i < nodeGameList.Count; i++)
			{
				// Each matching node overwrites the same VIPInfo, so with several nodes the last
				// one wins. Levels of -1 and above fill the fields, and anything lower resets them
				// to "-".
				m_VipInfo.Lv = int.Parse(nodeGameList[i].Attributes["vipid"].Value);
				if(m_VipInfo.Lv >= -1)
				{
					if(m_VipInfo.Lv > 0 && vipLogEvent)
					{
						try
						{
							FB.AppEvents.LogEvent("vip_player_login_1");
							vipLogEvent = false;
						}
						catch (Exception)
						{						
							vipLogEvent = true;
						}
					}
					//计算当前
					tempStrArray = nodeGameList[i].Attributes["vipvalue"].Value.Split(',');
					m_VipInfo.NowExp = long.Parse(tempStrArray[0]);
					if(float.TryParse(tempStrArray[1], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.Discount = value.ToString() + "%";
					}
					else
					{
						m_VipInfo.Discount = "0%";
					}
					if(float.TryParse(tempStrArray[2], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.AddExp = value.ToString() + "%";
					}
					else
					{
						m_VipInfo.AddExp = "0%";
					}
					if(float.TryParse(tempStrArray[3], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.RaceReward = value.ToString() + "%";
					}
					else
					{
						m_VipInfo.RaceReward = "0%";
					}
					if(tempStrArray.Length>4)//每周比赛免费参加次数
					{
						if(float.TryParse(tempStrArray[4], out valueF))
						{
							value = (int)valueF;
							// This value is a count, not a fraction, so it is not multiplied by
							// 100; "n0" prints it with group separators and no decimals.
							m_VipInfo.WeekReward = value.ToString("n0");
						}
						else
						{
							m_VipInfo.WeekReward = "0%";
						}
					}
					if(tempStrArray.Length>5)
					{
						if(float.TryParse(tempStrArray[5], out valueF))
						{
							valueF = valueF * 100;
							value = (int)valueF;
							m_VipInfo.MedaSpin = value.ToString() + "%";
						}
						else
						{
							m_VipInfo.MedaSpin= "0%";
						}
					}
					//算下一级
					tempStrArray = nodeGameList[i].Attributes["nextvip"].Value.Split(',');
					m_VipInfo.NextExp = long.Parse(tempStrArray[0]);
					if(float.TryParse(tempStrArray[1], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.NextDiscount = value.ToString() + "%";
					}
					if(float.TryParse(tempStrArray[2], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.NextAddExp = value.ToString() + "%";
					}
					if(float.TryParse(tempStrArray[3], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.NextRaceReward = value.ToString() + "%";
					}
					if(tempStrArray.Length>4 && float.TryParse(tempStrArray[4], out valueF))
					{
						value = (int)valueF;
						m_VipInfo.NextWeekReward = value.ToString("n0");
					}
					if(tempStrArray.Length>5 && float.TryParse(tempStrArray[5], out valueF))
					{
						valueF = valueF * 100;
						value = (int)valueF;
						m_VipInfo.NextMedaSpin= value.ToString() + "%";
					}
					if(nodeGameList[i].Attributes["vipadd"] != null)
					{
						m_VipInfo.ShopAddExp = nodeGameList[i].Attributes["vipadd"].Value;
					}
					if(nodeGameList[i].Attributes["isvip"] != null)
					{
						m_VipInfo.isLvUp = (nodeGameList[i].Attributes["isvip"].Value=="1");
					}
				}
				else
				{
					// Lv, ShopAddExp and isLvUp are not reset here; they keep what this node or an
					// earlier reply set.
					m_VipInfo.NowExp = 0;
					m_VipInfo.NextExp = 0;

					m_VipInfo.Discount = "-";
					m_VipInfo.NextDiscount = "-";
					
					m_VipInfo.AddExp = "-";
					m_VipInfo.NextAddExp = "-";
					
					m_VipInfo.RaceReward = "-";
					m_VipInfo.NextRaceReward = "-";
					
					m_VipInfo.WeekReward = "-";
					m_VipInfo.NextWeekReward = "-";
					
					m_VipInfo.MedaSpin = "-";
					m_VipInfo.NextMedaSpin = "-";

				}
			}
		}
		
		// 消息向外传递
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VipInfoOk, null, null);
	}
}
