/*
 * Queues modal alerts and shows them one at a time under an alert camera object created beneath
 * the scene's "Camera" object; it also shows transient tips and a scene-change animation. Callers
 * add entries through F_ShowAlert, and Update shows the head of the queue once nothing is on
 * screen and no delayed alert is pending. F_SetAlertRetVal destroys the view and then either
 * finishes the alert through F_AfterSetAlertRetVal or forwards a named callback.
 * F_AfterSetAlertRetVal sends the result to the stored callback object, removes the head and
 * clears the showing flag. Tip requests are stored and built on the next Update, and a scene load
 * rebuilds the camera and empties the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AlertManager : ViewBase, EventHandler
{
    public GameObject Alert_PopPanel;
    //常用的警告框          
    public GameObject[] Alert_OftenUse;
    public GameObject[] Tips_OftenUse;
    /// <summary>
    /// One queued alert: the prefab to instantiate, the callback object and method name, the
    /// parameter passed to the view, and whether the backdrop stays at its current alpha.
    /// </summary>
    class AlertInfo
    {
        public GameObject AlertObj = null;
        public GameObject AlertCallBack = null;
        public string AlertParame = string.Empty;
        public string AlertFun = string.Empty;
        public bool IfBackGround = true;
    }

    EM_AlertStyle m_ShowAlertStyle;
    EM_AlertRetVal m_ReturnVal;
    string m_alertRetStr;
    /// <summary>
    /// Pending alerts in arrival order; element 0 is the alert currently shown or next to be shown.
    /// </summary>
    List<AlertInfo> m_ShowAlertList = new List<AlertInfo>();
    /// <summary>
    /// Set by F_ShowPopTipsWindow and consumed on the next Update, so when several requests arrive
    /// in one frame only the last one's parameters are used.
    /// </summary>
    bool m_IsShowTips = false;
    EM_TipsStyle m_TipsStyleTmp;
    string m_tipsParTmp = string.Empty;
    int m_tipsPosXTmp;
    int m_tipsPosYTmp;
    int m_TipsPosZTmp;

    //切换场景表现
    public GameObject Pre_ChangeScenceAnim;

    void Start()
    {
        FindUIRootGameObj();
    }

    void Update()
    {
        // Alerts are shown one at a time, and a pending delayed alert holds the queue back.
        if (m_ShowAlertList.Count > 0 && m_IsShowAlert == false && HasWaitAlert == false)
        {
            ShowAlertInUpdate();
        }
        if (m_IsShowTips)
        {
            m_IsShowTips = false;
            ShowTipsInUpdate();
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
    }
    /// <summary>
    /// After a scene load, the new scene's Camera is looked up and a fresh alert camera is built;
    /// queued alerts and flags are reset.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        FindUIRootGameObj();
        m_IsShowAlert = false;
        m_ShowAlertList.Clear();
        HasWaitAlert = false;
    }
    /// <summary>
    /// 先获取UIRoot对象在创建Panel的相对位置
    /// </summary>
    void FindUIRootGameObj()
    {
        // Looks the object up by name; without it, no alert camera is created.
        m_ScenceRoot = GameObject.Find("Camera");
        if (m_ScenceRoot)
        {
            CreatCamera();
        }
        else
        {
            Debug.LogError("没有找到当前场景的根Camera，无法创建弹出框预制件");
        }

    }
    void CreatCamera()
    {
        m_AlertCamera = (GameObject)Instantiate(Alert_PopPanel);
        m_AlertCamera.name = "alertCamera";
        m_AlertCamera.transform.parent = m_ScenceRoot.transform;
        // z -300 places the alert layer in front of the scene root's other content.
        m_AlertCamera.transform.localPosition = new Vector3(0, 0, -300);
        m_AlertCamera.transform.localScale = new Vector3(1, 1, 1);

        // The first UISprite under the alert camera serves as the backdrop whose alpha
        // F_SetAlertBackAlpha changes.
        m_AlertBtnImg = m_AlertCamera.GetComponentInChildren<UISprite>();
        if (null == m_AlertBtnImg)
        {
            Debug.LogError("无法获取到弹出窗口的按钮底图对象~");
        }

        // The alert layer stays hidden until ShowAlertInUpdate shows an alert.
        m_AlertCamera.transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// 弹出新Panel
    /// </summary>
    /// <param name="style"> 弹窗类型 </param>
    /// <param name="alertParameter"> 特殊参数 </param>
    /// <param name="CallBackObj"> 关闭调用函数的对象 </param>
    /// <param name="CallBackFunName"> 关闭调用函数的名称 </param>
    /// <param name="BackGround"> 弹窗背景 </param>
    /// <returns></returns>
    /// 
    public bool F_IsHasAlert()
    {
        // True from the moment ShowAlertInUpdate shows an alert until F_AfterSetAlertRetVal
        // finishes it.
        return m_IsShowAlert;
    }
    public bool F_ShowAlert(EM_AlertStyle style, string alertParameter = "", GameObject CallBackObj = null, string CallBackFunName = "", bool BackGround = true)
    {
        Debuger.LogWarning("弹窗名字：" + style);

        m_ShowAlertStyle = style;
        // The style's integer value serves both as an index into the enum's names and as an index
        // into Alert_OftenUse. A missing prefab is loaded from Resources "AllAlert/<name>" and
        // cached in that slot.
        string[] Temp = System.Enum.GetNames(typeof(EM_AlertStyle));
        string str = Temp[(int)style];
        if (Alert_OftenUse[(int)style] == null)
        {
            Alert_OftenUse[(int)style] = Resources.Load("AllAlert/" + str) as GameObject;
        }
        if (Alert_OftenUse[(int)style] != null)
        {
            return F_ShowAlert(Alert_OftenUse[(int)style], alertParameter, CallBackObj, CallBackFunName, BackGround);
        }
        else
        {
            Debug.LogError("没有预制件的引用，警告框类型为：" + style);
            return false;
        }
    }
    /// <summary>
    /// 加载新的弹窗Prefab， 最后真正的弹窗调用
    /// </summary>
    /// <param name="PreAlert"> 要被加载的弹窗预制体 </param>
    /// <param name="alertParameter"> 弹窗参数 </param>
    /// <param name="CallBackObj"> 回掉对象 </param>
    /// <param name="CallBackFunName"> 回掉函数 </param>
    /// <param name="BackGround"> 该弹窗是否截断背景点击 </param>
    /// <returns></returns>
    public bool F_ShowAlert(GameObject PreAlertObj, string alertParameter, GameObject CallBackObj = null, string CallBackFunName = "", bool BackGround = true)
    {

        // Returns true even when the request was merged into an existing entry instead of being
        // queued.
        if (PreAlertObj != null)
        {
            if (IsCanAddNewAlert(PreAlertObj, alertParameter, CallBackObj, CallBackFunName))
            {
                AlertInfo tAlertInfo = new AlertInfo();
                tAlertInfo.AlertObj = PreAlertObj;
                tAlertInfo.AlertCallBack = CallBackObj;
                tAlertInfo.AlertParame = alertParameter;
                tAlertInfo.AlertFun = CallBackFunName;
                if (BackGround == false)
                {
                    tAlertInfo.IfBackGround = false;
                }
                m_ShowAlertList.Add(tAlertInfo);
            }
            return true;
        }
        else
        {
            Debug.LogError("需要显示弹窗对象为空");
            return false;
        }

    }
    /// <summary>
    /// 延迟弹窗，waitForTime秒弹出
    /// </summary>
    /// <param name="style"></param>
    /// <param name="waitForTime"></param>
    /// <param name="alertParameter"></param>
    /// <param name="CallBackObj"></param>
    /// <param name="CallBackFunName"></param>
    public void F_WaitForShowAlert(EM_AlertStyle style, float waitForTime, string alertParameter = "", GameObject CallBackObj = null, string CallBackFunName = "")
    {
        // HasWaitAlert stops Update from showing queued alerts until the delayed alert has been
        // queued.
        HasWaitAlert = true;
        StartCoroutine(WaitForShowAlert(style, alertParameter, waitForTime, CallBackObj, CallBackFunName));
        Debug.Log("waitForTime秒延迟弹窗");

    }
    public IEnumerator WaitForShowAlert(EM_AlertStyle style, string alertParameter, float waitForTime, GameObject CallBackObj = null, string CallBackFunName = "")
    {
        yield return new WaitForSeconds(waitForTime);
        // If an alert is still showing after the wait, a full new wait of the same length starts;
        // otherwise the flag is cleared and the alert is queued.
        if (m_IsShowAlert)
        {
            yield return StartCoroutine(WaitForShowAlert(style, alertParameter, waitForTime, CallBackObj, CallBackFunName));
        }
        else
        {
            HasWaitAlert = false;
            yield return F_ShowAlert(style, alertParameter, CallBackObj, CallBackFunName, true);
        }
    }
    /// <summary>
    /// 设置点击弹窗按钮得到的返回值
    /// </summary>
    /// <param name="val"></param>
    /// <param name="CallBackFunName"></param>
    /// <param name="retStr"></param>
    /// 
    public void F_SetAlertRetVal(EM_AlertRetVal val, string CallBackFunName = "", string retStr = "")
    {
        // The backdrop is dimmed and the view destroyed before the alert is resolved. With no
        // callback name, the alert finishes at once. With a name, that method is sent with no
        // argument to the head's callback object, but only once per alert, because
        // m_IsLevelUpOrRace stays set until F_AfterSetAlertRetVal runs, and the head remains
        // queued and marked as showing.
        m_alertRetStr = retStr;//判断是否需要输入字符的
        F_SetAlertBackAlpha(0.2f);
        m_AlertBtnImg.enabled = true;
        if (m_alertView != null)
        {
            Destroy(m_alertView);////消除弹出窗口
            m_alertView = null;
        }

        if (CallBackFunName == string.Empty)
        {
            F_AfterSetAlertRetVal(val);
        }
        else if (CallBackFunName != string.Empty && m_ShowAlertList.Count > 0 && m_IsLevelUpOrRace == false && m_ShowAlertList[0].AlertCallBack != null)
        {
            m_IsLevelUpOrRace = true;
            m_ShowAlertList[0].AlertCallBack.SendMessage(CallBackFunName, SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// 隐藏弹窗
    /// </summary>
    /// <param name="val"></param>
    public void F_AfterSetAlertRetVal(EM_AlertRetVal val)
    {
        m_ReturnVal = val;
        m_AlertCamera.transform.gameObject.SetActive(false);
        F_SetAlertBackAlpha(0.8f);
        m_AlertBtnImg.enabled = true;
        if (m_ShowAlertList.Count > 0)
        {
            if (m_ShowAlertList[0].AlertCallBack != null)
            {
                // The stored method receives the return value; DontRequireReceiver means a missing
                // method raises no error.
                m_ShowAlertList[0].AlertCallBack.SendMessage(m_ShowAlertList[0].AlertFun, m_ReturnVal, SendMessageOptions.DontRequireReceiver);
                m_ShowAlertList[0].AlertCallBack = null;
            }
            m_ShowAlertList.RemoveAt(0);
        }

        // Clearing both flags lets Update show the next queued alert on the following frame.
        m_IsShowAlert = false;
        m_IsLevelUpOrRace = false;
    }
    public EM_AlertRetVal V_getLastAlertRetVal
    {
        get
        {
            return m_ReturnVal;
        }
    }
    public EM_AlertStyle V_getLastAlertStyle
    {
        get
        {
            return m_ShowAlertStyle;
        }
    }
    public string V_getLastAlertRetString
    {
        get
        {
            return m_alertRetStr;
        }
    }
    /// <summary>
    /// 设置警告框的透明度
    /// </summary>
    /// <param name="Alpha"></param>
    public void F_SetAlertBackAlpha(float Alpha)
    {
        // Alpha is clamped to 0..1; for example 1.3 becomes 1.
        if (Alpha > 1)
        {
            Alpha = 1;
        }
        else if (Alpha < 0)
        {
            Alpha = 0;
        }
        if (m_AlertBtnImg != null)
        {

            m_AlertBtnImg.color = new Color(m_AlertBtnImg.color.r, m_AlertBtnImg.color.g, m_AlertBtnImg.color.b, Alpha);
        }
    }
    /// <summary>
    /// 限制不允许连续弹出警告框
    /// </summary>
    /// <returns></returns>
    bool IsCanAddNewAlert(GameObject PreAlertObj, string alertParameter, GameObject CallBackObj, string CallBackFunName)
    {
        // The prefab in slot 6 of Alert_OftenUse skips the duplicate check and can be queued any
        // number of times.
        if (PreAlertObj == Alert_OftenUse[6])
        {
            return true;
        }
        // A request is merged rather than queued when an entry with the same prefab and parameter
        // exists and that entry's callback object and method are each either unset or equal to the
        // new ones. Example: a queued entry with no callback, followed by the same alert with
        // object X and "OnClose", adopts X and "OnClose" and no new entry is added.
        for (int i = 0; i < m_ShowAlertList.Count; i++)
        {
            if (m_ShowAlertList[i].AlertObj == PreAlertObj && m_ShowAlertList[i].AlertParame == alertParameter)
            {
                if (m_ShowAlertList[i].AlertCallBack == null || m_ShowAlertList[i].AlertCallBack == CallBackObj)
                {
                    if (m_ShowAlertList[i].AlertFun == string.Empty || m_ShowAlertList[i].AlertFun == CallBackFunName)
                    {
                        m_ShowAlertList[i].AlertCallBack = CallBackObj;
                        m_ShowAlertList[i].AlertFun = CallBackFunName;
                        return false;
                    }
                }

            }
        }
        return true;
    }
    /// <summary>
    /// 显示弹窗关闭弹窗
    /// </summary>
    /// 

    bool m_IsShowAlert;//显示弹窗关闭弹窗
    /// <summary>
    /// Guards the named-callback path in F_SetAlertRetVal so it fires only once per alert.
    /// </summary>
    bool m_IsLevelUpOrRace = false;
    GameObject m_ScenceRoot;
    GameObject m_AlertCamera;
    GameObject m_alertView;
    GameObject m_TipView;
    UISprite m_AlertBtnImg;
    bool HasWaitAlert = false;
    /// <summary>
    /// 在UPdate里面显示，如果UPdate里面有多个弹出框的话，有一定几率会出问题
    /// </summary>
    void ShowAlertInUpdate()
    {

        // The head is instantiated but stays queued; m_IsShowAlert is set only when the view
        // exposes an AlertHandler.
        if (m_ShowAlertList[0].AlertObj != null)
        {
            m_alertView = (GameObject)Instantiate(m_ShowAlertList[0].AlertObj);
            AlertHandler tAlertHandl = (AlertHandler)m_alertView.GetComponent<ViewBase>();
            if (tAlertHandl != null)
            {
                // Alerts without a background dim the backdrop to 0.2; otherwise it keeps its
                // current alpha.
                if (m_ShowAlertList[0].IfBackGround == false)
                {
                    F_SetAlertBackAlpha(0.2f);
                }
                m_AlertCamera.transform.gameObject.SetActive(true);
                tAlertHandl.F_ShowAlert(m_ShowAlertList[0].AlertParame);
                m_alertView.transform.parent = m_AlertCamera.transform;
                m_alertView.transform.localPosition = new Vector3(0, 0, -1);
                m_alertView.transform.localScale = new Vector3(1, 1, 1);
                m_alertView.SetActive(true);
                m_IsShowAlert = true;
            }
            else
            {
                Debug.LogWarning("弹出框创建了对象，但是无法拿到调用接口");
            }
        }
        else
        {
            Debug.LogWarning("弹出框的预制件对象未找到");
        }
    }
    public void F_ShowPopTipsWindow(EM_TipsStyle style, string alertParameter, int PosX, int PosY, int PosZ = -205)
    {
        m_TipsStyleTmp = style;
        m_tipsParTmp = alertParameter;
        m_tipsPosXTmp = PosX;
        m_tipsPosYTmp = PosY;
        m_TipsPosZTmp = PosZ;
        m_IsShowTips = true;
    }
    void ShowTipsInUpdate()
    {

        // Only one tip exists at a time; any previous tip is destroyed first.
        if (m_TipView != null)
        {
            Destroy(m_TipView);
        }
        m_TipView = (GameObject)Instantiate(Tips_OftenUse[(int)m_TipsStyleTmp]);
        if (m_TipView != null)
        {
            TipsHandler tBaseHandl = (TipsHandler)m_TipView.GetComponent<ViewBase>();
            if (tBaseHandl != null)
            {
                tBaseHandl.F_ShowTip(m_tipsParTmp);
                // Tips are parented to the scene root rather than the alert camera, at the
                // requested position.
                m_TipView.transform.parent = m_ScenceRoot.transform;
                m_TipView.transform.localPosition = new Vector3(m_tipsPosXTmp, m_tipsPosYTmp, m_TipsPosZTmp);
                m_TipView.transform.localScale = new Vector3(1, 1, 1);
                m_TipView.SetActive(true);
            }
        }
    }
    public void F_PlayChangeAnim(bool isChange, GameObject ChangeScenceCallObj)
    {
        // Nothing is played when no scene root was found.
        if (m_ScenceRoot != null)
        {
            GameObject C_ChangeAnim = (GameObject)Instantiate(Pre_ChangeScenceAnim);
            C_ChangeAnim.name = "ChangeAnim";
            C_ChangeAnim.transform.parent = m_ScenceRoot.transform;
            C_ChangeAnim.transform.localPosition = new Vector3(0, 0, -500);
            // The animation object is scaled to 2000 and given the caller's object so
            // ChangeScence_pre can report back to it.
            C_ChangeAnim.transform.localScale = new Vector3(2000, 2000, 1);
            ChangeScence_pre tChangeScenceScr = C_ChangeAnim.GetComponentInChildren<ChangeScence_pre>();
            if (tChangeScenceScr != null)
            {
                tChangeScenceScr.CallObj = ChangeScenceCallObj;
                tChangeScenceScr.F_ShowAAnim(isChange);
            }
        }
    }

}
