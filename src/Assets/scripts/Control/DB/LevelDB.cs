/*
 * Keeps the player's account state for a slots client (coins, diamonds, level and experience, the
 * bet ladder, hourly pay, daily sign-in rewards, funds, monthly cards, props, feature switches and
 * ad offers) and fills it from server XML replies. Most features come in pairs. An F_ method
 * builds a Hashtable of parameters and posts a named action through m_ControlMgr.m_WebHelper with
 * a callback. The callback loads the reply into the shared m_xmlDoc, copies attributes into fields
 * and then signals the UI through m_EventMgr.SendEvent with a short result code. The Set methods
 * for coins and diamonds raise PlayerInfoChange and the Only methods do not. Bet changes go
 * through m_selMultIndex over m_Multiple and are saved by SaveMissionUseBet.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;
using System.Collections;


public class LevelDB: DataBase
{
	/// <summary>
	/// Hourly pay claim state. Both claim callbacks fill it from the playerclaim node, and
	/// CanLevelUp_CallBack also overwrites m_PayNum from the "pay" attribute.
	/// UserCollect_CallBack22 sets m_GetPay back to 0 after it has sent its events.
	/// </summary>
	public class PlayerPay
	{
		//等级奖励相关
		public int m_coolPayTime = 0;  //冷却时间
		public int m_PassTime = 0;     //上一次时间
		public int m_PayInterval = 0; //等级工资间隔
		public int m_PayNum = 0;    //还剩一小时的工资
		public float m_PartPay = 0;      //工资百分比
		public long m_GetPay = 0;      //收集多少
		public bool m_stu = false;      //是否化成功
		public float m_Progress = 0;   //成功几率
		public bool IfAd = false; //是否看广告
		public int IfBet =0;
	}
	public PlayerPay m_PlayerPayInfo = new PlayerPay();
	/// <summary>
	/// One friend row from getFriendsList. The list holds these in m_FriendSort, and List.Sort uses
	/// CompareTo to order them.
	/// </summary>
	public class FBFriendSort:System.IComparable
	{
		public int Index = 0; //排名序号
		public int vipLv = 0; //Vip等级
		public string FBID;   //FBID
		public int LV = 0;     //玩家等级
		public string exp;    //经验值
		public string nick;//玩家昵称
		
		//重写CompareTo用于List<T>默认排序
		public int CompareTo(object obj)
		{
			// If obj is null or not an FBFriendSort, the as-cast gives null and reading model.LV
			// throws. The catch then rethrows it as a plain Exception that carries only the
			// message.
			try
			{
				//强制转化比较对象
				FBFriendSort model = obj as FBFriendSort;
				int result;
				// Only LV is compared, so Sort puts lower levels first. For example, a friend at
				// LV 3 sorts before one at LV 5. Equal levels return 0, and List.Sort is not
				// stable, so friends on the same level can come out in any order.
				if(this.LV>model.LV)
				{
					result = 1;
				}
				else if(this.LV<model.LV)
				{
					result = -1;
				}
				else
				{
					{
						result = 0;
					}
				}
				return result;
				
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}	
	}
	
	/// <summary>
	/// Every callback below reloads this one document. A callback must therefore read all it needs
	/// before it hands XML on to another parser. That is why DayBonusNew_CallBackFirst and
	/// FundInfo_CallBackFirst pass OuterXml strings and not nodes.
	/// </summary>
	private XmlDocument m_xmlDoc = new XmlDocument();
	
	public override void F_InitData()
	{
	}
	
	protected override void CheckAllDataReal()
	{
	}
	
	public override void F_GetGameDataFromServer()
	{
	}
	
	/// <summary>
	/// Resets only the friend-ranking flag. All other player fields keep their values until the
	/// next server reply overwrites them.
	/// </summary>
	public override void F_ReSetData()
	{
		m_IsGetFriendSort = false;
	}
	
	private string m_IfRate = "0";
	public string V_IfRate
	{
		get{return m_IfRate;}
		set{m_IfRate = value;}
	}
	
	private string m_userId = "0";//玩家账户
	public string V_UserId
	{
		get{return m_userId;}
		set{m_userId = value;}
	}
	
	private string m_userName = string.Empty; //玩家名字
	
	private string m_userHeadPic = string.Empty; //玩家头像
	private string m_fbId = string.Empty;//玩家fb账户名
	/// <summary>
	/// Backed by m_isFBLogin, which is declared further down. This class never sets that field
	/// itself, so only callers of this setter change it.
	/// </summary>
	public bool V_IsFbLogin
	{
		get{return m_isFBLogin;}
		set{m_isFBLogin = value;}
	}
	public string V_FBAccount
	{
		get{return m_fbId;}
		set{m_fbId = value;}
	}	
	
	
	//很多页面动画会重复显示
	private string m_fbShowBonus = string.Empty;//玩家fb登录奖励
	public string V_fbShowBonus
	{
		get{return m_fbShowBonus;}
	}
	private bool m_IfFirstPay = false;//每日首冲
	public bool V_IfFirstPay
	{
		get{return m_IfFirstPay;}
	}
	private bool m_IfFirstPayScence = false;//场景首冲
	public bool V_IfFirstPayScence
	{
		get{return m_IfFirstPayScence;}
		set{m_IfFirstPayScence = value;}
	}
	/// <summary>
	/// UserInfo_CallBack fills this from the fbBonus attribute and falls back to the string "5000"
	/// when the attribute is missing. m_fbShowBonus is filled the same way from fblogincoin.
	/// </summary>
	private string m_fbGetBonus = string.Empty;//玩家fb登录奖励
	public string V_fbGetBonus
	{
		get{return m_fbGetBonus;}
	}
	private bool m_isFBLogin = false;//玩家是否FB登录
	public PlayerPay V_PlayerPay
	{
		get{return m_PlayerPayInfo;}
	}
	private int m_bagNum = 0;//道具仓库个数
	public int V_BagNum
	{
		get{return m_bagNum;}
		set{m_bagNum = value;}
	}	
	public string V_UserNickName
	{
		set{m_userName = value;}
		get{return m_userName;}
	}	
	private Dictionary<string,List<string>> m_friend = null;//玩家好友
	public Dictionary<string,List<string>> V_Friend
	{
		get{return m_friend;}
		set{m_friend = value;}
	}		
	private bool m_IsLvUped = false; //是否升级
	/// <summary>
	/// Reading this property clears the flag. CanLevelUp_CallBack sets it, the first read returns
	/// true, and every later read returns false until the next level-up. So inspecting it for
	/// debugging also consumes it.
	/// </summary>
	public bool V_IsLvUped
	{
		get
		{
			if(m_IsLvUped)
			{
				m_IsLvUped = false;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	private bool m_GetLvUpBonue = false;//升级了是否收取金币
	public bool V_GetLvUpBonue
	{
		get{return m_GetLvUpBonue;}
		set{m_GetLvUpBonue = value;}
	}
	private long m_LvUpBouns = 0;//升级之后的奖励
	/// <summary>
	/// Comes from the "lvbonus" attribute, which is parsed with int.Parse and then widened to long.
	/// A value above the int range throws there, even though the field is a long.
	/// </summary>
	public long V_LvUpGetBonus
	{
		get{return m_LvUpBouns;}
	}
	
	//VIP轮盘
	private Dictionary<string,string> m_VipWheel = new Dictionary<string, string>();
	/// <summary>
	/// Keyed by the raw tier label taken from megaVip, with the text after ':' as the value.
	/// V_VipWheel2 uses the same keys and maps each label to the level numbers parsed out of it.
	/// </summary>
	public Dictionary<string,string> V_VipWheel
	{
		get{return m_VipWheel;}
	}
	private Dictionary<string,List<int>> m_VipWheel2 = new Dictionary<string, List<int>>();
	public Dictionary<string,List<int>> V_VipWheel2
	{
		get{return m_VipWheel2;}
	}
	
	//金币记录
	public class CoinsTrack
	{
		public int m_CoinsTrackValue = 0;
		public string m_CoinsTrackTitle = string.Empty;
	}
	private List<CoinsTrack> m_CoinsTrackList = new List<CoinsTrack>();
	public List<CoinsTrack> V_CoinsTrackList
	{
		get{return m_CoinsTrackList;}
	}
	
	//普通场景特有的等级奖励
	public class LevelUpLog
	{
		public string NextLevelExp = "0";
		public string NextLevelBonus = "0";
		public string NextLevelBet = "0";
		public int MyLevel;
		public int LeftLevel;
		public string LeftName;
		public int RightLevel;
		public string RightName;
	}
	private LevelUpLog m_LevelLog = new LevelUpLog();
	public LevelUpLog V_LevelLog
	{
		get{return m_LevelLog;}
	}
	/// <summary>
	/// CanLevelUp_CallBack resets this to 0 on every reply that reaches the gift nodes, and sets it
	/// to 2 only when a lvlGift node is present. No other value is written in this class.
	/// </summary>
	private int m_LevelType = 0;  //升级类型 0没奖励 1一小时 2升级 3VIP  升级的时候会显示奖励
	public int V_LevelType
	{
		get{return m_LevelType;}
	}
	/// <summary>
	/// m_NowInfo holds the reward just earned (root/lvlGift) and m_NextInfo holds the preview for
	/// the next level (root/nextlvlGift). Both are cleared and refilled in place, so references
	/// held by the UI stay valid.
	/// </summary>
	private LevelBonusInfo m_NowInfo = new LevelBonusInfo();
	private LevelBonusInfo m_NextInfo = new LevelBonusInfo();
	public LevelBonusInfo V_NowInfo
	{
		get{return m_NowInfo;}
	}
	public LevelBonusInfo V_NextInfo
	{
		get{return m_NextInfo;}
	}
	public class LevelBonusInfo
	{
		/// <summary>
		/// BagItemList and BagItemListValue are parallel lists: item codes 1 coin, 2 diamond, 3
		/// prop 1001 and 4 prop 1002, each paired with its amount as text. BagItemType counts the
		/// entries added, so it equals BagItemList.Count after a parse.
		/// </summary>
		public int Title;
		public int Diam;
		public int Wild;
		public int Double;
		public long Coin;
		public int BagItemType = 0;
		public List<int> BagItemList = new List<int>();
		public List<string> BagItemListValue = new List<string>();
	}
	
	/// <summary>
	/// s玩家相关
	/// </summary>
	private long m_NowPoint = 0;//玩家金币
	
	/// <summary>
	/// Diamond count. UserInfo_CallBack does not read it even when "diam" is present. It is set by
	/// F_SetPlayerDiam from the day bonus, fund, card and prop purchase replies, or changed by the
	/// two diamond methods below.
	/// </summary>
	private int m_NowDaim = 0;//玩家钻石
	
	public long V_GetNowPoint
	{
		get{return m_NowPoint;}
	}
	public int V_GetNowDaim
	{
		get{return m_NowDaim;}
	}
	private int m_level = 0; //等级
	public int V_Level
	{
		get{return m_level;}
	}
	
	private string m_FbShare = string.Empty;//fb分享奖励
	public string V_FbShare
	{
		get{return m_FbShare;}
	}
	
	//经验值
	private long m_exp = 0;
	/// <summary>
	/// m_allExp is the total compared against m_needExp. m_exp is the in-level value shown against
	/// m_NowNeedExp. Both come from the server as exp/cutexp and expup/cutexpup.
	/// </summary>
	private long m_allExp = 0;
	private bool m_isNew = false;
	public bool V_isNew
	{
		get{return m_isNew;}
		set{m_isNew = value;}
	}
	private long m_needExp = 0; 
	private long m_NowNeedExp = 0;
	public long V_ExpNum
	{
		get{return m_allExp;}
	}
	
	public long V_CutExpNum
	{
		get{return m_exp;}
	}
	public long V_NeedExpNum
	{
		get{return m_needExp;}
	}
	public long V_NowNeedExpNum
	{
		get{return m_NowNeedExp;}
	}
	
	//收集关卡
	public class CollectMisBonus
	{
		public int m_SpriteBonus = 0;
		public string m_SpriteName = string.Empty;
	}
	public class CollectMis
	{
		public bool m_IfCollect = false;
		public int m_ExtraBonus = 0;
		public string m_LV = string.Empty;
	}
	private List<CollectMis> m_CollectMission = new List<CollectMis>();
	public List<CollectMis> V_CollectMission
	{
		get{return m_CollectMission;}
	}
	private List<CollectMisBonus> m_CollectMissionBonus = new List<CollectMisBonus>();
	public List<CollectMisBonus> V_CollectMissionBonus
	{
		get{return m_CollectMissionBonus;}
	}
	private long m_CollectBoxBonus = 0;
	public long V_CollectBoxBonus
	{
		get{return m_CollectBoxBonus;}
	}
	private bool m_IfCanCollectMis = false;
	public bool V_IfCanCollectMis
	{
		get{return m_IfCanCollectMis;}
		set{m_IfCanCollectMis = value;}
	}
	
	//每日转盘
	private List<string> m_DailyTurntable = new List<string>();
	public List<string> V_DailyTurntable
	{
		get{return m_DailyTurntable;}
		set{m_DailyTurntable = value;}
	}
	private long m_DailyTurntableBonus = 0;
	public long V_DailyTurntableBonus
	{
		get{return m_DailyTurntableBonus;}
		set{m_DailyTurntableBonus = value;}
	}
	private float m_DailyTurntableVip = 0;
	public float V_DailyTurntableVip
	{
		get{return m_DailyTurntableVip;}
		set{m_DailyTurntableVip = value;}
	}
	/// <summary>
	/// Defaults to true. Nothing in this class writes it apart from the setter.
	/// </summary>
	private bool m_ActivityOne = true;
	public bool V_ActivityOne
	{
		get{return m_ActivityOne;}
		set{m_ActivityOne = value;}
	}
	
	/// <summary>
	/// Uses a strict greater-than test and raises no event. A change that would leave exactly 0 is
	/// ignored here: 5 + (-5) = 0 is rejected, while F_ChangePlayerDiam accepts it.
	/// </summary>
	public void F_ChangePlayerDiamOnly(int changeNum)
	{
		if((m_NowDaim+changeNum)>0)
		{
			m_NowDaim +=changeNum;
		}
	}
	
	/// <summary>
	/// Refuses any change that would make the count negative. Otherwise it goes through
	/// F_SetPlayerDiam so listeners get PlayerInfoChange. For example, 20 + (-30) = -10 leaves the
	/// count unchanged and sends no event.
	/// </summary>
	public void F_ChangePlayerDiam(int changeNum)
	{
		if((m_NowDaim+changeNum)>=0)
		{
			F_SetPlayerDiam(m_NowDaim+changeNum);
		}
	}
	
	/// <summary>
	/// Assigns with no range check. The callbacks use it for server-authoritative totals, so a
	/// server value replaces the local one outright.
	/// </summary>
	public void F_SetPlayerDiam(int NowDiam)
	{
		m_NowDaim = NowDiam;
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.PlayerInfoChange, null);
	}
	
	/// <summary>
	/// Accepts a result of exactly 0, unlike the diamond Only variant. It raises no
	/// PlayerInfoChange, so the caller must send its own UI event, as the card and prop purchase
	/// callbacks do with OnlyAddCoinAdmin.
	/// </summary>
	public void F_ChangePlayerPointOnly(long changeNum)
	{
		if((m_NowPoint+changeNum)>=0)
		{
			m_NowPoint +=changeNum;
			Debuger.Log(m_NowPoint+"_"+changeNum);
		}
	}
	
	/// <summary>
	/// A change that would go below zero is dropped silently. For example, 100 + (-150) leaves 100
	/// and sends no event. Otherwise the new total goes through F_SetPlayerPoint.
	/// </summary>
	public void F_ChangePlayerPoint(long changeNum)
	{
		if((m_NowPoint+changeNum)>=0)
		{
			F_SetPlayerPoint(m_NowPoint+changeNum);
		}
	}
	
	public void F_SetPlayerPoint(long NowNum)
	{
		m_NowPoint = NowNum;
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.PlayerInfoChange, null);
	}
	
	/// <summary>
	/// The test is inclusive, so a cost equal to the current coins counts as affordable.
	/// </summary>
	public bool F_IsEnoughPoint(long costPoint)
	{
		if(m_NowPoint >= costPoint)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Only m_allExp is capped at m_needExp, and m_exp keeps growing. For example, with needExp
	/// 1000 and allExp 950, adding 100 gives allExp 1000 (capped) while cutexp rises by the full
	/// 100.
	/// </summary>
	public void F_AddPlayerExp(long changeNum)
	{
		m_allExp +=changeNum;
		m_exp +=changeNum;
		if(m_allExp>m_needExp)
		{
			m_allExp = m_needExp;
		}
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.PlayerInfoChange, null);
	}
	
	/// <summary>
	/// Applies only when the total differs from the stored one. A call with the same AllExp but a
	/// new NowExp changes nothing and raises no event.
	/// </summary>
	public void F_SetPlayerExp(long AllExp,long NowExp)
	{
		if(m_allExp !=AllExp)
		{
			m_allExp = AllExp;
			m_exp = NowExp;
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.PlayerInfoChange, null);
		}
	}
	//玩家下注
	//下注的相关信息
	private float m_NewBetCanUse = -1f;
	/// <summary>
	/// Holds -1 until the first level-up reply. After that it holds the last, and largest, value of
	/// the new bet ladder from the "bet" attribute.
	/// </summary>
	public float V_NewBet
	{
		get{return m_NewBetCanUse;}
	}
	/// <summary>
	/// Index into m_Multiple. Most selection methods call SaveMissionUseBet after changing it.
	/// V_UseBet wraps it back into range when it is read.
	/// </summary>
	private int m_selMultIndex = 0;
	private string m_LvUpOpenMission = string.Empty;
	public string V_LvUpOpenMission
	{
		get{return m_LvUpOpenMission;}
	}
	private List<string> m_NextOpenMission = new List<string>();
	public List<string> V_NextOpenMission
	{
		get{return m_NextOpenMission;}
		set{m_NextOpenMission = value;}
	}
	/// <summary>
	/// Adds a mission at the front and skips one already in the list, so the newest distinct entry
	/// comes first.
	/// </summary>
	public void F_Insert(string temp)
	{
		if(!m_NextOpenMission.Contains(temp))
		{
			m_NextOpenMission.Insert(0,temp);
		}
	}
	
	/// <summary>
	/// m_Multiple is the live bet ladder in ascending order. m_MultipleOld is a copy of the server
	/// ladder that BetOld restores, which drops the jackpot bets merged in by AddBet. The "2" lists
	/// are filled only by UserInfo_CallBack.
	/// </summary>
	public List<long> m_Multiple = new List<long>{10L,100L,1000L}; 
	public List<long> m_MultipleOld =new List<long>{10L,100L,1000L};
	public List<long> m_Multiple2 = new List<long>{10L,100L,1000L}; 
	public List<long> m_MultipleOld2 =new List<long>{10L,100L,1000L};
	
	public float V_UseBet
	{
		// The getter writes back: m_selMultIndex becomes itself modulo Count. For example, an
		// index of 4 on a three-entry ladder is stored as 1 and the bet at index 1 is returned. An
		// empty ladder makes the modulo throw DivideByZeroException.
		get{return m_Multiple[(m_selMultIndex%=m_Multiple.Count)];}
	}
	public float V_MinBet
	{
		get{return m_Multiple[0];}
	}
	
	public float V_MaxBet
	{
		get{return m_Multiple[m_Multiple.Count-1];}
	}
	/// <summary>
	/// With a mission minimum above zero, the index keeps stepping, wrapping at both ends, until it
	/// lands on a bet at or above MinBet. For example, on {10,100,1000} with MinBet 100 and index
	/// 2, adding goes to 0 (10, too low) and then to 1, returning 100. The Exists test ends the
	/// loop after one step when no bet reaches MinBet, which stops it from spinning forever.
	/// </summary>
	public long F_ChangeBet(bool isAdd)
	{
		float MinBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinBet;
		if(MinBet >0f)
		{
			if(isAdd)
			{
				do{
					m_selMultIndex++;
					m_selMultIndex%= m_Multiple.Count;
				}
				while(m_Multiple[m_selMultIndex] < MinBet && m_Multiple.Exists(b => b >= MinBet)); 
			}
			else
			{
				do{
					m_selMultIndex--;
					if(m_selMultIndex<0)
					{
						m_selMultIndex = m_Multiple.Count-1;
					}
				}while(m_Multiple[m_selMultIndex] < MinBet && m_Multiple.Exists(b => b >= MinBet)); 
			}
		}
		else
		{
			if(isAdd)
			{
				m_selMultIndex++;
				m_selMultIndex%= m_Multiple.Count;
			}
			else
			{
				m_selMultIndex--;
				if(m_selMultIndex<0)
				{
					m_selMultIndex = m_Multiple.Count-1;
				}
			}
		}
		
		// The chosen bet is saved before it is returned, so the mission or the settings store
		// always holds the bet just shown.
		SaveMissionUseBet();
		return m_Multiple[m_selMultIndex];
	}
	/// <summary>
	/// Selects the top rung and saves it, with no check against coins or the mission minimum.
	/// </summary>
	public long F_SetMaxBet()
	{
		m_selMultIndex = m_Multiple.Count-1;
		
		SaveMissionUseBet();
		return m_Multiple[m_selMultIndex];
	}
	/// <summary>
	/// Reads the top rung without touching m_selMultIndex and without saving.
	/// </summary>
	public float F_GetCanUseMaxBet()
	{
		int m_selMultIndex2 = m_Multiple.Count-1;
		
		return m_Multiple[m_selMultIndex2];
	}
	
	/// <summary>
	/// Selects a bet only on an exact match. A value that is not in the ladder leaves the selection
	/// as it was and saves nothing.
	/// </summary>
	public void F_SetPlayUseBet(long UseBet)
	{
		for(int i=0;i<m_Multiple.Count;i++)
		{
			if(m_Multiple[i] == UseBet)
			{
				m_selMultIndex = i;
				SaveMissionUseBet();
				break;
			}
		}
	}
	//寻找可下注的值
	public long F_FindCanUseBet(long SlotsLineNum)
	{
		// Scans from the largest bet down and picks the first whose total cost, line count times
		// bet, fits the current coins. For example, with 20 lines, 5000 coins and {10,100,1000}:
		// 20000 is too much and 2000 fits, so index 1 and a bet of 100. If nothing fits, index 0
		// is chosen even though it is not affordable.
		for(int i=m_Multiple.Count-1;i>=0;i--)
		{
			long needBet = SlotsLineNum*m_Multiple[i];
			if(m_NowPoint>=needBet)
			{
				m_selMultIndex = i;
				SaveMissionUseBet();
				return m_Multiple[m_selMultIndex];
			}
		}
		m_selMultIndex = 0;
		SaveMissionUseBet();
		return m_Multiple[0];
	}
	/// <summary>
	/// Rebuilds m_Multiple from m_MultipleOld element by element, so the two lists stay separate
	/// objects. m_selMultIndex is not changed, and V_UseBet wraps it if the ladder got shorter.
	/// </summary>
	public void BetOld()
	{
		m_Multiple.Clear();
		foreach(long bet in m_MultipleOld)
		{
			m_Multiple.Add(bet);
		}
	}
	/// <summary>
	/// Inserts a bet while keeping the ladder ascending, and ignores values already present. For
	/// example, {10,100,1000} plus 500: the loop finds 100 &lt; 500 &lt; 1000 and inserts at index
	/// 2, giving {10,100,500,1000}. m_selMultIndex is not moved, so inserting below the selected
	/// rung shifts which bet it points to.
	/// </summary>
	public void AddBet(long betResult)
	{
		if(!m_Multiple.Contains(betResult))
		{
			if(m_Multiple.Count > 0)
			{
				//小于最小值
				if(betResult<m_Multiple[0])
				{
					m_Multiple.Insert(0,betResult);
				}
				else if(betResult>m_Multiple[m_Multiple.Count-1])
				{
					m_Multiple.Add(betResult);
				}
				else
				{
					for(int i=0;i<m_Multiple.Count-1;i++)
					{
						if((betResult > m_Multiple[i])&&(betResult<m_Multiple[i+1]))
						{
							m_Multiple.Insert(i+1,betResult);
							break;
						}
					}
				}
			}
			else
			{
				m_Multiple.Add(betResult);
			}
		}
	}
	//当前下注信息存储到MissionDB.MissionInfo,在SetSlotGame存储
	private void SaveMissionUseBet()
	{
		// Missions with a non-empty NewBet keep their last bet on the mission object itself. All
		// others store it through SettingDB, with 0 as the first argument.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet!=string.Empty)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.LastUseBet2 = m_Multiple[m_selMultIndex];

			return;
		}
			int NewIntVal=0;
		m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionUseBet(NewIntVal,m_Multiple[m_selMultIndex]);
	}
	
	//获取玩家字段
	public void UserInfo_CallBack(string xml)
	{
		// The "account" node and the "player" node are checked on their own. A banned flag of 1
		// shows alert 30003, but a "player" node in the same reply is still parsed. Missing
		// required attributes such as gold, lv, exp, expup, isfb or bet make the attribute access
		// throw.
		m_xmlDoc.LoadXml(xml);
		XmlNode m_accountInfo = m_xmlDoc.SelectSingleNode("account");
		if(m_accountInfo != null)
		{
			int i = int.Parse(m_accountInfo.Attributes["flag"].Value);
			if(i == 1)
			{
				//账户被禁止
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,"30003",null);
			}
		}
		m_accountInfo = m_xmlDoc.SelectSingleNode("player");
		if(m_accountInfo != null)
		{	
			// Both "2" ladders are cleared before they are refilled from "bet" further down.
			// m_Multiple itself is not touched by this callback.
			m_Multiple2.Clear();
			m_MultipleOld2.Clear();
			m_userId = m_accountInfo.Attributes["id"].Value;   //玩家账户

			m_NowPoint = long.Parse(m_accountInfo.Attributes["gold"].Value); //玩家金币

			m_IfRate = m_accountInfo.Attributes["isRate"].Value;		
			
			if(m_accountInfo.Attributes["diam"] !=null)
			{
				//钻石信息另外发包获取
			}
			
			m_level = int.Parse(m_accountInfo.Attributes["lv"].Value);  //等级
			
			m_exp = long.Parse(m_accountInfo.Attributes["cutexp"].Value);
			m_allExp = long.Parse(m_accountInfo.Attributes["exp"].Value);
			if(m_accountInfo.Attributes["isnew"]!=null)
			{
				// isnew counts as true only for the exact text "1". A missing attribute leaves the
				// player marked as not new.
				m_isNew = (m_accountInfo.Attributes["isnew"].Value =="1")?true:false;
			}
			else
			{
				m_isNew =false;
			}
			m_needExp = long.Parse(m_accountInfo.Attributes["expup"].Value);
			m_NowNeedExp = long.Parse(m_accountInfo.Attributes["cutexpup"].Value);
			// m_IsFirstFBLogin is consumed once by V_IsFBFirstLogin. Only an isfb value of 1 arms
			// it.
			m_IsFirstFBLogin = int.Parse(m_accountInfo.Attributes["isfb"].Value) == 1;
			m_IsFBLiked = int.Parse(m_accountInfo.Attributes["isfblike"].Value)==1;
			if(m_accountInfo.Attributes["fbBonus"]!=null)
			{
				m_fbGetBonus = m_accountInfo.Attributes["fbBonus"].Value;
			}
			else
			{
				m_fbGetBonus = "5000";
			}
			if(m_accountInfo.Attributes["fblogincoin"]!=null)
			{
				m_fbShowBonus = m_accountInfo.Attributes["fblogincoin"].Value;
			}
			else
			{
				m_fbShowBonus = "5000";
			}
			if(m_accountInfo.Attributes["firstCharge"]!=null)
			{
				m_IfFirstPay = int.Parse(m_accountInfo.Attributes["firstCharge"].Value) == 1;
			}
			else
			{
				m_IfFirstPay=false;
			}
			// Both VIP maps are cleared even when megaVip is absent, so a reply without it leaves
			// them empty rather than stale.
			m_VipWheel.Clear();
			m_VipWheel2.Clear();
			//获取vip轮盘信息
			if(m_accountInfo.Attributes["megaVip"]!=null)
			{
				// The format is "label:value" pairs joined by ';'. Dictionary.Add throws if a
				// label repeats, and a pair without ':' makes tempVip[1] throw.
				string[] tempS = m_accountInfo.Attributes["megaVip"].Value.Split(';');
				foreach(string vipTemp in tempS)
				{
					string[] tempVip = vipTemp.Split(':');
					m_VipWheel.Add(tempVip[0],tempVip[1]);
					List<int> tempList = new List<int>();
					// The "VIP " prefix is removed, and then the label is read either as a range
					// split on '-' or as a list split on '+', dropping empty parts. For example,
					// "VIP 1-3" gives [1,3], "VIP 5+" gives [5] and "VIP 2+4" gives [2,4].
					string tempStr = tempVip[0].Replace("VIP ",string.Empty);
					string[] tempS2 = tempStr.Split('-');
					if(tempS2.Length == 1)
					{
						string[] tempS3 = tempS2[0].Split('+');
						foreach(string vipTemp2 in tempS3)
						{
							if(vipTemp2 != string.Empty)
							{
								tempList.Add(int.Parse(vipTemp2));
							}
						}
					}
					else
					{
						foreach(string vipTemp2 in tempS2)
						{
							tempList.Add(int.Parse(vipTemp2));
						}
					}
					m_VipWheel2.Add(tempVip[0],tempList);
				}
			}
			//下注信息
			string[] tempStrList = m_accountInfo.Attributes["bet"].Value.Split(',');
			// The comma-separated "bet" list goes into the "2" ladders only. Each element must
			// parse as a long, or the rest of the callback, including playerInfoOk, does not run.
			for(int i =0;i<tempStrList.Length;i++)
			{
				m_Multiple2.Add(long.Parse(tempStrList[i]));
				m_MultipleOld2.Add(long.Parse(tempStrList[i]));
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.playerInfoOk,null);
		}
	}
	
	/// <summary>
	/// Asks the server whether the player levelled up on the current mission, sending the mission
	/// type from MissionDB and the current mission's Id.
	/// </summary>
	public void F_GetUserCanLevelUp()
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(CanLevelUp_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("type",m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType);//1.代表小关卡，如果还有大关卡填2
		pParam.Add("levelId",m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotLvlUp",pParam,callBackMethd);
	}
	
	private void CanLevelUp_CallBack(string xml)
	{
		//可以升级
		UnityEngine.Debug.Log("玩家升级："+xml);
		// SettingDB gets the raw reply string before m_xmlDoc is loaded, so its parsing does not
		// depend on this class's document.
		m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack(xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode m_accountInfo = m_xmlDoc.SelectSingleNode("root/player");
		if(m_accountInfo != null)
		{	
			m_LevelType = 0;//大厅升级
			// When the reported level equals the stored one, the method returns at once. The
			// next-level preview, the reward, the slot icon bets, the achievements and the
			// slotsInfoChange event are all skipped.
			if(m_level  == int.Parse(m_accountInfo.Attributes["lv"].Value))
			{
				return;
			}
			m_level = int.Parse(m_accountInfo.Attributes["lv"].Value);  //等级
			// A Facebook app event is logged on each level that is a multiple of ten, for example
			// 10, 20 and 30.
			if(m_level%10==0)
			{
				//Level_achieved
				var parameters = new Dictionary<string, object>();
				parameters["level_achieved_value"] =m_level;
				FB.AppEvents.LogEvent("level_achieved",parameters:parameters);
				
			}
			m_exp = long.Parse(m_accountInfo.Attributes["cutexp"].Value);
			m_allExp = long.Parse(m_accountInfo.Attributes["exp"].Value);
			m_needExp = long.Parse(m_accountInfo.Attributes["expup"].Value);
			m_NowNeedExp = long.Parse(m_accountInfo.Attributes["cutexpup"].Value);
			m_PlayerPayInfo.m_PayNum=int.Parse(m_accountInfo.Attributes["pay"].Value);
			//分享奖励
			if(m_accountInfo.Attributes["shareBonus"] !=null)
			{
				m_FbShare = m_accountInfo.Attributes["shareBonus"].Value;
			}
			else
			{
				m_FbShare = "0";
			}
			//奖励信息
			m_LvUpBouns = int.Parse(m_accountInfo.Attributes["lvbonus"].Value);
			//下注信息
			m_LvUpOpenMission = m_accountInfo.Attributes["openLevel"].Value;
			// A non-empty openLevel lets MissionDB mark newly opened missions before it starts
			// mission downloads for the new level. The same value is then saved locally through
			// SettingDB.
			if(m_LvUpOpenMission != string.Empty)
			{
				//升级之后插入玩家关卡等级
				m_ControlMgr.m_DBMgr.m_MissionDB.CheckIsMissionIsOpen(m_level);
			}
			m_ControlMgr.m_DBMgr.m_MissionDB.F_GetMissionDownload(m_level);
			
			if(m_LvUpOpenMission != string.Empty)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel(m_LvUpOpenMission);//保存到本地
			}
			//等级升级说明
			float tempFloatValue = m_NowNeedExp;
			if(tempFloatValue >=1000000)
			{
				tempFloatValue = tempFloatValue/1000000f;
				m_LevelLog.NextLevelExp = tempFloatValue.ToString("n0")+"M";
			}
			else
			{
				m_LevelLog.NextLevelExp = tempFloatValue.ToString("n0");
			}
			
			tempFloatValue = float.Parse(m_accountInfo.Attributes["ntlvlbonus"].Value);
			if(tempFloatValue >=1000000)
			{
				tempFloatValue = tempFloatValue/1000000f;
				m_LevelLog.NextLevelBonus = tempFloatValue.ToString("n0")+"M";
			}
			else
			{
				m_LevelLog.NextLevelBonus = tempFloatValue.ToString("n0");
			}
			m_LevelLog.NextLevelBet = (m_accountInfo.Attributes["ntlvlbet"].Value);
			// The format is "myLevel;leftLevel,leftName;rightLevel,rightName". The left and right
			// parts must each contain a comma, or the index reads throw.
			if(m_accountInfo.Attributes["level"]!=null)
			{
				string[] tempLevels = m_accountInfo.Attributes["level"].Value.Split(';');
				m_LevelLog.MyLevel = int.Parse(tempLevels[0]);
			
				string[] tempLevels2 = tempLevels[1].Split(',');
				m_LevelLog.LeftLevel = int.Parse(tempLevels2[0]);
				m_LevelLog.LeftName = (tempLevels2[1]);
				tempLevels2 = tempLevels[2].Split(',');
				m_LevelLog.RightLevel = int.Parse(tempLevels2[0]);
				m_LevelLog.RightName = (tempLevels2[1]);
			}
			
			// The new ladder replaces both m_Multiple and m_MultipleOld. m_NewBetCanUse records
			// its last, and largest, value. m_selMultIndex is not reset, so the same index can now
			// point at a different bet.
			string[] tempBetStr = m_accountInfo.Attributes["bet"].Value.Split(',');
			float maxBet = m_Multiple[m_Multiple.Count-1];
			float newMaxBet = float.Parse(tempBetStr[tempBetStr.Length-1]);
			if(newMaxBet > maxBet)
			{
				m_NewBetCanUse = float.Parse(tempBetStr[tempBetStr.Length-1]);
			}
			else
			{
				m_NewBetCanUse = float.Parse(tempBetStr[tempBetStr.Length-1]);
			}
			
			m_Multiple.Clear();
			m_MultipleOld.Clear();
			for(int i=0;i<tempBetStr.Length;i++)
			{
				m_Multiple.Add(long.Parse(tempBetStr[i]));
				m_MultipleOld.Add(long.Parse(tempBetStr[i]));
			}
			//大奖奖励
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet.Count >0)
			{
				foreach(long tempBetR in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet)
				{
					AddBet(tempBetR);
				}
			}
			m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.HighestLevel,m_level);
			// The VIP achievements are checked on every level-up that gets this far, so a player
			// who already passed VIP 1 or 10 unlocks them again each time.
			if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv>=1)
			{
				m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
			}
			if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv>=10)
			{
				m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
			}
			// These flags are consumed by V_IsLvUped, which is read once, and by V_GetLvUpBonue,
			// which the UI clears through its setter.
			m_IsLvUped = true;
			m_GetLvUpBonue = true;
			switch(m_ControlMgr.PlatformType)
			{
			case EM_PlatformType.Amazon:
				m_ControlMgr.m_AmazonHelper.F_SetLeaderBoardsValue(AmazonHelper.EM_LeaderBoardsId.levelLeader,m_level);
				break;
			}
		}
		else
		{
			// With no player node, Amazon builds ask m_LvDB to request again and leave at once.
			// Google builds post the request again from this instance and then go on to read the
			// gift, slot and achievement nodes of this same reply.
			switch(m_ControlMgr.PlatformType)
			{
				case EM_PlatformType.Amazon:
					m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCanLevelUp();
				return;
			case EM_PlatformType.Google:
				F_GetUserCanLevelUp();
				break;
			}
		}
		//可升级的信息
		m_accountInfo = m_xmlDoc.SelectSingleNode("root/nextlvlGift");
		if(m_accountInfo != null)
		{
			m_NextInfo.BagItemType = 0;
			m_NextInfo.BagItemList.Clear();
			m_NextInfo.BagItemListValue.Clear();
			m_LevelType = 0;
			Debuger.Log("nextlvlGift："+m_accountInfo.OuterXml);
			m_NextInfo.Title = int.Parse(m_accountInfo.Attributes["lvl"].Value);
			if(m_accountInfo.Attributes["gold"] !=null)
			{
				m_NextInfo.Coin = int.Parse(m_accountInfo.Attributes["gold"].Value);
			}
			else
			{
				m_NextInfo.Coin = 0;
			}
			if(m_NextInfo.Coin >0)
			{
				m_NextInfo.BagItemType++;
				m_NextInfo.BagItemList.Add(1);
				m_NextInfo.BagItemListValue.Add(m_NextInfo.Coin.ToString());
			}
			if(m_accountInfo.Attributes["diam"] !=null)
			{
				m_NextInfo.Diam = int.Parse(m_accountInfo.Attributes["diam"].Value);
			}
			else
			{
				m_NextInfo.Diam = 0;
			}
			if(m_NextInfo.Diam >0)
			{
				m_NextInfo.BagItemType++;
				m_NextInfo.BagItemList.Add(2);
				m_NextInfo.BagItemListValue.Add(m_NextInfo.Diam.ToString());
			}
			
			if((m_accountInfo.Attributes["props"]!= null)&&(m_accountInfo.Attributes["props"].Value!=string.Empty))
			{
				m_NextInfo.Wild = 0;
				m_NextInfo.Double = 0;
				
				// Props come as "id*count" pairs joined by ','. Only 1001 (BagItemList code 3) and
				// 1002 (code 4) are read, and other ids are skipped. For example, "1001*2,1002*1"
				// gives Wild 2 and Double 1 and appends codes 3 then 4.
				string[] tempS3 = m_accountInfo.Attributes["props"].Value.Split(',');
				foreach(string tempS4 in tempS3)
				{
					string[] tempS5 = tempS4.Split('*');
					if(int.Parse(tempS5[0]) == 1001)
					{
						m_NextInfo.Wild = int.Parse(tempS5[1]);
						if(m_NextInfo.Wild >0)
						{
							m_NextInfo.BagItemType++;
							m_NextInfo.BagItemList.Add(3);
							m_NextInfo.BagItemListValue.Add(m_NextInfo.Wild.ToString());
						}
					}
					else if(int.Parse(tempS5[0]) == 1002)
					{
						m_NextInfo.Double = int.Parse(tempS5[1]);
						if(m_NextInfo.Double >0)
						{
							m_NextInfo.BagItemType++;
							m_NextInfo.BagItemList.Add(4);
							m_NextInfo.BagItemListValue.Add(m_NextInfo.Double.ToString());
						}
					}
				}
			}
			else
			{
				m_NextInfo.Wild = 0;
				m_NextInfo.Double = 0;
			}
		}
		//升级奖励
		m_accountInfo = m_xmlDoc.SelectSingleNode("root/lvlGift");
		if(m_accountInfo != null)
		{
			m_NowInfo.BagItemType = 0;
			m_NowInfo.BagItemList.Clear();
			m_NowInfo.BagItemListValue.Clear();
			m_LevelType = 2;
			Debuger.Log("lvlGift："+m_accountInfo.OuterXml);
			m_NowInfo.Title = int.Parse(m_accountInfo.Attributes["lvl"].Value);
			if(m_accountInfo.Attributes["gold"] !=null)
			{
				m_NowInfo.Coin = int.Parse(m_accountInfo.Attributes["gold"].Value);
			}
			else
			{
				m_NowInfo.Coin = 0;
			}
			if(m_NowInfo.Coin >0)
			{
				m_NowInfo.BagItemType++;
				m_NowInfo.BagItemList.Add(1);
				m_NowInfo.BagItemListValue.Add(m_NowInfo.Coin.ToString());
			}
			if(m_accountInfo.Attributes["diam"] !=null)
			{
				m_NowInfo.Diam = int.Parse(m_accountInfo.Attributes["diam"].Value);
			}
			else
			{
				m_NowInfo.Diam = 0;
			}
			if(m_NowInfo.Diam >0)
			{
				m_NowInfo.BagItemType++;
				m_NowInfo.BagItemList.Add(2);
				m_NowInfo.BagItemListValue.Add(m_NowInfo.Diam.ToString());
			}
			if((m_accountInfo.Attributes["props"]!= null)&&(m_accountInfo.Attributes["props"].Value!=string.Empty))
			{
				m_NowInfo.Wild = 0;
				m_NowInfo.Double = 0;
				string[] tempS3 = m_accountInfo.Attributes["props"].Value.Split(',');
				foreach(string tempS4 in tempS3)
				{
					string[] tempS5 = tempS4.Split('*');
					if(int.Parse(tempS5[0]) == 1001)
					{
						m_NowInfo.Wild = int.Parse(tempS5[1]);
						if(m_NowInfo.Wild>0)
						{
							m_NowInfo.BagItemType++;
							m_NowInfo.BagItemList.Add(3);
							m_NowInfo.BagItemListValue.Add(m_NowInfo.Wild.ToString());
						}
					}
					else if(int.Parse(tempS5[0]) == 1002)
					{
						m_NowInfo.Double = int.Parse(tempS5[1]);
						if(m_NowInfo.Double>0)
						{
							m_NowInfo.BagItemType++;
							m_NowInfo.BagItemList.Add(4);
							m_NowInfo.BagItemListValue.Add(m_NowInfo.Double.ToString());
						}
					}
					
				}
			}
			else
			{
				m_NowInfo.Wild = 0;
				m_NowInfo.Double = 0;
			}
		}
		//升级关卡图标信息
		XmlNodeList temp = m_xmlDoc.SelectNodes("root/slot");
		if((temp!=null)&&(temp.Count>0))
		{
			for(int i=0;i<temp.Count;i++)
			{
				if(temp[i].Attributes["iconbet"] != null)
				{
					MissionDB.MissionInfo tempM = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(int.Parse(temp[i].Attributes["id"].Value));
					if(tempM != null)
					{
						//存储amission的iconbet信息
						tempM.IconBet.Clear();
						string[] tempIbet = temp[i].Attributes["iconbet"].Value.Split(',');
						foreach(string tempI in tempIbet)
						{
							string[] tempI2 = tempI.Split('_');
							tempM.IconBet.Add(float.Parse(tempI2[0]),int.Parse(tempI2[1]));
						}
					}
				}
			}
		}
		//成就解锁状态
		XmlNodeList tempAchieves = m_xmlDoc.SelectNodes("root/achieves/achieve");
		if(tempAchieves !=null)
		{
			// An achieve of type "1" marks the top level in slotsDB. isFirst "true" moves
			// V_IfFirstTop from 0 to 2 and leaves any other value as it is.
			for(int i=0;i<tempAchieves.Count;i++)
			{
				if(tempAchieves[i].Attributes["type"].Value =="1")
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel =true;
				}
				if(tempAchieves[i].Attributes["isFirst"]!=null)
				{
					if((tempAchieves[i].Attributes["isFirst"].Value =="true")&&(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop==0))
					{
						m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop =2;
					}
				}
			}
		}
		// Reached on every path except the early return for an unchanged level and the Amazon
		// return, including replies that had no player node.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange,null);
	}
	
	
	//金币图标来领取时
	public void F_SendCoin()
	{
		// Posts a coin pickup request with type "1". The reply is handled by SendCoin_CallBack.
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(SendCoin_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("type","1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("sendCoin",pParam,callBackMethd);
	}
	//见上
	public void SendCoin_CallBack(string xml)
	{
		// "plg" is taken as the server's coin total. It is written straight into m_NowPoint
		// without PlayerInfoChange, and OnlyAddCoinAdmin carries the "bonus" text for the
		// animation. When the totals already match, no event is sent.
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/result");
		if(temp!= null)
		{
			long tempValue = long.Parse(temp.Attributes["plg"].Value);
			if(m_NowPoint != tempValue)
			{
				m_NowPoint = tempValue;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,temp.Attributes["bonus"].Value,"true");
			}
		}
	}
	
	public void F_GetUserCollect2(int isCollect=0)
	{
		// The stu value picks between a status query (0, the default) and a claim. The reply goes
		// to UserCollect_CallBack22, which reports through the CollectOk2/CollectNotOk2 events.
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(UserCollect_CallBack22);
		Hashtable pParam = new Hashtable();
		pParam.Add("stu", isCollect);
		pParam.Add("isnew", "1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim",pParam,callBackMethd);		
	}
	//见上
	public void UserCollect_CallBack22(string xml)
	{
		// A box node only updates the collect-mission flag. A reply without playerclaim is
		// reported as CollectNotOk2.
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/box");
		if(temp != null)
		{
			m_IfCanCollectMis = (temp.Attributes["canCollect"].Value=="1")?true:false;
		}
		temp = m_xmlDoc.SelectSingleNode("root/playerclaim");
		if(temp != null)
		{
			Debuger.Log("工资领取回调:"+temp.OuterXml);
			m_PlayerPayInfo.m_coolPayTime = int.Parse(temp.Attributes["claimtime"].Value);  //冷却时间
			m_PlayerPayInfo.m_PassTime = int.Parse(temp.Attributes["lasttime"].Value);     //上一次时间
			m_PlayerPayInfo.m_PayInterval = int.Parse(temp.Attributes["onetime"].Value); //工资v
			m_PlayerPayInfo.m_PayNum =  int.Parse(temp.Attributes["claimgold"].Value);    //预计金币
			m_PlayerPayInfo.m_PartPay = float.Parse(temp.Attributes["onegold"].Value);    //预计金币百分比
			// Unlike UserCollect_CallBack, this overwrites m_GetPay even when bonus is "0", so a
			// failed claim leaves it at 0.
			m_PlayerPayInfo.m_GetPay = long.Parse(temp.Attributes["bonus"].Value);      //成功或者失败收进
			m_PlayerPayInfo.m_stu = int.Parse(temp.Attributes["stu"].Value)==1;      //成功或者失败
			if(temp.Attributes["rate"] !=null)
			{
				m_PlayerPayInfo.IfBet = int.Parse(temp.Attributes["rate"].Value);
			}
			else
			{
				m_PlayerPayInfo.IfBet = 0;
			}
			if(temp.Attributes["progress"] != null)
			{
				m_PlayerPayInfo.m_Progress = float.Parse(temp.Attributes["progress"].Value);
			}
			else
			{
				m_PlayerPayInfo.m_Progress =0;
			}
			if(temp.Attributes["bagnum"] != null)
			{
				m_bagNum = int.Parse(temp.Attributes["bagnum"].Value);
			}
			if(temp.Attributes["isAd"] != null)
			{
				m_PlayerPayInfo.IfAd = (temp.Attributes["isAd"].Value=="1")?true:false;
			}
			else
			{
				m_PlayerPayInfo.IfAd  = false;
			}
			// megagold replaces the day bonus list only when present. Otherwise the previous list
			// stays.
			if(temp.Attributes["megagold"] !=null)
			{
				m_PlayerDayBonus.dayBonus.Clear();
				string[] DayBonus = temp.Attributes["megagold"].Value.Split(',');
				for(int i =0;i<DayBonus.Length;i++)
				{
					m_PlayerDayBonus.dayBonus.Add(DayBonus[i]);
				}
			}
			// A bonus of "0" keeps the previous Bonus rather than zeroing it.
			if(temp.Attributes["bonus"].Value != "0")
			{
				m_PlayerDayBonus.Bonus = long.Parse(temp.Attributes["bonus"].Value);
			}
			// A missing or zero vipBonus becomes a multiplier of 1, so later multiplication by
			// VipBonus never wipes out a reward.
			if(temp.Attributes["vipBonus"] != null)
			{
				m_PlayerDayBonus.VipBonus = float.Parse(temp.Attributes["vipBonus"].Value);
				if(m_PlayerDayBonus.VipBonus == 0)
				{
					m_PlayerDayBonus.VipBonus =1f;
				}
			}
			else
			{
				m_PlayerDayBonus.VipBonus =1f;
			}			
			
			// The server gold is kept in the day bonus data only. m_NowPoint is not updated here,
			// and the comparison just logs.
			m_PlayerDayBonus.gold =long.Parse(temp.Attributes["gold"].Value);
			long ServerGold = long.Parse(temp.Attributes["gold"].Value);
			if(m_NowPoint < ServerGold)
			{
				Debuger.Log(m_NowPoint+"工资");
			}
			if(temp.Attributes["extragold"] !=null)
			{
				m_PlayerDayBonus.dayBonus2.Clear();
				string[] DayBonus = temp.Attributes["extragold"].Value.Split(',');
				//期间注散MEGA奖金检视图上的所有玩家
				for(int i =0;i<DayBonus.Length;i++)
				{
					m_PlayerDayBonus.dayBonus2.Add(DayBonus[i]);
				}
			}
			// The format is "pid_price_rate" and needs exactly three or more parts, or the index
			// reads throw.
			if(temp.Attributes["extraprice"] !=null)
			{
				string[] DayBonus = temp.Attributes["extraprice"].Value.Split('_');
				m_PlayerDayBonus.Pid2 = DayBonus[0];
				m_PlayerDayBonus.Price2 = DayBonus[1];
				m_PlayerDayBonus.Rate2 = DayBonus[2];
				//期间注散MEGA奖金检视图上的所有玩家
			}
			
			// A claim flagged stu with a pay of zero or less shows alert 30004 and CollectNotOk2.
			// Otherwise CollectOk2 goes out with "2" (stu with extragold), "1" (not stu with
			// extragold) or "0", and a pay above zero schedules a local notification after the
			// cooldown.
			if(m_PlayerPayInfo.m_stu)
			{
				//领取失败,工资为0
				if(m_PlayerPayInfo.m_GetPay <= 0)
				{
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,"30004",null);
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk2);
				}
				else
				{
					if((temp.Attributes["extragold"] !=null))
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2,"2");
					}
					else
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2,"0");
					}
					if(m_PlayerPayInfo.m_GetPay >0)
					{
						m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);  //设置定时推送
					}
				}
			}
			else
			{
				if((temp.Attributes["extragold"] !=null))
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2,"1");
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2,"0");
				}
				
				
				if(m_PlayerPayInfo.m_GetPay>0)
				{
					m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);  //设置定时推送
				}
			}
			
			
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk2);
		}
		// The reset runs after the events above are sent, and also on the no-playerclaim path.
		m_ControlMgr.m_DBMgr.m_LvDB.m_PlayerPayInfo.m_GetPay = 0;
		temp = m_xmlDoc.SelectSingleNode("root/ract");
		// A root/ract node with a type starts a random activity through SettingDB, marks its
		// callback as active and opens the activity alert.
		if((temp!=null)&&(temp.Attributes["type"]!=null))
		{
			Hashtable pParam =new Hashtable();
			pParam.Add("type",temp.Attributes["type"].Value);
			pParam.Add("from",1);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(pParam);
			m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox,string.Empty);
		}
		
	}
	//领取样上
	public void F_GetUserCollect(int isCollect=0)
	{
		// Active random activity types 3 and 5 go to getRw with no parameters and
		// UserCollect_CallBack2, and pParam is not sent. All other types post the normal claim.
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(UserCollect_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("stu", isCollect);
		pParam.Add("isnew", "1");
		if((SettingDB.m_RActiveInfo.type ==3)||(SettingDB.m_RActiveInfo.type ==5))
		{
			NetManager.RequestCallbackStringTable callBackMethd2 = new NetManager.RequestCallbackStringTable(UserCollect_CallBack2);
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRw",null,callBackMethd2);	
		}
		else
		{
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim",pParam,callBackMethd);		
		}
	}
	//领取样上
	public void UserCollect_CallBack(string xml)
	{
		// Same parsing as UserCollect_CallBack22, with two differences. m_GetPay is replaced only
		// when bonus is not "0", so an earlier value can survive. Results go out as
		// CollectOk/CollectNotOk and m_GetPay is not reset at the end.
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/box");
		if(temp != null)
		{
			m_IfCanCollectMis = (temp.Attributes["canCollect"].Value=="1")?true:false;
		}
		temp = m_xmlDoc.SelectSingleNode("root/playerclaim");
		if(temp != null)
		{
		Debuger.Log("工资领取回调:"+temp.OuterXml);
			m_PlayerPayInfo.m_coolPayTime = int.Parse(temp.Attributes["claimtime"].Value);  //冷却时间
			m_PlayerPayInfo.m_PassTime = int.Parse(temp.Attributes["lasttime"].Value);     //上一次时间
			m_PlayerPayInfo.m_PayInterval = int.Parse(temp.Attributes["onetime"].Value); //工资
			m_PlayerPayInfo.m_PayNum =  int.Parse(temp.Attributes["claimgold"].Value);    //预计金币
			m_PlayerPayInfo.m_PartPay = float.Parse(temp.Attributes["onegold"].Value);    //预计金币百分比
			if(temp.Attributes["bonus"].Value != "0")
			{
				m_PlayerPayInfo.m_GetPay = long.Parse(temp.Attributes["bonus"].Value);      //成功或者失败收进
			}
			m_PlayerPayInfo.m_stu = int.Parse(temp.Attributes["stu"].Value)==1;      //成功或者失败
			if(temp.Attributes["rate"] !=null)
			{
				m_PlayerPayInfo.IfBet = int.Parse(temp.Attributes["rate"].Value);
			}
			else
			{
				m_PlayerPayInfo.IfBet = 0;
			}
			if(temp.Attributes["progress"] != null)
			{
				m_PlayerPayInfo.m_Progress = float.Parse(temp.Attributes["progress"].Value);
			}
			else
			{
				m_PlayerPayInfo.m_Progress =0;
			}
			if(temp.Attributes["bagnum"] != null)
			{
				m_bagNum = int.Parse(temp.Attributes["bagnum"].Value);
			}
			if(temp.Attributes["isAd"] != null)
			{
				m_PlayerPayInfo.IfAd = (temp.Attributes["isAd"].Value=="1")?true:false;
			}
			else
			{
				m_PlayerPayInfo.IfAd  = false;
			}
			if(temp.Attributes["megagold"] !=null)
			{
				m_PlayerDayBonus.dayBonus.Clear();
				string[] DayBonus = temp.Attributes["megagold"].Value.Split(',');
				for(int i =0;i<DayBonus.Length;i++)
				{
					m_PlayerDayBonus.dayBonus.Add(DayBonus[i]);
				}
			}
			if(temp.Attributes["bonus"].Value != "0")
			{
				m_PlayerDayBonus.Bonus = long.Parse(temp.Attributes["bonus"].Value);
			}
			if(temp.Attributes["vipBonus"] != null)
			{
				m_PlayerDayBonus.VipBonus = float.Parse(temp.Attributes["vipBonus"].Value);
				if(m_PlayerDayBonus.VipBonus == 0)
				{
					m_PlayerDayBonus.VipBonus =1f;
				}
			}
			else
			{
				m_PlayerDayBonus.VipBonus =1f;
			}			
			
			m_PlayerDayBonus.gold =long.Parse(temp.Attributes["gold"].Value);
			long ServerGold = long.Parse(temp.Attributes["gold"].Value);
			if(m_NowPoint < ServerGold)
			{
				Debuger.Log(m_NowPoint+"工资");
			}
			if(temp.Attributes["extragold"] !=null)
			{
				m_PlayerDayBonus.dayBonus2.Clear();
				string[] DayBonus = temp.Attributes["extragold"].Value.Split(',');
				//期间注散MEGA奖金检视图上的所有玩家
				for(int i =0;i<DayBonus.Length;i++)
				{
					m_PlayerDayBonus.dayBonus2.Add(DayBonus[i]);
				}
			}
			if(temp.Attributes["extraprice"] !=null)
			{
				string[] DayBonus = temp.Attributes["extraprice"].Value.Split('_');
				m_PlayerDayBonus.Pid2 = DayBonus[0];
				m_PlayerDayBonus.Price2 = DayBonus[1];
				m_PlayerDayBonus.Rate2 = DayBonus[2];
				//期间注散MEGA奖金检视图上的所有玩家
			}
			
			if(m_PlayerPayInfo.m_stu)
			{
				//领取失败,工资为0
				if(m_PlayerPayInfo.m_GetPay <= 0)
				{
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,"30004",null);
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk);
				}
				else
				{
					if(!m_PlayerPayInfo.m_stu&&(temp.Attributes["extragold"] !=null))
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"1");
					}
					else if(m_PlayerPayInfo.m_stu&&(temp.Attributes["extragold"] !=null))
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"2");
					}
					else
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"0");
					}
					if(m_PlayerPayInfo.m_GetPay >0)
					{
						m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);  //设置定时推送
					}
				}
			}
			else
			{
				if(!m_PlayerPayInfo.m_stu&&(temp.Attributes["extragold"] !=null))
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"1");
				}
				else if(m_PlayerPayInfo.m_stu&&(temp.Attributes["extragold"] !=null))
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"2");
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"0");
				}
				
				
				if(m_PlayerPayInfo.m_GetPay>0)
				{
					m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);  //设置定时推送
				}
			}
			
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk);
		}
	}
	
	
	public void UserCollect_CallBack2(string xml)
	{
		// Reply to getRw. A result node sets the collect-mission flag to true and Bonus from
		// "gold" via int.Parse. CollectOk "2" is sent, and the activity type reset to 0, only when
		// extragold is present. Otherwise a successful reply sends no event.
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/result");
		if(temp != null)
		{
			m_IfCanCollectMis = true;
			if(temp.Attributes["megagold"] !=null)
			{
				m_PlayerDayBonus.dayBonus.Clear();
				string[] DayBonus = temp.Attributes["megagold"].Value.Split(',');
				for(int i =0;i<DayBonus.Length;i++)
				{
					m_PlayerDayBonus.dayBonus.Add(DayBonus[i]);
				}
			}
			if(temp.Attributes["vipBonus"] != null)
			{
				m_PlayerDayBonus.VipBonus = float.Parse(temp.Attributes["vipBonus"].Value);
				if(m_PlayerDayBonus.VipBonus == 0)
				{
					m_PlayerDayBonus.VipBonus =1f;
				}
			}
			else
			{
				m_PlayerDayBonus.VipBonus =1f;
			}
			m_PlayerDayBonus.Bonus =int.Parse(temp.Attributes["gold"].Value);
			if(temp.Attributes["extragold"] !=null)
			{
				m_PlayerDayBonus.dayBonus2.Clear();
				string[] DayBonus = temp.Attributes["extragold"].Value.Split(',');
				//期间注散MEGA奖金检视图上的所有玩家
				for(int i =0;i<DayBonus.Length;i++)
				{
					m_PlayerDayBonus.dayBonus2.Add(DayBonus[i]);
				}
			}
			if(temp.Attributes["extraprice"] !=null)
			{
				string[] DayBonus = temp.Attributes["extraprice"].Value.Split('_');
				m_PlayerDayBonus.Pid2 = DayBonus[0];
				m_PlayerDayBonus.Price2 = DayBonus[1];
				m_PlayerDayBonus.Rate2 = DayBonus[2];
				//期间注散MEGA奖金检视图上的所有玩家
			}
			if((temp.Attributes["extragold"] !=null))
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk,"2");
				SettingDB.m_RActiveInfo.type =0;
			}
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk);
		}
	}
	
	/// <summary>
	/// m_FBFriend maps a Facebook id to its nick and guards against duplicates. For a repeated id
	/// the first row wins and later rows are dropped from both collections.
	/// </summary>
	private List<FBFriendSort> m_FriendSort = new List<FBFriendSort>();
	private Dictionary<string,string> m_FBFriend = new Dictionary<string, string>();
	public int V_FBFriendSortNum
	{
		get{return m_FriendSort.Count;}
	}
	public Dictionary<string,string> V_FBFriend
	{
		get{return m_FBFriend;}
	}
	//获取玩家的FB好友列表 根据等级从高到低
	public void F_GetFBFriendSort()
	{
		// Posts getFriendsList with no parameters. FBFriend_CallBack rebuilds the ranking from the
		// reply.
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(FBFriend_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFriendsList",null,callBackMethd);
	}
	private void FBFriend_CallBack(string xml)
	{
		Debuger.Log("getFriendsList:"+xml);
		// A reply with no player nodes clears both collections and still sends FriendListSortOk,
		// so listeners must check V_FBFriendSortNum. Any missing attribute on a row throws partway
		// through, leaving the lists partly rebuilt.
		m_xmlDoc.LoadXml(xml);
		XmlNodeList tempList = m_xmlDoc.SelectNodes("root/player");
		if(tempList!=null)
		{
			m_FriendSort.Clear();
			m_FBFriend.Clear();
			for(int i=0;i<tempList.Count;i++)
			{
				FBFriendSort tempS = new FBFriendSort();
				tempS.Index = int.Parse(tempList[i].Attributes["sort"].Value);
				tempS.vipLv=int.Parse(tempList[i].Attributes["vipid"].Value);
				tempS.FBID = (tempList[i].Attributes["aid"].Value);
				tempS.LV=int.Parse(tempList[i].Attributes["lvl"].Value);
				tempS.exp=(tempList[i].Attributes["exp"].Value);
				tempS.nick = (tempList[i].Attributes["acc"].Value);
				if(!m_FBFriend.ContainsKey(tempS.FBID))
				{
					m_FBFriend.Add(tempS.FBID,tempS.nick);
					m_FriendSort.Add(tempS);
				}
				
				
			}
			// Sorted by level from low to high through FBFriendSort.CompareTo. The server's sort
			// attribute is kept in Index but is not used for ordering.
			m_FriendSort.Sort();
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortNotOk);
		}
	}
	public FBFriendSort F_GetFriendSortByIndex(int index)
	{
		// An index outside 0 to Count-1 throws from the list indexer before the null test runs.
		// The null branch is reached only for a null element.
		if(m_FriendSort[index] != null)
		{
			return m_FriendSort[index];
		}
		else
		{
			Debug.LogError("没有在好友排名中找到序号："+index);
		}
		return null;
	}
	
	private bool m_NotGetFriendSort=false;
	public bool V_NotGetFriendSort
	{
		get{return m_NotGetFriendSort;}
		set{m_NotGetFriendSort=value;}
	}
	
	////第一次FB登录
	////////////更新玩家FB列表好友列表
	public string V_FBHeadImgAddress
	{
		get{return m_userHeadPic;}
		set{m_userHeadPic = value;}
	}
	
	private bool m_IsGetFriendSort = false;
	public bool V_IsGetFriendSort
	{
		get{return m_IsGetFriendSort;}
		set{m_IsGetFriendSort = value;}
	}
	
	/// <summary>
	/// Read once, like V_IsLvUped. UserInfo_CallBack arms it from isfb, and the first read of
	/// V_IsFBFirstLogin clears it.
	/// </summary>
	private bool m_IsFirstFBLogin = false;//是否是第一次FB是否过
	public bool V_IsFBFirstLogin
	{
		get
		{
			if(m_IsFirstFBLogin)
			{
				m_IsFirstFBLogin = false;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	////是否FB过Like
	private bool m_IsFBLiked = false;
	
	public bool V_IsFBLiked
	{
		get{return m_IsFBLiked;}
	}
	public void F_GetUserFBLikeBonus()
	{
		Hashtable pParam = new Hashtable();
		pParam.Add("like", "1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerFBLike",pParam,new NetManager.RequestCallbackStringTable(FBLikeBonus_CallBack));
	}
	
	private void FBLikeBonus_CallBack(string xml)
	{
		// The liked flag is set before the reply is parsed, so it stays true even when the reply
		// has no player node.
		m_IsFBLiked  = true;
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("player");
		if(temp != null)
		{
			// A bonus above zero shows alert 99996. A gold total that differs from the local one
			// sends CheckPay but does not change m_NowPoint here.
			int add = int.Parse(temp.Attributes["bonus"].Value);
			if(add >0)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr,99996.ToString(),null);
			}
			long tempValue = long.Parse(temp.Attributes["gold"].Value);
			if(m_NowPoint != tempValue)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay,null);
			}
		}
	}
	
	//小猪存钱罐
	public class PigInfo
	{
		public string PigPrice;
		public string PigCoins;
		public string PigRate;
		public string PigPid = string.Empty;
	}
	private PigInfo m_PigInfo = new PigInfo();
	public PigInfo V_PigInfo
	{
		get{return m_PigInfo;}
	}
	public void F_GetPiggyInfo()
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(GetPiggyInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyInfo",null,callBackMethd);
	}
	/// <summary>
	/// With several piggy nodes the last one's values win. A reply with none still sends
	/// GetPigCoins "0", because the list is empty rather than null.
	/// </summary>
	private void GetPiggyInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList tempList = m_xmlDoc.SelectNodes("root/piggy");
		if(tempList != null)
		{
			for(int i=0;i<tempList.Count;i++)
			{
				m_PigInfo.PigPid = tempList[i].Attributes["pid"].Value;
				m_PigInfo.PigPrice = tempList[i].Attributes["price"].Value;
				m_PigInfo.PigCoins = tempList[i].Attributes["coins"].Value;
				m_PigInfo.PigRate = tempList[i].Attributes["multiply"].Value;
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins,"0");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins,"1");
		}
	}
	
	//收集关卡奖励
	public void F_GetCollectMissionBonus(string lv)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(collectBox_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("level",lv);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collectBox",pParam,callBackMethd);
	}
	/// <summary>
	/// The last result node's bonus wins. "3" means a bonus was read and "4" means the reply had no
	/// result node.
	/// </summary>
	private void collectBox_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList tempList = m_xmlDoc.SelectNodes("root/result");
		if((tempList != null)&&(tempList.Count>0))
		{
			for(int i=0;i<tempList.Count;i++)
			{
				m_CollectBoxBonus = int.Parse(tempList[i].Attributes["bonus"].Value);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission,"3");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission,"4");
		}
	}
	public void F_GetCollectMission()
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(GetCollectMission_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("box",null,callBackMethd);
	}
	private void GetCollectMission_CallBack(string xml)
	{
		// Icons and levels are replaced only when their nodes are present, so a partial reply
		// keeps the older half. The event depends only on the levels: "0" when found, "1"
		// otherwise.
		m_xmlDoc.LoadXml(xml);
		XmlNodeList tempList = m_xmlDoc.SelectNodes("root/icons/icon");
		if((tempList != null)&&(tempList.Count>0))
		{
			m_CollectMissionBonus.Clear();
			for(int i=0;i<tempList.Count;i++)
			{
				CollectMisBonus tempBonus = new CollectMisBonus();
				tempBonus.m_SpriteName = tempList[i].Attributes["id"].Value;
				tempBonus.m_SpriteBonus = int.Parse(tempList[i].Attributes["bonus"].Value);
				m_CollectMissionBonus.Add(tempBonus);
			}
		}
		tempList = m_xmlDoc.SelectNodes("root/levels/level");
		if((tempList != null)&&(tempList.Count>0))
		{
			m_CollectMission.Clear();
			for(int i=0;i<tempList.Count;i++)
			{
				CollectMis tempMis = new CollectMis();
				tempMis.m_LV = tempList[i].Attributes["id"].Value;
				tempMis.m_IfCollect = tempList[i].Attributes["iscollect"].Value == "1";
				tempMis.m_ExtraBonus = int.Parse(tempList[i].Attributes["extrabonus"].Value);
				m_CollectMission.Add(tempMis);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission,"0");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission,"1");
		}
	}
	
	//每日转盘
	public void F_GetDailyTruetable()
	{
		// Posts getPlayerDaily with both isnew and stu set to "1". The reply is handled by
		// GetDailyTruetable_CallBackFirst.
		Hashtable pParam = new Hashtable();
		pParam.Add("isnew", "1");
		pParam.Add("stu", "1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", pParam, new NetManager.RequestCallbackStringTable(GetDailyTruetable_CallBackFirst));
	}
	private void GetDailyTruetable_CallBackFirst(string xml)
	{
		// signMega gives the spin bonus, parsed with int.Parse into a long, and the VIP
		// multiplier. A missing vipBonus attribute throws here, unlike the claim callbacks, which
		// default it to 1.
		Debuger.Log("GetDailyTruetable_CallBackFirst"+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/signMega");
		if(temp != null)
		{
			m_DailyTurntableBonus = int.Parse(temp.Attributes["bonus"].Value);
			m_DailyTurntableVip = float.Parse(temp.Attributes["vipBonus"].Value);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyTurntable,"1");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyTurntable,"0");
		}
	}
	/// <summary>
	/// Public entry for a reply fetched elsewhere. Whether the signMega node is found or not, the
	/// scene check below still runs.
	/// </summary>
	public void DailyTruetable(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/signMega");
		if(temp != null)
		{
			m_DailyTurntable.Clear();
			string[] megaGold = temp.Attributes["megagold"].Value.Split(',');
			for(int i=0;i<megaGold.Length;i++)
			{
				m_DailyTurntable.Add(megaGold[i]);
			}
			for(int i=0;i<megaGold.Length;i++)
			{
				m_DailyTurntable.Add(megaGold[i]);
			}
		}
		// When a ScenceView sits on the "Camera" object, the day bonus popup is flagged only if
		// switch 4 is enabled (unknown ids count as enabled) and the turntable list is not empty.
		// CheckNeedShowOtherWin is called in either case.
		if(GameObject.Find("Camera").GetComponent<ScenceView>())
		{
			if(m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(4)&&(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable.Count>0))
			{
				GameObject.Find("Camera").GetComponent<ScenceView>().m_NeedShowDayBonus = true;
			}
			GameObject.Find("Camera").GetComponent<ScenceView>().CheckNeedShowOtherWin();
		}
	}
	
	//每一小时工资
	//每天的奖金
	public class DayBonusData
	{
		/// <summary>
		/// One day of the sign-in calendar. It uses the same item codes as LevelBonusInfo (1 coin,
		/// 2 diamond, 3 prop 1001, 4 prop 1002) in separate normal and VIP lists. Diamond and prop
		/// amounts carry an "x" suffix, and coin amounts do not.
		/// </summary>
		public int ThisMonth =0;
		public int DayLab = 0;
		public int DayBonusType = 0;
		public int BonusValue = 0;
		public int DayVipType = 0;
		public int VipValue = 0;
		public int DayDiam = 0;
		public int DayPropType = 1001;
		public int DayPropValue = 0;
		public int DayPropType2 = 1002;
		public int DayPropValue2 = 0;
		public int VipDayDiam = 0;
		public int VipDayPropType = 1001;
		public int VipDayPropValue = 0;
		public int VipDayPropType2 = 1002;
		public int VipDayPropValue2 = 0;
		public bool IfYes = false;
		public bool IfCollectYes = false;
		public bool IfVipYes = false;
		public int BagItemType = 0;
		public int VipBagItemType = 0;
		public List<int> BagItemList = new List<int>();
		public List<string> BagItemListValue = new List<string>();
		public List<int> VipBagItemList = new List<int>();
		public List<string> VipBagItemListValue = new List<string>();
	}
	public class DayBonusPay
	{
		public int day=0;
		public string Title = string.Empty;
		public List<string> dayBonus = new List<string>();
		public int DayBonusYear=0;
		public int DayBonusMonth =0;
		public int DayBonusDay = 0;
		public long Bonus = 0;
		public float VipBonus;
		/// <summary>
		/// Throttle window for the uncollected daily query, in DateTime ticks of 100 ns:
		/// 18,000,000,000 ticks is 1,800 seconds, or 30 minutes.
		/// </summary>
		public long differTicks = 18000000000;
		public long LastTicks= 0;
		public long gold = 0;
		public bool sign = false;
		public bool DayBonusVipsign =false;
		public int DayBonusVip =0;
		public bool DayBonusRightsign =false;
		public int DayBonusRightday =0;
		public int DayBonusRightdays =0;
		public int DayBonusRightBonusType =0;
		public int DayBonusRightBonus =0;
		public bool DayBonussign = false;
		public int DayBonusSignDay = 0;
		public int DayBonusSignProgress = 0;
		public int DayBonusSignAll = 0;
		public int DayBonusSignData1 = 0;
		public int DayBonusSignBet1 = 0;
		public int DayBonusSignData2 = 0;
		public int DayBonusSignBet2 = 0;
		public int DayBonusSignData3 = 0;
		public int DayBonusSignBet3 = 0;
		public int NextDayTime = 0;
		public List<DayBonusData> DayBonusData = new List<DayBonusData>();
		public List<string> dayBonus2 = new List<string>();
		public string Pid2 = string.Empty;	
		public string Price2 = string.Empty;	
		public string Rate2 = string.Empty;	
	}
	private DayBonusPay m_PlayerDayBonus = new DayBonusPay();
	public DayBonusPay V_PlayerDayPayBonus
	{
		get{return m_PlayerDayBonus;}
	}
	
	/// <summary>
	/// A collect request always posts, optionally with a reward type, and returns true. A plain
	/// refresh posts only when 30 minutes have passed since the last successful reply and returns
	/// false either way. LastTicks starts at 0, so before the first successful reply every refresh
	/// posts.
	/// </summary>
	public bool F_GetUserDayBonusNew(bool isCollect,int CollectBonus=0)
	{
		//获得当前的玩家的连续天数
		//需要先FB登录了才能领取到连续登录的天数
		Hashtable pParam = new Hashtable();
		pParam.Add("isnew", "1");
		if(isCollect)
		{
			if(CollectBonus!=0)
			{
				pParam.Add("type",CollectBonus.ToString());
			}
			pParam.Add("stu", "1");
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", pParam, new NetManager.RequestCallbackStringTable(DayBonusNew_CallBackFirst));
		}
		else
		{
			pParam.Add("stu", "0");
			//刷新和第一次打开大厅的时候发
			if(DateTime.Now.Ticks-m_PlayerDayBonus.LastTicks>=m_PlayerDayBonus.differTicks)
			{
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", pParam, new NetManager.RequestCallbackStringTable(DayBonusNew_CallBackFirst));
				return false;
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Same refresh request with no throttle and no LastTicks check.
	/// </summary>
	public void F_GetUserDayBonusNew2()
	{
		//获得当前的玩家的连续天数
		//需要先FB登录了才能领取到连续登录的天数
		Hashtable pParam = new Hashtable();
		pParam.Add("isnew", "1");
		pParam.Add("stu", "0");
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", pParam, new NetManager.RequestCallbackStringTable(DayBonusNew_CallBackFirst));
	}
	private void DayBonusNew_CallBackFirst(string xml)
	{		
		// The playersignin node is passed on as its own XML string because DayBonusNew_CallBack
		// selects it as the document root. A reply without it raises no event.
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/playersignin");
		if(temp != null)
		{
			DayBonusNew_CallBack(temp.OuterXml);
		}
	}
	/// <summary>
	/// Public, so callers can feed a playersignin element taken from another reply. The whole
	/// calendar block runs only when "date" is present. It also reads "time", "day", "signin",
	/// "isCollect" and "progress" without null checks.
	/// </summary>
	public void DayBonusNew_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("playersignin");
		if(temp != null)
		{
			if(temp.Attributes["lvl"] != null)
			{
				m_PlayerDayBonus.Title = temp.Attributes["lvl"].Value;
			}
			
			if(temp.Attributes["date"] != null)
			{
				// "date" is read as yyyyMMdd by fixed positions. For example, "20240315" would
				// give year 2024, month 3, day 15. A shorter string throws from Substring.
				m_PlayerDayBonus.DayBonusYear = int.Parse(temp.Attributes["date"].Value.Substring(0, 4));
				m_PlayerDayBonus.DayBonusMonth = int.Parse(temp.Attributes["date"].Value.Substring(4, 2));
				m_PlayerDayBonus.DayBonusDay = int.Parse(temp.Attributes["date"].Value.Substring(6, 2));
				m_PlayerDayBonus.NextDayTime= int.Parse(temp.Attributes["time"].Value);
				
				m_PlayerDayBonus.DayBonusData.Clear();
				string[] DayBonus = temp.Attributes["day"].Value.Split(',');
				string[] DayBonus2 =null;
				foreach(string tempS in DayBonus)
				{
					DayBonusData temp2 = new DayBonusData();
					// Each day entry has 13 fields split on '_': month, day label, done flag,
					// bonus type, coins, VIP type, VIP coins, diamonds, props, VIP diamonds, VIP
					// props, collected flag and VIP collected flag. Fewer fields make the index
					// reads throw.
					DayBonus2 = tempS.Split('_');
					temp2.ThisMonth = int.Parse(DayBonus2[0]);
					temp2.DayLab = int.Parse(DayBonus2[1]);
					temp2.IfYes = DayBonus2[2]=="1";
					
					temp2.DayBonusType = int.Parse(DayBonus2[3]);
					temp2.BonusValue = int.Parse(DayBonus2[4]);
					if(temp2.BonusValue >0)
					{
						temp2.BagItemType++;
						temp2.BagItemList.Add(1);
						temp2.BagItemListValue.Add(temp2.BonusValue.ToString());
					}
					temp2.DayVipType = int.Parse(DayBonus2[5]);
					temp2.VipValue = int.Parse(DayBonus2[6]);
					if(temp2.VipValue >0)
					{
						temp2.VipBagItemType++;
						temp2.VipBagItemList.Add(1);
						temp2.VipBagItemListValue.Add(temp2.VipValue.ToString());
					}
					temp2.DayDiam = int.Parse(DayBonus2[7]);
					
					if(temp2.DayDiam >0)
					{
						temp2.BagItemType++;
						temp2.BagItemList.Add(2);
						temp2.BagItemListValue.Add(temp2.DayDiam.ToString()+"x");
					}
					// An empty or "0" prop field means no props. Otherwise it is read as
					// "id*count" pairs in which only 1001 and 1002 count. The type fields are
					// reset to their defaults before parsing either way.
					if((DayBonus2[8]==string.Empty)||(DayBonus2[8] == "0"))
					{
						temp2.DayPropType = 1001;
						temp2.DayPropValue = 0;
						temp2.DayPropType2 = 1002;
						temp2.DayPropValue2 = 0;
					}
					else
					{
						temp2.DayPropType = 1001;
						temp2.DayPropValue = 0;
						temp2.DayPropType2 = 1002;
						temp2.DayPropValue2 = 0;
						string[] tempS4 =  DayBonus2[8].Split(',');
						foreach(string tempS5 in tempS4)
						{
							string[] tempS3 =  tempS5.Split('*');
							if(int.Parse(tempS3[0]) == 1001)
							{
								temp2.DayPropValue = int.Parse(tempS3[1]);
								
								if(temp2.DayPropValue >0)
								{
									temp2.BagItemType++;
									temp2.BagItemList.Add(3);
									temp2.BagItemListValue.Add(temp2.DayPropValue.ToString()+"x");
								}
							}
							else if(int.Parse(tempS3[0]) == 1002)
							{
								temp2.DayPropValue2 = int.Parse(tempS3[1]);
								if(temp2.DayPropValue2 >0)
								{
									temp2.BagItemType++;
									temp2.BagItemList.Add(4);
									temp2.BagItemListValue.Add(temp2.DayPropValue2.ToString()+"x");
								}
							}
						}
					}
					
					temp2.VipDayDiam =  int.Parse(DayBonus2[9]);
					if(temp2.VipDayDiam >0)
					{
						temp2.VipBagItemType++;
						temp2.VipBagItemList.Add(2);
						temp2.VipBagItemListValue.Add(temp2.VipDayDiam.ToString()+"x");
					}
					if((DayBonus2[10]==string.Empty)||(DayBonus2[10] == "0"))
					{
						temp2.VipDayPropType = 1001;
						temp2.VipDayPropValue = 0;
						temp2.VipDayPropType2 = 1002;
						temp2.VipDayPropValue2 = 0;
					}
					else
					{
						temp2.VipDayPropType = 1001;
						temp2.VipDayPropValue = 0;
						temp2.VipDayPropType2 = 1002;
						temp2.VipDayPropValue2 = 0;
						string[] tempS4 =  DayBonus2[10].Split(',');
						foreach(string tempS5 in tempS4)
						{
							string[] tempS3 =  tempS5.Split('*');
							
							if(int.Parse(tempS3[0]) == 1001)
							{
								temp2.VipDayPropValue = int.Parse(tempS3[1]);
								if(temp2.VipDayPropValue >0)
								{
									temp2.VipBagItemType++;
									temp2.VipBagItemList.Add(3);
									temp2.VipBagItemListValue.Add(temp2.VipDayPropValue.ToString()+"x");
								}
							}
							else if(int.Parse(tempS3[0]) == 1002)
							{
								temp2.VipDayPropValue2 = int.Parse(tempS3[1]);
								if(temp2.VipDayPropValue2 >0)
								{
									temp2.VipBagItemType++;
									temp2.VipBagItemList.Add(4);
									temp2.VipBagItemListValue.Add(temp2.VipDayPropValue2.ToString()+"x");
								}
							}
						}
					}
					
					temp2.IfCollectYes = DayBonus2[11] =="1";
					
					temp2.IfVipYes = DayBonus2[12] =="1";
					
					m_PlayerDayBonus.DayBonusData.Add(temp2);
				}
				// "signin" holds five ints split on '_'. "isCollect" holds three flags in which
				// "0" means that reward is still open. "progress" is "done_all" followed by three
				// "data*bet" milestones.
				DayBonus2 = temp.Attributes["signin"].Value.Split('_');
				m_PlayerDayBonus.DayBonusSignDay = int.Parse(DayBonus2[0]);
				m_PlayerDayBonus.DayBonusRightday = int.Parse(DayBonus2[1]);
				m_PlayerDayBonus.DayBonusRightdays = int.Parse(DayBonus2[2]);
				m_PlayerDayBonus.DayBonusRightBonusType = int.Parse(DayBonus2[3]);
				m_PlayerDayBonus.DayBonusRightBonus = int.Parse(DayBonus2[4]);
				DayBonus2 = temp.Attributes["isCollect"].Value.Split(',');
				m_PlayerDayBonus.DayBonussign = DayBonus2[0] =="0";
				m_PlayerDayBonus.DayBonusVipsign = DayBonus2[1] =="0";
				m_PlayerDayBonus.DayBonusRightsign = DayBonus2[2] =="0";
				DayBonus2 = temp.Attributes["progress"].Value.Split('_');
				m_PlayerDayBonus.DayBonusSignProgress = int.Parse(DayBonus2[0]);
				m_PlayerDayBonus.DayBonusSignAll = int.Parse(DayBonus2[1]);
				string[] temp3 = DayBonus2[2].Split('*');
				m_PlayerDayBonus.DayBonusSignData1 = int.Parse(temp3[0]);
				m_PlayerDayBonus.DayBonusSignBet1 = int.Parse(temp3[1]);
				temp3 = DayBonus2[3].Split('*');
				m_PlayerDayBonus.DayBonusSignData2 = int.Parse(temp3[0]);
				m_PlayerDayBonus.DayBonusSignBet2 = int.Parse(temp3[1]);
				temp3 = DayBonus2[4].Split('*');
				m_PlayerDayBonus.DayBonusSignData3 = int.Parse(temp3[0]);
				m_PlayerDayBonus.DayBonusSignBet3 = int.Parse(temp3[1]);
				{
					// sign is true when any of the three sign-in rewards is still open, which the
					// UI can use as a single badge.
					if(m_PlayerDayBonus.DayBonussign||m_PlayerDayBonus.DayBonusVipsign||m_PlayerDayBonus.DayBonusRightsign)
					{
						m_PlayerDayBonus.sign = true;
					}
					else
					{
						m_PlayerDayBonus.sign =false;
					}
				}
				
			}
			if((temp.Attributes["bonus"] != null)&&(temp.Attributes["bonus"].Value != "0"))
			{
				m_PlayerDayBonus.Bonus = long.Parse(temp.Attributes["bonus"].Value);
			}
			if(temp.Attributes["gold"] != null)
			{
				m_PlayerDayBonus.gold = long.Parse(temp.Attributes["gold"].Value);
			}
			bool IfEff = false;
			// A changed diamond total is applied through F_SetPlayerDiam and makes the result code
			// "1" rather than "0", so the UI can play an effect. Props are added as deltas through
			// F_SetmPropNum.
			if((temp.Attributes["diam"] != null)&&(temp.Attributes["diam"].Value != string.Empty))
			{
				int tempDiam = int.Parse(temp.Attributes["diam"].Value);
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != tempDiam)
				{
					m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(tempDiam);
					IfEff = true;
				}
			}
			if((temp.Attributes["props"] != null)&&(temp.Attributes["props"].Value != string.Empty))
			{
				//大厅只有两种类型的道具
				string[] tempS2 = temp.Attributes["props"].Value.Split(',');
				foreach(string tempS3 in tempS2)
				{
					string[] wd_p = tempS3.Split('*');
					F_SetmPropNum(int.Parse(wd_p[0]),int.Parse(wd_p[1]));
				}
				
			}
			if(!IfEff)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus,"0",null);
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus,"1",null);
			}
			// Stamped only on a successful parse, which starts the 30-minute throttle in
			// F_GetUserDayBonusNew.
			m_PlayerDayBonus.LastTicks = DateTime.Now.Ticks;
		}
		else
		{
			
			// Code "2" tells listeners the reply had no playersignin node, and LastTicks is left
			// unchanged.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus,"2",null);
		}
	}
	
	/// <summary>
	/// 道具
	/// </summary>
	//道具集合
	Dictionary<int,int> m_propList = new Dictionary<int, int>();
	//道具
	public int F_GetmPropNum(int index)
	{
		// Unknown prop ids read as 0, so callers need no ContainsKey check.
		if(m_propList.ContainsKey(index))
		{
			return m_propList[index];
		}
		return 0;
	}
	/// <summary>
	/// Adds num to the stored count rather than replacing it. For example, prop 1001 at 3 plus a
	/// call with 2 gives 5. A negative num lowers it, and nothing stops it going below zero.
	/// </summary>
	public void F_SetmPropNum(int index,int num)
	{
		if(m_propList.ContainsKey(index))
		{
			m_propList[index] += num;
		}
		else
		{
			m_propList.Add(index,num);
		}
	}	
	public void PropsInfo_CallBack(string xml)
	{
		Debuger.Log("收到道具返回值："+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList temp = m_xmlDoc.SelectNodes("props/prop");
		if((temp!=null)&&(temp.Count>0))
		{
			m_propList.Clear();
			for(int i=0;i<temp.Count;i++)
			{
				int id = int.Parse(temp[i].Attributes["id"].Value);
				int num = int.Parse(temp[i].Attributes["num"].Value);
			}
		}
		else
		{
			m_propList.Clear();
		}
	}
	
	//基金
	public class FundInfo
	{
		public int FundIndex;
		public int FundCoin;
		public int FundDiam;
		public int FundWild;
		public int FundDouble;
	}
	/// <summary>
	/// Funds not yet bought: BeforeFundId and BeforeFundDiam are parallel lists in reply order, and
	/// BeforeBuyFundDic maps each id to its daily rewards. The Buy* fields describe the fund the
	/// player owns.
	/// </summary>
	private Dictionary<int,List<FundInfo>> BeforeBuyFundDic = new Dictionary<int, List<FundInfo>>();
	private List<int> BeforeFundId = new List<int>();
	private List<int> BeforeFundDiam = new List<int>();
	private List<FundInfo> BuyFundList = new List<FundInfo>();
	private int m_BuyFundCollectMax = -1;
	private List<int> m_BuyFundCollect = new List<int>();
	private int m_BuyFundId = 0;
	private int m_BuyFundDiam = 0;
	private bool m_IfBufFund = false;
	public bool V_IfBufFund
	{
		get{return m_IfBufFund;}
	}
	public int V_BuyFundId
	{
		get{return m_BuyFundId;}
	}
	public int V_BuyFundDiam
	{
		get{return m_BuyFundDiam;}
	}
	public List<int> V_BuyFundCollect
	{
		get{return m_BuyFundCollect;}
	}
	public int V_BuyFundCollectMax
	{
		get{return m_BuyFundCollectMax;}
	}
	public List<int> V_BeforeFundId
	{
		get{return BeforeFundId;}
	}
	public List<int> V_BeforeFundDiam
	{
		get{return BeforeFundDiam;}
	}
	public List<FundInfo> V_BuyFundList
	{
		get{return BuyFundList;}
	}
	/// <summary>
	/// Returns null for an id not in the last purchasable-fund reply.
	/// </summary>
	public List<FundInfo> F_GetBeforeBuyFundDic(int index)
	{
		if(BeforeBuyFundDic.ContainsKey(index))
		{
			return BeforeBuyFundDic[index];
		}
		return null;
	}
	/// <summary>
	/// Action 3, the default, is a plain query whose reply is parsed directly, with "fund" as its
	/// root. Any other action posts the action and fund id, and the reply, wrapped as root/fund,
	/// goes through FundInfo_CallBackFirst with IfGetFund set.
	/// </summary>
	public void F_GetFund(int Action=3,int Fund=1001)
	{
		NetManager.RequestCallbackStringTable callBackMethd;
		if(Action != 3)
		{
			callBackMethd = new NetManager.RequestCallbackStringTable(FundInfo_CallBackFirst);
			Hashtable pParam = new Hashtable();
			pParam.Add("action",Action.ToString());
			pParam.Add("fund",Fund.ToString());
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFund",pParam,callBackMethd);
		}
		else
		{
			callBackMethd = new NetManager.RequestCallbackStringTable(xml => FundInfo_CallBack(xml));
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFund",null,callBackMethd);
		}
	}
	/// <summary>
	/// A reply without root/fund sends GetFundResultt "0". Otherwise the fund element is
	/// re-serialized so FundInfo_CallBack can select from "fund/".
	/// </summary>
	public void FundInfo_CallBackFirst(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/fund");
		if(temp != null)
		{
			FundInfo_CallBack(temp.OuterXml,true);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt,"0");
		}
	}
	public void FundInfo_CallBack(string xml,bool IfGetFund=false)
	{
		Debuger.Log("收到Fund返回值："+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode temp;
		XmlNodeList tempDays;
		bool IfBuy = false;
		// Action replies: a rewards node means a collection, with result "1" and the server's coin
		// and diamond totals applied and props added as deltas. Without rewards the reply counts
		// as a purchase, and "2" is sent once the owned item is parsed.
		if(IfGetFund)
		{
			temp = m_xmlDoc.SelectSingleNode("fund/rewards");
			if(temp != null)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt,"1");
				long serverGold = long.Parse(temp.Attributes["gold"].Value);
				if(serverGold != m_NowPoint)
				{
					F_SetPlayerPoint(serverGold);
					// The coin effect event goes out only when the server total differs. A diamond
					// change updates the count with no extra effect event.
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"0");
				}
				if((temp.Attributes["diam"] != null)&&(temp.Attributes["diam"].Value != string.Empty))
				{
					int serverDiam = int.Parse(temp.Attributes["diam"].Value);
					if(serverDiam != m_NowDaim)
					{
						F_SetPlayerDiam(serverDiam);
					}
				}
				if((temp.Attributes["props"] != null)&&(temp.Attributes["props"].Value != string.Empty))
				{
					string[] tempS2 = temp.Attributes["props"].Value.Split(',');
					foreach(string tempS3 in tempS2)
					{
						string[] wd_p = tempS3.Split('*');
						F_SetmPropNum(int.Parse(wd_p[0]),int.Parse(wd_p[1]));
					}
				}
			}
			else
			{
				IfBuy = true;
			}
			temp = m_xmlDoc.SelectSingleNode("fund/info");
			if(temp != null)
			{
				m_BuyFundCollectMax = int.Parse(temp.Attributes["max_collect"].Value);
				m_BuyFundCollect.Clear();
				// An empty collects attribute leaves the collected-day list empty rather than
				// failing on int.Parse of "".
				if(temp.Attributes["collects"].Value != string.Empty)
				{
					string[] collects = temp.Attributes["collects"].Value.Split(',');
					foreach(string collect in collects)
					{
						m_BuyFundCollect.Add(int.Parse(collect));
					}
				}
			}
			temp = m_xmlDoc.SelectSingleNode("fund/item");
			if(temp != null)
			{
				m_BuyFundId = int.Parse(temp.Attributes["id"].Value);
				m_BuyFundDiam = int.Parse(temp.Attributes["diam"].Value);
				tempDays = temp.SelectNodes("day");
				if(tempDays != null)
				{
					BuyFundList.Clear();
					for(int i=0;i<tempDays.Count;i++)
					{
						BuyFundList.Add(ParseFundDay(tempDays[i]));
					}
				}
				if(IfBuy)
				{
					m_IfBufFund = true;
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt,"2");
				}
			}
		}
		else
		{
			// Query replies: an info node means the player owns a fund, so the owned item's days
			// are loaded and are replaced only when the reply has at least one day. Without info,
			// every listed item is recorded as purchasable and m_IfBufFund is cleared.
			temp = m_xmlDoc.SelectSingleNode("fund/info");
			if(temp != null)
			{
				m_IfBufFund = true;
				m_BuyFundCollectMax = int.Parse(temp.Attributes["max_collect"].Value);
				m_BuyFundCollect.Clear();
				if(temp.Attributes["collects"].Value != string.Empty)
				{
					string[] collects = temp.Attributes["collects"].Value.Split(',');
					foreach(string collect in collects)
					{
						m_BuyFundCollect.Add(int.Parse(collect));
					}
				}
				temp = m_xmlDoc.SelectSingleNode("fund/item");
				if(temp != null)
				{
					m_BuyFundId = int.Parse(temp.Attributes["id"].Value);
					m_BuyFundDiam = int.Parse(temp.Attributes["diam"].Value);
					tempDays = temp.SelectNodes("day");
					if(tempDays != null)
					{
						if(tempDays.Count > 0)
						{
							BuyFundList.Clear();
						}
						for(int i=0;i<tempDays.Count;i++)
						{
							BuyFundList.Add(ParseFundDay(tempDays[i]));
						}
					}
				}
			}
			else
			{
				XmlNodeList tempItems = m_xmlDoc.SelectNodes("fund/item");
				if(tempItems != null)
				{
					m_IfBufFund = false;
					if(tempItems.Count > 0)
					{
						BeforeBuyFundDic.Clear();
						BeforeFundId.Clear();
						BeforeFundDiam.Clear();
					}
					for(int i=0;i<tempItems.Count;i++)
					{
						int fundId = int.Parse(tempItems[i].Attributes["id"].Value);
						BeforeFundId.Add(fundId);
						BeforeFundDiam.Add(int.Parse(tempItems[i].Attributes["diam"].Value));
						// m_xmlDoc is reloaded with one item at a time so the relative path
						// "item/day" finds only that item's days.
						m_xmlDoc.LoadXml(tempItems[i].OuterXml);
						List<FundInfo> fundDays = new List<FundInfo>();
						tempDays = m_xmlDoc.SelectNodes("item/day");
						if((tempDays != null)&&(tempDays.Count > 0))
						{
							for(int j=0;j<tempDays.Count;j++)
							{
								fundDays.Add(ParseFundDay(tempDays[j]));
							}
						}
						BeforeBuyFundDic.Add(fundId,fundDays);
					}
				}
			}
			// Query replies always end with GetFundResultt "3", whichever branch was taken.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt,"3");
		}
	}
	//解析基金每天的奖励
	private FundInfo ParseFundDay(XmlNode dayNode)
	{
		// Takes Wild and Double by position from the first two "id*count" entries of props and
		// ignores the ids. For example, "1001*2,1002*1" gives Wild 2 and Double 1. Fewer than two
		// entries make the index reads throw.
		FundInfo fundDay = new FundInfo();
		fundDay.FundIndex = int.Parse(dayNode.Attributes["index"].Value);
		fundDay.FundCoin = int.Parse(dayNode.Attributes["coin"].Value);
		fundDay.FundDiam = int.Parse(dayNode.Attributes["diam"].Value);
		string[] props = dayNode.Attributes["props"].Value.Split(',');
		string[] prop = props[0].Split('*');
		fundDay.FundWild = int.Parse(prop[1]);
		prop = props[1].Split('*');
		fundDay.FundDouble = int.Parse(prop[1]);
		return fundDay;
	}
	
	//新手礼包
	private bool m_IFNoviceShow = false;
	/// <summary>
	/// Only the gold amount is filled from a reply. The diamond and prop strings change only
	/// through their setters.
	/// </summary>
	private string m_NoviceGold = string.Empty;
	private string m_NoviceDiam = string.Empty;
	private string m_NovicePropWild = string.Empty;
	private string m_NovicePropDouble = string.Empty;
	public bool V_IFNoviceShow
	{
		get{return m_IFNoviceShow;}
		set{m_IFNoviceShow = value;}
	}
	public string V_NoviceGold
	{
		get{return m_NoviceGold;}
		set{m_NoviceGold = value;}
	}
	public string V_NoviceDiam
	{
		get{return m_NoviceDiam;}
		set{m_NoviceDiam = value;}
	}
	public string V_NovicePropWild
	{
		get{return m_NovicePropWild;}
		set{m_NovicePropWild = value;}
	}
	public string V_NovicePropDouble
	{
		get{return m_NovicePropDouble;}
		set{m_NovicePropDouble = value;}
	}
	public void Novice_CallBack(string xml)
	{
		Debuger.Log("新手礼包返回值："+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("gift");
		if(temp != null)
		{
			m_IFNoviceShow = true;
			m_NoviceGold = temp.Attributes["gold"].Value;
		}
	}
	
	//功能开关
	public class CtrlsInfo
	{
		/// <summary>
		/// Not used by the lookups below, which work by numeric id through the two dictionaries.
		/// </summary>
		public int Claim;
		public int RookieGift;
		public int Vip;
		public int Signin;
		public int LevelGift;
		public int Tournament;
		public int Activity;
		public int Prop;
	}
	private Dictionary<int,bool> m_CtrlsInfo = new Dictionary<int, bool>();
	private Dictionary<int,int> m_CtrlsLevelInfo = new Dictionary<int, int>();
	/// <summary>
	/// An id the server never sent counts as enabled, so a missing ctrls reply leaves every feature
	/// on.
	/// </summary>
	public bool F_CtrlsInfo(int Index)
	{
		if(m_CtrlsInfo.ContainsKey(Index))
		{
			return m_CtrlsInfo[Index];
		}
		return true;
	}
	/// <summary>
	/// An id the server never sent needs level 0.
	/// </summary>
	public int F_CtrlsLevelInfo(int Index)
	{
		if(m_CtrlsLevelInfo.ContainsKey(Index))
		{
			return m_CtrlsLevelInfo[Index];
		}
		return 0;
	}
	/// <summary>
	/// "detail" is "id:flag_level" entries split on ','. For example, "4:1_10" makes switch 4
	/// enabled with level 10. m_CtrlsInfo is cleared first but m_CtrlsLevelInfo is not, so level
	/// values for ids missing from a newer reply remain.
	/// </summary>
	public void Ctrls_CallBack(string xml,bool IfLoading=true)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("ctrls");
		if(temp != null)
		{
			string[] details = temp.Attributes["detail"].Value.Split(',');
			m_CtrlsInfo.Clear();
			foreach(string detail in details)
			{
				string[] ctrlPair = detail.Split(':');
				string[] ctrlValue = ctrlPair[1].Split('_');
				int ctrlId = int.Parse(ctrlPair[0]);
				if(m_CtrlsInfo.ContainsKey(ctrlId))
				{
					m_CtrlsInfo[ctrlId] = ctrlValue[0] == "1";
				}
				else
				{
					m_CtrlsInfo.Add(ctrlId,ctrlValue[0] == "1");
				}
				if(m_CtrlsLevelInfo.ContainsKey(ctrlId))
				{
					m_CtrlsLevelInfo[ctrlId] = int.Parse(ctrlValue[1]);
				}
				else
				{
					m_CtrlsLevelInfo.Add(ctrlId,int.Parse(ctrlValue[1]));
				}
			}
		}
	}
	
	//数据捕获
	public void F_GetPlayData(int Type)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(PlayData_CallBackFirst);
		Hashtable pParam = new Hashtable();
		pParam.Add("play",Type.ToString());
	}
	public void PlayData_CallBackFirst(string xml)
	{
		Debuger.Log("数据捕获："+xml);
		int ctrlId = -1;
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/ctrl");
		if(temp != null)
		{
			ctrlId = int.Parse(temp.Attributes["id"].Value);
		}
	}
	
	//金币记录
	public void F_GetCoinsTrack()
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(CoinsTrack_CallBackFirst);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("coinsTracker",null,callBackMethd);
	}
	/// <summary>
	/// The tracker list is replaced, and CoinsTrack sent, only when the reply has at least one
	/// tracker. An empty reply leaves the old list and sends nothing.
	/// </summary>
	public void CoinsTrack_CallBackFirst(string xml)
	{
		Debuger.Log("CoinsTrack："+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList tempList = m_xmlDoc.SelectNodes("root/trackers/tracker");
		if((tempList.Count>0)&&(tempList != null))
		{
			m_CoinsTrackList.Clear();
			for(int i=0;i<tempList.Count;i++)
			{
				CoinsTrack tempTrack = new CoinsTrack();
				tempTrack.m_CoinsTrackTitle = tempList[i].Attributes["title"].Value;
				tempTrack.m_CoinsTrackValue = int.Parse(tempList[i].Attributes["coins"].Value);
				m_CoinsTrackList.Add(tempTrack);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CoinsTrack,null);
		}
	}
	
	//月卡
	public class CardInfo
	{
		public int CardIndex;
		public int Cardbonus;
		public int CardDiam;
		public int Cardduration;
	}
	/// <summary>
	/// Monthly card offers keyed by card id. m_CardIndexList keeps the ids in reply order for
	/// display.
	/// </summary>
	private Dictionary<int,CardInfo> m_CardDic = new Dictionary<int, CardInfo>();
	private List<int> m_CardIndexList = new List<int>();
	private int m_BuyCardId = 0;
	private int m_BuyCardDuration = 0;
	private bool m_IfCanCollectCard = false;
	public int V_BuyCardId
	{
		get{return m_BuyCardId;}
	}
	public int V_BuyCardDuration
	{
		get{return m_BuyCardDuration;}
	}
	public bool V_IfCanCollectCard
	{
		get{return m_IfCanCollectCard;}
	}
	public List<int> V_CardIndexList
	{
		get{return m_CardIndexList;}
	}
	public CardInfo F_GetCardDic(int index)
	{
		if(m_CardDic.ContainsKey(index))
		{
			return m_CardDic[index];
		}
		return null;
	}
	/// <summary>
	/// The default action 3 posts an empty parameter table, which is a plain query. Other actions
	/// also send the action and the card id.
	/// </summary>
	public void F_GetCard(int Action=3,int Card=1001)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(CardInfo_CallBackFirst);
		Hashtable pParam = new Hashtable();
		if(Action != 3)
		{
			pParam.Add("action",Action.ToString());
			pParam.Add("card",Card.ToString());
		}
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCard",pParam,callBackMethd);
	}
	public void CardInfo_CallBackFirst(string xml)
	{
		bool IfCollect = false;
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/player");
		if(temp != null)
		{
			// The diamond total is taken from the server. Coins are not: when the server total
			// differs, the bonus is added locally. For example, with local 1000 and bonus 500 the
			// local total becomes 1500. A positive bonus also marks the reply as a collection.
			int serverDiam = int.Parse(temp.Attributes["diam"].Value);
			if(serverDiam != m_NowDaim)
			{
				F_SetPlayerDiam(serverDiam);
			}
			long bonus = long.Parse(temp.Attributes["bonus"].Value);
			if(bonus > 0)
			{
				IfCollect = true;
			}
			long serverGold = long.Parse(temp.Attributes["gold"].Value);
			if(serverGold != m_NowPoint)
			{
				F_ChangePlayerPointOnly(bonus);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,bonus.ToString(),"true");
			}
		}
		temp = m_xmlDoc.SelectSingleNode("root/cards");
		if(temp != null)
		{
			// A reply without root/cards sends GetCardResultt "0", even when the player node above
			// was applied.
			CardInfo_CallBack(temp.OuterXml,true,IfCollect);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt,"0");
		}
	}
	public void CardInfo_CallBack(string xml,bool IfGetCard=false,bool IfCollect=false)
	{
		Debuger.Log("收到Card返回值："+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("cards/info");
		if(temp != null)
		{
			m_BuyCardId = int.Parse(temp.Attributes["card"].Value);
			m_BuyCardDuration = int.Parse(temp.Attributes["duration"].Value);
			// A collect flag of "0" means today's card reward can still be claimed. No info node
			// means no owned card to collect.
			m_IfCanCollectCard = temp.Attributes["collect"].Value == "0";
		}
		else
		{
			m_IfCanCollectCard = false;
		}
		XmlNodeList tempList = m_xmlDoc.SelectNodes("cards/card");
		if(tempList != null)
		{
			// The card list is replaced only when the reply lists at least one card. A repeated id
			// makes Dictionary.Add throw.
			if(tempList.Count > 0)
			{
				m_CardDic.Clear();
				m_CardIndexList.Clear();
			}
			for(int i=0;i<tempList.Count;i++)
			{
				CardInfo tempCard = new CardInfo();
				tempCard.CardIndex = int.Parse(tempList[i].Attributes["id"].Value);
				tempCard.Cardbonus = int.Parse(tempList[i].Attributes["bonus"].Value);
				tempCard.CardDiam = int.Parse(tempList[i].Attributes["diam"].Value);
				tempCard.Cardduration = int.Parse(tempList[i].Attributes["duration"].Value);
				m_CardIndexList.Add(tempCard.CardIndex);
				m_CardDic.Add(tempCard.CardIndex,tempCard);
			}
		}
		// Result events are sent only for action replies: "1" when a bonus was collected, "2"
		// otherwise. Plain queries update state silently.
		if(IfGetCard)
		{
			if(IfCollect)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt,"1");
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt,"2");
			}
		}
	}
	
	//道具购买
	public void F_GetPropPurchase(int PropPurchase)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(PropPurchaseInfo_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("prop",PropPurchase.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPropPurchase",pParam,callBackMethd);
	}
	private void PropPurchaseInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/result");
		if(temp != null)
		{
			// effType picks the effect. It is 1 when only the coin total changed, 2 when the last
			// prop entry is 1001, 3 when it is any other id, and 4 when more than one prop
			// arrived. Props override the coin case. For example, "1002*3" with changed gold gives
			// 3.
			int effType = 0;
			long serverGold = long.Parse(temp.Attributes["plg"].Value);
			if(serverGold != m_NowPoint)
			{
				effType = 1;
			}
			if((temp.Attributes["diam"] != null)&&(temp.Attributes["diam"].Value != string.Empty))
			{
				int serverDiam = int.Parse(temp.Attributes["diam"].Value);
				if(serverDiam != m_NowDaim)
				{
					F_SetPlayerDiam(serverDiam);
				}
			}
			if((temp.Attributes["prop"] != null)&&(temp.Attributes["prop"].Value != string.Empty))
			{
				string[] tempS2 = temp.Attributes["prop"].Value.Split(',');
				foreach(string tempS3 in tempS2)
				{
					string[] wd_p = tempS3.Split('*');
					F_SetmPropNum(int.Parse(wd_p[0]),int.Parse(wd_p[1]));
					if(int.Parse(wd_p[0]) == 1001)
					{
						effType = 2;
					}
					else
					{
						effType = 3;
					}
				}
				if(tempS2.Length > 1)
				{
					effType = 4;
				}
			}
			// Case 1 adds the difference through the Only variant plus OnlyAddCoinAdmin. The prop
			// cases set the server total directly and send PropCoinDiamEff "5", "4" or "0".
			// effType 0 leaves the coins alone.
			if(effType == 1)
			{
				long addPoint = serverGold - m_NowPoint;
				F_ChangePlayerPointOnly(addPoint);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,addPoint.ToString(),"true");
			}
			else if(effType == 2)
			{
				F_SetPlayerPoint(serverGold);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"5");
			}
			else if(effType == 3)
			{
				F_SetPlayerPoint(serverGold);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"4");
			}
			else if(effType == 4)
			{
				F_SetPlayerPoint(serverGold);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"0");
			}
		}
	}
	
	//推广奖励
	public void F_GetGoogleBag(string PackId)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(GoogleBag_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("downloadId",PackId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPromotionBag",pParam,callBackMethd);
	}
	private void GoogleBag_CallBack(string xml)
	{
	}
	public void F_GetGoogleCoins(string PackId)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(GoogleCoins_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("downloadId",PackId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPromotionBonus",pParam,callBackMethd);
	}
	private void GoogleCoins_CallBack(string xml)
	{
		// Shows the GoogleAd alert with the bonus text. A reply without root/result does nothing.
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/result");
		if(temp != null)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoogleAd,temp.Attributes["bonus"].Value,null);
		}
	}
	
	//广告和更多游戏
	public class Video777
	{
		public bool m_If777 = false;
		public string m_Url777 = string.Empty;
		public string m_Id777 = string.Empty;
		public string m_777Coins = string.Empty;
		public string m_777Img = string.Empty;
	}
	private Video777 m_Video777 = new Video777();
	public Video777 V_Video777
	{
		get{return m_Video777;}
	}
	/// <summary>
	/// Taken from the sceneChangeAd rate and reset to 0 when that attribute is missing. Without a
	/// sceneChangeAd node the earlier value stays.
	/// </summary>
	public int M_LeaveADRate = 0;
	private bool m_IFAd = false;
	private string m_AdType = string.Empty;
	private string m_AdCoins = string.Empty;
	private string m_tipsTitle = string.Empty;
	private List<string> m_advertiser = new List<string>();
	private string m_tipsContent = string.Empty;
	private string m_ifRebate = string.Empty;
	public bool V_IFAd
	{
		get{return m_IFAd;}
		set{m_IFAd = value;}
	}
	public string V_AdType
	{
		get{return m_AdType;}
		set{m_AdType = value;}
	}
	public string V_AdCoins
	{
		get{return m_AdCoins;}
		set{m_AdCoins = value;}
	}
	public string V_tipsTitle
	{
		get{return m_tipsTitle;}
		set{m_tipsTitle = value;}
	}
	public string V_tipsContent
	{
		get{return m_tipsContent;}
		set{m_tipsContent = value;}
	}
	public string V_ifRebate
	{
		get{return m_ifRebate;}
		set{m_ifRebate = value;}
	}
	public void F_GetVideo777Bag(string PackId)
	{
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(Video777Bag_CallBack);
		Hashtable pParam = new Hashtable();
		pParam.Add("downloadId",PackId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getDownloadBonus",pParam,callBackMethd);
	}
	private void Video777Bag_CallBack(string xml)
	{
	}
	/// <summary>
	/// Posts getAds with the game version from PhoneHelper, passing false as the extra argument to
	/// F_PostInfoGetResult.
	/// </summary>
	public void F_GetVideo777Info()
	{
		Hashtable pParam = new Hashtable();
		pParam.Add("random","1");
		pParam.Add("v",m_ControlMgr.m_PhoneHelper.V_GameVer);
		NetManager.RequestCallbackStringTable callBackMethd = new NetManager.RequestCallbackStringTable(Video777_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAds",pParam,callBackMethd,false);
	}
	public void Video777_CallBack(string xml)
	{
		Debuger.Log("Video777："+xml);
		string packageName = string.Empty;
		// The offer flag is cleared before parsing, so a reply with no uninstalled game withdraws
		// any earlier offer.
		m_Video777.m_If777 = false;
		m_xmlDoc.LoadXml(xml);
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/sceneChangeAd");
		if(temp != null)
		{
			if(temp.Attributes["advertiser"] != null)
			{
				m_advertiser.Clear();
				string[] advertisers = temp.Attributes["advertiser"].Value.Split('_');
				for(int i=0;i<advertisers.Length;i++)
				{
					m_advertiser.Add(advertisers[i]);
				}
				// The advertiser value is "name_key". The first reply that carries one marks ads
				// as initialised whatever the name is, and only the name "vungle" calls InitVungle
				// with the key. Later replies do not initialise again.
				if(!m_ControlMgr.m_PhoneHelper.IFInitAd)
				{
					if(m_advertiser[0] == "vungle")
					{
						m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
					}
					m_ControlMgr.m_PhoneHelper.IFInitAd = true;
				}
			}
			if(temp.Attributes["rate"] != null)
			{
				M_LeaveADRate = int.Parse(temp.Attributes["rate"].Value);
			}
			else
			{
				M_LeaveADRate = 0;
			}
		}
		temp = m_xmlDoc.SelectSingleNode("root/video");
		if(temp != null)
		{
			if(temp.Attributes["rebate"] != null)
			{
				m_ifRebate = temp.Attributes["rebate"].Value;
			}
			else
			{
				m_ifRebate = string.Empty;
			}
			if(temp.Attributes["isAd"] != null)
			{
				m_IFAd = temp.Attributes["isAd"].Value == "1";
			}
			else
			{
				m_IFAd = false;
			}
			if(temp.Attributes["type"] != null)
			{
				m_AdType = temp.Attributes["type"].Value;
			}
			else
			{
				m_AdType = string.Empty;
			}
			// Unlike the other video fields, m_AdCoins keeps its previous value when bonus is
			// missing.
			if(temp.Attributes["bonus"] != null)
			{
				m_AdCoins = temp.Attributes["bonus"].Value;
			}
			if(temp.Attributes["tipsTitle"] != null)
			{
				m_tipsTitle = temp.Attributes["tipsTitle"].Value;
			}
			else
			{
				m_tipsTitle = string.Empty;
			}
			if(temp.Attributes["advertiser"] != null)
			{
				m_advertiser.Clear();
				string[] advertisers = temp.Attributes["advertiser"].Value.Split('_');
				for(int i=0;i<advertisers.Length;i++)
				{
					m_advertiser.Add(advertisers[i]);
				}
				if(!m_ControlMgr.m_PhoneHelper.IFInitAd)
				{
					if(m_advertiser[0] == "vungle")
					{
						m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
					}
					m_ControlMgr.m_PhoneHelper.IFInitAd = true;
				}
			}
			if(temp.Attributes["tipsContent"] != null)
			{
				m_tipsContent = temp.Attributes["tipsContent"].Value;
			}
			else
			{
				m_tipsContent = string.Empty;
			}
		}
		XmlNodeList tempGames = m_xmlDoc.SelectNodes("root/moregames/game");
		if((tempGames.Count>0)&&(tempGames != null))
		{
			// The first listed game that is not installed on the device becomes the offer, and the
			// loop stops there. Its image URL is set only when present, so an older URL can
			// remain.
			for(int i=0;i<tempGames.Count;i++)
			{
				packageName = tempGames[i].Attributes["packageName"].Value;
				if(!m_ControlMgr.m_PhoneHelper.F_IsAppInstalled(packageName))
				{
					m_Video777.m_If777 = true;
					m_Video777.m_Url777 = tempGames[i].Attributes["downloadUrl"].Value;
					m_Video777.m_Id777 = tempGames[i].Attributes["downloadId"].Value;
					m_Video777.m_777Coins = tempGames[i].Attributes["bonus"].Value;
					if(tempGames[i].Attributes["imUrl"] != null)
					{
						m_Video777.m_777Img = tempGames[i].Attributes["imUrl"].Value;
					}
					break;
				}
			}
		}
		// ReceiveVideo777 carries "0" when an install offer was found and "1" otherwise.
		if(m_Video777.m_If777)
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777,"0");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777,"1");
		}
	}
}
