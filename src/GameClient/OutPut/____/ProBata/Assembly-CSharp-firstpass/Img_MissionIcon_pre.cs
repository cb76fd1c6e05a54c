/*
 * Shows a mission's icon on one UISprite. The icon comes either from four prefab atlases loaded in
 * Awake, picked by sprite name, or from a texture read from a stream or resource file and placed
 * through the atlas manager.
 */
using System;
using UnityEngine;

public class Img_MissionIcon_pre : ViewBase
{
	public UISprite MissionIcon;

	private Texture2D m_MissionTexture;

	private UIAtlas[] PrefabIconAtlas = new UIAtlas[4];

	private void Awake()
	{
		safeUseDB();
		MissionIcon.atlas = Resources.Load<UIAtlas>("Game/关卡选择/关卡表现");
		MissionIcon.name = "ComingSoon";
		for (int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/关卡选择/ICON" + (i + 1));
		}
	}

	private void OnDestroy()
	{
		PrefabIconAtlas = null;
		MissionIcon.atlas = null;
	}

	public void SetPicPrefab(string missionName)
	{
		// Searches the atlases in order and uses the first one that holds the sprite; the sprite
		// name is set even when none matches.
		for (int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			if (PrefabIconAtlas[i].GetListOfSprites().Contains(missionName))
			{
				MissionIcon.atlas = PrefabIconAtlas[i];
				break;
			}
		}
		MissionIcon.spriteName = missionName;
		MissionIcon.transform.localScale = new Vector3(328f, 328f, 1f);
	}

	public void SetPicFromStream(string m_MissionIconPath, string m_IconId)
	{
		m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(m_MissionIconPath);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
		MissionIcon.transform.localScale = new Vector3(328f, 328f, 1f);
	}

	public void SetPicFromRes(string m_MissionIconPath, string m_IconId, string Add = "")
	{
		m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_MissionIconPath);
		// Add prefixes only the key handed to the atlas manager; the texture is loaded from the
		// bare path.
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, Add + m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
		MissionIcon.transform.localScale = new Vector3(328f, 328f, 1f);
	}
}
