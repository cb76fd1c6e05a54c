/*
 * Drives one jackpot win animation at a reel position and then the bonus payouts. Start runs a
 * sprite animation for two rounds of fifteen callbacks each. Then the Mini and Major tweens fly
 * from the position, and the Grand tween joins them when the minimum bet is met. When a tween
 * ends, OnMoveEnd raises JackPotEnd and starts the bonus check, which opens one JackPotBonus_pre
 * pop-up at a time and resumes on each pop-up's EndJackPotBonus message. A flag shared through the
 * slots database lets only the first of several sibling instances run the bonus sequence.
 */
using UnityEngine;
public class JackPotSon_pre : ViewBase {
    public GameObject AdminObj;
    public TweenPosition MiniTween;
    public TweenPosition MajorTween;
    public TweenPosition GrandTween;
    public GameObject JackPotBonus;

     public UIAtlas m_speedUpAtlas;

      public UISprite SpecAnimImg;

      /// <summary>
      /// Each tier is checked at most once, so a resumed check skips tiers already handled.
      /// </summary>
      private bool MiniCheck;
      private bool MajorCheck;
      private bool GrandCheck;

      private Vector3 m_IconPos;

      private bool m_PlayAnim = false;
      /// <summary>
      /// m_AnimCount counts PlayAnimLastFrame callbacks within one round, and m_AnimGo counts
      /// finished rounds against m_AnimAll.
      /// </summary>
      private int m_AnimCount=0;
      private AnimHandle m_SpeedUpAnim = new AnimHandle();
      private int m_AnimMaxCount = 15;
      private int m_AnimGo = 0;
      private int m_AnimAll = 2;

      private GameObject m_Father;

      /// <summary>
      /// Guards OnMoveEnd so its work runs only once, even if it is invoked again.
      /// </summary>
      private bool m_IfJackPotMove = false;
        
      /// <summary>
      /// 该bonus是否由主类来控制
      /// </summary>
      private bool m_IfMainControlBonus = false;


	// Use this for initialization
	void Start () {
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        if (!m_SpeedUpAnim.IsPlayingAnim)
        {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
	}

	// Update is called once per frame
	void Update () {

        if (m_PlayAnim)
        {

            m_SpeedUpAnim.F_Update();
        
        }
	}

    public void Init(Vector3 Pos,GameObject father)
    {

        safeUseDB();

        ////初始化位置


        AdminObj.transform.localPosition = Pos;
        // The tweens start at the icon's x and y with z fixed at -20; their to values are not
        // changed here.
        MiniTween.from = new Vector3(Pos.x,Pos.y,-20);
        MajorTween.from = new Vector3(Pos.x, Pos.y, -20);
        GrandTween.from = new Vector3(Pos.x, Pos.y, -20);

        //初始化动画

       string TemWildAnimName = "JackPotAnim";


		 UIAtlas temAtlas =  InitWildAnimRes(TemWildAnimName, m_speedUpAtlas);
			
		 SpecAnimImg.atlas = temAtlas;
		 SpecAnimImg.spriteName = "01";

		 m_SpeedUpAnim.F_AddAnimAtlas(temAtlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
		m_SpeedUpAnim.AnimPlaySpeed = 15; 




		m_Father = father;

        

    }


    /// <summary>
    /// 动画加载算法    由于不同的GameMode采取的球状图集不一样，所以需要加载不同的动画图集
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="modelAtlas"></param>
    private UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas)
    {


        //首先查找在已存在的UIatlas中是否存在
        UIAtlas existUIatlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);

        // A cached atlas with this name is reused instead of building another from the texture.
        if (existUIatlas != null)
        {


            return existUIatlas;

        }
        else
        {
            //查找在继续加载的服务器资源包中能读取到想加载的资源包

            string TemResStr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D TemTexure = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(TemResStr, resName);

            // With no texture in the current mission's resource pack there is no atlas, and the
            // caller assigns null to the sprite.
            if (TemTexure == null)
            {
                return null;
            }


            //存在-->加载纹理图
            UIAtlas TemAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(TemTexure, resName, modelAtlas, "line");

            return TemAtlas;

        }

    }

	 void PlayAnimLastFrame()
    {
        m_AnimCount++;
        // With a maximum of 15, a round ends on the 15th callback; with m_AnimAll at 2, the effect
        // starts after 30 callbacks in total.
        if (m_AnimCount >= m_AnimMaxCount)
        {
           
            F_PlayAnimEnd();
           
        }
    }

