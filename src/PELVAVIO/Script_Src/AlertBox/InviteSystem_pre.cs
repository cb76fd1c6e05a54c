/*
 * Invite-and-gift alert for fb friends. On Start, when logged in or when ifTest is set, it
 * registers for friend, invite and sort events, shows the loading view and requests the friend
 * sort; otherwise it requests login and shows NoFbPanel. FriendListSortOk builds the gift list
 * from the sorted friends. GetFBFriendOK builds a two-column invite grid from V_Friend with every
 * friend preselected in m_FBIDRealInviteList, and OnAddInvite and OnRemoveInvite edit that
 * selection. After each drag, both lists fetch icons only for a window of ten rows near the scroll
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteSystem_pre : ViewBase,AlertHandler,EventHandler {
	//礼物列表
	public Transform GiftsListRoot;
	public GameObject GiftsItemObj;
	public UIDraggablePanel GiftsDragPanel;
	
	//邀请列表
	public Transform InviteListRoot;
	public GameObject InviteItemObj;
	public UISprite InviteSelectAll;
	public UIDraggablePanel InviteDragPanel;
	
	//loading
	public GameObject LoadingAnim;
	
	public bool ifTest = true;		//测试期间没fb跳过登录这一步
	public UILabel FBNum1;
	public UILabel FBNum2;
	
	public GameObject NoFbPanel;	//未登录状态的面板
	public GameObject FbPanel;		//有fb登录状态，没有朋友的面板
	public GameObject FriendPanel;	//有fb登录状态，有朋友的面板
	public GameObject InvitePanel;	//邀请界面
	public GameObject InviteEnd;	//邀请成功后弹出的界面。
	
	/// <summary>
	/// Holds the current sorted-friend entry only while ShowGiftsList loops.
	/// </summary>
	private LevelDB.FBFriendSort tempFBFriendSort;
	
	//礼物列表
	#region 礼物列表
	//定义对象间距
	private float m_BagListStartY = 150;
	/// <summary>
	/// Gift row i sits at y = 150 - 100*i, so row 3 is at -150. More than m_BagMaxnum rows turns
	/// dragging on.
	/// </summary>
	private float m_BagItemH = 100;
	//可看见的数量
	private int m_BagMaxnum = 4;
	//管理物品的脚本列表。
	List<GameFriendInfo_pre> m_GiftsInfoScr = new List<GameFriendInfo_pre>();
	#endregion
	
	//邀请列表
	#region  邀请列表line
	//定义对象间距
	private float m_InviteListStartX = -207;
	/// <summary>
	/// Cell n goes to row n/2 and column n%2, at x = -207 + 414*col and y = 150 - 100*row. For
	/// example, n=5 lands at (207, -50).
	/// </summary>
	private float m_InviteListStartY = 150;
	private float m_InviteItemW = 414;
	private float m_InviteItemH = 100;
	//用于跳行和空格
	private int m_InviteRowIndex;
	private int m_InviteColIndex;
	private int m_InviteRowMaxNum = 2;
	//可看见的数量
	private int m_InviteMaxNum = 8;
	//初始化邀请好友的tag
	private int m_Inviteindex;
	//邀请好友集合
	List<string> m_FBIDInviteList = new List<string>();
	//真实的邀請好友id集合
	List<string> m_FBIDRealInviteList = new List<string>();

	//邀请列表脚本
	List<InviteInfo_pre> m_inviteInfoScr = new List<InviteInfo_pre>();
	#endregion
	
	
	#region AlertHandler接口实现
	public void F_ShowAlert (string Parameter)
	{
		
	}

	public void F_ClosedAlert ()
	{
		safeUseDB();
		OnClickClose();
	}
	#endregion 
	
	
	
	private void Start()
	{
		safeUseDB();
		// int.Parse throws if V_fbShowBonus is empty or not numeric. Both labels show the same
		// amount.
		FBNum1.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
		FBNum2.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
		
		//判断fb是否登录
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin||ifTest)
		{
			//已登录状态则监听fb返回的消息，请求获取fb好友消息
			//获取fb好友请求
			RegisterEventHandle(EM_GAMEEVENT.GetFBFriendOK,this);
			RegisterEventHandle(EM_GAMEEVENT.GetFBFriendNotOK,this);
			//邀请好友成功的回馈
			RegisterEventHandle(EM_GAMEEVENT.InviteSuccessOk,this);
			RegisterEventHandle(EM_GAMEEVENT.InviteSuccessNotOk,this);
			//友情排序
			RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk,this);
			RegisterEventHandle(EM_GAMEEVENT.FriendListSortNotOk,this);

			LoadingAnim.SetActive(true);
			// The loading view stays up until FriendListSortOk; FriendListSortNotOk only repeats
			// this request.
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
			
		}
		else
		{
			//请求fb登录
			OnClickInviteFriend();
			//未登录状态需要显示特殊面板
			NoFbPanel.SetActive(true);
		}
		
	}
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch (EventId) 
		{
			//请求fb数据成功
			case EM_GAMEEVENT.GetFBFriendOK:
				LoadingAnim.SetActive(false);
				InvitePanel.SetActive(true);
				
				// The invite grid is built on each GetFBFriendOK, and the loading view is swapped
				// for InvitePanel first.
				ShowFriendList();
				break;
			//请求fb数据失败
			case EM_GAMEEVENT.GetFBFriendNotOK:
				LoadingAnim.SetActive(false);
				
				//为了避免出错，放到友情排序数据返回改变
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
				{
					FriendPanel.SetActive(true);
					FbPanel.SetActive(false);
					
				}
				else
				{
					FriendPanel.SetActive(false);
					FbPanel.SetActive(true);
				}
				// When the friend list fails, F_FBInvitFriendDefault is called instead of showing
				// the grid.
				m_ControlMgr.m_PhoneHelper.F_FBInvitFriendDefault();
				break;
			//邀请好友成功的回馈
			case EM_GAMEEVENT.InviteSuccessOk:
				FbPanel.SetActive(false);
				FriendPanel.SetActive(false);
				InviteEnd.SetActive(true);
				
				m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "invite", "socil_invite");
				break;
			case EM_GAMEEVENT.InviteSuccessNotOk:
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
				{
					FriendPanel.SetActive(true);
					FbPanel.SetActive(false);
					
				}
				else
				{
					FriendPanel.SetActive(false);
					FbPanel.SetActive(true);
				}
				break;
			case EM_GAMEEVENT.FriendListSortOk:
				LoadingAnim.SetActive(false);
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
				{
					FriendPanel.SetActive(true);
					FbPanel.SetActive(false);
					//显示好友列表
					ShowGiftsList();
				}
				else
				{
					FriendPanel.SetActive(false);
					FbPanel.SetActive(true);
				}
				break ;
			case EM_GAMEEVENT.FriendListSortNotOk:
				// Each failure asks again while the loading view stays on, so repeated failures
				// keep retrying.
				m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
				break;
				
			default:
				break;
		}
	}
	
	private void Update()
	{
		
	}
	
	/// <summary>
	/// 请求fb登录，并初始化邀请好友
	/// </summary>
	private void OnClickInviteFriend()
	{
		//选择了邀请好友则开始邀请好友的过程。
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			// Logged in: hide both panels and request friends, which answers with GetFBFriendOK or
			// GetFBFriendNotOK. From Start's not-logged-in branch V_IsFbLogin is false, so the
			// login path below is taken.
			FbPanel.SetActive(false);
			FriendPanel.SetActive(false);
			
			LoadingAnim.SetActive(true);
			//请求邀请好友列表数据
			m_ControlMgr.m_FbHelper.FB_GetUserFriend();
		}
		else
		{
			m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
		}
	}
	/// <summary>
	/// 邀请好友成功后界面返回
	/// </summary>
	private void OnClickInviteOK()
	{
		InviteEnd.SetActive(false);
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
		{
			FriendPanel.SetActive(true);
			FbPanel.SetActive(false);
			
		}
		else
		{
			FriendPanel.SetActive(false);
			FbPanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// 关闭方法
	/// </summary>
	private void OnClickClose()
	{
		// Unregisters first so no late fb event rebuilds a list. It then frees atlas resources
		// tagged "FBHead" and reports Cancel before destroying the rows.
		UnregisterObjEvent(this);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead",true);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
		
		CleanAllGiftsScr();
		CleanAllInviteScr();
	}
	
	/// <summary>
	/// 全选按钮
	/// </summary>
	private void OnClickInviteSelectAll()
	{
		// The InviteSelectAll sprite being enabled marks all friends as selected.
		bool enabled = InviteSelectAll.enabled;
		if(enabled)
		{
			InviteSelectAll.enabled = false;
			for(int i = 0 ; i < m_inviteInfoScr.Count ; i++)
			{
				m_inviteInfoScr[i].OnClickYes();
			}
			// When deselecting, Clear runs after the rows' OnClickYes calls, so the list ends
			// empty whatever those calls did.
			m_FBIDRealInviteList.Clear();
		}
		else
		{
			// When selecting, Clear runs before the rows' OnClickAdd calls, so only what those
			// calls add remains.
			m_FBIDRealInviteList.Clear();
			InviteSelectAll.enabled = true;
			for(int i = 0 ; i < m_inviteInfoScr.Count ; i++)
			{
				m_inviteInfoScr[i].OnClickAdd();
			}
		}
	}
	
	/// <summary>
	/// 点击邀请好友
	/// </summary>
	/// 将选择的好友发送出去。
	private void OnClickInvite()
	{
		// With no friend selected, the tap does nothing. After sending, the grid and both id lists
		// are discarded; the outcome arrives as InviteSuccessOk or InviteSuccessNotOk.
		if(m_FBIDRealInviteList.Count>0)
		{
			string[] FBIDList = m_FBIDRealInviteList.ToArray();
			Debug.LogError("发送到facebook的:"+FBIDList);
			//可以邀请好友了
			m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(FBIDList);
			//成功后关闭列表界面
			InvitePanel.SetActive(false);
			//成功发送后删除list项
			CleanAllInviteScr();
		}
	}	
	
	//礼物列表
	#region  LoadResBag_pre 方法群,续上向fb请求资料内容
	private void ShowGiftsList()
	{
		// One row per sorted friend. This view is passed as each row's parent.
		for(int i = 0 ; i < m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum ; i++)
		{
			tempFBFriendSort = m_ControlMgr.m_DBMgr.m_LvDB.F_GetFriendSortByIndex(i);
			CreateGiftsInfo(i,tempFBFriendSort.LV,tempFBFriendSort.FBID,tempFBFriendSort.nick,this.gameObject);
				
				Debug.Log("好友等级："+tempFBFriendSort.LV.ToString());
		}
		
		//判断是否要显示托拽
		if(m_GiftsInfoScr.Count > m_BagMaxnum)
		{
			GiftsDragPanel.enabled = true;
		}
		else
		{
			GiftsDragPanel.enabled = false;
		}
		// Resets the scroll to the top, hooks the drag-end handler and loads the first window of
		// icons right away.
		GiftsDragPanel.verticalScrollBar.scrollValue = 0;
		GiftsDragPanel.onDragFinished = OnDragStopGifts;
		OnDragStopGifts();
	}
	
	/// <summary>
	/// 为了避免重复使用逻辑放入创建方法
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='level'>
	/// Level.
	/// </param>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	private void CreateGiftsInfo(int index,int level,string key,string name,GameObject parent)
	{
		GameObject gateItem  = GameObject.Instantiate(GiftsItemObj) as GameObject;
		
		gateItem.name = "Invite_"+index;
		gateItem.transform.parent = GiftsListRoot;
		gateItem.transform.localScale = new Vector3(1,1,1);
		gateItem.transform.localPosition = new Vector3(0,m_BagListStartY-m_BagItemH*(index),-1);
		GameFriendInfo_pre tempGiftsInfo = gateItem.GetComponent<GameFriendInfo_pre>();
		if(tempGiftsInfo != null)
		{
			tempGiftsInfo.F_initGiftsInfo(level,key,name,parent);
			m_GiftsInfoScr.Add(tempGiftsInfo);
		}
	}
	
	/// <summary>
	/// 开始显示内容-礼物列表
	/// </summary>
	private void OnDragStopGifts()
	{
		// Window start is ceil(scrollValue*count), clamped to count-10. With 25 rows and scroll
		// 0.5 the start is 13 and rows 13-22 load; at scroll 1.0 it clamps to 15 and rows 15-24
		// load.
		int index = Mathf.CeilToInt(GiftsDragPanel.verticalScrollBar.scrollValue*m_GiftsInfoScr.Count);
		if(index < 0)
		{
			index = 0;
		}
		else if(index > m_GiftsInfoScr.Count - 10)
		{
			index = m_GiftsInfoScr.Count - 10;
		}
		int endIndex = index+10;
		
		// Covers lists shorter than ten. With 6 rows the start clamps to -4 above, then resets to
		// 0, and endIndex 6 is capped, so rows 0-5 load.
		if(index < 0)
		{
			index = 0;
		}
		if(endIndex >= m_GiftsInfoScr.Count)
		{
			endIndex = m_GiftsInfoScr.Count;
		}
		for(int i = index ; i < endIndex ; i++)
		{
			m_GiftsInfoScr[i].F_StartGetIcon();
		}
	}
	
	/// <summary>
	/// 清除礼物列表UI
	/// </summary>
	private void CleanAllGiftsScr()
	{
		// Unhooks the drag handler before the rows are destroyed.
		GiftsDragPanel.onDragFinished -= OnDragStopGifts;
		for(int i = m_GiftsInfoScr.Count ,t = 0; t < i ;++t)
		{
			Destroy(m_GiftsInfoScr[t].gameObject);
		}
		m_GiftsInfoScr.Clear();
	}
	#endregion
	
	//邀请好友列表
	#region LoadResBag_pre 方法群
	private void ShowFriendList()
	{
		//清理FBID
		foreach(string key in m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Keys)
		{
			m_FBIDInviteList.Add(key);
		}
		
		foreach(string key in m_FBIDInviteList)
		{
			CreateInfo(key,m_ControlMgr.m_DBMgr.m_LvDB.V_Friend[key][0],m_ControlMgr.m_DBMgr.m_LvDB.V_Friend[key][1],this.gameObject);
		}
		//判断是否要显示托拽
		if(m_FBIDInviteList.Count > m_InviteMaxNum)
		{
			InviteDragPanel.enabled = true;
		}
		else
		{
			InviteDragPanel.enabled = false;
		}
		InviteDragPanel.verticalScrollBar.scrollValue = 0;
		InviteDragPanel.onDragFinished = OnDragStopInvite;
		OnDragStopInvite();
		
		// Every friend starts selected: all shown ids are copied into the list that OnClickInvite
		// sends.
		for(int i=0;i<m_FBIDInviteList.Count;i++)
		{
			m_FBIDRealInviteList.Add(m_FBIDInviteList[i]);
		}
	}
	
	private void CreateInfo(string key,string name,string url ,GameObject parent)
	{
		//根据当前索引获得行序号，算出行列位置，算位置
		m_InviteRowIndex = m_Inviteindex / m_InviteRowMaxNum;
		m_InviteColIndex = m_Inviteindex % m_InviteRowMaxNum;
		float posX = m_InviteColIndex*m_InviteItemW+m_InviteListStartX;
		float posY = m_InviteListStartY-m_InviteRowIndex*m_InviteItemH;
		
		GameObject gateItem  = GameObject.Instantiate(InviteItemObj) as GameObject;
		gateItem.name = "Invite_"+m_Inviteindex;
		gateItem.transform.parent = InviteListRoot;
		gateItem.transform.localPosition = new Vector3(posX,posY,-1);	
		gateItem.transform.localScale = new Vector3(1,1,1);
		InviteInfo_pre tempInviteInfo = gateItem.GetComponent<InviteInfo_pre>();
		if(tempInviteInfo != null)
		{
			tempInviteInfo.F_initInviteInfo(key,name,url,parent);
			m_inviteInfoScr.Add(tempInviteInfo);
		}
		else
		{
			Debug.LogError("没有找到sort脚本");
		}
		
		m_Inviteindex ++;
	}
	
	/// <summary>
	/// 邀请好友开始显示内容
	/// </summary>
	private void OnDragStopInvite()
	{
		// Same ten-row window and clamping as OnDragStopGifts, applied to the invite rows.
		int index = Mathf.CeilToInt(InviteDragPanel.verticalScrollBar.scrollValue*m_inviteInfoScr.Count);
		if(index < 0)
		{
			index = 0;
		}
		else if(index > m_inviteInfoScr.Count - 10)
		{
			index = m_inviteInfoScr.Count - 10;
		}
		int endIndex = index+10;
		
		if(index < 0)
		{
			index = 0;
		}
		if(endIndex >= m_inviteInfoScr.Count)
		{
			endIndex = m_inviteInfoScr.Count;
		}
		for(int i = index ; i < endIndex ; i++)
		{
			m_inviteInfoScr[i].F_StartGetIcon();
		}
	}
	
	/// <summary>
	/// 清除邀请列表UI
	/// </summary>
	private void CleanAllInviteScr()
	{
		InviteDragPanel.onDragFinished -= OnDragStopInvite;
		// Resetting the counter makes the next grid start again at cell 0, at (-207, 150).
		m_Inviteindex = 0;
		m_FBIDInviteList.Clear();
		m_FBIDRealInviteList.Clear();
		for(int i = m_inviteInfoScr.Count ,t = 0; t < i ;++t)
		{
			Destroy(m_inviteInfoScr[t].gameObject);
		}
		m_inviteInfoScr.Clear();
	}
	
	/// <summary>
	/// 移除要邀请好友uid
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	public void OnRemoveInvite(string key)
	{
		// List.Remove drops only the first matching id and does nothing if the id is absent.
		m_FBIDRealInviteList.Remove(key);
	}
	
	/// <summary>
	/// 添加要邀请好友uid
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	public void OnAddInvite(string key)
	{
		// Adds without checking for duplicates.
		m_FBIDRealInviteList.Add(key);
	}
	#endregion
}
