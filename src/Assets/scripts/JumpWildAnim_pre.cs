/*
 * Gives JumpWildBg the WildAnim atlas. InitWildAnimRes returns the atlas manager's cached copy if
 * there is one, and otherwise builds it from the current mission's texture, with WildAtlas as the
 * model.
 */
using UnityEngine;

/// <summary>
/// 青蛙跳动中间图片动画播放脚本
/// </summary>
public class JumpWildAnim_pre : ViewBase
{
	public UISprite JumpWildBg;
	public UIAtlas WildAtlas;
	
	void Start()
	{	
		this.safeUseDB();
		string resName = "WildAnim";
		JumpWildBg.atlas = InitWildAnimRes(resName, WildAtlas, false);
		JumpWildBg.MakePixelPerfect();
	}

	UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
	{
		UIAtlas nowAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if(nowAtlas == null)
		{
			string nowMissionKey = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D newAtlasTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(nowMissionKey, resName);
			if(newAtlasTex != null)
			{
				if(ifDel == true)
					nowAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(newAtlasTex, resName, modelAtlas, "line");
				else
					nowAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(newAtlasTex, resName, modelAtlas, string.Empty);
			}
		}
		
		// Returns null when neither the cache nor the resource pack has it; ifDel decides whether
		// "line" is passed.
		return nowAtlas;
	}
}