    public void F_PlayAnimEnd()
    {

        m_AnimCount = 0;
        m_AnimGo++;
        if (m_AnimGo >= m_AnimAll)
        {
           
            m_SpeedUpAnim.F_StopPlayAnim();
            StartEff();

        }
        else
        {

            // Restarting the handle after a stop begins the next round with the counter already
            // reset.
            m_SpeedUpAnim.F_StopPlayAnim();
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }

    /// <summary>
    /// 开始jackPot特效
    /// </summary>
    private void StartEff()
    {
        PlayDiamondStartEff();
        MiniTween.gameObject.SetActive(true);
        MajorTween.gameObject.SetActive(true);
            // Grand is skipped while the shared minimum-bet flag set by JackPotBar_pre is on, so a
            // bet that is too low shows no Grand flight.
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart)
        {
            GrandTween.gameObject.SetActive(true);
            GrandTween.enabled = true;
        }

        MiniTween.enabled = true;
        MajorTween.enabled = true;
    }

    private void OnMoveEnd()
    { 
        if (!m_IfJackPotMove)
        {
            m_IfJackPotMove = true;
            MiniTween.gameObject.SetActive(false);
            MajorTween.gameObject.SetActive(false);
            GrandTween.gameObject.SetActive(false);

            MiniTween.enabled = false;
            MajorTween.enabled = false;
            GrandTween.enabled = false;

            //发送移动完成的事件
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotEnd, null, null);
            CheckJackPotBonus();
        }
    
    }

    //检查是否有奖励
    private void CheckJackPotBonus()
    {
        // The first instance to find the shared flag clear claims the bonus sequence. Later
        // instances see it set and do nothing, so several winning positions produce one set of
        // pop-ups.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsJackPotBonus)
        {
            m_IfMainControlBonus = true;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IsJackPotBonus = true;
        
        }
        // Tiers are checked in the order Mini, Major, Grand, and the first with a positive bonus
        // opens a pop-up and returns. For example, bonuses of 0, 50 and 0 open only the Major
        // pop-up; after collect, the resumed check finds Grand at 0 and finishes.
        if (m_IfMainControlBonus)
        {
        if (!MiniCheck)
        {
            MiniCheck = true;
            float TemBonus = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(1).JackPotBonus;
            if (TemBonus > 0)
            {
                CreatJackPotBonus(1,TemBonus);
                return;
            
            }
        }
        if (!MajorCheck)
        {
            MajorCheck = true;
            float TemBonus = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(2).JackPotBonus;
            if (TemBonus > 0)
            {
                CreatJackPotBonus(2, TemBonus);
                return;
            }
        }
        if (!GrandCheck)
        {
            GrandCheck = true;
            float TemBonus = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(4).JackPotBonus;
            if (TemBonus > 0)
            {
                CreatJackPotBonus(4, TemBonus);
                return;
            }
        }
        // Clearing the shared flag after all tiers are checked lets the next jackpot be claimed
        // again.
        m_Father.SendMessage("EndJackPot");
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IsJackPotBonus = false;
        }
    
    }



    /// <summary>
    /// 创建JackPotBonus
    /// </summary>
    private void CreatJackPotBonus(int JackPotType,float Bonus)
    {
        GameObject TemFather = GameObject.Instantiate(JackPotBonus) as GameObject;
        TemFather.name = "JackPotBonus";
        TemFather.transform.parent = transform;
        TemFather.transform.localPosition = new Vector3(0, 0, -1);
        TemFather.transform.localScale = new Vector3(1, 1, 1);


        JackPotBonus_pre TemJackPotBonus_pre = TemFather.GetComponent<JackPotBonus_pre>();
        if (TemJackPotBonus_pre != null)
        {
            TemJackPotBonus_pre.Init(JackPotType, Bonus, gameObject);

        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    
    }


    /// <summary>
    /// 关闭JackPotBonus
    /// </summary>
    private void EndJackPotBonus()
    {

      CheckJackPotBonus();

    }

    //播放钻石闪烁的音乐
    private void PlayDiamondStartEff()
    {
        // The parent plays the sound, so several instances share its once-only guard.
        m_Father.SendMessage("PlayDiamondStartEff");
    }
}
