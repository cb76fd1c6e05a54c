/*
 * After Init(true), Update activates the objects in Flys one by one at random gaps of 0.2 to 0.5
 * seconds, stopping after four. FlyAllEnd destroys the whole object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameFlyCoinAll_pre : MonoBehaviour 
{
	public 		List<GameObject> 	Flys = new List<GameObject>();

	private bool m_IfStartFly;

	/// <summary>
	/// Starting at 0.5 means the first object activates on the first Update after Init.
	/// </summary>
	private float m_FlyTimeGo = 0.5f;
	private int m_FlyNumGo = 0;
	private float m_FlyTime = 0.2f;
	private int m_m_FlyNum = 4;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_IfStartFly) {
			m_FlyTimeGo += Time.deltaTime;
			if (m_FlyTimeGo > m_FlyTime) {
				// Flys needs at least as many entries as m_m_FlyNum.
				Flys [m_FlyNumGo].SetActive (true);
				m_FlyNumGo++;
				m_FlyTimeGo = 0;
				// Each gap is drawn again, so the timing differs between objects.
				m_FlyTime = UnityEngine.Random.Range (0.2f,0.5f);
				if(m_FlyNumGo >= m_m_FlyNum)
				{
					m_IfStartFly = false;
				}
			}
		}
	}
	void FlyAllEnd()
	{
		UnityEngine.Object.Destroy (gameObject);
	}
	public void Init(bool fly)
	{
		m_IfStartFly = fly;
		m_FlyTime = UnityEngine.Random.Range (0.2f,0.5f);
	}
}
