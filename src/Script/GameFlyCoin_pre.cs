/*
 * On Start, moves a coin along a curved HOTween path from its local position through m_next,
 * jittered by up to 50 units on x and y, to m_end, then destroys the coin.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;


public class GameFlyCoin_pre : MonoBehaviour {

	public Vector3 m_end;
	public Vector3 m_next;
	public float m_time;
	public EaseType m_ease;


	// Use this for initialization
	void Start () {
		Fly();
	}

	void DestroyEnd()
	{
		Destroy(this.gameObject);
	}

	public void Fly()
	{
		m_next.x = m_next.x + Random.Range(-50f,50f);
		m_next.y = m_next.y + Random.Range(-50f,50f);
		Vector3[] targetPoints = {this.transform.localPosition ,
			m_next,m_end};

		HOTween.To(this.transform, m_time, new TweenParms().Prop("localPosition", new PlugVector3Path(targetPoints,PathType.Curved)).
		                            Ease(m_ease).OnStepComplete(DestroyEnd));
	}

}
