/*
 * Drives a pick-one-of-three bonus view. UILock stays shown for 2.5 seconds while background music
 * starts. Clicking any of the three boxes plays a win or fail sound, chosen by the first entry of
 * the slots data's ScatterSelectIcon list, and reveals an icon. Two seconds later EndBonus reveals
 * each box whose scale is not zero. Two seconds after that, the view stops its music, clears the
 * list, unregisters and reports forgo to the alert manager. Each reveal takes the next entry of
 * ScatterSelectIcon through the shared index counter, so the first reveal shows the first entry.
 */
using System;
using UnityEngine;

public class TwoScatterSelect_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject[] SelectBox;
	public UIAtlas SlotsAtlas;
	public UISprite[] IconSprite;
	public GameObject UILock;

	SlotsWinLineMgr slotsWinLineMgr;
	MissionDB.MissionInfo m_myMission;
	/// <summary>
	/// Position in ScatterSelectIcon of the next icon to reveal; only GetIconNum advances it.
	/// </summary>
	int index = 0;

    #region 声音

	AudioClip m_TwoScatterSelectBGAudio;
	AudioClip m_TwoScatterSelectWinAudio;
	AudioClip m_TwoScatterSelectFailAudio;

	AudioSource m_Source;

    #endregion

	void Start()
	{
		safeUseDB();
		// UnLock is scheduled only here, so the lock that ClickIcon turns back on stays until the
		// view closes.
		Invoke("UnLock",2.5f);
		slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
		
		TwoScatterSelectBGSound();
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2) 
	{
     
    }
	
	void UnLock()
	{
		UILock.SetActive(false);
	}
	
	public void F_ShowAlert(string Parameter)
	{
		
	}
	
	public void OnClickClose()
	{
		 // Stops the background music kept by TwoScatterSelectBGSound; the win and fail sources
		 // are not kept, so they are not stopped here.
		 if (m_Source !=null && m_Source.isPlaying)
					{
						m_Source.Stop();
					}
		// Once the list is cleared, GetIconNum returns "0" for any later reveal.
		m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Clear();
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}

	void ClickIcon1()
	{
		// The outcome depends only on entry 0, whichever box is clicked. On a match, the win-line
		// manager's box animation time is set to 2 seconds.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
		{
			TwoScatterSelectWinSound();
			slotsWinLineMgr.m_showBoxAnimTimeAll = 2.0f;
		}
		else
		{
			PlayTwoBirdWildEndSound();
		}
		ClickIcon(0);

		// EndBonus runs 2 seconds after the pick, and the close follows 2 seconds after that, 4
		// seconds after the click in total.
		Invoke("EndBonus",2.0f);
	}

	void ClickIcon2()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
		{
			TwoScatterSelectWinSound();
			slotsWinLineMgr.m_showBoxAnimTimeAll = 2.0f;
		}
		else
		{
			PlayTwoBirdWildEndSound();
		}
		ClickIcon(1);
		
		Invoke("EndBonus",2.0f);
	}

	void ClickIcon3()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
		{
			TwoScatterSelectWinSound();
			slotsWinLineMgr.m_showBoxAnimTimeAll = 2.0f;
		}
		else
		{
			PlayTwoBirdWildEndSound();
		}
		ClickIcon(2);

		Invoke("EndBonus",2.0f);
	}

	string GetIconNum()
	{
		// Hands out entries in order and returns "0" once they run out. With two entries,
		// successive calls return entry 0, then entry 1, then "0".
		if(index < m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Count)
		{
			index++;
			return m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[index - 1];
		}
		else
			return "0";
	}
	
	void ClickIcon(int i)
	{
		UILock.SetActive(true);
		// Plays the box's TweenScale forward; EndBonus later checks the box's scale to decide
		// which boxes to reveal.
		SelectBox[i].GetComponent<TweenScale>().Play(true);
	
		string name = "slots3";
		// The atlas comes from the cached or freshly built "slots3" resource, and the sprite name
		// is the next ScatterSelectIcon entry.
		IconSprite[i].atlas = InitWildAnimRes(name,SlotsAtlas,false);
		IconSprite[i].spriteName = GetIconNum();
		IconSprite[i].MakePixelPerfect();
		IconSprite[i].gameObject.SetActive(true);
	}

	void EndBonus()
	{
		for (int i = 0; i < IconSprite.Length; i++) {
			// Every box with a non-zero scale goes through ClickIcon again, and each call consumes
			// another list entry.
			if(SelectBox[i].transform.localScale != Vector3.zero)
			{
				ClickIcon(i);
			}
		}
		
		Invoke("OnClickClose",2.0f);
    }

    /// <summary>
    /// 初始化WILD动画资源
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        // Reuses an atlas the atlas manager already holds under resName. Otherwise it builds one
        // from the texture in the current mission's resource pack, passing "line" only when ifDel
        // is set. The result is null when neither the cache nor the pack has the resource.
        UIAtlas resAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);

        if (resAtlas == null)
        {
            string path = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D wildAnima = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(path, resName);

            if (wildAnima != null)
            {
                if (ifDel)
                {
                    resAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(wildAnima, resName, modelAtlas, "line");
                }
                else
                {
                    resAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(wildAnima, resName, modelAtlas, string.Empty);
                }
            }
        }

        return resAtlas;
    }


    #region 游戏音效

    public void TwoScatterSelectBGSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }

        // The field is replaced only when the pack has the clip, so a missing clip leaves the
        // previous value in place.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectBGAudio") != null)
        {
            m_TwoScatterSelectBGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectBGAudio");
        }

        // Plays only when the effect setting is non-zero. The returned source is kept so that
        // OnClickClose and a repeat call can stop it.
        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectBGAudio, true);
        }
    }

    public void TwoScatterSelectWinSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectWinAudio") != null)
        {
            m_TwoScatterSelectWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectWinAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Same setting check as the background music, but the source is not kept, so this
            // sound plays out on its own.
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectWinAudio, false);
        }
    }

	public void PlayTwoBirdWildEndSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectFailAudio") != null)
        {
            m_TwoScatterSelectFailAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectFailAudio");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectFailAudio, false);
        }
    }

    #endregion
}
