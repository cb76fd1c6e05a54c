/*
 * Shows a mission's icon, chosen from prefab atlases or loaded from a file, with an optional
 * jackpot counter and a race countdown. Start runs only if a GameObject named "Loig" exists; it
 * then reads the current mission and starts the jackpot count-up. Update drives three timers on
 * that mission: a five-second swap between the jackpot and race views, a twenty-second jackpot
 * climb, and a one-second race countdown. The countdown writes back into the mission object taken
 * from the DB.
 */
using System;
using UnityEngine;

public class Img_MissionIconNew_pre : ViewBase
{
	public GameObject JackPotFather;

	public GameObject RaceFather;

	public GameObject JackPot;

	public UILabel JackPotValue;

	public GameObject RacePanel;

	public UISprite RacePanelBG;

	public UILabel PoolNum;

	public UILabel PlayerNum;

	public UILabel CloseTime;

	public UISlider CloseSlider;

	public UISprite SliderFontImg;

	public UISprite MissionIcon;

	private Texture2D m_MissionTexture;

	private MissionDB.MissionInfo m_missionInfo;

	/// <summary>
	/// Four icon atlases loaded in Awake, searched in order by SetPicPrefab.
	/// </summary>
	private UIAtlas[] PrefabIconAtlas = new UIAtlas[4];

	private string m_FullTime = "RaceTimeFont";

	private string m_LittleTime = "RaceTimeYello";

	private string m_LessTime = "RaceTimeRed";

	private double m_JackPotValue;

	private double m_JackPotValueSpeed;

	/// <summary>
	/// Length in seconds of the jackpot climb in Update.
	/// </summary>
	private float m_StartJackPotTime = 20f;

	private bool m_IfStartJackPot;

	private float m_StartJackPotGo;

	/// <summary>
	/// Starts at 1 so the first Update frame runs a countdown tick at once.
	/// </summary>
	private float m_Refresh = 1f;

	private bool m_IfJackpot = true;

	/// <summary>
	/// Starts equal to m_jackPotTime, so the first frame with both panels active swaps straight to
	/// the jackpot view.
	/// </summary>
	private float m_JackPotGo = 5f;

	private float m_jackPotTime = 5f;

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

	private void Start()
	{
		if (!GameObject.Find("Loig"))
		{
			return;
		}
		m_missionInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		if (m_missionInfo != null)
		{
			// Only a non-negative last jackpot entry starts the counter; otherwise the jackpot
			// block stays hidden.
			if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] >= 0)
			{
				ReFreshMissionJackPot();
				return;
			}
			m_IfStartJackPot = false;
			m_StartJackPotGo = 0f;
			JackPot.SetActive(value: false);
		}
	}

	private void Update()
	{
		if (m_missionInfo == null)
		{
			return;
		}
		if (JackPot.activeSelf)
		{
			// With a race running the jackpot and race views alternate every five seconds;
			// otherwise only the race view is kept on.
			if (RacePanel.activeSelf)
			{
				m_JackPotGo += Time.deltaTime;
				if (m_JackPotGo >= m_jackPotTime)
				{
					m_JackPotGo = 0f;
					if (m_IfJackpot)
					{
						m_IfJackpot = false;
						JackPotFather.SetActive(value: true);
						RaceFather.SetActive(value: false);
					}
					else
					{
						m_IfJackpot = true;
						JackPotFather.SetActive(value: false);
						RaceFather.SetActive(value: true);
					}
				}
			}
			else
			{
				RaceFather.SetActive(value: true);
			}
		}
		if (m_IfStartJackPot)
		{
			m_StartJackPotGo += Time.deltaTime;
			m_JackPotValue += Time.deltaTime * m_JackPotValueSpeed;
			// After twenty seconds the value snaps to the exact last jackpot entry, which clears
			// any drift from summing frame steps.
			if (m_StartJackPotGo > m_StartJackPotTime)
			{
				if (m_missionInfo.AllJackPot.Count > 0)
				{
					m_JackPotValue = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1];
				}
				m_IfStartJackPot = false;
				m_StartJackPotGo = 0f;
			}
			JackPotValue.text = m_JackPotValue.ToString("n0");
		}
		if (!m_missionInfo.isRace)
		{
			return;
		}
		m_Refresh += Time.deltaTime;
		if (m_Refresh >= 1f)
		{
			m_Refresh -= 1f;
			// Each whole second takes one off CloseTime; at zero the race ends and ShowMissionInfo
			// hides its panel.
			m_missionInfo.CloseTime--;
			if (m_missionInfo.CloseTime <= 0)
			{
				m_missionInfo.isRace = false;
			}
			ShowMissionInfo();
		}
	}

	private void ShowMissionInfo()
	{
		if (m_missionInfo.isRace)
		{
			RacePanel.SetActive(value: true);
		}
		else
		{
			RacePanel.SetActive(value: false);
		}
		if (m_missionInfo.isRace)
		{
			ShowRaceInfo();
		}
	}

	private void ShowRaceInfo()
	{
		CountRace();
		PlayerNum.text = m_missionInfo.popleNum.ToString("n0");
		PoolNum.text = m_missionInfo.RacePool;
		// Race types other than 1 and 2 keep the current background.
		if (m_missionInfo.RaceType == 2)
		{
			RacePanelBG.spriteName = "RaceInfo2";
		}
		else if (m_missionInfo.RaceType == 1)
		{
			RacePanelBG.spriteName = "RaceInfo";
		}
	}

	private void CountRace()
	{
		TimeSpan timeSpan = new TimeSpan(0, 0, m_missionInfo.CloseTime);
		// Hours include whole days, so 90,000 seconds shows "25:00:00".
		CloseTime.text = $"{timeSpan.Days * 24 + timeSpan.Hours:0}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
		// Fraction of race time already passed: AllTime 3600 and CloseTime 600 give 0.83, which
		// picks the middle sprite.
		float num = 1f - (float)m_missionInfo.CloseTime / (float)m_missionInfo.AllTime;
		CloseSlider.sliderValue = num;
		if (num <= 0.7f)
		{
			SliderFontImg.spriteName = m_FullTime;
		}
		else if (num > 0.7f && num <= 0.9f)
		{
			SliderFontImg.spriteName = m_LittleTime;
		}
		else
		{
			SliderFontImg.spriteName = m_LessTime;
		}
	}

	private void ReFreshMissionJackPot()
	{
		JackPot.SetActive(value: true);
		if (!m_IfStartJackPot)
		{
			double num = 0.0;
			if (m_missionInfo.AllJackPot.Count > 0)
			{
				num = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1];
			}
			// A value at or below the target restarts from half of it: a target of 10,000 climbs
			// from 5,000 at 250 per second.
			if (m_JackPotValue <= num)
			{
				m_JackPotValue = num / 2.0;
			}
			JackPotValue.text = m_JackPotValue.ToString("n0");
			m_JackPotValueSpeed = (num - m_JackPotValue) / (double)m_StartJackPotTime;
			m_IfStartJackPot = true;
			m_StartJackPotGo = 0f;
		}
	}

	private void OnDestroy()
	{
		PrefabIconAtlas = null;
		MissionIcon.atlas = null;
	}

	public void SetPicPrefab(string missionName)
	{
		for (int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			// The first atlas that holds the sprite wins; if none holds it, the atlas is unchanged
			// but the sprite name is still set.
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
