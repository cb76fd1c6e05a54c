/*
 * Loads the "WildAnim" atlas and assigns it to the wild sprite, then resizes the sprite to the
 * atlas image.
 */
using UnityEngine;

public class AlightWildAnim_pre : ViewBase{

	public UISprite AlightWildBg;

	public UIAtlas WildAtlas;
	// Use this for initialization
	void Start () {
		safeUseDB();
		string resName = "WildAnim";
		AlightWildBg.atlas = InitWildAnimRes (resName, WildAtlas, false);
		AlightWildBg.MakePixelPerfect ();
	}

	/// <summary>
	/// Returns the cached atlas if one exists. Otherwise it builds one from the mission pack's
	/// texture using modelAtlas as the template, passing "line" when ifDel is set. It returns null
	/// when the texture is missing.
	/// </summary>
	private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false){
		UIAtlas retAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic (resName);
		if (retAtlas == null) {
			string NowMission=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D reTexture2d = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (NowMission, resName);
			if (reTexture2d != null) {
				if(ifDel){
					retAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d (reTexture2d, resName, modelAtlas, "line");
				}else{
					retAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d (reTexture2d, resName, modelAtlas);
				}
			}
		}
		return retAtlas;
	}
}
