/*
 * One item of the play table carousel: it loads background, End, Left and Right images for the
 * current mission, turns its three button objects on or off, and forwards button clicks as
 * messages to its parent (Right, Left) or grandparent (back).
 */
using UnityEngine;

public class PlayTableSon_pre : ViewBase
{
    public UISprite BGImg;
    public UISprite LeftImg;
    public UISprite RightImg;
    public UISprite EndImg;
    public GameObject LeftObj;
    public GameObject RightObj;
    public GameObject EndObj;
    /// <summary>
    /// 初始化面板
    /// </summary>
    /// 

    public void F_InitPlayTable(string BG, string End, string Left, string Right, string IconId)
    {
        safeUseDB();
        // Each texture is looked up by the current mission name plus the given file name; when
        // built by PlayTablePanel_pre, IconId is the panel's m_BackGround, which the panel later
        // passes to F_DelResByTagetStr.
        string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        //获取图片
        Texture2D TempUITexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(name, BG);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGImg, BG, TempUITexture, "AllPngWH", IconId);

        TempUITexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(name, End);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(EndImg, End, TempUITexture, "AllPngWH", IconId);

        TempUITexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(name, Left);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(LeftImg, Left, TempUITexture, "AllPngWH", IconId);

        TempUITexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(name, Right);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(RightImg, Right, TempUITexture, "AllPngWH", IconId);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Only the three button objects are toggled; the item itself stays active or inactive as it
    /// was.
    /// </summary>
    public void ScenceTouchStop()
    {
        EndObj.SetActive(false);
        LeftObj.SetActive(false);
        RightObj.SetActive(false);
    }

    public void ScenceTouchStart()
    {
        EndObj.SetActive(true);
        LeftObj.SetActive(true);
        RightObj.SetActive(true);
    }

    //向右滑动的按钮
    void OnClickRight()
    {
        // The parent is ChildRoot when the panel builds the item; the left button sends
        // ChangeUpGroup the same way.
        this.transform.parent.SendMessage("ChangeNextGroup");
    }

    //向左滑动的按钮
    void OnClickLeft()
    {
        this.transform.parent.SendMessage("ChangeUpGroup");
    }

    //返回游戏
    void OnClickBackToGame()
    {
        // Goes two levels up, where PlayTablePanel_pre defines a handler with this name.
        this.transform.parent.parent.SendMessage("OnClickBackToGame");
    }

    //3-可视化、显示图标
    public void ShowGroupMission()
    {
        // Shows or hides the whole item, buttons included; the panel uses this to keep only a
        // window of neighbours active.
        this.gameObject.SetActive(true);
    }
    //3-可视化、隐藏图标
    public void HideGroupMission()
    {
        this.gameObject.SetActive(false);
    }
}
