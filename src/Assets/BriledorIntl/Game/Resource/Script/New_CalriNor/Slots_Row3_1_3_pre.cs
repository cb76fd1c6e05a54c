/*
 * Drives one reel strip of a slot machine: a column of instantiated icon sprites that scrolls
 * downward each frame until it reaches a target height, then bounces back into place. Update
 * compares the strip's y with m_NextCheckPos and, on each arrival, either adds another batch of
 * random icons, starts the stop bounce once a result has arrived, or destroys the strip if it had
 * already stopped once. F_RunOut starts a spin; the stop comes from F_RecvEnd or the SpinStop and
 * SpinEnd events, which call CountStopIconPos to place the result icons. Progress is reported to
 * recvObj by SendMessage ("RowStartEnd", "RowInEnd"), and effects go to the Slots_5_4Pre component
 * two parents up.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slots_Row3_1_3_pre : ViewBase, EventHandler
{
	public GameObject SlotsPic_pre;

	public TweenPosition StartAnim;

	public GameObject recvObj;

	public AudioClip SlotsStopSoundEff;

	/// <summary>
	/// Column index of this strip; it selects this row's entries in the slots database (row info,
	/// depth list at m_RowNum * 4 + i, stop-sound lists).
	/// </summary>
	private int m_RowNum;

	/// <summary>
	/// Signed scroll speed in local units per second; positive moves the strip down, negative moves
	/// it up during the bounce.
	/// </summary>
	private float m_movePos;

	/// <summary>
	/// Target y for the current leg of travel; Update acts once the strip's y is at or below it (or
	/// at or above it while bouncing).
	/// </summary>
	private float m_NextCheckPos;

	private float m_nowRollPos;

	private bool m_isRecv;

	private bool m_isRoll;

	private bool m_IfRollStart;

	/// <summary>
	/// Seconds since F_RunOut; if it passes m_RollStartTime (50 s) while the spin is still running,
	/// Update leaves for the "UserLogin" scene.
	/// </summary>
	private float m_RollStartGo;

	/// <summary>
	/// Set once the strip has finished its stop bounce; on the next spin, reaching the target
	/// destroys the strip instead of stopping again.
	/// </summary>
	private bool m_IsDestroy;

	private bool m_IsFirstNew;

	private bool m_IsEndAnimStart;

	private bool m_IsRollEndNeedAnim;

	private bool m_IsSlowDown;

	private bool m_IsSlowDownStart;

	/// <summary>
	/// Bounce overshoot, set in Start to (int)(-138 * 0.6) = -82, so the strip overshoots its stop
	/// point by 82 units and comes back.
	/// </summary>
	private int m_RollBackHeight;

	private float slowDownTimeGo;

	private bool m_ifFreeSpin;

	private bool m_IfBonusScatterDelay;

	private bool m_SlowDownFirst;

	private float m_SlowDownTimeAdd;

	private bool m_NewStopVoice;

	private bool m_DelayNext;

	private bool m_EndChangeIcon;

	private int m_EndChangeIconIndex;

	private bool m_checkOnceEnd;

	/// <summary>
	/// Used both as the number of icons added per refill and as a speed factor: 13 * 138 = 1794
	/// units per second.
	/// </summary>
	private int m_RollSpeed = 13;

	private int m_RollSlowSpeed = 18;

	private float m_RollSlowLevel = 3f;

	private int m_RollFixPosY = -69;

	private int m_IconH = 138;

	private int m_IconHPic = 184;

	private int m_IconW = 184;

	private int m_IconStart = -138;

	private float m_RollStartTime = 50f;

	private float slowDownTime = 2f;

	public float m_BonusScatterDelayTime = 2f;

	public float m_BonusScatterDelayLongTime = 6f;

	private float m_BonusScatterDelayTimeGo = 3f;

	/// <summary>
	/// Sprite names of every icon ever added; unlike m_ImgObj it is not trimmed in AddRollIcon, so
	/// the two lists line up from their ends, not their starts.
	/// </summary>
	private List<string> m_Img = new List<string>();

	/// <summary>
	/// Live icon sprites, oldest (lowest) first; once the strip is stopped, entries Count-5 to
	/// Count-2 are the four visible icons.
	/// </summary>
	private List<UISprite> m_ImgObj = new List<UISprite>();

	/// <summary>
	/// Must be called before Start runs, since InitStartRoll reads m_IsFirstNew to decide whether
	/// to show the current result.
	/// </summary>
	public void F_InitImg(int rowNum, bool isFirst)
	{
		safeUseDB();
		m_RowNum = rowNum;
		m_IsFirstNew = isFirst;
	}

	private void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		InitStartRoll();
		// Computed after InitStartRoll, which does not read it.
		m_RollBackHeight = (int)((float)(-m_IconH) * 0.6f);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// SpinStop cancels a pending bonus/scatter delay and stops at once at speed 40; without a
		// delay it only raises m_RollSpeed, leaving m_movePos unchanged.
		if (EventId == EM_GAMEEVENT.SpinStop)
		{
			if (m_IfBonusScatterDelay)
			{
				m_IfBonusScatterDelay = false;
				m_RollSpeed = 40;
				m_movePos = m_RollSpeed * m_IconH;
				if (!m_IsDestroy)
				{
					m_isRecv = true;
					CountStopIconPos();
				}
			}
			else
			{
				m_RollSpeed = 40;
			}
		}
		else
		{
			if (EventId != EM_GAMEEVENT.SpinEnd)
			{
				return;
			}
			// SpinEnd drops any deferred icon change and forces a stop only while the strip is
			// still rolling and has not already stopped once.
			m_EndChangeIcon = false;
			if (m_isRoll && !m_IsDestroy)
			{
				m_RollSpeed = 40;
				m_movePos = m_RollSpeed * m_IconH;
				m_isRecv = true;
				CountStopIconPos();
			}
		}
	}

	private void Update()
	{
		if (m_IfRollStart)
		{
			// Spin timeout: after 50 seconds of rolling, loaded resource packs are cleared and the
			// scene is switched, unless a scene change is already under way.
			m_RollStartGo += Time.deltaTime;
			if (m_RollStartGo > m_RollStartTime)
			{
				m_IfRollStart = false;
				m_RollStartGo = 0f;
				if (!m_ControlMgr.m_DBMgr.V_IfChangeing)
				{
					m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
					m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin", false);
				}
			}
		}
		if (m_IfBonusScatterDelay)
		{
			// Countdown set by F_RecvEnd (2 s, or 6 s when SpinResult); on expiry the normal speed
			// is restored and the stop icons are placed.
			m_BonusScatterDelayTimeGo -= Time.deltaTime;
			if (m_BonusScatterDelayTimeGo <= 0f)
			{
				m_IfBonusScatterDelay = false;
				m_RollSpeed = ((!m_ifFreeSpin) ? 13 : 16);
				m_movePos = m_RollSpeed * m_IconH;
				if (!m_IsDestroy)
				{
					m_isRecv = true;
					CountStopIconPos();
				}
			}
		}
		if (!m_isRoll)
		{
			return;
		}
		// Next y is computed from speed and frame time but only written back at the end of Update,
		// after the target checks may have clamped it.
		m_nowRollPos = base.transform.localPosition.y - m_movePos * Time.deltaTime;
		if (m_IsSlowDown)
		{
			slowDownTimeGo += Time.deltaTime;
			if (slowDownTimeGo > slowDownTime)
			{
				if (m_movePos > 0f)
				{
					m_movePos = m_RollSpeed * m_IconH;
				}
				if (m_movePos < 0f)
				{
					m_movePos = (float)(-m_RollSpeed) * m_IconH;
				}
				m_IsSlowDown = false;
			}
		}
		if (m_IsSlowDownStart)
		{
			// First frames of the bounce: the landing sounds play once, then speed is lerped from
			// -1800 to -90 upward; m_SlowDownTimeAdd grows 25 per second, so the lerp saturates
			// after about 0.04 s.
			if (m_SlowDownFirst)
			{
				if (m_IsEndAnimStart)
				{
					m_IsEndAnimStart = false;
					if (m_NewStopVoice)
					{
						m_NewStopVoice = false;
						PlayNewSpeedEff();
					}
					else if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
					{
						m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SlotsStopSoundEff);
					}
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundList.Contains(m_RowNum))
					{
						PlayLockWildEff();
					}
					// The free-spin wild sound needs free spins running (or just ended) and the
					// icon at index m_RowNum * 3 to parse as 11; int.Parse throws if that entry is
					// not numeric.
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != string.Empty && (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin) && int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_RowNum * 3)) == 11)
					{
						PlayFreeSpinWildEff();
					}
				}
				m_SlowDownTimeAdd += Time.deltaTime * 25f;
				m_movePos = Mathf.Lerp((float)(-m_RollSlowSpeed * 100), -m_RollSlowSpeed * 5, m_SlowDownTimeAdd);
			}
			// Sends "RowStartEnd" once, when the bounce is within 82 / 3 ≈ 27 units of its end,
			// unless F_RecvEndDelay has asked to hold it.
			if (m_checkOnceEnd && m_NextCheckPos - m_nowRollPos <= (float)(-m_RollBackHeight) / m_RollSlowLevel && !m_DelayNext)
			{
				m_checkOnceEnd = false;
				recvObj.SendMessage("RowStartEnd");
			}
			// Bounce finished: the position is clamped to the target, all roll and slowdown flags
			// reset, and the strip is marked as stopped through OnBounceInEnd.
			if (m_nowRollPos >= m_NextCheckPos)
			{
				m_nowRollPos = m_NextCheckPos;
				m_IsSlowDownStart = false;
				slowDownTimeGo = 0f;
				m_IsSlowDown = false;
				m_isRoll = false;
				m_IfRollStart = false;
				m_movePos = m_RollSpeed * m_IconH;
				m_SlowDownFirst = false;
				m_SlowDownFirst = false;
				m_SlowDownTimeAdd = 0f;
				OnBounceInEnd();
				// A change requested by F_EndChangeIcon is applied only here, after landing, and
				// only if the database still lists this row.
				if (m_EndChangeIcon)
				{
					m_EndChangeIcon = false;
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RowNum))
					{
						F_RealEndChangeIcon(m_EndChangeIconIndex);
					}
				}
			}
		}
		else if (!(m_nowRollPos > m_NextCheckPos))
		{
			if (m_IsDestroy)
			{
				CanEndAnim();
			}
			else if (m_isRecv)
			{
				m_isRecv = false;
				InitStartAnim();
			}
			else if (m_IsRollEndNeedAnim)
			{
				// Start of the bounce: the target is moved back up by 82 to the real stop point,
				// the strip is nudged up about 8 units, and speed turns negative (-13 * 138).
				m_checkOnceEnd = true;
				m_nowRollPos = m_NextCheckPos;
				m_nowRollPos += -m_RollBackHeight * 0.1f;
				m_IsRollEndNeedAnim = false;
				m_NextCheckPos -= m_RollBackHeight;
				m_movePos = -m_RollSpeed * 138;
				m_IsSlowDown = true;
				m_IsSlowDownStart = true;
				m_IsEndAnimStart = true;
				m_SlowDownFirst = true;
			}
			else
			{
				// No result yet: adds m_RollSpeed more icons above and lowers the target by the
				// same number of icon heights, so the strip keeps scrolling.
				AddRollIcon(m_RollSpeed);
				m_NextCheckPos += -m_IconH * m_RollSpeed;
			}
		}
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, m_nowRollPos, base.transform.localPosition.z);
	}

	public void F_ChangeSpeedSound()
	{
		m_NewStopVoice = true;
	}

	/// <summary>
	/// Starts a spin at 13 icons, or 16 when accelerated; the flag is also kept so a bonus delay
	/// can return to the same speed.
	/// </summary>
	public void F_RunOut(bool isAccelerate = false)
	{
		m_RollSpeed = ((!isAccelerate) ? 13 : 16);
		m_ifFreeSpin = isAccelerate;
		m_isRoll = true;
		m_RollStartGo = 0f;
		m_IfRollStart = true;
		m_movePos = m_RollSpeed * m_IconH;
	}

	public void F_EndChangeIcon(int index)
	{
		m_EndChangeIcon = true;
		m_EndChangeIconIndex = index;
	}

	/// <summary>
	/// Writes one sprite to the four visible stopped icons, Count-5 through Count-2.
	/// </summary>
	public void F_RealEndChangeIcon(int index)
	{
		int num = m_ImgObj.Count - 5;
		m_ImgObj[num].spriteName = index.ToString();
		m_ImgObj[num + 1].spriteName = index.ToString();
		m_ImgObj[num + 2].spriteName = index.ToString();
		m_ImgObj[num + 3].spriteName = index.ToString();
	}

	public void F_RecvEndDelay()
	{
		m_DelayNext = true;
	}

	/// <summary>
	/// SpinStop forces an immediate stop at speed 40; ifDelay slows to 25 and starts the
	/// bonus/scatter countdown instead of stopping; otherwise the stop icons are placed at the
	/// current speed.
	/// </summary>
	public void F_RecvEnd(bool ifDelay, bool SpinStop = false, bool SpinResult = false)
	{
		if (SpinStop)
		{
			if (!m_IsDestroy)
			{
				m_RollSpeed = 40;
				m_movePos = m_RollSpeed * m_IconH;
				m_isRecv = true;
				CountStopIconPos();
			}
		}
		else if (ifDelay)
		{
			PlayBonusScatterEff();
			m_IfBonusScatterDelay = true;
			m_RollSpeed = 25;
			m_movePos = m_RollSpeed * m_IconH;
			if (SpinResult)
			{
				m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
			}
			else
			{
				m_BonusScatterDelayTimeGo = m_BonusScatterDelayTime;
			}
		}
		else if (!m_IsDestroy)
		{
			m_isRecv = true;
			CountStopIconPos();
		}
	}

	private void PlayBonusScatterEff()
	{
		base.transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayBonusScatterEff();
	}

	private void StopBonusScatterEff()
	{
		if (base.transform != null)
		{
			base.transform.parent.parent.GetComponent<Slots_5_4Pre>().StopBonusScatterEff();
		}
	}

	private void PlayNewSpeedEff()
	{
		base.transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayNewSpeedEff();
	}

	private void PlayLockWildEff()
	{
		base.transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayLockWildEff();
	}

	private void PlayFreeSpinWildEff()
	{
		base.transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayFreeSpinWildEff();
	}

	/// <summary>
	/// When more than 50 icon objects exist, the lowest is destroyed per new icon; m_Img keeps
	/// growing, so new icons still get increasing y positions.
	/// </summary>
	private void AddRollIcon(int NeedNum)
	{
		for (int i = 0; i < NeedNum; i++)
		{
			if (m_ImgObj.Count > 50)
			{
				Object.Destroy(m_ImgObj[0].gameObject);
				m_ImgObj.RemoveAt(0);
			}
			int count = m_Img.Count;
			int num = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon();
			m_Img.Add(num.ToString());
			CreateIcon(count);
		}
	}

	private void InitStartRoll()
	{
		AddRollIcon(m_RollSpeed);
		m_movePos = m_RollSpeed * m_IconH;
		// With 13 icons and 138 height: -138 * 8 - 69 = -1173, the y at which the first refill or
		// stop is considered.
		m_NextCheckPos = (float)(-m_IconH) * (float)(m_RollSpeed - 5) + (float)m_RollFixPosY;
		if (m_IsFirstNew)
		{
			ChangeIconInStart();
		}
		CheckLongIconNeedChange();
	}

	/// <summary>
	/// Shows the current result on the first strip: row symbols go to icons 1 upward, icon 0 sits
	/// below the view at y = -138.
	/// </summary>
	private void ChangeIconInStart()
	{
		string text = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
		string[] array = text.Split(',');
		for (int i = 0; i < array.Length; i++)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
			{
				m_ImgObj[i + 1].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_RowNum * 4 + i];
			}
			m_ImgObj[i + 1].spriteName = array[i];
		}
	}

	private bool CreateIcon(int index)
	{
		if (SlotsPic_pre != null)
		{
			GameObject gameObject = (GameObject)Object.Instantiate(SlotsPic_pre);
			if (gameObject != null)
			{
				gameObject.name = "SlotsIcon_" + m_RowNum + "_" + index;
				gameObject.transform.parent = base.transform;
				// Icons are stacked upward from -138 in steps of 138, so index alone fixes each
				// icon's height within the strip.
				gameObject.transform.localPosition = new Vector3(0f, m_IconStart + index * m_IconH, 0f);
				gameObject.transform.localScale = new Vector3(m_IconW, m_IconHPic, 1f);
				UISprite componentInChildren = gameObject.GetComponentInChildren<UISprite>();
				if (componentInChildren != null)
				{
					componentInChildren.spriteName = m_Img[index];
					m_ImgObj.Add(componentInChildren);
					return true;
				}
			}
		}
		return false;
	}

	private void splitImgList()
	{
		string text = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
		string[] array = text.Split(',');
		if (array.Length == 0)
		{
			Debug.LogError("\u5f53\u524d\u8001\u864e\u673a\u56fe\u6807\u4fe1\u606f\u6570\u76ee\u4e0d\u8db3\uff01");
			return;
		}
		// Writes the result from the last symbol backwards, starting one below the topmost icon;
		// the index stops decreasing at 0, so a longer result keeps overwriting entry 0.
		int num = m_Img.Count - 2;
		int num2 = m_ImgObj.Count - 2;
		for (int num3 = array.Length - 1; num3 >= 0; num3--)
		{
			m_Img[num] = array[num3];
			m_ImgObj[num2].spriteName = m_Img[num];
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
			{
				m_ImgObj[num2].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_RowNum * 4 + num3];
			}
			if (num > 0)
			{
				num--;
				num2--;
			}
		}
	}

	/// <summary>
	/// Adjusts the remaining travel to between four and five icon heights, then writes the result
	/// icons and long-icon fixes; m_isRecv is already true here, so CheckLongIconNeedChange takes
	/// its post-result branch.
	/// </summary>
	private void CountStopIconPos()
	{
		if (m_nowRollPos - m_NextCheckPos >= (float)(5 * m_IconH))
		{
			StopChangeHasIcon();
		}
		else
		{
			StopAddNoneIcon();
		}
		splitImgList();
		CheckLongIconNeedChange();
		if (m_nowRollPos < m_NextCheckPos)
		{
			Debug.Log("\u5f53\u524d\u4f4d\u7f6e:" + m_nowRollPos + "\n\u505c\u4e0b\u4f4d\u7f6e:" + m_NextCheckPos + "\n\u6709\u5f02\u5e38");
		}
	}

	/// <summary>
	/// Example: 1000 units left gives ceil(7.25) = 8, so the top 3 icons are removed and the target
	/// is raised by 414, leaving 586 (about 4.25 icons).
	/// </summary>
	private void StopChangeHasIcon()
	{
		float num = (m_nowRollPos - m_NextCheckPos) / (float)m_IconH;
		int num2 = Mathf.CeilToInt(num);
		int num3 = 0;
		if (num2 > 5)
		{
			num3 = num2 - 5;
			for (int i = 0; i < num3; i++)
			{
				Object.Destroy(m_ImgObj[m_ImgObj.Count - 1].gameObject);
				m_ImgObj.RemoveAt(m_ImgObj.Count - 1);
				m_Img.RemoveAt(m_Img.Count - 1);
			}
		}
		m_NextCheckPos += num3 * m_IconH;
	}

	/// <summary>
	/// Example: 300 units left gives ceil(2.17) = 3, so 2 icons are added and the target is lowered
	/// by 276, leaving 576 (about 4.17 icons).
	/// </summary>
	private void StopAddNoneIcon()
	{
		float num = (m_nowRollPos - m_NextCheckPos) / (float)m_IconH;
		int num2 = Mathf.CeilToInt(num);
		int num3 = 5 - num2;
		AddRollIcon(num3);
		m_NextCheckPos -= num3 * m_IconH;
	}

	/// <summary>
	/// Unlike the similar methods below, this hides the icon whether or not the strip has stopped.
	/// </summary>
	public void F_HideIconByIndexSpec(int index)
	{
		int num = m_ImgObj.Count - 5;
		num += index;
		if (num >= 0 && num < m_ImgObj.Count)
		{
			m_ImgObj[num].enabled = false;
		}
		else
		{
			Debug.Log("\u9700\u8981\u663e\u793a\u7684\u56fe\u6807\u8d85\u51fa\u4e86\u63a7\u5236\u8303\u56f4");
		}
	}

	/// <summary>
	/// Only acts on a strip that has stopped or is the initial strip; index 0 to 3 maps to the
	/// visible icons Count-5 upward.
	/// </summary>
	public void F_StartPropWildAnim(int index, int Result)
	{
		if (m_IsDestroy || m_IsFirstNew)
		{
			int num = m_ImgObj.Count - 5;
			num += index;
			if (num >= 0 && num < m_ImgObj.Count)
			{
				m_ImgObj[num].GetComponent<SlotsIcon_pre>().StartPropWildAnim(Result);
			}
			else
			{
				Debug.Log("\u9700\u8981\u663e\u793a\u7684\u56fe\u6807\u8d85\u51fa\u4e86\u63a7\u5236\u8303\u56f4");
			}
		}
	}

	public void F_HideIconByIndex(int index)
	{
		if (m_IsDestroy || m_IsFirstNew)
		{
			int num = m_ImgObj.Count - 5;
			num += index;
			if (num >= 0 && num < m_ImgObj.Count)
			{
				m_ImgObj[num].enabled = false;
			}
			else
			{
				Debug.Log("\u9700\u8981\u663e\u793a\u7684\u56fe\u6807\u8d85\u51fa\u4e86\u63a7\u5236\u8303\u56f4");
			}
		}
	}

	public void F_ChangeIconPicByIndex(int index, int Result)
	{
		if (m_IsDestroy || m_IsFirstNew)
		{
			int num = m_ImgObj.Count - 5;
			num += index;
			if (num >= 0 && num < m_ImgObj.Count)
			{
				m_ImgObj[num].spriteName = Result.ToString();
			}
			else
			{
				Debug.Log("\u9700\u8981\u663e\u793a\u7684\u56fe\u6807\u8d85\u51fa\u4e86\u63a7\u5236\u8303\u56f4");
			}
		}
	}

	public void F_ChangeIconPicByIndexAlpha(int index, int Result)
	{
		if (m_IsDestroy || m_IsFirstNew)
		{
			int num = m_ImgObj.Count - 5;
			num += index;
			if (num >= 0 && num < m_ImgObj.Count)
			{
				m_ImgObj[num].spriteName = Result.ToString();
				m_ImgObj[num].GetComponent<TweenAlpha>().enabled = true;
			}
			else
			{
				Debug.Log("\u9700\u8981\u663e\u793a\u7684\u56fe\u6807\u8d85\u51fa\u4e86\u63a7\u5236\u8303\u56f4");
			}
		}
	}

	/// <summary>
	/// Re-enables the four visible icons, but only when more than 13 icons exist.
	/// </summary>
	public void F_ShowHideIcon()
	{
		if (m_ImgObj.Count > 13)
		{
			m_ImgObj[m_ImgObj.Count - 2].enabled = true;
			m_ImgObj[m_ImgObj.Count - 3].enabled = true;
			m_ImgObj[m_ImgObj.Count - 4].enabled = true;
			m_ImgObj[m_ImgObj.Count - 5].enabled = true;
		}
	}

	public void F_RefrushIcon()
	{
		for (int num = m_ImgObj.Count - 1; num >= 0; num--)
		{
			m_ImgObj[num].MarkAsChangedLite();
		}
	}

	/// <summary>
	/// Lowers the target by the 82-unit overshoot, so the strip passes its stop point before
	/// bouncing back.
	/// </summary>
	private void InitStartAnim()
	{
		m_IsRollEndNeedAnim = true;
		m_NextCheckPos += m_RollBackHeight;
	}

	private void OnBounceInEnd()
	{
		m_IsDestroy = true;
		m_isRoll = false;
		m_IfRollStart = false;
		// Moves the target a full batch lower, so the next F_RunOut scrolls this strip out until
		// Update destroys it.
		m_NextCheckPos += -m_IconH * m_RollSpeed;
		recvObj.SendMessage("RowInEnd", m_RowNum, SendMessageOptions.DontRequireReceiver);
	}

	private void CanEndAnim()
	{
		OnLevelQuit();
	}

	/// <summary>
	/// Unregisters event handling before destroying, so SpinStop and SpinEnd no longer reach this
	/// object.
	/// </summary>
	private void OnLevelQuit()
	{
		UnregisterObjEvent(this);
		CleanAllRes();
		Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Does nothing unless the long-icon style is active, and also skips during or right after free
	/// spins when V_FreeNotLongIcon is set; "-1" from the database means leave that icon unchanged.
	/// </summary>
	private void CheckLongIconNeedChange()
	{
		if (!m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon) || (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != string.Empty && (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)))
		{
			return;
		}
		string text = string.Empty;
		int num = -1;
		if (!m_isRecv)
		{
			text = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 6);
			num = 1;
			if (text != "-1")
			{
				m_ImgObj[num].spriteName = text;
			}
			text = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 5);
			num = 0;
			if (text != "-1")
			{
				m_ImgObj[num].spriteName = text;
			}
			return;
		}
		// After a result, offsets -3 to -1 map to the three icons just below the visible four, and
		// offset 4 to the icon just above them.
		text = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -3);
		num = m_ImgObj.Count - 8;
		if (text != "-1")
		{
			m_ImgObj[num].spriteName = text;
		}
		text = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -2);
		num = m_ImgObj.Count - 7;
		if (text != "-1")
		{
			m_ImgObj[num].spriteName = text;
		}
		text = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -1);
		num = m_ImgObj.Count - 6;
		if (text != "-1")
		{
			m_ImgObj[num].spriteName = text;
		}
		text = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, 4);
		num = m_ImgObj.Count - 1;
		if (text != "-1")
		{
			m_ImgObj[num].spriteName = text;
		}
	}

	private void CleanAllRes()
	{
		m_ImgObj.Clear();
		m_Img.Clear();
	}
}
