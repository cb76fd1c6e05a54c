/*
 * Sends form posts to the game server one at a time, in call order. F_PostInfoGetResult appends to
 * m_PostQueue and starts a request only if the queue was empty. Each finished request removes
 * itself and starts the new head. If a request fails while both its NetLostAlert and
 * V_IfDisconnect are set, it stays at the head and an alert is shown whose close calls F_PostAgain
 * to resend it. Otherwise the failure is logged and the queue moves on without a callback.
 * F_PostInfoGetResultFirst bypasses the queue and uses a full address.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NetManager
{
    /// <summary>
    /// 与游戏服务器交互：把参数用WWWForm发到 V_WebUrl + 动作名，按顺序排队，一次一个，返回的文本交给回调
    /// </summary>
    public class WebHelper : MonoBehaviour
    {
        List<PostQueueInfo> m_PostQueue = new List<PostQueueInfo>();
        /// <summary>
        /// Counter that numbers each queued request in call order.
        /// </summary>
        int m_PostIndex = 0;
        string m_WebUrl = string.Empty;
        bool m_IfDisconnect = false;
        string m_SendCoinStr = string.Empty;
        public int m_ifShop = 0;

        /// <summary>
        /// 服务器地址（检查版本返回的 game@server）
        /// </summary>
        public string V_WebUrl
        {
            get { return m_WebUrl; }
            set { m_WebUrl = value; }
        }

        /// <summary>
        /// 进入大厅后为true：请求失败时弹出断网提示，关闭后重发
        /// </summary>
        public bool V_IfDisconnect
        {
            get { return m_IfDisconnect; }
            set { m_IfDisconnect = value; }
        }

        public string V_SendCoinStr
        {
            get { return m_SendCoinStr; }
            set { m_SendCoinStr = value; }
        }

        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="ActionName">动作名</param>
        /// <param name="Parameter">参数</param>
        /// <param name="callBackFun">回调</param>
        /// <param name="NetLostAlert">失败时是否弹出断网提示</param>
        public void F_PostInfoGetResult(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
        {
            PostQueueInfo tInfo = new PostQueueInfo();
            tInfo.ActionName = ActionName;
            tInfo.Parameter = Parameter;
            tInfo.callBackFun = callBackFun;
            tInfo.NetLostAlert = NetLostAlert;
            tInfo.index = m_PostIndex++;
            m_PostQueue.Add(tInfo);
            // A count of 1 means nothing else is in flight; with more entries, the running request
            // starts this one later through PostNext.
            if (m_PostQueue.Count == 1)
            {
                StartCoroutine(PostInfo(m_PostQueue[0]));
            }
        }

        /// <summary>
        /// 第一次请求（检查版本），发到给出的完整地址；失败时把空文本交给回调
        /// </summary>
        public void F_PostInfoGetResultFirst(string url, Hashtable Parameter, RequestCallbackStringTable callBackFun)
        {
            StartCoroutine(PostFirst(url, Parameter, callBackFun));
        }

        IEnumerator PostFirst(string url, Hashtable Parameter, RequestCallbackStringTable callBackFun)
        {
            WWW tWWW = new WWW(url, GetForm(Parameter));
            yield return tWWW;
            if (tWWW.error != null)
            {
                Debuger.LogError("请求失败：" + url + "，" + tWWW.error);
            }
            if (callBackFun != null)
            {
                // On error the callback gets an empty string instead of partial text, so an empty
                // result signals failure.
                callBackFun(tWWW.error == null ? tWWW.text : string.Empty);
            }
        }

        IEnumerator PostInfo(PostQueueInfo tInfo)
        {
            // The action name is appended directly, so V_WebUrl must already end with whatever
            // separator the server expects.
            WWW tWWW = new WWW(m_WebUrl + tInfo.ActionName, GetForm(tInfo.Parameter));
            yield return tWWW;
            if (tWWW.error == null)
            {
                // Advancing before the callback keeps the queue moving even if the callback
                // throws.
                PostNext(tInfo);
                if (tInfo.callBackFun != null)
                {
                    tInfo.callBackFun(tWWW.text);
                }
            }
            else
            {
                Debuger.LogError("请求失败：" + tInfo.ActionName + "，" + tWWW.error);
                if (tInfo.NetLostAlert && m_IfDisconnect)
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, ((int)EM_ErrType.NetConnectLost).ToString(), gameObject, "F_PostAgain");
                }
                else
                {
                    PostNext(tInfo);
                }
            }
        }

        /// <summary>
        /// 断网提示关闭后重发队列中的请求
        /// </summary>
        void F_PostAgain()
        {
            if (m_PostQueue.Count > 0)
            {
                StartCoroutine(PostInfo(m_PostQueue[0]));
            }
        }

        void PostNext(PostQueueInfo tInfo)
        {
            // Removes this exact entry by reference, then starts the new head if any remain.
            m_PostQueue.Remove(tInfo);
            if (m_PostQueue.Count > 0)
            {
                StartCoroutine(PostInfo(m_PostQueue[0]));
            }
        }

        WWWForm GetForm(Hashtable Parameter)
        {
            WWWForm tForm = new WWWForm();
            if (Parameter != null)
            {
                foreach (DictionaryEntry tEntry in Parameter)
                {
                    // Keys and values are sent as their ToString text, and a null value is sent as
                    // an empty field.
                    tForm.AddField(tEntry.Key.ToString(), tEntry.Value == null ? string.Empty : tEntry.Value.ToString());
                }
            }
            return tForm;
        }
    }
}
