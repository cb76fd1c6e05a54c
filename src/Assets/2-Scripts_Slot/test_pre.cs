/*
 * Leaves this scene for "Game": directly when IfIcon is set, otherwise only after the resource
 * pack named by PackName and PackPath has loaded.
 */
using UnityEngine;

public class test_pre : ViewBase
{
    // Use this for initialization
    void Start()
    {
        safeUseDB();

        if (m_ControlMgr.m_DBMgr.IfIcon)
        {
            m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, m_ControlMgr.m_DBMgr.IfIcon, true);
        }
        else
        {
            //加载资源包
            m_ControlMgr.m_ResHelper.F_LoadResPack(m_ControlMgr.m_DBMgr.PackName, m_ControlMgr.m_DBMgr.PackPath, gameObject, "LoadResFinsh_CallBack", false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Named to F_LoadResPack as the callback; makes the same scene change as the direct path.
    /// </summary>
    void LoadResFinsh_CallBack(string xml)
    {
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, m_ControlMgr.m_DBMgr.IfIcon, true);
    }
}
