/*
 * Shows a tip for either the wild or the double prop, chosen by the parameter, with a checkbox
 * sprite the player can toggle. On close, a checked box sets the matching settings flag from 0 to
 * 1, and the alert returns Cancel.
 */
using UnityEngine;
public class PropTips_pre : ViewBase, AlertHandler {
    public GameObject WildObj;
    public GameObject DoubleObj;
    public UISprite WildYes;
    public UISprite DoubleYes;
    private int m_PropTypeIndex;
    void Start() { }
    void Update() { }
    public void F_ShowAlert(string Parameter) {
        // Only "0" and "1" are recognised. Any other value shows neither object and leaves the
        // index at its default of 0, so closing then reads the wild checkbox.
        if (Parameter == "0") {
            m_PropTypeIndex = 0;
            WildObj.SetActive(true);
        }
        else if (Parameter == "1") {
            m_PropTypeIndex = 1;
            DoubleObj.SetActive(true);
        }
    }
    public void F_ClosedAlert() {
        OnClickClose();
    }
    private void OnClickShow() {
        if (m_PropTypeIndex == 0) {
            if (WildYes.enabled) {
                WildYes.enabled = false;
            }
            else {
                WildYes.enabled = true;
            }
        }
        else if (m_PropTypeIndex == 1) {
            if (DoubleYes.enabled) {
                DoubleYes.enabled = false;
            }
            else {
                DoubleYes.enabled = true;
            }
        }
    }
    private void OnClickClose() {
        if (m_PropTypeIndex == 0) {
            if (WildYes.enabled)
            {
                // The flag only moves from 0 to 1 here; unchecking the box never clears it.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips == 0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips = 1;
                }
            }
        }
        else if (m_PropTypeIndex == 1) {
            if (DoubleYes.enabled) {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips == 0) {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips = 1;
                }
            }
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, "", "");
    }


}
