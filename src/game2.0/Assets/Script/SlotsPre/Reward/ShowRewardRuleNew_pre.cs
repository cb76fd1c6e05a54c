/*
 * Builds and drives the highlight boxes for one win. F_InitNewReward takes a normal line win and
 * F_InitSpecReward takes special-symbol positions; both fill m_boxIndex with cell indices.
 * CheckRewardBox then creates or reuses RewardBoxNew_pre children. F_ShowAllAnim shows the boxes
 * and calls PlayRandAudioEff, which plays bonus, spin-bonus and scatter sounds and animations.
 * Per-init flags limit each sound to once. OnEnable calls PlayRandAudioEff again once
 * F_ShowAllAnim has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowRewardRuleNew_pre : ViewBase {

	public GameObject RewardBoxObjNew; 
	List<RewardBoxNew_pre> m_BoxList = new List<RewardBoxNew_pre>();

	private bool m_IsSpecReward;
	
	private bool m_IsShowBox = false;

	//赢分信息
	private int m_lineId;
	private int m_IconNum;
	private string m_lineIdList;
	/// <summary>
	/// Parsed as a float, so F_GetLineBonus rounds it: 1234.6 formats as "1,235" under an English
	/// culture.
	/// </summary>
	private float m_LineIdBonus;

	private int m_SpecIcon;
	private int m_NeedBoxNum;
	private string[] m_boxIndex;

	bool m_isCanPlaySpecAudio = false;
	bool m_IsPlayedSpecAudio = false;

	bool m_IsPlayedFreeAudio = false;
	bool m_IsPlayedSpinBOonusAudio = false;

	private bool m_IsActive = false;

	// Use this for initialization
	void Start () {
		safeUseDB();
	}

	void Update () {
	}

	void OnEnable(){
		if(m_isCanPlaySpecAudio)
		{
			PlayRandAudioEff();
		}
	}

	public void F_InitNewReward(int LineId, int Num, string LineIdList, string LineIdBonus){
		m_isCanPlaySpecAudio = false;
		m_IsPlayedSpecAudio = false;
		m_IsPlayedFreeAudio = false;

		m_IsPlayedSpinBOonusAudio = false;

		m_IsSpecReward = false;
		safeUseDB();
		m_lineId = LineId;
		m_IconNum = Num;
		m_lineIdList = LineIdList;
		m_LineIdBonus = float.Parse(LineIdBonus);
		m_SpecIcon = -1;
		string r_RuleStr;
		if(m_lineId == 0)
			r_RuleStr = m_lineIdList;
		else
			r_RuleStr = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(m_lineId);
		m_boxIndex = r_RuleStr.Split(',');
		CheckRewardBox();
	}

	public void F_InitSpecReward(int LineId, string Pos, int iconId){
		m_isCanPlaySpecAudio = false;
		m_IsPlayedSpecAudio = false;
		m_IsPlayedFreeAudio = false;
		m_IsPlayedSpinBOonusAudio = false;

		m_IsSpecReward = true;
		safeUseDB();
		m_lineId = LineId;
		m_SpecIcon = iconId;
		// Positions are separated by underscores: "3_7_11" gives three boxes for cells 3, 7 and
		// 11.
		m_boxIndex = Pos.Split('_');
		m_IconNum = m_boxIndex.Length;
		CheckRewardBox();
	}
	
	public string F_GetLineId(){
		return m_lineId.ToString();
	}
	
	public string F_GetLineBonus(){
		return m_LineIdBonus.ToString("n0");
	}

	public void F_ShowAllAnim(){
		m_IsActive = true;
		m_isCanPlaySpecAudio = true;
		m_IsShowBox = true;
		// When a spin bonus, turntable, wild scatter or free-spin add is pending, the boxes are
		// shown before the audio step; otherwise the audio step runs first.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count > 0
			||m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty
			|| m_ControlMgr.m_DBMgr.m_slotsDB.V_WildScattar != string.Empty
		   || m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinAdd)
		{
			ControlBoxImg(m_IsShowBox);
			PlayRandAudioEff();
		}
		else {
			PlayRandAudioEff();
			ControlBoxImg(m_IsShowBox);
		}

	}

	public void F_ShowBoxAnim(){
		m_IsShowBox = true;
		ControlOnlyBoxImg(m_IsShowBox);
	}

	public void F_Close(){
		m_IsActive = false;
		for(int i =0; i<m_BoxList.Count; i++){
			m_BoxList[i].F_CloseThisBox();
			m_BoxList[i].F_PlayAnimEnd();

			// Boxes also get F_PandaPlayAnimEnd whenever a line multiplier is configured.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe != string.Empty)
			{
				m_BoxList[i].F_PandaPlayAnimEnd();
			}
		}
	}

	public void F_CloseBox()
	{
		for(int i =0; i<m_BoxList.Count; i++){
			m_BoxList[i].F_PlayBoxAnimEnd();
		}
	}

	private void CheckRewardBox(){
		m_NeedBoxNum = m_IconNum;
		// When growing, only the new slots are handled. With 3 boxes and 5 needed, boxes are
		// created for i = 3 and 4, and equal counts do nothing. A cell already in the shared
		// V_RewardIconAnimFather list gets no box here, so one cell is animated by one box only.
		if(m_NeedBoxNum >= m_BoxList.Count){
			for(int i = m_BoxList.Count; i<m_NeedBoxNum;i++){

				//只能启动一次动画
				if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Contains(int.Parse(m_boxIndex[i])))
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Add(int.Parse(m_boxIndex[i]));

					CreateRewardBox();
					if(m_IsSpecReward)
						m_BoxList[m_BoxList.Count - 1].F_InitBoxSpec(m_lineId, int.Parse(m_boxIndex[i]));
					else
						m_BoxList[m_BoxList.Count - 1].F_InitBox(m_lineId, int.Parse(m_boxIndex[i]));
				}
			}
		}
		else if(m_NeedBoxNum < m_BoxList.Count){
			// When shrinking, the first m_NeedBoxNum boxes are reactivated and re-initialised, and
			// the rest are hidden and deactivated.
			for(int i =0 ; i < m_BoxList.Count; i++){
				if(i < m_NeedBoxNum){
					m_BoxList[i].gameObject.SetActive(true);
					if(m_IsSpecReward)
						m_BoxList[i].F_InitBoxSpec(m_lineId, int.Parse(m_boxIndex[i]));
					else
						m_BoxList[i].F_InitBox(m_lineId, int.Parse(m_boxIndex[i]));
				}
				else{
					m_BoxList[i].F_CloseThisBox();
					m_BoxList[i].gameObject.SetActive(false);
				}
			}
		}
	}

	void CreateRewardBox()
	{
		if(RewardBoxObjNew!= null){
			
			GameObject r_NewBox = GameObject.Instantiate(RewardBoxObjNew) as GameObject;

			// Children are named Box_0, Box_1, … in creation order. A box is only added to the
			// list if the prefab carries RewardBoxNew_pre.
			r_NewBox.name = "Box_"+m_BoxList.Count;

			r_NewBox.transform.parent = this.transform;
			r_NewBox.transform.localPosition = new Vector3(0,0,-1);
			r_NewBox.transform.localScale = new Vector3(1,1,1);

			RewardBoxNew_pre r_NewBoxCountPre = r_NewBox.GetComponent<RewardBoxNew_pre>();
			
			if(r_NewBoxCountPre != null){
				m_BoxList.Add(r_NewBoxCountPre);
			}
		}
	}

	void ControlOnlyBoxImg(bool isShow){
		for(int i =0; i<m_BoxList.Count;i++){
			m_BoxList[i].F_SetOnlyBoxShow(isShow);
		}
	}

	void ControlBoxImg(bool isShow){
		for(int i =0; i<m_BoxList.Count;i++){
			m_BoxList[i].F_SetBoxShow(isShow);
		}
	}

	void PlayRandAudioEff()
	{
		{
			//如果是 bonus
			if(!m_ControlMgr.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame 
			   && !m_IsPlayedSpecAudio)
			{
				// The flag is set before the symbol is checked, so a non-bonus win also uses up
				// its bonus chance for this init. The check is skipped entirely once the mini-game
				// has been played.
				m_IsPlayedSpecAudio = true;
				
				if(m_SpecIcon == (int)EM_SoltsIconInfo.icon_bonus){
					transform.parent.parent.SendMessage("PlayBonusSound");//开始奖励声音
					
					for (int i =0; i < m_BoxList.Count; i++){
						m_BoxList[i].F_PlaySpecAnim(true);//播放beienie动画
					}
					
				}
			}

			if(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count>0
			   && !m_IsPlayedSpinBOonusAudio)
			{
				m_IsPlayedSpinBOonusAudio = true;

				if(m_SpecIcon == (int)EM_SoltsIconInfo.icon_SpinBonus){
					transform.parent.parent.SendMessage("PlayBonusSound");//开始奖励声音

					for (int i =0; i < m_BoxList.Count; i++){
						m_BoxList[i].F_PlaySpinBonusAnim();//播放beienie动画
					}

				}
			}
			
			//如果是Free  
			//播发Scatter
			if(!m_IsPlayedFreeAudio){
				// Marked as played even when the box set is inactive or the symbol is not scatter.
				// A scatter sound missed while inactive is not retried until the next init.
				m_IsPlayedFreeAudio = true;
				
				//判定必须为 显示状态
				if(m_SpecIcon == (int)EM_SoltsIconInfo.icon_scattee && m_IsActive){
					transform.parent.parent.SendMessage("PlayScatterSound");//开始奖励声音
					
					for (int i =0; i < m_BoxList.Count; i++){
						m_BoxList[i].F_PlaySpecAnim(false);//播放beienie动画
					}
				}
			}
		}


	}
}
