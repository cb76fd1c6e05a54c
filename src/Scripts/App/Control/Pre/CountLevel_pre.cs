/*
 * Shows a level-progress panel: a caller passes the current level, the two bracketing levels, icon
 * names and next-level texts to InitCountLevel, and Unity's Start then builds the layout from
 * those stored fields, so InitCountLevel must run before Start. Start resolves each end icon in
 * order: prefab atlases, then "icon/<name>.png", then "icon/<name>Come.png". When no icon is found
 * it hides the icon and narrows the background. It then picks a layout from how many levels lie
 * between the two ends (0 to 3) and the player's offset from the left end. That layout sets the
 * highlighted slot, the connector effects, the level labels and the position shifts. OnClickClose
 * forwards a click to the parent object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class CountLevel_pre : ViewBase
{
    public UILabel TitleLab;
    public GameObject MoveLeftObj;
    public UISprite BackGround;
    public Transform BackGroundLine;
    public UISprite MoveUpLeft;
    public UISprite MoveUpRight;
    public GameObject MoveDown;
    public UIAtlas[] PrefabIconAtlas;
    public UISprite MissionIconLeft;
    public UISprite MissionIconRight;
    public Transform CloseBtn;
    public GameObject RightIcon;
    public GameObject Move;
    public GameObject MoveUp;
    public UILabel LabExp;
    public UILabel LabBonus;
    public UILabel LabBet;

    /// <summary>
    /// The indexed lists share a slot scheme: index 0 is the left end and LabLevel/EffForm index 4
    /// is the right end. ImgMiddle and EffTo are read up to index 3, and ObjMiddle up to index 2,
    /// so the lists need at least those sizes.
    /// </summary>
    public List<GameObject> ObjMiddle;//中间层级
    public List<GameObject> EffForm;//连线起点
    public List<GameObject> EffTo;//连线预言
    public List<UISprite> ImgMiddle;//按钮
    public List<UILabel> LabLevel;//等级

    /// <summary>
    /// Number of levels strictly between the two ends, for example left 10 and right 14 gives 3.
    /// Start only handles 0 to 3; any other value matches no branch, so no slot is highlighted and
    /// no labels are set.
    /// </summary>
    private int m_MiddleCount;
    private int m_StartLevel;
    /// <summary>
    /// Player's offset from the left end, for example MyLevel 11 and leftLevel 10 gives 1, which
    /// selects the slot that gets the highlight sprite.
    /// </summary>
    private int m_NowLevelPos;

    /// <summary>
    /// Sprite name written onto the ImgMiddle entry of the current slot to mark where the player
    /// stands.
    /// </summary>
    private string m_Btn = "Btn";
    private string m_LeftName = string.Empty;
    private string m_RightName = string.Empty;
    /// <summary>
    /// Chooses between two layouts: a background height of 228 with whole-panel shifts, or a height
    /// of 261 with the close button moved along the background's right edge.
    /// </summary>
    private bool m_ifLevel;
    /// <summary>
    /// Cleared in Start when no left icon can be found. The end of Start then turns off the left
    /// connector effect.
    /// </summary>
    private bool m_IfLeftEff = true;
    private bool m_IfRightEff = true;
    private int m_MyLevel;

    /// <summary>
    /// Only stores values and fills the title and text labels; all layout work waits for Start.
    /// With leftLevel 10 and rightLevel 12, m_MiddleCount becomes 1.
    /// </summary>
    public void InitCountLevel(int MyLevel, int leftLevel, int rightLevel, string leftName, string rightName, string NextLevelExp, string NextLevelBonus, string NextLevelBet, bool IfLevel = false)
    {
        // Substitutes MyLevel + 1 into the localized format string with id 60063.
        TitleLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60063), MyLevel + 1);
        m_MyLevel = MyLevel;
        m_ifLevel = IfLevel;
        m_StartLevel = leftLevel;
        m_MiddleCount = rightLevel - leftLevel - 1;
        m_LeftName = leftName;
        m_RightName = rightName;
        LabExp.text = NextLevelExp;
        LabBonus.text = NextLevelBonus;
        LabBet.text = NextLevelBet;
	}
	

	private void Start ()
	{
        safeUseDB();

        string path = string.Empty;
        // Reset on every Start so a hidden icon from an earlier run does not leave the connector
        // effects disabled.
        m_IfLeftEff = true;
        m_IfRightEff = true;

        // The first pass only tests whether any atlas holds the name. The second pass assigns the
        // first atlas in array order that contains it, and the break keeps that first match when
        // several atlases share the name.
        bool isExitsInAtlas = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_LeftName))
            {
                isExitsInAtlas = true;
            }
        }

        if (isExitsInAtlas)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_LeftName))
                {
                    MissionIconLeft.atlas = PrefabIconAtlas[i];
                    break;
                }
            }

            MissionIconLeft.spriteName = m_LeftName;
        }
        else
        {//判断不是预设图片的情况
                // Fallback lookup in the resource pack, tried only when no prefab atlas has the
                // sprite. Both m_ifLevel branches below pass identical arguments, so the flag does
                // not change how the image is loaded.
                path = "icon/" + m_LeftName + ".png";//如果是则继续
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
                {
                    Texture2D tr2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);
                    if (m_ifLevel)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, path, tr2d, "AllPngWH", "icon");
                    }
                    else
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, path, tr2d, "AllPngWH", "icon");
                    }
                }
                else
                {
                    // Second fallback: the same name with "Come" appended before the extension.
                    path = "icon/" + m_LeftName + "Come.png";
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
                    {
                        Texture2D tr2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);
                        if (m_ifLevel)
                        {
                            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, path, tr2d, "AllPngWH", "icon");
                        }
                        else
                        {
                            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, path, tr2d, "AllPngWH", "icon");
                        }
                    }
                    else
                    {//不存在任何图片
                        // With no image at all, the icon is hidden, the left group slides 90 left
                        // and the background loses 90 of width, for example x scale 500 becomes
                        // 410. The background height is forced to 228 or 261 depending on
                        // m_ifLevel.
                        MissionIconLeft.enabled = false;
                        MoveLeftObj.transform.localPosition = new Vector3(MoveLeftObj.transform.localPosition.x - 90f, MoveLeftObj.transform.localPosition.y, MoveLeftObj.transform.localPosition.z);
                        m_IfLeftEff = false;
                        //不是小图标
                        if (m_ifLevel)
                        {
                            BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 228f, 1f);
                        }
                        else
                        {
                            // Outside level mode, the close button tracks the background's
                            // narrower right edge by moving the same 90.
                            CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x - 90f, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
                            BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 261f, 1f);
                        }
                    }
                }
            } 
        
        // Applied whichever path ran, including when the icon was hidden.
        MissionIconLeft.transform.localScale = new Vector3(180f, 180f, 1f);

        // Must be cleared, or a hit for the left name would make the right side look found in the
        // atlases.
        isExitsInAtlas = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_RightName))
            {
                isExitsInAtlas = true;
            }
        }

        if (isExitsInAtlas)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_RightName))
                {
                    MissionIconRight.atlas = PrefabIconAtlas[i];
                    break;
                }
            }

            MissionIconRight.spriteName = m_RightName;
        }
        else
        {//判断不是预设图片的情况
                path = "icon/" + m_RightName + ".png";//如果是则继续
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
                {
                    Texture2D tr2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);
                    //能找到文件。读取图片内容
                    if (m_ifLevel)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, path, tr2d, "AllPngWH", "icon");
                    }
                    else
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, path, tr2d, "AllPngWH", "icon");
                    }
                }
                else
                {
                    path = "icon/" + m_RightName + "Come.png";
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
                    {
                        Texture2D tr2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);
                        //能找到文件。读取图片内容
                        if (m_ifLevel)
                        {
                            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, path, tr2d, "AllPngWH", "icon");
                        }
                        else
                        {
                            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, path, tr2d, "AllPngWH", "icon");
                        }
                    }
                    else
                    {
                        // Unlike the left side, no group is moved here. The background shrinks
                        // another 90, so when both icons are missing it loses 180 in total and the
                        // close button moves 180.
                        MissionIconRight.enabled = false;
                        m_IfRightEff = false;
                        //不是小图标
                        if (m_ifLevel)
                        {
                            BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 228f, 1f);
                        }
                        else
                        {
                            BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 261f, 1f);
                            CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x - 90f, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
                        }
                    }
                }
            } 
       
        MissionIconRight.transform.localScale = new Vector3(180f, 180f, 1f);
        // Computed after both icon lookups but depends only on fields set by InitCountLevel.
        m_NowLevelPos = m_MyLevel - m_StartLevel;
        // No middle levels: all three middle nodes are hidden and m_NowLevelPos is not consulted.
        // LabLevel 0 and 4 show start and start+1; "n0" formats with group separators and no
        // decimals, for example 12345 as "12,345" in an English culture.
        if (m_MiddleCount == 0)
        {
            ObjMiddle[0].SetActive(false);
            ObjMiddle[1].SetActive(false);
            ObjMiddle[2].SetActive(false);

            ImgMiddle[0].spriteName = m_Btn;
            EffForm[0].SetActive(true);
            EffForm[4].SetActive(true);

            LabLevel[0].text = m_StartLevel.ToString("n0");
            LabLevel[4].text = (m_StartLevel + 1).ToString("n0");

            // MoveDown shifts 150 right whenever the player is on the last slot before the right
            // end; this branch is always in that state.
            MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);

            if (m_ifLevel)
            {
                // In level mode the whole panel moves 100 right, which also happens in the
                // one-middle case below.
                transform.localPosition = new Vector3(transform.localPosition.x + 100f, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
            }
        }
        else if (m_MiddleCount == 1)
        {
            // One middle level, so only the first middle node is shown. The labels read start,
            // start+1 and start+2 for the right end whatever the position.
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(false);
            ObjMiddle[2].SetActive(false);

            // Highlight pattern used in every branch: slot p gets the sprite plus EffForm[p],
            // EffTo[p] and the next EffForm, which is index 4 when p is the last slot.
            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 2).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                // On the last slot the MoveUp indicator switches from its left sprite to its right
                // sprite. The same swap appears in every last-slot case.
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;

                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[1].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 2).ToString("n0");

            

                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }

            if (m_ifLevel)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 100f, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
            }
        }
        else if (m_MiddleCount == 2)
        {
            // Two middle levels: the background widens by 100 and the line is stretched to 510 and
            // moved 50. RightIcon is placed at an absolute x of 100 instead of being offset.
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(true);
            ObjMiddle[2].SetActive(false);
            if (m_ifLevel)
            {
                // In level mode the panel moves 50 right and the close button stays put. Otherwise
                // the close button moves 100 with the widened background.
                transform.localPosition = new Vector3(transform.localPosition.x + 50f, transform.localPosition.y, transform.localPosition.z);
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 100f, 228f, 1f);
            }
            else
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 100f, 261f, 1f);
                CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x + 100f, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
            }
            BackGroundLine.localScale = new Vector3(510f, 3f, 1f);
            BackGroundLine.localPosition = new Vector3(BackGroundLine.localPosition.x + 50f, BackGroundLine.localPosition.y, BackGroundLine.localPosition.z);
            RightIcon.transform.localPosition = new Vector3(100f, 0f, 0f);
            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[2].SetActive(true);
                EffTo[1].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");

               

                // Move is set to an absolute position, not shifted, so repeated Start calls do not
                // accumulate here.
                Move.transform.localPosition = new Vector3(100f, 0f, 0f);
            }
            else if (m_NowLevelPos == 2)
            {
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;

                ImgMiddle[2].spriteName = m_Btn;
                EffForm[2].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[2].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");

             

                // Slot 2 is the last slot when there are two middle levels, so MoveDown also
                // shifts 150.
                Move.transform.localPosition = new Vector3(100f, 0f, 0f);
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }
        }
        else if (m_MiddleCount == 3)
        {
            // Three middle levels: all nodes are shown, the background widens by 200, the line
            // becomes 610 wide and RightIcon sits at x 200. This case has no whole-panel shift.
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(true);
            ObjMiddle[2].SetActive(true);
            if (m_ifLevel)
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 200f, 228f, 1f);
            }
            else
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 200f, 261f, 1f);
                CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x + 200f, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
            }
            BackGroundLine.localScale = new Vector3(610f, 3f, 1f);
            BackGroundLine.localPosition = new Vector3(BackGroundLine.localPosition.x + 100f, BackGroundLine.localPosition.y, BackGroundLine.localPosition.z);
            RightIcon.transform.localPosition = new Vector3(200f, 0f, 0f);
            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[2].SetActive(true);
                EffTo[1].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");

               

                Move.transform.localPosition = new Vector3(100f, 0f, 0f);
            }
            else if (m_NowLevelPos == 2)
            {
                ImgMiddle[2].spriteName = m_Btn;
                EffForm[2].SetActive(true);
                EffForm[3].SetActive(true);
                EffTo[2].SetActive(true);


                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
              
                // Slots 2 and 3 both place Move at x 200, while slot 1 places it at 100.
                Move.transform.localPosition = new Vector3(200f, 0f, 0f);
            }
            else if (m_NowLevelPos == 3)
            {
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;

                // This is the only access to index 3 of ImgMiddle.
                ImgMiddle[3].spriteName = m_Btn;
                EffForm[3].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[3].SetActive(true);

                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                
                Move.transform.localPosition = new Vector3(200f, 0f, 0f);
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }
        }

        //没左边图片
            if (!m_IfLeftEff)
            {
                // Runs after the layout branches so it overrides any EffForm[0] activation made
                // there. In level mode each missing icon moves the panel 45 right, 90 when both
                // are missing.
                EffForm[0].SetActive(false);
                if (m_ifLevel)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + 45f, transform.localPosition.y, transform.localPosition.z);
                }
            }
            if (!m_IfRightEff)
            {
                // Same override for the right-end connector, which every layout may have enabled.
                EffForm[4].SetActive(false);
                if (m_ifLevel)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + 45f, transform.localPosition.y, transform.localPosition.z);
                } 
            }
	}
	
	// Update is called once per frame
    private void Update()
    {
	
	}

	private void OnClickClose()
	{
		// Closing is delegated: "OnClick" goes to components on the parent object, and
		// DontRequireReceiver keeps the call silent when none handles it.
		transform.parent.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
