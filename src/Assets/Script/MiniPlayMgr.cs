/*
 * Runs the box-picking phase of a mini-game from the GameData table, whose comma-separated strings
 * place the boxes and the score, multiplier and picks-left labels. Each click draws the next
 * configured value through F_GetGameSelNum, which also updates the score, multiplier text and
 * picks left. BoxOpenRealy counts each finished open. When enough opens finish, Update waits
 * briefly and reveals the remaining boxes. A second later it animates the multiplier, whose
 * callback shows the total reward and raises miniGameEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 小游戏播放期间管理器，负责展示，播放，交互
/// </summary>
public class MiniPlayMgr : ViewBase {

    public UISprite Img_PlayBG;

    public GameObject SelectBox;

    public GameObject AllScorePre;

    public GameObject AddMutilPre;

    public GameObject LastStepPre;

    public bool ifTest = true;

    private EM_MiniGameType m_gameType;
    //小游戏存储容器
    private Hashtable m_gameInfo;
    //点击容器
    private List<PlayGameClickBox_pre> m_clickBoxList = new List<PlayGameClickBox_pre>();

    private InfoGetScore_pre m_AllScoreScr;
    private InfoAddMulit_pre m_AddMutilScr;
    private InfoLastStep_pre m_LastStepScr;

    /// <summary>
    /// Locks out clicks from a click until BoxOpenRealy. It is not cleared once the last allowed
    /// open finishes, so no further boxes can be clicked after that.
    /// </summary>
    private bool m_IsBoxOpening = false;
    //翻开次数
    private int m_OpenTime = 0;
    //是否可以倒数关闭
    private bool m_isCanEndGame = false;
    //倒数变量
    private float m_waitCount = 0;
    private float m_MutilCount = 0;
    //触发倒数时间
    private float m_waitMax = 0.2F;

    private float m_MutilMax= 1F;

    /// <summary>
    /// Per-pick values in draw order: a plain integer is a score, M_n sets the multiplier text to
    /// xn, and P_n grants n extra picks.
    /// </summary>
    private string[] m_SelectNumList;
    //当前可选次数
    private int m_CanStep = 0;
    private int m_StartStep = 0;


    private int m_allScore = 0;
    private int m_selectScore = 0;
    /// <summary>
    /// m_SelectTime counts the values drawn, m_SelectMax is the pick limit raised by each P_ entry,
    /// and m_SelectAdd keeps the latest P_ bonus.
    /// </summary>
    private int m_SelectTime = 0;
    private int m_SelectMax = 0;
    private int m_SelectAdd = 0;

    private string m_lastStep = "0";
    private string m_addMulit = "x1";
    private string m_endAddMulit = "x1";

    /// <summary>
    /// Set when m_SelectTime reaches m_SelectMax. From then on plain values no longer add to
    /// m_allScore, including values drawn while revealing leftover boxes.
    /// </summary>
    private bool m_isPlayEnd = false;

    private bool m_isShowMulti = false;

    /// <summary>
    /// Filled by the label creators, which InitGameInterFace runs before CreateClickBox, so boxes
    /// receive these positions. A label absent from the config leaves its point at zero.
    /// </summary>
    private Vector2 m_mulPos;
    private Vector2 m_stepPos;
    private Vector2 m_scorePos;

    private bool m_IF16_9 = false;

    private float m_ScenceWidth;
    private float m_ScenceHigh;

    void Awake() {
        safeUseDB();
        string slotName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D BgTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(slotName, "MiniGame");
        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(Img_PlayBG, BgTex);

        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;
        // Example: 1024x768 gives 1.33 and sets m_IF16_9, so the label creators prefer the ...PosA
        // keys when they exist. 1280x720 gives 1.78 and uses the plain keys.
        if (m_ScenceWidth / m_ScenceHigh <= 1.65f) {
           
            m_IF16_9 = true;
        } 
    }

	void Start () {
        // m_gameInfo stays null until this runs, and every method below reads it, so
        // F_StartPlayMiniGame must come after Start.
        m_gameType = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameType;
        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;
    }

    
    void Update() {
        // Once m_waitMax (0.2 s) has passed after the final open, the leftover boxes are revealed
        // and the one-second multiplier wait begins. Each phase fires once because its flag is
        // cleared when it runs.
        if (m_isCanEndGame)
        {
            m_waitCount += Time.deltaTime;
            if (m_waitCount >= m_waitMax)
            {
                m_isCanEndGame = false;
                OpenAllCloseBox();
                m_isShowMulti = true;
                
            }
        }


        if (m_isShowMulti) {
            m_MutilCount += Time.deltaTime;
            if (m_MutilCount >= m_MutilMax) {
                m_isShowMulti = false;
                PlayAddMutilAnim();
            }

        }


    }

    void ShowGameInfo() {
        if (m_AllScoreScr != null) m_AllScoreScr.F_ChangeToValue(m_allScore);
        if (m_AddMutilScr != null) m_AddMutilScr.F_ChangeToValue(m_addMulit);
        if (m_LastStepScr != null) m_LastStepScr.F_ShowLastPickNum(m_lastStep);
    }

    /// <summary>
    /// Leftover boxes draw values in list order, and each reveal also counts as an open. These
    /// draws can still change m_addMulit, but the animation uses the m_endAddMulit captured
    /// earlier.
    /// </summary>
    void OpenAllCloseBox() {
        for (int i = 0; i < this.m_clickBoxList.Count; i++)
        {
            if (!m_clickBoxList[i].V_IsOpen) {
                int gameNum=F_GetGameSelNum();
                int addPick = GetAddPick();
                m_clickBoxList[i].F_GameEnd(gameNum,addPick);
                m_OpenTime++;
            }
        }
    }
#region 小游戏公共命令 

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void F_StartPlayMiniGame(){
        // Counts are parsed first because CreateLastStep shows m_StartStep. Labels come before
        // boxes because boxes receive the label positions. Every listed game type builds the same
        // boxes.
        InitPlayInfo();
        InitGameInterFace();
        switch (m_gameType){  
            case EM_MiniGameType.Selectlimit:
                CreateClickBox();
                break;
            case EM_MiniGameType.SelectSame:
                CreateClickBox();
                break;
            case EM_MiniGameType.SelectPickNum:
                CreateClickBox();
            break;
            case EM_MiniGameType.SelectMutli:
            CreateClickBox();
            break;
        }
    }
#endregion 小游戏公共命令结束
#region 泛用可点击的箱子游戏

    /// <summary>
    /// 创建选择框
    /// </summary>
    void CreateClickBox()
    {
        // The three keys are parallel lists. For example, "0,200", "0,0" and "1,0.8" make two
        // boxes, the second at (200,0,-1) scaled 0.8.
        string strs_PosX = m_gameInfo["PosXList"].ToString();
        string[] PosXList = strs_PosX.Split(',');
        string strs_PosY = m_gameInfo["PosYList"].ToString();
        string[] PosYList = strs_PosY.Split(',');

        string strs_PosZoom = m_gameInfo["CovertImgZoom"].ToString();
        string[] ZoomList = strs_PosZoom.Split(',');

        if (PosXList.Length!=PosYList.Length || PosYList.Length!=ZoomList.Length){
            Debug.LogError("小游戏配置信息有误，PosXList/PosYList/CovertImgZoom数量不一致");
            return;
        }
        float _x;
        float _y;
        float _zoom;
        for (int i = 0; i < PosXList.Length; i++) {
            _x = float.Parse(PosXList[i]);
            _y = float.Parse(PosYList[i]);
            _zoom = float.Parse(ZoomList[i]);

            GameObject cloneObj = (GameObject)Instantiate(SelectBox);
            cloneObj.name = "ClickBox_" + i;
            cloneObj.transform.parent = this.transform;
            // Z is -i, giving each later box a more negative depth than the one before.
            cloneObj.transform.localPosition = new Vector3(_x, _y, (-i));
            cloneObj.transform.localScale = new Vector3(_zoom, _zoom,1);

            PlayGameClickBox_pre cloneScr = cloneObj.GetComponent<PlayGameClickBox_pre>();
            if (cloneScr != null)
            {
                cloneScr.F_InitBoxInfo(i, m_mulPos, m_stepPos);
                this.m_clickBoxList.Add(cloneScr);
            }
        }
    }

    /// <summary>
    /// 收到点击box信号，开启一个box
    /// </summary>
    void ClickBoxReturnValue(int i)
    {
        Debuger.Log("点击一个boxId:"+i);
        // i indexes m_clickBoxList directly. The value is drawn at click time, so the order of
        // picks, not the box chosen, decides which configured value appears.
        if (!m_IsBoxOpening){
            m_IsBoxOpening = true;
            int gameNum = F_GetGameSelNum();
            int addPick = GetAddPick();
            m_clickBoxList[i].F_StartOpenBox(gameNum,addPick);
        }
    }
    /// <summary>
    /// 当前选择的box翻开完毕，重置标记
    /// </summary>
    void BoxOpenRealy() {
        Debuger.Log("一个box打开完毕");
        this.ShowGameInfo();
        // Example: endFlag "3" gives m_CanStep 4, so the fourth finished open starts the end
        // timer, freezes the multiplier for the animation and leaves clicks locked. Earlier opens
        // unlock clicks.
        m_OpenTime++;
        //执行可翻开次数
        if (m_OpenTime >= m_CanStep) {
            m_isCanEndGame = true;
            m_endAddMulit = m_addMulit;
        } else {
            m_IsBoxOpening = false;
        }
    }
#endregion 泛用可点击的箱子游戏目前不用区分玩法

#region 小游戏界面 
    /// <summary>
    /// 小游戏界面初始化命令，负责划分小游戏界面，得到信息，分类初始化。
    /// </summary>
    void InitGameInterFace() {
        if (m_gameInfo.ContainsKey("ScoreLabPos")){
            CreateGetScoreObj();
        }
        if (m_gameInfo.ContainsKey("MutilLabPos")){
            CreateMutilObj();
        }
        if (m_gameInfo.ContainsKey("LastStepPos")){
            CreateLastStep();
        }

    }

    void SplitMsgForGameInfo() {

        
    }

    /// <summary>
    /// 在创建的box小游戏执行一次后执行一次,目前作废
    /// </summary>
    void UpdateGameInterFace() {
        switch (m_gameType){
            case EM_MiniGameType.SelectMutli:
                break;
        }
    }
    /// <summary>
    /// 小游戏全部执行完成后执行
    /// </summary>
    void EndGameInterFace() {
        switch (m_gameType){
            case EM_MiniGameType.SelectMutli:
                break;
        }
    }

    /// <summary>
    /// 创建获得奖励窗口
    /// </summary>
    void CreateGetScoreObj() {
        GameObject cloneObj = (GameObject)Instantiate(AllScorePre);
        string[] pos;
        // The A position is used only when that key exists and m_IF16_9 is set. ScoreLabPos
        // "-300,250" places the label at (-300,250,-1) and makes that point the multiplier
        // animation's target.
        if (m_gameInfo.ContainsKey("ScoreLabPosA"))
        {
            if (m_IF16_9)
            {
                pos = m_gameInfo["ScoreLabPosA"].ToString().Split(',');
            }
            else {
                pos = m_gameInfo["ScoreLabPos"].ToString().Split(',');
            }
        }else{
            pos = m_gameInfo["ScoreLabPos"].ToString().Split(',');
        }
        float _x = float.Parse(pos[0]);
        float _y = float.Parse(pos[1]);
        m_scorePos = new Vector2(_x, _y);
        cloneObj.name = "AllScore";
        cloneObj.transform.parent = this.transform;
        cloneObj.transform.localPosition = new Vector3(_x,_y,-1);
        cloneObj.transform.localScale = new Vector3(1,1,1);

        if (cloneObj != null){
            m_AllScoreScr = cloneObj.GetComponent<InfoGetScore_pre>();
            m_AllScoreScr.F_Init(this);
        }
    }
    /// <summary>
    /// 创建加倍窗口
    /// </summary>
    void CreateMutilObj() {
        GameObject cloneObj = (GameObject)Instantiate(AddMutilPre);
        string[] pos;
        if (m_gameInfo.ContainsKey("MutilLabPosA"))
        {
            if (m_IF16_9)
            {
                pos = m_gameInfo["MutilLabPosA"].ToString().Split(',');
            }
            else
            {
                pos = m_gameInfo["MutilLabPos"].ToString().Split(',');
            }
        }
        else
        {
            pos = m_gameInfo["MutilLabPos"].ToString().Split(',');
        }
        float _x = float.Parse(pos[0]);
        float _y = float.Parse(pos[1]);
        m_mulPos = new Vector2(_x, _y);
        cloneObj.name = "AddMutil";
        cloneObj.transform.parent = this.transform;
        cloneObj.transform.localPosition = new Vector3(_x, _y, -1);
        cloneObj.transform.localScale = new Vector3(1, 1, 1);

        if (cloneObj != null) {
            m_AddMutilScr = cloneObj.GetComponent<InfoAddMulit_pre>();
            m_AddMutilScr.F_Init(m_addMulit);
        }
    }
    /// <summary>
    /// 创建玩家可获取加倍状态窗口
    /// </summary>
    void CreateLastStep() {
        GameObject cloneObj = (GameObject)Instantiate(LastStepPre);
        string[] pos;
        if (m_gameInfo.ContainsKey("LastStepPosA"))
        {
            if (m_IF16_9)
            {
                pos = m_gameInfo["LastStepPosA"].ToString().Split(',');
            }
            else
            {
                pos = m_gameInfo["LastStepPos"].ToString().Split(',');
            }
        }
        else
        {
            pos = m_gameInfo["LastStepPos"].ToString().Split(',');
        }

        float _x = float.Parse(pos[0]);
        float _y = float.Parse(pos[1]);
        m_stepPos = new Vector2(_x, _y);
        cloneObj.name = "LastStep";
        cloneObj.transform.parent = this.transform;
        cloneObj.transform.localPosition = new Vector3(_x, _y, -1);
        cloneObj.transform.localScale = new Vector3(1, 1, 1);

        if (cloneObj != null) {
            m_LastStepScr = cloneObj.GetComponent<InfoLastStep_pre>();
            m_LastStepScr.F_Init(m_StartStep);
        }
    }

#endregion 小游戏界面 结束
#region 界面动画
    void AddMutilAnimStart() { 

    }
    void AddMutilAnimEnd() {
       
    }
#endregion 界面动画
#region 小游戏信息初始化

    void InitPlayInfo() {
       
        
        //ScendInfo
        string ScendInfo = m_gameInfo["num"].ToString();
        if(ifTest){
            ScendInfo = ScendInfo + ",10,10,10,10";
        }

       if(m_gameInfo.ContainsKey("num")){
            string[] numSplits = ScendInfo.Split('|');
            if (numSplits.Length == 1)
            {
                this.m_SelectNumList = numSplits[0].Split(',');
            }
            else {
                this.m_SelectNumList = numSplits[1].Split(',');
            }
        }
		//平均配置后比较扯蛋1|1来区分点击方式
       if(m_gameInfo.ContainsKey("endFlag")){
           // endFlag follows the same '|' rule and then adds one: "3" or "1|3" gives m_CanStep 4.
           // Without endFlag it stays 0, and the first finished open ends picking. numFlag sets
           // both m_StartStep and the first m_SelectMax.
           string[] endflagSplits = m_gameInfo["endFlag"].ToString().Split('|');
           if (endflagSplits.Length == 1)
           {
            m_CanStep = int.Parse(endflagSplits[0]);
            m_CanStep++;
           }else{
               this.m_CanStep = int.Parse(endflagSplits[1]);
               m_CanStep++;
           }
       } 
       if(m_gameInfo.ContainsKey("numFlag")){
           string[] numflagSplits = m_gameInfo["numFlag"].ToString().Split('|');
           if (numflagSplits.Length == 1)
           {
               this.m_StartStep = int.Parse(numflagSplits[0]);
           }else{
               this.m_StartStep = int.Parse(numflagSplits[1]);
           }
           this.m_SelectMax = m_StartStep;
       }
    if(ifTest){
        }
    }
#endregion 游戏数据初始化



#region 小游戏玩法
    /// <summary>
    /// 获取小游戏选择的值
    /// </summary>
    public int F_GetGameSelNum() {
        // A plain number returns itself; M_n returns -1, P_n returns -2, and other two-part
        // entries return 0. Past the end of the list it logs an error and returns 0, but the draw
        // still counts toward m_SelectTime.
        int val=0;
        if (this.m_selectScore < m_SelectNumList.Length){
            string valInfo=m_SelectNumList[m_selectScore];
            string[] valflagSplits = valInfo.Split('_');
            if (valflagSplits.Length == 2)
            {
                if (valflagSplits[0] == "M"){
                    this.m_addMulit = "x"+valflagSplits[1];
                    val = -1;
                }
                else if(valflagSplits[0] == "P"){
                    this.m_SelectMax = m_SelectMax + int.Parse(valflagSplits[1]);
                    this.m_SelectAdd = int.Parse(valflagSplits[1]);
                    val = -2;
                }
            }
            else
            {
                val = int.Parse(valInfo);
            }
            m_selectScore++;
        }else{
            Debug.LogError("当前选择次数大于可选次数");
        }
		// Example: with limit 3 and values 10, P_1, 20, 5, P_1 lifts the limit to 4 on the second
		// draw. So 10, 20 and 5 all count for a score of 35, and play ends on the fourth draw with
		// "0" picks left.
		if (!m_isPlayEnd && val > 0)
		{
            m_allScore = (int)(m_allScore + val);
		}

        m_SelectTime++;

        if (m_SelectTime >= m_SelectMax) {
            this.m_isPlayEnd = true;
        }
            
        //剩余次数提示信息
        m_lastStep = (m_SelectMax - m_SelectTime).ToString("n0");
        return val;
    }

    public int GetAddPick() {
        // Boxes receive this with every value. It holds the latest P_ bonus until another P_ entry
        // replaces it.
        return m_SelectAdd;
    }

    void UpdatePlayPanelInfo() {
        
    }
		
#endregion 小游戏玩法
    public int V_GetScoreNum
    {
        get { return m_allScore; }
    }

    void PlayAddMutilAnim() {

        m_AddMutilScr.F_ChangeToValue(m_endAddMulit);
        m_AddMutilScr.F_EndGameStartAddMutil(m_scorePos, MutilAnimPlayEnd);

    }


    void MutilAnimPlayEnd(string xml) {
        // The score label is switched to the DB's total reward rather than m_allScore before
        // miniGameEnd is raised; the string argument is not used.
        m_AllScoreScr.F_ChangeToValue(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameEnd, null, null);
    }
}
