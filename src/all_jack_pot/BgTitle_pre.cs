/*
 * Loads a main title image plus one child title per comma-separated name, all from the current
 * mission's resource pack. After that it cycles through the children in Update, showing one child
 * every 20 seconds. InitBgTitle builds the children and turns the cycling on, and ChangeTitleList
 * switches which one is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgTitle_pre : ViewBase
{
    //标题图片
    public UISprite BGTitle;
    public GameObject BGTitleListPre;

    //当前播放的bg标题图片
    private string m_BgTitle;
    //所有背景图片标题
    private string[] m_BgTitleList;

    private bool m_StartMove = false;
    /// <summary>
    /// m_StartMoveGo starts equal to m_StartMoveAll, so the first Update after InitBgTitle switches
    /// titles at once instead of waiting 20 s.
    /// </summary>
    private float m_StartMoveAll = 20;
    private float m_StartMoveGo = 20;
    private int index;

    private List<GameObject> m_BGTitleList = new List<GameObject>();

    void Start()
    {
        safeUseDB();
        InitBgTitle();
    }

    void Update()
    {
        if (m_StartMove)
        {
            m_StartMoveGo += Time.deltaTime;
            if (m_StartMoveGo >= m_StartMoveAll)
            {
                m_StartMoveGo = 0;
                ChangeTitleList();
                // ChangeTitleList uses index before it advances, and the modulo wraps it, so three
                // names cycle 0, 1, 2, 0.
                index++;
                index = index % m_BgTitleList.Length;
            }
        }
    }
    /// <summary>
    /// 跳转title
    /// </summary>
    void ChangeTitleList()
    {
        // Nothing changes unless at least two titles exist and index is in range.
        if (m_BGTitleList.Count >= (index + 1) && m_BGTitleList.Count > 1)
        {
            for (int i = 0; i < m_BGTitleList.Count; i++)
            {
                m_BGTitleList[i].SetActive(false);
            }
            m_BGTitleList[index].SetActive(true);
        }
    }

    public void InitBgTitle()
    {
        m_BgTitle = m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle;                  //背景图片名字
        m_BgTitleList = m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitleList.Split(',');     //背景图片标题
        string name = m_BgTitle;
        string path = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D pTex2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(path, name);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGTitle, name, pTex2D, "AllPngWH");
        BGTitle.MakePixelPerfect();

        // Every child gets the same local position, so the titles overlap, and ChangeTitleList
        // shows them one at a time.
        for (int i = 0; i < m_BgTitleList.Length; i++)
        {
            GameObject temp = (GameObject)Instantiate(BGTitleListPre);
            temp.name = "BgTitle";
            temp.transform.localScale = new Vector3(1, 1, 1);
            temp.transform.parent = base.transform;
            temp.transform.localPosition = new Vector3(0, 380, -1);
            UISprite sprite = temp.GetComponent<UISprite>();
            name = m_BgTitleList[i];
            pTex2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(path, name);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(sprite, name, pTex2D, "AllPngWH");
            sprite.MakePixelPerfect();
            m_BGTitleList.Add(temp);
        }
        m_StartMove = true;
    }
}
