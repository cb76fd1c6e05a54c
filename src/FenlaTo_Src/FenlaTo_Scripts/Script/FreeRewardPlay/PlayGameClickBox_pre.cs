/*
 * Drives one pickable box in a pick mini-game. It builds its look from the mini-game box table,
 * reports clicks to its parent, and reveals a result when told to. The parent calls F_InitBoxInfo
 * first. Later it calls either F_StartOpenBox for a picked box, which records the result and
 * starts AnimTween, or F_GameEnd to reveal a box at game end, which calls PlayOpenSelectItem
 * directly. PlayOpenSelectItem reads m_boxScore: a positive value is a score, -1 is a multiplier
 * bonus and -2 is extra picks.
 */
using UnityEngine;
using System.Collections;

public class PlayGameClickBox_pre : ViewBase
{

    public BoxCollider SelectClickBox;
    // 结果内容覆盖图片
    public UISprite CovertImg;
    public TweenAlpha CovertTween;
    public BoxAnim_pre BoxAnim;
    public OpenBox_pre OpenBoxAnim;
    // 点击触发的模拟点击框选中特效图片
    public TweenAlpha AnimTween;
    // 结果内容图片
    public UISprite ContentImg;
    public TweenAlpha ContentTween;
    // Miss通知
    public UILabel ScoreNum;
    public TweenAlpha ScoreTween;

    public GameObject RedFly;
    public GameObject GreenFly;

    // 盒子图片
    private string m_showImgName = string.Empty;
    // 盒子名字
    private string m_scoreImgName = string.Empty;
    /// <summary>
    /// Image names for the multiplier and extra-pick results. The Gray forms are used when a box is
    /// revealed at game end instead of being picked.
    /// </summary>
    private string m_AddMutli = string.Empty;
    private string m_AddPicks = string.Empty;
    private string m_AddMutliGray = string.Empty;
    private string m_AddPicksGray = string.Empty;
    //盒的Id
    private int m_BoxId;
    //盒的状态
    private bool m_IsOpen = false;		//是否打开
    /// <summary>
    /// True when F_GameEnd reveals the box. It selects the gray images and the not-selected tint,
    /// skips the sound and the fly effect, and stops OpenShowEnd from notifying the parent.
    /// </summary>
    bool m_IsEndOpen = false;		//是否结束开启的动画显示
    //盒子上的分数;
    int m_boxScore = 0;
    /// <summary>
    /// Extra-pick count for a -2 result. A value of 2 adds a trailing "2" to the picks image name.
    /// </summary>
    int m_AddPick = 1;
    //盒子起始消息显示的位置；
    float m_TouchX = 0f;
    float m_TouchY = 0f;

    //开启盒子音效
    private AudioClip m_SelScore;
    //打开盒子的动画效果
    string openBoxName = "OpenBox";

    Transform m_ParentTrans;

    EM_GameBox m_boxType = EM_GameBox.AnimBox;
    Hashtable m_boxInfo;

    // 飞行目标坐标
    Vector2 m_mulPos;
    Vector2 m_stepPos;

