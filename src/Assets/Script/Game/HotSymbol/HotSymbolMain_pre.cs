/*
 * Plays the "hot symbol" effect: Init spawns one effect clone at each position in V_HotSymbolPos,
 * chosen by the V_HotSymbol name, and plays an optional sound. Two timers then run in Update:
 * after 1 s the V_HotSymbolBonus amount is sent as an OnlyAddCoinAdminFloat event, and after 4 s
 * all clones are destroyed and the father receives EndHotSymbol. If V_HotSymbol matches none of
 * the five names, no clone is made but both timers still run.
 */
using System.Collections.Generic;

using UnityEngine;

public class HotSymbolMain_pre : ViewBase
{
	public GameObject IconAdnimFire = null;
	public GameObject IconAdnimIce = null;
	public GameObject IconAdnimShui = null;
	public GameObject IconFirePrincess = null;
	public GameObject IconMedusa = null;
	private GameObject m_Father;
	private bool m_IfEff = false;
	private bool m_IfEffSound = false;
	/// <summary>
	/// Delays in seconds for the coin event and for ending the effect, with their elapsed counters.
	/// </summary>
	private float m_EffTimeSound = 1;
	private float m_EffTime = 4f;
	private float m_EffTimeGo;
	private float m_EffTimeSoundGo;
	/// <summary>
	/// Clones spawned by Init; this component destroys them in EndHotSymbol.
	/// </summary>
	private List<GameObject> m_HotSymbolEffList = new List<GameObject>();
	/// <summary>
	/// Clip and source for the start sound; the source stays null when sound effects are off.
	/// </summary>
	private AudioClip m_Audio = null;
	private AudioSource m_Source = null;

	void Start()
	{
	}

	void Update()
	{
		// End timer: once it passes m_EffTime the clones are removed and the father is told.
		if (m_IfEff == true)
		{
            m_EffTimeGo += Time.deltaTime;
            if (m_EffTimeGo > m_EffTime)
            {
                m_EffTimeGo = 0;
                m_IfEff = false;
                EndHotSymbol();
            }
		}

        // Coin timer: fires once, after m_EffTimeSound seconds.
        if (m_IfEffSound == true)
        {
            m_EffTimeSoundGo += Time.deltaTime;
            if (m_EffTimeSoundGo > m_EffTimeSound)
            {
                m_EffTimeSoundGo = 0;
                m_IfEffSound = false;
                // The bonus is cast to long before being sent as text, which drops the fraction:
                // 12.7 is sent as "12".
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdminFloat, ((long)m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonus).ToString(), "0");
            }
        }
	}

	/// <summary>
	/// Spawns the effects before starting the timers, and sets m_Father before the timers can reach
	/// EndHotSymbol.
	/// </summary>
	public void Init(GameObject father)
	{
		safeUseDB();
        initSoundEff();
		List<int> list = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolPos;
		for (int i = 0; i < list.Count; i++)
		{
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(list[i]);
            // Every panel type but FourToFive shifts the clone 23 units up from the icon's
            // position.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel != EM_SlotPanelType.FourToFive)
			{
				pos = new Vector3(pos.x, pos.y + 23, pos.z);
			}
			// Names are compared exactly, so case or spelling differences create nothing for that
			// position.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "fire")
			{
				CreateHotSymbolSonFire(pos);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "ice")
            {
                CreateHotSymbolSonIce(pos);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "shui")
            {
                CreateHotSymbolSonShui(pos);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "firePrincess")
            {
                CreateHotSymbolSonFirePrincess(pos);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "medusa")
            {
                CreateHotSymbolSonMedusa(pos);
            }
		}
		m_Father = father;
		PlayDiamondStartEff();
        m_IfEffSound = true;
		m_IfEff = true;
	}

    /// <summary>
    /// Each creator makes a clone of its own prefab with the same steps: child of this object,
    /// placed at pos, unit scale, activated so an inactive prefab still shows, and recorded for
    /// cleanup.
    /// </summary>
    private void CreateHotSymbolSonFire(Vector3 pos)
    {
        GameObject goClone;
        goClone = (GameObject)Instantiate(IconAdnimFire);
        goClone.name = "HotSymbolSon";
        goClone.transform.parent = this.transform;
        goClone.transform.localPosition = pos;
        goClone.transform.localScale = new Vector3(1, 1, 1);
        goClone.SetActive(true);
        m_HotSymbolEffList.Add(goClone);
    }

	private void CreateHotSymbolSonIce(Vector3 pos)
	{
		GameObject goClone;
		goClone = (GameObject)Instantiate(IconAdnimIce);
		goClone.name = "HotSymbolSon";
		goClone.transform.parent = this.transform;
		goClone.transform.localPosition = pos;
		goClone.transform.localScale = new Vector3(1, 1, 1);
		goClone.SetActive(true);
        m_HotSymbolEffList.Add(goClone);
	}

    private void CreateHotSymbolSonShui(Vector3 pos)
    {
        GameObject goClone;
        goClone = (GameObject)Instantiate(IconAdnimShui);
        goClone.name = "HotSymbolSon";
        goClone.transform.parent = this.transform;
        goClone.transform.localPosition = pos;
        goClone.transform.localScale = new Vector3(1, 1, 1);
        goClone.SetActive(true);
        m_HotSymbolEffList.Add(goClone);
    }

    private void CreateHotSymbolSonFirePrincess(Vector3 pos)
    {
        GameObject goClone;
        goClone = (GameObject)Instantiate(IconFirePrincess);
        goClone.name = "HotSymbolSon";
        goClone.transform.parent = this.transform;
        goClone.transform.localPosition = pos;
        goClone.transform.localScale = new Vector3(1, 1, 1);
        goClone.SetActive(true);
        m_HotSymbolEffList.Add(goClone);
    }

    private void CreateHotSymbolSonMedusa(Vector3 pos)
    {
        GameObject goClone;
        goClone = (GameObject)Instantiate(IconMedusa);
        goClone.name = "HotSymbolSon";
        goClone.transform.parent = this.transform;
        goClone.transform.localPosition = pos;
        goClone.transform.localScale = new Vector3(1, 1, 1);
        goClone.SetActive(true);
        m_HotSymbolEffList.Add(goClone);
    }

	/// <summary>
	/// Destroys all clones and empties the list before notifying the father.
	/// </summary>
	private void EndHotSymbol()
	{
		for (int i = 0; i < m_HotSymbolEffList.Count; i++)
		{
			Destroy(m_HotSymbolEffList[i].gameObject);
		}
		m_HotSymbolEffList.Clear();
		m_Father.SendMessage("EndHotSymbol");
	}

    /// <summary>
    /// Looks the clip up in the mission's resource pack and leaves it null if absent.
    /// </summary>
    private void initSoundEff()
    {
        string modeName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(modeName, "HotSymbolSound") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(modeName, "HotSymbolSound");
        }
        else
        {
            m_Audio = null;
        }
    }

    /// <summary>
    /// Plays only when the effect setting is not Off, and keeps the source so it can be stopped
    /// later.
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != (int)EM_SwitchManage.Off)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    /// <summary>
    /// Stops the source only if it exists and is still playing.
    /// </summary>
    private void StopDiamondStartEff()
    {
        if (m_Source != null && m_Source.isPlaying == true)
        {
            m_Source.Stop();
        }
    }
}
