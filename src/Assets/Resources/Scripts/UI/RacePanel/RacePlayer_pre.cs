/*
 * Fills one ranking entry, found by index in RaceDB's near-rank list, with its rank, score, reward
 * and avatar. For the local user it compares the new rank with the stored V_RaceRankNum and the
 * label text to decide on rank-up and score effects, then stores the new rank. F_HideEff resets
 * the entry to a plain other-player look and sets m_IfNotEff, which keeps SelfImg hidden on later
 * refreshes until a caller clears the flag. Avatars come from the atlas cache or, failing that, a
 * Facebook Graph request whose callback swaps in the texture.
 */
using UnityEngine;

public class RacePlayer_pre : ViewBase {
	
	public GameObject RewardObj;//奖励物体
	public UILabel ReawrdLab;
	public GameObject RewardEff;
	public UISprite HeadIcon;
	public UISprite BackImg;
	
	public GameObject SelfImg;
	
	public UISprite VipFlag;
	
	public UISprite RankBack;
	public UILabel WinToRank;
	public UILabel RankNum;
	public UILabel ScoreNum;
	
	public UIAtlas NorImgAtlas;
	
	private int m_index=0;
	private RaceDB.RankInfo m_PlayerRankInfo;
	
	public GameObject Eff;		//积分周围效果
	
	/// <summary>
	/// When true, SetInfo does not re-show SelfImg for the local user.
	/// </summary>
	public bool m_IfNotEff=false;//是否有特效播放 仅判断自己就可以了
	
	public GameObject RaceEff;	//升级时的效果
	private GameObject m_RaceEff;
	
	private string m_BKIsMe="MyBg";//设置 清空
	private string m_BKNotVip="OtherBg";
	
	private string m_BKIsMeReward="MyBg";//设置 清空
	private string m_BKNotVipReward="OtherBg";
	
	#region 初始化信息
	
	public void F_InitRacePlayer(int index)
	{
		safeUseDB();

		m_index=index;
		// A null result leaves the widgets as they were.
		m_PlayerRankInfo=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_index);
		
