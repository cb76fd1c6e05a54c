/*
 * Shows a reward popup with a timed auto-close, and pays out the reward when it closes.
 * F_ShowAlert fills the three labels from slotsDB and picks the button art name. Start then loads
 * the current mission's textures and schedules OnClickGoto after 10 seconds. Escape, a click or
 * that timer all end in OnClickClose. OnClickClose uses the label text to decide whether to add
 * coins or acknowledge free spins, re-enables spinning and releases the alert.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveBarWinStep_Pre : ViewBase,AlertHandler,EventHandler {
    public UISprite BG;
    public UISprite ButtonBG;
    public UILabel label1;
    public UILabel label2;
    public UILabel label3;
    /// <summary>
    /// Written by F_ShowAlert and read by InitBG, so the button art depends on F_ShowAlert having
    /// run before Start; it stays empty when the parameter matches no case.
    /// </summary>
    string ButtonBGName=string.Empty;    
    // Use this for initialization
    static Dictionary<string, int> bx;
    void Start () {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitBG();
        // Closes the popup on its own 10 seconds after it opens if nobody dismisses it first.
        Invoke("OnClickGoto", 10);
	}
    
    /// <summary>
    /// Both images come from the resource pack of the mission that is playing now, so each mission
    /// can supply its own popup art under the same content names.
    /// </summary>
    void InitBG()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;         
        string ContentName = "WinStepBG";
        Texture2D t1 = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, ContentName);        
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BG, ContentName, t1, "AllPngWH",string.Empty);
        // The atlas swap changes the image, so the sprite is resized to the new texture's native
        // pixel size.
        BG.MakePixelPerfect();
            
         // Reuses the same local for the second texture, the name F_ShowAlert chose, either the
         // coins or the free spins button art.
         ContentName = ButtonBGName;
         t1 = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, ContentName);        
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ButtonBG, ContentName, t1, "AllPngWH",string.Empty);
        ButtonBG.MakePixelPerfect();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    /// <summary>
    /// Odd parameters "1", "3" and "5" set a coin reward and even "2" and "4" set a free spin
    /// reward; any other value leaves the labels as they were. Values are read at call time, e.g.
    /// RewardCoins 1234567 formatted "n0" shows "1,234,567" under a culture that groups with
    /// commas.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {        
        switch (Parameter)
        {
            case "1":
                label1.text = "You Earned";
                label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                label3.text = "Coins";
                ButtonBGName = "WinStepCoinsBG";
                break;
            case "2":
                label1.text = "You Earned";
                label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinNum.ToString();
                label3.text = "Free Spins";
                ButtonBGName = "WinStepStartBG";
                break;
            case "3":
                label1.text = "You Earned";
                label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                label3.text = "Coins";
                ButtonBGName = "WinStepCoinsBG";
                break;
            case "4":
                label1.text = "You Earned";
                label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinNum.ToString();
                label3.text = "Free Spins";
                ButtonBGName = "WinStepStartBG";
                break;
            case "5":
                label1.text = "You Earned";
                label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                label3.text = "Coins";
                ButtonBGName = "WinStepCoinsBG";
                break;
        }
    }
    /// <summary>
    /// Branches on label3's text as set by F_ShowAlert, so renaming those label strings changes
    /// which payout runs; the coin path sends the raw RewardCoins number with "false".
    /// </summary>
    public void OnClickClose()
    {
        // Cleared on every close, whichever reward was shown.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        if (label3.text == "Coins")
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), "false");
        }
        else if (label3.text == "Free Spins")
        {
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
            // The flag is cleared before the event goes out, so AddRank "3" is sent once per time
            // the flag is set.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3", null);
            }
        }
        // Every close path ends by allowing spins again, unregistering this handler and setting
        // the forgo return value.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);

    }
    /// <summary>
    /// Target of the 10-second Invoke in Start; it closes exactly as a manual close does.
    /// </summary>
    void OnClickGoto()
    {
        OnClickClose();
    }


    
}
