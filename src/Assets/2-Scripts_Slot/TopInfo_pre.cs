/*
 * Fills one leaderboard row. F_initTopInfo stores the 1-based rank and which board to read, Start
 * fetches that rank's entry and shows it, and F_StartGetIcon sets the avatar from the atlas cache
 * or requests it once through FB.API. ReflushTime can be called again to refresh the countdown
 * text.
 */
using UnityEngine;

public class TopInfo_pre : ViewBase
{
    public GameObject Btn;
    public UISprite UserHeadIcon;
    public UISprite UserRank;
    public UILabel RankNum;
    public UILabel UserLevel;
    public UILabel UserName;
    public UILabel UserBonus;
    public UILabel UserTime;

    private SettingDB.RankInfo m_info;

    private string m_index;
    private EM_TopStyle m_styleLeft;
    private string m_top1 = "Top11";
    private string m_top2 = "Top22";
    private string m_top3 = "Top33";

    private bool m_IsDownLoadIcon = false;

    public void F_initTopInfo(int index, EM_TopStyle style, EM_TopStyle left)
    {
        safeUseDB();
        // Zero-based index becomes a 1-based string key: index 0 becomes "1".
        m_index = (index + 1).ToString();
        m_styleLeft = left;
    }

    void Start()
    {
        safeUseDB();
        GetInfoByStyle();
        // A rank with no entry leaves the row's widgets untouched.
        if (m_info != null)
        {
            ShowInfo();
        }
    }

    void ShowInfo()
    {
        // Only ranks 1-3 change the rank sprite; other ranks keep the existing sprite.
        if (m_info.Index == "1")
        {
            UserRank.spriteName = m_top1;
        }
        else if (m_info.Index == "2")
        {
            UserRank.spriteName = m_top2;
        }
        else if (m_info.Index == "3")
        {
            UserRank.spriteName = m_top3;
        }
        RankNum.text = m_info.Index;
        RankNum.enabled = true;

        UserName.text = m_info.Nick;
        UserLevel.text = m_info.info;
        // An empty bonus hides the button and skips the countdown.
        if (m_info.bonus == string.Empty)
        {
            Btn.SetActive(false);
        }
        else
        {
            Btn.SetActive(true);
            UserBonus.text = "$" + m_info.bonus;
            ReflushTime();
        }
    }

    public void ReflushTime()
    {
        int AllTime = 0;
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            AllTime = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankTime;
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            AllTime = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankTime;
        }
        // Boards other than week or month give 0, and negative values are clamped to 0.
        if (AllTime < 0)
        {
            AllTime = 0;
        }

        // Seconds are split into parts: 93784 becomes 1 day, 2 hours, 3 minutes, 4 seconds,
        // formatted by string 10395 and then wrapped by string 10355.
        System.TimeSpan ts = new System.TimeSpan(0, 0, AllTime);
        string TimeStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10395), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        UserTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10355), TimeStr);
    }

    public void F_StartGetIcon()
    {
        // Relies on m_info, which Start fills; an FBId of "0" or empty gets no avatar.
        if (m_info.FBId != "0" && m_info.FBId != string.Empty)
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBId, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(UserHeadIcon, m_info.FBId, "AllPngWH");
                UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
            }
            else if(!m_IsDownLoadIcon)
            {
                // Set before the request and never cleared, so each row asks at most once, even if
                // that request fails.
                m_IsDownLoadIcon = true;
                FB.API(FaceBookHelper.GetPictureURL(m_info.FBId, 64, 64), Facebook.HttpMethod.GET, Picture_Callback);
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

        // Checked because the row may have been destroyed while the request was pending.
        if (UserHeadIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, result.Texture, m_info.FBId, "AllPngWH", "TopFBHead");
            UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }

    void GetInfoByStyle()
    {
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndex(m_index);
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMonthRankByIndex(m_index);
        }
        else
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRankByIndex(m_index);
        }
    }
}
