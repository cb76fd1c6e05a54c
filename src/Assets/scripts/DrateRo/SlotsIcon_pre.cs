/*
 * Displays one slot icon sprite: it picks the atlas and scale from the panel type and icon list,
 * and dims the icon during respins. A prop wild request fades the icon out and swaps in a wild
 * sprite sized for the panel. Each later call to AlphaAnimEnd moves this sequence one phase
 * forward and ends by sending PropWildAnim. Event handling sets a flag that Update reads every
 * frame to choose the tint.
 */
using UnityEngine;

public class SlotsIcon_pre : ViewBase ,EventHandler
{
	public UIAtlas IconAtlas;
	public UIAtlas IconAtlas2;
	public UIAtlas IconAtlas3;
	public UIAtlas IconAtlas4;
	public UIAtlas PropAtlas;
	public UISprite IconSprite;
	public TweenAlpha IconAlpha;
	/// <summary>
	/// Empty means no sprite is saved, so ResetPropWildAnim does nothing.
	/// </summary>
	private string m_OldSpritName=string.Empty;
	private float m_OldIconAlphaTime;
	/// <summary>
	/// True while a wild swap is running; the companion flag below marks that the first fade phase
	/// has not yet ended.
	/// </summary>
	private bool m_IfStartAnim=false;
	private bool m_IfStartAnimStart=false;
	private int m_TimesIndex=0;
	/// <summary>
	/// ThreeThreeThree panels use IconAtlas2 at 184. Otherwise a non-empty V_SlotIcon picks
	/// IconAtlas4 if it contains "1", else IconAtlas3, both at 220. Anything else uses IconAtlas at
	/// 184. The same choice is repeated in ResetPropWildAnim and AlphaAnimEnd.
	/// </summary>
	void Start()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeThreeThree)
		{
			IconSprite.atlas=IconAtlas2;
			IconSprite.transform.localScale=new Vector3(184,184,1);
		}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count>0)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
			{
				IconSprite.atlas=IconAtlas4;
			}else{
				IconSprite.atlas=IconAtlas3;
			}
			IconSprite.transform.localScale=new Vector3(220,220,1);
		}else{
			IconSprite.atlas=IconAtlas;
			IconSprite.transform.localScale=new Vector3(184,184,1);
		}
		this.RegisterEventHandle(EM_GAMEEVENT.CanSpin,this);
		this.RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns,this);
	}
	void Update()
	{
		CheackICONAlpha();
	}
	private bool CanChangeICONAlpha=false;
	/// <summary>
	/// The icon is dimmed to 0.7 only when the flag is set, the sprite is not "20", and a respin
	/// counter is positive. Every other path resets it to full colour every frame.
	/// </summary>
	private void CheackICONAlpha()
	{
		if(CanChangeICONAlpha)
		{
			if(IconSprite.spriteName!="20")
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow>0||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus>0)
				{
					ReSpinIconAlpha(0.7f,0.7f,0.7f);
					if(IconSprite.spriteName=="32")
					{
						// Random.Range with ints excludes the upper bound, so the new name is "1"
						// to "10".
						IconSprite.spriteName=Random.Range(1,11).ToString();
					}
					return;
				}
			}
		}
		ReSpinIconAlpha(1,1,1);
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
		// The flag is recomputed at each CanSpin from the current respin counters.
		if(EventId==EM_GAMEEVENT.CanSpin)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow>0||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus>0)
			{
				CanChangeICONAlpha=true;
			}else{
				CanChangeICONAlpha=false;
			}
		}
		if(EventId==EM_GAMEEVENT.ReSpinNewBouns)
		{
			ReSpinIconAlpha(1,1,1);
		}
	}
	private void ReSpinIconAlpha(float r,float g ,float b)
	{
		IconSprite.color=new Color(r,g,b);
	}
	public void ResetPropWildAnim()
	{
		// The saved name stays set after AlphaAnimEnd restores the sprite, so this can still run
		// once that has happened.
		if(m_OldSpritName!=string.Empty)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeThreeThree)
			{
				IconSprite.atlas=IconAtlas2;
				IconSprite.transform.localScale=new Vector3(184,184,1);
			}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count>0)
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
				{
					IconSprite.atlas=IconAtlas4;
				}else{
					IconSprite.atlas=IconAtlas3;
				}
				IconSprite.transform.localScale=new Vector3(220,220,1);
			}else{
				IconSprite.atlas=IconAtlas;
				IconSprite.transform.localScale=new Vector3(184,184,1);
			}
			IconSprite.spriteName=m_OldSpritName;
			IconSprite.transform.localPosition=new Vector3(IconSprite.transform.localPosition.x,IconSprite.transform.localPosition.y,0);
			m_OldSpritName=string.Empty;
		}
	}
	public void StartPropWildAnim(int TimesIndex)
	{
		// If a swap is already running, PropWildAnim is sent at once instead.
		if(!m_IfStartAnim)
		{
			m_OldSpritName=IconSprite.spriteName;
			// Kept as the duration of the later fade-in; the fade-out itself lasts only 0.1 s.
			m_OldIconAlphaTime=2;
			IconAlpha.from=1;
			IconAlpha.to=0;
			m_IfStartAnim=true;
			m_IfStartAnimStart=true;
			m_TimesIndex=TimesIndex;
			IconAlpha.duration=0.1f;
			IconAlpha.Play(true);
		}else{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim,"0",null);
		}
	}
	private void AlphaAnimEnd()
	{
		if(m_IfStartAnim)
		{
			// First fade end: swap to the wild sprite, then play the tween in reverse to fade it
			// back in.
			if(m_IfStartAnimStart)
			{
				m_IfStartAnimStart=false;
				IconSprite.atlas=PropAtlas;
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeToFive)
				{
					IconSprite.spriteName="Wild5_3";
					IconSprite.transform.localScale=new Vector3(184f,184f,1);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.FourToFive)
				{
					IconSprite.spriteName="Wild5_4";
					IconSprite.transform.localScale=new Vector3(184f,138f,1);
				}
				else
				{
					IconSprite.spriteName="Wild5_5";
					IconSprite.transform.localScale=new Vector3(184f,110f,1);
				}
				IconSprite.transform.localPosition=new Vector3(IconSprite.transform.localPosition.x,IconSprite.transform.localPosition.y,-13f);
				IconAlpha.Play(false);
			}else{
				// Second fade end: the original sprite comes back only when m_TimesIndex is above
				// 1; otherwise the wild stays until ResetPropWildAnim.
				if(m_TimesIndex>1)
				{
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeThreeThree)
					{
						IconSprite.atlas=IconAtlas2;
						IconSprite.transform.localScale=new Vector3(184,184,1);
					}else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count>0)
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
						{
							IconSprite.atlas=IconAtlas4;
						}else{
							IconSprite.atlas=IconAtlas3;
						}
						IconSprite.transform.localScale=new Vector3(220,220,1);
					}else{
						IconSprite.atlas=IconAtlas;
						IconSprite.transform.localScale=new Vector3(184,184,1);
					}
					IconSprite.spriteName=m_OldSpritName;
					IconSprite.transform.localPosition=new Vector3(IconSprite.transform.localPosition.x,IconSprite.transform.localPosition.y,0);
				}
				// The tween is left set to 0→1 over 2 s for later plays.
				IconAlpha.duration=m_OldIconAlphaTime;
				IconAlpha.from=0;
				IconAlpha.to=1;
				m_IfStartAnim=false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim,"0",null);
			}
		}
	}
}
