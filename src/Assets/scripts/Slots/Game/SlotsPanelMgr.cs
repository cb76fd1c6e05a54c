/*
 * Keeps one background effect under Father, picked by using the slots setting V_WildAnim as an
 * index into EffList. Start creates it and the ShowLineBackGroundEff event replaces it. For
 * settings "3" and "4", Update removes it while the line manager's IconToWildOnce is set and
 * rebuilds it once that clears. The back handler leaves for another scene unless V_NoviceTips is
 * 0.
 */
using UnityEngine;

public class SlotsPanelMgr : ViewBase, EventHandler {
	public GameObject[] EffList;
	public GameObject Father;
	/// <summary>
	/// The single live effect instance; CreatEff overwrites this reference, so callers destroy or
	/// check the old one first.
	/// </summary>
	private GameObject m_BGEff;

	//删除时需要更改线中的Icon跳到Wild的值
	private SlotsWinLineMgr slotsWinLineMgr;

	// Use this for initialization
	void Start () {
		this.safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.ShowLineBackGroundEff,this);
		RegisterEventHandle (EM_GAMEEVENT.StartSpin,this);
		//如果有Wild扩展动画则添加
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim != "0" && m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim != string.Empty) {
			// The setting is an index, so "3" picks EffList[3]; a non-numeric value makes
			// int.Parse throw.
			int i = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim);
			CreatEff (i);
		}
		//删除时需要更改线中的Icon跳到Wild的值，同时改变背景特效
		if (GameObject.Find ("LinePanel")) {
			slotsWinLineMgr = GameObject.Find ("LinePanel").GetComponent<SlotsWinLineMgr>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(slotsWinLineMgr != null && (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim == "3" || m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim == "4")){
			if(slotsWinLineMgr.IconToWildOnce){
				if(m_BGEff){
					Destroy(m_BGEff);
				}
			}else{
				if(!m_BGEff){
					int i = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim);
					CreatEff (i);	
				}
			}
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.ShowLineBackGroundEff) {
						//如果有其他特效了，则先删除，在创建。
						if (m_BGEff) {
								Destroy (m_BGEff);
						}
						//如果有Wild扩展动画则添加
						if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim != "0" && !string.IsNullOrEmpty (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim)) {
								int i = int.Parse (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim);
								CreatEff (i);	
						}
				}
	}

	//产生特效
	void CreatEff(int Index){
		m_BGEff = Instantiate (EffList [Index])as GameObject;
		m_BGEff.name = "BGEff";
		m_BGEff.transform.parent = Father.transform;
		// A local z of -1 places the effect one unit from Father's origin along z.
		m_BGEff.transform.localPosition = new Vector3 (0,0,-1);
		m_BGEff.transform.localScale = new Vector3 (1,1,1);
	}

	//点击返回按钮
	private void OnClickBackChapter()
	{
		//如果在新手引导则禁止
		if( m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 )
		{
			return;
		}
		// Loaded resource packs are released before the scene changes.
		m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack( );
		m_ControlMgr.m_DBMgr.F_ChangeScence( "Scence" ,false , true , false , false );
	}
}
