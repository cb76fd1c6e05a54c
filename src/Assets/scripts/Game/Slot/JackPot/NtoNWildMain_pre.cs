/*
 * Runs the N-to-N wild feature by creating the NtoNWildSon_pre animation and, when that child
 * reports EndNtoNWild, stepping through a timed sequence in Update. The sequence writes the value
 * 11 into every position in V_NtoNWildEndPos, removes the child and its atlas resources, and then
 * notifies the parent with EndNtoNWild.
 */
using UnityEngine;

public class NtoNWildMain_pre : ViewBase {
    public GameObject IconAdnim;

    private GameObject m_Father;

    private NtoNWildSon_pre m_NtoNWildScp;

    /// <summary>
    /// Stays off until EndNtoNWild arrives from the child; before that, Update does nothing.
    /// </summary>
    private bool m_IfStartChangeWild = false;

    private float m_ChangeWildTime = 2;
    private float m_ChangeWildTimeGo = 0;

    /// <summary>
    /// A step counter compared against N, the number of end positions: below N it converts, equal
    /// to N it removes the child, and above N it finishes.
    /// </summary>
    private int m_ChangeWildNum = 0;

    private AudioClip m_WildAudio;
    private AudioSource m_WildSource;


    private AudioClip m_NtoNAudio;
    private AudioSource m_NtoNSource;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

        if (m_IfStartChangeWild)
        {

            m_ChangeWildTimeGo += Time.deltaTime;
            if (m_ChangeWildTimeGo>=m_ChangeWildTime)
            {
                m_ChangeWildTimeGo = 0;
                // Worked example with N = 3: the first step converts all three positions and sets
                // the counter to 3. The step two seconds later removes the child and sets the
                // counter to 4, and half a second after that the counter exceeds 3 and the parent
                // is notified. With N = 0, the first step goes straight to removal.
                if (m_ChangeWildNum > m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWildEndPos.Count)
                {

                    StopDiamondStartEff();
                    m_Father.SendMessage("EndNtoNWild");
                    m_ChangeWildNum++;


                }
                else if (m_ChangeWildNum == m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWildEndPos.Count)
                {
                    // Starting at 1.5 shortens the wait before the next step to 0.5 seconds.
                    m_ChangeWildTimeGo = 1.5f;
                    Destroy(m_NtoNWildScp.gameObject);

                    m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("NtoNWild", false);


                    m_ChangeWildNum++;
              


                }
                else
                {
                    PlayWildStartEff();
                    for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWildEndPos.Count;i++)
                    {
                        // Each end position gets the value 11 twice: once as a ChangeIconPicAlpha
                        // event and once in the database icon data.
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha,m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWildEndPos[i].ToString(),"11");
                        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWildEndPos[i], 11); 

                    }
                    // Jumping to N sends the next step to the removal branch.
                    m_ChangeWildNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWildEndPos.Count;
                }
            }
        }

	}
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="father"></param>
    public void Init(GameObject father)
    {
        
        safeUseDB();

        initSoundEff();
        CreateNtoNWildSon( );
       
        m_Father = father;
    }

    /// <summary>
    /// 创建标准动画
    /// </summary>
    private void CreateNtoNWildSon()
    {
        GameObject TemFather = GameObject.Instantiate(IconAdnim) as GameObject;
        TemFather.name = "NtoNWildSon";
        TemFather.transform.parent = transform;
        TemFather.transform.localPosition = new Vector3(0, 0, -1);
        TemFather.transform.localScale = new Vector3(1, 1, 1);


         m_NtoNWildScp= TemFather.GetComponent<NtoNWildSon_pre>();
         if (m_NtoNWildScp != null)
        {
            m_NtoNWildScp.Init(gameObject);

        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    /// <summary>
    /// 疯狂转轮完成
    /// </summary>
    private void EndNtoNWild()
    {

        m_IfStartChangeWild = true;
        StopNtoNSound();        
        // Setting the timer to the full interval makes the first step run on the next Update
        // instead of two seconds later.
        m_ChangeWildTimeGo = 2;      

    }

    /// <summary>
    /// 初始化音效
    /// </summary>
    private void initSoundEff()
    {


        string TemMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "NtoNSound") != null)
        {
            m_NtoNAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "NtoNSound");
        }
        else
        {
            m_NtoNAudio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "WildChanger") != null)
        {
            m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(TemMissionName, "WildChanger");
        }
        else
        {
            m_WildAudio = null;
        }

    }

    private void PlayNtoNSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_NtoNSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NtoNAudio, true);
        }
    }

    private void StopNtoNSound()
    { 
    if(m_NtoNSource!=null&&m_NtoNSource.isPlaying)
    {
    m_NtoNSource.Stop();
    }
    }

    private void StopDiamondStartEff()
    {

        if (m_WildSource != null && m_WildSource.isPlaying)
        {
            m_WildSource.Stop();
        }
    }

    private void PlayWildStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
        // A wild sound that is still playing is stopped before a new one starts, so two never
        // overlap here.
        if (m_WildSource != null && m_WildSource.isPlaying)
        {
            m_WildSource.Stop();
        }
        m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio, false);
        }

    }
}
