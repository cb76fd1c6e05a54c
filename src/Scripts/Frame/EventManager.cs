/*
 * Keeps a list of handlers for each event id and calls each one when the event is sent.
 * Registration turns the enum into an int key and refuses null handlers and handlers already
 * listed; UnregisterEvent removes a single entry. SendEvent passes the event id and up to two
 * strings to HandleEventMsg in registration order, and unknown ids are ignored. Every level load
 * empties the whole table, so handlers must register again in each scene.
 */
using UnityEngine;
using System.Collections.Generic;

//控制器结构体，k=目标的event值，v=接收event的控制器列表
public class EventManager : MonoBehaviour
{

    //*事件列表
    //Event id值   同一Event id 在的所有Event  
    private Dictionary<int, List<EventHandler>> m_EventList = new Dictionary<int, List<EventHandler>>();

    void Start()
    {
       
    }

    void OnLevelWasLoaded(int level)
    {
        CleanAllHandle();
    }

    /// <summary>
    /// Returns false for null or for a handler already listed under this id. The first registration
    /// for an id creates its list.
    /// </summary>
    public bool RegisterEvent(EM_GAMEEVENT eventId, EventHandler obj)
    {
        if (obj == null)
        {
            Debug.Log("Register obj is null");
            return false;
        }

        int evId = (int)eventId;
        if (m_EventList.ContainsKey(evId))
        {
            //search the list
            if (FindSameObj(evId, obj) == -1)
            {
                m_EventList[evId].Add(obj);
            }
            else
            {
                Debuger.Log( "插入已经拥有的事件,event id = " + evId);
                return false;
            }
        }
        else
        {
            m_EventList.Add(evId, new List<EventHandler>());
            m_EventList[evId].Add(obj);
        }
        return true;
    }


    /// <summary>
    /// Returns true only when the handler was found and removed; emptied lists stay in the table.
    /// </summary>
    public bool UnregisterEvent(EM_GAMEEVENT eventId, EventHandler obj)
    {
        if (obj == null)
        {
            return false;
        }

        int evId = (int)eventId;
        if (m_EventList.ContainsKey(evId))
        {
            int pos = FindSameObj(evId, obj);
            if (pos == -1)
            {
                return false;
            }

            m_EventList[evId].RemoveAt(pos);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Always returns true for a non-null handler, whether or not anything was removed.
    /// </summary>
    public bool UnregisterObjForAllEvent(EventHandler obj)
    {
        if (obj == null)
        {
            return false;
        }

        foreach (KeyValuePair<int, List<EventHandler>> i in m_EventList)
        {
            for (int j = 0; j < i.Value.Count; j++)
            {
                if (i.Value[j] == obj)
                {
                    i.Value.Remove(i.Value[j]);
                }
            }
        }
        return true;
    }

    //接口
    public void SendEvent(EM_GAMEEVENT eventId, string Parameter1 = null, string Parameter2 = null)
    {
        Debuger.LogWarning( "SendEvent:" + eventId);
        int evid = (int)eventId;
        if (m_EventList.ContainsKey(evid))
        {
            // Count is read on every pass, so handlers added to this id during dispatch are also
            // called.
            for (int i = 0; i < m_EventList[evid].Count; ++i)
            {
                m_EventList[evid][i].HandleEventMsg(eventId, Parameter1, Parameter2);
            }
        }
    }

    private int FindSameObj(int evId, EventHandler s)
    {
        for (int i = 0; i < m_EventList[evId].Count; i++)
        {
            if (m_EventList[evId][i] == s)
            {
                return i;
            }
        }

        return -1;
    }

    //清除所有event
    private void CleanAllHandle()
    {
        foreach (KeyValuePair<int, List<EventHandler>> pair in m_EventList)
        {
            pair.Value.Clear();
        }

        m_EventList.Clear();
    }
}
