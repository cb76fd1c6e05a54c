/*
 * Shows one highlighted cell of a winning line, drawn as three stacked sprites: a coloured frame,
 * the symbol, and an optional special animation. F_InitBox maps a position along the line to a
 * cell through the line's rule string, while F_InitBoxSpec is given the cell directly. Both then
 * place the sprites, work out the row, and let CheckNeedAnim choose a bonus, scatter, wild or
 * long-icon animation, building its atlas on demand. F_SetBoxShow starts the wild or long
 * animation and F_PlaySpecAnim starts bonus or scatter. Update advances the handles while
 * m_PlayAnim is set, and PlayAnimLastFrame counts callbacks until the limit, then sends
 * EndPlayIconAnim and stops everything.
 */
using UnityEngine;

public class RewardBox_pre : ViewBase {

	public UISprite boxImg;
	public UISprite IconImg;
	public UISprite SpecAnimImg;
	public TweenAlpha boxAnim;
	public UIAtlas SpecWildAtlas;
	public UIAtlas SpecBounsAtlas;
	public UIAtlas SpecScatterAtlas;
	public UIAtlas LongIconAtlas;
	private int m_IconIndex;
	private int m_WinLineId;
	private int m_IconInSlotIndex;
	private int m_RowNum;
	private Vector3 m_IconPos;
	private string[] m_LineIconIndex;

	private bool m_PlayAnim= false;
	private bool m_NeedShowAnim = false;
	private bool m_ShowBonus = false;
	private bool m_ShowScatter = false;
	private bool m_ShowWild = false;
	private bool m_ShowLongIcon = false;

	AnimHandle m_WildAnim = new AnimHandle();
	AnimHandle m_BounsAnim = new AnimHandle();
	AnimHandle m_ScatterAnim = new AnimHandle();
	AnimHandle m_LongIconAnim = new AnimHandle();

	/// <summary>
	/// Counts calls to PlayAnimLastFrame. The animation ends on the call that pushes it past
	/// m_AnimMaxCount: 28 calls for the limit of 27, 40 calls for the long icon's 39.
	/// </summary>
	private int m_AnimCount = 0;
	private int m_AnimMaxCount = 27;

