/*
 * Runs a two-phase big-wild effect. Init, called with the parent object and an index string, shows
 * one of BigRankWildEffs and plays the icon sound. After 5 s, or sooner through OnClickEnd, that
 * effect is destroyed, the wild sound plays and one animation is spawned per row group of wild
 * indices. After another 4 s the wild sound stops and the parent receives EndBigRankWild.
 */
using UnityEngine;
/// <summary>
/// 功能：大格图标
/// </summary>
public class BigRankWildMain_pre : ViewBase
{
    //父节点
    private GameObject m_Father;
    //wild扫过脚本
    private BigRankWildAnim_pre m_BigRankWildScp;

    //几个随机，在0-4个之间
    public GameObject[] BigRankWildEffs;
    public GameObject IconAdnim;

    //声音相关设置

    private bool m_IfEffSound0 = false;
    private float m_EffTimeSound0 = 5;
    private float m_EffTimeSoundGo0 = 0;


    private bool m_IfEffSound1 = false;
    private float m_EffTimeSound1 = 4;
    private float m_EffTimeSoundGo1 = 0;


    //选择index
    private int m_index;

    //声音相关设置
    private AudioClip m_WildAudio;
    private AudioSource m_WildSource;
    private AudioClip m_IconAudio;
    private AudioSource m_IconSource;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 控制时间流逝
    /// </summary>
    void Update()
    {
        if (m_IfEffSound0)
        {
            m_EffTimeSoundGo0 += Time.deltaTime;
            if (m_EffTimeSoundGo0 > m_EffTimeSound0)
            {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;
                StopIconSound();
                PlayWildSound();

                Destroy(BigRankWildEffs[m_index].gameObject);
                m_IfEffSound1 = true;
                // OneCount is the number of full groups of V_IconInRowCount entries, and each
                // group's first entry gives the x of one spawned animation. For example, 6 indices
                // with 3 per row give 2 animations, taken from entries 0 and 3. Integer division
                // drops any partial group, and a row count of 0 throws.
                int OneCount = m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWildIndex.Count / m_ControlMgr.m_DBMgr.m_slotsDB.V_IconInRowCount;
                for (int i = 0; i < OneCount; i++)
                {
                    Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWildIndex[m_ControlMgr.m_DBMgr.m_slotsDB.V_IconInRowCount * i]);
                    CreateBigRankWildSon(pos);
                }
            }
        }
        if (m_IfEffSound1)
        {
            m_EffTimeSoundGo1 += Time.deltaTime;
            if (m_EffTimeSoundGo1 > m_EffTimeSound1)
            {
                m_EffTimeSoundGo1 = 0;
                m_IfEffSound1 = false;
                EndBigRankWild();
            }
        }
    }

    private void OnClickEnd()
    {
        // Moves the first-phase timer to its limit, so the next Update goes past it; this only has
        // an effect while the first phase is running.
        m_EffTimeSoundGo0 = m_EffTimeSound0;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(GameObject father, string index)
    {
        safeUseDB();
        initSoundEff();
        m_IfEffSound0 = true;
        // The index must parse as an integer within BigRankWildEffs; int.Parse throws on text that
        // is not a number.
        m_index = int.Parse(index);
        BigRankWildEffs[m_index].SetActive(true);
        m_Father = father;
        PlayIconSound();
    }

    private void CreateBigRankWildSon(Vector3 pos)
    {
        GameObject BigRankWildkSon = (GameObject)Instantiate(IconAdnim);
        BigRankWildkSon.name = "BigRankWildSon";
        BigRankWildkSon.transform.parent = this.transform;
        // Only x comes from the icon position; y and z are fixed.
        BigRankWildkSon.transform.localPosition = new Vector3(pos.x, 57, -1);
        BigRankWildkSon.transform.localScale = new Vector3(1, 1, 1);

        m_BigRankWildScp = BigRankWildkSon.GetComponent<BigRankWildAnim_pre>();

        if (m_BigRankWildScp != null)
        {
            // m_BigRankWildScp keeps only the most recently spawned script.
            m_BigRankWildScp.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    /// <summary>
    /// EndWild动画结束
    /// </summary>
    private void EndBigRankWild()
    {
        StopWildSound();
        // SendMessage calls EndBigRankWild on the parent's components, so Init must have set
        // m_Father.
        m_Father.SendMessage("EndBigRankWild");
    }

    #region 声音相关
    private void initSoundEff()
    {
        string resname = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        //Icon动作特效
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resname, "BigRankWildSound") != null)
        {
            m_IconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resname, "BigRankWildSound");
        }
        else
        {
            m_IconAudio = null;
        }
        //Wild动作特效
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resname, "BigRankWildSound2") != null)
        {
            m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resname, "BigRankWildSound2");
        }
        else
        {
            m_WildAudio = null;
        }
    }

    private void PlayIconSound()
    {
        // When V_Effect is 0 nothing plays and the source field keeps its previous value; the Stop
        // methods check for null before stopping.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_IconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio);
        }
    }

    private void PlayWildSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio);
        }
    }
    private void StopIconSound()
    {
        if (m_IconSource != null && m_IconSource.isPlaying)
        {
            m_IconSource.Stop();
        }
    }

    private void StopWildSound()
    {
        if (m_WildSource != null && m_WildSource.isPlaying)
        {
            m_WildSource.Stop();
        }
    }
    #endregion
}
