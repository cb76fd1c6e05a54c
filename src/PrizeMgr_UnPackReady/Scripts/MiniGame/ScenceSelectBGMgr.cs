/*
 * Keeps a list of marker positions and moves a marker object among them when a ScenceSelect event
 * arrives; InitBG must be called to register for that event.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScenceSelectBGMgr : ViewBase , EventHandler
{
		private GameObject							m_MovePoint;

		private	List<Vector2>						m_MovePointList	= new List<Vector2>();

		public 	void	InitBG()
		{
				safeUseDB();
				RegisterEventHandle(EM_GAMEEVENT.ScenceSelect, this);
		}
		
		void Start ()
		{
		
		}
	
		void Update ()
		{
		
		}

		public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
		{
				if (EventId == EM_GAMEEVENT.ScenceSelect)
				{
						MovePoint(int.Parse(Parameter1));
				}
		}

		public void	MovePointListAdd(float x,float y)
		{
				Vector2 temp	= new Vector2(x,y);
				m_MovePointList.Add(temp);
		}

		public void MovePointAdd(GameObject MovePoint)
		{
				m_MovePoint	= MovePoint;
				// Places the marker at the most recently added position, so at least one point
				// must be added first.
				m_MovePoint.transform.localPosition	= new Vector3(m_MovePointList[m_MovePointList.Count-1].x, m_MovePointList[m_MovePointList.Count-1].y, -2.0f);
		}
		
		public void	MovePoint(int index)
		{
				// The index wraps once by the list count and then counts from the end: with 4
				// points, -1 becomes 3 and selects the first point, and 4 becomes 0 and selects
				// the last.
				if (index < 0)
				{
						index += m_MovePointList.Count;
				}
				if (index >= m_MovePointList.Count)
				{
						index -= m_MovePointList.Count;
				}
				Vector2 temp	= m_MovePointList[m_MovePointList.Count-(index+1)];
				m_MovePoint.transform.localPosition	= new Vector3(temp.x, temp.y, -2.0f);
		}
		
		public void	MovePointListClear()
		{
				UISprite[]	temp	= gameObject.GetComponentsInChildren<UISprite>();
				transform.localPosition = new Vector3(0, 124, -4.4f);
				foreach(UISprite go in temp)
				{
						Destroy(go.gameObject);
				}
				m_MovePointList.Clear();
		}
}
