/*
 * Animates a single shot toward a reel cell. When the shot is finished, it asks the parent to
 * replace the shot with a wild at an index. F_Init loads the shot image from the current mission's
 * resource pack and nudges the object by a configured offset. It then either finishes at once or
 * starts the scale tween. OnScaleEnd aims the position tween from wherever the object now sits to
 * the stored target. OnShootEnd, or the timed branch in Update, sends the parent the
 * "CleanShootWildObjAndCreatWild" message with the stored index.
 */
using UnityEngine;

public class ShootWild_pre : ViewBase {
	public UISprite ShootSprite;

	public TweenPosition ShootPos;

	public TweenScale ShootScale;

	public TweenRotation ShootRot;
	private int m_Index;
	private float m_PosX;
	private float m_PosY;

	private float m_PosXOffset;
	private float m_PosYOffset;

	bool m_ifDelayBoom;

	float m_DelayBoomTimeGo;
	float m_DelayBoomTime = 1f;

	/// <summary>
	/// Call only after the object has a parent, because the shootThree branch reaches
	/// transform.parent before returning.
	/// </summary>
	public void F_Init(int Index, float PosX,float PosY){
		safeUseDB();

		string r_Icon = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shoot;
		string r_AtlasName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(r_AtlasName,r_Icon);

		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ShootSprite,r_Icon,texture,"AllPngWH","ShootWild");
		ShootSprite.MakePixelPerfect();
		m_Index = Index;
		m_PosX = PosX;
		m_PosY = PosY;

		// shootOffset must hold at least two comma-separated numbers: "10,-5" moves the object 10
		// right and 5 down. A single value throws IndexOutOfRangeException and a non-number throws
		// FormatException.
		string[] r_PosOffsetStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootOffset.Split(',');
		m_PosXOffset = float.Parse(r_PosOffsetStr[0]);
		m_PosYOffset = float.Parse(r_PosOffsetStr[1]);

		transform.localPosition = new Vector3(transform.localPosition.x+m_PosXOffset,transform.localPosition.y+m_PosYOffset,transform.localPosition.z);

		// Either the boom or the three variant switches off the rotation tween.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootBoom != string.Empty 
		   || m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty){
			ShootRot.enabled = false;
		}
		// With shootThree set, the scale and flight steps are skipped and the parent is told
		// straight away.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty){
			OnShootEnd();
		}
		else{
			ShootScale.enabled = true;
		}
	}

	void OnScaleEnd(){
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IfDelayRace,null,null);
		// The start point is taken at run time, so the flight begins where the scale step left the
		// object, offset included. Only x and y are overwritten, so z keeps the tween's own value.
		ShootPos.from.x = transform.localPosition.x;
		ShootPos.from.y = transform.localPosition.y;
		ShootPos.to.x = m_PosX;
		ShootPos.to.y = m_PosY;
		
		ShootPos.enabled = true;
	}

	void OnShootEnd()
	{
		transform.parent.SendMessage("CleanShootWildObjAndCreatWild", m_Index);

	}

	void Start () {
	
	}
	void Update () {
		if(m_ifDelayBoom){
			m_DelayBoomTimeGo+=Time.deltaTime;
			// The test is strictly greater than m_DelayBoomTime (1 second). The timer is zeroed so
			// a later delay starts from scratch.
			if(m_DelayBoomTimeGo > m_DelayBoomTime){
				m_ifDelayBoom=false;
				m_DelayBoomTimeGo = 0;
				transform.parent.SendMessage("CleanShootWildObjAndCreatWild", m_Index);
			}
		}
	}
}
