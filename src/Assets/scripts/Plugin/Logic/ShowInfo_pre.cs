/*
 * Switches a top info box between FirstObj and a second view moved by SecondTween. OnClickFirst
 * flips m_IfShowInfo. While the second view is shown, Update counts time and flips back after 6
 * seconds. MoveEnd restores FirstObj and the collider only when the flag is false.
 */
using UnityEngine;

public class ShowInfo_pre:MonoBehaviour{
	
	public GameObject FirstObj;
	public TweenPosition SecondTween;
	public BoxCollider RaceBox;
	
	private bool m_IfShowInfo=false;
	private float m_showGo=0;
	private float m_showTime=6f;
	private bool m_IfShowInfo1=true;
	private bool m_IfShowInfo2=true;

	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		if(m_IfShowInfo==true && m_IfShowInfo1 && m_IfShowInfo2)
		{
			m_showGo+=Time.deltaTime;
			// The timer is reset before the flip, so each display of the second view gets a full 6
			// seconds.
			if(m_showGo>m_showTime)
			{
				m_showGo=0;
				OnClickFirst();
			}
		}
	}
	
	void MoveEnd()
	{
		if(m_IfShowInfo==false)
		{
			FirstObj.SetActive(true);
			RaceBox.enabled=true;
		}
	}
	
	//点击顶部赢得info盒子
	void OnClickFirst()
	{
		if(m_IfShowInfo==true)
		{
			m_IfShowInfo=false;
			SecondTween.Play(false);
		}else
		{
			m_IfShowInfo=true;
			FirstObj.SetActive(false);
			SecondTween.Play(true);
		}
	}
}
