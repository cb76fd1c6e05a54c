/*
 * Sets up the jackpot win animation by creating one JackPotSon_pre child for each winning reel
 * position and relaying the children's messages to its own parent. The children call
 * PlayDiamondStartEff and EndJackPot on this object through SendMessage, and EndJackPot is passed
 * straight up to m_Father.
 */
using UnityEngine;
using System.Collections.Generic;
public class JackPotMain_pre : ViewBase {
    public GameObject IconAdnim;
    private GameObject m_Father;



    private AudioClip m_Audio;
    private AudioSource m_Source;

    /// <summary>
    /// Set on the first play request and never cleared in this class, so the collect sound starts
    /// at most once per instance, even when several children ask for it.
    /// </summary>
    private bool m_IsPlayingMusic = false;



	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Init(GameObject  father)
    {

        safeUseDB();
        //初始化音效
        initSoundEff();
        

        // Each entry is an icon index, and RewardConfig turns it into the local position where
        // that child's animation is placed.
        List<int> TemPosList = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotPosData();
        for (int i = 0; i < TemPosList.Count;i++)
        {
            Vector3 TemPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(TemPosList[i]);
            CreateJackPotSon(TemPos);
        }

        m_Father = father;
        
    }


    /// <summary>
    /// 创建JackPot动画子类
    /// </summary>
    /// <param name="pos"></param>
    private void CreateJackPotSon(Vector3 pos)
    {

        // Children are created only for the bar named JackPotBar; for other bar names Init creates
        // none.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
        {
            GameObject TemFather = GameObject.Instantiate(IconAdnim) as GameObject;
            TemFather.name = "JackPotSon";
            TemFather.transform.parent = transform;
            TemFather.transform.localPosition = new Vector3(0, 0, -1);
            TemFather.transform.localScale = new Vector3(1, 1, 1);


            JackPotSon_pre TemJackPotSon_pre = TemFather.GetComponent<JackPotSon_pre>();
            if (TemJackPotSon_pre != null)
            {
                // The child gets this object as its parent, not m_Father, which is why its
                // messages pass through here.
                TemJackPotSon_pre.Init(pos, gameObject);

            }
            else
            {
                Debug.LogError("没有找到standWild动画");
            }
        
        }
    
    }


    /// <summary>
    /// 完成JackPot动画
    /// </summary>
    private void EndJackPot()
    {
        m_Father.SendMessage("EndJackPot");
    }


    /// <summary>
    /// 初始化音效
    /// </summary>
    private void initSoundEff()
    {

       string  TemMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
       if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "JackPotCollect") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "JackPotCollect");
        }
        else
        {
            m_Audio = null;
        }
    
    }

    public void PlayDiamondStartEff()
    {

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0&&!m_IsPlayingMusic)
        {
            m_IsPlayingMusic = true;
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
   
        }
    }

    public void StopDiamondStartEff()
    {

        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        
    }
}
