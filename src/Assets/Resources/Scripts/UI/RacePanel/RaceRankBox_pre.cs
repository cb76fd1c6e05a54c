/*
 * Renders one row of the full race ranking from RaceDB's all-rank list: a top-three icon or the
 * rank number, the VIP background, a scaled score, nickname, self flag and avatar. F_InitRankBox
 * reads the entry by index and draws only when the entry exists. The avatar comes from the atlas
 * cache or from a Facebook picture request whose callback swaps in the texture at scale 72.
 */
using UnityEngine;

public class RaceRankBox_pre : ViewBase {
	
	public UISprite TopNumIcon;//前三名符号
	public UISprite HeadIcon;
	public UISprite HeadClip;
	public UISprite VipFlag;
	
	public UISprite RankBack;//排名背景
	
	public GameObject SelfFlag;//是自己
	
	public UILabel NickName;
	public UILabel ScoreNum;
	
	public UILabel RankNum;
	
	public UIAtlas NorImgAtlas;
	
	private string m_Top1Str="Top1";//前3名图片信息
	private string m_Top2Str="Top2";
	private string m_Top3Str="Top3";
	private string m_TopOtherStr="TopOther";
	
	private string m_RankTop="TopRankOther";//排名名称图片
	private string m_RankNotTop="RankOther";
	private string m_RankVip="RankVip";
	
	private RaceDB.RankInfo m_Rank=null;
	
	#region 初始化数据
	public void F_InitRankBox(int index)
	{
		safeUseDB();
		m_Rank=m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(index);
		if(m_Rank!=null)
		{
			SetRankInfo();
		}
	}
	private void SetRankInfo()
	{
		int rank=int.Parse(m_Rank.rank);
		
		// Ranks above 3 show the number. Otherwise the switch picks a trophy sprite, and a rank of
		// 0 or below matches no case and keeps the previous sprite.
		if(rank>3)//大于3就认为
		{
			RankNum.enabled=true;
			RankNum.text=m_Rank.rank;
			TopNumIcon.spriteName=m_TopOtherStr;
			RankBack.spriteName=m_RankNotTop;
		}
		else
		{
			RankNum.enabled=false;
			RankBack.spriteName=m_RankTop;
			switch(rank)
			{
			case 1:
				TopNumIcon.spriteName=m_Top1Str;
				break;
			case 2:
				TopNumIcon.spriteName=m_Top2Str;
				break;
			case 3:
				TopNumIcon.spriteName=m_Top3Str;
				break;
			}
		}
		TopNumIcon.enabled=true;
		TopNumIcon.MakePixelPerfect();
		
		// VIP overrides the rank background chosen above, so this step must stay after the rank
		// branch.
		if(m_Rank.VipLv>0)
		{
			RankBack.spriteName=m_RankVip;
			VipFlag.enabled=true;
		}
		else
		{
			VipFlag.enabled=false;
		}
		
		// Zero or negative points are not special-cased. A result of 0 after division becomes 1,
		// so 50 with a divisor of 100 shows 1, and so does 0.
		long num=long.Parse(m_Rank.pts);
		if(m_ControlMgr.m_PhoneHelper.IfBigNum)
		{
			num=num/10000;
			if(num==0)
			{
				num=1;
			}
		}
		else
		{
			num=num/100;
			if(num==0)
			{
				num=1;
			}
		}
			
		ScoreNum.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10023),num.ToString("n0"));
		
		NickName.text=m_Rank.Nick;
		if(m_Rank.UserId==m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
		{
			SelfFlag.SetActive(true);
		}
		else
		{
			SelfFlag.SetActive(false);
		}
		
		if (m_Rank.FBID != "0")//不为0加载图片
		{
			
			if(m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_Rank.FBID,"AllPngWH")==true)//是内存表中缓存过该图片
			{
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon,m_Rank.FBID,"AllPngWH",string.Empty);
				HeadIcon.transform.localScale=new Vector3(72,72,1);
			}
			else
			{
				HeadIcon.atlas=NorImgAtlas;
				HeadIcon.spriteName="RankNotPic";
				
				FB.API(FaceBookHelper.GetPictureURL(m_Rank.FBID,128, 128), Facebook.HttpMethod.GET, Picture_Callback);
			}
		}
		else
		{//读取默认头像信息
			HeadIcon.atlas=NorImgAtlas;
			HeadIcon.spriteName="RankNotPic";
		}
		
	}
	
	void Picture_Callback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError ("头像获取失败，错误信息为：" + result.Error);
			return;
		}
		m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon,result.Texture,m_Rank.FBID,"AllPngWH","FBHead");
		HeadIcon.transform.localScale=new Vector3(72,72,1);
		
		Debug.Log("头像加载完成");
	}
	
	#endregion
	
}
