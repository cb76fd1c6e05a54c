/*
 * Shows one card in the double game. The sprite name always comes from the stored double-game
 * result, and only a true Result starts the slide and scale tweens.
 */
using UnityEngine;

public class pai_pre : ViewBase 
{
	public TweenScale PaiScl;
	public TweenPosition paiPos;
	public UISprite PaiSprite;

	public void InitPai(bool Result,int DoubleIndex,int PaiAdd)
	{
		string PaiResults= string.Empty;
		if(Result)
		{
			// For example, PaiAdd 2 slides from (0,0,-0.5) to (-340,0,-0.5). Each later card ends
			// 30 further left with z 0.1 smaller.
			paiPos.from = new Vector3(0,0,-0.3f - 0.1f * PaiAdd);
			paiPos.to = new Vector3(-280 - 30 * PaiAdd,0,-0.3f - 0.1f* PaiAdd);
			paiPos.enabled = true;
			PaiScl.enabled = true;
		}
		PaiResults = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameResult2.ToString ();
		PaiSprite.spriteName = PaiResults;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
