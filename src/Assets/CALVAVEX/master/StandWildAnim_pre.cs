/*
 * Plays the looping animation of a standing wild or tall icon, chosen in Start from the slot
 * database. F_Init must be called before Start to supply the SlotsRewardMgr and icon id that Start
 * uses. Start picks a resource name, builds the atlas from the mission texture, starts the
 * AnimHandle with CheckNeedReptIndex as its callback and shows a multiplier badge; Update steps
 * the handle every frame and CheckNeedReptIndex rewinds it so it loops.
 */
using System.Collections.Generic;
using UnityEngine;

public class StandWildAnim_pre : ViewBase {
    //Inspector赋值
    public UISprite AnimSprite;
    public UIAtlas StandWildStart;
    public UIAtlas StandWildLoop;
    public UIAtlas StandWildLoop256;
    public UIAtlas LongIconAtlas2;
    
    public UIAtlas LongIconAtlas;

    public GameObject EffMutil2;
    public GameObject EffMutil3;

    //私有变量
    private AnimHandle m_animObj = new AnimHandle();

    private int m_MaxAnimIndex = 22;

	private int m_NewStartAnimIndex = 1;

    private int m_IconId;

    private SlotsRewardMgr m_Father;

    public void F_Init(SlotsRewardMgr Father, int RowNum, int IconId)
    {
		m_Father = Father;
		m_IconId = IconId;
	}

	// Use this for initialization
	void Start()
	{
		safeUseDB();
		
		string spinMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		string loopName = string.Empty;

		// A non-empty V_LoneIconIcon selects the tall-icon path, which starts from BigAnim and
		// lets V_LongIconConfig override it.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
		{
			loopName = "BigAnim";
			
			Dictionary<int, SlotsMachineDB.LongIcon> longIconConfig = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconConfig;
			foreach (KeyValuePair<int, SlotsMachineDB.LongIcon> kvp in longIconConfig)
			{
				for (int j = 0; j < kvp.Value.show.Count; j++)
				{
					// Each entry whose show list holds this icon id overwrites loopName, so with
					// several matches the last one enumerated wins. Outside free spins, if the
					// entry's icon is on the board, each of its positions also gets a standing
					// icon from m_Father named Icon plus the entry's active value.
					if (kvp.Value.show[j] == m_IconId.ToString())
					{
						if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IfIconContains(int.Parse(kvp.Value.icon)) &&
							!m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							//变成很多图标替换
							foreach (int iconIndex in m_ControlMgr.m_DBMgr.m_slotsDB.F_IconContainsList(int.Parse(kvp.Value.icon)))
							{
								m_Father.CreateIconStand(iconIndex, "Icon" + kvp.Value.active);
							}
							
							loopName = kvp.Value.active;
						}
						else
						{
							loopName = kvp.Value.active;
						}
					}
				}
			}
			
			//load anim
			var asset = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(spinMissionName, loopName);
			
			// Loop length and speed are set together: 9 for LongIconAtlas2, 10 otherwise; the
			// standing-wild path below keeps m_MaxAnimIndex at 22.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew != string.Empty)
			{
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(asset, loopName, LongIconAtlas2, "StandWild");
				
				m_MaxAnimIndex = 9;
				m_animObj.AnimPlaySpeed = 9;
			}
			else
			{
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(asset, loopName, LongIconAtlas, "StandWild");
				
				m_MaxAnimIndex = 10;
				m_animObj.AnimPlaySpeed = 10;
			}
			
			//play sound
			string lastMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			var soundassetN = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(lastMissionName, loopName + "Sound");
			
			// The clip named loopName plus Sound plays only if it is found in the pack.
			if (soundassetN)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(soundassetN, false);
			}
		}
		else
		{
			// Symbol 8 uses V_LoopResName; other symbols use V_LoopResName1, falling back to
			// V_LoopResName when it is empty.
			if (m_IconId == 8)
			{
				loopName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName;
			}
			else
			{
				loopName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName1;
				
				if (loopName == string.Empty)
				{
					loopName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName;
				}
				
			}
			
			//load anim
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew256 != string.Empty)
			{
				var asset = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(spinMissionName, loopName);

				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(asset, loopName, StandWildLoop256, "StandWild");
				m_animObj.AnimPlaySpeed = 11;
			}
			else
			{
				var asset = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(spinMissionName, loopName);
				
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(asset, loopName, StandWildLoop, "StandWild");
				m_animObj.AnimPlaySpeed = 11;
			}
		}
		
		m_animObj.F_AddAnimAtlas(AnimSprite.atlas);
		m_animObj.F_SetPlayAnimObj(AnimSprite);
		m_animObj.F_StartPlayAnim(true, false, this.gameObject, "CheckNeedReptIndex");
		AnimSprite.MakePixelPerfect();
		
		
		ShowMutilWild();
    }

    private void ShowMutilWild()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildRate == 2)
        {
            EffMutil2.SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildRate == 3)
        {
            EffMutil3.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        m_animObj.F_Update();
    }

    #region 检查是否重复动画序列
    void CheckNeedReptIndex()
    {
        // On reaching m_MaxAnimIndex the handle is set back to index 1 and restarted with this
        // method as callback again; with a maximum of 10, frames 1 to 10 repeat.
        if (m_animObj.AnimPlayIndex == m_MaxAnimIndex)
        {
			m_animObj.AnimPlayIndex = m_NewStartAnimIndex;
            m_animObj.F_StartPlayAnim(false, false, this.gameObject, "CheckNeedReptIndex");
        }
    }
    #endregion
}
