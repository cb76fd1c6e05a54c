/*
 * Abstract base for config loaders: construction looks up the ControlManager on the object tagged
 * "ControlManager", and each subclass implements F_LoadConfig.
 */
using UnityEngine;

    public abstract class ConfigBase
    {
        protected ControlManager m_ControlMgr;

        public ConfigBase()
        {
            if (m_ControlMgr == null)
            {
                m_ControlMgr = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
            }
        }

        public abstract void F_LoadConfig();
    }