	// Use this for initialization
	void Start () {
		safeUseDB();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_PlayAnim){
			m_WildAnim.F_Update();
			m_BounsAnim.F_Update();
			m_ScatterAnim.F_Update();
			m_LongIconAnim.F_Update();
		}
	}

	public void F_InitBox(int lineId, int IconBoxIndex){
		safeUseDB();
		m_IconIndex = IconBoxIndex;
		m_WinLineId = lineId;
		CountBoxImg();
		m_LineIconIndex = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(m_WinLineId).Split(',');
		// The rule string lists cell indices along the line. With "0,4,8,10,14" and IconBoxIndex
		// 2, the cell is 8.
		m_IconInSlotIndex = int.Parse(m_LineIconIndex[m_IconIndex]);
		string r_IconId = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
		IconImg.spriteName = r_IconId;
		IconImg.MakePixelPerfect();
		SetNorAnimPlayPos();
		GetRewardBoxRowNum();
		// Symbol ids double as sprite names and are parsed as integers, so a non-numeric id throws
		// FormatException here.
		CheckNeedAnim((EM_SoltsIconInfo)int.Parse(r_IconId));

	}
	
	public void F_InitBoxSpec(int LineId, int BoxIndex){
		safeUseDB();
		m_WinLineId = LineId;
		m_IconInSlotIndex = BoxIndex;
		CountBoxImg();
		string r_IconId = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
		IconImg.spriteName = r_IconId;
		IconImg.MakePixelPerfect();
		SetNorAnimPlayPos();
		GetRewardBoxRowNum();
		CheckNeedAnim((EM_SoltsIconInfo)int.Parse(r_IconId));
	}

	private void SetNorAnimPlayPos(){
		m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_IconInSlotIndex);
		// The z values stack the layers: frame at -3, special animation at -2, symbol at -1.
		boxImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -3);
		IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -1);
		SpecAnimImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -2);
	}

	private void GetRewardBoxRowNum(){
		m_PlayAnim = false;
		m_NeedShowAnim = false;
		// Groups cell indices in threes: cell 7 is in row 2 at position 1.
		m_RowNum = m_IconInSlotIndex/3;
	}

	public void F_SetBoxShow(bool isShow){
		boxImg.enabled = isShow;
		// Symbol visibility is left alone while an animation runs or when the cell is a changed or
		// standing wild.
		if(!m_PlayAnim && !IsIconChangeWild() && !IsIconStandWild())
			IconImg.enabled = isShow;
		if(isShow == true){
			// Each Play method checks its own flag, so only the animation CheckNeedAnim chose can
			// start. m_NeedShowAnim is cleared when an animation ends, so showing the box again
			// does not replay it.
			if(m_NeedShowAnim){
				PlayWildAnim();
				PlayLongAnim();
			}
		}
		else{
			// Hiding the box resets the alpha tween and restores full opacity, so the next show
			// starts opaque.
			boxAnim.enabled = false;
			boxAnim.Reset();
			boxImg.color = new Color(boxImg.color.r,boxImg.color.g,boxImg.color.b,1);
		}
	}

	public void F_CloseThisBox()
	{
		InitBoxChildState();
	}

	public void F_ActiveThisBox()
	{
		InitBoxChildState();
	}

	/// <summary>
	/// Sets a flag without clearing the other one. PlaySpecAnim lets bonus win over scatter if both
	/// end up set.
	/// </summary>
	public void F_PlaySpecAnim(bool isBouns){
		if(isBouns)
			m_ShowBonus = true;
		else
			m_ShowScatter = true;
		PlaySpecAnim();
	}

	private void InitBoxChildState(){
		boxImg.enabled = false;
		IconImg.enabled = false;
	}

	private void InitAnimAtlas(){
	}

	/// <summary>
	/// Clears every flag before choosing, so only the branch taken leaves a flag set. Any symbol
	/// that is not bonus, scatter or wild gets the long-icon animation if it qualifies, and
	/// otherwise no animation at all.
	/// </summary>
	private void CheckNeedAnim(EM_SoltsIconInfo specIconId){
		m_NeedShowAnim = true;
		m_ShowBonus = false;
		m_ShowScatter = false;
		m_ShowWild = false;
		m_ShowLongIcon = false;
		switch(specIconId){
		case EM_SoltsIconInfo.icon_bonus:
			SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecWildAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();
			m_BounsAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_BounsAnim.F_SetPlayAnimObj(SpecAnimImg);
			m_BounsAnim.AnimPlaySpeed = 7;
			m_ShowBonus = true;
			m_AnimMaxCount = 27;
			break;
		case EM_SoltsIconInfo.icon_scattee:
			SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecWildAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();
			m_ScatterAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_ScatterAnim.F_SetPlayAnimObj(SpecAnimImg);
			m_ScatterAnim.AnimPlaySpeed = 7;
			m_ShowScatter = true;
			m_AnimMaxCount = 27;
			break;
		case EM_SoltsIconInfo.icon_wild:
			SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();
			m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
			m_WildAnim.AnimPlaySpeed = 7;
			m_ShowWild = true;
			m_AnimMaxCount = 27;
			break;
		default:
			if(CheckPlayLongIconAnim()){
				m_ShowLongIcon = true;
				SetLongIconAnim();
				m_AnimMaxCount = 39;
			}
			else{
				m_NeedShowAnim = false;
				m_ShowBonus = false;
				m_ShowScatter = false;
				m_ShowWild = false;
				m_ShowLongIcon = false;
			}
			break;
		}
	}

	private void PlayWildAnim(){
		if(m_ShowWild){
			m_PlayAnim = true;
			SpecAnimImg.enabled = true;
			IconImg.enabled = false;
			// The start is guarded by IsPlayingAnim, so repeated shows neither restart the
			// animation nor resend StartPlayIconAnim. The counter is reset only on a fresh start.
			if(m_WildAnim.IsPlayingAnim == false){
				m_AnimCount = 0;
				m_WildAnim.F_StartPlayAnim(true,true,this.gameObject, "PlayAnimLastFrame");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
	}

	/// <summary>
	/// Reuses an atlas the atlas manager already holds under resName. Otherwise it builds one from
	/// the mission pack's texture, using modelAtlas as the template.
	/// </summary>
	private UIAtlas InitWildAnimRes(string resName ,UIAtlas modelAtlas){
		UIAtlas r_Altas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if(r_Altas == null)
		{
			string r_AtlasName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(r_AtlasName,resName);
			//利用代码生成Atlas
			r_Altas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture,resName,modelAtlas,"line");
		}
		return r_Altas;
	}

	private void PlaySpecAnim(){
		m_PlayAnim = true;
		SpecAnimImg.enabled = true;
		IconImg.enabled = false;
		// Unlike the wild and long paths, the counter is reset here even when the animation is
		// already playing.
		m_AnimCount = 0;
		if(m_ShowBonus){
			if(m_BounsAnim.IsPlayingAnim == false){
				m_BounsAnim.F_StartPlayAnim(true,true,this.gameObject, "PlayAnimLastFrame");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowScatter){
			if(m_ScatterAnim.IsPlayingAnim == false){
				m_ScatterAnim.F_StartPlayAnim(true,true,this.gameObject, "PlayAnimLastFrame");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
	}

	private void PlayLongAnim(){
		if(m_ShowLongIcon){
			m_PlayAnim = true;
			SpecAnimImg.enabled = true;
			IconImg.enabled = false;
			if(m_LongIconAnim.IsPlayingAnim == false){
				m_AnimCount = 0;
				m_LongIconAnim.F_StartPlayAnim(true,true,this.gameObject, "PlayAnimLastFrame");
			}
		}
	}

	/// <summary>
	/// Stops all four handles and hides the animation layer, but does not re-enable the symbol
	/// sprite.
	/// </summary>
	public void F_PlayAnimEnd(){
		m_PlayAnim = false;
		SpecAnimImg.enabled = false;
		m_WildAnim.F_StopPlayAnim();
		m_BounsAnim.F_StopPlayAnim();
		m_ScatterAnim.F_StopPlayAnim();
		m_LongIconAnim.F_StopPlayAnim();
	}

	void PlayAnimLastFrame(){
		m_AnimCount++;
		if(m_AnimCount > m_AnimMaxCount){
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			m_NeedShowAnim = false;
			this.F_PlayAnimEnd();
		}
	}

	private void SetLongIconAnim(){
		int r_BigIconStartIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
		if(r_BigIconStartIndex >-1){
			string r_AnimName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconAniName;
			SpecAnimImg.atlas = InitWildAnimRes(r_AnimName,LongIconAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();
			
			m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
			m_LongIconAnim.AnimPlaySpeed = 10;
			
			// The anchor is the row's first cell (row × 3), shifted 184 units per step past the
			// first: a start of 2 adds 184, and a start of 1 adds nothing. A start of -1 means no
			// big icon, and the position is left as it was.
			Vector3 r_BigIconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_RowNum*3);
			float r_PosOffstY = r_BigIconPos.y+(185-1)*(r_BigIconStartIndex-1);
			SpecAnimImg.transform.localPosition = new Vector3(SpecAnimImg.transform.localPosition.x,r_PosOffstY, -2);
		}
	}

	private bool CheckPlayLongIconAnim(){
		if(m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon)
		   &&m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconByRow(m_RowNum) != -1){
			// Position 0–2 within the row. It qualifies when it lies in (end−3, end]. With end 2,
			// all of 0–2 qualify; with end 4, only position 2 does.
			int r_StartIndex = m_IconInSlotIndex % 3;
			int r_EndIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
			int r_StartSecIndex = r_EndIndex-3;
			if((r_EndIndex>=r_StartIndex) && (r_StartIndex>r_StartSecIndex)){
				return true;
			}
			return false;
		}
		return false;
	}

	private bool IsIconChangeWild(){
		// A linear search of the changed-wild cells, done only when the WildChange style is
		// active.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.WildChange)){
			System.Collections.Generic.List<int> r_RewardIconIndexList = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
			for(int i =0; i<r_RewardIconIndexList.Count;i++){
				if(r_RewardIconIndexList[i] == m_IconInSlotIndex)
					return true;
			}
		}
		return false;
	}

	private bool IsIconStandWild(){
		if(m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.standWild)){
			System.Collections.Generic.List<int> r_RewardIconIndexList = m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildIconIndex;
			for(int i =0; i<r_RewardIconIndexList.Count;i++){
				if(r_RewardIconIndexList[i] == m_IconInSlotIndex)
					return true;
			}
		}
		return false;
	}

	private void CountBoxImg(){
		string path = "RuleLine/box";
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(boxImg,path,"AllPngWH");
		boxImg.transform.localScale = new Vector3(165,165,1);
		if(m_WinLineId != 0)
		{
			boxImg.color = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetLineColorById(m_WinLineId);
		}
		else
			boxImg.color = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetLineColorById(1);
	}
}
