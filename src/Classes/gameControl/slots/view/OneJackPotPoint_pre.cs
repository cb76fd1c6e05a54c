/*
 * A single diamond point that flies from a reel position to the jackpot bar's head image. F_Init
 * sets the tween's start and end, turns on the effect for the current jackpot type and starts a
 * one-second delay. Update then enables the position and scale tweens and the point's effect
 * object, once. TweenFinished reports arrival to the OneJackPotBar_pre on the parent transform and
 * destroys the point, so the point must be parented under such a bar.
 */
using UnityEngine;

public class OneJackPotPoint_pre : ViewBase {
	
	public UILabel EffLab;
	public GameObject[] EffLists;
	public TweenPosition DiaPointAnim;
	public TweenScale DiaPoingScale;
	public UILabel WalletpointValue;
	public GameObject PointEff;
	
	private bool m_IfStartMove = false;
	
	private bool m_IfDelay = false;
	private float m_DelayTimeGo = 0;
	private float m_DelayTime = 1;
	
	// Use this for initialization
	void Start () {
	
		safeUseDB();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (m_IfDelay) {
			
			m_DelayTimeGo += Time.deltaTime;
			if (m_DelayTimeGo > m_DelayTime) {
				
				m_DelayTimeGo = 0;
				m_IfDelay = false;
				m_IfStartMove = true;
				
			}
			
		}
		
		// This is a one-shot latch: the tweens and the effect are enabled in the frame after the
		// delay ends and are not touched again.
		if (m_IfStartMove) {
			
			m_IfStartMove = false;
			
			DiaPointAnim.enabled = true;
			DiaPoingScale.enabled = true;
			PointEff.SetActive(true);
			
		}
		
	}
	
	#region TweenEvent
	/// <summary>
	/// The target x is the head image's x plus -410 for type 1, or -430 for other types. Example:
	/// for type 0 and a head at x 231 the point ends at x -199. z is fixed at -5 for both ends.
	/// </summary>
	public void F_Init(float fromX, float fromY, float toX, float toY, int Num=0) {
		
		safeUseDB();
		
		DiaPointAnim.from = new Vector3(fromX, fromY, -5);
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1) {
			
			DiaPointAnim.to = new Vector3(-410 + toX, toY, -5);
			
		}
		else {
			
			DiaPointAnim.to = new Vector3(-430 + toX, toY, -5);
			
		}
		
		
		m_IfDelay = true;
		
		EffLists[m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType].SetActive(true);
		
	}
	
	private void TweenFinished() {
		
		// The parent lookup assumes the point is still a child of the bar that created it; a
		// missing component there throws before Destroy runs.
		transform.parent.GetComponent<OneJackPotBar_pre>().EndWalletPoint();
		
		Destroy(gameObject);
	}
	
	private void TweenFinish() {
		
		var All = 0;
		foreach (int Index in m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos.Keys) {
			
			All += m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos[Index];
			
		}

	}
	#endregion
	
}
