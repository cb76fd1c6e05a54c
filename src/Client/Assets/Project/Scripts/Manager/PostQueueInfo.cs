/*
 * Plain settable properties for one request: action name, Hashtable parameters, callback, alert
 * flag and index.
 */
using UnityEngine;
using System.Collections;

namespace NetManager
{
    public class PostQueueInfo
    {
        public string ActionName { get; set; }
        public Hashtable Parameter { get; set; }
        public RequestCallbackStringTable callBackFun { get; set; }
        public bool NetLostAlert { get; set; }
        public int index { get; set; }
    }
}
