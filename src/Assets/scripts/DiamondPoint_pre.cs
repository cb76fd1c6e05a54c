/*
 * F_Init skins DiamondPoint with the mission's diamond-point texture, sets the tween's endpoints
 * and raises a flag. Update turns that flag into enabling the tween on the next frame, and
 * TweenFinished destroys the object.
 */
using UnityEngine;

public class DiamondPoint_pre : ViewBase
{
    public UISprite DiamondPoint;
    public TweenPosition DiaPointAnim;
    private bool m_IfStartMove = false;

    // Use this for initialization
    void Start ()
    {
        safeUseDB();
    }
	
    void Update()
    {
        if (m_IfStartMove)
        {
            m_IfStartMove = false;
            DiaPointAnim.enabled = true;
        }
    }

    public void F_Init(float fromX,float fromY,float toX,float toY,float z)
    {
        safeUseDB();
        string DiamondPointName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondPointName;
        string m_currMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D retTextrue = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_currMissionName, DiamondPointName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondPoint, DiamondPointName, retTextrue, "AllPngWH", "line");
        DiamondPoint.MakePixelPerfect();

        // from is offset back from the current world position while to is used as given: at
        // position (5, 3) with fromX 2 and fromY 1 the start is (3, 2, z).
        DiaPointAnim.from = new Vector3(transform.position.x-fromX, transform.position.y-fromY, z);
        DiaPointAnim.to = new Vector3(toX, toY, z);
        m_IfStartMove = true;
    }

    void TweenFinished()
    {
        Destroy(gameObject);
    }
}
