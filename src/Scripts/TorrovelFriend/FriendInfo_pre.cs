/*
 * Renders one gift-bag inbox entry: the sender, message, button captions, an optional rate/value
 * badge, a type-specific sprite and a left icon. The icon is filled from a friend's avatar and/or
 * a downloaded background image. F_initBagInfo binds the entry to its GiftSystem_pre parent and
 * its BagDB record by index, and it must run before F_StartGetIcon, which reads that record. The
 * click handlers report the entry's Id to the parent, with 0 for collect or agree and 1 for
 * disagree.
 */
using UnityEngine;

using Facebook;

public class FriendInfo_pre : ViewBase {
    public BoxCollider BoxA;
    public BoxCollider BoxB;
    public BoxCollider BoxC;

    public UISprite BagIcon;
    public UILabel BagSendName;
    public UILabel BagScre;
    public UILabel BagReceiveBtn;
    public UILabel BagAgreeBtn;
    public UILabel BagDisagreeBtn;
    public UISprite BagSprite;

    public GameObject NotAgreeObj;
    public GameObject AgreeObj;
    public GameObject X2Obj;
    public UILabel Rate;
    public UILabel Value;

    private BagDB.BagBonus myBagInfo;
    private int m_index;
    private GiftSystem_pre parentScr;

    /// <summary>
    /// These two flags are set as soon as a request starts. As a result, repeated F_StartGetIcon
    /// calls send at most one avatar request and make at most one background attempt per instance.
    /// </summary>
    private bool m_IsDownLoadIcon;
    private bool m_IsDownLoadBG;

    private string m_FBGift = "SmallFb";
    private string m_FriendGift = "SmallGift";
    private string m_GcmGift = "SmallCoins";
    private string m_RaceGift = "SmallTrophy";
    private string m_LevelGift = "Smallevel";
    private string m_GiftBack = "SmallGift";
    private string m_FBRequestGift = "SmallRequest";
    private string m_DailyBonus = "SmallCoins";
    private string m_PackAge = "PackAge";
    private string m_Coins = "Coins";
    private string m_Diam = "Diam";
    private string m_Wild = "Wild";
    private string m_Double = "Double";

    /// <summary>
    /// Local resource path of the background image; F_StartGetIcon builds it and ShowBagImg reads
    /// it.
    /// </summary>
    private string m_BagBG = string.Empty;

    public void F_initBagInfo(int index, GameObject parent)
    {
        safeUseDB();
        parentScr = parent.GetComponent<GiftSystem_pre>();
        m_index = index;
        safeUseDB();
        GetInfoByStyle(m_index);
        // If no record exists for this index, the labels and sprites are left untouched.
        if (myBagInfo != null)
        {
            ShowInfo();
        }
    }

    public void F_SetOffBagInfo()
    {
        // Disables all three colliders so none of the entry's buttons react to clicks.
        BoxA.enabled = false;
        BoxB.enabled = false;
        BoxC.enabled = false;
    }

