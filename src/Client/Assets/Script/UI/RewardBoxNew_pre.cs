/*
 * Drives the highlight for one winning slot cell: a box animation around the cell, plus either a
 * special-symbol animation or a static icon drawn over it. F_InitBox or F_InitBoxSpec must run
 * first, because they read the cell's icon id, position, row and any wild-circle name from the
 * shared slots data. F_SetBoxShow, F_PlaySpecAnim, F_PlaySpinBonusAnim and F_SetOnlyBoxShow record
 * the slot index in shared lists in that data, so each cell starts its animation once. BeforePlay
 * uses CheckNeedAnim to pick the resource, template atlas, scale and handle. Update ticks the
 * chosen handle each frame while the play flags are set, and the F_...End methods clear those
 * flags and stop the handles.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 中奖图标组件
/// </summary>
public class RewardBoxNew_pre : ViewBase {

    #region 变量定义
    /// <summary>
    /// Box sprite. When V_BoxAnimTypeNew is non-empty, PlayBoxAnim replaces it with the UISprite on
    /// the spawned box object, and the hide paths disable it.
    /// </summary>
    public UISprite BoxAnimImg = null;

	/// <summary>
	/// Prefab for the static icon shown when the symbol has no special animation. Each show
	/// destroys the previous instance in IconImg and spawns a new one.
	/// </summary>
	public GameObject IconImgPre;

    private GameObject IconImg = null;

    /// <summary>
    /// Prefab for the special-animation sprite. CreateAnim spawns it for type 0 and spawns
    /// SpecAnimImgPre2 for any other type, which the long-icon path passes as 1.
    /// </summary>
    public GameObject SpecAnimImgPre;

	public GameObject SpecAnimImgPre2;

    /// <summary>
    /// One special-animation object shared by every symbol type, so a cell holds at most one
    /// special animation. CreateAnim destroys the previous object before it spawns a new one, and
    /// SpecAnimImg then points at that new object's UISprite.
    /// </summary>
    private GameObject SpecAnimImgObj = null;

    private UISprite SpecAnimImg = null;

    /// <summary>
    /// Template atlases for the box animation when V_BoxAnimTypeNew is non-empty, chosen by panel
    /// type: this one for ThreeToFive, BoxAtlas4_5 for FourToFive and BoxAtlas5_5 for any other
    /// panel.
    /// </summary>
    public UIAtlas BoxAtlas = null;


    public UIAtlas BoxAtlas4_5 = null;

    public UIAtlas BoxAtlas5_5 = null;

    /// <summary>
    /// Prefab spawned once and then reused as the box object when V_BoxAnimTypeNew is non-empty.
    /// </summary>
    public GameObject BoxEff = null;

    /// <summary>
    /// Box prefabs used when V_BoxAnimTypeNew is empty, picked by panel type and indexed by
    /// V_BoxAnimType. That index must lie inside the array for the current panel, or the lookup
    /// throws.
    /// </summary>
    public GameObject[] BoxEffList = null;

    public GameObject[] BoxEffList4_5 = null;

    public GameObject[] BoxEffList5_5 = null;

    /// <summary>
    /// Template atlases for the size mode where V_New256 is empty; sprites built from them are
    /// scaled to 184 by 184.
    /// </summary>
    public UIAtlas SpecWildAtlas = null;

    public UIAtlas SpecIcon1Atlas = null;

    public UIAtlas SpecIcon2Atlas = null;

    public UIAtlas SpecIcon3Atlas = null;

    public UIAtlas SpecIcon4Atlas = null;

    public UIAtlas SpecIcon8Atlas = null;

    public UIAtlas SpecIcon9Atlas = null;

    public UIAtlas SpecIcon10Atlas = null;

    public UIAtlas SpecSpinBonusAtlas = null;

    public UIAtlas SpecBounsAtlas = null;

    public UIAtlas SpecScatterAtlas = null;

	/// <summary>
	/// Template atlases for V_New256 equal to "0"; sprites built from them are scaled to 256 by
	/// 256. Wild-circle animations always use SpecWildAtlas256, whatever the size mode, and so does
	/// the gold scatter.
	/// </summary>
	public UIAtlas SpecWildAtlas256 = null;

	public UIAtlas SpecIcon6Atlas256 = null;
	
	public UIAtlas SpecIcon7Atlas256 = null;

	public UIAtlas SpecIcon8Atlas256 = null;
	
	public UIAtlas SpecIcon9Atlas256 = null;
	
	public UIAtlas SpecIcon10Atlas256 = null;
	
	public UIAtlas SpecSpinBonusAtlas256 = null;
	
	public UIAtlas SpecBounsAtlas256 = null;
	
	public UIAtlas SpecScatterAtlas256 = null;


	public UIAtlas SpecIcon1Atlas256 = null;

	public UIAtlas SpecIcon2Atlas256 = null;

	public UIAtlas SpecIcon3Atlas256 = null;

	public UIAtlas SpecIcon4Atlas256 = null;

	/// <summary>
	/// Template atlases for any other V_New256 value; sprites built from them are scaled to 256 by
	/// 170. Icons 6 and 7 have no 184 set, so they also use these atlases when V_New256 is empty.
	/// </summary>
	public UIAtlas SpecWildAtlas256_5 = null;
	
	public UIAtlas SpecIcon1Atlas256_5 = null;
	
	public UIAtlas SpecIcon2Atlas256_5 = null;
	
	public UIAtlas SpecIcon3Atlas256_5 = null;
	
	public UIAtlas SpecIcon4Atlas256_5 = null;

	public UIAtlas SpecIcon6Atlas256_5 = null;
	
	public UIAtlas SpecIcon7Atlas256_5 = null;
	
	public UIAtlas SpecIcon8Atlas256_5 = null;
	
	public UIAtlas SpecIcon9Atlas256_5 = null;
	
	public UIAtlas SpecIcon10Atlas256_5 = null;
	
	public UIAtlas SpecSpinBonusAtlas256_5 = null;
	
	public UIAtlas SpecBounsAtlas256_5 = null;
	
	public UIAtlas SpecScatterAtlas256_5 = null;

	/// <summary>
	/// Long-icon templates: LongIconAtlas22 when V_BigAnim is non-empty (play speed 22), and
	/// LongIconAtlas otherwise (play speed 10).
	/// </summary>
	public UIAtlas LongIconAtlas = null;

	public UIAtlas LongIconAtlas22 = null;

    /// <summary>
    /// EffX effect spawned in CheckNeedAnim for icons 8, 9 and wild. It is created inactive,
    /// BeforePlay activates it, and the end methods deactivate it.
    /// </summary>
    private GameObject EffFather = null;

    /// <summary>
    /// Prefabs picked when v_MutilWild is 2, 3, 5 or 7. Any other value spawns no effect.
    /// </summary>
    public GameObject EffX2 = null;

    public GameObject EffX3 = null;

    public GameObject EffX5 = null;

    public GameObject EffX7 = null;

    /// <summary>
	/// 中奖线的标识，就是它的索引。
	/// </summary>
	private int m_IconIndex = 0;

	/// <summary>
	/// 在轮盘图标中的索引
	/// </summary>
	private int m_IconInSlotIndex = 0;

    /// <summary>
    /// 动画对象，标识
    /// </summary>
    private AnimHandle m_BoxAnim = new AnimHandle();

	/// <summary>
	/// 排数
	/// </summary>
	private int m_RowNum = 0;

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_WildAnim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_BounsAnim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_1_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_2_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_3_Anim = new AnimHandle();

    /// <summary>
    /// 动画对象，标识
    /// </summary>
    private AnimHandle m_Icon_4_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_6_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_7_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_8_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_9_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_Icon_10_Anim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_ScatterAnim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_LongIconAnim = new AnimHandle();

	/// <summary>
	/// 动画对象，标识
	/// </summary>
    private AnimHandle m_SpinBonusAnim = new AnimHandle();

    /// <summary>
    /// icon图片的位置
    /// </summary>
    private Vector3 m_IconPos = new Vector3();

	/// <summary>
	/// Icon id string for this cell, taken from F_GetIconByIndex. Update and BeforePlay parse it as
	/// an integer and cast it to EM_SoltsIconInfo, and it is also used as the static icon's sprite
	/// name, so it must be numeric once playback starts.
	/// </summary>
	private string imgPath = string.Empty;

    /// <summary>
    /// 每条线的slot位置
    /// </summary>
    private string[] m_LineIconIndex;

    /// <summary>
    /// 播放动画的标志
    /// </summary>
    private bool m_PlayAnim = false;

	/// <summary>
	/// Set while Update should tick the box handle in the V_BoxAnimTypeNew mode. F_PlayBoxAnimEnd
	/// and the hide branch of F_SetOnlyBoxShow clear it.
	/// </summary>
	private bool m_PlayBoxAnim = false;

	/// <summary>
	/// Set by CheckNeedAnim when the cell's symbol gets a special animation. F_SetBoxShow reads it
	/// to choose between the play helpers and a static icon.
	/// </summary>
	private bool m_NeedShowAnim = false;

	/// <summary>
	/// These per-symbol flags are rewritten by CheckNeedAnim on each BeforePlay. Each play helper
	/// starts its handle only when its own flag is set.
	/// </summary>
	private bool m_ShowBonus = false;

	private bool m_ShowIcon_1 = false;
	
	private bool m_ShowIcon_2 = false;
	
	private bool m_ShowIcon_3 = false;
	
	private bool m_ShowIcon_4 = false;
	
	private bool m_ShowIcon_6 = false;
	
	private bool m_ShowIcon_7 = false;
	
	private bool m_ShowIcon_8 = false;
	
	private bool m_ShowIcon_9 = false;

	private bool m_ShowIcon_10 = false;

	private bool m_ShowScatter = false;
	
	private bool m_ShowWild = false;
	
	private bool m_ShowLongIcon = false;
	
	private bool m_ShowSpinBonus = false;

    #endregion
    /// <summary>
    /// Icon 标识初始Z
    /// </summary>
    private float m_IconPreDepth = 9.0f;

	/// <summary>
	/// Box object for this cell. In the V_BoxAnimTypeNew mode it is kept and reused; otherwise each
	/// PlayBoxAnim destroys and respawns it.
	/// </summary>
	private GameObject M_BoxAnimSon = null;

	/// <summary>
	/// Wild resource name chosen during init from WildCircle or ChWildPos75. When it is non-empty,
	/// it overrides the wild atlas in CheckNeedAnim.
	/// </summary>
	private string WildCircleName = string.Empty;
    #region 事件

    private void Start()
    {
        // Same setup call that both init methods make before they read the slots data.
        this.safeUseDB();
    }


    private void Update()
    {
        // imgPath is parsed only while m_PlayAnim is set. BeforePlay sets that flag after init has
        // filled imgPath, so Update never parses an unset id.
        if (this.m_PlayAnim)
        {
            // Ticks exactly one symbol handle, chosen by the same icon id that CheckNeedAnim used
            // to build it.
            switch ((EM_SoltsIconInfo)int.Parse(imgPath))
            {
                case EM_SoltsIconInfo.icon_1:
					m_Icon_1_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_2:
					m_Icon_2_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_3:
					m_Icon_3_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_4:
					m_Icon_4_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_bonus:
					m_BounsAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_scattee:
					m_ScatterAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_6:
                    m_Icon_6_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_7:
                    m_Icon_7_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_8:
					m_Icon_8_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_9:
					m_Icon_9_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_10:
					m_Icon_10_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_wild:
					m_WildAnim.F_Update();
                    break;
                // icon_IconBonus shares m_WildAnim, because CheckNeedAnim configures that handle
                // for this id.
                case EM_SoltsIconInfo.icon_IconBonus:
					m_WildAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_SpinBonus:
					m_SpinBonusAnim.F_Update();
                    break;
				// Any id not listed is treated as a long icon, matching the default case of
				// CheckNeedAnim.
				default:
					m_LongIconAnim.F_Update();
					break;
            }
			

        }
		// The box animation ticks independently of the symbol animation, so F_PlayAnimEnd does not
		// stop it; only F_PlayBoxAnimEnd or a hide through F_SetOnlyBoxShow does.
		if (this.m_PlayBoxAnim)
		{
			m_BoxAnim.F_Update();
		}
    }
    #endregion

    /// <summary>
    /// 初始化奖励框
    /// </summary>
	/// <param name="lineId">Line identifier.</param>
	/// <param name="BoxIndex">Box index.</param>
    public void F_InitBox(int lineId , int BoxIndex)
    {
        // Runs before any of the slots data below is read.
        this.safeUseDB();
		// lineId is not stored; from here on the cell is identified only by its slot index.
		this.m_IconInSlotIndex = BoxIndex;
		

		// Icon id for this slot. Update, BeforePlay and both static-icon paths all depend on it.
		imgPath = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
		// Must come before anything is spawned, because icons, effects and box objects are all
		// placed at m_IconPos.
		SetNorAnimPlayPos();
        // Also clears m_PlayAnim and m_NeedShowAnim, so a re-initialised cell stops ticking its
        // symbol handle until it is shown again.
        this.GetRewardBoxRowNum();

		// WildCircle entries have the form "slot_suffix": for slot 7 and the entry "7_3", the name
		// becomes "WildAnim3". A later matching entry overwrites an earlier one, int.Parse throws
		// on a non-numeric slot part, and if nothing matches the name keeps its previous value.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null)
		{
			foreach(string _hitem in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
			{
				if(int.Parse(_hitem.Split('_')[0]) == this.m_IconInSlotIndex)
				{
					WildCircleName = "WildAnim" + _hitem.Split('_')[1];
				}
			}
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null)
		{
			// ChWildPos75 is read only when WildCircle is null. Each entry is a bare slot index,
			// and a match yields "WildAnim" followed by ChWildNum75.
			foreach(string _hitem in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75)
			{
				if(int.Parse(_hitem) == this.m_IconInSlotIndex)
				{
					WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum75;
				}
			}
		}
		else
		{
			// With neither list present the name is cleared, so the wild case in CheckNeedAnim
			// keeps its normal atlas.
			WildCircleName = string.Empty;
		}



    }

	public void F_InitBoxSpec(int LineId , int BoxIndex)
	{
		// Same steps and order as F_InitBox; LineId is likewise not stored.
		this.safeUseDB();
		this.m_IconInSlotIndex = BoxIndex;
		
		
		imgPath = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
		SetNorAnimPlayPos();
		this.GetRewardBoxRowNum();

		// Same WildCircle and ChWildPos75 lookup as F_InitBox, with the same parse, overwrite and
		// keep-previous rules.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null)
		{
			foreach(string _hitem in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
			{
				if(int.Parse(_hitem.Split('_')[0]) == this.m_IconInSlotIndex)
				{
					WildCircleName = "WildAnim" + _hitem.Split('_')[1];
				}
			}
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null)
		{
			foreach(string _hitem in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75)
			{
				if(int.Parse(_hitem) == this.m_IconInSlotIndex)
				{
					WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum75;
				}
			}
		}
		else
		{
			WildCircleName = string.Empty;
		}

	}
    private void SetNorAnimPlayPos()
    {
        // The position comes from the reward config keyed by slot index, so every box for the same
        // slot lands on the same spot.
        m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_IconInSlotIndex);
    }

    /// <summary>
    /// 获取所在行
    /// </summary>
    private void GetRewardBoxRowNum()
    {
		// Resetting these flags here keeps Update from ticking a handle that belonged to the
		// cell's previous icon.
		m_PlayAnim = false;
		m_NeedShowAnim = false;
        // Rows are taken as groups of 3 cells on ThreeToFive and of 4 on any other panel. For
        // example, slot 7 is row 2 on ThreeToFive and row 1 otherwise. SetLongIconAnim and
        // CheckPlayLongIconAnim rely on this row.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
        {
            m_RowNum = m_IconInSlotIndex / 3;
        }
        else
        {
            m_RowNum = m_IconInSlotIndex / 4;
        }
    }

    #region 公开API




	/// <summary>
	/// Shows or hides only the box animation, once per cell. V_RewardBoxAnim holds the slot indices
	/// already handled, and any later call for an index in that list does nothing, whether isShow
	/// is true or false.
	/// </summary>
	public void F_SetOnlyBoxShow(bool isShow)
	{

		if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(this.m_IconInSlotIndex))
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Add(this.m_IconInSlotIndex);
			if (isShow)
			{
				PlayBoxAnim();
			}
			else
			{
				// When V_BoxAnimTypeNew is non-empty, the box object is kept and only stopped and
				// hidden. Otherwise it is destroyed, and PlayBoxAnim spawns a new one next time.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
				{
					if(M_BoxAnimSon)
					{
						m_PlayBoxAnim = false;
						BoxAnimImg.enabled = false;
						m_BoxAnim.F_StopPlayAnim();

					}
				}
				else
				{
					if (M_BoxAnimSon)
					{
						GameObject.Destroy(M_BoxAnimSon.gameObject);
					}
				}
			}
		}


	}

	/// <summary>
	/// Plays the bonus or scatter animation for this cell. It does nothing when the slot is already
	/// in V_RewardIconAnim. When V_LineMultipe is non-empty it returns before recording the slot,
	/// so a later call can still play.
	/// </summary>
	public void F_PlaySpecAnim(bool isBouns)
	{
		if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(this.m_IconInSlotIndex))
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe != string.Empty)
			{
				return;
			}
			m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(this.m_IconInSlotIndex);
			// CheckNeedAnim inside PlaySpecAnim clears these flags and recomputes them from the
			// cell's own icon id. Which animation plays therefore depends on the symbol in the
			// cell, not on isBouns.
			if(isBouns)
			{
				m_ShowBonus = true;
			}
			else
			{
				m_ShowScatter = true;
			}
			PlaySpecAnim();
		}
	}

	/// <summary>
	/// Records the slot and plays the spin-bonus animation through PlaySpinBonusAnim with creation
	/// enabled, once per slot.
	/// </summary>
	public void F_PlaySpinBonusAnim()
	{
		if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(this.m_IconInSlotIndex))
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(this.m_IconInSlotIndex);
			// The flag lets PlaySpinBonusAnim pass its first check. BeforePlay then recomputes it,
			// but the start call that follows does not read it again, so m_SpinBonusAnim is
			// started either way.
			m_ShowSpinBonus = true;
			PlaySpinBonusAnim(true);
		}
	}

    /// <summary>
    /// Main show/hide entry. Showing runs once per slot through V_RewardIconAnim. Hiding only sends
    /// EndPlayIconAnim; stopping handles is left to the F_...End methods.
    /// </summary>
    public void F_SetBoxShow(bool isShow)
    {

        if (isShow)
        {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(this.m_IconInSlotIndex))
		    {
			    m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(this.m_IconInSlotIndex);
				    // BeforePlay runs CheckNeedAnim, which builds the special sprite and sets the
				    // flags read below, then sets m_PlayAnim.
				    BeforePlay();
				    if(m_NeedShowAnim)
				    {
					    // All helpers are called, and each starts only the handle whose flag
					    // CheckNeedAnim set. A helper that starts a handle sends its own
					    // StartPlayIconAnim. PlaySpinBonusAnim gets false so that BeforePlay does
					    // not run a second time.
					    PlayIconLineMAnim();
					    PlayIconHightAnim();
					    PlayIconHight6Anim();
					    PlayWildAnim();
					    PlayLongAnim();
					    PlaySpinBonusAnim(false);
				    }
				    else
				    {
					    // No special animation for this symbol, so a fresh static icon replaces
					    // any earlier instance.
					    if (null != IconImg)
					    {
						    UnityEngine.GameObject.Destroy(IconImg.gameObject);
					    }
					    IconImg = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(IconImgPre);
					    IconImg.transform.parent = this.transform;
					
					    //根据位置设置slot 位置和显示状态
					    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
					    {
						    // When either icon-number list is non-empty, the sprite depth comes
						    // from V_AddIconDList, which must therefore have an entry for this
						    // slot index.
						    IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						    IconImg.GetComponent<UISprite>().depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex];
					    }
					    else
					    {
						    IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
					    }
					    // A fixed 184 by 184 scale, whatever the V_New256 size mode.
					    IconImg.transform.localScale = new Vector3(184, 184, 1);
					    //设置默认图片
					    IconImg.GetComponent<UISprite>().spriteName = imgPath;
				    }

                // Sent once per slot after either branch. A play helper above may already have
                // sent the same event for this slot.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
            }

            }
        else
        {
            // Hiding never removes the slot from V_RewardIconAnim. While it stays in that list, a
            // later show call does nothing.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim, m_IconInSlotIndex.ToString(), null);
        }
    }

    public void F_CloseThisBox()
    {
        // Only the EndPlayIconAnim event is sent; no handle is stopped and no sprite is hidden.
        this.F_SetBoxShow(false);
    }

    public void F_ActiveThisBox()
    {
        InitBoxChildState();
    }

    /// <summary>
    /// 初始化子孩子节点的状态
    /// </summary>
    private void InitBoxChildState()
    {
    }

    #endregion

    /// <summary>
    /// 检测是否需要添加额外的效果，播放不同的动画
    /// </summary>
    /// <param name="specIconId"></param>
    private void CheckNeedAnim(EM_SoltsIconInfo specIconId)
	{
		// Starts by assuming an animation is needed and clearing every show flag, so flags set by
		// callers before BeforePlay do not survive. Each case below sets at most one flag again.
		m_NeedShowAnim = true;
		m_ShowBonus = false;
		m_ShowScatter = false;
		m_ShowWild = false;
		m_ShowLongIcon = false;
		m_ShowIcon_1 = false;
		m_ShowIcon_2 = false;
		m_ShowIcon_3 = false;
		m_ShowIcon_4 = false;
		m_ShowIcon_6 = false;
		m_ShowIcon_7 = false;
		m_ShowIcon_8 = false;
		m_ShowIcon_9 = false;
		m_ShowIcon_10 = false;
		m_ShowSpinBonus = false;
        // Each building branch calls CreateAnim first, which replaces SpecAnimImgObj and
        // SpecAnimImg. The sprite setup that follows always applies to the newly spawned object.
        switch (specIconId)
		{
			case EM_SoltsIconInfo.icon_1:
			// Icons 1 to 4 and 10 animate when V_PandaSpcType is non-empty or V_HighIconX contains
			// the icon's number. Otherwise m_NeedShowAnim is cleared and F_SetBoxShow shows the
			// static icon instead.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
			{
				CreateAnim();
				// The size mode comes from V_New256: empty uses the base atlas and 184 by 184, "0"
				// uses the 256 atlas and 256 by 256, and any other value uses the 256_5 atlas and
				// 256 by 170.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim",SpecIcon1Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim",SpecIcon1Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim",SpecIcon1Atlas256_5,false);
				}
				// The handle is configured and the flag set only when an atlas was found; sprite
				// "01" is the starting frame.
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					// Every symbol animation in this method plays at speed 8. The box uses 9, and
					// long icons use 10 or 22.
					m_Icon_1_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_1_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_1_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_1 = true;

				}
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("1"))
			{
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim",SpecIcon1Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim",SpecIcon1Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim",SpecIcon1Atlas256_5,false);
				}
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_1_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_1_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_1_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_1 = true;
				}
				
			}
			else
			{
				// Clearing m_NeedShowAnim sends F_SetBoxShow down the static-icon path for this
				// cell.
				m_NeedShowAnim = false;
				m_ShowIcon_1 = false;
			}
			break;
			
		// Icon 2 follows the same rules as icon 1, with "2" looked up in V_HighIconX.
		case EM_SoltsIconInfo.icon_2:
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
			{
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim",SpecIcon2Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim",SpecIcon2Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim",SpecIcon2Atlas256_5,false);
				}
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_2_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_2_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_2_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_2 = true;
				}
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("2"))
			{
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim",SpecIcon2Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim",SpecIcon2Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim",SpecIcon2Atlas256_5,false);
				}
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_2_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_2_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_2_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_2 = true;
				}
				
			}
			else
			{
				m_NeedShowAnim = false;
				m_ShowIcon_2 = false;
			}
			break;
			
		// Icon 3 follows the same rules as icon 1, with "3" looked up in V_HighIconX.
		case EM_SoltsIconInfo.icon_3:
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
			{
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim",SpecIcon3Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim",SpecIcon3Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim",SpecIcon3Atlas256_5,false);
				}
				
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_3_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_3_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_3_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_3 = true;
				}
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("3"))
			{
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim",SpecIcon3Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim",SpecIcon3Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim",SpecIcon3Atlas256_5,false);
				}
				
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_3_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_3_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_3_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_3 = true;
				}
				
			}
			else
			{
				m_NeedShowAnim = false;
				m_ShowIcon_3 = false;
			}
			break;


            // Icon 4 follows the same rules as icon 1, with "4" looked up in V_HighIconX.
            case EM_SoltsIconInfo.icon_4:
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
			{
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim",SpecIcon4Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim",SpecIcon4Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim",SpecIcon4Atlas256_5,false);
				}
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_4_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_4_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_4_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_4 = true;
				}
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("4"))
			{
				
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim",SpecIcon4Atlas,false);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim",SpecIcon4Atlas256,false);
				}
				else
				{
					SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim",SpecIcon4Atlas256_5,false);
				}
				if (null != SpecAnimImg.atlas)
				{
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_Icon_4_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_Icon_4_Anim.F_SetPlayAnimObj(SpecAnimImg);
					m_Icon_4_Anim.AnimPlaySpeed = 8;
					m_ShowIcon_4 = true;
				}
				
			}
			else
			{
				m_NeedShowAnim = false;
				m_ShowIcon_4 = false;
			}
			break;

			// Bonus always animates, with no slots-data condition. In the base size mode the
			// builder is called with ifDel true, which passes "line" to the atlas builder.
			case EM_SoltsIconInfo.icon_bonus:
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
				SpecAnimImg.atlas = InitWildAnimRes("BonusAnim",SpecBounsAtlas,true);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					// The "...Free" resources are used only in the 256 modes, and only when
					// V_FreeSpinIconName is non-empty and V_InFreeSpin is set.
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
					{
						SpecAnimImg.atlas = InitWildAnimRes("BonusAnimFree",SpecBounsAtlas256,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("BonusAnim",SpecBounsAtlas256,false);
					}
				}
				else
				{
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
					{
						SpecAnimImg.atlas = InitWildAnimRes("BonusAnimFree",SpecBounsAtlas256_5,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("BonusAnim",SpecBounsAtlas256_5,false);
					}
				}
				SpecAnimImg.spriteName = "01";
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
				}
				else
				{
					SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
				}
				m_BounsAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
				m_BounsAnim.F_SetPlayAnimObj(SpecAnimImg);
				m_BounsAnim.AnimPlaySpeed = 8;
				m_ShowBonus = true;
				break;

			// Scatter follows the bonus rules for size mode and the "...Free" resources.
			case EM_SoltsIconInfo.icon_scattee:
				CreateAnim();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim",SpecScatterAtlas,true);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
					{
						SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimFree",SpecScatterAtlas256,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim",SpecScatterAtlas256,false);
					}
				}
				else
				{
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
					{
						SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimFree",SpecScatterAtlas256_5,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim",SpecScatterAtlas256_5,false);
					}
				}
			
				// The gold override runs after the size choice and replaces that atlas with
				// "ScatterAnimGold" built from the 256 template. It applies when GoldSelectIcon
				// contains this slot index as a string.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains(m_IconInSlotIndex.ToString()))
				{
					SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimGold",SpecScatterAtlas256,false);
				}
			
				SpecAnimImg.spriteName = "01";
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
				}
				else
				{
					SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
				}
				m_ScatterAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
				m_ScatterAnim.F_SetPlayAnimObj(SpecAnimImg);
				m_ScatterAnim.AnimPlaySpeed = 8;
				m_ShowScatter = true;
				break;
				case EM_SoltsIconInfo.icon_6:

				// Icons 6 and 7 animate when V_HighIcon6 is non-empty or V_HighIconX contains the
				// icon's number. They have no base size branch, so an empty V_New256 takes the
				// 256_5 atlas and the 256 by 170 scale.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon6 != string.Empty)
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree",SpecIcon6Atlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim",SpecIcon6Atlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree",SpecIcon6Atlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim",SpecIcon6Atlas256_5,false);
						}
					}



					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_6_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_6_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_6_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_6 = true;
					}
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("6"))
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree",SpecIcon6Atlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim",SpecIcon6Atlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree",SpecIcon6Atlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim",SpecIcon6Atlas256_5,false);
						}
					}
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_6_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_6_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_6_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_6 = true;
					}
				}
				else
				{
					m_NeedShowAnim = false;
					m_ShowIcon_6 = false;
				}

				break;
				// Icon 7 follows the icon 6 rules and is also gated by V_HighIcon6.
				case EM_SoltsIconInfo.icon_7:

				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon6 != string.Empty)
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree",SpecIcon7Atlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim",SpecIcon7Atlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree",SpecIcon7Atlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim",SpecIcon7Atlas256_5,false);
						}
					}
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_7_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_7_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_7_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_7 = true;
					}
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("7"))
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree",SpecIcon7Atlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim",SpecIcon7Atlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree",SpecIcon7Atlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim",SpecIcon7Atlas256_5,false);
						}
					}
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_7_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_7_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_7_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_7 = true;
					}
				}
				else
				{
					m_NeedShowAnim = false;
					m_ShowIcon_7 = false;
				}
				break;
				case EM_SoltsIconInfo.icon_8:
				// The EffX effect for icon 8 is built when V_MutilHigh is non-empty and
				// V_MutliHighValue is 8 (9 for icon 9, 11 for wild). Any earlier effect is
				// destroyed first, then v_MutilWild 2, 3, 5 or 7 picks EffX2, EffX3, EffX5 or
				// EffX7.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 8)
				{

					if(EffFather)
					{
						GameObject.Destroy(EffFather.gameObject);
					}
					if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX2);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						// Created inactive; BeforePlay activates it right after CheckNeedAnim
						// returns.
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX3);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX5);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX7);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
				}
				// The icon 8 animation is gated by V_HighIcon alone, independent of the effect
				// check above, so either can happen without the other.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon != string.Empty)
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim",SpecIcon8Atlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimFree",SpecIcon8Atlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim",SpecIcon8Atlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimFree",SpecIcon8Atlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim",SpecIcon8Atlas256_5,false);
						}
					}
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
						{
							SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
						}
						else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_8_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_8_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_8_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_8 = true;
					}
					else
					{
						m_NeedShowAnim = false;
						m_ShowIcon_9 = false;
					}

				}
				else
				{
					m_NeedShowAnim = false;
					m_ShowIcon_8 = false;
				}
				break;
				case EM_SoltsIconInfo.icon_9:
				
				// Icon 9 follows the icon 8 rules, with V_MutliHighValue 9 for the effect and
				// V_HighIcon for the animation.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 9)
				{
					
					if(EffFather)
					{
						GameObject.Destroy(EffFather.gameObject);
					}
					if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX2);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX3);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX5);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX7);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
				}
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon != string.Empty)
				{
					CreateAnim();

					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim",SpecIcon9Atlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimFree",SpecIcon9Atlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim",SpecIcon9Atlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimFree",SpecIcon9Atlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim",SpecIcon9Atlas256_5,false);
						}
					}
					if (null != SpecAnimImg.atlas)
					{
						
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
						{
							SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
						}
						else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_9_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_9_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_9_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_9 = true;
					}
					else
					{
						m_NeedShowAnim = false;
						m_ShowIcon_9 = false;
					}
				}
				else
				{
					m_NeedShowAnim = false;
					m_ShowIcon_9 = false;
				}
				break;
				case EM_SoltsIconInfo.icon_10:

				// Icon 10 follows the icon 1 rules, with "10" looked up in V_HighIconX.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim",SpecIcon10Atlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim",SpecIcon10Atlas256,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim",SpecIcon10Atlas256_5,false);
					}
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
						{
							SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
						}
						else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_10_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_10_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_10_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_10 = true;
					}
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("10"))
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim",SpecIcon10Atlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim",SpecIcon10Atlas256,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim",SpecIcon10Atlas256_5,false);
					}
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
						{
							SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
						}
						else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
						}
						else
						{
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
						}
						m_Icon_10_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_Icon_10_Anim.F_SetPlayAnimObj(SpecAnimImg);
						m_Icon_10_Anim.AnimPlaySpeed = 8;
						m_ShowIcon_10 = true;
					}
					
				}
				else
				{
					m_NeedShowAnim = false;
					m_ShowIcon_10 = false;
				}
				break;
				case EM_SoltsIconInfo.icon_wild: 
				// The wild gets the same EffX handling, triggered by V_MutliHighValue 11.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 11)
				{
					if(EffFather)
					{
						GameObject.Destroy(EffFather.gameObject);
					}
					if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX2);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX3);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX5);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
					{
						EffFather = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(EffX7);
						EffFather.transform.parent = this.transform;
						EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
						EffFather.transform.localScale = Vector3.one;
						EffFather.SetActive(false);
					}
				}

				// Unlike icons 1 to 10, the wild always builds an animation, with no slots-data
				// gate.
				CreateAnim();
				
				// With V_MultiWild non-empty, v_MutilWild picks the resource name: MulitWild_1,
				// _2, _3, _5 and _7 read entries 0, 1, 2, 3 and 4, so the list must reach that
				// entry. A value matching no case leaves the new sprite with the prefab's atlas.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild.Count > 0)
				{
				switch ((EM_MulitWildType)m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild)
				{
				case EM_MulitWildType.MulitWild_1: 
				
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
			
					SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0],SpecWildAtlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0],SpecWildAtlas256,false);
					
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0],SpecWildAtlas256_5,false);
					}
					break;

				case EM_MulitWildType.MulitWild_2: 
				
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
					// For MulitWild_2 and later, the builder is called with ifDel true in every
					// size mode.
					SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1],SpecWildAtlas,true);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1],SpecWildAtlas256,true);
						
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1],SpecWildAtlas256_5,true);
					}
					break;

				case EM_MulitWildType.MulitWild_3: 
				
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
					SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2],SpecWildAtlas,true);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2],SpecWildAtlas256,true);
						
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2],SpecWildAtlas256_5,true);
					}
					break;

				case EM_MulitWildType.MulitWild_5: 
				
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
					SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3],SpecWildAtlas,true);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3],SpecWildAtlas256,true);
						
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3],SpecWildAtlas256_5,true);
					}
					break;

				case EM_MulitWildType.MulitWild_7: 
				
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
					SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4],SpecWildAtlas,true);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4],SpecWildAtlas256,true);
						
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4],SpecWildAtlas256_5,true);
					}
					break;

				default:
					break;
				}
				}
				else
				{
					// Without multi-wild names, the plain or "WildAnimFree" resource is used by
					// the same rules as bonus.
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
					SpecAnimImg.atlas = InitWildAnimRes("WildAnim",SpecWildAtlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree",SpecWildAtlas256,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("WildAnim",SpecWildAtlas256,false);
						}
					}
					else
					{
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
						{
							SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree",SpecWildAtlas256_5,false);
						}
						else
						{
							SpecAnimImg.atlas = InitWildAnimRes("WildAnim",SpecWildAtlas256_5,false);
						}
					}
				}


				// A wild-circle name from init overrides any atlas chosen above. That atlas is
				// always built from SpecWildAtlas256.
				if(WildCircleName != string.Empty)
				{
					SpecAnimImg.atlas = InitWildAnimRes(WildCircleName,SpecWildAtlas256,false);
				}

				SpecAnimImg.spriteName = "01";
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
				{
					SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
				}
				else
				{
					SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
				}
				m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
				m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
				m_WildAnim.AnimPlaySpeed = 8;
				m_ShowWild = true;
				// A non-empty V_WildAnim also raises ShowLineBackGroundEff each time a wild is
				// prepared.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim != string.Empty)
				{
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShowLineBackGroundEff, null, null);
				}
				
				break;

				case EM_SoltsIconInfo.icon_IconBonus:
				// The icon bonus animates only when V_PositionBonus is "3", "5" or "7". It uses
				// the "WildAnim2" resource on m_WildAnim, which Update also ticks for this id.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "3" || m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "5" || m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "7")
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.atlas = InitWildAnimRes("WildAnim2",SpecWildAtlas,false);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes("WildAnim2",SpecWildAtlas256,false);
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes("WildAnim2",SpecWildAtlas256_5,false);
					}
					SpecAnimImg.spriteName = "01";
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
					}
					else
					{
						SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
					}
					m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
					m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
					m_WildAnim.AnimPlaySpeed = 8;
					m_ShowWild = true;
				}
				else
				{
					// Only some flags are cleared here; the others were already cleared at the top
					// of the method.
					m_NeedShowAnim = false;
					m_ShowBonus = false;
					m_ShowScatter = false;
				    m_ShowIcon_8 = false;
					m_ShowIcon_9 = false;
					m_ShowWild = false;
					m_ShowLongIcon = false;
				}

				break;
				case EM_SoltsIconInfo.icon_SpinBonus:

				// Spin bonus uses the V_SpinBonus value itself as the resource name and calls the
				// builder with ifDel true in every size mode.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
				{
					CreateAnim();
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
					{
					SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus,SpecSpinBonusAtlas,true);
					
					if (null != SpecAnimImg.atlas)
					{
						SpecAnimImg.spriteName = "01";
						SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
						m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
						m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
						m_SpinBonusAnim.AnimPlaySpeed = 8;
						m_ShowSpinBonus = true;
					}
					}
					else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus,SpecSpinBonusAtlas256,true);
						
						if (null != SpecAnimImg.atlas)
						{
							SpecAnimImg.spriteName = "01";
							SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
							m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
							m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
							m_SpinBonusAnim.AnimPlaySpeed = 8;
							m_ShowSpinBonus = true;
						}
					}
					else
					{
						SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus,SpecSpinBonusAtlas256_5,true);
						
						if (null != SpecAnimImg.atlas)
						{
							SpecAnimImg.spriteName = "01";
							SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
							m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
							m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
							m_SpinBonusAnim.AnimPlaySpeed = 8;
							m_ShowSpinBonus = true;
						}
					}
					}
				else
				{
					m_NeedShowAnim = false;
					m_ShowSpinBonus = false;
				}
				break;

			default:
				// Long-icon cells. V_RewardLongIconAnim is keyed by the row number from
				// F_GetRowNum, so only the first cell of a row to get here spawns the long
				// animation from SpecAnimImgPre2. Later cells in that row only set the flag, so
				// PlayLongAnim gives them a static icon.
				if(CheckPlayLongIconAnim())
				{

					if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Contains(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(m_IconInSlotIndex)))
					{
						m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Add(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(m_IconInSlotIndex));
						CreateAnim(1);
						m_ShowLongIcon = true;
						SetLongIconAnim();
					}
					else
					{
						m_ShowLongIcon = true;
					}

				}
				else
				{
					// The cell is not inside a long icon, so it gets no animation and, through
					// F_SetBoxShow, a static icon instead.
					m_NeedShowAnim = false;
					m_ShowBonus = false;
					m_ShowScatter = false;
				    m_ShowIcon_8 = false;
					m_ShowIcon_9 = false;
					m_ShowWild = false;
					m_ShowLongIcon = false;
				}
			
				break;
		
        }
	}

	/// <summary>
	/// Two box modes, chosen by V_BoxAnimTypeNew. When it is non-empty, one box object is spawned
	/// on first use and reused; its atlas is built from the panel's template, and the handle is
	/// started only when idle. When it is empty, a prefab from the panel's list is respawned on
	/// each call.
	/// </summary>
	private void PlayBoxAnim()
	{

			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
			{
				
				if (M_BoxAnimSon == null)
				{
					    M_BoxAnimSon = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(BoxEff);
						UIAtlas atlas ;
						if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
						{
							atlas = InitWildAnimRes("boxAnimNew",BoxAtlas,false);
							// Scale by panel: ThreeToFive 184 by 184, FourToFive 184 by 138, any
							// other panel 184 by 170.
							M_BoxAnimSon.transform.localScale = new Vector3(184, 184, 1);
						
						}
						else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
						{
							atlas = InitWildAnimRes("boxAnimNew",BoxAtlas4_5,false);
							M_BoxAnimSon.transform.localScale = new Vector3(184, 138, 1);
						
						}
						else
						{
							atlas = InitWildAnimRes("boxAnimNew",BoxAtlas5_5,false);
					
							M_BoxAnimSon.transform.localScale = new Vector3(184, 170, 1);
						
						}
						M_BoxAnimSon.transform.parent = this.transform;
						// The box sits at the icon's x and y with a z of -3, while symbol sprites
						// use z values near 9.
						M_BoxAnimSon.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -3f);
					
						BoxAnimImg = M_BoxAnimSon.GetComponent<UISprite>();
						// If no texture was found, the sprite keeps the prefab's atlas.
						if (null != atlas)
						{
							BoxAnimImg.atlas = atlas;
						}
				}
				// Runs on every call, including reuse, so a repeated show resets the sprite to
				// "01" and registers the atlas and target on the handle again.
				BoxAnimImg.spriteName = "01";
				BoxAnimImg.MakePixelPerfect();
				m_BoxAnim.F_AddAnimAtlas(BoxAnimImg.atlas);
				m_BoxAnim.F_SetPlayAnimObj(BoxAnimImg);
				m_BoxAnim.AnimPlaySpeed = 9;
				m_PlayBoxAnim = true;
				BoxAnimImg.enabled = true;
				if(!m_BoxAnim.IsPlayingAnim)
				{
					m_BoxAnim.F_StartPlayAnim(true, true,null, string.Empty);
				}
			}
			else
			{
				if (M_BoxAnimSon)
				{
					GameObject.Destroy(M_BoxAnimSon.gameObject);
				}

				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
				{
					// V_BoxAnimType indexes the prefab list for the current panel.
					M_BoxAnimSon = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(BoxEffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
					
				}
				else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
				{
					M_BoxAnimSon = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(BoxEffList4_5[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
					
				}
				else
				{
					M_BoxAnimSon = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(BoxEffList5_5[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
					
				}
				M_BoxAnimSon.transform.parent = this.transform;
				M_BoxAnimSon.transform.localScale = new Vector3(1f, 1f, 1f);
				// These prefabs are offset by -175 in x and -51 in y from the icon position, and
				// keep unit scale.
				M_BoxAnimSon.transform.localPosition =new Vector3(-175f + m_IconPos.x, -51 + m_IconPos.y, -3f);
			}
		}


	/// <summary>
	/// Order matters here. CheckNeedAnim must build the sprite and any EffX effect before the
	/// effect is activated and before m_PlayAnim lets Update start ticking. int.Parse throws if
	/// imgPath is not numeric.
	/// </summary>
	private void BeforePlay()
	{
		CheckNeedAnim((EM_SoltsIconInfo)int.Parse(imgPath));
		m_PlayAnim = true;
		if(EffFather)
		{
		EffFather.SetActive(true);
		}
	}


	private void CreateAnimOnce(string AnimString,UIAtlas AnimAtlas)
	{
		


	}
	/// <summary>
	/// Spawns a fresh special-animation sprite at the icon position and leaves SpecAnimImg pointing
	/// at it. Any previous object is destroyed first, so repeated calls never stack sprites.
	/// </summary>
	private void CreateAnim(int type = 0)
	{
		
		if (null != SpecAnimImgObj)
		{
			UnityEngine.GameObject.Destroy(SpecAnimImgObj.gameObject);
		}
		if(type == 0)
		{
			SpecAnimImgObj = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(SpecAnimImgPre);
		}
		else
		{
			SpecAnimImgObj = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(SpecAnimImgPre2);
		}
		SpecAnimImgObj.transform.parent = this.transform;
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
		{
			// Depth-adjusted z. With m_IconPreDepth 9 and a V_AddIconDList entry of 50, z = 9 -
			// 0.05 + 0.2 = 9.15; a larger entry gives a smaller z.
			float addNum = m_IconPreDepth-m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex]*0.001f + 0.2f;
			SpecAnimImgObj.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, addNum);
		}
		else
		{
			SpecAnimImgObj.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
		}
		// Everything CheckNeedAnim does after this call configures the sprite on the new object.
		SpecAnimImg = SpecAnimImgObj.GetComponent<UISprite>();}

	/// <summary>
	/// Wild and icon bonus both play through this handle. The start event is sent only when the
	/// handle was idle.
	/// </summary>
	private void PlayWildAnim()
	{
		if(m_ShowWild && !m_WildAnim.IsPlayingAnim)
		{
			m_WildAnim.F_StartPlayAnim(true, true,null, string.Empty);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
		}
	}

	/// <summary>
	/// IfCreate true runs BeforePlay first, for a spin bonus triggered on its own. F_SetBoxShow
	/// passes false because it has already run BeforePlay.
	/// </summary>
	private void PlaySpinBonusAnim(bool IfCreate = true)
	{
		if(m_ShowSpinBonus)
		{
			if(IfCreate)
			{
				BeforePlay();
			}
			if(!m_SpinBonusAnim.IsPlayingAnim)
			{
				m_SpinBonusAnim.F_StartPlayAnim(true, true,null, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
	}
	/// <summary>
	/// Starts icon 8 or icon 9, whichever flag CheckNeedAnim set, if that handle is idle.
	/// </summary>
	private void PlayIconHightAnim()
	{
		if(m_ShowIcon_8)
		{
			if(!m_Icon_8_Anim.IsPlayingAnim)
			{
				m_Icon_8_Anim.F_StartPlayAnim(true, true,null, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowIcon_9)
		{
			if(!m_Icon_9_Anim.IsPlayingAnim)
			{
				m_Icon_9_Anim.F_StartPlayAnim(true, true,null, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
	}

	/// <summary>
	/// Starts icon 6 or icon 7, whichever flag is set, if that handle is idle.
	/// </summary>
	private void PlayIconHight6Anim()
	{
		if(m_ShowIcon_6)
		{
			
			if(!m_Icon_6_Anim.IsPlayingAnim)
			{
				m_Icon_6_Anim.F_StartPlayAnim(true, true,null, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowIcon_7)
		{
			
			if(!m_Icon_7_Anim.IsPlayingAnim)
			{
				m_Icon_7_Anim.F_StartPlayAnim(true, true,null, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
	}
	/// <summary>
	/// Starts one of icons 10, 1, 2, 3 or 4, checked in that order, if its handle is idle.
	/// </summary>
	private void PlayIconLineMAnim()
	{
		if(m_ShowIcon_10)
		{
			if(!m_Icon_10_Anim.IsPlayingAnim)
			{
				m_Icon_10_Anim.F_StartPlayAnim(true, true,null, string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowIcon_1)
		{
			if(!m_Icon_1_Anim.IsPlayingAnim)
			{
				m_Icon_1_Anim.F_StartPlayAnim(true, true,null, string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowIcon_2)
		{
			if(!m_Icon_2_Anim.IsPlayingAnim)
			{
				m_Icon_2_Anim.F_StartPlayAnim(true, true,null, string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowIcon_3)
		{
			if(!m_Icon_3_Anim.IsPlayingAnim)
			{
				m_Icon_3_Anim.F_StartPlayAnim(true, true,null, string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowIcon_4)
		{
            if (!m_Icon_4_Anim.IsPlayingAnim)
            {
                m_Icon_4_Anim.F_StartPlayAnim(true, true,null, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
            }
        }
	}

	/// <summary>
	/// Returns an atlas cached under resName. Only on a cache miss does it build one, from a
	/// texture in the current mission's resource pack, with modelAtlas as the template and "line"
	/// passed when ifDel is true. It returns null when the texture is absent. On a hit, modelAtlas
	/// and ifDel are ignored, so the first build of a name fixes its template.
	/// </summary>
	private UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas,bool ifDel,bool ifBox = false)
	{
		UIAtlas anim = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (null == anim)
		{
			// The resource pack is chosen by the current mission's name.
			string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D t = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
			if (null != t)
			{
				if(ifDel)
				{
					anim = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(t, resName, modelAtlas,"line");
				}
				else
				{
					anim = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(t, resName, modelAtlas,string.Empty);
				}
			}
		}
		return anim;
	}

	/// <summary>
	/// BeforePlay recomputes the flags from the cell's icon id. Bonus takes precedence over
	/// scatter, and each starts only when its handle is idle.
	/// </summary>
	private void PlaySpecAnim()
	{
		BeforePlay();
		if(m_ShowBonus)
		{
			if(!m_BounsAnim.IsPlayingAnim)
			{
				m_BounsAnim.F_StartPlayAnim(true, true,null, string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
		else if(m_ShowScatter)
		{
			if(!m_ScatterAnim.IsPlayingAnim)
			{
				m_ScatterAnim.F_StartPlayAnim(true, true, null, string.Empty);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString(), null);
			}
		}
	
		
	}

	/// <summary>
	/// For long-icon cells, spawns the static icon the same way as F_SetBoxShow, then starts
	/// m_LongIconAnim if it is idle. Only the cell that ran SetLongIconAnim has configured that
	/// handle.
	/// </summary>
	private void PlayLongAnim()
	{

		if(m_ShowLongIcon)
		{
			if (null != IconImg)
			{
				UnityEngine.GameObject.Destroy(IconImg.gameObject);
			}
			IconImg = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(IconImgPre);
			IconImg.transform.parent = this.transform;
			
			//根据位置设置slot 位置和显示状态
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
			{
				IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
				IconImg.GetComponent<UISprite>().depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex];
			}
			else
			{
				IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
				Debuger.Log("63");
			}
			IconImg.transform.localScale = new Vector3(184, 184, 1);
			//设置默认图片
			IconImg.GetComponent<UISprite>().spriteName = imgPath;
			
			if(m_LongIconAnim != null && !m_LongIconAnim.IsPlayingAnim)
			{
				m_LongIconAnim.F_StartPlayAnim(true, true,null, string.Empty);
			}
		}
		
	}


		
	/// <summary>
	/// Stops the box the same way as the hide branch of F_SetOnlyBoxShow, but without checking or
	/// changing V_RewardBoxAnim.
	/// </summary>
	public void F_PlayBoxAnimEnd()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
		{
			if (M_BoxAnimSon)
			{
		            m_PlayBoxAnim = false;
			    BoxAnimImg.enabled = false;
				m_BoxAnim.F_StopPlayAnim();

			}
		}
		else
		{
			if (M_BoxAnimSon)
			{
				GameObject.Destroy(M_BoxAnimSon.gameObject);
			}
		}
	}

	/// <summary>
	/// Clearing m_PlayAnim stops Update from ticking the symbol handle. The handles for icons 1 to
	/// 4 and 10 are not stopped here but by F_PandaPlayAnimEnd, and IconImg is left in place.
	/// </summary>
	public void F_PlayAnimEnd()
	{
		m_PlayAnim = false;
        if (SpecAnimImg)
        {
            SpecAnimImg.enabled = false;
		}
		if(EffFather)
		{
			EffFather.SetActive(false);
		}
		m_WildAnim.F_StopPlayAnim();
		m_BounsAnim.F_StopPlayAnim();
		m_Icon_6_Anim.F_StopPlayAnim();
		m_Icon_7_Anim.F_StopPlayAnim();
		m_Icon_8_Anim.F_StopPlayAnim();
		m_Icon_9_Anim.F_StopPlayAnim();
		m_ScatterAnim.F_StopPlayAnim();
		m_LongIconAnim.F_StopPlayAnim();
		m_SpinBonusAnim.F_StopPlayAnim();

    }

	/// <summary>
	/// Same hiding steps as F_PlayAnimEnd, but stops only the handles for icons 10 and 1 to 4.
	/// </summary>
	public void F_PandaPlayAnimEnd()
	{
		m_PlayAnim = false;
		if (SpecAnimImg)
		{
			SpecAnimImg.enabled = false;
		}
		if(EffFather)
		{
			EffFather.SetActive(false);
		}
		m_Icon_10_Anim.F_StopPlayAnim();
		m_Icon_1_Anim.F_StopPlayAnim();
		m_Icon_2_Anim.F_StopPlayAnim();
		m_Icon_3_Anim.F_StopPlayAnim();
		m_Icon_4_Anim.F_StopPlayAnim();


	}

	private void SetLongIconAnim()
	{
		// A value of -1 means the row has no long icon, in which case nothing is configured.
		int exitIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);

		if(exitIndex > -1)
		{
			string animStr = string.Empty;
			// The resource is "BigAnim" when V_LoneIconIcon is non-empty, and V_LongIconAniName
			// otherwise.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
			{
				animStr = "BigAnim";
			}
			else
			{
				animStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconAniName;
			}

			// V_BigAnim selects the LongIconAtlas22 template and speed 22; otherwise LongIconAtlas
			// and speed 10 are used. MakePixelPerfect sizes the sprite from its atlas frame rather
			// than from a fixed scale.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigAnim != string.Empty)
			{
				SpecAnimImg.atlas = InitWildAnimRes(animStr,LongIconAtlas22,true);
				SpecAnimImg.spriteName = "01";
				SpecAnimImg.MakePixelPerfect();
				m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
				m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
				m_LongIconAnim.AnimPlaySpeed = 22;
			}
			else
			{
				SpecAnimImg.atlas = InitWildAnimRes(animStr,LongIconAtlas,true);
				SpecAnimImg.spriteName = "01";
				SpecAnimImg.MakePixelPerfect();
				m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
				m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
				m_LongIconAnim.AnimPlaySpeed = 10;
			}



			Vector3 topV3;
			float everyW = 0f;

			//每排首个icon位置
			topV3 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum]);
			// The y value starts from the first icon of the row, found through V_AddIconEachRow,
			// and steps by V_RowPexW. With 3 icons in the row the half-step term is 0, so a start
			// index of 2 gives y + 1 × V_RowPexW. With 4 icons the term is -0.5, so the same start
			// index gives y + 0.5 × V_RowPexW.
			everyW = topV3.y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW*(exitIndex-1 + (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum]%2 - 1)*0.5f);
			
			
			// Keeps the spawned x and sets z to 9.
			SpecAnimImg.transform.localPosition = new Vector3(SpecAnimImg.transform.localPosition.x , everyW, 9f);
		}
	}
	


	/// <summary>
	/// True only when the game has the LongIcon style, the cell's row has a long icon, and the
	/// cell's column falls in the 3 (ThreeToFive) or 4 (other panels) positions ending at the start
	/// index, that is start − width &lt; column ≤ start.
	/// </summary>
	private bool CheckPlayLongIconAnim()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
		{
			
			if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconByRow(m_RowNum) != -1)
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
				{
					// For example, on ThreeToFive slot 7 is column 1 of row 2. With a start index
					// of 2 the range is -1 < 1 ≤ 2, so the result is true; with a start index of 0
					// it is false.
					int num =  m_IconInSlotIndex%3;
					int exitStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
					int exitend = exitStart-3;
					if(exitStart>=num && num>exitend)
					{
						return true;
					}
					
				}
				else
				{
					// Same test with 4 columns per row: slot 6 is column 2, and a start index of 3
					// gives -1 < 2 ≤ 3, so the result is true.
					int num =  m_IconInSlotIndex%4;
					int exitStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
					int exitend = exitStart-4;
					if(exitStart>=num && num>exitend)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
