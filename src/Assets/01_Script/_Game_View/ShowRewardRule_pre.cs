/*
 * Displays one winning pay line with a pool of RewardBox_pre highlight boxes. F_InitNewReward
 * (cells from the rule config) or F_InitSpecReward (cells from an underscore-separated list) first
 * resets the per-reward audio flags. It then sizes the box pool in CheckRewardBox and sets the
 * line sprite. Afterwards F_OnlyShowLine or F_ShowDetailedInfo toggles the line and boxes, and
 * F_Close hides them. The pool only grows: boxes are cloned from RewardBoxObj when more are
 * needed, and surplus ones are closed and deactivated. Special icon ids 12 and 13 play a bonus or
 * scatter sound and box animation at most once per init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShowRewardRule_pre : ViewBase
{
    public UISprite Img_line;
    public TweenAlpha alphaAnim;

    public GameObject RewardBoxObj;

    private bool m_IsSpecReward;
    private bool m_IsShowBox;

    //展示信息
    private int m_lineId;
    private int m_IconNum;
    private int m_SpecIcon;
    private int m_NeedBoxNum;
    /// <summary>
    /// Cell positions of the boxes; for special rewards each entry is parsed as an int.
    /// </summary>
    private string[] m_boxIndex;

    //声音
    private AudioClip m_BounsAudio;
    private AudioClip m_ScatterAudio;

    /// <summary>
    /// m_isCanPlaySpecAudio lets OnEnable retry the special sounds after a detailed show. The two
    /// played flags cap each sound at one attempt per init.
    /// </summary>
    private bool m_isCanPlaySpecAudio;
    private bool m_IsPlayedSpecAudio;
    private bool m_IsPlayedFreeAudio;

    /// <summary>
    /// Reused box pool; only the first m_NeedBoxNum entries belong to the current reward.
    /// </summary>
    private List<RewardBox_pre> m_BoxList = new List<RewardBox_pre>();
    private bool m_IsActive;

    void Start()
    {
        safeUseDB();
    }

	void Update () 
    {

	}

    void OnEnable()
    {
        // The flag is set only by F_ShowDetailedInfo and cleared by F_OnlyShowLine, so re-enabling
        // replays sounds only in detailed mode.
        if (m_isCanPlaySpecAudio) {
            PlayRandAudioEff();
        }
    }

    //初始化显示
    public void F_InitNewReward(int LineId,int Num)
    {
        m_isCanPlaySpecAudio = false;
        m_IsPlayedSpecAudio = false;
        m_IsPlayedFreeAudio = false;
        m_IsSpecReward = false;

        safeUseDB();
        m_lineId = LineId;
        m_IconNum = Num;
        // -1 matches neither special id 12 nor 13, so regular lines never trigger the special
        // sounds.
        m_SpecIcon = -1;

        CheckRewardBox();
        CountLineImg();
    }
    //特殊游戏的显示
    public void F_InitSpecReward(int LineId,string Pos,int iconId)
    {
        m_isCanPlaySpecAudio = false;
        m_IsPlayedSpecAudio = false;
        m_IsPlayedFreeAudio = false;
        m_IsSpecReward = true;

        safeUseDB();
        m_lineId = LineId;
        m_SpecIcon = iconId;

        // Split("_"[0]) splits on the '_' char; "3_7_11" gives three boxes at cells 3, 7 and 11.
        m_boxIndex = Pos.Split("_"[0]);
        m_IconNum = m_boxIndex.Length; 

        CheckRewardBox();
        CountLineImg();
    }

    //显示线
    public void F_OnlyShowLine(bool NeedShow)
    {
        m_IsActive = true;
        m_isCanPlaySpecAudio = false;

        if (NeedShow)
        {
            // Line ids of 0 or less have no line image, matching the guard in CountLineImg.
            if (m_lineId > 0)
            {
                Img_line.enabled = true;
            }
            else
            {
                Img_line.enabled = false;
            }
        }
        else
        {
            // Restores full opacity and resets the tween, so the next show starts from the initial
            // alpha.
            Img_line.enabled = false;
            Img_line.color = new Color(1, 1, 1, 1);
            alphaAnim.Reset();
        }

        // Line-only mode hides every pooled box.
        m_IsShowBox = false;
        ControlBoxImg(m_IsShowBox);
    }

    //显示详情
    public void F_ShowDetailedInfo(bool NeedShow)
    {
        m_IsActive = true;
        m_isCanPlaySpecAudio = true;

        PlayRandAudioEff();
        
        if (NeedShow)
        {
            if (m_lineId > 0)
            {
                Img_line.enabled = true;
            }
            else
            {
                Img_line.enabled = false;
            }
        }
        else
        {
            alphaAnim.enabled = false;
            Img_line.enabled = false;
            Img_line.color = new Color(1, 1, 1, 1);
            alphaAnim.Reset();
        }

        m_IsShowBox = NeedShow;
        ControlBoxImg(m_IsShowBox);
    }

    public void F_Close()
    {
        m_IsActive = false;
        Img_line.enabled = false;

        // Only the active boxes are closed here; surplus ones were already closed and deactivated
        // in CheckRewardBox.
        for (int i = 0; i < m_NeedBoxNum; i++)
        {
            m_BoxList[i].F_CloseThisBox();
            m_BoxList[i].F_PlayAnimEnd();
        }

        alphaAnim.enabled = false;
        Img_line.color = new Color(1, 1, 1, 1);
        alphaAnim.Reset();
    }

    //控制box的数量
    private void CheckRewardBox()
    {
        m_NeedBoxNum = m_IconNum;

        // Example: with 3 pooled boxes and 5 needed, 2 are created and all 5 are activated. With 5
        // pooled and 2 needed, the first 2 are activated and the other 3 are closed and
        // deactivated. An equal count creates none.
        if (m_NeedBoxNum >= m_BoxList.Count)
        {
            int num = m_NeedBoxNum - m_BoxList.Count;
            for (int i = 0; i < num; i++)
            {
                CreateRewardBox();
            }

            for (int j = 0; j < m_BoxList.Count; j++)
            {
                m_BoxList[j].gameObject.SetActive(true);
                m_BoxList[j].F_ActiveThisBox();
            }   
        }
        else if (m_NeedBoxNum < m_BoxList.Count)
        {
            for (int i = 0; i < m_BoxList.Count;i++ )
            {
                if (i < m_NeedBoxNum)
                {
                    m_BoxList[i].gameObject.SetActive(true);
                    m_BoxList[i].F_ActiveThisBox();
                }
                else 
                {
                    m_BoxList[i].F_CloseThisBox();
                    m_BoxList[i].gameObject.SetActive(false);
                }
                
            }
        }

        if (m_IsSpecReward)
        {
            CountSpecBoxPos();
        }
        else 
        {
            string BoxPos = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(m_lineId);
            // Regular rules store comma-separated cells per line id.
            m_boxIndex = BoxPos.Split(","[0]);
            CountBoxPos();
        }
    }

    //创建显示的框
    private void CreateRewardBox()
    {
        if (RewardBoxObj != null)
        {
            // Clones are parented here at local (0,0,-1) with unit scale and named Box_ plus their
            // pool index.
            GameObject touchBox = (GameObject)Instantiate(RewardBoxObj);
            touchBox.name = "Box_" + m_BoxList.Count;
            touchBox.transform.parent = this.transform;
            touchBox.transform.localPosition = new Vector3(0, 0, -1);
            touchBox.transform.localScale = new Vector3(1, 1, 1);
            RewardBox_pre box = touchBox.GetComponent<RewardBox_pre>();

            if (box != null)
            {
                m_BoxList.Add(box);
            }
        }
    }

    //计算显示框的cell坐标
    private void CountBoxPos()
    {
        for (int i = 0; i < m_IconNum; i++)
        {
            m_BoxList[i].F_InitBox(m_lineId, i);
        }
    }

    //计算显示框同Cell坐标    
    private void CountSpecBoxPos()
    {
        for (int i = 0; i < m_IconNum; i++)
        {
            // int.Parse throws if a Pos segment is not an integer.
            m_BoxList[i].F_InitBoxSpec(m_lineId, int.Parse(m_boxIndex[i]));
        }
    }

    //设置线的图片和位置
    private void CountLineImg()
    {
        if (m_lineId > 0)
        {
            string AtlasKeyPath = "RuleLine/" + m_lineId;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(Img_line,AtlasKeyPath, "AllPngWH", "line");

            EM_LineStyle Pivot = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetPivotById(m_lineId);

            // EM_LineStyle values other than these three leave the pivot unchanged.
            switch (Pivot)
            {
                case EM_LineStyle.center:
                    Img_line.pivot = UIWidget.Pivot.Center;
                    break;
                case EM_LineStyle.down:
                    Img_line.pivot = UIWidget.Pivot.Bottom;
                    break;
                case EM_LineStyle.top:
                    Img_line.pivot = UIWidget.Pivot.Top;
                    break;
            }

            Img_line.transform.localPosition = new Vector3(0, 56, 0);
            Img_line.color = new Color(1, 1, 1, 1);
        }
    }

    //控制子元素的显示
    private void ControlBoxImg(bool isShow)
    {
        int num = 0;
        // Showing touches only the needed boxes; hiding covers the whole pool, so leftovers from a
        // larger earlier reward also hide.
        if (isShow)
        {
            num = m_NeedBoxNum;
        }
        else 
        {
            num = m_BoxList.Count;
        }

        for (int i = 0; i < num; i++)
        {
            m_BoxList[i].F_SetBoxShow(isShow);
        }
    }

    //初始化音效资源
    private void InitGetAudio()
    {
        string ResPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Clips are loaded lazily on first use and then reused.
        if (m_ScatterAudio == null)
        {
            m_ScatterAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPath, "RandScatter");
        }
        if (m_BounsAudio == null)
        {
            m_BounsAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPath, "RandBonus");
        }
    }

    private void PlayRandAudioEff()
    {
        InitGetAudio();

        // The bonus check runs only if the mini-game has not been played. The flag is consumed on
        // the first call even when the icon is not 12.
        if (!m_ControlMgr.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame && !m_IsPlayedSpecAudio)
        {
            m_IsPlayedSpecAudio = true;
            if (m_SpecIcon == 12)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BounsAudio, false);

                for (int i = 0; i < m_NeedBoxNum; i++)
                {
                    m_BoxList[i].F_PlaySpecAnim(true);
                }
            }
        }

        // The scatter sound needs icon 13 and m_IsActive at the first call; F_Close clears
        // m_IsActive, and the flag is consumed either way.
        if (!m_IsPlayedFreeAudio)
        {
            m_IsPlayedFreeAudio = true;
            if (m_SpecIcon == 13 && m_IsActive)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ScatterAudio, false);

                for (int i = 0; i < m_NeedBoxNum; i++)
                {
                    m_BoxList[i].F_PlaySpecAnim(false);
                }
            }
        }
    }
}
