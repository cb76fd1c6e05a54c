/*
 * Replaces the free-spin-add background sprite with the "FreeSpinAdd" texture from the current
 * mission's resource pack.
 */
using UnityEngine;

public class AlightFreeSpinAddAnim_pre : ViewBase {

	public UISprite AlightIconBg;

	public UILabel AlightIconLabel;
	// Use this for initialization
	void Start () {
		safeUseDB();
		string fileName = "FreeSpinAdd";
		string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resName, fileName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(AlightIconBg, fileName, texture, "AllPngWH");
	}
}
