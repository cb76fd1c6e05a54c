/*
 * Builds a jackpot value panel with a "$" amount label, a cover, and three content sprites skinned
 * by Index from the mission's resource pack. SetValueTrue then reveals one content slot at a time,
 * each with its fade and effect. ContentEnd is shown once the last slot is revealed.
 */
using UnityEngine;

public class AllJackPotValue_pre : ViewBase 
{
	public UISprite Covert;
	public UISprite[] Content;
	public UILabel ConteneLab;
	public TweenAlpha[] Contentalpha;
	public GameObject[] ContentEff;
	public GameObject ContentEnd;

	public void InitAllJackpotValue(GameObject Father,int Index,string JackpotName)
	{
		safeUseDB ();
		// For example, JackpotName "1,000" is shown as "$1,000".
		ConteneLab.text = "$"+JackpotName;
		string PicStr = "JackpotValueBg"+Index.ToString();
		string GameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D picBg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (GameName, PicStr);
		if (picBg != null) {
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (Covert, PicStr, picBg, "AllPngWH", "AllJackpot");
			Covert.MakePixelPerfect ();
		}
		// For Index 2, the cover uses "JackpotValueBg2" and all three content slots share
		// "JackpotValue2". Content needs at least three entries.
		PicStr = "JackpotValue"+Index.ToString();
		picBg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (GameName, PicStr);
		if (picBg != null) {
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (Content[0], PicStr, picBg, "AllPngWH", "AllJackpot");
			Content[0].MakePixelPerfect ();
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (Content[1], PicStr, picBg, "AllPngWH", "AllJackpot");
			Content[1].MakePixelPerfect ();
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (Content[2], PicStr, picBg, "AllPngWH", "AllJackpot");
			Content[2].MakePixelPerfect ();
		}
	}
	public void SetValueTrue(int index)
	{
		// index must be valid in Content, Contentalpha and ContentEff alike.
		Content [index].enabled = true;
		Contentalpha [index].enabled = true;
		ContentEff [index].SetActive (true);
		// Only revealing the final slot shows the end object.
		if (index == Content.Length - 1) 
		{
			ContentEnd.SetActive (true);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
