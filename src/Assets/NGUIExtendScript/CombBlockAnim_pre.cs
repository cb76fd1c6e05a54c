/*
 * Plays a combined-block animation for a 2x2 or 3x3 block. Init must run before Start, because
 * Start reads the stored block type to pick the branch. Update then advances the AnimHandle every
 * frame.
 */
using UnityEngine;

public class CombBlockAnim_pre : ViewBase {
	
	public UISprite AnimSprite;
	public UIAtlas Comb2x2Atlas;
	public UIAtlas Comb3x3Atlas;
	public GameObject X2Pre;
	public GameObject X3Pre;
	
	private EM_IconBlockType m_BlockType;
	private AnimHandle m_BlockAnim = new AnimHandle();
	
	public void Init(EM_IconBlockType Type)
	{
		m_BlockType = Type;	
	}
	
	void Start ()
	{
		safeUseDB();
		ShowBlockAnim();
	}
	
	void Update () 
	{
		m_BlockAnim.F_Update();
	}
	
	private void ShowBlockAnim()
	{
		switch(m_BlockType)
		{
			case EM_IconBlockType.Block2x2:
				// When Same2x2 is non-empty, the sprite loops through Comb2x2Atlas frames at speed
				// 10 and scale 368; an empty string activates the X2Pre object instead. The 3x3
				// branch does the same with Comb3x3Atlas, scale 552 and X3Pre.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same2x2 != string.Empty)
				{
					AnimSprite.enabled = true;
					m_BlockAnim.F_AddAnimAtlas(Comb2x2Atlas);
					AnimSprite.transform.localScale = new Vector3(368.0f,368.0f,1.0f);
					m_BlockAnim.F_SetPlayAnimObj(AnimSprite);
					m_BlockAnim.AnimPlaySpeed = 10;
					m_BlockAnim.F_StartPlayAnim(true,true,null,string.Empty);
				}else
				{
					X2Pre.SetActive(true);
				}
				break;
			case EM_IconBlockType.Block3x3:
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3 != string.Empty)
				{
					AnimSprite.enabled = true;
					m_BlockAnim.F_AddAnimAtlas(Comb3x3Atlas);
					AnimSprite.transform.localScale = new Vector3(552.0f,552.0f,1.0f);
					m_BlockAnim.F_SetPlayAnimObj(AnimSprite);
					m_BlockAnim.AnimPlaySpeed = 10;
					m_BlockAnim.F_StartPlayAnim(true,true,null,string.Empty);
				}else
				{
					X3Pre.SetActive(true);
				}
				break;
		}
	}
}
