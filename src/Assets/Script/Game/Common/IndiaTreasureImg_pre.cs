/*
 * On start, loads the current mission's "jackpot" texture from its resource pack and, if it
 * exists, puts it into UpImgSprite's atlas and resizes the sprite to the texture's pixel size; if
 * the texture is missing, the sprite is left as it is.
 */
using UnityEngine;

public class IndiaTreasureImg_pre : ViewBase
{
    public UISprite UpImgSprite;

	// Use this for initialization
	void Start ()
	{
		safeUseDB();
		Init();
	}

	private void Init()
    {
        string resName = "jackpot";
        string modeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(modeName, resName);
        if (tex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(UpImgSprite, resName, tex, "AllPngWH", "line");
            UpImgSprite.MakePixelPerfect();
        }
	}  
}
