/*
 * Shows the player's own line in the weekly, monthly or overall ranking, chosen by the left
 * argument of F_initTopInfo. When the record carries a bonus, a button shows the bonus and a
 * countdown. ReflushTime can be called again to update that countdown, and ReflushTimeEnd hides
 * both the button and the fallback text. The avatar is loaded once through F_StartGetIcon and
 * Picture_Callback.
 */
using UnityEngine;
using Facebook;

public class TopInfoSelf_pre : ViewBase
{
    public UILabel BtnNoneLab;
    public GameObject Btn;
    public UISprite UserHeadIcon;
    public UISprite UserRank;
    public UILabel RankNum;
    public UILabel UserLevel;
    public UILabel UserName;
    public UILabel UserBonus;
    public UILabel UserTime;

    private SettingDB.RankInfo m_info;
    /// <summary>
    /// Decides both which rank record is read and which remaining-time counter is used.
    /// </summary>
    private EM_TopStyle m_styleLeft;
    /// <summary>
    /// m_IfIcon marks the avatar as settled, and m_IsDownLoadIcon marks a request already sent.
    /// </summary>
    private bool m_IfIcon = false;
    private bool m_IsDownLoadIcon;
    private string m_top1 = "Top11";
    private string m_top2 = "Top22";
    private string m_top3 = "Top33";
    private string m_topEnd = "Top44";
    public void F_initTopInfo(EM_TopStyle style,EM_TopStyle left)
    {
        safeUseDB();
        m_styleLeft = left;
        GetInfoByStyle();
        if (m_info != null)
        {
            ShowInfo();
        }

        F_StartGetIcon();
    }
    public void ReflushTime()
    {
        //时间
        int timeLeft = 0;
        // Only week and month have a counter; any other style shows zero time.
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            timeLeft = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankTime;
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            timeLeft = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankTime;
        }
        // Clamps negative remaining time so the display stops at zero.
        if (timeLeft < 0)
        {
            timeLeft = 0;
        }
        // Splits the seconds into parts; for example, 90061 gives 1 day, 1 hour, 1 minute and 1
        // second. These fill string 10395, which is then wrapped by string 10355.
        System.TimeSpan ts = new System.TimeSpan(0, 0, timeLeft);
        string sToolTip = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10395), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        UserTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10355), sToolTip);
    }
    public void ReflushTimeEnd()
    {
        Btn.SetActive(false);
        BtnNoneLab.enabled = false;
    }
	// Use this for initialization
	void Start () {
        safeUseDB();
	}

    private void ShowInfo()
    {
        // Ranks 1 to 3 get their own sprite and every other rank gets the shared one. The number
        // label is shown in all cases.
        if (m_info.Index == "1")
        {
            UserRank.spriteName = m_top1;
        }else if (m_info.Index == "2")
        {
            UserRank.spriteName = m_top2;
        }
        else if (m_info.Index == "3")
        {
            UserRank.spriteName = m_top3;
        }
        else
        {
            UserRank.spriteName =m_topEnd;
        }
        RankNum.text = m_info.Index;
        RankNum.enabled = true;
        UserName.text = m_info.Nick;
        UserLevel.text = m_info.info;
        // With an empty bonus the button hides and desc is shown as text. Otherwise the bonus is
        // shown with a "$" prefix and the countdown is filled.
        if (m_info.bonus == string.Empty)
        {
            Btn.SetActive(false);
            BtnNoneLab.text = m_info.desc;
            BtnNoneLab.enabled = true;
        }
        else
        {
            BtnNoneLab.enabled = false;
            Btn.SetActive(true);
            UserBonus.text = "$" + m_info.bonus;
            ReflushTime();
        }
    }

    public void F_StartGetIcon()
    {
        if (!m_IfIcon)
        {
            // An empty or "0" id leaves the icon unchanged. A cached image settles the icon at
            // once; otherwise one request is sent.
            if ( m_info.FBId != "0" && m_info.FBId != string.Empty)
            {
                if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBId, "AllPngWH"))
                {
                    m_IfIcon = true;
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(UserHeadIcon, m_info.FBId, "AllPngWH");
                    UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
                }
                else
                {
                    if (!m_IsDownLoadIcon)
                    {
                        m_IsDownLoadIcon = true;
                        FB.API(FaceBookHelper.GetPictureURL(m_info.FBId, 64, 64), HttpMethod.GET, Picture_Callback);
                    }
                }
            }
        }
    }

    void Picture_Callback(FBResult result)
    {
        // Both flags are set by this point, so a failed request is not retried by later
        // F_StartGetIcon calls.
        if (!m_IfIcon)
        {
            m_IfIcon = true;
            if (result.Error != null)
            {
                Debug.LogError("头像获取失败，错误信息为：" + result.Error);
                return;
            }
            Debug.Log("排行头像加载完成");
            if (UserHeadIcon != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, result.Texture, m_info.FBId, "AllPngWH", "TopFBHead");
                UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
            }
        }
    }
    void GetInfoByStyle()
    {
        // ThisWeek and ThisMonth read their own records, and any other style reads the overall
        // one. The result can be null, which F_initTopInfo checks before calling ShowInfo.
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndexSelf();
        }else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMonthRankByIndexSelf();
        } else
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRankByIndexSelf();
        }
    }
}
