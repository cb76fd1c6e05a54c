/*
 * Builds one clickable jackpot diamond that starts covered and is revealed once. InitAllJackpotDia
 * stores the parent object and slot index, and skins the cover from the current mission's resource
 * pack. A click sends that index back to the parent with SendMessage. The parent then answers
 * through DiamondResult, which swaps the cover for a result image. Start sets the button's click
 * sound when the pack has one.
 */
using UnityEngine;

public class AllJackPotDiamond_pre : ViewBase 
{
	public UISprite Covert;
	public UISprite Content;
	public TweenAlpha Contentalpha;
	public BoxCollider BoxClick;
	
	private GameObject m_Father;
	private int m_Index;
	private bool m_IfOpen;

	void Start()
	{
		SetSoundEff ();
	}
	public void InitAllJackpotDia(GameObject Father,int Index,string JackpotName)
	{
		safeUseDB ();
		m_Index = Index;
		m_Father = Father;
		string PicStr = "JackpotDiaBg";
		string GameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// The lookup can return null. In that case Covert keeps the sprite it already had.
		Texture2D picBg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (GameName, PicStr);
		if (picBg != null) {
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (Covert, PicStr, picBg, "AllPngWH", "AllJackpot");
			Covert.MakePixelPerfect ();
		}
	}
	void OnClickDiamond()
	{
		// DontRequireReceiver means no error is raised if the parent has no OnClickDiamond method.
		m_Father.SendMessage ("OnClickDiamond", m_Index, SendMessageOptions.DontRequireReceiver);
	}
	public void DiamondResult(bool Result,int result2)
	{
		// m_IfOpen makes the reveal happen once. Any later DiamondResult call is ignored, and the
		// collider is switched off so no more clicks come in.
		if (!m_IfOpen) {
			m_IfOpen = true;
			BoxClick.enabled = false;
			Covert.enabled = false;
			// result2 picks the image; for example 3 gives "JackpotDia3".
			string PicStr = "JackpotDia" + result2.ToString ();
			string GameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D picBg = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (GameName, PicStr);
			if (picBg != null) {
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (Content, PicStr, picBg, "AllPngWH", "AllJackpot");
				Content.MakePixelPerfect ();
			}
			Content.enabled = true;
			Contentalpha.enabled = true;
			if (!Result) {
				// A losing result is drawn at half brightness with full alpha.
				Content.color = new Color (0.5f, 0.5f, 0.5f, 1);
			}
		}
	}
	private void SetSoundEff()
	{
		string GameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (GameName, "JackPotClick") != null) 
		{
			// The clip is assigned only when the effect setting is nonzero. Otherwise the button
			// keeps its existing clip.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				GetComponent<UIButtonSound> ().audioClip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (GameName, "JackPotClick");
			}
		}
	}
}
