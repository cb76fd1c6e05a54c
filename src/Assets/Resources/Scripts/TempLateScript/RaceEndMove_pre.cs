/*
 * Toggles a checkmark sprite that mirrors RaceDB's V_IfSendMeResule flag: Start shows the stored
 * value, and each click flips the sprite and writes the new state back.
 */
using UnityEngine;

public class RaceEndMove_pre : ViewBase {

    public UISprite YesSellect;

	// Use this for initialization
    void Start()
    {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule)
        {
            YesSellect.enabled = true;
        }
        else
        {
            YesSellect.enabled = false;
        }
    }

    void Update()
    {
    }

    void OnClickSend()
    {
        YesSellect.enabled = !YesSellect.enabled;
        m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule = YesSellect.enabled;
    }
}
