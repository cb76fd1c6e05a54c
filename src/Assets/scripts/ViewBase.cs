/*
 * Base class for view scripts. It caches one ControlManager, found by the "ControlManager" tag, in
 * a static field shared by all views, and it wraps handler registration with the central event
 * manager. Both the property and safeUseDB fill the cache lazily. If no tagged object exists they
 * log a message and leave the cache null, so the next access searches again.
 */
using System;
using UnityEngine;

public class ViewBase : MonoBehaviour
{
    void Start()
    {
        safeUseDB();
    }

    private static ControlManager m_mControlMgr = null;

    /// <summary>
    /// 获取控制中心
    /// </summary>
    public static ControlManager m_ControlMgr
    {
        get
        {
            if (m_mControlMgr == null)
            {
                GameObject _mControlMgrObj = GameObject.FindGameObjectWithTag("ControlManager");
                if (_mControlMgrObj == null)
                {
                    Debuger.Log("无法找到对象");
                }
                else
                {
                    m_mControlMgr = _mControlMgrObj.GetComponent<ControlManager>();
                }
            }
            return m_mControlMgr;
        }
    }

    protected void safeUseDB()
    {
        if (m_mControlMgr == null)
        {
            GameObject _mControlMgrObj = GameObject.FindGameObjectWithTag("ControlManager");
            if (_mControlMgrObj == null)
            {
                Debuger.Log("无法找到对象");
            }
            else
            {
                m_mControlMgr = _mControlMgrObj.GetComponent<ControlManager>();
            }
        }
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <returns><c>true</c>,注册成功, <c>false</c>注册失败 .</returns>
    /// <param name="EventObj">事件对象 </param>
    protected bool RegisterEventHandle(EM_GAMEEVENT EventId, EventHandler EventObj)
    {
        safeUseDB();
        // Registers nothing and returns false when the event manager or the handler is null.
        if (m_ControlMgr.m_EventMgr != null && EventObj != null)
        {
            m_ControlMgr.m_EventMgr.RegisterEvent(EventId, EventObj);
            return true;
        }
        else
        {
            return false;
        }
    }

    //解册事件
    protected bool UnregisterObjEvent(EventHandler EventObj)
    {
        safeUseDB();
        // Removes the handler from every event it was registered for, and returns false if the
        // handler, the manager or its event manager is null.
        if (EventObj != null && m_ControlMgr != null && m_ControlMgr.m_EventMgr != null)
        {
            m_ControlMgr.m_EventMgr.UnregisterObjForAllEvent(EventObj);
            return true;
        }
        else
        {
            return false;
        }
    }
}
