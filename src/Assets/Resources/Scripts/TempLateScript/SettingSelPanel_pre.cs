/*
 * Drives the settings pop-out menu. OnEnable replays the TweenScale opening. It also lights the
 * inbox badge when the first news item is dated after the stored time of the last inbox visit.
 * Both times are underscore-separated year_month_day_hour_minute_second strings. Each button pairs
 * press and release handlers that show and hide a highlight sprite with a click handler that opens
 * the matching alert or phone action and plays the tween backwards. When that closing run ends at
 * zero scale, TSPlayEnd calls OnClickSetting on the ScenceView of the object named "Camera" and
 * sets the scale to 0.1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SettingSelPanel_pre : ViewBase
{
    public UILabel RateUsLab;
	// Use this for initialization
    void Start()
    {
        // With a non-empty store address the label shows localized string 10054; otherwise it
        // shows "PIGGY", matching the PigCoins alert that OnClickRate opens in that case.
        if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
        {
            RateUsLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10054);
        }
        else
        {
            RateUsLab.text = "PIGGY";
        }
    }

    public UISprite InBoxSelPic;
    public UISprite SettingPic;
    public UISprite RatePic;
    public UISprite AboutPic;
    public UISprite IsNewInBox;
    public UISprite QuitPic;
    public UISprite TrackPic;
    public UISprite BUYPic;
    public UISprite FANPic;
    public TweenScale TS;
    public ScenceView MyScenceView;

    void OnEnable()
    {
        // 0.1 is the scale TSPlayEnd leaves after closing, so only other scales reset the tween
        // before it plays forward.
        if (TS.transform.localScale.x != 0.1f) {
            TS.Reset();
        }

        TS.Play(true);
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
            List<int> timeList = new List<int>();
            string[] str = m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime.Split(new char[]{ '_' });

            // A stored time beginning with "0" counts as no visit yet, so the badge shows without
            // comparing dates.
            if (str[0] == "0")
            {
                IsNewInBox.enabled = true;
                return;
            }
            foreach (string tempStr in str)
            {
                timeList.Add(int.Parse(tempStr));
            }

            for (int i = 0; i < str.Length; i++)
            {
                timeList.Add(int.Parse(str[i]));
            }

            // Only the first six parsed values are used, as year, month, day, hour, minute and
            // second.
            DateTime SetTime = new DateTime(timeList[0], timeList[1], timeList[2], timeList[3], timeList[4],timeList[5]);

            // The news item at index 0 is the one compared, so it is taken as the newest.
            str = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(0).NewsTime.Split(new char[] { '_' });

            //新闻没有时间(0_0_0_0_0_0)时不算新
            if (str[0] == "0")
            {
                IsNewInBox.enabled = false;
                return;
            }

            timeList.Clear();

            foreach (string tempStr in str)
            {
                timeList.Add(int.Parse(tempStr));
            }

            for (int i = 0; i < str.Length; i++)
            {
                timeList.Add(int.Parse(str[i]));
            }

            DateTime NewTime = new DateTime(timeList[0], timeList[1], timeList[2], timeList[3], timeList[4],timeList[5]);

            // A negative result means the last visit was before the news time, so the news is new.
            if (DateTime.Compare(SetTime, NewTime) < 0)
            {
                IsNewInBox.enabled = true;
            }
            else
            {
                IsNewInBox.enabled = false;
            }
        }
    }

    void OnPressInBox()
    {
        InBoxSelPic.enabled = true;
    }

    void OnReleaseInBox()
    {
        InBoxSelPic.enabled = false;
    }

    void OnClickInBox()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
            IsNewInBox.enabled = false;
            // The current local time is stored in the same underscore format that OnEnable parses.
            // It is stored only when there are news items.
            DateTime dateTime = DateTime.Now;
            List<int> timeList = new List<int>();
            timeList.Add(dateTime.Year);
            timeList.Add(dateTime.Month);
            timeList.Add(dateTime.Day);
            timeList.Add(dateTime.Hour);
            timeList.Add(dateTime.Minute);
            timeList.Add(dateTime.Second);
            string time = string.Empty;

            for (int i = 0; i < timeList.Count; i++)
            {
                time += timeList[i].ToString();
                if (i < timeList.Count - 1)
                {
                    time += "_";
                }
            }

            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime = time;

        }
        
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InBoxInfo);
        MyScenceView.SetOff();
        TS.Play(false);
    }

    void OnPressSetting()
    {
        SettingPic.enabled = true;
    }

    void OnReleaseSetting()
    {
        SettingPic.enabled = false;
    }
	
    void OnClickSetting()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SettingGame);
        TS.Play(false);
    }

    void OnPressRate()
    {
        RatePic.enabled = true;
    }

    void OnReleaseRate()
    {
        RatePic.enabled = false;
    }

    void OnClickRate()
    {
        if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
            m_ControlMgr.m_PhoneHelper.canReLoad = false;
        }
        else
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, "1");
        }
        TS.Play(false);
    }

    void OnPressAbout()
    {
        AboutPic.enabled = true;
    }

    void OnReleaseAbout()
    {
        AboutPic.enabled = false;
    }

    void OnClickAbout()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AboutUs);
        TS.Play(false);
    }

    void OnPressQuit()
    {
        QuitPic.enabled = true;
    }

    void OnReleaseQuit()
    {
        QuitPic.enabled = false;
    }

    void OnClickQuit()
    {
        TS.Play(false);
        // The quit tracking call runs before the confirmation alert, so it happens whether or not
        // the player confirms.
        m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuitConfirm);
    }

    void OnPressBUY()
    {
        BUYPic.enabled = true;
    }

    void OnReleaseBUY()
    {
        BUYPic.enabled = false;
    }

    void OnClickBUY()
    {
        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
        TS.Play(false);
    }

    void OnPressFAN()
    {
        FANPic.enabled = true;
    }

    void OnReleaseFAN()
    {
        FANPic.enabled = false;
    }

    void OnClickFAN()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
        TS.Play(false);
    }

    void OnPressTrack()
    {
        TrackPic.enabled = true;
        // Track starts closing the menu on press as well as on click.
        TS.Play(false);
    }

    void OnReleaseTrack()
    {
        TrackPic.enabled = false;
    }

    void OnClickTrack()
    {
        TS.Play(false);
    }

    public void TSPlayEnd()
    {
        // The exact zero test fires only at the end of the closing run; the opening run ends at a
        // non-zero scale.
        if (TS.transform.localScale.x == 0)
        {
            GameObject.Find("Camera").GetComponent<ScenceView>().OnClickSetting();
            TS.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        }
    }
}
