/*
 * Places two error markers for the Redouble game at positions stored in RedoubleDB and keeps them
 * hidden until F_checkDateChange finds errors. An error count of 1 shows the first marker, and 2
 * or more shows both. Nothing in this class hides them again.
 */
using UnityEngine;

public class GameErr_pre : ViewBase
{
    //显示错误信息2张图
    public UISprite err1;
    public UISprite err2;

    Vector2 m_err1;
    Vector2 m_err2;
    string m_errImgName = "over";
    void Start()
    {
        safeUseDB();
        //从DB重获取位置信息
        m_err1 = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.Err1;
        m_err2 = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.Err2;


        initErrInfo();
    }
    void initErrInfo()
    {
        err1.transform.localPosition = new Vector3(m_err1.x, m_err1.y, err1.transform.localPosition.z);
        err1.spriteName = m_errImgName;
        err1.MakePixelPerfect();
        // Hidden only after MakePixelPerfect, so the marker already has its final size when
        // revealed.
        err1.enabled = false;
        err2.transform.localPosition = new Vector3(m_err2.x, m_err2.y, err1.transform.localPosition.z);
        err2.spriteName = m_errImgName;
        err2.MakePixelPerfect();
        err2.enabled = false;

    }
    /// <summary>
    /// 检查错误信息图片是否显示
    /// </summary>
    public void F_checkDateChange()
    {
        // Example: an error count of 1 enables err1 only; 2 enables err1 and err2.
        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetErrNum > 0)
        {
            err1.enabled = true;
        }

        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetErrNum > 1)
        {
            err2.enabled = true;
        }

    }
}
