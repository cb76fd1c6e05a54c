/*
 * When hasJumpWild arrives, spawns one JumpEffArr_pre for each JumpWildIconPos entry and gives it
 * that entry's comma-separated hop list. Once every effect has removed its entry, it announces
 * jumpWildEnd.
 */
using UnityEngine;

public class JumpWild_pre : ViewBase, EventHandler
{
	public GameObject JumpEffArr;	


	public void InitScr(GameObject father) 
	{
		this.safeUseDB();
		// InitScr has to run before hasJumpWild is sent, because the handler is registered only
		// here.
		RegisterEventHandle(EM_GAMEEVENT.hasJumpWild, this);
		
	}
	//消息处理函数
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{	
		if(EventId == EM_GAMEEVENT.hasJumpWild)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 10f;
			foreach(int aa in m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Keys)
			{
				string bb=m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos[aa];
				this.CreatJumpEff(aa,bb);
			}
			
		}
	}

	void CreatJumpEff(int indexPos,string target)
	{
		GameObject NewLvEffObj = Instantiate(JumpEffArr) as GameObject;	
		NewLvEffObj.transform.parent = this.transform;
		NewLvEffObj.transform.localScale = new Vector3(1f,1f,1f);
		NewLvEffObj.GetComponent<JumpEffArr_pre>().PosArr = target.Split(',');
		NewLvEffObj.GetComponent<JumpEffArr_pre>().SetPos(indexPos);
	}

	public void CheckMoveEnd()
	{
		// Each effect's MoveEnd removes its key before calling this, so the last effect to finish
		// is the one that triggers it.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count == 0)
		{
			GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().JumpWildOK();
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.jumpWildEnd,null,null);
		}
	}

	void OnDestroy()
	{
		this.UnregisterObjEvent(this);
	}
	
}
