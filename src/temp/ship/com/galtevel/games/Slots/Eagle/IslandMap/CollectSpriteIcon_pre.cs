/*
 * Moves a collected icon from one point to another after a short pause. F_Init fills the
 * TweenPosition endpoints and arms a 0.4 second delay, and Update then enables the position and
 * scale tweens and the point effect once. TweenFinished, when called, sends EndWalletPoint to the
 * parent object and destroys this icon.
 */
using System.Linq;
using UnityEngine;

public class CollectSpriteIcon_pre : ViewBase
{
    public GameObject[] EffLists;
    public TweenPosition DiaPointAnim;
    public TweenScale DiaPoingScale;
    public GameObject PointEff;

    bool m_IfStartMove;
    bool m_IfDelay;
    float m_DelayTimeGo;
    float m_DelayTime = 0.4f;


    void Start()
    {
        safeUseDB();
    }

    void Update()
    {
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;
            // Once the delay has passed, m_IfStartMove is set, so the branch below switches
            // everything on in this same frame.
            if (m_DelayTimeGo > m_DelayTime)
            {
                m_DelayTimeGo = 0;
                m_IfDelay = false;
                m_IfStartMove = true;
            }
        }

        if (m_IfStartMove)
        {
            m_IfStartMove = false;
            DiaPointAnim.enabled = true;
            DiaPoingScale.enabled = true;
            PointEff.SetActive(true);
        }

    }

    public void F_Init(float fromX, float fromY, float toX, float toY)
    {
        safeUseDB();

        DiaPointAnim.from = new Vector3(fromX, fromY, -20);
        DiaPointAnim.to = new Vector3(toX, toY, -20);
        m_IfDelay = true;

        // CollectEff is a one-based index into EffLists: 0 or below lights no effect, and a value
        // of 2 activates EffLists[1].
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectEff >= 1)
        {
            EffLists[m_ControlMgr.m_DBMgr.m_slotsDB.CollectEff - 1].SetActive(true);
        }
    }


    void TweenFinished()
    {
        transform.parent.SendMessage("EndWalletPoint");
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 拉到屏幕上的动画结束
    /// </summary>
    void TweenFinish()
    {

        int JackPotGet = 0;

        foreach (int key in m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos.Keys)
        {
            JackPotGet += m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos[key];
        }

    }

}
