/*
 * One large icon image in the series run by MiddleBigIconMain_pre. Init loads the texture named by
 * IconName from the current mission's resource pack into m_BigIcon, places it at the position
 * RewardConfig gives for index 7 with a scale of 552, and turns on one extra effect for some
 * names. StartAnim reveals the image, and OnNextPlayAnim asks the parent for the next one.
 */
using UnityEngine;
using System.Collections.Generic;
public class MiddleBigIconSon_pre : ViewBase {
    private GameObject m_Father;
    public UISprite m_BigIcon;
    public TweenAlpha m_BIgIconAlpha;
    public GameObject All;

    public List<GameObject> EffList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Init(string IconName, GameObject father)
    {
        safeUseDB();
        m_Father = father;

        string TemModelName = IconName;
        string TemResStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D TemTexure = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(TemResStr, TemModelName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(m_BigIcon, TemModelName, TemTexure, "AllPngWH", "MiddleBig");

        Vector3 pos=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(7);

        m_BigIcon.transform.localPosition =pos;
        m_BigIcon.transform.localScale = new Vector3(552, 552, 1);


        // Names 8, 9, 10, 11 and 13 map to effect slots 0 to 4 in that order; any other name turns
        // on no effect.
        if (IconName == "8")
        {
            EffList[0].SetActive(true);
       
        }
        else if (IconName == "9")
        {
           
            EffList[1].SetActive(true);
        }
        else if (IconName == "10")
        {
            EffList[2].SetActive(true);
       
        }
        else if (IconName == "11")
        {
            EffList[3].SetActive(true);
        }
        else if (IconName=="13")
        {
            EffList[4].SetActive(true);
        }

    }


    public void StartAnim()
    {
        All.SetActive(true);
        m_BIgIconAlpha.enabled = true;
    }

    public void StartEff()
    {


    }

    public void SetActiveOff()
    {
        // Deactivates the whole object, not just the image.
        gameObject.SetActive(false);
    }

    private void OnNextPlayAnim()
    {
        m_Father.SendMessage("PlayAnim");
    }
}
