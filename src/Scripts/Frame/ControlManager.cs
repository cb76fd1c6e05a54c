/*
 * Central component that holds the scene-wide managers and helpers, and runs the flow for
 * requesting a video ad. Awake fixes the frame rate and culture. Start may jump to the "UserLogin"
 * scene, and it starts the Amazon helper when PlatformType is Amazon. StartAd and StartAdFirst arm
 * a timeout and ask m_PhoneHelper whether an ad is available. OnSPBrandEngageResponseReceived then
 * turns that answer into a MoneyNotEnoughAd event, and its string parameter tells listeners the
 * outcome. The error callback, the result callback and the timeout in Update report through the
 * same event.
 */
using UnityEngine;

using SponsorPay;

public class ControlManager : MonoBehaviour
{
    public EventManager m_EventMgr;

    public DBManager m_DBMgr;
    public AtlasManager m_AtlasMgr;
    public AlertManager m_AlertMgr;
    public GameSoundManager m_SoundMgr;

    public PhoneHelper m_PhoneHelper;

    public NetManager.WebHelper m_WebHelper;

    public FBHelper m_FbHelper;
    public ResHelper m_ResHelper;
    public GoogleServerHelper m_GoogleServerHelper;
    public AmazonHelper m_AmazonHelper;
    /// <summary>
    /// NonSerialized means no inspector value is kept, so each run starts as Google and the Amazon
    /// branches in Start and Update run only if code assigns another value first.
    /// </summary>
    [System.NonSerialized, HideInInspector]
    public EM_PlatformType PlatformType = EM_PlatformType.Google;
    SponsorPayPlugin sponsorPayPlugin;

    /// <summary>
    /// True while an ad request is waiting for an answer. Update counts m_AdTimeGo up to m_AdTime
    /// seconds, and m_IfAdFirst picks which codes are sent.
    /// </summary>
    bool m_IfStartAd = false;
    float m_AdTime = 15.0f;
    float m_AdTimeGo = 0.0f;
    public bool IfChange = false;
    bool m_IfAdFirst;

    // Use this for initialization
    void Awake()
    {
        Application.targetFrameRate = 60;
        //服务器和配置里的小数都用点号，不随设备语言变
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    }

    void Start()
    {

        if (IfChange)
        {
            Application.LoadLevel("UserLogin");
        }

        switch (PlatformType)
        {
            case EM_PlatformType.Amazon:
                m_AmazonHelper.F_InitAGS();
                break;
            default:
                break;
        }
    }

    void Update()
    {
        switch (PlatformType)
        {
            case EM_PlatformType.Amazon:
                // The timeout runs only for the Amazon platform type. After 15 s with no answer it
                // disarms itself and sends "7" for a StartAdFirst request or "2" for a StartAd
                // request.
                if (m_IfStartAd == true)
                {
                    m_AdTimeGo += Time.deltaTime;
                    if (m_AdTimeGo > m_AdTime)
                    {
                        m_IfStartAd = false;
                        m_AdTimeGo = 0.0f;
                        Debug.LogError("请求播放视频失败：");
                        if (m_IfAdFirst == true)
                        {
                            m_IfAdFirst = false;
                            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "7");
                        }
                        else
                        {
                            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "2");
                        }
                    }
                }
                break;
            default:
                break;
        }
    }



    public void RequestBrandEngageOffers(bool IfNotEnough)
    {
        // CheckAd answers synchronously, so the response handler runs inside this call.
        if (m_PhoneHelper.CheckAd(IfNotEnough) == true)
        {
            OnSPBrandEngageResponseReceived(true);
        }
        else
        {
            OnSPBrandEngageResponseReceived(false);
        }
    }

    public void StartBrandEngage()
    {
        m_PhoneHelper.StartADPlay();
    }

    /// <summary>
    /// Timer and flags are set before the request because the answer arrives within the same call
    /// and must find m_IfStartAd already true.
    /// </summary>
    public void StartAd()
    {
        m_IfAdFirst = false;
        m_IfStartAd = true;
        m_AdTimeGo = 0.0f;
        RequestBrandEngageOffers(false);
    }
    public void StartAdFirst(bool IfNotEnough)
    {
        m_IfAdFirst = true;
        m_IfStartAd = true;
        m_AdTimeGo = 0.0f;
        RequestBrandEngageOffers(IfNotEnough);
    }

   

    //*fyber
    #region FYBER&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*&*
    void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.LogError("登录fyber失败：" + message);
    }

    #endregion
    //*fyber结束
    #region SponsorPay

    private void OnSPBrandEngageResponseReceived(bool offersAvailable)
    {

        // If an ad is available and the request is still waiting, a StartAdFirst request only
        // reports "6", while a StartAd request reports "1" and starts playback. If the timeout
        // already cleared m_IfStartAd, nothing happens. Unavailable always sends "7" whatever the
        // mode, without resetting the timer.
        if (offersAvailable == true)
        {
            if (m_IfStartAd == true)
            {
                if (m_IfAdFirst == true)
                {
                    m_IfAdFirst = false;
                    m_IfStartAd = false;
                    m_AdTimeGo = 0.0f;
                    Debug.LogError("请求播放视频正确：啦啦啦啦啦啦啦啦啦");
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "6");
                }
                else
                {
                    m_IfStartAd = false;
                    m_AdTimeGo = 0.0f;
                    Debug.LogError("请求播放视频正确：");
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "1");
                    StartBrandEngage();
                }
            }
        }
        else
        {
            m_IfStartAd = false;
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "7");
        }

    }


    public void OnSPBrandEngageErrorReceived(string message)
    {
        m_IfStartAd = false;
        m_AdTimeGo = 0.0f;
        Debug.LogError("请求播放视频错误：" + message);
        m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "4");

    }


    /// <summary>
    /// Only the exact string "CLOSE_FINISHED" gives "3"; any other message, including null, gives
    /// "40".
    /// </summary>
    public void OnMBEResultReceived(string message)
    {
        if (message == "CLOSE_FINISHED")
        {
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "3");
        }
        else
        {
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "40");
        }
    }

    #endregion
}
