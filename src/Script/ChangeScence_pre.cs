/*
 * Fades a full-screen image. F_ShowAAnim(true) fades it in over Duration and then sends
 * "OnChangeAnimPlayEnd" to CallObj once. F_ShowAAnim(false) fades it out and then destroys this
 * object.
 */
using UnityEngine;

public class ChangeScence_pre : ViewBase
 {
 	public UISprite BackImg;
 	public float Duration = 0.5f;

 	public GameObject CallObj;

	private float m_AllTime = 0;
	private bool m_isChange;

	private string m_FunName = "OnChangeAnimPlayEnd";

 	public void F_ShowAAnim(bool isChange)
 	{
		m_isChange = isChange;

 		if(m_isChange)	//-->
		{
			BackImg.color = new Color(1,1,1,0); 
			m_AllTime = 0;
		}
		else		//<--
		{
			BackImg.color = new Color(1,1,1,1);
			m_AllTime = Duration;
		}

		BackImg.enabled = true;
 	}

	void Update () 
	{
		if(m_isChange)
		{
			if(m_AllTime < Duration)
			{
				m_AllTime+=Time.deltaTime;
			}
		}
		else
		{
			if(m_AllTime>0)
			{
				m_AllTime-=Time.deltaTime;
			}
		}

		ChangeAph ();
	}

	private void ChangeAph()
	{
		// Alpha is elapsed time divided by Duration: with Duration 0.5 and 0.25 elapsed, alpha is
		// 0.5.
		float tPoint = m_AllTime/Duration;
		
		BackImg.color = new Color(1,1,1,tPoint);

		if(m_AllTime<0 || m_AllTime >= Duration)	//动画结束
		{
			if(m_isChange)
			{
				if(CallObj != null)
				{
					CallObj.SendMessage(m_FunName);
                    // Clearing CallObj keeps the message from being sent again on later frames.
                    CallObj = null;
				}
			}
			else
			{
				Destroy(this.gameObject);
			}
		}

	}

}
