/*
 * Plays a frame-by-frame animation on one UISprite by stepping through the sprites of one or more
 * UIAtlas objects as a single sequence. F_SetPlayAnimObj and F_AddAnimAtlas set the target and the
 * frames, and F_StartPlayAnim begins playback. The owner must then call F_Update every frame to
 * advance it. countNowUseAtlas maps the global index m_AnimIndex to an atlas and a position inside
 * it, and it loops or stops playback at the end. The button and sprite-transform helpers do not
 * touch playback state.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimHandle
{
    private UISprite m_PlaySprite;              //动画播放的图像控件

    /// <summary>
    /// Global frame index across all atlases, running from 0 to m_allAnimCount - 1 during playback.
    /// </summary>
    private int m_AnimIndex;                    //动画的index
    /// <summary>
    /// Position inside the current atlas's sorted name list, written by countNowUseAtlas.
    /// </summary>
    private int m_loaclAtlasIndex;              //单图集当前播放图像的InDex
    private int m_allAnimCount;                 //全部的图像数量

    /// <summary>
    /// Time accumulated since the last frame change.
    /// </summary>
    private float m_Delta;                      //时间中转变量
    private float m_AnimTime;                   //图像更换的具体时间

    private bool m_isPlaying;                   //是否正在播放动画
    private bool m_isLoop;                      //是否需要循环

    private GameObject m_tagObj;                //需要相应的函数的Obj
    private string m_funName = string.Empty;    //需要相应的函数的名称

    private int m_FPS = 20;                     //动画播放的帧数

    private List<UIAtlas> m_allAtlas = new List<UIAtlas>();//当前所有的动画集

    //<AtlasIndex,<ImgIndex,ImgName>>
    private Dictionary<int, List<string>> m_AnimPlayImg = new Dictionary<int, List<string>>();          //播放的动画文件信息

    /// <summary>
    /// 构造函数
    /// </summary>
    public AnimHandle()
    {
        AnimPlaySpeed = 20;
    }

    /// <summary>
    /// 动画播放速度
    /// </summary>
    public int AnimPlaySpeed
    {
        get { return m_FPS; }

        set
        {
            m_FPS = value;
            // This is the frame interval in seconds, so 20 FPS gives 0.05. A value of 0 makes the
            // interval infinite, and frames never advance.
            m_AnimTime = 1f / m_FPS;
        }
    }

    /// <summary>
    /// 动画播放的Index
    /// </summary>
    public int AnimPlayIndex
    {
        get { return m_AnimIndex; }

        set
        {
            // A value equal to m_allAnimCount is accepted, and countNowUseAtlas then treats it as
            // the end of the sequence.
            if (value > m_allAnimCount)
            {
                m_AnimIndex = 0;
            }
            else
            {
                m_AnimIndex = value;
            }
        }
    }

    /// <summary>
    /// 当前是否正在播放动画
    /// </summary>
    public bool IsPlayingAnim
    {
        get { return m_isPlaying; }
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    public void F_Update()
    {
        if (m_isPlaying)
        {
            m_Delta += Time.deltaTime;
            // Only one frame advances per call, and subtracting the interval keeps the remainder.
            // At 20 FPS, a 0.12 s step leaves 0.07, so the next call advances again.
            if (m_Delta >= m_AnimTime)
            {
                m_AnimIndex++;
                m_Delta -= m_AnimTime;

                // This call may also wrap m_AnimIndex or stop playback when the sequence has
                // passed its end.
                int atlasIndex = countNowUseAtlas();

                //<AtlasIndex,<ImgIndex,ImgName>>
                if (m_allAtlas.Count > atlasIndex)
                {
                    m_PlaySprite.atlas = m_allAtlas[atlasIndex];
                    m_PlaySprite.spriteName = m_AnimPlayImg[atlasIndex][m_loaclAtlasIndex];
                }
                // The callback fires on every frame advance, not only at the end.
                if (m_tagObj != null)
                {
                    m_tagObj.SendMessage(m_funName);
                }
            }
        }
    }

    /// <summary>
    /// 开始播放动画
    /// </summary>
    public void F_StartPlayAnim(bool playFromHead = true, bool isLoop = false, GameObject callObj = null, string callFun = "")
    {
        m_isLoop = isLoop;
        // With playFromHead false, playback resumes from the current index.
        if (playFromHead)
        {
            m_AnimIndex = 0;
        }
        

        // A null callObj keeps any callback set by an earlier call.
        if (callObj != null)
        {
            m_tagObj = callObj;
            m_funName = callFun;
        }

        m_isPlaying = true;
        m_Delta = 0f;


        // Shows the starting frame at once instead of waiting for the first interval.
        if (m_allAtlas.Count > 0 && m_PlaySprite != null)
        {
            int atlasIndex = countNowUseAtlas();
            m_PlaySprite.atlas = m_allAtlas[atlasIndex];
            m_PlaySprite.spriteName = m_AnimPlayImg[atlasIndex][m_loaclAtlasIndex];
        }
    }

    /// <summary>
    /// 停止播放动画
    /// </summary>
    public void F_StopPlayAnim()
    {
        m_isPlaying = false;
        m_Delta = 0f;
    }

    /// <summary>
    /// 添加动画集文件
    /// </summary>
    public bool F_AddAnimAtlas(UIAtlas AnimAtlas)
    {
        if (AnimAtlas != null)
        {
            List<UIAtlas.Sprite> spriteList = AnimAtlas.spriteList;
            int nowAtlasIndex = m_allAtlas.Count;
            m_allAtlas.Add(AnimAtlas);
            m_AnimPlayImg.Add(nowAtlasIndex, new  List<string>());
            for (int i = 0; i < spriteList.Count; i++)
            {
                UIAtlas.Sprite tag = spriteList[i];

                m_AnimPlayImg[nowAtlasIndex].Add(tag.name);
            }

            // Names are sorted as text, so "f1", "f10", "f2" play in that order; numbered frames
            // need numbers of equal width.
            m_AnimPlayImg[nowAtlasIndex].Sort();

            // Frames of each new atlas come after those already added.
            m_allAnimCount += spriteList.Count;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置需要播放动画的图像控件
    /// </summary>
    public void F_SetPlayAnimObj(UISprite obj)
    {
        m_PlaySprite = obj;
    }

    /// <summary>
    /// 当前使用的图集
    /// </summary>
    private int countNowUseAtlas()
    {
        //单图集变换位置和index判定
        if (m_AnimIndex < m_allAnimCount)
        {
            // Subtracts each atlas's frame count until one atlas is large enough. With atlases of
            // 3 and 4 frames, index 5 becomes 2 after the first atlas, which gives atlas 1, local
            // frame 2.
            int hadPlayImg = m_AnimIndex;

            foreach (KeyValuePair<int, List<string>> tag in m_AnimPlayImg)
            {
                if (tag.Value.Count > hadPlayImg)
                {
                    m_loaclAtlasIndex = hadPlayImg;
                    return tag.Key;
                }
                hadPlayImg -= tag.Value.Count;
            }
        }
        else
        {
            // At the end the index wraps to 0 when looping and playback stops otherwise; either
            // way, atlas 0, frame 0 is returned.
            if (m_isLoop)
            {
                m_AnimIndex = 0;
            }
            else
            {
                F_StopPlayAnim();
            }
        }

        m_loaclAtlasIndex = 0;
        return 0;

    }

    /// <summary>
    /// 控制按钮显示隐藏
    /// </summary>
    public void F_ControlBtnHide(GameObject BtnObj, bool isShow)
    {
        if (BtnObj != null)
        {
            // BtnObj must carry a BoxCollider, which is switched off so that a hidden button stops
            // receiving input.
            BtnObj.GetComponent<BoxCollider>().enabled = isShow;

            UISprite[] tagSprite = BtnObj.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < tagSprite.Length; i++)
            {
                tagSprite[i].enabled = isShow;
            }

            UILabel[] tagLabel = BtnObj.GetComponentsInChildren<UILabel>();
            for (int k = 0; k < tagLabel.Length; k++)
            {
                tagLabel[k].enabled = isShow;
            }
        }
    }

    /// <summary>
    /// 设置输入图像的缩放和透明度
    /// </summary>
    public void F_SetImgShake(UISprite ImgSpr, float scanfXPoint, float scanfYPoint, float AlphaPoint)
    {
        // Alpha is clamped to the range 0..1.
        if (AlphaPoint > 1)
        {
            AlphaPoint = 1;
        }
        if (AlphaPoint < 0)
        {
            AlphaPoint = 0;
        }
        
        ImgSpr.color = new Color(ImgSpr.color.r, ImgSpr.color.g, ImgSpr.color.b, AlphaPoint);

        // The factors multiply the current scale, so repeated calls compound: a scale of 2
        // multiplied by 1.1 twice becomes 2.42.
        float xP = ImgSpr.transform.localScale.x * scanfXPoint;

        float yP = ImgSpr.transform.localScale.y * scanfYPoint;

        ImgSpr.transform.localScale = new Vector3(xP, yP, ImgSpr.transform.localScale.z);
    }

    /// <summary>
    /// 设置输入图像的移动，参数大于-1时才替换原有属性
    /// </summary>
    public void F_SetImgMove(UISprite nImgSpr, float nPosX, float nPosY, float nPosZ, float nScanfXPoint = -1, float nScanfYPoint = -1,
                            float nR = -1, float nG = -1, float nB = -1, float nA = -1)
    {
        if (nImgSpr != null)
        {
            nImgSpr.transform.localPosition = new Vector3(nPosX, nPosY, nPosZ);

            // Each argument above -1 replaces the current value, and scale values here are
            // absolute, not multipliers. Position is always replaced.
            float xP = nScanfXPoint > -1 ? nScanfXPoint : nImgSpr.transform.localScale.x;

            float yP = nScanfYPoint > -1 ? nScanfYPoint : nImgSpr.transform.localScale.y;

            nImgSpr.transform.localScale = new Vector3(xP, yP, nImgSpr.transform.localScale.z);

            float r = nR > -1 ? nR : nImgSpr.color.r;

            float g = nG > -1 ? nG : nImgSpr.color.g;

            float b = nB > -1 ? nB : nImgSpr.color.b;

            float a = nA > -1 ? nA : nImgSpr.color.a;

            nImgSpr.color = new Color(r, g, b, a);
        }
    }

    public void F_ReSet()
    {
        // Does nothing while an animation is playing; the target sprite, FPS and loop flag are
        // kept either way.
        if (!m_isPlaying)
        {
            m_Delta = 0;
            m_AnimPlayImg.Clear();
            m_allAnimCount = 0;
            m_AnimIndex = 0;
            m_allAtlas.Clear();
            m_loaclAtlasIndex = 0;
            m_tagObj = null;
            m_funName = string.Empty;
        }
    }

}
