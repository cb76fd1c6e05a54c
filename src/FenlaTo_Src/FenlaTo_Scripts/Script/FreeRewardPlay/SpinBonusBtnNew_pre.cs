/*
 * Controls one button in the spin bonus pick screen. It slides into place, reports clicks to its
 * parent by index, and shows its picks number with a flash effect once that value is set.
 * F_InitBox has to run first, because it stores the index, the parent and the mission name used
 * later. The parent then calls F_SetPicksNum, which moves the button from the selectable state to
 * the picked style (yellow) or the not-picked style (gray) and redraws it. Update drives the flash
 * through an AnimHandle, and the flash stops and hides itself after a set number of plays.
 */
using UnityEngine;

public class SpinBonusBtnNew_pre : ViewBase {

    /// <summary>
    /// CanSelectPicks shows the cover image. PicksNum and NotPicksNum hide the cover, reveal the
    /// number and turn off clicking.
    /// </summary>
    public enum PicksGameStartType
    {
        CanSelectPicks,
        PicksNum,
        NotPicksNum
    }
    // 封面图片
    public UISprite CovertImg;
    public BoxCollider ClickBox;
    // 报出的数值
    public TweenPosition BtnTween;
    public UILabel ScoreLab;
    public TweenAlpha LabTween;

    public UIAtlas m_speedUpAtlas;
    public UISprite SpecAnimImg;

    // WILD闪光动画.
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    /// <summary>
    /// Set once the flash starts. From then on, Update advances m_SpeedUpAnim every frame.
    /// </summary>
    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    /// <summary>
    /// Number of PlayAnimLastFrame calls after which the flash is stopped and hidden.
    /// </summary>
    private int m_AnimMaxCount = 15;

    // Use this for initialization
    void Start()
    {
        ShowState();
        InitWildAnimResSpinBonus();
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }

    private int m_Index = -1;
    private Transform m_Parent;
    public PicksGameStartType m_BtnStyle;
    private string m_PicksNum = string.Empty;
    private string m_MissionName = string.Empty;
    /// <summary>
    /// 外界初始化信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="Parent"></param>
    public void F_InitBox(int index, Transform Parent, float PosX, float PosY, float PosZ)
    {
        safeUseDB();
        this.m_Index = index;
        m_MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        this.m_Parent = Parent;
        // Buttons with index 4 and above start their slide after 1 s and the rest after 0.5 s, so
        // a second group enters later.
        if (m_Index >= 4)
        {
            BtnTween.delay = 1f;
        }
        else
        {
            BtnTween.delay = 0.5f;
        }
        // The button slides up from 60 units below its current spot to the given position, over a
        // random 0.5 to 0.9 s.
        BtnTween.from = new Vector3(transform.localPosition.x, transform.localPosition.y - 60, transform.localPosition.z);
        BtnTween.to = new Vector3(PosX, PosY, PosZ);
        BtnTween.duration = Random.Range(0.5f, 0.9f);
        BtnTween.enabled = true;
    }
    /// <summary>
    /// 出来动画结束
    /// </summary>
    void OnMoveEnd()
    {
        // Only the button whose index equals the last index of v_SpinBonus[1] tells the parent to
        // start. With five entries in that list, that is the button with index 4.
        if (m_Index == m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count - 1)
        {
            m_Parent.SendMessage("StartWork");
        }
    }
    // 点击函数
    void OnClick()
    {
        m_Parent.SendMessage("ClickSpinBonusBtn", m_Index);
    }
    /// <summary>
    /// 设置picks数量
    /// </summary>
    /// <param name="num"></param>
    public void F_SetPicksNum(string num, bool ifCLick)
    {
        // A clicked button becomes PicksNum. An unclicked one becomes NotPicksNum unless it is
        // already PicksNum, so a picked state is never downgraded.
        if (ifCLick)
            m_BtnStyle = PicksGameStartType.PicksNum;
        if (m_BtnStyle != PicksGameStartType.PicksNum)
            m_BtnStyle = PicksGameStartType.NotPicksNum;
        this.m_PicksNum = num;
        ShowState();
    }
    /// <summary>
    /// 显示当前可以显示的状态
    /// </summary>
    void ShowState()
    {
        // The picks value must be a whole-number string, or long.Parse throws: "2500" shows as
        // 2,500 under an English culture. An empty value leaves the label text unchanged.
        if (m_PicksNum != string.Empty)
            ScoreLab.text = long.Parse(m_PicksNum).ToString("n0");
        switch (m_BtnStyle)
        {
            case PicksGameStartType.CanSelectPicks:
                {
                    string labimg = "PickPic";
                    Texture2D img2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_MissionName, labimg);
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.CovertImg, labimg, img2, "AllPngWH", "SpinBonue");
                    break;
                }
            case PicksGameStartType.PicksNum:
                {
                    PlayWildAnimResSpinBonus();
                    CovertImg.enabled = false;
                    LabTween.Play(true);
                    ClickBox.enabled = false;
                    ScoreLab.color = new Color(1f, 1f, 0.4f);
                    break;
                }
            case PicksGameStartType.NotPicksNum:
                {
                    PlayWildAnimResSpinBonus();

                    CovertImg.enabled = false;
                    LabTween.Play(true);
                    ClickBox.enabled = false;
                    ScoreLab.color = new Color(0.6f, 0.6f, 0.6f);
                    break;
                }
        }
    }
    /// <summary>
    /// 初始化动画资源
    /// </summary>
    void InitWildAnimResSpinBonus()
    {
        // The flash atlas is taken from the atlas cache when present. Otherwise it is built from
        // the mission texture, with m_speedUpAtlas as the model. Frame "01" sets the starting
        // size.
        SpecAnimImg.atlas = InitWildAnimRes("SpinBonusEff", m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";
        SpecAnimImg.MakePixelPerfect();

        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 15;
    }

    /// <summary>
    /// 特效闪动.
    /// </summary>
    private void PlayWildAnimResSpinBonus()
    {
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        // Starting only when the animation is not already playing keeps repeated ShowState calls
        // from restarting the flash. The call passes this object and the name PlayAnimLastFrame,
        // the method that counts plays.
        if (!m_SpeedUpAnim.IsPlayingAnim)
        {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }

    /// <summary>
    /// 初始化闪电动画资源
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="modelAtlas"></param>
    /// <returns></returns>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas tpAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tpAtlas == null)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            tpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(img, resName, modelAtlas, "SpinBonue");
        }
        return tpAtlas;
    }

    /// <summary>
    /// 播放动画结束
    /// </summary>
    private void PlayAnimLastFrame()
    {
        // Counts plays: with m_AnimMaxCount at 15, the 15th call stops the flash.
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }
    /// <summary>
    /// 播放动画结束
    /// </summary>
    public void F_PlayAnimEnd()
    {
        // Resets the counter so that a later flash gets the full count again, then stops and hides
        // the effect.
        m_AnimCount = 0;
        m_SpeedUpAnim.F_StopPlayAnim();
        this.SpecAnimImg.enabled = false;
    }
}
