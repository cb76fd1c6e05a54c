/*
 * Abstract base for data holders. Construction looks up the ControlManager on the tagged scene
 * object, and a flag records whether the data came from the server. Subclasses supply the init,
 * reset and data checks. F_RefreshInfo resets the data first and then calls the server fetch,
 * which does nothing unless a subclass overrides it.
 */
using UnityEngine;

    public abstract class DataBase
    {
        protected ControlManager m_ControlMgr;
        /// <summary>
        /// 判断数据是否从服务器接收——————————————————真数据需要在其他地方判断
        /// </summary>
        private bool m_IsDataReal = false;

        public DataBase()
        {
            if (m_ControlMgr == null)
            {
                m_ControlMgr = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
            }
        }
        public abstract void F_InitData();
        public abstract void F_ReSetData();
        protected abstract void CheckAllDataReal();

        public virtual void F_GetGameDataFromServer()
        {

            return;
        }

        public bool V_IsRealData
        {
            get
            {
                return m_IsDataReal;
            }
            set
            {
                m_IsDataReal = value;
            }
        }

        public void F_RefreshInfo()
        { 
            F_ReSetData();
            F_GetGameDataFromServer();
        }
    }
