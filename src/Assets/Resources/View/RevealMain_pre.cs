/*
 * Runs the reveal feature. For each index in V_RevealList it creates a RevealSon_pre animation at
 * that reel position and plays the reveal sound. It then changes those icons to V_RevealIconIndex
 * in both the display and the slot data. Each son reports through EndReveal. Once
 * V_RevealListCount reports arrive, the sons are destroyed, the "Reveal" atlases are released and
 * the parent is told EndReveal.
 */
using UnityEngine;
using System.Collections.Generic;

public class RevealMain_pre : ViewBase {
    public GameObject IconAdnim;

    GameObject m_Father;

    List<RevealSon_pre> m_RevealScpList = new List<RevealSon_pre>();
    /// <summary>
    /// Counts EndReveal reports from the sons.
    /// </summary>
    int m_RevealScpListCount = 0;

    void Start() {

    }

    void Update() {
    }

    public void Init(GameObject father) {
        safeUseDB();
        initSoundEff();
        List<int> tmpList = m_ControlMgr.m_DBMgr.m_slotsDB.V_RevealList;
        for (int i = 0; i < tmpList.Count; i++) {
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(tmpList[i]);//真实坐标
            CreateRevealSon(pos);
        }
        m_Father = father;

        PlayDiamondStartEff();

        // int.Parse throws if V_RevealIconIndex is not a whole number.
        int tmpIconVal = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_RevealIconIndex);
        List<int> tmpReList = m_ControlMgr.m_DBMgr.m_slotsDB.V_RevealList;
        // Only the first V_RevealListCount entries of the list are changed.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_RevealListCount; i++) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPic, tmpReList[i].ToString(), tmpIconVal.ToString());
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(tmpReList[i], tmpIconVal);
        }
    }

    void CreateRevealSon(Vector3 pos) {
        GameObject prefab = (GameObject)Instantiate(IconAdnim);
        prefab.name = "RevealSon";
        prefab.transform.parent = transform;
        // The prefab root stays at the centre. RevealSon_pre.Init moves its EndTween transform to
        // the real reel position.
        prefab.transform.localPosition = new Vector3(0,0,-1);
        prefab.transform.localScale = new Vector3(1, 1, 1);

        RevealSon_pre tmpScp = prefab.GetComponent<RevealSon_pre>();
        if (tmpScp != null) {
            tmpScp.Init(pos, gameObject);
            m_RevealScpList.Add(tmpScp);
        }
        else {
            UnityEngine.Debug.LogError("没有找到standWild动画");
        }
    }
    //判断整个handle结束,回到Wild处理函数
    void EndReveal() {
        m_RevealScpListCount++;
        if (m_RevealScpListCount >= m_ControlMgr.m_DBMgr.m_slotsDB.V_RevealListCount) {
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_RevealListCount; i++) {
                Destroy(m_RevealScpList[i].gameObject);
            }
            m_RevealScpList.Clear();

            // Releases the atlases that RevealSon_pre built under the "Reveal" tag.
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Reveal", false);

            m_Father.SendMessage("EndReveal");
        }
    }

    AudioClip m_Audio;
    AudioSource m_Source;
    void initSoundEff() {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RevealSound") != null) {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RevealSound");
        }
        else {
            m_Audio = null;
        }
    }
    void PlayDiamondStartEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    void StopDiamondStartEff() {
        if (m_Source != null && m_Source.isPlaying) {
            m_Source.Stop();
        }
    }
}
