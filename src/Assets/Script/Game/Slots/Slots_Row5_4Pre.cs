/*
 * Animates one vertical strip of slot icons that moves its own transform and lands on a result
 * row. Start builds the strip; F_RunOut sets it rolling, and Update moves it down a checkpoint at
 * a time (m_NextCheckPos), appending random icons whenever a checkpoint is passed. F_RecvEnd or a
 * SpinStop/SpinEnd event calls CountStopIconPos, which trims or pads the strip so the stop lies 4
 * to 5 icon heights ahead, then writes the result sprites. Update then overshoots, bounces back,
 * plays landing sounds and sends RowStartEnd and RowInEnd to recvObj. F_InitImg must run before
 * Start, and a later F_RunOut on a landed strip rolls it away and destroys it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Slots_Row5_4Pre : ViewBase, EventHandler
{
    #region ResourceDefine
    public GameObject SlotsPic_pre;
    public TweenPosition StartAnim;
    public GameObject recvObj;
    public AudioClip SlotsStopSoundEff;
    #endregion
    #region ConstSet
    /// <summary>
    /// Counts icons per refill and scales speed: the speed is m_RollSpeed * m_IconH units per
    /// second, so 13 gives 1794 and 40 gives 5520.
    /// </summary>
    int m_RollSpeed = 13;
    /// <summary>
    /// Sets the bounce Lerp bounds, -18*100 = -1800 to -18*5 = -90.
    /// </summary>
    int m_RollSlowSpeed = 18;
    /// <summary>
    /// Divides the rollback height to get the distance at which RowStartEnd fires: 82 / 3 ≈ 27.3.
    /// </summary>
    float m_RollSlowLevel = 3;
    /// <summary>
    /// Offset added only to the first checkpoint in InitStartRoll.
    /// </summary>
    int m_RollFixPosY = -69;
    /// <summary>
    /// Vertical spacing between icons; every position and checkpoint step is a multiple of it.
    /// </summary>
    int m_IconH = 138;
    int m_IconHPic = 184;
    int m_IconW = 184;
    /// <summary>
    /// Local y of the icon at m_Img index 0; icon n sits at -138 + n*138.
    /// </summary>
    int m_IconStart = -138;
    /// <summary>
    /// Seconds the watchdog in Update allows a roll to last before it leaves for the login scene.
    /// </summary>
    float m_RollStartTime = 50;
    float slowDownTime = 2;
    public float m_BonusScatterDelayTime = 2;
    public float m_BonusScatterDelayLongTime = 6;
    /// <summary>
    /// Countdown of the scatter delay; F_RecvEnd reloads it with 2 or 6 seconds.
    /// </summary>
    float m_BonusScatterDelayTimeGo = 3;
    #endregion
    #region Varible
    int m_RowNum = 0;
    /// <summary>
    /// Signed speed: positive moves the strip down, negative moves it up during the bounce.
    /// </summary>
    float m_movePos = 0;
    /// <summary>
    /// The y the strip must pass before Update takes its next step: refill, start the overshoot, or
    /// land.
    /// </summary>
    float m_NextCheckPos = 0;
    float m_nowRollPos = 0;
    bool m_isRecv = false;
    bool m_isRoll = false;
    /// <summary>
    /// m_Img only grows, while m_ImgObj drops its oldest entries past 50, so the two lists have
    /// different lengths and need separate indices.
    /// </summary>
    List<string> m_Img = new List<string>();
    bool m_IfRollStart = false;
    float m_RollStartGo = 0;
    List<UISprite> m_ImgObj = new List<UISprite>();
    bool m_IsDestroy = false;
    bool m_IsFirstNew = false;
    bool m_IsEndAnimStart = false;
    bool m_IsRollEndNeedAnim = false;
    bool m_IsSlowDown = false;
    bool m_IsSlowDownStart = false;
    /// <summary>
    /// Set in Start to (int)(-138 * 0.6) = -82; this is the overshoot depth below the stop point.
    /// </summary>
    int m_RollBackHeight = 0;
    float slowDownTimeGo = 0;
    bool m_ifFreeSpin = false;
    bool m_IfBonusScatterDelay = false;
    bool m_SlowDownFirst = false;
    float m_SlowDownTimeAdd = 0;
    bool m_NewStopVoice = false;
    bool m_DelayNext = false;
    #region EndShow

    bool m_EndChangeIcon = false;
    /// <summary>
    /// Sprite index applied to the four result slots on landing if m_EndChangeIcon is still set.
    /// </summary>
    int m_EndChangeIconIndex = 0;

    /// <summary>
    /// Ensures RowStartEnd is sent once per bounce.
    /// </summary>
    bool m_checkOnceEnd = false;
    #endregion
    #endregion
    #region Operation
    /// <summary>
    /// Must run before Start, which reads m_RowNum and m_IsFirstNew when it builds the strip.
    /// </summary>
    public void F_InitImg(int rowNum, bool isFirst)
    {
        safeUseDB();
        m_RowNum = rowNum;
        m_IsFirstNew = isFirst;
    }
    /// <summary>
    /// Registers for both spin events, then builds the strip. m_RollBackHeight is set afterwards,
    /// which is early enough because it is first read when a result arrives.
    /// </summary>
    void  Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);

        InitStartRoll();
        m_RollBackHeight = (int)(-m_IconH * 0.6f);
    }
    /// <summary>
    /// SpinStop cancels a running scatter delay and stops at top speed. SpinEnd also drops a
    /// pending end icon change. Both skip a strip already marked for destruction.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, System.String Parameter1, System.String Parameter2)
    {
        if (EventId == EM_GAMEEVENT.SpinStop)
        {
            if (m_IfBonusScatterDelay == true)
            {
                m_IfBonusScatterDelay = false;
                m_RollSpeed = 40;
                m_movePos = m_RollSpeed * m_IconH;
                if (m_IsDestroy == false)
                {
                    m_isRecv = true;
                    CountStopIconPos();
                }
            }
            else
            {
                // Only m_RollSpeed changes here; m_movePos keeps its value. The new value takes
                // effect at the next refill count and the next assignment of m_movePos.
                m_RollSpeed = 40;
            }
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            m_EndChangeIcon = false;
            if (m_isRoll == true && m_IsDestroy == false)
            {
                m_RollSpeed = 40;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                CountStopIconPos();
            }
        }
    }
    /// <summary>
    /// Runs in this order each frame: the roll watchdog, the scatter delay countdown, then
    /// movement. Within movement, the bounce phase takes precedence over checkpoint handling.
    /// </summary>
    void Update()
    {
        if (m_IfRollStart == true)
        {
            // Both landing paths clear m_IfRollStart. If a roll has not landed after
            // m_RollStartTime seconds, resources are cleared and the scene changes, unless a
            // change is already underway.
            m_RollStartGo += Time.deltaTime;
            if (m_RollStartGo > m_RollStartTime)
            {
                m_IfRollStart = false;
                m_RollStartGo = 0;
                if (m_ControlMgr.m_DBMgr.V_IfChangeing == false)
                {
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                    m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin", false, true, false, false);
                }
            }
        }
        if (m_IfBonusScatterDelay == true)
        {
            m_BonusScatterDelayTimeGo -= Time.deltaTime;
            // When the delay expires, the speed returns to the F_RunOut value (16 free spin, 13
            // otherwise), and the stop proceeds as in F_RecvEnd.
            if (m_BonusScatterDelayTimeGo <= 0)
            {
                m_IfBonusScatterDelay = false;
                if (m_ifFreeSpin == true)
                {
                    m_RollSpeed = 16;
                }
                else
                {
                    m_RollSpeed = 13;
                }
                m_movePos = m_RollSpeed * m_IconH;
                if (m_IsDestroy == false)
                {
                    m_isRecv = true;
                    CountStopIconPos();
                }
            }
        }
        if (m_isRoll == true)
        {
            // This is only the target y; the transform is written at the end of the block, after
            // any snapping below.
            m_nowRollPos = transform.localPosition.y - m_movePos * Time.deltaTime;
            if (m_IsSlowDown == true)
            {
                // After slowDownTime seconds this restores the full speed with its current sign.
                // While m_SlowDownFirst is set, the Lerp below rewrites m_movePos every frame
                // anyway.
                slowDownTimeGo += Time.deltaTime;
                if (slowDownTimeGo > slowDownTime)
                {
                    if (m_movePos > 0)
                    {
                        m_movePos = m_RollSpeed * m_IconH;
                    }
                    if (m_movePos < 0)
                    {
                        m_movePos = -m_RollSpeed * m_IconH;
                    }
                    m_IsSlowDown = false;
                }

            }
            if (m_IsSlowDownStart == true)
            {
                if (m_SlowDownFirst == true)
                {

                    // Landing sounds play once per bounce. F_ChangeSpeedSound swaps the normal
                    // stop clip for the new speed effect one time, and the clip plays only when
                    // the effect setting is nonzero.
                    if (m_IsEndAnimStart == true)
                    {
                        m_IsEndAnimStart = false;
                        if (m_NewStopVoice == true)
                        {
                            m_NewStopVoice = false;
                            PlayNewSpeedEff();
                        }
                        else
                        {
                            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                            {
                                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SlotsStopSoundEff, false);
                            }
                        }

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundList.Contains(m_RowNum))
                            PlayLockWildEff();
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != string.Empty)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin == true)
                            {
                                // Checks the row's icon at m_RowNum * 3 in the slots data; it must
                                // parse to 11 for the free spin wild effect.
                                if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_RowNum * 3)) == 11)
                                {
                                    PlayFreeSpinWildEff();
                                }
                            }
                        }
                    }
                    // t grows by 25 per second, so the upward speed eases from 1800 to 90 within
                    // 0.04 s, and Lerp clamps it there afterwards.
                    m_SlowDownTimeAdd += Time.deltaTime * 25;
                    m_movePos = Mathf.Lerp(-m_RollSlowSpeed * 100, -m_RollSlowSpeed * 5, m_SlowDownTimeAdd);

                }
                // Fires when the strip is within 82 / 3 ≈ 27.3 units of the stop, unless
                // F_RecvEndDelay was called on this object.
                if (m_checkOnceEnd && m_NextCheckPos - m_nowRollPos <= -m_RollBackHeight / m_RollSlowLevel && m_DelayNext == false)
                {
                    m_checkOnceEnd = false;
                    recvObj.SendMessage("RowStartEnd");
                }
                // Landing: this snaps to the stop y and clears every roll and bounce flag.
                // OnBounceInEnd then marks the strip for destruction on its next roll.
                if (m_nowRollPos >= m_NextCheckPos)
                {
                    m_nowRollPos = m_NextCheckPos;
                    m_IsSlowDownStart = false;
                    slowDownTimeGo = 0;
                    m_IsSlowDown = false;
                    m_isRoll = false;
                    m_IfRollStart = false;
                    m_movePos = m_RollSpeed * m_IconH;
                    m_SlowDownFirst = false;
                    m_SlowDownFirst = false;
                    m_SlowDownTimeAdd = 0;
                    OnBounceInEnd();
                    // A deferred F_EndChangeIcon is applied only if the slots data still lists
                    // this row in V_ChangeIcon.
                    if (m_EndChangeIcon == true)
                    {
                        m_EndChangeIcon = false;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RowNum))
                        {
                            F_RealEndChangeIcon(m_EndChangeIconIndex);
                        }
                    }
                }
            }
            else if (m_nowRollPos <= m_NextCheckPos)
            {
                // Once landed, a later roll destroys the strip at the first checkpoint instead of
                // refilling.
                if (m_IsDestroy == true)
                {
                    CanEndAnim();
                }
                else if (m_isRecv == true)
                {
                    // The first crossing after a result moves the checkpoint 82 units lower, so
                    // the strip overshoots the stop.
                    m_isRecv = false;
                    InitStartAnim();
                }
                else if (m_IsRollEndNeedAnim == true)
                {
                    // The second crossing starts the bounce. Example: with the stop at y = S, the
                    // strip is placed at S-82+8.2, the checkpoint returns to S, and the speed
                    // turns negative, so the strip rises back up to S.
                    m_checkOnceEnd = true;
                    m_nowRollPos = m_NextCheckPos;
                    m_nowRollPos += -m_RollBackHeight * 0.1f;
                    m_IsRollEndNeedAnim = false;
                    m_NextCheckPos -= m_RollBackHeight;
                    m_movePos = -m_RollSpeed * 138;
                    m_IsSlowDown = true;
                    m_IsSlowDownStart = true;
                    m_IsEndAnimStart = true;
                    m_SlowDownFirst = true;
                }
                else
                {
                    // No result yet, so the strip appends m_RollSpeed random icons and moves the
                    // checkpoint down by the same number of heights.
                    AddRollIcon(m_RollSpeed);
                    m_NextCheckPos += -m_IconH * m_RollSpeed;
                }
            }
            transform.localPosition = new Vector3(transform.localPosition.x, m_nowRollPos, transform.localPosition.z);
        }
    }
    public void F_ChangeSpeedSound()
    {
        m_NewStopVoice = true;
    }
    /// <summary>
    /// Starts a roll: free spin speed 16, otherwise 13, and arms the watchdog. The speed is
    /// remembered for the scatter delay's resume.
    /// </summary>
    public void F_RunOut(bool isAccelerate = false)
    {
        if (isAccelerate == true)
        {
            m_RollSpeed = 16;
        }
        else
        {
            m_RollSpeed = 13;
        }
        m_ifFreeSpin = isAccelerate;
        m_isRoll = true;
        m_RollStartGo = 0;
        m_IfRollStart = true;
        m_movePos = m_RollSpeed * m_IconH;
    }
    /// <summary>
    /// Only records the icon. Update applies it on landing, and a SpinEnd clears it first.
    /// </summary>
    public void F_EndChangeIcon(int index)
    {
        m_EndChangeIcon = true;
        m_EndChangeIconIndex = index;
    }
    /// <summary>
    /// Overwrites the four slots m_ImgObj.Count-5 through Count-2, the same slots splitImgList
    /// fills with the result.
    /// </summary>
    public void F_RealEndChangeIcon(int index)
    {
        int GetEndIndex = m_ImgObj.Count - 5;
        m_ImgObj[GetEndIndex].spriteName = index.ToString();
        m_ImgObj[GetEndIndex + 1].spriteName = index.ToString();
        m_ImgObj[GetEndIndex + 2].spriteName = index.ToString();
        m_ImgObj[GetEndIndex + 3].spriteName = index.ToString();
    }
    public void F_RecvEndDelay()
    {
        m_DelayNext = true;
    }
    /// <summary>
    /// Three paths. SpinStop stops at speed 40. ifDelay plays the scatter effect and rolls at 25
    /// for 2 s (6 s if SpinResult) before stopping. Otherwise it stops at the current speed. A
    /// strip marked for destruction never stops.
    /// </summary>
    public void F_RecvEnd(bool ifDelay, bool SpinStop = false, bool SpinResult = false)
    {
        if (SpinStop == true)
        {
            if (m_IsDestroy == false)
            {
                m_RollSpeed = 40;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                CountStopIconPos();
            }
            return;
        }
        if (ifDelay == true)
        {
            PlayBonusScatterEff();
            m_IfBonusScatterDelay = true;
            m_RollSpeed = 25;
            m_movePos = m_RollSpeed * m_IconH;
            if (SpinResult == true)
            {
                m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
            }
            else
            {
                m_BonusScatterDelayTimeGo = m_BonusScatterDelayTime;
            }
        }
        else
        {
            if (m_IsDestroy == false)
            {
                m_isRecv = true;
                CountStopIconPos();
            }
        }
    }
    /// <summary>
    /// These effect helpers forward to the Slots_5_4Pre on the grandparent transform.
    /// </summary>
    void PlayBonusScatterEff()
    {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayBonusScatterEff();
    }
    void StopBonusScatterEff()
    {
        if (transform != null)
        {
            transform.parent.parent.GetComponent<Slots_5_4Pre>().StopBonusScatterEff();
        }
    }
    void PlayNewSpeedEff()
    {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayNewSpeedEff();
    }

    void PlayLockWildEff()
    {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayLockWildEff();
    }
    void PlayFreeSpinWildEff()
    {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayFreeSpinWildEff();
    }
    /// <summary>
    /// Appends NeedNum random icons. Before each one, if more than 50 sprites exist, the oldest
    /// (lowest) is destroyed, which keeps m_ImgObj at 51 at most.
    /// </summary>
    void AddRollIcon(int NeedNum)
    {
        int iIconSet = 0;
        int iRandomValue = 0;
        for (int idx = 0; idx < NeedNum; idx++)
        {
            if (m_ImgObj.Count > 50)
            {
                GameObject.Destroy(m_ImgObj[0].gameObject);
                m_ImgObj.RemoveAt(0);
            }
            // The m_Img index sets the new icon's name and height, so positions keep rising even
            // after old sprites are trimmed.
            iIconSet = m_Img.Count;
            iRandomValue = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(0, 0);
            m_Img.Add(iRandomValue.ToString());
            CreateIcon(iIconSet);
        }
    }
    void InitStartRoll()
    {
        AddRollIcon(m_RollSpeed);
        m_movePos = m_RollSpeed * m_IconH;
        // The first checkpoint lies 8 icon heights down plus the fixed offset: -138*8 - 69 =
        // -1173.
        m_NextCheckPos = -m_IconH * (m_RollSpeed - 5) + m_RollFixPosY;
        if (m_IsFirstNew == true)
        {
            ChangeIconInStart();
        }
        CheckLongIconNeedChange();
    }
    /// <summary>
    /// Writes the row's result into sprites 1 onward, leaving sprite 0 random. Depths come from
    /// V_AddIconDList at m_RowNum*4+idx, but only when random icon pools exist.
    /// </summary>
    void ChangeIconInStart()
    {
        string idList = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] sArray = idList.Split(',');
        for (int idx = 0; idx < sArray.Length; idx++)
        {
            // 如果有可以随机的图标
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0))
            {
                m_ImgObj[idx + 1].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_RowNum * 4 + idx];
            }
            m_ImgObj[idx + 1].spriteName = sArray[idx];
        }
    }
    /// <summary>
    /// Returns false, adding no sprite, if the prefab is missing or has no UISprite child. The
    /// icons are scaled 184 by 184 but spaced 138 apart.
    /// </summary>
    bool CreateIcon(int index)
    {
        if (SlotsPic_pre != null)
        {
            GameObject item = (GameObject)GameObject.Instantiate(SlotsPic_pre);
            if (item != null)
            {
                item.name = "SlotsIcon_" + m_RowNum + "_" + index;
                item.transform.parent = this.transform;
                int pos = m_IconStart + index * m_IconH;
                item.transform.localPosition = new Vector3(0, pos, 0);
                item.transform.localScale = new Vector3(m_IconW, m_IconHPic, 1);
                UISprite ImgObj = item.GetComponentInChildren<UISprite>();
                if (ImgObj != null)
                {
                    ImgObj.spriteName = m_Img[index];
                    m_ImgObj.Add(ImgObj);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Writes the row's comma-separated result downward from the second-to-last icon in both lists,
    /// so the last icon stays a random buffer above the result.
    /// </summary>
    void splitImgList()
    {
        string idList = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] sArray = idList.Split(',');
        if (sArray.Length <= 0)
        {
            Debug.LogError("当前老虎机图标信息数目不足！");
            return;
        }

        int ImgVIndex = m_Img.Count - 2;
        int ImgOIndex = m_ImgObj.Count - 2;
        for (int idx = sArray.Length - 1; idx >= 0; idx--)
        {
            m_Img[ImgVIndex] = sArray[idx];
            m_ImgObj[ImgOIndex].spriteName = m_Img[ImgVIndex];
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                m_ImgObj[ImgOIndex].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_RowNum * 4 + idx];
            }
            // Indices stop decreasing at 0, so surplus entries would all overwrite index 0.
            if (ImgVIndex > 0)
            {
                ImgVIndex--;
                ImgOIndex--;
            }
        }

    }
    /// <summary>
    /// Sets the remaining distance to the checkpoint to more than 4 and at most 5 icon heights,
    /// then writes the result and the long-icon sprites. m_isRecv must already be true so
    /// CheckLongIconNeedChange takes its post-result branch.
    /// </summary>
    void CountStopIconPos()
    {
        float isAdd = m_nowRollPos - m_NextCheckPos;

        if (isAdd >= 5 * m_IconH)
        {
            StopChangeHasIcon();
        }
        else
        {
            StopAddNoneIcon();
        }
        splitImgList();
        CheckLongIconNeedChange();
        if (m_nowRollPos < m_NextCheckPos)
        {
            Debug.Log("当前位置:" + m_nowRollPos + "\n停下位置:" + m_NextCheckPos + "\n有异常");
        }
    }
    /// <summary>
    /// Example: 1000 units left gives ceil(7.25) = 8, so 3 top icons are removed and the checkpoint
    /// rises 414, leaving 586. Exactly 690 removes nothing.
    /// </summary>
    void StopChangeHasIcon()
    {
        float isChange = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int changeIndex = (int)Mathf.CeilToInt(isChange);
        int Count = 0;
        if (changeIndex > 5)
        {
            Count = changeIndex - 5;
            for (int idx = 0; idx < Count; idx++)
            {
                GameObject.Destroy(m_ImgObj[m_ImgObj.Count - 1].gameObject);
                m_ImgObj.RemoveAt(m_ImgObj.Count - 1);
                m_Img.RemoveAt(m_Img.Count - 1);
            }
        }
        m_NextCheckPos += Count * m_IconH;
    }
    /// <summary>
    /// Example: 300 units left gives ceil(2.17) = 3, so 2 icons are added and the checkpoint drops
    /// 276, leaving 576.
    /// </summary>
    void StopAddNoneIcon()
    {
        float isChange = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int changeIndex = (int)Mathf.CeilToInt(isChange);
        int ChangeAdd = 5 - changeIndex;
        AddRollIcon(ChangeAdd);
        m_NextCheckPos -= ChangeAdd * m_IconH;
    }

    #region IconShow

    /// <summary>
    /// Index 0 to 3 maps to m_ImgObj.Count-5 onward, the result slots. Unlike the methods below,
    /// this one works in any state.
    /// </summary>
    public void F_HideIconByIndexSpec(int index)
    {
        int GetIndex = m_ImgObj.Count - 5;
        GetIndex += index;
        if (GetIndex >= 0 && GetIndex < m_ImgObj.Count)
        {
            m_ImgObj[GetIndex].enabled = false;
        }
        else
        {
            Debug.Log("需要显示的图标超出了控制范围");
        }
    }
    /// <summary>
    /// This and the next three act only after landing or on a strip created as first, using the
    /// same result slot mapping.
    /// </summary>
    public void F_StartPropWildAnim(int index, int Result)
    {
        if (m_IsDestroy == true || m_IsFirstNew == true)
        {
            int GetIndex = m_ImgObj.Count - 5;
            GetIndex += index;
            if (GetIndex >= 0 && GetIndex < m_ImgObj.Count)
            {

                m_ImgObj[GetIndex].GetComponent<SlotsIcon_pre>().StartPropWildAnim(Result);
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }
    public void F_HideIconByIndex(int index)
    {
        if (m_IsDestroy == true || m_IsFirstNew == true)
        {
            int GetIndex = m_ImgObj.Count - 5;
            GetIndex += index;
            if (GetIndex >= 0 && GetIndex < m_ImgObj.Count)
            {
                m_ImgObj[GetIndex].enabled = false;
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }

    public void F_ChangeIconPicByIndex(int index, int Result)
    {
        if (m_IsDestroy == true || m_IsFirstNew == true)
        {
            int GetIndex = m_ImgObj.Count - 5;
            GetIndex += index;
            if (GetIndex >= 0 && GetIndex < m_ImgObj.Count)
            {
                m_ImgObj[GetIndex].spriteName = Result.ToString();
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }

    public void F_ChangeIconPicByIndexAlpha(int index, int Result)
    {
        if (m_IsDestroy == true || m_IsFirstNew == true)
        {
            int GetIndex = m_ImgObj.Count - 5;
            GetIndex += index;
            if (GetIndex >= 0 && GetIndex < m_ImgObj.Count)
            {
                m_ImgObj[GetIndex].spriteName = Result.ToString();
                m_ImgObj[GetIndex].GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }
    /// <summary>
    /// Re-enables the four result slots, but only when more than 13 sprites exist.
    /// </summary>
    public void F_ShowHideIcon()
    {
        if (m_ImgObj.Count > 13)
        {
            m_ImgObj[m_ImgObj.Count - 2].enabled = true;
            m_ImgObj[m_ImgObj.Count - 3].enabled = true;
            m_ImgObj[m_ImgObj.Count - 4].enabled = true;
            m_ImgObj[m_ImgObj.Count - 5].enabled = true;
        }
        else
        {
        }
    }
    /// <summary>
    /// Calls MarkAsChangedLite on every sprite, newest first.
    /// </summary>
    public void F_RefrushIcon()
    {
        for (int i = m_ImgObj.Count - 1; i >= 0; i--)
        {
            m_ImgObj[i].MarkAsChangedLite();
        }
    }
    #endregion
    /// <summary>
    /// Called when the strip crosses the stop point after a result.
    /// </summary>
    void InitStartAnim()
    {
        m_IsRollEndNeedAnim = true;   
        m_NextCheckPos += m_RollBackHeight;
    }
    /// <summary>
    /// m_IsDestroy makes the next crossing destroy this strip. The checkpoint is set m_RollSpeed
    /// heights lower, and RowInEnd reports the row number, with no receiver required.
    /// </summary>
    void OnBounceInEnd()
    {
        m_IsDestroy = true;
        m_isRoll = false;
        m_IfRollStart = false;
        m_NextCheckPos += -m_IconH * m_RollSpeed;
        recvObj.SendMessage("RowInEnd", m_RowNum, SendMessageOptions.DontRequireReceiver);
    }

    void CanEndAnim()
    {
        OnLevelQuit();
    }
    /// <summary>
    /// Unregisters events and clears the lists before destroying the GameObject; the icon children
    /// are destroyed with it.
    /// </summary>
    void OnLevelQuit()
    {
        UnregisterObjEvent(this);
        CleanAllRes();
        GameObject.Destroy(this.gameObject);
    }
    /// <summary>
    /// Runs only when the LongIcon style exists. It is skipped during free spin start or end if
    /// V_FreeNotLongIcon is set. A sprite changes only when F_IsNeedChangeForBigIcon returns
    /// something other than "-1".
    /// </summary>
    void CheckLongIconNeedChange()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon) == true)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != string.Empty)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin == true || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin == true)
                {
                }
                else
                {
                    string longList = string.Empty;
                    int Index = -1;
                    // Before a result, it patches sprites 0 and 1 using offsets 5 and 6.
                    if (m_isRecv == false)
                    {
                        longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 6);
                        Index = 1;
                        if (longList != "-1")
                        {
                            m_ImgObj[Index].spriteName = longList;
                        }
                        longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 5);
                        Index = 0;
                        if (longList != "-1")
                        {
                            m_ImgObj[Index].spriteName = longList;
                        }
                    }
                    else
                    {
                        // After a result, offsets -3 to -1 patch the three sprites just below the
                        // result slots, and offset 4 patches the buffer icon above them.
                        longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -3);
                        Index = m_ImgObj.Count - 8;
                        if (longList != "-1")
                        {
                            m_ImgObj[Index].spriteName = longList;
                        }
                        longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -2);
                        Index = m_ImgObj.Count - 7;
                        if (longList != "-1")
                        {
                            m_ImgObj[Index].spriteName = longList;
                        }
                        longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -1);
                        Index = m_ImgObj.Count - 6;
                        if (longList != "-1")
                        {
                            m_ImgObj[Index].spriteName = longList;
                        }
                        longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 4);
                        Index = m_ImgObj.Count - 1;
                        if (longList != "-1")
                        {
                            m_ImgObj[Index].spriteName = longList;
                        }
                    }

                }
            }
            else
            {
                string longList = string.Empty;
                int Index = -1;
                if (m_isRecv == false)
                {
                    longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 6);
                    Index = 1;
                    if (longList != "-1")
                    {
                        m_ImgObj[Index].spriteName = longList;
                    }
                    longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 5);
                    Index = 0;
                    if (longList != "-1")
                    {
                        m_ImgObj[Index].spriteName = longList;
                    }
                }
                else
                {
                    longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -3);
                    Index = m_ImgObj.Count - 8;
                    if (longList != "-1")
                    {
                        m_ImgObj[Index].spriteName = longList;
                    }
                    longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -2);
                    Index = m_ImgObj.Count - 7;
                    if (longList != "-1")
                    {
                        m_ImgObj[Index].spriteName = longList;
                    }
                    longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -1);
                    Index = m_ImgObj.Count - 6;
                    if (longList != "-1")
                    {
                        m_ImgObj[Index].spriteName = longList;
                    }
                    longList = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 4);
                    Index = m_ImgObj.Count - 1;
                    if (longList != "-1")
                    {
                        m_ImgObj[Index].spriteName = longList;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only empties the lists; the sprites themselves go with the GameObject in OnLevelQuit.
    /// </summary>
    void CleanAllRes()
    {
        m_ImgObj.Clear();
        m_Img.Clear();
    }
    #endregion
}
