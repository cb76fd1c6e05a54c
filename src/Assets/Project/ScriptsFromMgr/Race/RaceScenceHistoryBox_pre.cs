/*
 * Fills one row of the race history list. F_InitHistoryBox only stores the row's index. Start,
 * which Unity runs later, looks that entry up in the settings DB and writes rank, reward, mission
 * name and win time into the labels. When a matching icon file exists in the resource pack, it
 * also swaps in that icon.
 */
using UnityEngine;

public class RaceScenceHistoryBox_pre : ViewBase
{
    public UILabel RewardNum;	//奖励数值
    public UILabel RankNum;		//排名数值
    public UILabel MissionName;	//关卡名
    public UILabel WinTime;			//获奖时间
    public UISprite MissionIcon;	//关卡小图


    /// <summary>
    /// Set by F_InitHistoryBox before Start runs; setHistoryInfo reads it once, so changing it
    /// later does not refresh the row.
    /// </summary>
    int m_HistoryIndex;			//当前关卡信息在DB中的位置

    SettingDB.ScenceHistoryInfo m_info;//关卡信息里包含了关卡名可以直接调用

    public void F_InitHistoryBox(int index)
    {
        safeUseDB();
        m_HistoryIndex = index;


    }

    void Start()
    {
        setHistoryInfo();
    }

    void Update()
    {

    }

    void setHistoryInfo()
    {

        // A null result leaves every label and the icon as the prefab defines them.
        m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetScenceHistoryByIndex(m_HistoryIndex);

        if (m_info != null)
        {

            // Each label text is a format string fetched from the DB by id, with the value placed
            // into its {0} slot.
            RankNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30029), m_info.rank);
            RewardNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30030), m_info.reward);
            MissionName.text = m_info.missionName;
            WinTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30031), m_info.WinTime);

            // The icon path is built from the mission name, for example "icon/" + name + ".png",
            // and is only loaded if the resource pack reports the file exists.
            string sprIconTempName = "icon/" + m_info.missionName + ".png";
            //判断该图是否存在于资源包中

            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(sprIconTempName))
            {

                Texture2D IconTemp = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(sprIconTempName);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, sprIconTempName, IconTemp, "AllPngWH", "icon");


            }
            // The 120 by 120 scale is applied whether or not the icon was replaced.
            MissionIcon.transform.localScale = new Vector3(120, 120, 1);


        }
    }
}
