/*
 * On Awake, fills PicMatwrial's _MainTex and _MainTexAlpha from the current mission's resource
 * pack, using PicName and PicName plus "al", for example "coin" and "coinal".
 */
using UnityEngine;

/// <summary>
/// 粒子效果特殊图标控制器
/// </summary>
public class ParticleHelper : ViewBase
{
    public string PicName ;
    public Material PicMatwrial ;

    private string PicNameAlpha = string.Empty;

    private void Awake()
    {
        // safeUseDB runs before m_ControlMgr is read.
        safeUseDB();
        string levelName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D load = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(levelName, PicName);
        if (load != null)
        {
            PicMatwrial.SetTexture("_MainTex",load);
            PicNameAlpha = PicName + "al";
            load = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(levelName, PicNameAlpha);
            PicMatwrial.SetTexture("_MainTexAlpha", load);
        }
    }

    void Update()
    {
        
    }

}
