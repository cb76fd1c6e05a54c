/*
 * Flies an object from its current local position to a target, fades it, then destroys it. Init
 * must precede Start to replace the default target (400, -400); z stays -25 throughout. Once
 * invoked, MoveEnd starts the fade and HideEnd destroys the object.
 */
using System.Linq;
using UnityEngine;

public class RedFly_pre : MonoBehaviour
{
    public TweenPosition MoveTween;
    public TweenAlpha HideTween;

    private float m_GoX = 400;
    private float m_GoY = -400;
    private float m_GoZ = -25;
    public void Init(float GoX, float GoY)
    {
        m_GoX = GoX;
        m_GoY = GoY;
    }
	// Use this for initialization
	void Start () {
        float posX = gameObject.transform.localPosition.x;
        float posY = gameObject.transform.localPosition.y;

        MoveTween.from.x = posX;
        MoveTween.from.y = posY;
        MoveTween.from.z = m_GoZ;

        MoveTween.to.x = m_GoX;
        MoveTween.to.y = m_GoY;
        MoveTween.to.z = m_GoZ;

        MoveTween.enabled = true;
	}

    private void MoveEnd()
    {
        HideTween.enabled = true;
    }

    private void HideEnd()
    {
		GameObject.Destroy(this.gameObject);
    }

}
