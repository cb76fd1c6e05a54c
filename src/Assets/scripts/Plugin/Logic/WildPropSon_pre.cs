/*
 * Drives a single flying wild icon. Init loads the "WildAnim" frame atlas, using the 256 model
 * when V_New256 is not empty, and hands it to an AnimHandle. It then starts a 3 to 4 second curved
 * HOTween flight from the icon's position through a random waypoint to the target Pos. Start
 * begins the frame animation. Every 15 PlayAnimLastFrame callbacks from the handle make one pass,
 * and after 2 passes the animation stops and the parent receives EndWildProp. Init must be called
 * before Start; Unity runs Start only on the first frame after instantiation.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class WildPropSon_pre : ViewBase 
{
	public UIAtlas m_speedUpAtlas;
	public UIAtlas m_speedUpAtlas256;
	     
	public UISprite SpecAnimImg;
	
	
	private bool m_PlayAnim=false;
	private int m_AnimCount = 0;
	private int m_AnimMaxCount = 15;
	private int m_AnimAll = 2;
	private int m_AnimGo = 0;
	private GameObject m_Father;
	private Vector3 m_end = Vector3.zero;
	private Vector3 m_next = Vector3.zero;
	public int[] IndexList;
	private float m_time;
	private EaseType m_ease;
	
	private AnimHandle m_SpeedUpAnim=new AnimHandle();

	//传入目标位置，和图标名字
	public void Init(Vector3 Pos,int IconIndex,GameObject father)
	{
		safeUseDB();
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
		{
			SpecAnimImg.atlas = InitWildAnimRes("WildAnim", m_speedUpAtlas);
		}
		else
		{
			SpecAnimImg.atlas = InitWildAnimRes("WildAnim", m_speedUpAtlas256);
		}
		SpecAnimImg.spriteName="01";
		
		m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
		m_SpeedUpAnim.AnimPlaySpeed=7;

		m_Father=father;
		// The integer Random.Range excludes its upper bound, so the ease comes from entries 0
		// through Length-2.
		m_ease=(EaseType)IndexList[Random.Range(0,IndexList.Length-1)];
		m_time=Random.Range(3f,4f);
		float m_nextX=Random.Range(-400f,400f);
		float m_nextY=Random.Range(-150f,250f);
		m_next.x = m_nextX;
		m_next.y = m_nextY;
		m_end = Pos;
		FlyWild();
	}

	//通过固定播帽个数进行控制
	void Start () 
	{	
		m_PlayAnim = true;
		((UISprite)SpecAnimImg).enabled=true;
		if(m_SpeedUpAnim.IsPlayingAnim==false)
		{
			m_AnimCount=0;
			// PlayAnimLastFrame is the callback the handle sends on this object when it reaches
			// the last frame.
			m_SpeedUpAnim.F_StartPlayAnim(true,true,gameObject,"PlayAnimLastFrame");
		}
	}
	
	void Update ()
	{
		if(m_PlayAnim)
		{
			m_SpeedUpAnim.F_Update();
		}
	}
	
	private void DestroyEnd()
	{
	}
	
	private void FlyWild() 
	{
		Vector3[] path = new Vector3[3];
		path[0] = transform.localPosition;
		path[1] = m_next;
		path[2] = m_end;

		HOTween.To (transform, m_time, new TweenParms ()
		           .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
		           .Ease (m_ease)
		           .OnStepComplete(DestroyEnd)
		           );
	}
	
	private void OnEnd()
	{
		//通知父物体wild结束
		m_Father.SendMessage("EndWildProp");
	}
	
	private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
	{
		// Reuses a cached atlas when one exists. Otherwise it builds one from the current
		// mission's resource pack under the tag "WildProp", returning null when the texture is
		// missing.
		UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		
		if (atlas == null)
		{
			
			string pkrName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			
			Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pkrName, resName);
			
			if (texture == null)
			{
				return null;
			}

			atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, resName,modelAtlas,"WildProp");
		}
		return atlas;
	}
	
	private void PlayAnimLastFrame()
	{
		m_AnimCount++;
		// 15 last-frame callbacks count as one pass.
		if(m_AnimCount>=m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}
	
	public void F_PlayAnimEnd()
	{
		m_AnimCount=0;
		m_AnimGo++;
		// After m_AnimAll passes (2) the parent is told this icon is done; otherwise the animation
		// restarts for another pass.
		if(m_AnimGo>=m_AnimAll)
		{
			m_SpeedUpAnim.F_StopPlayAnim();
			//通知父物体wild结束
			m_Father.SendMessage("EndWildProp");
		}
		else
		{
			m_SpeedUpAnim.F_StopPlayAnim();
			m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
		}
	}
}
