/*
 * Shows a frame animation on one sprite from an atlas that is loaded from a stream file or from
 * resources. Atlases are looked up by name in the atlas manager first, and are built from a loaded
 * texture only when missing. Call one of the init methods before F_StartPlay, because they give
 * the sprite and its atlas to the AnimHandle. While playing, Update drives the handle, and
 * PlayingCallBack stops after 18 frames have run m_AllMaxPic times.
 */
using System;
using UnityEngine;

/* MissionAnim_pre : 任务图片（动态+固定）
*/

public class MissionAnim_pre : ViewBase
{
	//输入Atlas
	public UIAtlas AnimAtlas;
	//动态播放的Picture(1->18)
	public UISprite AnimSprite;


	//播放次数
	private int m_countMax = 0;
	//是否开始播放
	private bool m_IsStartPlay = false;

	//最大播放图片
	private int m_PlayMaxPic = 18;
	//播放速度
	private int m_playSpeed = 10;
	//最多播放次数
	private int m_AllMaxPic = 1;


	//资源载入播放器(Class)
	private AnimHandle m_AddAnim = new AnimHandle();

	//Mono func:
	//-----
	void Start()
	{
		// safeUseDB is called here and again in each init method, so an init called before Start
		// still has the managers ready.
		safeUseDB();
	}

	void Update()
	{
		if(m_IsStartPlay)
		{
			// The handle advances frames only while this flag is set, so StopPlay freezes it at
			// once.
			m_AddAnim.F_Update();
		}
	}
	//------


	//Func
	//------
	/// <summary>
	/// stop播放动画
	/// </summary>
	public void StopPlay()
	{
		m_IsStartPlay = false;
		// Resetting the count means the next F_StartPlay plays full cycles again.
		m_countMax = 0;
		AnimSprite.enabled = false;
		m_AddAnim.F_StopPlayAnim();
	}

	/// <summary>
	/// 初始化：Stream载入图片(Atlas)
	/// </summary>
	/// <param name="resName">资源名字</param>
	/// <param name="modelAtlas">Atlas模板</param>
	private UIAtlas InitWildAnimStream(string resName, UIAtlas modelAtlas)
	{
		
		UIAtlas atlasRes = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (atlasRes == null)
		{	
			//新资源
			Texture2D sprTex = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(resName);	
			// The "line" argument and the model atlas are passed unchanged to the atlas manager,
			// which builds the new atlas from the texture.
			atlasRes = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(sprTex, resName, modelAtlas, "line");
		}
		return atlasRes;
	}

	/// <summary>
	/// 初始化：资源载入图片(Atlas)
	/// </summary>
	/// <param name="resName">资源名字</param>
	/// <param name="modelAtlas">Atlas模板</param>
	private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
	{
		
		UIAtlas atlasRes = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (atlasRes == null)
		{
			//新资源
			Texture2D sprTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resName);
			atlasRes = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(sprTex, resName, modelAtlas, "line");
		}
		return atlasRes;
	}

	//Func：开始播放
	public void F_StartPlay()
	{
		// A call during playback is ignored, so the current cycle is not restarted.
		if(m_AddAnim.IsPlayingAnim == false)
		{
			// The callback is passed by name as a string, so PlayingCallBack must keep that name.
			m_AddAnim.F_StartPlayAnim(true, true, gameObject, "PlayingCallBack");
			AnimSprite.enabled = true;
			m_IsStartPlay = true;
		}
	}
	//Func：Stream初始化
	public void F_InitAtlasFromStream(string animSpriteName)
	{
		//初始化Atlas
		safeUseDB();
		AnimSprite.atlas = InitWildAnimStream(animSpriteName, AnimAtlas);
		// Every init resets to frame "01" and resizes the sprite to that frame's pixel size.
		AnimSprite.spriteName = "01";
		AnimSprite.MakePixelPerfect();

		//动态载入播放
		m_AddAnim.F_AddAnimAtlas(AnimSprite.atlas);
		m_AddAnim.F_SetPlayAnimObj(AnimSprite);
		m_AddAnim.AnimPlaySpeed = m_playSpeed;
	}
	//Func：资源初始化
	public void F_InitAtlasFromRes(string animSpriteName)
	{
		//初始化Atlas
		safeUseDB();
		AnimSprite.atlas = InitWildAnimRes(animSpriteName, AnimAtlas);
		AnimSprite.spriteName = "01";
		AnimSprite.MakePixelPerfect();

		//动态载入播放
		m_AddAnim.F_AddAnimAtlas(AnimSprite.atlas);
		m_AddAnim.F_SetPlayAnimObj(AnimSprite);
		m_AddAnim.AnimPlaySpeed = m_playSpeed;
	}
	//------
	//CallBack:
	//-----
	private void PlayingCallBack()
	{
		// With 18 frames and m_AllMaxPic at 1, the first wrap of the index stops playback, so the
		// animation runs once.
		if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
		{
			m_AddAnim.AnimPlayIndex = 0;
			m_countMax++;
			if (m_countMax >= m_AllMaxPic)
			{
				StopPlay();
			}
		}
	}

	//----------
}