		if(m_PlayerRankInfo!=null)
		{
			SetInfo();
		}
	}
	
	public void F_HideEff()
	{
		if(m_RaceEff!=null)
		{
			Destroy(m_RaceEff.gameObject);
		}
		SelfImg.SetActive(false);
		RewardObj.SetActive(false);
		BackImg.spriteName=m_BKNotVip;
		
		m_IfNotEff=true;
	}
	
	private void SetInfo()//界面和排名
	{
		long num=long.Parse(m_PlayerRankInfo.pts);
		
		if(m_PlayerRankInfo.UserId==m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)//本人更加明亮
		{
			if(m_IfNotEff==false)
			{
				SelfImg.SetActive(true);
			}
			
			// Rank minus one is a zero-based index into the full rank list, so rank "1" reads
			// index 0; a null entry means this rank earns no reward.
			if(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank)-1)!=null)//小于设置的最大排名
			{
				ReawrdLab.text=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank)-1).reward;
				RewardObj.SetActive(true);
				
				// A stored rank larger than the new one means the player moved up, so the reward
				// effect is toggled off and on to restart it.
				if(m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceRankNum>int.Parse(m_PlayerRankInfo.rank))//替换掉排名
				{
					RewardEff.SetActive(false);
					RewardEff.SetActive(true);
				}
				
				BackImg.spriteName=m_BKIsMeReward;
				
			}
			else
			{
				RewardObj.SetActive(false);
				BackImg.spriteName=m_BKIsMe;
			}
			
			
			m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceRankNum=int.Parse(m_PlayerRankInfo.rank);
			
			// Zero points shows the WinToRank label in place of the rank number.
			if(num==0)
			{
				if(m_RaceEff!=null)
				{
					Destroy(m_RaceEff.gameObject);
				}
				
				WinToRank.enabled=true;
				RankNum.enabled=false;
				RankBack.enabled=false;
			}
			else
			{
				// RankNum still holds the previous rank here, because it is overwritten only
				// further down; a change spawns the rank-up effect.
				if(RankNum.text!=m_PlayerRankInfo.rank)
				{
					CreateEff();
				}
				
				WinToRank.enabled=false;
				RankNum.enabled=true;
				RankBack.enabled=true;
				
				// The score effect restarts only when a multiplier above 1 applies and the
				// formatted score differs from the displayed text.
				if(m_PlayerRankInfo.Multiply>1 && ScoreNum.text!=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10023),num.ToString("n0")))
				{

					Eff.SetActive(false);//特效 如果是翻倍了，才会有特效
					Eff.SetActive(true);
				}
			}
		}
		else
		{
			if(m_RaceEff!=null)
			{
				Destroy(m_RaceEff.gameObject);
			}
			SelfImg.SetActive(false);
			
			if(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank)-1)!=null)//小于设置的最大排名
			{
				ReawrdLab.text=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank)-1).reward;
				RewardObj.SetActive(true);
				BackImg.spriteName=m_BKNotVipReward;
			}
			else
			{
				RewardObj.SetActive(false);
				BackImg.spriteName=m_BKNotVip;
			}
			
			WinToRank.enabled=false;
			RankNum.enabled=true;
			RankBack.enabled=true;
		}
		RankNum.text=m_PlayerRankInfo.rank;
		
		BackImg.MakePixelPerfect();
		
		// Points are scaled down for display, by 10000 or 100 depending on IfBigNum. A positive
		// value that rounds to 0 shows as 1: 250 with 10000 gives 1, and 12345 with 100 gives 123.
		// Zero or negative shows 0.
		if(m_ControlMgr.m_PhoneHelper.IfBigNum)
		{
			if(num>0)
			{
				num/=10000;
				if(num==0)
				{
					num=1;
				}
			}
			else
				num=0;
		}
		else
		{
			if(num>0)
			{
				num/=100;
				if(num==0)
				{
					num=1;
				}
			}
			else
				num=0;
		}
		
		ScoreNum.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10023),num.ToString("n0"));
		
		// FBID "0" means there is no Facebook picture, so the default head sprite is used.
		if (m_PlayerRankInfo.FBID != "0")//不为0加载图片
		{
			
			if(m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_PlayerRankInfo.FBID,"AllPngWH")==true)//是内存表中缓存过该图片
			{
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon,m_PlayerRankInfo.FBID,"AllPngWH",string.Empty);
				HeadIcon.transform.localScale=new Vector3(60,60,1);
			}
			else
			{
				HeadIcon.atlas=NorImgAtlas;
				HeadIcon.spriteName="NotFBHead";
				
				// The placeholder sprite stays until Picture_Callback replaces it when the request
				// returns.
				FB.API(FaceBookHelper.GetPictureURL(m_PlayerRankInfo.FBID,128, 128), Facebook.HttpMethod.GET,Picture_Callback);
			}
		}
		else
		{//读取默认头像信息
			HeadIcon.atlas=NorImgAtlas;
			HeadIcon.spriteName="NotFBHead";
		}
	}
	
	void Picture_Callback(FBResult result)
	{
		// On error the placeholder head stays.
		if (result.Error != null)
		{
			Debug.LogError ("头像获取失败，错误信息为：" + result.Error);
			return;
		}
		m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon,result.Texture,m_PlayerRankInfo.FBID,"AllPngWH","FBHead");
		HeadIcon.transform.localScale=new Vector3(60,60,1);
		
		Debug.Log("头像加载完成");
	}
	
	#endregion
	
	private void CreateEff()//创建特效 获得更高的名次
	{
		// Each call makes a new instance at this entry's origin and overwrites the reference to
		// any previous one.
		m_RaceEff=(GameObject)Instantiate(RaceEff);
		m_RaceEff.name="RaceEff";
		m_RaceEff.transform.parent=transform;
		m_RaceEff.transform.localScale=new Vector3(1,1,1);
		m_RaceEff.transform.localPosition=new Vector3(0,0,0);
	}
}
