/*
 * Offers a three-way jackpot choice. Start loads the jackpot background from the current mission's
 * resource pack into BGUp under the JackPot tag. Each of the three buttons stores its index (0, 1
 * or 2) in V_SelectedDoubleJackPot, returns forgo and frees the JackPot resources.
 */
using UnityEngine;

public class DoubleJackPot_pre : ViewBase,AlertHandler 
{
		//彩金上旋表现screen图
		public UISprite BGUp;
		//选择的奖池种类
		private int m_OnClickIndex;

	
		
		void Start()
		{
			string tempName ="OneJackPotDouble";
            Texture2D temp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, tempName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp,tempName, temp, "AllPngWH","JackPot");
            BGUp.MakePixelPerfect();		
		}
		void Update()
		{
			
		}
        /// <summary>
        ///接收弹出框显示信息
        /// </summary>
        /// <param name="Parameter">Parameter.</param>
        public void F_ShowAlert (string Parameter)
        {
            safeUseDB();
			
        }
        /// <summary>
        /// 弹出框关闭时执行	
        /// </summary>
        public void F_ClosedAlert ()
        {	

       	}
		//三个按钮
		private void OnClick0(){
			
			m_OnClickIndex = 0;
			OnClickClose();
		}
		private void OnClick1(){
			
			m_OnClickIndex = 1;
			OnClickClose();
		}
		private void OnClick2(){
			
			m_OnClickIndex = 2;
			OnClickClose();
		}
		private void OnClickClose()
		{			
			m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = m_OnClickIndex;
			
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
			
			// Uses the same JackPot tag that Start used for the image, so closing releases what
			// Start loaded.
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr ("JackPot",false);
		}
}
