/*
 * Runs the position-bonus reveal as a chain of frame timers in Update. Init builds the spinning
 * markers and money labels on the bonus reel positions, plays the intro sound and starts a 2 s
 * stage. When that stage ends, bonus type "2" shows one total with a collect step. Every other
 * type places a worm prefab on each position and credits the coins automatically. Both paths
 * finish with EndPositionBonus, which removes the worms and sends EndPositionBonus to the parent.
 * Init must run first, because it stores the parent that this final message goes to.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionBonusMain_pre : ViewBase {
    public GameObject FastEnd;

    public GameObject result;
    public BoxCollider resultBox;

    public GameObject IconAdnimWormAnim;
    public GameObject IconAdnimWormLab2;

    public GameObject[] IconAdnimWorm;

    public GameObject[] IconAdnimWormEff;
    public GameObject[] IconAdnimWormEffBtn;

    public UILabel IconAdnimWormLab;

    GameObject m_Father;

    /// <summary>
    /// Each stage below uses a flag, an elapsed-time accumulator and a threshold. This one is the
    /// last 2 s wait before EndPositionBonus.
    /// </summary>
    bool m_IfEff = false;
    float m_EffTimeGo;
    float m_EffTime = 2f;

    bool m_IfEffSound = false;
    float m_EffTimeSoundGo;
    float m_EffTimeSound = 0.1f;

    bool m_IfEffSound0 = false;
    float m_EffTimeSoundGo0;
    float m_EffTimeSound0 = 2f;

    /// <summary>
    /// Reel icon indexes copied from V_PositionBonusPos in Init. The stage-0 branch reads them
    /// again to place the worms.
    /// </summary>
    List<int> m_pos = new List<int>();

    bool m_IfEffSound00 = false;
    float m_EffTimeSoundGo00;
    float m_EffTimeSound00 = 4f;

    /// <summary>
    /// Only worms made by CreatePositionBonusSonWorm go in here. Spinning markers and labels are
    /// never added, so EndPositionBonus destroys the worms and nothing else.
    /// </summary>
    List<GameObject> m_PositionBonusEffList = new List<GameObject>();

    void Start() {

    }

    void Update() {
        // The stages are checked in this order. A stage switched on by a block further down starts
        // counting on the next frame.
        if (m_IfEffSound00) {
            m_EffTimeSoundGo00 += Time.deltaTime;
            if (m_EffTimeSoundGo00 >= m_EffTimeSound00) {
                m_EffTimeSoundGo00 = 0;
                m_IfEffSound00 = false;

                // End of the 4 s wait for type "2": the collect button and the total label appear,
                // and the result overlay is hidden.
                IconAdnimWormEffBtn[0].SetActive(true);
                IconAdnimWormLab.enabled = true;

                resultBox.enabled = false;
                result.SetActive(false);
            }
        }

        if (m_IfEff) {
            m_EffTimeGo += Time.deltaTime;
            if (m_EffTimeGo > m_EffTime) {
                m_EffTimeGo = 0;
                m_IfEff = false;

                EndPositionBonus();

                m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);//设置弹出界面背景图片的不透明度 0.8
            }
        }
        if (m_IfEffSound) {
            m_EffTimeSoundGo += Time.deltaTime;
            if (m_EffTimeSoundGo > m_EffTimeSound) {
                m_EffTimeSoundGo = 0;
                m_IfEffSound = false;
                // Hands over to the m_IfEff stage. The coin event fires once here, and
                // EndPositionBonus follows about 2 s later.
                m_IfEff = true;

                m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);//设置弹出界面背景图片的不透明度 0.2

                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdminFloat, m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonus.ToString(), "0");
            }
        }
        if (m_IfEffSound0) {
            m_EffTimeSoundGo0 += Time.deltaTime;
            if (m_EffTimeSoundGo0 > m_EffTimeSound0) {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;

                // Type "2" uses one result overlay that shows the whole bonus, instead of a worm
                // on each position.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "2") {
                    IconAdnimWormEff[0].SetActive(true);

                    IconAdnimWormLab.text = "$ " + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonus.ToString("n0");

                    initSoundEff2();
                    PlayDiamondStartEff2();

                    m_IfEffSound00 = true;

                    resultBox.enabled = true;
                    result.SetActive(true);
                }
                else {
                    // Picks the IconAdnimWorm element by bonus type: "0" gives 0, "1" gives 1, "3"
                    // gives 2, and so on up to "9", which gives 8. Any other value creates no
                    // worm, but the chain still goes on to the payout stage.
                    for (int i = 0; i < m_pos.Count; i++) {
                        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_pos[i]);
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "0") {
                            CreatePositionBonusSonWorm(pos, 0);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "1") {
                            CreatePositionBonusSonWorm(pos, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "3") {
                            CreatePositionBonusSonWorm(pos, 2);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "4") {
                            CreatePositionBonusSonWorm(pos, 3);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "5") {
                            CreatePositionBonusSonWorm(pos, 4);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "6") {
                            CreatePositionBonusSonWorm(pos, 5);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "7") {
                            CreatePositionBonusSonWorm(pos, 6);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "8") {
                            CreatePositionBonusSonWorm(pos, 7);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "9") {
                            CreatePositionBonusSonWorm(pos, 8);
                        }
                    }
                    m_IfEffSound = true;
                }
            }
        }
    }

    //跳过行驶
    void OnClickFast() {
        // Sets elapsed to the threshold, so the next Update adds deltaTime, passes the > check and
        // runs stage 0 at once instead of waiting the rest of the 2 s. This only matters while
        // m_IfEffSound0 is still set.
        m_EffTimeSoundGo0 = m_EffTimeSound0;
        FastEnd.SetActive(false);
    }
    void OnClickEnd() {
        // Ends the 4 s wait the same way. The check there is >=, so the next frame fires it.
        m_EffTimeSoundGo00 = m_EffTimeSound00;
        resultBox.enabled = false;
        result.SetActive(false);
    }
    /// <summary>
    /// Collect for type "2". It does the same things as the automatic payout: lowers the backdrop
    /// alpha, starts the 2 s end wait and sends the coin event.
    /// </summary>
    void OnClickCollect0() {
        StopDiamondStartEff2();

        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);//设置弹出界面背景图片的不透明度 0.2
        IconAdnimWormEffBtn[0].SetActive(false);
        m_IfEff = true;

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdminFloat, m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonus.ToString(), "0");
    }

    //初始化
    public void Init(GameObject father) {
        safeUseDB();

        initSoundEff();

        // Starts the first 2 s stage. OnClickFast can cut it short through the FastEnd button that
        // is shown next.
        m_IfEffSound0 = true;

        FastEnd.SetActive(true);

        m_pos = m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusPos;
        for (int i = 0; i < m_pos.Count; i++) {
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_pos[i]);//真实坐标

            CreatePositionBonusSonWormAnim(pos);

            // Type "2" shows its total later on IconAdnimWormLab, so no label is made for each
            // position.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "2") {
                CreatePositionBonusSonWormLab(pos);
            }
        }

        m_Father = father;

        PlayDiamondStartEff();
    }
    //钱
    void CreatePositionBonusSonWormLab(Vector3 pos) {
        GameObject prefab = (GameObject)Instantiate(IconAdnimWormLab2);
        prefab.transform.parent = transform;
        // Places the label 37 units lower in y and 11 lower in z than the icon position.
        prefab.transform.localPosition = new Vector3(pos.x, pos.y - 37, pos.z - 11);
        prefab.transform.localScale = new Vector3(34, 34, 1);

        // Shows two decimals only when the amount has a fractional part. For example, 12.5 leaves
        // 0.5 after the cast, so it shows "$12.50", while 12.0 leaves 0 and shows "$12".
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne > 0.0f) {
            prefab.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n2");
        }
        else {
            prefab.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n0");
        }
    }
    //转圈
    void CreatePositionBonusSonWormAnim(Vector3 pos) {
        GameObject prefab = (GameObject)Instantiate(IconAdnimWormAnim);
        prefab.name = "PositionBonusSon";
        prefab.transform.parent = transform;
        prefab.transform.localPosition = pos;
        prefab.transform.localScale = new Vector3(1, 1, 1);

        prefab.SetActive(true);
    }

    void CreatePositionBonusSonWorm(Vector3 pos, int index) {
        GameObject prefab = (GameObject)Instantiate(IconAdnimWorm[index]);
        prefab.name = "PositionBonusSon";
        prefab.transform.parent = transform;
        prefab.transform.localPosition = pos;
        prefab.transform.localScale = new Vector3(1, 1, 1);

        prefab.SetActive(true);

        m_PositionBonusEffList.Add(prefab);
    }

    void EndPositionBonus() {
        for (int i = 0; i < m_PositionBonusEffList.Count; i++) {
            Destroy(m_PositionBonusEffList[i].gameObject);
        }
        m_PositionBonusEffList.Clear();
        // The parent must have been stored by Init, or this call fails.
        m_Father.SendMessage("EndPositionBonus");
    }

    AudioClip m_Audio;
    AudioSource m_Source;
    void initSoundEff() {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // If the mission's resource pack has no "PositionBonusSound" clip, m_Audio is left null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "PositionBonusSound") != null) {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "PositionBonusSound");
        }
        else {
            m_Audio = null;
        }
    }
    void PlayDiamondStartEff() {
        // Plays only when the effect setting is non-zero. Otherwise m_Source keeps its earlier
        // value, which is null on first use, so StopDiamondStartEff does nothing.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    void StopDiamondStartEff() {
        if (m_Source != null && m_Source.isPlaying) {
            m_Source.Stop();
        }
    }

    AudioClip m_Audio2;
    AudioSource m_Source2;
    void initSoundEff2() {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "PositionBonusSound2") != null) {
            m_Audio2 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "PositionBonusSound2");
        }
        else {
            m_Audio2 = null;
        }
    }
    void PlayDiamondStartEff2() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_Source2 = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio2, false);
        }
    }
    void StopDiamondStartEff2() {
        if (m_Source2 != null && m_Source2.isPlaying) {
            m_Source2.Stop();
        }
    }
}
