/*
 * Sets up the Vungle video ad SDK and turns its callbacks into game state. InfoAD picks an app ID
 * and a three-entry placement list, attaches the SDK event handlers, and then initializes the SDK.
 * The initialize callback preloads placements 1 and 2, and each finished ad reloads its own
 * placement. Finished writes the ad's outcome into the settings DB and notifies the control
 * manager. PlayAd plays a placement only when the SDK reports it ready, and the static placements
 * array is written by InfoAD and read by LoadAd.
 */
using UnityEngine;

using System.Text;
public class VungleScript : MonoBehaviour
{
    /// <summary>
    /// Default app ID. Only the debug branch of InfoAD leaves it unchanged; every other branch
    /// overwrites it.
    /// </summary>
    string appID = "com.example.junglelegend";
    public void InfoAD()
    {
        // In debug mode only the placements are replaced with the test set, so the SDK is
        // initialized with the default appID above.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.IfDebug)
        {
            //测试广告ID
            placements = new string[] { "TEST1IC93519", "OUTOFCO45216", "SCENECH75379" };
        }
        else
        {
            // The string stored under id 50000 selects the app ID and placement set. Values are
            // compared as exact strings, so for example "21346" and "21345" both map to the first
            // set.
            string str = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50000);
            if (str == "21346" || str == "21345")
            {
                appID = "YOUR_VUNGLE_APP_ID_A";
                placements = new string[] {
                                    "DEFAULT10703",
                                    "OUTOFCO75091",
                                    "SCENECH53985"
                                };
            }
            else if (str == "21349" || str == "21351")
            {
                appID = "YOUR_VUNGLE_APP_ID_B";
                placements = new string[] {
                                    "DEFAULT05446",
                                    "OUTOFCO27660",
                                    "SCENECH84879"
                                };
            }
            else if (str == "21370")
            {
                appID = "YOUR_VUNGLE_APP_ID_C";
                placements = new string[] {
                                    "DEFAULT30265",
                                    "OUTOFCO94657",
                                    "SCENECH40588"
                                };
            }
            else if (str == "401" || str == "501" || str == "21353")
            {
                appID = "YOUR_VUNGLE_APP_ID_D";
                placements = new string[] {
                                    "DEFAULT46414",
                                    "OUTOFCO61776",
                                    "SCENECH97194",
                                };
            }
            else if (str == "1001" || str == "2001")
            {
                appID = "YOUR_VUNGLE_APP_ID_E";
                placements = new string[] {
                                    "DEFAULT95878",
                                    "OUTOFCO15731",
                                    "SCENECH22741",
                                };
            }
            else if (str == "5001")
            {
                appID = "YOUR_VUNGLE_APP_ID_F";
                placements = new string[] {
                                       "DEFAULT83025",
                                       "OUTOFCO65310",
                                       "SCENECH67368",
                                };
            }
            else if (str == "6001")
            {
                appID = "YOUR_VUNGLE_APP_ID_G";
                placements = new string[] {
                                       "DEFAULT64678",
                                       "OUTOFCO31006",
                                       "SCENECH35211",
                                };
            }
            else if (str == "4001" || str == "3001")
            {
                appID = "YOUR_VUNGLE_APP_ID_H";
                placements = new string[] { "DEFAULT89437",
                                    "OUTOFCO05321",
                                    "SCENECH76187"
                                };
            }
            else if (str == "21352")
            {
                appID = "YOUR_VUNGLE_APP_ID_I";
                placements = new string[] {
                                    "DEFAULT41672",
                                    "OUTOFCO61732",
                                    "SCENECH99805"
                                };
            }
            else if (str == "21361")
            {
                appID = "YOUR_VUNGLE_APP_ID_J";
                placements = new string[] {
                                    "DEFAULT70030",
                                    "OUTOFCO21087",
                                    "SCENECH01088"
                                };
            }
            else if (str == "21371")
            {
                appID = "YOUR_VUNGLE_APP_ID_K";
                placements = new string[] {
                                    "DEFAULT68782",
                                    "OUTOFCO49546",
                                    "SCENECH16014"
                                };
            }
            else
            {
                // Any value that matches no branch, including null or empty, falls back to the
                // same app ID and placements as the first branch.
                appID = "YOUR_VUNGLE_APP_ID_A";
                placements = new string[] {
                                    "DEFAULT10703",
                                    "OUTOFCO75091",
                                    "SCENECH53985"
                                };
            }
        }
        // Handlers must be attached before init, because onInitializeEvent is what starts the
        // first ad loads.
        initializeEventHandlers();
        Vungle.init(appID, placements);//初始化SDK

