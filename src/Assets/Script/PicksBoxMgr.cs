/*
 * Runs a pick-the-box mini-game from the redouble DB. Start lays out one box per ContentInfo
 * entry, then reads the open limit and the score list for scene 1. A click opens the box with the
 * score at the current open count, adds it to the gold total and locks clicks. Update unlocks
 * after 0.2 s, refreshes both panels and counts the open. Once opens exceed the limit, another
 * short wait sends miniGameEnd and reveals the rest with the following scores.
 */
using UnityEngine;
using System.Collections.Generic;

public class PicksBoxMgr : ViewBase {

    public GameObject SelBoxPre;

    public LastPicksNum_pre PicksNumPanel;

    public GameInfo_pre ScorePanel;
    //共显示
    private int m_ShowItemNum;
    //目前打开次数
    private int m_OpenTime = 0;
    //可打开次数
    private int m_CanOpenTime;
    //倒计时关闭
    private bool m_isCanEndGame = false;

    private int m_GetGoldNum;

    private RedoubleDB.SelectLimtMiniGame m_GameInfo;
    //倒数变量
    private float m_waitCount = 0;
    //触发倒数时间
    private float m_waitMax = 0.2F;
    //倍数数据
    private List<int> m_Score;

	// Use this for initialization
	void Start () {
        
        safeUseDB();
        m_GameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos;
        if (m_GameInfo != null)
        {
            m_ShowItemNum = m_GameInfo.ContentInfo.Count;
            GetCanShowBox();
        }
        m_CanOpenTime = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GEtGameEndInfoByScence(1);
        m_Score = m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetGameNumInfoByScence(1);
	}

    private bool m_isCanSelOther=true;
    

    void Update()
    {
        if (!this.m_isCanSelOther) {
            m_waitCount += Time.deltaTime;
            if (m_waitCount >= m_waitMax) {
                m_waitCount = 0;
                this.m_isCanSelOther = true;
                PicksNumPanel.F_checkDateChange();
                ScorePanel.F_ChangeToValue(this.m_GetGoldNum);
                m_OpenTime++;
                // Example: with a limit of 3, the fourth processed open (m_OpenTime 4) starts the
                // end wait, and askOpenOther ignores clicks during it.
                if (m_OpenTime > m_CanOpenTime) {
                    m_isCanEndGame = true;
                }
            }
        }

        if (this.m_isCanEndGame)
        {
            m_waitCount += Time.deltaTime;
            if (m_waitCount >= m_waitMax)
            {   
                this.m_isCanEndGame = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameEnd, null, null);
                this.OpenAllCloseBox();
            }
        }

        
    }

    void OpenAllCloseBox()
    {
        for (int i = 0; i < this.m_canSelBox.Count; i++)
        {
            if (!m_canSelBox[i].V_IsOpen)
            {
                // Each unopened box takes the next m_Score entry by open count, so the list must
                // be long enough to cover every box.
                m_canSelBox[i].F_GameEnd(this.m_Score[m_OpenTime]);
                m_OpenTime++;
            }
        }
    }


    private List<PickBox_pre> m_canSelBox = new List<PickBox_pre>();
    /// <summary>
    /// 得到可显示框
    /// </summary>
    void GetCanShowBox()
    { 
           //任意显示条数dll
        for (int i = 0; i < m_ShowItemNum; i++)
        {
            CreateBox(i);
        }
        
    }

    string GetRandomCover(int i) {
        string coverName = m_GameInfo.CovertImgList[i];
        return coverName;
    }

    void CreateBox(int index) {
        Vector2 showInfo = m_GameInfo.ContentInfo[index];
        GameObject cloneObj = (GameObject)Instantiate(SelBoxPre);
        cloneObj.name = "selBox_"+index;
        cloneObj.transform.parent = this.transform;
        // Z is -index, giving each later box a more negative depth.
        cloneObj.transform.localPosition = new Vector3(showInfo.x,showInfo.y,-1*index);
        cloneObj.transform.localScale = new Vector3(1, 1, 1);
        PickBox_pre cloneScr = cloneObj.GetComponent<PickBox_pre>();
        if (cloneScr != null)
        {
            // The cover comes from CovertImgList at the same index, so that list needs an entry
            // for every ContentInfo position. Every box shares CovertImgSize.
            cloneScr.F_InitSelBox(GetRandomCover(index),m_GameInfo.CovertImgSize.x,m_GameInfo.CovertImgSize.y,index);
            m_canSelBox.Add(cloneScr);
        }
        else { 
        //错误日志
            Debug.LogError("创建小游戏可点击btn时无法找到指定脚本！");
        }
    }

    /// <summary>
    /// 接受点击按钮信息
    /// </summary>
    void askOpenOther(int Index)
    {
        if (!m_isCanEndGame)
        {
            if (m_isCanSelOther)
            {
                m_isCanSelOther = false;
                // The score depends on how many opens came before, not on which box was clicked.
                m_canSelBox[Index].F_OpenItem(this.m_Score[m_OpenTime]);
                m_GetGoldNum += this.m_Score[m_OpenTime];
            }
       }
    }
}