    /// <summary>
    /// Start indexes the per-box lists with m_BoxId, so F_InitBoxInfo has to run first. Calling it
    /// right after instantiation works, because Unity runs Start later, before the object's first
    /// Update.
    /// </summary>
    void Start()
    {
        m_ParentTrans = gameObject.transform.parent;
        m_boxType = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.BoxType;
        m_boxInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.BoxData;

        SetImg();
        InitAudioRes();
    }
    /// <summary>
    /// 初始化选项相关信息
    /// </summary>
    /// <param name="boxId"></param>
    public void F_InitBoxInfo(int boxId, Vector2 mulPos, Vector2 stepPos)
    {
        safeUseDB();
        m_BoxId = boxId;
        m_mulPos = mulPos;
        m_stepPos = stepPos;
    }
    void Update()
    {

    }
    // 设置图片显示
    private void SetImg()
    {
        switch (this.m_boxType)
        {
            case EM_GameBox.AnimBox:
                {
                    // waitAnim holds one comma-separated entry per box, and waitAnimZoom holds a
                    // width,height pair: "1.2,0.8" gives size (1.2, 0.8). A box id past the end of
                    // the list throws IndexOutOfRangeException.
                    string[] boxList = m_boxInfo["waitAnim"].ToString().Split(',');
                    string[] boxSize = m_boxInfo["waitAnimZoom"].ToString().Split(',');
                    Vector2 size = new Vector2(float.Parse(boxSize[0]), float.Parse(boxSize[1]));
                    BoxAnim.F_Init(boxList[m_BoxId], size);
                    break;
                }
        }
        // 上边数字的字大小、颜色、位置
        var pos = m_boxInfo["UpLabPos"].ToString().Split(',');
        var labSize = m_boxInfo["UpLabSize"].ToString().Split(',');

        var boxSizeList = m_boxInfo["CovertImgSize"].ToString().Split(',');
        // The click area takes the size of the cover image, with a depth of 1.
        SelectClickBox.size = new Vector3(float.Parse(boxSizeList[0]), float.Parse(boxSizeList[1]), 1);

        ScoreNum.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), -3);
        ScoreNum.transform.localScale = new Vector3(float.Parse(labSize[0]), float.Parse(labSize[1]), 1);
        // 选择出来的标志图片(获取的好处坏处都放在这里了)
        var contentImgList = m_boxInfo["ContentImgList"].ToString().Split(',');
        // This list is also indexed by box id. The chosen name goes onto ContentImg for every
        // result type.
        m_scoreImgName = contentImgList[m_BoxId];

        m_AddMutli = m_boxInfo["addMutil"].ToString();
        m_AddPicks = m_boxInfo["addPicks"].ToString();
        m_AddMutliGray = m_boxInfo["addMutilGray"].ToString();
        m_AddPicksGray = m_boxInfo["addPicksGray"].ToString();
    }
    /// <summary>
    /// 私有函数，初始化音效数据
    /// </summary>
    private void InitAudioRes()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_SelScore = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "MiniGameHitScore");
        ChangeParSysRes();
    }
    /// <summary>
    /// 外部调用函数，锁定状态不再接受点击
    /// </summary>
    void OnClick()
    {
        if (!m_IsOpen)
        {
            // Only a box that is not yet open reports its id to the parent. Once F_StartOpenBox
            // sets m_IsOpen, further clicks are ignored.
            transform.parent.SendMessage("ClickBoxReturnValue", m_BoxId);
        }
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="result"></param>
    public void F_GameEnd(int result, int result2)
    {
        m_IsEndOpen = true;
        m_boxScore = result;
        m_AddPick = result2;
        PlayOpenSelectItem();
    }
    /// <summary>
    /// 第一步，播放开始动画
    /// </summary>
    void OpenBoxAnimStart()
    {
        // This path leads straight into PlayOpenSelectItem, without waiting for the open animation
        // to finish.
        OpenBoxAnim.F_Init(openBoxName);
        OpenBoxEnd();
    }
    /// <summary>
    ///  第三步进入显示结果的过程
    /// </summary>
    void OpenBoxEnd()
    {
        PlayOpenSelectItem();
    }
    private void PlayAudio()
    {
        // The hit sound plays only when the effects setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SelScore, false);
    }
    /// <summary>
    /// 外部函数，开始开启
    /// </summary>
    public void F_StartOpenBox(int boxScore,int result2)
    {
        // m_IsOpen is set first, so OnClick ignores clicks while the reveal runs.
        m_IsOpen = true;
        m_boxScore = boxScore;
        m_AddPick = result2;
        AnimTween.enabled = true;//动画先走，然后添加盒事件
    }

    /// <summary>
    /// 外部函数，获得开启状态
    /// </summary>
    public bool V_IsOpen
    {
        get { return this.m_IsOpen; }
    }
    void SetScoreLab()
    {
        var color1 = m_boxInfo["ScoreColor"].ToString().Split(',');
        // ScoreColor is stored as 0-255 components: "255,204,0" becomes (1, 0.8, 0).
        ScoreNum.color = new Color(float.Parse(color1[0]) / 255, float.Parse(color1[1]) / 255, float.Parse(color1[2]) / 255);
    }
    /// <summary>
    /// 第二步，播放动画
    /// </summary>
    void PlayOpenSelectItem()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // 播放select动画
        if (m_boxScore > 0)
        {
            SetScoreLab();
            // A positive score is written with group separators, and the box's own content image
            // is shown.
            ScoreNum.text = (m_boxScore).ToString("n0");
            this.m_showImgName = m_scoreImgName;
        }
        else if (m_boxScore == -1)
        {
            if (m_IsEndOpen)
            {
                m_showImgName = m_AddMutliGray;
            }
            else
            {
                m_showImgName = m_AddMutli;
            }
        }
        else if (m_boxScore == -2)
        {
            if (m_IsEndOpen)
            {
                if (m_AddPick == 2)
                {
                    // For two extra picks the image name gets a trailing "2"; any other count uses
                    // the plain name.
                    m_showImgName = m_AddPicksGray + "2";
                }
                else
                {
                    m_showImgName = m_AddPicksGray;
                }
            }
            else
            {
                if (m_AddPick == 2)
                {
                    m_showImgName = m_AddPicks + "2";
                }
                else
                {
                    m_showImgName = m_AddPicks;
                }
            }
        }
        // For non-positive results the score label is hidden and the result image goes onto the
        // cover. A score of 0, or one below -2, sets no new name here, so whatever m_showImgName
        // already holds is used.
        if (m_boxScore <= 0)
        {
            ScoreNum.enabled = false;

            // 点击的时候光效不飞
            if (!m_IsEndOpen)
            {
                CreatFlyAnim();
            }

            if (this.m_showImgName != string.Empty)
            {
                Texture2D tempImage = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, this.m_showImgName);
                // If the chosen texture is missing, the code falls back to the plain picks image,
                // in its gray form at game end. The same fallback also replaces a missing
                // multiplier image with the picks image.
                if (tempImage == null)
                {
                    if (m_IsEndOpen)
                    {
                        m_showImgName = m_AddPicksGray;
                    }
                    else
                    {
                        m_showImgName = m_AddPicks;
                    }
                    tempImage = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, this.m_showImgName);
                }
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.CovertImg, this.m_showImgName, tempImage, "AllPngWH", string.Empty);
            }
            CovertImg.MakePixelPerfect();

            this.CovertTween.enabled = true;
            // Resetting the name to the box's own image lets the shared step below load ContentImg
            // for every result type.
            m_showImgName = m_scoreImgName;
        }
        if (this.m_showImgName != string.Empty)
        {
            Texture2D img1 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, this.m_showImgName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.ContentImg, this.m_showImgName, img1, "AllPngWH", string.Empty);
        }
        ContentImg.MakePixelPerfect();

        this.ScoreTween.enabled = true;
        this.ContentTween.enabled = true;
        // NotSelColor also uses 0-255 components. It tints both the content image and the score
        // label of boxes revealed at game end.
        var color = m_boxInfo["NotSelColor"].ToString().Split(',');
        Color bgColor = new Color(float.Parse(color[0]) / 255f, float.Parse(color[1]) / 255f, float.Parse(color[2]) / 255f);

        // The waiting animation is stopped in both reveal paths.
        BoxAnim.F_PlayAnimEnd();
        if (m_IsEndOpen)
        {
            ContentImg.color = bgColor;
            ScoreNum.color = bgColor;
        }
        else
        {
            // A picked box hides ContentImg and plays the hit sound, so only the cover and the
            // score label remain visible.
            ContentImg.enabled = false;
            PlayAudio();
        }
    }
    /// <summary>
    /// 显示效果结束
    /// </summary>
    void OpenShowEnd()
    {
        // Tells the parent that a picked box has finished its reveal; reveals at game end send
        // nothing.
        if (!m_IsEndOpen)
            transform.parent.SendMessage("BoxOpenRealy");
    }

    void CreatFlyAnim()
    {
        // -1 sends the green effect to the multiplier position and -2 sends the red one to the
        // step position. Any other value creates no effect.
        if (m_boxScore == -1)
        {
            CreatFlyObj(GreenFly, m_mulPos);
        }
        else if (m_boxScore == -2)
        {
            CreatFlyObj(RedFly, m_stepPos);
        }
    }
    /// <summary>
    /// 生成飞行效果
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="GoPos"></param>
    void CreatFlyObj(GameObject obj, Vector2 GoPos)
    {
        // The effect is placed under the box's parent, at the box's local x and y with depth -25.
        // It receives its target through RedFly_pre when that component is present.
        Vector3 pos = new Vector3(transform.localPosition.x, transform.localPosition.y, -25);
        GameObject fly2 = (GameObject)Instantiate(obj);
        fly2.name = "Fly";
        fly2.transform.parent = m_ParentTrans;
        fly2.transform.localPosition = pos;
        fly2.transform.localScale = new Vector3(1, 1, 1);
        RedFly_pre tcs = fly2.GetComponent<RedFly_pre>();
        if (tcs != null)
            tcs.Init(GoPos.x, GoPos.y);
    }
    /// <summary>
    /// 替换粒子特效的图
    /// </summary>
    void ChangeParSysRes()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tempImage = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, "MiniGame");
        // The Picks and Mutil names point to textures that replace the main textures of the
        // AddPicks and AddMutil materials. An empty name, a missing material or a missing texture
        // leaves that material unchanged. Because these are Material references, the change
        // applies to every renderer that shares them.
        string picksImg = m_boxInfo["Picks"].ToString();
        if (AddPicks != null && picksImg != string.Empty)
        {
            tempImage = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, picksImg);
            if (tempImage != null)
                AddPicks.mainTexture = tempImage;
        }
        picksImg = m_boxInfo["Mutil"].ToString();
        if (AddMutil != null && picksImg != string.Empty)
        {
            tempImage = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, picksImg);
            if (tempImage != null)
                AddMutil.mainTexture = tempImage;
        }
    }
    public Material AddPicks;
    public Material AddMutil;
}
