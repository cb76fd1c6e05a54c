/*
 * Fills one race history row from RaceDB by index: rank, reward and win time through format
 * strings fetched by id, plus the mission name and a mission icon. m_Started lets F_InitHistoryBox
 * run before Start, which then fills the row using the stored index, or after Start, in which case
 * the row refreshes at once.
 */
using UnityEngine;
using System.Linq;

public class RaceHistoryBox_pre : ViewBase {
	

	public UILabel RewardNum;
	public UILabel RankNum;
	public UILabel MissionName;
	public UILabel WinTime;
	
	public UISprite MissionIcon;
	
	public UIAtlas[] PrefabIconAtlas;
	
	private int m_HistoryIndex = 0;
	private RaceDB.HistoryInfo m_info = null;
	private bool m_Started = false;

	public void F_InitHistoryBox(int index){
		safeUseDB();
		m_HistoryIndex = index;
		if(m_Started){
			setHistoryInfo();
		}
	}
	
	void Start () {
		m_Started = true;
		setHistoryInfo();
	}
	
	private void setHistoryInfo(){
		m_info = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetHistoryByIndex(m_HistoryIndex);
		// A null entry leaves the row unchanged.
		if(m_info != null){
			RankNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30029),m_info.rank);
			
			RewardNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30030),m_info.reward);
			
			MissionName.text = m_info.missionName;
			
			WinTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30031),m_info.WinTime);
			
			bool IfFind = false;
			// The icon comes from the first prefab atlas holding a sprite named after the mission.
			// Otherwise it is loaded from icon/<name>.png in the resource files, and if neither
			// exists the sprite is left as it was.
			for(int i = 0 ; i < PrefabIconAtlas.Length ; i++){
				if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_info.missionName)){
					IfFind = true;
				}
			}
			
			if(IfFind == true){
				for(int i = 0 ; i < PrefabIconAtlas.Length ; i++){
					if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_info.missionName)){
						MissionIcon.atlas = PrefabIconAtlas[i];
						break;
					}
				}
				MissionIcon.spriteName = m_info.missionName;
			}else{
				string resName = "icon/" + m_info.missionName + ".png";
				if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(resName) == true)
				{
					Texture2D tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resName);
					m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, resName, tex, "AllPngWH", "icon");
				}
			}
			// The same 110 by 110 size is used for either source.
			MissionIcon.transform.localScale = new Vector3(110,110,1);
			
		}
	}
	
}
