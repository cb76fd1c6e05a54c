/*
 * Shows one friend entry with a name, a level and an avatar. F_initGiftsInfo stores the FB id and
 * fills the labels. F_StartGetIcon then applies the cached avatar or sends one 64x64 request, and
 * Picture_Callback applies the response at 76 units if the sprite still exists.
 */
using UnityEngine;
using Facebook;

public class GameFriendInfo_pre : ViewBase {
    public UISprite GiftsIcon;
    public UILabel GiftsName;
    public UILabel GiftsLv;
    

    private string m_FBID = string.Empty;
    private bool m_IsDownLoadIcon;
    public void F_initGiftsInfo(int level, string FBID,string name,GameObject parent)
    {
        
        safeUseDB();
        m_FBID = FBID;
        GiftsName.text = name;
        GiftsLv.text = level.ToString();
    }

    public void F_StartGetIcon()
    {
        // An id of "0" leaves the icon as it is. m_IsDownLoadIcon stops repeated calls from
        // sending a second request.
        if (m_FBID != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(GiftsIcon, m_FBID, "AllPngWH");
            }
            else
            {
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;
                    FB.API(FaceBookHelper.GetPictureURL(m_FBID, 64, 64), HttpMethod.GET, Picture_Callback);
                }
            }
        }
    }
    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        Debug.Log("排行头像加载完成");
        if ( GiftsIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(GiftsIcon, result.Texture, m_FBID, "AllPngWH", "FBHead");
            GiftsIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }
	// Use this for initialization
	void Start () {
	
	}
}
