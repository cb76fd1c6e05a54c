/*
 * Represents one invite entry: F_initInviteInfo stores the FBID, picture URL and parent list, and
 * must run before the other methods. F_StartGetIcon loads a cached avatar or downloads it first,
 * and the Yes/Add buttons toggle each other while reporting removal or addition to the parent.
 */
using UnityEngine;

public class InviteInfo_pre : ViewBase
{
    public UISprite InviteIcon;
    public UILabel InviteName;
    public GameObject BtnYes;
    public GameObject BtnAdd;

    private InviteSystem_pre m_parentScr;

    private string m_FBID = string.Empty;
    private string m_url = string.Empty;
    private string m_IconImg = string.Empty;

    // Use this for initialization
    public void F_initInviteInfo(string FBID, string name, string url, GameObject parent)
    {
        safeUseDB();
        m_parentScr = parent.GetComponent<InviteSystem_pre>();

        m_FBID = FBID;
        m_url = url;

        InviteName.text = name;
    }
    public void F_StartGetIcon()
    {
        if (m_FBID != "0")
        {
            Debug.LogError("开始获取头像");

            // The avatar file is keyed by FBID, e.g. "icon/123_Icon.png"; an ID of "0" skips
            // loading entirely.
            m_IconImg = "icon/" + m_FBID + "_Icon.png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_IconImg))
            {
                DownFinsh_CallBack(string.Empty);
            }
            else
            {
                m_ControlMgr.m_ResHelper.F_DownLoadFile(m_url, m_IconImg, DownFinsh_CallBack);
            }
        }
    }
    /// <summary>
    /// Ignores its argument and reads the image back from m_IconImg, so both the cached and
    /// downloaded paths end here.
    /// </summary>
    void DownFinsh_CallBack(string xml)
    {
        Texture2D iconImg = null;

        //显示头像
        iconImg = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_IconImg);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(InviteIcon, iconImg, m_FBID, "AllPngWH", "FBHead");
    }
    public void OnClickYes()
    {
        BtnYes.SetActive(false);
        BtnAdd.SetActive(true);
        m_parentScr.OnRemoveInvite(m_FBID);
    }
    public void OnClickAdd()
    {
        BtnYes.SetActive(true);
        BtnAdd.SetActive(false);
        m_parentScr.OnAddInvite(m_FBID);
    }

    void Start()
    {
    }

}
