/*
 * Shows the remaining free-pick count on a label whose position, size and color come from the
 * game-position data. Start loads the count, and each F_checkDateChange call lowers it by one.
 * F_ShowLastPickNum writes any text directly and leaves the count alone.
 */
using UnityEngine;

public class LastPicksNum_pre : ViewBase {
    /// <summary>
    /// 剩余的免费次数
    /// </summary>
    public UILabel LastPicksLab;
    Vector2 m_labPos;
    int m_CanPicksNum;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        m_labPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrInfo;
        LastPicksLab.color = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrInfoColor;

        LastPicksLab.transform.localScale = new Vector3(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrLabSize.x,
                                                                      m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.ErrLabSize.y, 1f);
        LastPicksLab.transform.localPosition = new Vector3(m_labPos.x, m_labPos.y, -1);
        m_CanPicksNum = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GEtGameEndInfoByScence(1);
        // Start shows one more than the stored value: a stored 3 shows 4, and four later
        // F_checkDateChange calls show 3, 2, 1 and 0.
        m_CanPicksNum++;
        ShowInfo();
    }

    public void F_checkDateChange()
    {
        m_CanPicksNum--;
        // Once the count drops below zero, the label keeps its last shown value.
        if (m_CanPicksNum > -1)
        {
            ShowInfo();
        }
    }
    void ShowInfo()
    {
        LastPicksLab.text = m_CanPicksNum.ToString();
    }
    public void F_ShowLastPickNum(string num)
    {
        LastPicksLab.text = num;
    }
}
