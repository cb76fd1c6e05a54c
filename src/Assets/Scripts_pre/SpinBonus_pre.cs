/*
 * Runs a single-pick bonus: three buttons are placed over the reel positions of a special-win
 * icon, and the first click reveals v_SpinBonus[1][0] on the picked button. Update then reveals
 * the other two and closes the round on timers. Start builds the buttons before loading sounds,
 * and F_ShowAlert loads the notice texture and, for missions with V_SpinBonus2, the background
 * clip. Two flags run in sequence: m_TimeDaly after the pick, the other values appear; m_WaitDaly
 * later, EndGame runs, about 4 seconds after the pick with the defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpinBonus_pre : ViewBase, AlertHandler
{
    private List<SpinBonusBtn_pre> m_CanSelectSpinBonus = new List<SpinBonusBtn_pre>();
    public GameObject Pre_SelectShowNum;

    public SpinBonueEnd_pre EndGameObj;

    /// <summary>
    /// -1 until the first click; after that, ClickSpinBonusBtn ignores every further click.
    /// </summary>
    int m_SelectIndex = -1;
    
    float m_TimeCount = 0;
    float m_TimeDaly = 2;

    float m_WaitCount = 0;
    float m_WaitDaly = 2;

    bool m_isShowSelectSpinBonus = false;
    bool m_isAllShowSpinBonus = false;

    public UISprite Notice;

    AudioClip m_ChangeIconAudio;
    AudioSource m_ChangeIconSource;
    AudioClip m_Audio;
    AudioSource m_Source;

    void Start ()
    {
        GetSpinBonusInfo();
        InitScenceSpinEff();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != string.Empty)
        {
            PlayEff();
        }
    }
	
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        string path = "Pick";
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, path);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Notice, path, tex, "AllPngWH", "SpinBonue");
        Notice.MakePixelPerfect();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != string.Empty)
        {
            initSoundEff();
        }
    }

	/// <summary>
	/// The first phase clears its own flag and sets the second, so ShowAnotherSelect and EndGame
	/// each run once per round.
	/// </summary>
	void Update ()
    {
        if (m_isShowSelectSpinBonus)
        {
            m_TimeCount += Time.deltaTime;
            
            if (m_TimeCount >= m_TimeDaly)
            {
                m_isShowSelectSpinBonus = false;
                m_isAllShowSpinBonus = true;

                m_TimeCount = 0;

                ShowAnotherSelect();
            }
        }
        if (m_isAllShowSpinBonus)
        {
            m_WaitCount += Time.deltaTime;
            if (m_WaitCount >= m_WaitDaly)
            {
                m_isAllShowSpinBonus = false;
                m_WaitCount = 0;
                EndGame();
            }
        }
    }

    /// <summary>
    /// Hides the notice and opens the end panel with 0 as its amount.
    /// </summary>
    void EndGame()
    {
        CleanAll();
        Notice.enabled = false;
        EndGameObj.F_Init(0);
        EndGameObj.gameObject.SetActive(true);
    }

    void CleanAll()
    {
        foreach (SpinBonusBtn_pre item in m_CanSelectSpinBonus)
        {
            Destroy(item.gameObject);
        }
        m_CanSelectSpinBonus.Clear();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != string.Empty)
        {
            StopEff();
        }
    }

    void ResultInfoShowEnd()
    {
        EndGameObj.gameObject.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);

    }

    /// <summary>
    /// The first click wins: every button, including the picked one, gets F_Disappare and loses its
    /// collider, and then the picked one shows the first value.
    /// </summary>
    void ClickSpinBonusBtn(int index)
    {
        if (m_SelectIndex == -1)
        {
            m_SelectIndex = index;
            for (int i = 0; i < m_CanSelectSpinBonus.Count; i++)
            {
                m_CanSelectSpinBonus[i].F_Disappare();

                BoxCollider boxCollider = m_CanSelectSpinBonus[i].gameObject.GetComponent<BoxCollider>();
                boxCollider.enabled = false;
            }

            m_CanSelectSpinBonus[m_SelectIndex].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0].ToString());
            m_isShowSelectSpinBonus = true;

            PlayChangeIconEff();

        }
    }
    
    /// <summary>
    /// Scans the special wins for icon id 17; if several match, the last one's position string is
    /// used. A match must exist, because str otherwise stays null. The string holds at least three
    /// icon indices separated by '_', and m_RewardConfig maps each index to a position. Example:
    /// "2_7_12" places buttons 0, 1 and 2 over icons 2, 7 and 12.
    /// </summary>
    void GetSpinBonusInfo()
    {
        string[] str = null;
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconIdByIndex(i) == 17)
            {
                str = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(i).Split('_');
            }
        }

        pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(str[0]));
        CreateSpinBonus(0, pos.x, pos.y);
        pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(str[1]));
        CreateSpinBonus(1, pos.x, pos.y);
        pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(str[2]));
        CreateSpinBonus(2, pos.x, pos.y);
    }

    /// <summary>
    /// F_InitBox receives this view's transform before the object is reparented under the object
    /// tagged "SlotsAndReward". There it sits at the icon's x and y with z -223, so an object with
    /// that tag must be present.
    /// </summary>
    void CreateSpinBonus(int index,float PosX,float PosY)
    {
        GameObject newObj = (GameObject)Instantiate(Pre_SelectShowNum);
        newObj.name = "new_" + index;

        SpinBonusBtn_pre newOItem = newObj.GetComponent<SpinBonusBtn_pre>();
        if (newOItem != null)
        {
            newOItem.F_InitBox(index, this.transform);

            m_CanSelectSpinBonus.Add(newOItem);
        }
        GameObject slotMachine = GameObject.FindGameObjectWithTag("SlotsAndReward");

        newObj.transform.parent = slotMachine.transform;
        newObj.transform.localScale = new Vector3(1f, 1f, 1f);
        newObj.transform.localPosition = new Vector3(PosX, PosY, -223f); 
    }

    /// <summary>
    /// Index 0 went to the pick, so the two other buttons get entries 1 and 2 in list order.
    /// </summary>
    void ShowAnotherSelect()
    {
        int start = 1;
        for (int index = 0; index < m_CanSelectSpinBonus.Count; index++)
        {
            if (m_CanSelectSpinBonus[index].m_BtnStyle != SpinBonusBtn_pre.PicksGameStartType.PicksNum)
            {
                m_CanSelectSpinBonus[index].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][start].ToString());
                start++;
            }

        }
    }
    #region sound

    void InitScenceSpinEff()
    {
        string currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_ChangeIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, "PickSound");
    }

    /// <summary>
    /// Starts the pick sound only if it is not already playing; unlike PlayEff, it does not restart
    /// it.
    /// </summary>
    void PlayChangeIconEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
    }

    void StopChangeIconEff()
    {

        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            if (m_ChangeIconSource != null)
                m_ChangeIconSource.Stop();
        }
    }

    void initSoundEff()
    {
        string currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2))
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(currMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2);
        }
    }
    /// <summary>
    /// Plays only when the V_Effect setting is non-zero; any earlier source is stopped before a new
    /// one starts, with false as the second argument.
    /// </summary>
    public void PlayEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
            {
                m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
            }
            else
            {
                if (m_Source)
                {
                    m_Source.Stop();
                }

                m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
            }
        }   
    }

    public void StopEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
        {
            if (m_Source != null)
                m_Source.Stop();
        }      
    }
    #endregion

    
}
