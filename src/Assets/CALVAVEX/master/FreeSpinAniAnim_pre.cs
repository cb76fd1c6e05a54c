/*
 * Builds and plays a looping sprite animation over a reel position during free spins, with the
 * atlas and placement chosen from slot database flags. F_Init must run first: it picks either a
 * tall-icon layout placed by start index within a row or a single-position layout that may turn
 * the symbol into a wild, gets the atlas through InitWildAnimRes, hands it to
 * m_FreeSpinLongIconAnim and moves Father. Start then enables the sprite and starts the handle,
 * and Update steps it each frame once m_PlayAnim is set.
 */
using UnityEngine;

public class FreeSpinAniAnim_pre : ViewBase
{
    //Inspector赋值

    //atlas
    public UIAtlas LongIconAtlas;
    public UIAtlas SpecAnimAtlas;
    public UIAtlas SpecAnimAtlas256;
    public UIAtlas SpecAnimAtlas256_5;
    public UISprite SpecAnimImg;
    public UISprite SpecAnimImgOnce;

    public GameObject EffX2;
    public GameObject EffX3;
    public GameObject EffX5;
    public GameObject EffX7;

    public GameObject Father;

    //私有变量
    private AnimHandle m_FreeSpinLongIconAnim = new AnimHandle();
    private Vector3 m_IconPos;

    private bool m_PlayAnim;

    public void F_Init(int pos, int RowNum, int startIndex)
    {
		safeUseDB();
            // A startIndex of 0 or more selects the tall-icon layout; -1 or lower selects the
            // single-position layout, which uses only pos.
            if (startIndex > -1)
            {
			string loadIconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconFreeSpinAniName;
            SpecAnimImg.atlas = InitWildAnimRes(loadIconName, LongIconAtlas);
			SpecAnimImg.spriteName = "01";
			SpecAnimImg.MakePixelPerfect();

			m_FreeSpinLongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
			m_FreeSpinLongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
			m_FreeSpinLongIconAnim.AnimPlaySpeed = 10;

            Vector3 midPos = Vector3.zero;
            midPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum]);
            //实际的位置
            float pos2 = midPos.y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW * (startIndex - 1 + (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[RowNum] % 2 - 1) * 0.5f);
            Father.transform.localPosition = new Vector3(midPos.x, pos2, 5f);
        }
        else
        {
            // A non-empty V_FreeSpinChangeWild keeps the symbol at pos and only picks an effect
            // atlas for it; otherwise the position is turned into a wild.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinChangeWild != string.Empty)
            {
                #region
				// A multiplier badge shows only when V_MutliHighValue is 11, the effect type is 0,
				// 1, 3, 4 or 6 and v_MutilWild is 2, 3, 5 or 7.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty &&
					m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 11
					)
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 6
						|| m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 4
						|| m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 3
						|| m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 1
						|| m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 0)
					{
						if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
						{
							EffX2.SetActive(true);
						}
						else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
						{
							EffX3.SetActive(true);
						}
						else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
						{
							EffX5.SetActive(true);
						}
						else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
						{
							EffX7.SetActive(true);
						}
					}
				}
				#endregion

				// Only symbols 8 and 9 get a new atlas here; any other symbol keeps the sprite's
				// current atlas. "0" uses the 256 template, any other value, empty included, the
				// 256_5 one.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 8)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimEff", SpecAnimAtlas256);
					}
					else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 9)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimEff", SpecAnimAtlas256);
					}
				}
				else
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 8)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimEff", SpecAnimAtlas256_5);
					}
					else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 9)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimEff", SpecAnimAtlas256_5);
					}
				}
            }

            else
            {
                // Listeners get the position and wild id first; the database slot is then
                // overwritten, so later reads of pos return the wild.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, pos.ToString(), ((int)EM_SoltsIconInfo.icon_wild).ToString());

                m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(pos, (int)EM_SoltsIconInfo.icon_wild);

                // A non-empty V_FreeSpinIconName swaps in WildAnimFree, but only for the 256 and
                // 256_5 templates.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecAnimAtlas);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecAnimAtlas256);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecAnimAtlas256);
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecAnimAtlas256_5);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecAnimAtlas256_5);
                    }
                }
            }

            SpecAnimImg.spriteName = "01";
            SpecAnimImg.MakePixelPerfect();

            m_FreeSpinLongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_FreeSpinLongIconAnim.F_SetPlayAnimObj(SpecAnimImg);

			m_FreeSpinLongIconAnim.AnimPlaySpeed = 7;

			m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);

			// With depth data present, each position's z is lowered by its V_AddIconDList entry:
			// an entry of 10 gives 5 - 0.01 - 0.2 = 4.79.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
			{
				float depthChoose = 5f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[pos] * 0.001F - 0.2f;
				Father.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, depthChoose);
			}
			else
			{
				Father.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, 5f);
			}
		}
    }

    void CreateAnimOnce(string AnimString, UIAtlas AnimAtlas)
    {

    }

    // Use this for initialization
    void Start()
    {
		safeUseDB();
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;

		if (!m_FreeSpinLongIconAnim.IsPlayingAnim)
		{
			m_FreeSpinLongIconAnim.F_StartPlayAnim(true, true, null, string.Empty);
		}
    }

    // Update is called once per frame
    void Update()
    {
        // m_PlayAnim is set only in Start, so the handle is not stepped before Start runs.
        if (m_PlayAnim)
            m_FreeSpinLongIconAnim.F_Update();
    }
#region
	UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
	{
		// Reuses an atlas already registered under resName; only on a miss is the mission's
		// texture turned into a new atlas cloned from modelAtlas and tagged FreeSpinAni.
		UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (atlas == null)
		{
			string spinMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

			var asset = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(spinMissionName, resName);
			
			atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(asset, resName, modelAtlas, "FreeSpinAni");
		}

		return atlas;
	}
#endregion
}
