/*
 * Shows the spin bonus end panel. F_Init swaps in the back-to-game button image and the background
 * image from the mission pack, then writes the amount won. Start plays the bonus sound when
 * effects are on. OnClickEnd tells the parent that the result display is done.
 */
using UnityEngine;
using System.Collections;

public class SpinBonueEnd_pre : ViewBase
{
    public GameObject CloseBtn;
    public UISprite CloseBtnSprite;
    public UISprite BGSprite;
    public UILabel Lab_Score;

    Hashtable m_EndInfo;

    public AudioClip BonusSound;
    // Use this for initialization
    void Start() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSound, false);
        }
    }
    public void F_Init(long result = 0) {
        safeUseDB();
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        string tpName = "BackToGame";
        Texture2D img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, tpName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CloseBtnSprite, tpName, img, "AllPngWH", "SpinBonue");
        CloseBtnSprite.MakePixelPerfect();

        tpName = "EndSpinBonus";
        img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, tpName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGSprite, tpName, img, "AllPngWH", "SpinBonue");
        BGSprite.MakePixelPerfect();

        // A result of 0, the default, shows the first entry of v_SpinBonus[1] instead. 1234567
        // prints as 1,234,567 under an English culture.
        if (result != 0)
        {
            this.Lab_Score.text = result.ToString("n0");
        }
        else
        {
            Lab_Score.text = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0].ToString("n0");
        }
    }
    void OnClickEnd()
    {
        transform.parent.SendMessage("ResultInfoShowEnd");
    }
}
