/*
 * Drives one flying wallet-point icon. F_Init loads its sprite, sets the tween's start and end
 * points, and formats the bonus value. After a 0.5 s delay, Update enables the position and scale
 * tweens and the effect object. TweenFinished reports the end to the parent's DiamondBar_pre and
 * destroys the icon.
 */
using UnityEngine;
using System.Globalization;

public class WalletPoint_pre : ViewBase
{
    public UISprite DiamondPoint;
    public TweenPosition DiaPointAnim;
    public TweenScale DiaPoingScale;

    public UILabel WalletpointValue;

    //特效相关
    public GameObject PointEff;

    void Start()
    {
        safeUseDB();
    }
    private bool m_IfStartMove;
    private bool m_IfDelay;
    private float m_DelayTimeGo;
    private float m_DelayTime = 0.5f;
    /// <summary>
    /// The delay flag hands over to m_IfStartMove, which is cleared in the same frame, so the
    /// tweens and effect are switched on exactly once.
    /// </summary>
    void Update()
    {
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;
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
            DiaPointAnim.enabled = true;                    //启动钻石移动脚本
            DiaPoingScale.enabled = true;
            PointEff.SetActive(true);
        }
    }
    public void F_Init(float fromX, float fromY, float toX, float toY)
    {
        safeUseDB();
        //初始化图片
        string spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondPointName;  //初始化后生成的钻石名字
        string PackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;     //这个是包的名字
        Texture2D tx = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, spriteName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondPoint, spriteName, tx, "AllPngWH", "line");
        DiamondPoint.MakePixelPerfect();

        //设置移动位置
        DiaPointAnim.from = new Vector3(fromX, fromY, -5f);     //开始位置
        DiaPointAnim.to = new Vector3(toX, toY, -5f);           //结束位置
        // Parsed with the invariant culture, so "." is the decimal mark on any device. A value
        // with a fraction shows two decimals (1234.5 gives "1,234.50" in an English culture), and
        // a whole value shows none (1234 gives "1,234").
        float num = float.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_WalletIconBonus, CultureInfo.InvariantCulture);
        if (num - (int)num > 0)
        {
            WalletpointValue.text = num.ToString("n2");
        }
        else
        {
            WalletpointValue.text = num.ToString("n0");
        }
        // Armed last, so the flight starts 0.5 s after F_Init has set every value.
        m_IfDelay = true;
    }
    void TweenFinished()                            //动画结束回调 
    {
        // The parent must carry a DiamondBar_pre component; its EndWalletPoint is called before
        // this icon is destroyed.
        transform.parent.GetComponent<DiamondBar_pre>().EndWalletPoint();
        Destroy(this.gameObject);
    }
}
