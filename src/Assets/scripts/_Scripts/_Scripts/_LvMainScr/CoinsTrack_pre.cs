/*
 * A panel that lists coin gains. OnClickTrack toggles the Father panel and calls F_GetCoinsTrack
 * only when opening it. The CoinsTrack event then fills the paired title and value labels from
 * V_CoinsTrackList, and StartSpin hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinsTrack_pre : ViewBase, EventHandler
{
    public GameObject Father;
    public List<UILabel> m_TrackTitleLab;
    public List<UILabel> m_TrackValueLab;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CoinsTrack, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.CoinsTrack:
                {
                    // Clears every row first, so rows left over from a longer earlier list
                    // disappear. m_TrackValueLab needs at least as many labels as m_TrackTitleLab.
                    for (int i = 0; i < m_TrackTitleLab.Count; i++)
                    {
                        m_TrackTitleLab[i].text = string.Empty;
                        m_TrackValueLab[i].text = string.Empty;
                    }
                    for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList.Count; i++)
                    {
                        // Entries beyond the label count are dropped, e.g. 7 entries on 5 labels
                        // show only the first 5.
                        if (i < m_TrackTitleLab.Count)
                        {
                            m_TrackTitleLab[i].text = m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList[i].m_CoinsTrackTitle;
                            // Value prefixed with "+" and grouped with "n0", e.g. 12500 becomes
                            // "+12,500" under a culture that groups with commas.
                            m_TrackValueLab[i].text = "+" + m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList[i].m_CoinsTrackValue.ToString("n0");
                        }
                    }
                }
                break;
            case EM_GAMEEVENT.StartSpin:
                {
                    if (Father.activeSelf)
                    {
                        Father.SetActive(false);
                    }

                }
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnClickClose()
    {
        Father.SetActive(false);
    }
    void OnClickTrack()
    {
        if (!Father.activeSelf)
        {
            Father.SetActive(true);
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCoinsTrack();
        }
        else
        {
            Father.SetActive(false);
        }
    }
}
