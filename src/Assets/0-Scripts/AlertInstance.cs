/*
 * Instantiates the alert manager prefab under this object and, when an AlertManager component is
 * found in the new instance or its children, registers it on the shared control manager.
 */
using UnityEngine;

public class AlertInstance : ViewBase
{

    public GameObject m_AlertMgrPre;



    private void Awake()
    {
        safeUseDB();

        GameObject AlertMgrObj = (GameObject)Instantiate(m_AlertMgrPre);
        AlertMgrObj.transform.parent = this.transform;
        AlertManager Scr = AlertMgrObj.GetComponentInChildren<AlertManager>();
        if (Scr != null)
        {
            m_ControlMgr.m_AlertMgr = Scr;
        }
    }

    private void Update()
    {

    }
}
