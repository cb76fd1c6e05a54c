/*
 * Runs a clone effect on a slot reel: it stamps one icon value into three consecutive icon slots
 * in the slots DB, slides the object along X, and loops a sprite animation on six sprites while a
 * sound plays. Awake registers for the EndClone event and loads the clip. F_Init sets the tween
 * endpoints, builds the animations, writes the DB and then broadcasts StartClone. Start plays the
 * sound, enables both tweens and starts the six handles, which Update then advances each frame. An
 * EndClone event unregisters the listener and destroys the object. Start relies on F_Init having
 * already given the handles their atlas and sprites.
 */
using UnityEngine;

public class Slots_Clone : ViewBase, EventHandler
{
	//动画
	public TweenPosition ClonePosition;
	public TweenScale CloneScale;
	/// <summary>
	/// Reel index for the DB writes: it covers icon slots m_changeID*3 through m_changeID*3+2.
	/// </summary>
	int m_changeID;
	/// <summary>
	/// Icon value parsed from F_Init; only 8 and 9 choose a specific animation atlas.
	/// </summary>
	int m_changeValue;
	private AudioClip m_Audio;
	private AudioSource m_Source;
	//atlas
	public UIAtlas CloneAtlas8;
	public UIAtlas CloneAtlas8_256;
	public UIAtlas CloneAtlas9;
	public UIAtlas CloneAtlas9_256;


	public UISprite Clone_1Img;
	public UISprite Clone_2Img;
	public UISprite Clone_3Img;
	public UISprite Clone_4Img;
	public UISprite Clone_5Img;
	public UISprite Clone_6Img;
	private AnimHandle Clone_1Anim = new AnimHandle();
	private AnimHandle Clone_2Anim = new AnimHandle();
	private AnimHandle Clone_3Anim = new AnimHandle();
	private AnimHandle Clone_4Anim = new AnimHandle();
	private AnimHandle Clone_5Anim = new AnimHandle();
	private AnimHandle Clone_6Anim = new AnimHandle();

	bool m_PlayAnim;
	int m_AnimMaxCount = 27;//动画最大帧数
	int m_AnimCount = 0;//动画播放到第几帧

	void Awake()
	{
		safeUseDB();
		// Paired with UnregisterObjEvent in DestoryClone, so this object receives EndClone until
		// it is destroyed there.
		m_ControlMgr.m_EventMgr.RegisterEvent(EM_GAMEEVENT.EndClone, this);
		initSoundEff();
	}

	void Start()
	{
		PlayEff();
		ClonePosition.enabled = true;
		CloneScale.enabled = true;
		SatrtPlayAnim();
	}

