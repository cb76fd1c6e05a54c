/*
 * Shows the running race's prize pool and time-left bar, and ticks the race clock once per second.
 * InitRaceBegin takes the race info from RaceDB and starts the countdown only when it is not null.
 * While the race runs, each second lowers m_endLenth by one, redraws and refreshes the rank list,
 * and every 20 seconds asks RaceDB for fresh race info. When the time runs out it plays the end
 * animation, clears the rank boxes and marks the race closed. While no race runs, it asks for the
 * race open state every 20 seconds.
 */
using UnityEngine;
using System;

public class RaceNoFBLoginPanel_pre : ViewBase {
	
	public TweenPosition MoveEndRace;//结束的动画
	public UISlider GameEndProg;//剩余时间进度条
	public UISprite ProgBackImg;//进度条背景
	
	public UILabel GameEndTime;//比赛结束时间
	public UILabel GameRewardPool;//奖池数值
	
	public AudioClip RaceStopAudio;//比赛倒计时结束的声音
	
	private RaceDB.RaceInfo m_raceInfo=null;//比赛信息
	private bool m_IsRaceBegin=false;//是否比赛开始
	
	/// <summary>
	/// Seconds accumulator; subtracting 1 rather than zeroing keeps the leftover, so a 1.3 s frame
	/// carries 0.3 s forward.
	/// </summary>
	private float m_Refresh=0;
	private int m_RefreshRank=0;
	/// <summary>
	/// Number of one-second ticks between server requests.
	/// </summary>
	private int m_IntervalRank=20;
	
	public RaceRank_pre RankInfo;//比赛排名
	
	//暂代表进度条的背景信息
	private string m_GreenBack="TimeBarGreen";
	private string m_YellowBack="TimeBarYellow";
	private string m_RedBack="TimeBarRed";
	
	// Update is called once per frame
	void Update () {
		
		if(m_IsRaceBegin==true)//比赛开始之后更新数据
		{
			m_Refresh+=Time.deltaTime;
			if(m_Refresh>=1)
			{
				m_Refresh--;
				m_RefreshRank++;
				m_raceInfo.m_endLenth--;
				ShowRaceInfo();
				
				RankInfo.F_InitAllRank();//无论等不等于0 都需要刷新一次
				
				if(m_RefreshRank>=m_IntervalRank)//到达刷新排行榜的时机
				{
					m_RefreshRank=0;
					m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceInfo();
				}
				
				// At 0 or below the race is over; m_IsRaceBegin goes false, so this branch stops
				// ticking.
				if(m_raceInfo.m_endLenth<1)
				{//比赛结束 清空界面 触发排行
					m_IsRaceBegin=false;
					m_ControlMgr.m_DBMgr.m_RaceDB.V_JustEndRace=true;//比赛结束
					RaceEndMove();
					RankInfo.CleanBox();
					
					m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceOpen();
					m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace=false;
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue,null,null);//验证是否开启比赛
				}
				
			}
		}
		else
		{
			m_Refresh+=Time.deltaTime;
			if(m_Refresh>=1)
			{
				m_Refresh--;
				m_RefreshRank++;
				
				if(m_RefreshRank>=m_IntervalRank)//到达刷新排行榜的时机
				{
					m_RefreshRank=0;
					m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceOpen();
				}
			}
			
		}
	}

	private void RaceEndMove()
	{
		MoveEndRace.Reset();
		MoveEndRace.Play(true);
	}
	
	private void JackPotMoveEnd()
	{
		MoveEndRace.Play(false);
	}
	
	public void InitRaceBegin()//视图开始前刷新数据
	{
		safeUseDB();
		
		m_raceInfo=m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo;
		
		if(m_raceInfo!=null)
		{
			
			ShowRaceInfo();
			m_IsRaceBegin=true;//开始比赛进度刷新
		}
		else
		{
			m_IsRaceBegin=false;
		}
		
	}
	#region 点击处理
	
	private void OnClickFBLogin()
	{
		m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
	}
	
	#endregion
	#region 信息显示
	/// <summary>
	/// 显示比赛信息
	/// </summary>
	private void ShowRaceInfo()
	{
		GameRewardPool.text=m_raceInfo.m_poolNum;
		ShowRaceProg();
	}
	/// <summary>
	/// 显示剩余时间进度条信息
	/// </summary>
	private void ShowRaceProg()
	{
		// Fraction of the race elapsed: with m_raceLenth 3600 and m_endLenth 900, prog is
		// 1-0.25=0.75, which falls in the yellow band (above 0.7, up to 0.9).
		float prog=(1-(float)m_raceInfo.m_endLenth/(float)m_raceInfo.m_raceLenth);
		GameEndProg.sliderValue=prog;
		
		if(prog<=0.7f)
		{
			ProgBackImg.spriteName=m_GreenBack;
		}
		else if(prog>0.7 && prog <=0.9f)
		{
			ProgBackImg.spriteName=m_YellowBack;
		}
		else
		{
			ProgBackImg.spriteName=m_RedBack;
		}
		
		// Above 10 seconds the time shows as hh:mm:ss through TimeSpan, so 3725 gives 01:02:05.
		// From 10 down it shows bare seconds and plays the stop sound on each redraw, once per
		// tick.
		if(m_raceInfo.m_endLenth>10)
		{
			TimeSpan dateDiff=new TimeSpan(0,0,m_raceInfo.m_endLenth);//整理时间方式
			GameEndTime.text=dateDiff.ToString();
		}
		else
		{
			GameEndTime.text=m_raceInfo.m_endLenth.ToString();
			
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(RaceStopAudio,false);//播放结束倒计时的声音
		}
	}
	
	#endregion
	
}