        Debuger.Log("Vungle初始化执行");
    }
    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns,
    /// and the SDK is paused or resumed to match.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Vungle.onPause();
        }
        else
        {
            Vungle.onResume();
        }
    }

    /// <summary>
    /// SDK内部事件
    /// </summary>
    void initializeEventHandlers()
    {
        Vungle.onAdStartedEvent += (placementID) =>
        {
            UnityEngine.Debug.LogError("Ad " + placementID + " is starting!  Pause your game  animation or sound here.");
        };

        // After each finished ad, the outcome is applied first and then the same placement is
        // loaded again so it can be played next time.
        Vungle.onAdFinishedEvent += (placementID, args) =>
        {
            UnityEngine.Debug.LogError("Ad finished - placementID " + placementID + ", was call to action clicked:" + args.WasCallToActionClicked +
            ", is completed view:" + args.IsCompletedView);
            Finished(args);
            LoadAdAgain(placementID);
        };

        Vungle.adPlayableEvent += (placementID, adPlayable) =>
        {
            UnityEngine.Debug.LogError("Ad's playable state has been changed! placementID " + placementID + ". Now: " + adPlayable);
        };

        Vungle.onLogEvent += (log) =>
        {
            UnityEngine.Debug.LogError("Log: " + log);
        };

        // Preloading waits for this callback, so no ad is requested before initialization reports
        // back.
        Vungle.onInitializeEvent += () =>
        {
            UnityEngine.Debug.LogError("SDK initialized");
            LoadAd();
        };
    }
    /// <summary>
    /// Applies an ad's outcome. An incomplete view zeroes the pending reward values, marks the play
    /// as not complete, reports CLOSE_NOTFINISHED and returns early. A completed view sends a
    /// tracking event, marks the play complete and reports CLOSE_FINISHED.
    /// </summary>
    public void Finished(AdFinishedEventArgs args)
    {
        UnityEngine.Debug.LogError("播放成功结束:" + args.IsCompletedView);
        if (args.IsCompletedView == false)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.IfADBag = false;//不是播放完整的就不生成背包物品
            //关闭窗口首先将广告值这是为0避免报错
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete = "false";
            ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_NOTFINISHED");
            // Called with AdPlayStatic after the settings above are zeroed, so it runs against the
            // cleared values.
            ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayStatic);
            return;
        }
        // The only difference between these branches is the name of the tracking event.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.m_IfNotEnough)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("Vungle_Play_Success_NotEn", "AD", "AD", 1);
        }
        else
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("Vungle_Play_Success_Scence", "AD", "AD", 1);
        }
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete = "true";
        ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
        // Any stored value other than "false" deletes the key. A missing key reads as "false" and
        // is left alone.
        if (PlayerPrefs.GetString("HasPlayAd", "false") != "false")
        {
            PlayerPrefs.DeleteKey("HasPlayAd");
        }
    }
    /// <summary>
    /// Static, so every instance shares it. InfoAD replaces the whole array, and LoadAd preloads
    /// only indices 1 and 2.
    /// </summary>
    public static string[] placements = new string[3];  
    

    /// <summary>
    /// 点击播放广告
    /// </summary>
    public void PlayAd(string id)
    {
        Debug.Log("点击播放广告");
        // If the placement is not ready, the call does nothing and makes no retry.
        if (Vungle.isAdvertAvailable(id))
        {
            Vungle.playAd(id);
        }
    }

    /// <summary>
    /// 开始加载视频
    /// </summary>
    void LoadAd()
    {
        // Index 0 is not preloaded here. The array must hold at least three entries, or this line
        // throws.
        Vungle.loadAd(placements[1]);
        Vungle.loadAd(placements[2]);
    }

    void LoadAdAgain(string id)
    {
        Vungle.loadAd(id);
    }
}
