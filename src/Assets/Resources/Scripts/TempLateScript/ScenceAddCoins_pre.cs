/*
 * Plays a coin reward effect. F_StartPlay, also triggered by setting ifStart, plays the fly-coin
 * sound when effects are on, optionally spawns a FlyCoin object and arms two timers. After 1.5
 * seconds Update spawns the AddCoinsPre glow, placed according to IfScence. After 3 seconds it
 * destroys that glow.
 */
using UnityEngine;

public class ScenceAddCoins_pre : ViewBase
{
    public UISprite AnimSprite;
    public UIAtlas AddGoldAtlas;
    private int m_countMax;
    private int m_PlayMaxPic = 15;
    private int m_AllMaxPic = 2;
    private bool m_IsStartPlay = false;
    public GameObject AddCoinsPre;
    private bool m_IfLifeTime = false;
    private float m_LifeTime = 3f;
    private float m_LifeTimeGoing = 0f;
    private GameObject m_CoinEff;
    private bool m_IfStartGuangYing = false;
    private float m_GuangYingTime = 1.5f;
    private float m_GuangYingTimeGoing = 0f;
    public GameObject FlyCoin;
    public AudioClip FlyCoinsAudioClip;
    public bool IfScence = true;
    
    private AnimHandle m_AddAnim = new AnimHandle();

    public bool ifStart = false;
	// Use this for initialization
    void Start()
    {
        safeUseDB();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IfStartGuangYing)
        {
            m_GuangYingTimeGoing += Time.deltaTime;
            if (m_GuangYingTimeGoing > m_GuangYingTime)
            {
                m_IfStartGuangYing = false;
                m_GuangYingTimeGoing = 0f;
                CreatGuangYing();
            }
        }

        // Both timers start together, so the glow exists for about 3 - 1.5 = 1.5 seconds. Destroy
        // relies on m_CoinEff having been created by the shorter timer first.
        if (m_IfLifeTime)
        {
            m_LifeTimeGoing += Time.deltaTime;
            if (m_LifeTimeGoing > m_LifeTime)
            {
                m_IfLifeTime = false;
                m_LifeTimeGoing = 0f;
                Destroy(m_CoinEff.gameObject);
            }
        }

        if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }

        // A public flag, so setting it from another script or the inspector starts the effect on
        // the next frame, and it is cleared first so it fires once.
        if (ifStart)
        {
            ifStart = false;
            F_StartPlay();
        }
    }

    private void StopPlay()
    {
        m_IsStartPlay = false;
        m_countMax = 0;
        AnimSprite.enabled = false;
        m_AddAnim.F_StopPlayAnim();
    }

    private void CreatGuangYing()
    {
        m_CoinEff = (GameObject)Instantiate(AddCoinsPre);
        m_CoinEff.name = "CoinsEff";
        m_CoinEff.transform.parent = this.transform;
        m_CoinEff.transform.localScale = new Vector3(1f, 1f, 1f);

        if(IfScence)
            m_CoinEff.transform.localPosition = new Vector3(-260f, -60f, -220f);
        else
            m_CoinEff.transform.localPosition = new Vector3(0f, -60, -320f);

    }

    public void F_StartPlay(bool IfFlyCoin = true)
    {
        playWinAudio();

        m_IfStartGuangYing = true;
        m_IfLifeTime = true;
        // FlyCoin may be unassigned, and callers can pass false to skip the flying coins.
        if (IfFlyCoin && FlyCoin != null)
        {
            GameObject obj = (GameObject)Instantiate(FlyCoin);
            obj.name = "CoinsFlyEff";
            obj.transform.parent = this.transform;
            obj.transform.localScale = new Vector3(1f,1f,1f);
            obj.transform.localPosition = new Vector3(0f, 0f, -160f);
            GameFlyCoinAll_pre scr = obj.GetComponent<GameFlyCoinAll_pre>();
            if (scr != null)
                scr.Init(true);
        }
    }

    private void PlayingCallBack()
    {
        // When the frame index reaches m_PlayMaxPic, it wraps to 0 and counts one loop. After
        // m_AllMaxPic loops, here 2, StopPlay hides the sprite.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
            m_countMax ++;
            if (m_countMax >= m_AllMaxPic)
            {
                StopPlay();
            }
        }
    }

    private void playWinAudio()
    {
        // The sound plays only when the effect volume setting V_Effect is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(FlyCoinsAudioClip,false);
        }
    }
}
