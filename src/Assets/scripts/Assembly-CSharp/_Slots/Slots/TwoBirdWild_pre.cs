/*
 * Plays the two-bird wild sequence. A hasTwoBirdWild event plays the sound, spawns a bird at the
 * middle of each column in V_FlyRankNum and starts a 2-second timer. When the timer ends,
 * EndTwoBirdWild makes every cell of those columns wild in both the display and the slots data. It
 * then destroys the birds, empties V_FlyRankNum and tells the LinePanel's SlotsWinLineMgr to
 * continue. InitScr must run first.
 */
using UnityEngine;
using System.Collections.Generic;

//双鸟飞wild(FlyWildRank@flyWildRank==2，玩法51)：两只鸟飞到V_FlyRankNum两列，整列变wild后通知SlotsWinLineMgr继续
public class TwoBirdWild_pre : ViewBase, EventHandler
{
    public GameObject BirdEffPre;
    public GameObject FlyOneEffObj;
    public AudioClip BirdAudioDef;

    private List<GameObject> m_BirdEffList = new List<GameObject>();
    private bool m_IfFly = false;
    private float m_FlyTime = 2f;
    private float m_FlyTimeGo = 0f;
    private AudioClip m_BirdAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        initSoundEff();
        RegisterEventHandle(EM_GAMEEVENT.hasTwoBirdWild, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.hasTwoBirdWild)
        {
            PlayBirdSound();
            foreach (int RowNum in m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum)
            {
                CreateBirdEff(RowNum);
            }
            m_FlyTimeGo = 0f;
            m_IfFly = true;
        }
    }

    //在列中间创建飞鸟
    private void CreateBirdEff(int RowNum)
    {
        // V_AddIconEachRow gives the column's first cell index and V_IconEachRow its height: a
        // column starting at 6 with 3 cells puts the bird at 6 + 3 / 2 = 7, and with 4 cells
        // integer division picks start + 2.
        int MidIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum] + m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[RowNum] / 2;
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(MidIndex);
        GameObject BirdObj = (GameObject)Instantiate(BirdEffPre);
        BirdObj.name = "TwoBirdWild" + RowNum;
        BirdObj.transform.parent = this.transform;
        BirdObj.transform.localPosition = new Vector3(pos.x, pos.y, -1);
        BirdObj.transform.localScale = new Vector3(1, 1, 1);
        m_BirdEffList.Add(BirdObj);
    }

    void Update()
    {
        if (m_IfFly)
        {
            m_FlyTimeGo += Time.deltaTime;
            if (m_FlyTimeGo > m_FlyTime)
            {
                m_FlyTimeGo = 0f;
                m_IfFly = false;
                EndTwoBirdWild();
            }
        }
    }

    //鸟飞到后整列变wild
    private void EndTwoBirdWild()
    {
        foreach (int RowNum in m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum)
        {
            int StartIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum];
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[RowNum]; i++)
            {
                // Each cell gets a ChangeIconPicAlpha event with its index and the wild id, and
                // the same id is written to the slots data so the data matches what is shown.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, (StartIndex + i).ToString(), ((int)EM_SoltsIconInfo.icon_wild).ToString());
                m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(StartIndex + i, (int)EM_SoltsIconInfo.icon_wild);
            }
        }
        foreach (GameObject BirdObj in m_BirdEffList)
        {
            Destroy(BirdObj);
        }
        m_BirdEffList.Clear();
        // A fresh empty list means a repeated hasTwoBirdWild without new data spawns no birds and
        // changes no cells.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum = new List<int>();
        GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().TwoBirdWildOK();
    }

    //替换wild效果6时飞过一只鸟(SlotsRewardMgr.F_StartChangeWildAnim)
    public void FlyOneEff()
    {
        PlayBirdSound();
        // Switching the object off and on runs its enable-time behaviour again, even if the
        // previous flight is still showing.
        FlyOneEffObj.SetActive(false);
        FlyOneEffObj.SetActive(true);
    }

    private void initSoundEff()
    {
        string MY_THEME_ID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "WildChanger") != null)
        {
            m_BirdAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MY_THEME_ID, "WildChanger");
        }
        else
        {
            m_BirdAudio = BirdAudioDef;
        }
    }

    private void PlayBirdSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BirdAudio, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
