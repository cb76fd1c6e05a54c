/*
 * Asks the player to confirm quitting. When the 777 video data is enabled and its image already
 * exists under Quit/, a promotional quit screen is shown; otherwise the plain one. Yes exits the
 * app, download opens the store URL, and close or Esc unregisters events, frees the "Quit" atlas
 * resources and returns forgo.
 */
using System;
using UnityEngine;
public class QuitConfirm_pre : ViewBase, AlertHandler, EventHandler {
    public GameObject OldQuit;
    public GameObject NewQuit;
    public UISprite QuitBackImg;
    public void F_ShowAlert(string Parameter) { }
    void Start() {
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // The path is "Quit/" followed by CalculateMD5Hash of the 777 image value; it is built
        // even when the promotion is off.
        string m_TmpPath="Quit/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_777Img);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_If777 && m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_TmpPath)) {
            Texture2D m_Img = null;
            m_Img = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_TmpPath);
            // The image is registered under the "Quit" tag, which OnClickClose deletes.
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(QuitBackImg, m_TmpPath, m_Img, "AllPngWH", "Quit");
            this.QuitBackImg.MakePixelPerfect();
            this.NewQuit.SetActive(true);
        }
        else {
            this.OldQuit.SetActive(true);
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.EscCloseAlert) {
            OnClickClose();
        }
    }
    public void F_ClosedAlert() {
        safeUseDB();
        OnClickClose();
    }

    private void OnClickYes()
    {
        m_ControlMgr.m_PhoneHelper.OutApp();
    }

    private void OnClickDownLoad()
    {
        m_ControlMgr.m_PhoneHelper.F_GotoGolgleShop(m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Url777);
    }

    private void OnClickClose()
    {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Quit", true);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,"","");
    }
}
