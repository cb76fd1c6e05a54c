/*
 * Fills a download notice dialog with texts looked up by string id, either a plain message or a
 * download percentage. The style defaults to the percentage form and can be replaced by the number
 * passed to F_ShowAlert. ShowInfo runs only once, from Start, so a style set after that is not
 * shown. The Yes button, the EscCloseAlert event and an outside close all reach OnClickClose,
 * which unregisters events and returns forgo.
 */
using UnityEngine;

//资源下载进度条信息预处理脚本
public class DownLoadInfo_pre : ViewBase,AlertHandler ,EventHandler
{
	
		//提示信息名称
		public UILabel TitleLab;
		//提示信息正文
		public UILabel InfoLab;
		//按钮名称
		public UILabel YesBtnLab;

        private enum DownLoadInfo : int
        {
            DownLoadResOnlyOneByOne = 0, //逐个资源下载
            DownLoadHowMuch = 1, //按照程序提供的进度条下载
        }
        /// <summary>
        /// 显示风格，默认显示下载百分比
        /// </summary>
        private DownLoadInfo m_style = DownLoadInfo.DownLoadHowMuch;

        void Start()
        {
            safeUseDB();
            ShowInfo();
            RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
            
        }
        void Update()
        {

        }
 		//HandleEventMsg事件的处理函数
		public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
		{
			if(EventId == EM_GAMEEVENT.EscCloseAlert)
			{
				OnClickClose();				
			}
		}
        /// <summary>
        ///接收弹出框显示信息
        /// </summary>
        /// <param name="Parameter">Parameter.</param>
        public void F_ShowAlert(string Parameter)
        {
            // Parameter must parse as an int, e.g. "0" for one-by-one or "1" for percentage;
            // int.Parse throws on other text.
            m_style = (DownLoadInfo)int.Parse(Parameter);
        }
        /// <summary>
        /// 弹出框关闭时执行	
        /// </summary>
        public void F_ClosedAlert ()
        {	
			
           	safeUseDB();
			
			OnClickClose();
        }
		private void OnClickYes()
		{
			OnClickClose();
		}
		private void OnClickClose()
		{
			UnregisterObjEvent(this);
	
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
		}


    private void ShowInfo()
    {
        int title = 0;
        int desc = 0;
        int btn = 0;
        string info = string.Empty;

        switch (m_style)
        {
            case DownLoadInfo.DownLoadHowMuch:
                float temp = 0;
                // With m_IfFtp the fraction is finished size over total size, e.g. 750 of 1000
                // gives 0.75. Otherwise it comes from downRes.progress, or stays 0 when downRes is
                // null.
                if (m_ControlMgr.m_ResHelper.m_IfFtp)
                {
					temp = (float)m_ControlMgr.m_ResHelper.V_FinshFileSize/(float)m_ControlMgr.m_ResHelper.V_DownFileSize;
                }
                else
                {
					if (m_ControlMgr.m_ResHelper.downRes != null)
					{
						temp = m_ControlMgr.m_ResHelper.downRes.progress;
					}
                }
                temp *= 100f;
                // The figure is capped at 99, so the dialog never shows completion: 0.75 shows as
                // 75, while 1.0 is held at 99.
                if (temp >= 100f)
                {
                    temp = 99;
                }
                title = 60027;
                desc = 10061;
                // The looked-up text is used as a format string, with the percentage as its first
                // argument.
                info = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(desc),temp.ToString("n0"));

                btn = 30013;
                break;
            case DownLoadInfo.DownLoadResOnlyOneByOne:
                title = 60027;
                desc = 10060;
                info = m_ControlMgr.m_DBMgr.F_GetStrById(desc);
                btn = 30013;
                break;
            
        }
        // Both styles share the title and button ids; only the body text differs.
        TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(title);
        InfoLab.text = info;
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(btn);
    
    }

}
