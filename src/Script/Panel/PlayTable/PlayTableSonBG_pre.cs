/*
 * Background behind the play table: it loads its image from the current mission's resource pack,
 * runs BGAlpha forward or backward on request, and alternately calls OnEndPlayTableStart and
 * OnEndPlayTableEnd on the panel set through F_InitPlayTableFather.
 */
using UnityEngine;

public class PlayTableSonBG_pre : ViewBase
{
    public UISprite BGImg;
    public TweenAlpha BGAlpha;
    private bool m_PlayTableStart = false;
    private GameObject m_PlayTable;
    void Update()
    {
        // Alpha is forced to 0.7 every frame, overriding any other change to the sprite's alpha.
        BGImg.alpha = 0.7f;
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    public void F_InitPlayTable(string BG, string IconId)
    {
        safeUseDB();
        string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        //获取图片
        Texture2D TempUITexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(name, BG);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGImg, BG, TempUITexture, "AllPngWH", IconId);
        BGImg.transform.localScale = new Vector3(1072,596,1);
    }

    public void F_InitPlayTableFather(GameObject Obj)
    {
        m_PlayTable = Obj;
    } 

    public void OnClickPlayTable()
    {
        BGAlpha.Play(true);
    }

    /// <summary>
    /// Alternates on each call, so the first call shows the table and the next tears it down;
    /// m_PlayTable must already be set.
    /// </summary>
    void OnEndPlayTable()
    {
        if (!m_PlayTableStart)
        {
            m_PlayTableStart = true;
            m_PlayTable.GetComponent<PlayTablePanel_pre>().OnEndPlayTableStart();
        }
        else
        {
            m_PlayTableStart = false;
            m_PlayTable.GetComponent<PlayTablePanel_pre>().OnEndPlayTableEnd();
           
        }
    }

    public void OnClickBackToGame()
    {
    
        BGAlpha.Play(false);
    }
}
