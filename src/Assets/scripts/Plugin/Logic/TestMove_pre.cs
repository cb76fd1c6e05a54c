/*
 * Moves the object again and again along a curved HOTween path from its local position through
 * m_next to m_end, taking 4 to 5 seconds per flight.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class TestMove_pre : MonoBehaviour {
	
	public Vector3 m_end = Vector3.zero;
	public Vector3 m_next = Vector3.zero;
	public int[] IndexList;
	public float m_time;
	public EaseType m_ease;
	public int index;
	
	// Use this for initialization
	void Start () {
		// The first flight uses the serialized m_ease and a fixed waypoint of (-300, 250).
		m_time=Random.Range(4f,5f);
		float m_nextX=-300;
		float m_nextY=250;
		m_next.x = m_nextX;
		m_next.y = m_nextY;
		Fly();
	}
	
	void DestroyEnd()
	{
		index++;
		// index is incremented before use, so the first rerun uses IndexList[1 % Length].
		// IndexList must not be empty, or the modulo throws.
		m_ease=(EaseType)IndexList[index%IndexList.Length];
		// Each rerun restarts from (600, 300, 0) with a random waypoint.
		transform.localPosition = new Vector3(600f,300f,0f);
		m_time=Random.Range(4f,5f);
		float m_nextX=Random.Range(-300f,500f);
		float m_nextY=Random.Range(-200f,300f);
		m_next.x = m_nextX;
		m_next.y = m_nextY;
		Fly();
	}
	
	public void Fly() 
	{
		Vector3[] path = new Vector3[3];
		path[0] = transform.localPosition;
		path[1] = m_next;
		path[2] = m_end;
		
		// OnStepComplete calls DestroyEnd when a flight ends, and DestroyEnd starts the next one.
		HOTween.To (transform, m_time, new TweenParms ()
		            .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
		            .Ease (m_ease)
		            .OnStepComplete(DestroyEnd)
		            );
	}
}
