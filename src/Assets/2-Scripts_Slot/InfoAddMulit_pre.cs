/*
 * Drives the added-multiplier label: restyles it from GameData, shows text set by F_Init or
 * F_ChangeToValue in two matching labels, and on F_EndGameStartAddMutil tweens it toward a target
 * point. When MoveEnd runs it hides the moving label, stops the tweens, reveals a sprite animation
 * placed at the score position, and calls the stored callback. Start must run before the end-game
 * move, since it caches the label's starting position and prepares the change sprite.
 */
using UnityEngine;
using System.Collections;

public class InfoAddMulit_pre : ViewBase
{
    public UILabel AddMulit;

    //为了场景统一UILabel 渲染问题导致表现看起来有差异，增加文本框以统一表现
    public UILabel StayScoreLab;

    /// <summary>
    /// Label's local position captured at the end of Start and used as the tween's start point.
    /// </summary>
    Vector2 m_addMulitPos;
    Hashtable m_gameInfo;

    public TweenPosition MoveTween;
    public TweenRotation RotationTween;
    public UISprite ChangeImg;
    public UISpriteAnimation ChangeAnim;

    NetManager.RequestCallbackStringTable m_moveEndCallBack;
    /// <summary>
    /// Chooses between the two score-position keys in initPlayAnim.
    /// </summary>
    bool m_IF16_9 = false;
    float m_ScenceWidth = 0;
    float m_ScenceHigh = 0;

    string m_ChangeRes = "OpenBox";
    string m_LastInfo = string.Empty;

    // Use this for initialization
    void Start()
    {
        safeUseDB();

        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;
        if (m_gameInfo.ContainsKey("MutilLabColor"))
        {
            string[] color = m_gameInfo["MutilLabColor"].ToString().Split(',');

            float a = float.Parse(color[0]) / 255;
            float b = float.Parse(color[1]) / 255;
            float c = float.Parse(color[2]) / 255;

            AddMulit.color = new Color(a, b, c);
        }

        if (m_gameInfo.ContainsKey("MutilLabSize"))
        {
            string[] size = m_gameInfo["MutilLabSize"].ToString().Split(',');

            float x = float.Parse(size[0]);
            float y = float.Parse(size[1]);

            AddMulit.transform.localScale = new Vector3(x, y, 1);
        }

        initPlayAnim();

        // These copies run after the GameData styling so StayScoreLab matches whatever colour and
        // scale AddMulit ended up with.
        StayScoreLab.color = AddMulit.color;
        StayScoreLab.transform.localScale = AddMulit.transform.localScale;
        StayScoreLab.transform.localPosition = AddMulit.transform.localPosition;

        m_addMulitPos.x = AddMulit.transform.localPosition.x;
        m_addMulitPos.y = AddMulit.transform.localPosition.y;
    }

    public void F_Init(string lastInfo)
    {
        m_LastInfo = lastInfo;
        ShowInfo();
    }
    public void F_ChangeToValue(string num)
    {
        m_LastInfo = num;
        ShowInfo();
    }

    void ShowInfo()
    {
        AddMulit.text = m_LastInfo;
        StayScoreLab.text = m_LastInfo;
    }

    public void F_EndGameStartAddMutil(Vector2 moveTo, NetManager.RequestCallbackStringTable callback)
    {
        MoveTween.from.x = m_addMulitPos.x;
        MoveTween.from.y = m_addMulitPos.y;
        MoveTween.from.z = this.transform.localPosition.z;

        // The target arrives in the parent's space and is turned into an offset from this object;
        // moveTo (300,200) with this object at (100,50) gives (200,150).
        MoveTween.to.x = moveTo.x - this.transform.localPosition.x;
        MoveTween.to.y = moveTo.y - this.transform.localPosition.y;
        MoveTween.to.z = this.transform.localPosition.z;

        //开始逻辑
        MoveTween.enabled = true;
        RotationTween.enabled = true;
        StayScoreLab.enabled = true;

        // Stored only; the callback runs in MoveEnd, after the image swap starts, with an empty
        // string.
        m_moveEndCallBack = callback;
    }

    void MoveEnd()
    {
        AddMulit.enabled = false;

        //关闭动效
        MoveTween.enabled = false;
        RotationTween.enabled = false;

        //开始改变图片资源
        playChangeAnim();

        if (m_moveEndCallBack != null)
        {
            m_moveEndCallBack(string.Empty);
        }
    }

    //设置动画
    void initPlayAnim()
    {
        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;
        //16 : 9
        if ((m_ScenceWidth / m_ScenceHigh) <= 1.65f)
        {
            // Width over height at or below 1.65 sets the flag; 1280x800 gives 1.6, so it is set.
            m_IF16_9 = true;
        }

        //替换JackPot资源
        string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The texture named by m_ChangeRes is taken from the current mission's resource pack and
        // placed onto ChangeImg.
        Texture2D Tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resName, m_ChangeRes);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Tex);


        // 设置动画的最终位置
        string[] Pos;
        // "ScoreLabPosA" is used only when it exists and the flag is set; otherwise "ScoreLabPos"
        // is read and must exist.
        if (m_gameInfo.ContainsKey("ScoreLabPosA"))
        {
            if (m_IF16_9)
            {
                Pos = m_gameInfo["ScoreLabPosA"].ToString().Split(',');
            }
            else
            {
                Pos = m_gameInfo["ScoreLabPos"].ToString().Split(',');
            }
        }
        else
        {
            Pos = m_gameInfo["ScoreLabPos"].ToString().Split(',');
        }

        // Like the tween target, the position is made relative to this object; z is fixed at -1.
        float PosX = float.Parse(Pos[0]) - this.transform.localPosition.x;
        float PosY = float.Parse(Pos[1]) - this.transform.localPosition.y;

        ChangeImg.transform.localPosition = new Vector3(PosX, PosY, -1);
    }

    //播放资源变化动画
    void playChangeAnim()
    {
        ChangeImg.enabled = true;
        ChangeAnim.enabled = true;
    }
}
