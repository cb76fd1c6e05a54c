/*
 * Shows an activity banner and a reward amount. The image URL is hashed into a cache path, and the
 * file is downloaded only when it is missing. DownFinsh_CallBack then loads that file into
 * MySprite.
 */
using UnityEngine;

public class ActivityPanel_pre : ViewBase {

	private string m_BackImg = string.Empty;
	public UISprite MySprite;
	public UILabel MyLab;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
    //显示奖励数值
    public void InitLab(string LabString)
    {
		// int.Parse throws on non-integer text, and n0 adds group separators, so "1500000" shows
		// as $1,500,000 under comma grouping.
		MyLab.text = "$" + int.Parse(LabString).ToString("n0");
		MyLab.enabled = true;
    }
	
	//下载图片
	public void InitActivityPanel(int index,string id,int type,string image) {
		// The callback ignores its argument and reads this field when it runs, not when the
		// download started.
		m_BackImg = "panel/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(image);
		if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg)){
			DownFinsh_CallBack(string.Empty);
		} else {
		   m_ControlMgr.m_ResHelper.F_DownLoadFile(image,m_BackImg,DownFinsh_CallBack);
		}
	}

	private void DownFinsh_CallBack(string xml) {
		Texture2D ImageIndex = null;
		ImageIndex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MySprite, m_BackImg, ImageIndex, "AllPngWH", string.Empty);
	}
	
}
