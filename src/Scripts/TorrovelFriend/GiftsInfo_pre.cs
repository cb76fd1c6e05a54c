/*
 * One selectable friend in the gift-sending list. F_initGiftsInfo binds the entry to its
 * GiftSystem_pre parent and stores the player and FB ids. F_StartGetIcon loads the avatar from the
 * cache or with a single request. The Yes and Add buttons swap on each click, and each change is
 * reported to the parent by player id.
 */
using UnityEngine;

using Facebook;
public class GiftsInfo_pre : ViewBase {
    public UISprite GiftsIcon;
    public UILabel GiftsName;
    public GameObject BtnYes;
    public GameObject BtnAdd;


    private GiftSystem_pre m_parentScr;
    private string m_PlayerID = string.Empty;
    private string m_FBID = string.Empty;
    private bool m_IsDownLoadIcon;

    public void F_initGiftsInfo(string PlayerID,string FBID,string name, GameObject parent)
    {
        safeUseDB();
        m_parentScr = parent.GetComponent<GiftSystem_pre>();
        m_PlayerID = PlayerID;
        m_FBID = FBID;
        GiftsName.text = name;
    }

    public void F_StartGetIcon()
    {
        if ( m_FBID != "0" )
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH") )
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

    public void OnClickYes()
    {
        // Deselects the friend: the Add button comes back and the parent drops the player from its
        // list.
        BtnYes.SetActive(false);
        BtnAdd.SetActive(true);
        m_parentScr.OnRemoveGifts(m_PlayerID);
    }

    public void OnClickAdd()
    {
        // The parent caps the selection. For example, with m_nowSendNum 5 and five friends already
        // chosen (m_nowSendNumGo 5), the click does nothing.
        if (m_parentScr.m_nowSendNumGo < m_parentScr.m_nowSendNum)
        {
            BtnYes.SetActive(true);
            BtnAdd.SetActive(false);
            m_parentScr.OnAddGifts(m_PlayerID);
        }
    }
	// Use this for initialization
	void Start () {
	
	}
}