    public void F_StartGetIcon()
    {
        // An FBId of "0" skips the avatar. A cached image is applied at once; otherwise one 64x64
        // request is sent and Picture_Callback applies the result.
        if ( myBagInfo.FBId != "0" )
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(myBagInfo.FBId, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(BagIcon, myBagInfo.FBId, "AllPngWH");
            }
            else
            {
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;
                    FB.API(FaceBookHelper.GetPictureURL(myBagInfo.FBId, 64, 64), HttpMethod.GET, Picture_Callback);
                }
            }
        }

        if (!m_IsDownLoadBG)
        {
            m_IsDownLoadBG = true;
            // For Id 42 the path is "bag/42_Bag.png". The flag is set before the BagBG check, so
            // an entry with an empty BagBG is never tried again.
            m_BagBG = "bag/" + myBagInfo.Id.ToString() + "_Bag.png";
            if (myBagInfo.BagBG != string.Empty)
            {
                // A file already in local resources is shown directly. Otherwise BagBG is
                // downloaded to m_BagBG, and ShowBagImg runs as the completion callback.
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BagBG))
                {
                    ShowBagImg(string.Empty);
                }
                else
                {
                    m_ControlMgr.m_ResHelper.F_DownLoadFile(myBagInfo.BagBG, m_BagBG, ShowBagImg);
                }
            }
        }
    }

    /// <summary>
    /// Ignores its string argument and always loads from m_BagBG. This method and Picture_Callback
    /// both write BagIcon, so whichever finishes last decides the icon, at 64 or 76 units.
    /// </summary>
    private void ShowBagImg(string xml)
    {
		Texture2D m_customIconTex = null;
        m_customIconTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BagBG);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BagIcon, m_BagBG, m_customIconTex, "AllPngWH", "FriendInfo");
        BagIcon.transform.localScale = new Vector3(64, 64, 1);
    }

    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        Debug.Log("排行头像加载完成");
        // Skips the update if the icon object no longer exists when the response arrives.
        if ( BagIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(BagIcon, result.Texture, myBagInfo.FBId, "AllPngWH", "FBHead");
            BagIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }

    private void OnClickCollect()
    {
        parentScr.GetBouns(myBagInfo.Id, 0);
    }
    private void OnClickAgree()
    {
        parentScr.GetBouns(myBagInfo.Id, 0);
    }
    private void OnClickDisagree()
    {
        // Disagree passes 1, whereas collect and agree pass 0 for the same Id.
        parentScr.GetBouns(myBagInfo.Id, 1);
    }
	// Use this for initialization
	void Start () {
	}

    private void ShowInfo()
    {
        // A non-empty Rate turns on the multiplier badge and fills it with Rate and Value.
        if (myBagInfo.Rate != string.Empty)
        {
            X2Obj.SetActive(true);
            Rate.text = myBagInfo.Rate;
            Value.text = myBagInfo.Value;
        }
        BagSendName.text = myBagInfo.SendName;
        BagScre.text = myBagInfo.Msg;
        BagReceiveBtn.text = myBagInfo.Btn;

        // Each type picks a sprite, and some share one: FbGift with HappyWheel, FriendGift with
        // GiftBack, and GCM with SignGift. Only FbFriendRequest shows the two-button
        // agree/disagree group with Btn and Btn2. The other listed types show the single-button
        // group. A type not listed here activates neither group.
        if ( myBagInfo.Type == (int)EM_BagType.Type_FbGift)
        {
            BagSprite.spriteName = m_FBGift;
            NotAgreeObj.SetActive(true);
        }else if ( myBagInfo.Type == (int)EM_BagType.Type_FriendGift)
        {
            BagSprite.spriteName = m_FriendGift;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_GiftBack)
        {
            BagSprite.spriteName = m_GiftBack;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_GCM)
        {
            BagSprite.spriteName = m_GcmGift;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_LevelUp)
        {
            BagSprite.spriteName = m_LevelGift;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_TopUp)
        {
            BagSprite.spriteName = m_RaceGift;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_FbFriendRequest)
        {
            BagSprite.spriteName = m_FBRequestGift;
            AgreeObj.SetActive(true);
            BagAgreeBtn.text = myBagInfo.Btn;
            BagDisagreeBtn.text = myBagInfo.Btn2;
        }else if (myBagInfo.Type == (int)EM_BagType.Type_SignGift)
        {
            BagSprite.spriteName = m_DailyBonus;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_HappyWheel)
        {
            BagSprite.spriteName = m_FBGift;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_Pack)
        {
            BagSprite.spriteName = m_PackAge;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_Coins)
        {
            BagSprite.spriteName = m_Coins;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_Diam)
        {
            BagSprite.spriteName = m_Diam;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_Wild)
        {
            BagSprite.spriteName = m_Wild;
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == (int)EM_BagType.Type_Double)
        {
            BagSprite.spriteName = m_Double;
            NotAgreeObj.SetActive(true);
        }
    }

    // 信息
    void GetInfoByStyle(int index)
    {
        // Can yield null, which is why F_initBagInfo checks the result before calling ShowInfo.
        myBagInfo = m_ControlMgr.m_DBMgr.m_BagDB.F_GetRankByIndex(index);
    }
}
