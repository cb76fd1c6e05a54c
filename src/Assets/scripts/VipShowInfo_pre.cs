/*
 * Fills a VIP info alert from the current VIP record. A parameter of "1" to F_ShowAlert marks a
 * level-up, and Start then shows the VipLvUp panel; otherwise Start shows the IsVip panel. The
 * flag only takes effect if F_ShowAlert runs before Start. SetVipInfo writes the level titles, the
 * experience progress and four perk rows, each with current and next values, using localized
 * strings looked up by id. The Esc event, F_ClosedAlert and the shop button all close the alert by
 * unregistering the handler and reporting forgo.
 */
using System;
using UnityEngine;

public class VipShowInfo_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject NotVip;
    public GameObject IsVip;
    public GameObject VipLvUp;

    public UILabel NowVipLv;
    public UILabel NextVipLv;
    public UILabel VipExpProg;
    public UISlider VipExpSlider;
    public UILabel NeedExp;
    public UILabel Title1;
    public UILabel TitleNow;
    public UILabel TitleNext;
    public UILabel vipDesc1;
    public UILabel vipNow1;
    public UILabel vipNext1;
    public UILabel vipDesc2;
    public UILabel vipNow2;
    public UILabel vipNext2;
    public UILabel vipDesc3;
    public UILabel vipNow3;
    public UILabel vipNext3;
    public UILabel vipDesc4;
    public UILabel vipNow4;
    public UILabel vipNext4;

    public UILabel VipUp_Lv;
    public UILabel VipUp_TitleDesc;
    public UILabel VipUp_TitleNow;
    public UILabel VipUp_Desc1;
    public UILabel VipUp_Desc2;
    public UILabel VipUp_Desc3;
    public UILabel VipUp_Desc4;
    public UILabel VipUp_Now1;
    public UILabel VipUp_Now2;
    public UILabel VipUp_Now3;
    public UILabel VipUp_Now4;

    bool m_IsLvUp = false;

    public void F_ShowAlert(string Parameter)
    {
        // Any parameter other than "1" clears the flag.
        if (Parameter == "1")
        {
            m_IsLvUp = true;
        }
        else
        {
            m_IsLvUp = false;
        }

    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Esc closes the alert the same way as the close button.
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_IsLvUp)
        {
            VipLvUp.SetActive(true);
            SetVipInfo(0);
        }
        else
        {
            // A negative level raises every displayed level by one through AddNum. For example,
            // level -1 shows as 0, with 1 as the next level.
            if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv < 0)
            {
                IsVip.SetActive(true);
                NotVip.SetActive(false);
                SetVipInfo(1);
            }
            else
            {
                IsVip.SetActive(true);
                NotVip.SetActive(false);
                SetVipInfo(0);
            }
        }

    }

    /// <summary>
    /// AddNum shifts only the displayed level numbers; the experience and perk values come from the
    /// record unchanged.
    /// </summary>
    void SetVipInfo(int AddNum)
    {
        VIPDB.VIPInfo nowInfo = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo;


        //当前等级
        string str = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30022), nowInfo.Lv + AddNum);
        // The same current-level text goes to both the normal view and the level-up panel.
        NowVipLv.text = str;
        TitleNow.text = str;
        VipUp_Lv.text = str;
        VipUp_TitleNow.text = str;


        str = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30022), nowInfo.Lv + 1 + AddNum);
        NextVipLv.text = str;
        TitleNext.text = str;

        // 当前经验 / 下一级经验
        str = string.Format("{0}/{1}", nowInfo.NowExp, nowInfo.NextExp);
        VipExpProg.text = str;
        // Slider value is current over next-level experience, e.g. 250 of 1000 gives 0.25. Float
        // division means a NextExp of 0 yields infinity or NaN rather than an exception.
        float SliderVal = ((float)nowInfo.NowExp) / ((float)nowInfo.NextExp);
        VipExpSlider.sliderValue = SliderVal;

        // 距离下一级经验
        str = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30023), (nowInfo.NextExp - nowInfo.NowExp).ToString("n0"), nowInfo.Lv + 1 + AddNum);
        // The remaining experience is formatted with "n0" group separators, e.g. NextExp 12000 and
        // NowExp 2000 show 10,000 with the current culture's separator.
        NeedExp.text = str;

        // 优惠
        str = m_ControlMgr.m_DBMgr.F_GetStrById(30028);
        // The level-up panel rows show only current values, while the normal view also shows
        // next-level values.
        Title1.text = str;
        VipUp_TitleDesc.text = str;
        vipDesc1.text = m_ControlMgr.m_DBMgr.F_GetStrById(30024);
        vipNow1.text = nowInfo.Discount;
        vipNext1.text = nowInfo.NextDiscount;
        VipUp_Desc1.text = m_ControlMgr.m_DBMgr.F_GetStrById(30024);
        VipUp_Now1.text = nowInfo.Discount;

        // mini游戏额外比赛时间
        vipDesc2.text = m_ControlMgr.m_DBMgr.F_GetStrById(30025);
        vipNow2.text = nowInfo.RaceReward;
        vipNext2.text = nowInfo.NextRaceReward;
        VipUp_Desc2.text = m_ControlMgr.m_DBMgr.F_GetStrById(30025);
        VipUp_Now2.text = nowInfo.RaceReward;

        // 所有经验奖励
        vipDesc3.text = m_ControlMgr.m_DBMgr.F_GetStrById(30026);
        vipNow3.text = nowInfo.AddExp;
        vipNext3.text = nowInfo.NextAddExp;
        VipUp_Desc3.text = m_ControlMgr.m_DBMgr.F_GetStrById(30026);
        VipUp_Now3.text = nowInfo.AddExp;

        // 盘子
        VipUp_Desc4.text = m_ControlMgr.m_DBMgr.F_GetStrById(10291);
        // Row four uses string 10291 in both panels, unlike rows one to three.
        VipUp_Now4.text = nowInfo.MedaSpin;

        vipDesc4.text = m_ControlMgr.m_DBMgr.F_GetStrById(10291);
        vipNow4.text = nowInfo.MedaSpin;
        vipNext4.text = nowInfo.NextMedaSpin;
    }


    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    void OnClickOpenShop()
    {
        // Opens the shop alert first and then closes this one.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0");
        OnClickClose();
    }
}