	/// <summary>
	/// Once m_PlayAnim is set, all six handles are stepped every frame.
	/// </summary>
	void Update()
	{
		if (m_PlayAnim)
		{
			Clone_1Anim.F_Update();
			Clone_2Anim.F_Update();
			Clone_3Anim.F_Update();
			Clone_4Anim.F_Update();
			Clone_5Anim.F_Update();
			Clone_6Anim.F_Update();
		}
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch (EventId)
		{
			case EM_GAMEEVENT.EndClone:
				DestoryClone();
				break;
		}
	}
	public void F_Init(float moveX, string iconID, int changeID)
	{
		// Only X changes, because Y comes from the current position at both ends and Z is fixed at
		// -5. For example, position (120, 40) and moveX 300 tween from (120, 40, -5) to (300, 40,
		// -5).
		ClonePosition.from.x = ClonePosition.transform.localPosition.x;
		ClonePosition.from.y = ClonePosition.transform.localPosition.y;
		ClonePosition.from.z = -5;
		ClonePosition.to.x = moveX;
		ClonePosition.to.y = ClonePosition.transform.localPosition.y;
		ClonePosition.to.z = -5;
		m_changeID = changeID;
		// int.Parse throws on a non-numeric iconID, which stops F_Init before any DB write or
		// event.
		m_changeValue = int.Parse(iconID);

		F_InitAnim();

		// Each reel owns three slots; changeID 2 writes indices 6, 7 and 8.
		int nowID = m_changeID * 3;
		m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(nowID, m_changeValue);
		m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(nowID + 1, m_changeValue);
		m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(nowID + 2, m_changeValue);
		// Sent after the DB writes, so listeners already see the new icon values.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartClone, null, null);
	}
	//播放动画开始改变图标
	void OnCloneEnd()
	{
		Debuger.Log("ChangeIconAndEnd");
		ChangeIconAndEnd();
	}
	/// <summary>
	/// Sends the icon value as a string in the first parameter.
	/// </summary>
	void ChangeIconAndEnd()
	{
		//发出图标改变结束的消息
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IconStopChangeClone, m_changeValue.ToString(), null);
	}
	void DestoryClone()
	{
		//取消事件
		UnregisterObjEvent(this);
		// Unregistering first stops the event manager from keeping a listener whose object is
		// gone.
		Destroy(gameObject);
	}
	private void initSoundEff()
	{
		string curMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// If the lookup gives nothing, m_Audio stays unset.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone))
		{
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone);
		}
	}
	public void PlayEff()
	{
		// A setting of zero means effects are off, so no sound plays.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			// When the clip is already playing, the source this object started is stopped and
			// replaced. m_Source is null on the first call, hence the check.
			if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
			{
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
			}
			else
			{
				if (m_Source)
					m_Source.Stop();
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
			}
		}
	}
	public void F_InitAnim()
	{
		string atlasResName = string.Empty;
		// Any value other than 8 leaves the name empty or sets icon_9_Anim, and both take the
		// non-8 branch in InitWildAnimRes.
		if (m_changeValue == 8)
		{
			atlasResName = "icon_8_Anim";
		}
		else if (m_changeValue == 9)
		{
			atlasResName = "icon_9_Anim";
		}

		UIAtlas tempAtlas = null;
		tempAtlas = InitWildAnimRes(atlasResName);
		// All six sprites share one atlas. Each handle gets that atlas, starts from sprite "01"
		// and runs at speed 15.
		Clone_1Img.atlas = tempAtlas;
		Clone_1Img.spriteName = "01";
		Clone_1Img.MakePixelPerfect();
		Clone_1Anim.F_AddAnimAtlas(Clone_1Img.atlas);
		Clone_1Anim.F_SetPlayAnimObj(Clone_1Img);
		Clone_1Anim.AnimPlaySpeed = 15;

		Clone_2Img.atlas = tempAtlas;
		Clone_2Img.spriteName = "01";
		Clone_2Img.MakePixelPerfect();
		Clone_2Anim.F_AddAnimAtlas(Clone_2Img.atlas);
		Clone_2Anim.F_SetPlayAnimObj(Clone_2Img);
		Clone_2Anim.AnimPlaySpeed = 15;

		Clone_3Img.atlas = tempAtlas;
		Clone_3Img.spriteName = "01";
		Clone_3Img.MakePixelPerfect();
		Clone_3Anim.F_AddAnimAtlas(Clone_3Img.atlas);
		Clone_3Anim.F_SetPlayAnimObj(Clone_3Img);
		Clone_3Anim.AnimPlaySpeed = 15;

		Clone_4Img.atlas = tempAtlas;
		Clone_4Img.spriteName = "01";
		Clone_4Img.MakePixelPerfect();
		Clone_4Anim.F_AddAnimAtlas(Clone_4Img.atlas);
		Clone_4Anim.F_SetPlayAnimObj(Clone_4Img);
		Clone_4Anim.AnimPlaySpeed = 15;

		Clone_5Img.atlas = tempAtlas;
		Clone_5Img.spriteName = "01";
		Clone_5Img.MakePixelPerfect();
		Clone_5Anim.F_AddAnimAtlas(Clone_5Img.atlas);
		Clone_5Anim.F_SetPlayAnimObj(Clone_5Img);
		Clone_5Anim.AnimPlaySpeed = 15;

		Clone_6Img.atlas = tempAtlas;
		Clone_6Img.spriteName = "01";
		Clone_6Img.MakePixelPerfect();
		Clone_6Anim.F_AddAnimAtlas(Clone_6Img.atlas);
		Clone_6Anim.F_SetPlayAnimObj(Clone_6Img);
		Clone_6Anim.AnimPlaySpeed = 15;
	}
	/// <summary>
	/// 开始播放动画
	/// </summary>
	void SatrtPlayAnim()
	{
		m_PlayAnim = true;
		Clone_1Img.enabled = true;
		// The guard keeps a handle that is already running from restarting.
		if (!Clone_1Anim.IsPlayingAnim)
		{
			Clone_1Anim.F_StartPlayAnim(true, true, null, string.Empty);
		}
		Clone_2Img.enabled = true;
		if (!Clone_2Anim.IsPlayingAnim)
		{
			Clone_2Anim.F_StartPlayAnim(true, true, null, string.Empty);
		}
		Clone_3Img.enabled = true;
		if (!Clone_3Anim.IsPlayingAnim)
		{
			Clone_3Anim.F_StartPlayAnim(true, true, null, string.Empty);
		}
		Clone_4Img.enabled = true;
		if (!Clone_4Anim.IsPlayingAnim)
		{
			Clone_4Anim.F_StartPlayAnim(true, true, null, string.Empty);
		}
		Clone_5Img.enabled = true;
		if (!Clone_5Anim.IsPlayingAnim)
		{
			Clone_5Anim.F_StartPlayAnim(true, true, null, string.Empty);
		}
		Clone_6Img.enabled = true;
		if (!Clone_6Anim.IsPlayingAnim)
		{
			Clone_6Anim.F_StartPlayAnim(true, true, null, string.Empty);
		}
	}
	UIAtlas InitWildAnimRes(string resName)
	{
		// Reuses a cached atlas by name. On a miss it builds one from the current mission's
		// texture, choosing the template atlas by icon name and by whether V_New256 is empty.
		UIAtlas tempSave = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (tempSave == null)
		{
			string curMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D animRes = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(curMissionName, resName);
			if (resName == "icon_8_Anim")
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					tempSave = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(animRes, resName, CloneAtlas8, string.Empty);
				}
				else
				{
					tempSave = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(animRes, resName, CloneAtlas8_256, string.Empty);
				}
			}
			else
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					tempSave = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(animRes, resName, CloneAtlas9, string.Empty);
				}
				else
				{
					tempSave = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(animRes, resName, CloneAtlas9_256, string.Empty);
				}
			}

		}
		return tempSave;
	}
	/// <summary>
	/// 播放动画到最后一帧
	/// </summary>
	void PlayAnimLastFrame()
	{
		// Counts calls; the 27th call reaches m_AnimMaxCount and ends the effect.
		m_AnimCount++;
		if (m_AnimCount >= m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}
	/// <summary>
	/// 动画播放结束
	/// </summary>
	public void F_PlayAnimEnd()
	{
		// The counter is reset before the object is destroyed.
		m_AnimCount = 0;
		Destroy(gameObject);
	}
}
