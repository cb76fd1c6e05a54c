/*
 * Keeps the player's local settings and several small save files, and holds the parsed results of
 * server requests for ranks, news, activities, ads and purchase offers. F_InitData builds every
 * save path under the DB manager's resource folder and loads each file in a fixed order. The main
 * settings are one comma-separated line, and each persisted setter rewrites that whole line at
 * once. Identity fields go either to the main file or to a second file, depending on the phone
 * helper's IfNewServer. Each network method posts through the web helper; its callback parses the
 * XML reply into dictionaries or info objects and then raises a game event so views can read the
 * results through the getters. All callbacks share one XmlDocument, so each reply replaces the
 * previously loaded document.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Every manager used here is reached through m_ControlMgr: the DB manager for paths and config
/// strings, the sound manager, the web helper for server posts, the event manager for telling views
/// that data is ready, and the phone helper for platform flags and tracking.
/// </summary>
public class SettingDB : DataBase
{
    /// <summary>
    /// Main settings file. F_InitData picks le3.ach or le.ach, and SaveMisInfo always writes back
    /// to the same path that was read, so the choice holds for the whole session.
    /// </summary>
    private string m_savePath = string.Empty;
    /// <summary>
    /// Second identity file, read by LoadMissionInfo2 and written by SaveMisInfo2. It holds only
    /// the login style, user id, nickname and FB user id.
    /// </summary>
    private string m_savePath2 = string.Empty;
    /// <summary>
    /// Per-mission bet file: entries of "missionId,bet" joined by '|'.
    /// </summary>
    private string m_BetPath = string.Empty;
    /// <summary>
    /// Per-mission result file: entries of "missionId,a,b,c" joined by '|', three numbers per
    /// mission.
    /// </summary>
    private string m_ResPath = string.Empty;
    /// <summary>
    /// Single-line text files for the welcome text and the next-level value; the last non-empty
    /// line read decides the value.
    /// </summary>
    private string m_WelPath = string.Empty;
    private string m_NextLevelPath = string.Empty;
    /// <summary>
    /// Holds the rotating background index and the date it last changed, as
    /// "background,year,month,day".
    /// </summary>
    private string m_FirstBuyPath = string.Empty;
    /// <summary>
    /// Pending purchase records. Fields within a record are split by '~' and records by ';'.
    /// </summary>
    private string m_PurchasePath = string.Empty;

    /// <summary>
    /// In-memory copy of the main settings line. When no settings file exists yet, its class
    /// defaults are what the first save writes.
    /// </summary>
    private SettingInfo m_BaseInfoFile = new SettingInfo();
    private FirstBuyInfo m_FirstBuyInfoFile = new FirstBuyInfo();
    /// <summary>
    /// Ordered queue of purchase records. New records go to the end, while GetLastPurchase and
    /// DeleteLastPurchase work on index 0, the oldest.
    /// </summary>
    private List<PuchaseInfo> m_PurchaseFile = new List<PuchaseInfo>();

    /// <summary>
    /// With no resolver, the document does not fetch external DTDs or entities named in server XML.
    /// Every callback below loads into this one instance, replacing whatever it held before.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument { XmlResolver = null };
    /// <summary>
    /// Value written into the novice-tips field of the save line. LoadMissionInfo copies it from
    /// IfNoviceTips, and only SaveNoviceTipsInfo sets it to 1, so changing V_NoviceTips alone does
    /// not change what gets written.
    /// </summary>
    private int m_ifNoviceTipsSave;

    /// <summary>
    /// The value written to Test.ach. V_TestInfo exposes the loaded text instead, and the two
    /// differ after LoadTestInfo promotes "0" to "1".
    /// </summary>
    private string m_TestSave = "0";

    /// <summary>
    /// Plays the same role as m_ifNoviceTipsSave for the newer novice flag. SaveNewNoviceTipsInfo
    /// sets it to 1.
    /// </summary>
    private int m_ifNewNoviceTipsSave;

    /// <summary>
    /// Path of Test.ach, built in F_InitData.
    /// </summary>
    private string m_TestPath = string.Empty;
    private int m_ShowIndex;

    /// <summary>
    /// Read-once flag: V_NeedShowRate returns true a single time after it is set, then clears it.
    /// </summary>
    private bool m_NeedShowRate = false;

    private SettingDB.RankInfo m_SelfRank = new RankInfo();

    /// <summary>
    /// Filled by SelfLog_CallBack. The WinsLog defaults show until the first reply arrives.
    /// </summary>
    private SettingDB.WinsLog m_SelfLog = new WinsLog();

    /// <summary>
    /// Ticks of the last parsed news reply. The starting value 0 lets the first F_GetAllNews call
    /// through at once.
    /// </summary>
    private long m_LastNewTicks = 0;
    /// <summary>
    /// Minimum gap between news requests, in DateTime ticks. At 100 ns per tick, 18,000,000,000
    /// ticks is 1,800 seconds, which is 30 minutes.
    /// </summary>
    private long m_differNewTicks = 18000000000;

    private bool m_RankEff = false;
    private List<int> m_ListRankEff = new List<int>();

    //存取绑定Facebook后可以获得的奖励
    private string m_FacebookBonusCoins = string.Empty;

    /// <summary>
    /// Coins granted by the last successful getfb reply, parsed as long from its gold attribute.
    /// </summary>
    private long m_FacebookBonusAddCoins = 0;

    /// <summary>
    /// Bid returned by the fb reply and sent back by F_GetFacebookBonus. It stays empty until a
    /// reply to F_StartFacebookBonus has carried a result node.
    /// </summary>
    private string m_FacebookBonusBid = string.Empty;

    private string m_FacebookBonusDesc = string.Empty;

    //玩家排名信息
    private Dictionary<string, RankInfo> m_RankLv = new Dictionary<string, RankInfo>();

    /// <summary>
    /// Remaining time of the weekly ranking, copied as an int from the week node's leftTime
    /// attribute. m_MonthRankTime does the same for the month node.
    /// </summary>
    private int m_WeekRankTime;

    private int m_MonthRankTime;

    /// <summary>
    /// The player's own row in the all-time level ranking. This object is reused between replies
    /// and overwritten only when a reply has a row marked myself.
    /// </summary>
    private RankInfo m_RankLvSelf = new RankInfo();

    //玩家排名信息
    private Dictionary<string, RankInfo> m_MonthRankLv = new Dictionary<string, RankInfo>();

    private RankInfo m_MonthRankLvSelf = new RankInfo();

    //玩家排名信息
    private Dictionary<string, RankInfo> m_WeekRankLv = new Dictionary<string, RankInfo>();

    private RankInfo m_WeekRankLvSelf = new RankInfo();

    //玩家赢奖金排名信息
    private Dictionary<string, RankInfo> m_RankWin = new Dictionary<string, RankInfo>();

    private RankInfo m_RankWinSelf = new RankInfo();

    //玩家赢奖金排名信息
    private Dictionary<string, RankInfo> m_MonthRankWin = new Dictionary<string, RankInfo>();

    private Dictionary<string, RankInfo> m_WeekRankWin = new Dictionary<string, RankInfo>();

    //玩家赢奖金排名信息
    private Dictionary<string, RankInfo> m_RankRatio = new Dictionary<string, RankInfo>();

    private RankInfo m_RankRatioSelf = new RankInfo();

    //玩家赢奖金排名信息
    private Dictionary<string, RankInfo> m_MonthRankRatio = new Dictionary<string, RankInfo>();

    private RankInfo m_MonthRankRatioSelf = new RankInfo();

    //玩家赢奖金排名信息
    private Dictionary<string, RankInfo> m_WeekRankRatio = new Dictionary<string, RankInfo>();

    private RankInfo m_WeekRankRatioSelf = new RankInfo();

    //比赛赢取积分排名信息
    private Dictionary<string, RankInfo> m_RankCont = new Dictionary<string, RankInfo>();

    private RankInfo m_RankContSelf = new RankInfo();

    //比赛赢取积分排名信息
    private Dictionary<string, RankInfo> m_MonthRankCont = new Dictionary<string, RankInfo>();

    private RankInfo m_MonthRankContSelf = new RankInfo();

    //比赛赢取积分排名信息
    private Dictionary<string, RankInfo> m_WeekRankCont = new Dictionary<string, RankInfo>();

    private RankInfo m_WeekRankContSelf = new RankInfo();

    //新闻信息
    private Dictionary<int, NewInfo> m_NewInfo = new Dictionary<int, NewInfo>();

    //宣传框信息
    private Dictionary<int, ActivityInfo> m_ActiveInfo = new Dictionary<int, ActivityInfo>();

    //宣传框信息

    private Dictionary<int, PropagandaInfo> m_PropagandaInfo = new Dictionary<int, PropagandaInfo>();

    /// <summary>
    /// Ids from the last propaganda reply. Propaganda_CallBack compares a new reply against them to
    /// decide whether the set changed.
    /// </summary>
    private List<string> m_PropagandaIds = new List<string>();

    //宣传活动奖励机制
    private Dictionary<int, string> m_ActiveEff = new Dictionary<int, string>();

    //宣传活动奖励机制id
    private Dictionary<int, int> m_ActiveEidIndex = new Dictionary<int, int>();

    //余额不足后的相关信息
    private NotEnoughCoinsInfo m_notEnoughCoinsInfo = new NotEnoughCoinsInfo();

    private int m_notEnoughCoinId;

    /// <summary>
    /// Copy of the flag attribute from the last not-enough-coins event node.
    /// </summary>
    private int m_ifShopFirst;

    /// <summary>
    /// Copy of the isAd result: true only when that attribute parses to 1.
    /// </summary>
    private bool m_IfAd;

    //用户在每个关卡的押分
    private Dictionary<int, float> m_UseBetInfo = new Dictionary<int, float>();

    //用户开奖状态
    private Dictionary<int, List<int>> m_ResInfo = new Dictionary<int, List<int>>();

    //欢迎词
    private string m_WelInfo = string.Empty;

    //升级词
    private string m_NextLevelInfo = string.Empty;

    //是否更换广告标题
    private bool m_IfChangePropaganda = false;

    //测试用字符串
    private string m_TestInfo = string.Empty;

    //Ad
    private string m_AdType = string.Empty;

    /// <summary>
    /// Ad bonus text from the video node. It keeps the previous value when a reply has no bonus
    /// attribute.
    /// </summary>
    private string m_AdCoins = string.Empty;

    //两个版的解锁信息
    private string m_tipsTitle = string.Empty;

    /// <summary>
    /// Advertiser name and argument split from a value such as "vungle_X". Index 0 is the name and
    /// index 1 is the argument passed to the ad init.
    /// </summary>
    private List<string> m_advertiser = new List<string>();

    private string m_tipsContent = string.Empty;

    //Scence_Historyinfo
    private Dictionary<int, ScenceHistoryInfo> m_ScenceHistoryInfo = new Dictionary<int, ScenceHistoryInfo>();

    //注册引导步骤点记录
    private bool m_TestSttepRes = false;

    private bool m_TestSttep0 = false;

    private bool m_TestSttep1 = false;

    private bool m_TestSttep1A = false;

    private bool m_TestSttep1B = false;

    private bool m_TestSttep1C = false;

    private bool m_TestSttep1D = false;

    private bool m_TestSttep1E = false;

    private bool m_TestSttep2 = false;

    private bool m_TestSttep3 = false;

    private bool m_TestSttep4 = false;

    private bool m_TestSttep5 = false;

    private bool m_TestSttep6 = false;

    //新手引导状态
    int m_IfNoviceTipsSecond = 1;

    int m_IfNoviceTipsThird = 1;

    int m_IfNoviceTipsFourth = 1;

    int m_IfNoviceTipsFifthth = 1;

    int m_IfNoviceTipsSixth = 1;

    //新的新手引导状态
    int m_NewIfNoviceTips_0;

    int m_NewIfNoviceTips_00;

    int m_NewIfNoviceTips_000;

    int m_NewIfNoviceTips_1;

    int m_NewIfNoviceTips_2;

    int m_NewIfNoviceTips_3;

    int m_NewIfNoviceTips_4;

    int m_NewIfNoviceTips_5;

    int m_NewIfNoviceTips_6;

    int m_NewIfNoviceTips_7;

    int m_NewIfNoviceTips_8;

    int m_NewIfNoviceTips_9;

    int m_NewIfNoviceTips_10;

    int m_NewIfNoviceTips_11;

    /// <summary>
    /// Filled by FirstPurch_CallBack, and only on the Google platform.
    /// </summary>
    FirstPurchInfo m_PurchInfo = new FirstPurchInfo();

    /// <summary>
    /// Rebate attribute of the last video node, or empty when that attribute is absent.
    /// </summary>
    string m_ifRebate = string.Empty;

    /// <summary>
    /// Snapshot of the identity fields taken by LoadMissionInfo2 before le2.ach overwrites them.
    /// When IfNewServer is not 0, GetSavFileStr writes these snapshots, together with
    /// M_IsFBLoginOld, so the main file keeps the identity it had before the second file was
    /// loaded.
    /// </summary>
    private string m_UsedUserIdOld = "0";

    private string m_FBNickOld = "0";

    private string m_FBUserIdOld = "0";

    /// <summary>
    /// Set true by FirstPurch_CallBack when a firstPurchase node exists. Apart from the
    /// V_IfFirstPurch setter, nothing in this class sets it back to false.
    /// </summary>
    private bool m_IfFirstPurch = false;

    /// <summary>
    /// Multipliers from the firstPurchase node. Each is 1 when its attribute is missing.
    /// </summary>
    private float m_Rate;

    private float m_RateFirst;

    private int m_ClickTop1 = 1;

    public string AdPlayIsComplete = "false";

    public bool AdPlayStatic = false;
    /// <summary>
    /// Bonus read from the first ad node of a getRateBonus reply.
    /// </summary>
    private int m_RateBonus = 0;

    private string m_RateAward = "0";

    public long V_RateCoins = 0;
    /// <summary>
    /// Set true after a ranking reply is fully parsed. A reply dropped by the type check leaves it
    /// unchanged.
    /// </summary>
    private bool m_isAllRankOk;

    private EM_AccoutStyle M_IsFBLoginOld;

    /// <summary>
    /// Ranking type of the last request. A reply whose week node carries a different type is
    /// ignored.
    /// </summary>
    private int m_RankIndex;

    //=====================================================实例化的一些数据
    public override void F_InitData()
    {
        //先读取本地数据，根据本地数据再联系服务器拿信息
        if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) == "21411")
        {
            // When config string 50000 equals "21411", the main settings live in le3.ach instead
            // of le.ach. Every later load and save of the main line uses the path chosen here.
            m_savePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "le3.ach");
        }
        else
        {
            m_savePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "le.ach");
        }


        // le2.ach is used only by LoadMissionInfo2 and SaveMisInfo2, and neither runs during this
        // init.
        m_savePath2 = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "le2.ach");
        
        // All save files share the DB manager's resource folder.
        m_BetPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Be.ach");
        m_ResPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Re.ach");
        m_WelPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Wel.ach");
        m_NextLevelPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "NextLevel.ach");
        m_FirstBuyPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "First.ach");
        m_PurchasePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Pe.ach");
        m_TestPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Test.ach");

        Debuger.Log("讀取地址爲：" + m_savePath);
        // LoadMissionInfo must run before LoadTestInfo, which checks the UsedUserId loaded here.
        // It also calls SettingApply, which needs the sound manager and the mission DB to be
        // ready.
        LoadMissionInfo();
        // The bet and result loaders only read and never create their files, so until a first save
        // both dictionaries start empty.
        LoadUseBetInfo();
        LoadResInfo();
        // The welcome loader only reads. The next-level, first-buy, test and (when the file is
        // missing) purchase loaders write their file back, creating it on a first run.
        LoadWelInfo();
        LoadNextLevelInfo();
        LoadFirstPayInfo();
        LoadPurchaseInfo();
        // Runs last so that the UsedUserId from the main settings line is already known.
        LoadTestInfo();
    }

    protected override void CheckAllDataReal()
    {
    }

    public override void F_GetGameDataFromServer()
    {
    }

    //---------------------------------
    public override void F_ReSetData()
    {
    }

    /// <summary>
    /// Reads the main settings file and fills m_BaseInfoFile field by field, by position. Older or
    /// platform-specific lines are first reshaped to the current layout, missing trailing fields
    /// get defaults, and SettingApply then pushes the values to the sound manager and the mission
    /// DB. With no readable file, it writes the SettingInfo defaults straight away.
    /// </summary>
    private void LoadMissionInfo()
    {
        ConfigHelper savFileHelper = new ConfigHelper();
        if (savFileHelper.F_ReadSavFile(m_savePath))
        {
            // Each non-empty line is parsed the same way, so if the file has several lines the
            // last one decides the values.
            for (int i = 0; i < savFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = savFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    string[] tempInfo = lineInfo.Split(',');
                    Debug.LogError("存檔切分出多少個數：" + tempInfo.Length);

                    // Amazon lines carry an extra Clean2_9Res field at index 11. For example, the
                    // 28 fields Amazon writes (7 identity, 6 mission and news, 12 notice and app
                    // values, 3 rate and Google values) lose index 11 here and become the 27-field
                    // Google layout, which the code below reads by position.
                    if (m_ControlMgr.PlatformType == EM_PlatformType.Amazon && tempInfo.Length > 22)
                    {
                        List<string> amzInfo = new List<string>(tempInfo);
                        m_BaseInfoFile.Clean2_9Res = int.Parse(amzInfo[11]);
                        amzInfo.RemoveAt(11);
                        tempInfo = amzInfo.ToArray();
                    }

                    // A line of 7 to 22 fields is treated as an older layout: five values are
                    // inserted at index 7 so that later indexes line up. For example, a 7-field
                    // line becomes 12 fields with LastPlayMissionIndex 0, Clean4_5Res 1,
                    // IfNoviceTips 0, Clean2_8IconRes 1 and a zeroed news time. An Amazon line of
                    // 23 fields drops to 22 above and is widened here too.
                    if (tempInfo.Length >= 7 && tempInfo.Length <= 22)
                    {
                        string[] addInfo = new string[] { "0", "1", "0", "1", "0_0_0_0_0_0" };
                        List<string> resInfo = new List<string>();
                        for (int m = 0; m < tempInfo.Length; m++)
                        {
                            resInfo.Add(tempInfo[m]);
                        }

                        resInfo.InsertRange(7, addInfo);

                        tempInfo = resInfo.ToArray();
                    }

                    // Split always returns at least one element, so this block runs for every
                    // non-empty line. Indexes 1 to 3 are read without a length check, so a line of
                    // fewer than four fields makes the array indexer throw.
                    if (tempInfo.Length > 0)
                    {
                        // int.Parse throws FormatException on any non-numeric field, and that
                        // aborts the rest of the load.
                        m_BaseInfoFile.IsFBLogin = (EM_AccoutStyle)(int.Parse(tempInfo[0]));
                        m_BaseInfoFile.soundOpen = int.Parse(tempInfo[1]);
                        m_BaseInfoFile.effectOpen = int.Parse(tempInfo[2]);
                        m_BaseInfoFile.UsedUserId = tempInfo[3];
                        if (tempInfo.Length >= 5)
                        {
                            m_BaseInfoFile.ViewPlayStore = int.Parse(tempInfo[4]);
                        }
                        else
                        {
                            // A line without index 4 goes through the V_IsVistPlay setter. That
                            // sets ViewPlayStore to 0 and rewrites the save file at once from the
                            // partly filled object.
                            V_IsVistPlay = false;
                        }

                        if (tempInfo.Length >= 6)
                        {
                            m_BaseInfoFile.FBNick = tempInfo[5];
                        }
                        else
                        {
                            m_BaseInfoFile.FBNick = "0";
                        }

                        if (tempInfo.Length >= 7)
                        {
                            m_BaseInfoFile.FBUserId = tempInfo[6];
                        }
                        else
                        {
                            m_BaseInfoFile.FBUserId = "0";
                        }

                        // Each field from index 7 on follows the same pattern: it is read when the
                        // line is long enough, otherwise a fixed default is used. After widening,
                        // any line that started with 7 or more fields has at least 12.
                        if (tempInfo.Length >= 8)
                        {
                            m_BaseInfoFile.LastPlayMissionIndex = int.Parse (tempInfo[7]);
                        }
                        else
                        {
                            m_BaseInfoFile.LastPlayMissionIndex = 0;
                        }

                        if (tempInfo.Length >= 9)
                        {
                            m_BaseInfoFile.Clean4_5Res = int.Parse (tempInfo[8]);
                        }
                        else
                        {
                            m_BaseInfoFile.Clean4_5Res = 0;
                        }

                        if (tempInfo.Length >= 10)
                        {
                            m_BaseInfoFile.IfNoviceTips = int.Parse (tempInfo[9]);
                        }
                        else
                        {
                            m_BaseInfoFile.IfNoviceTips = 0;
                        }

                        if (tempInfo.Length >= 11)
                        {
                            m_BaseInfoFile.Clean2_8IconRes = int.Parse (tempInfo[10]);
                        }
                        else
                        {
                            m_BaseInfoFile.Clean2_8IconRes = 0;
                        }

                        if (tempInfo.Length >= 12)
                        {
                            m_BaseInfoFile.m_NewsTime = tempInfo[11];
                        }
                        else
                        {
                            m_BaseInfoFile.m_NewsTime = "0_0_0_0_0_0";
                        }

                        if (tempInfo.Length >= 13)
                        {
                            m_BaseInfoFile.RaceNotice = int.Parse (tempInfo[12]);
                        }
                        else
                        {
                            m_BaseInfoFile.RaceNotice =0;
                        }

                        if (tempInfo.Length >= 14)
                        {
                            m_BaseInfoFile.InfoNotice = int.Parse (tempInfo[13]);
                        }
                        else
                        {
                            m_BaseInfoFile.InfoNotice = 0;
                        }

                        if (tempInfo.Length >= 15)
                        {
                            m_BaseInfoFile.WildTips = int.Parse (tempInfo[14]);
                        }
                        else
                        {
                            m_BaseInfoFile.WildTips = 0;
                        }

                        if (tempInfo.Length >= 16)
                        {
                            m_BaseInfoFile.DoubleTips = int.Parse (tempInfo[15]);
                        }
                        else
                        {
                            m_BaseInfoFile.DoubleTips = 0;
                        }

                        Debuger.Log("lineInfo.Length:" + tempInfo.Length);
                        Debuger.Log("lineInfo.Length:" + (tempInfo.Length >= 17 ? tempInfo[16] : string.Empty));
                        // Whatever index 16 holds, NewIfNoviceTips ends up as 1 on both paths, and
                        // that 1 is copied into m_ifNewNoviceTipsSave below.
                        if (tempInfo.Length >= 17 && tempInfo[16] != string.Empty)
                        {
                            m_BaseInfoFile.NewIfNoviceTips = int.Parse (tempInfo[16]);
                            m_BaseInfoFile.NewIfNoviceTips = 1;
                        }
                        else
                        {
                            m_BaseInfoFile.NewIfNoviceTips = 1;
                        }


                        // From index 17 on, an empty field also falls back to the default instead
                        // of being parsed.
                        if (tempInfo.Length >= 18)
                        {
                            if (tempInfo[17] != string.Empty)
                            {
                                m_BaseInfoFile.m_AppNum = int.Parse (tempInfo[17]);
                            }
                            else
                            {
                                m_BaseInfoFile.m_AppNum = 0;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_AppNum = 0;
                        }

                        if (tempInfo.Length >= 19)
                        {
                            if (tempInfo[18] != string.Empty)
                            {
                                m_BaseInfoFile.m_AppNumType = tempInfo[18];
                            }
                            else
                            {
                                m_BaseInfoFile.m_AppNumType = string.Empty;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_AppNumType = string.Empty;
                        }

                        if (tempInfo.Length >= 20)
                        {
                            if (tempInfo[19] != string.Empty)
                            {
                                m_BaseInfoFile.m_AppIfNotEnough = int.Parse (tempInfo[19]);
                            }
                            else
                            {
                                m_BaseInfoFile.m_AppIfNotEnough = 0;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_AppIfNotEnough = 0;
                        }

                        if (tempInfo.Length >= 21)
                        {
                            if (tempInfo[20] != string.Empty)
                            {
                                m_BaseInfoFile.m_NoAlertCoins = tempInfo[20];
                            }
                            else
                            {
                                m_BaseInfoFile.m_NoAlertCoins = "0";
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_NoAlertCoins = "0";
                        }

                        if (tempInfo.Length >= 22)
                        {
                            if (tempInfo[21] != string.Empty)
                            {
                                m_BaseInfoFile.m_Rebate = tempInfo[21];
                            }
                            else
                            {
                                m_BaseInfoFile.m_Rebate = string.Empty;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_Rebate = string.Empty;
                        }



                        if (tempInfo.Length >= 23)
                        {
                            if (tempInfo[22] != string.Empty)
                            {
                                m_BaseInfoFile.m_ScenceRebate = tempInfo[22];
                            }
                            else
                            {
                                m_BaseInfoFile.m_ScenceRebate = string.Empty;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_ScenceRebate = string.Empty;
                        }

                        if (tempInfo.Length >= 24)
                        {
                            if (tempInfo[23] != string.Empty)
                            {
                                m_BaseInfoFile.m_AppFileNum = int.Parse(tempInfo[23]);
                            }
                            else
                            {
                                m_BaseInfoFile.m_AppFileNum = 0;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_AppFileNum = 0;
                        }

                        if (tempInfo.Length >= 25)
                        {
                            if (tempInfo[24] != string.Empty)
                            {
                                m_BaseInfoFile.RateBonus = tempInfo[24];
                            }
                            else
                            {
                                m_BaseInfoFile.RateBonus = string.Empty;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.RateBonus = string.Empty;
                        }

                        if (tempInfo.Length >= 26)
                        {
                            if (tempInfo[25] != string.Empty)
                            {
                                m_BaseInfoFile.m_GoogleNum = tempInfo[25];
                            }
                            else
                            {
                                m_BaseInfoFile.m_GoogleNum = string.Empty;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_GoogleNum = string.Empty;
                        }

                        if (tempInfo.Length >= 27)
                        {
                            if (tempInfo[26] != string.Empty)
                            {
                                m_BaseInfoFile.m_GoogleFileNum = tempInfo[26];
                            }
                            else
                            {
                                m_BaseInfoFile.m_GoogleFileNum = string.Empty;
                            }
                        }
                        else
                        {
                            m_BaseInfoFile.m_GoogleFileNum = string.Empty;
                        }

                        // The values written for both novice flags are taken from the loaded line
                        // here. Later calls to the V_NoviceTips and V_NewNoviceTips setters change
                        // the object but not these copies.
                        m_ifNoviceTipsSave = m_BaseInfoFile.IfNoviceTips;

                        m_ifNewNoviceTipsSave = m_BaseInfoFile.NewIfNoviceTips;

                        // A line whose novice flag is 0 is rewritten at once, in the current
                        // layout for this platform.
                        if (m_ifNoviceTipsSave == 0)
                        {
                            SaveMisInfo();
                        }

                        // Runs for each parsed line, so settings are applied as soon as each line
                        // is read.
                        SettingApply();
                    }
                }
            }
        }
        else
        {
            // No readable file: the SettingInfo class defaults are written, which creates the
            // file.
            SaveMisInfo();
        }
    }

    /// <summary>
    /// Marks the novice tips as seen in the saved line without touching
    /// m_BaseInfoFile.IfNoviceTips, then rewrites the main file.
    /// </summary>
    public void SaveNoviceTipsInfo()
    {
        m_ifNoviceTipsSave = 1;

        SaveMisInfo();
    }

    /// <summary>
    /// Same as SaveNoviceTipsInfo, for the newer novice flag.
    /// </summary>
    public void SaveNewNoviceTipsInfo()
    {
        m_ifNewNoviceTipsSave = 1;

        SaveMisInfo();
    }

    /// <summary>
    /// Serializes the whole settings line and overwrites the main file. Every persisted setter ends
    /// here, so each single change costs one full rewrite.
    /// </summary>
    private void SaveMisInfo()
    {
        ConfigHelper savFileHelper = new ConfigHelper();
        savFileHelper.F_SaveFileInfo(m_savePath, GetSavFileStr(), false);
    }

    /// <summary>
    /// Builds the comma-separated settings line in the field order LoadMissionInfo reads. The first
    /// seven fields are the identity block: with IfNewServer 0 the live identity is written;
    /// otherwise the snapshot from LoadMissionInfo2 is written, and the live identity is kept only
    /// in le2.ach.
    /// </summary>
    private string GetSavFileStr()
    {
        string result = string.Empty;

        if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
        {
            result += (int)m_BaseInfoFile.IsFBLogin + "," + m_BaseInfoFile.soundOpen + "," +  m_BaseInfoFile.effectOpen +"," +
                m_BaseInfoFile.UsedUserId + "," +  m_BaseInfoFile.ViewPlayStore + "," +  m_BaseInfoFile.FBNick+ "," +  m_BaseInfoFile.FBUserId;
        }
        else
        {
            result += (int)M_IsFBLoginOld + "," +  m_BaseInfoFile.soundOpen + "," +  m_BaseInfoFile.effectOpen +"," +
                m_UsedUserIdOld + "," +  m_BaseInfoFile.ViewPlayStore + "," +  m_FBNickOld+ "," +  m_FBUserIdOld;
        }

        // Amazon writes six values here, with Clean2_9Res at index 11, and Google writes five. Any
        // other platform type writes none, so its line is shorter and the later fields land at
        // lower indexes on reload.
        switch(m_ControlMgr.PlatformType)
        {
            case EM_PlatformType.Amazon:
                result += ","+ m_BaseInfoFile.LastPlayMissionIndex+ ","+ m_BaseInfoFile.Clean4_5Res+ "," +m_ifNoviceTipsSave+ "," + m_BaseInfoFile.Clean2_8IconRes+ "," +m_BaseInfoFile.Clean2_9Res+ "," + m_BaseInfoFile.m_NewsTime;
                break;
            case EM_PlatformType.Google:
                result += ","+ m_BaseInfoFile.LastPlayMissionIndex+ ","+ m_BaseInfoFile.Clean4_5Res+ "," +m_ifNoviceTipsSave+ "," + m_BaseInfoFile.Clean2_8IconRes+ "," +  m_BaseInfoFile.m_NewsTime;
                break;
        }


        // These are indexes 12 to 23 of the Google layout. Both novice slots use the saved copies,
        // not the live object. A comma inside any string field, such as a nickname, would add a
        // field and shift every later index on reload.
        result += ","+ m_BaseInfoFile.RaceNotice + "," + m_BaseInfoFile.InfoNotice+ ","+ m_BaseInfoFile.WildTips+ "," + m_BaseInfoFile.DoubleTips +
        "," + m_ifNewNoviceTipsSave+ "," + m_BaseInfoFile.m_AppNum+ ","
           + m_BaseInfoFile.m_AppNumType+ "," + m_BaseInfoFile.m_AppIfNotEnough+ "," + m_BaseInfoFile.m_NoAlertCoins
           + "," + m_BaseInfoFile.m_Rebate+ "," + m_BaseInfoFile.m_ScenceRebate + "," + m_BaseInfoFile.m_AppFileNum;
        
        // Indexes 24 to 26, the last fields LoadMissionInfo reads back.
        result += "," + m_BaseInfoFile.RateBonus + "," + m_BaseInfoFile.m_GoogleNum + "," + m_BaseInfoFile.m_GoogleFileNum;

        return result;
    }

    /// <summary>
    /// Public and not called by F_InitData, so callers must run it after LoadMissionInfo. It first
    /// snapshots the identity that came from the main file, then overwrites the live identity from
    /// le2.ach. Without that file it falls back to a guest identity and creates the file.
    /// </summary>
    public void LoadMissionInfo2()
    {
        M_IsFBLoginOld = m_BaseInfoFile.IsFBLogin;
        m_UsedUserIdOld = m_BaseInfoFile.UsedUserId;
        m_FBNickOld = m_BaseInfoFile.FBNick;
        m_FBUserIdOld = m_BaseInfoFile.FBUserId;

        ConfigHelper savFileHelper = new ConfigHelper();
        if (savFileHelper.F_ReadSavFile(m_savePath2))
        {
            for (int i = 0; i < savFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = savFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    string[] tempInfo = lineInfo.Split(',');
                    // Index 1 is read without a length check, so a one-field line throws. The
                    // nickname and FB id default to "0" when absent.
                    if (tempInfo.Length > 0)
                    {
                        m_BaseInfoFile.IsFBLogin = (EM_AccoutStyle)(int.Parse(tempInfo[0]));
                        m_BaseInfoFile.UsedUserId = tempInfo[1];

                        if (tempInfo.Length >= 3)
                        {
                            m_BaseInfoFile.FBNick = tempInfo[2];
                        }
                        else
                        {
                            m_BaseInfoFile.FBNick = "0";
                        }

                        if (tempInfo.Length >= 4)
                        {
                            m_BaseInfoFile.FBUserId = tempInfo[3];
                        }
                        else
                        {
                            m_BaseInfoFile.FBUserId = "0";
                        }
                    }
                }
            }
        }
        else
        {//增加配置文件没有读到的情况  默认为游客配置
            m_BaseInfoFile.IsFBLogin = EM_AccoutStyle.Guest;
            m_BaseInfoFile.UsedUserId = "0";
            m_BaseInfoFile.FBNick = "0";
            m_BaseInfoFile.FBUserId = "0";
            // Writes the guest identity at once, so the next launch finds the file.
            SaveMisInfo2();
        }
    }

    private void SaveMisInfo2()
    {
        ConfigHelper savFileHelper = new ConfigHelper();
        savFileHelper.F_SaveFileInfo(m_savePath2, GetSavFileStr2(), false);
    }

    /// <summary>
    /// Four comma fields: login style as int, user id, nickname and FB user id, matching the
    /// indexes LoadMissionInfo2 reads.
    /// </summary>
    private string GetSavFileStr2()
    {
        string result = string.Empty;

        result += (int)m_BaseInfoFile.IsFBLogin + "," + m_BaseInfoFile.UsedUserId + "," + m_BaseInfoFile.FBNick + "," + m_BaseInfoFile.FBUserId;

        return result;
    }

    //missin_Res_Info相关
    private void LoadResInfo()
    {
        int Sid;
        List<int> Res = new List<int>();
       
        ConfigHelper resFileHelper = new ConfigHelper();
        // With no file, nothing is written and m_ResInfo stays as it is.
        if (resFileHelper.F_ReadSavFile(m_ResPath))
        {
            for (int i = 0; i < resFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = resFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    // Parses entries such as "3,1,0,2|5,0,0,1" into m_ResInfo[3] = [1,0,2] and
                    // m_ResInfo[5] = [0,0,1]. A repeated mission id keeps the later entry.
                    string[] tempInfo = lineInfo.Split('|');
                    for (int j = 0; j < tempInfo.Length; j++)
                    {
                        // Each entry needs four numeric fields. Fewer fields make the indexer
                        // throw, and a non-number makes int.Parse throw.
                        string[] tempc = tempInfo[j].Split(',');
                        Sid = int.Parse (tempc[0]);
                        Res = new List<int>();
                        Res.Add(int.Parse(tempc[1]));
                        Res.Add(int.Parse(tempc[2]));
                        Res.Add(int.Parse(tempc[3]));
                        if (m_ResInfo.ContainsKey(Sid))
                        {
                            m_ResInfo[Sid] = Res;
                        }
                        else
                        {
                            m_ResInfo.Add(Sid, Res);                          
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites Re.ach from the whole dictionary after every change.
    /// </summary>
    private void SaveResInfo()
    {
        ConfigHelper resFileHelper = new ConfigHelper();
        resFileHelper.F_SaveFileInfo(m_ResPath, GetSaveResStr(), false);
    }


    /// <summary>
    /// Joins entries with '|' and writes exactly three values per mission, so every stored list
    /// must hold at least three items. An empty dictionary produces an empty file.
    /// </summary>
    private string GetSaveResStr()
    {
        string result = string.Empty;
        bool iffirst = true;

        foreach(int missionId in m_ResInfo.Keys)
        {
            if(iffirst==true)
            {
                iffirst = false;
            }
            else
            {
                result += "|";
            }
            result += missionId + ","+m_ResInfo[missionId][0] + ","+ m_ResInfo[missionId][1] + ","+ m_ResInfo[missionId][2];
        }

        return result;
    }

    /// <summary>
    /// Stores the caller's list itself, not a copy, and saves at once. Later edits to that same
    /// list show up here and in the next save.
    /// </summary>
    public void F_SaveMissionRes(int MisSid, List<int> Res)
    {
        if (m_ResInfo.ContainsKey (MisSid))
        {
            m_ResInfo[MisSid] = Res;
        }
        else
        {
            m_ResInfo.Add(MisSid, Res);
        }

        SaveResInfo();
    }

    /// <summary>
    /// The file is rewritten only when the mission was present.
    /// </summary>
    public void F_DelMissionRes(int MisSid)
    {
        if (m_ResInfo.ContainsKey(MisSid))
        {
            m_ResInfo.Remove (MisSid);
           
            SaveResInfo();
        }
    }

    /// <summary>
    /// Returns the stored list by reference, or null for an unknown mission.
    /// </summary>
    public List<int> F_GetMissionRes(int MisSid)
    {
        if(m_ResInfo.ContainsKey (MisSid)) 
        {
            return m_ResInfo[MisSid];
        }

        return null;
    }

    /// <summary>
    /// Returns a new list of mission ids, or null rather than an empty list when nothing is stored.
    /// </summary>
    public List<int> F_GetMissionResKey()
    {
        List<int> neweis = new List<int>();
        if(m_ResInfo.Count>0)
        {
            foreach(int key in m_ResInfo.Keys)
            {
                neweis.Add(key);
            }

            return neweis;
        }

        return null;
    }

    /// <summary>
    /// Empties the dictionary and writes an empty Re.ach.
    /// </summary>
    public void F_CleanResInfo()
    {
        m_ResInfo.Clear();

        SaveResInfo();
    }

    //MisID_UseBet_Info相关
    private void LoadUseBetInfo()
    {
        int MisSid;
        float UseBet;
        ConfigHelper resFileHelper = new ConfigHelper();
        // Same format as the result file but with one value: "4,2|7,10" stores bet 2 for mission 4
        // and bet 10 for mission 7. With no file there are no entries and nothing is written.
        if (resFileHelper.F_ReadSavFile(m_BetPath))
        {
            for (int i = 0; i < resFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = resFileHelper.F_GetSavFileByLine(i);
                if (lineInfo != string.Empty)
                {
                    string[] tempInfo = lineInfo.Split('|');
                    for (int j = 0; j < tempInfo.Length; j++)
                    {
                        string[] tempc = tempInfo[j].Split(',');
                        MisSid = int.Parse(tempc[0]);
                        UseBet = float.Parse(tempc[1]);
                        if (m_UseBetInfo.ContainsKey(MisSid))
                        {
                            m_UseBetInfo[MisSid] = UseBet;
                        }
                        else
                        {
                            m_UseBetInfo.Add(MisSid, UseBet);
                        }
                    }
                }
            }
        }       
    }

    private void SaveBetInfo()
    {
        ConfigHelper resFileHelper = new ConfigHelper();
        resFileHelper.F_SaveFileInfo(m_BetPath, GetSaveBetStr(), false);
    }

    /// <summary>
    /// Joins "missionId,bet" entries with '|', using float.ToString so LoadUseBetInfo can read them
    /// back with float.Parse.
    /// </summary>
    private string GetSaveBetStr()
    {
        string result = string.Empty;
        bool iffirst = true;

        foreach (int missionId in m_UseBetInfo.Keys)
        {
            if (iffirst == true)
            {
                iffirst = false;
            }
            else
            {
                result += "|";
            }
            result += missionId + "," + m_UseBetInfo[missionId].ToString ();
        }

        return result;
    }

    /// <summary>
    /// Inserts or replaces the bet and writes Be.ach at once.
    /// </summary>
    public void F_SaveMissionUseBet(int MisSid, float UseBet)
    {
        if (m_UseBetInfo.ContainsKey(MisSid))
        {
            m_UseBetInfo[MisSid] = UseBet;
        }
        else
        {
            m_UseBetInfo.Add(MisSid, UseBet);
        }

        SaveBetInfo();
    }

    /// <summary>
    /// -1 marks a mission with no stored bet.
    /// </summary>
    public float F_GetMissionUseBet(int MisSid)
    {
        if (m_UseBetInfo.ContainsKey(MisSid))
        {
            return m_UseBetInfo[MisSid];
        }

        return -1;
    }

    public void F_CleanUseBetInfo()
    {
        m_UseBetInfo.Clear();

        SaveBetInfo();
    }

    //Welcome相关
    private void LoadWelInfo()
    {
        ConfigHelper welFileHelper = new ConfigHelper();
        // Each line read overwrites m_WelInfo, so the last line wins. An empty line gives
        // "Welcome" and a missing file gives "Welcome!". Nothing is written here, so the file
        // appears only after F_SaveWel.
        if (welFileHelper.F_ReadSavFile(m_WelPath))
        {
            for (int i = 0; i < welFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = welFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    m_WelInfo = lineInfo;
                }
                else
                {
                    m_WelInfo = "Welcome";
                }
            }
        }
        else
        {
            m_WelInfo = "Welcome!";            
        }
    }

    private void SaveWelInfo()
    {
        ConfigHelper welFileHelper = new ConfigHelper();
        welFileHelper.F_SaveFileInfo(m_WelPath, GetSaveWelStr(), false);
    }

    private string GetSaveWelStr()
    {
        string result = string.Empty;

        result = m_WelInfo;

        return result;
    }


    /// <summary>
    /// Replaces the welcome text and rewrites Wel.ach.
    /// </summary>
    public void F_SaveWel(string wel)
    {
        m_WelInfo = wel;
        SaveWelInfo();
    }

    public string F_GetWel()
    {
        return m_WelInfo;
    }

    //NextLevel相关
    private void LoadNextLevelInfo()
    {
        ConfigHelper nxtFileHelper = new ConfigHelper();
        // Same last-line rule as the welcome text, with "1" as the default for an empty line or a
        // missing file.
        if (nxtFileHelper.F_ReadSavFile(m_NextLevelPath))
        {
            for (int i = 0; i < nxtFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = nxtFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    m_NextLevelInfo = lineInfo;
                }
                else
                {
                    m_NextLevelInfo = "1";
                }
            }
        }
        else
        {
            m_NextLevelInfo = "1";
        }

        // Writes the value back unconditionally, so NextLevel.ach exists after every init.
        F_SaveNextLevel(m_NextLevelInfo);
    }

    private void SaveNextLevelInfo()
    {
        ConfigHelper nxtFileHelper = new ConfigHelper();
        nxtFileHelper.F_SaveFileInfo(m_NextLevelPath, GetSaveNextLevelStr(), false);
    }

    private string GetSaveNextLevelStr()
    {
        string result = string.Empty;
        result = m_NextLevelInfo;
        return result;
    }

    /// <summary>
    /// Stores the text and rewrites NextLevel.ach.
    /// </summary>
    public void F_SaveNextLevel(string NextLevel)
    {
        m_NextLevelInfo = NextLevel;
        SaveNextLevelInfo();
    }

    public string F_GetNextLevel()
    {
        return m_NextLevelInfo;
    }

    //----------------------

    private void LoadPurchaseInfo()
    {
        ConfigHelper prcFileHelper = new ConfigHelper();
        // Appends the records of every ';'-separated item to m_PurchaseFile without clearing it
        // first, so it depends on running once per instance. For example, "1~a~b~c~d;2~e~f~g~h"
        // yields two records, of types 1 and 2.
        if (prcFileHelper.F_ReadSavFile(m_PurchasePath))
        {
            for (int i = 0; i < prcFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = prcFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    string[] tempInfo = lineInfo.Split(';');
                    for (int m = 0; m < tempInfo.Length; m++)
                    {
                        // Each record needs five '~' fields. Fewer make the indexer throw, and a
                        // non-numeric type makes int.Parse throw.
                        string[] temInfo2 = tempInfo[m].Split('~');

                        PuchaseInfo tmpInfo = new PuchaseInfo();
                        tmpInfo.PurchaseType = int.Parse(temInfo2[0]);
                        tmpInfo.PurchaseValue1 = temInfo2[1];
                        tmpInfo.PurchaseValue2 = temInfo2[2];
                        tmpInfo.PurchaseValue3 = temInfo2[3];
                        tmpInfo.PurchaseValue4 = temInfo2[4];
                        m_PurchaseFile.Add(tmpInfo);
                    }
                }
            }
        }
        else
        {
            // No file: start with an empty queue and write an empty file.
            m_PurchaseFile.Clear();
            SavePurchaseInfo();
        }
    }

    private void SavePurchaseInfo()
    {
        ConfigHelper prcFileHelper = new ConfigHelper();
        prcFileHelper.F_SaveFileInfo(m_PurchasePath, GetSavPurchaseFileStr(), false);
    }

    /// <summary>
    /// Joins records with ';' and fields with '~' in the order LoadPurchaseInfo reads. A '~' or ';'
    /// inside a value would split it differently on reload. With no records, the file content is an
    /// empty string.
    /// </summary>
    private string GetSavPurchaseFileStr()
    {
        string result = string.Empty;

        if (m_PurchaseFile.Count > 0)
        {
            for (int i = 0; i < m_PurchaseFile.Count; i++)
            {
                result += m_PurchaseFile[i].PurchaseType.ToString() + "~" + m_PurchaseFile[i].PurchaseValue1 + "~" + m_PurchaseFile[i].PurchaseValue2 + "~" + m_PurchaseFile[i].PurchaseValue3 + "~" + m_PurchaseFile[i].PurchaseValue4;
                if (i < m_PurchaseFile.Count - 1)
                {
                    result += ";";
                }
            }
        }

        return result;
    }


    /// <summary>
    /// True while any purchase record is pending.
    /// </summary>
    public bool IfLastPurchase()
    {
        if (m_PurchaseFile.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the oldest record, the one at index 0, or null when the queue is empty.
    /// </summary>
    public PuchaseInfo GetLastPurchase()
    {
        if (m_PurchaseFile.Count > 0)
        {
            return m_PurchaseFile[0];
        }
        return null;
    }

    /// <summary>
    /// Sends the tracking event even when the queue is empty, then removes the record
    /// GetLastPurchase returns and rewrites Pe.ach.
    /// </summary>
    public void DeleteLastPurchase()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("DeleteLastPurchase", "PurchaseErr", "PurchaseErr", 1);
        if (m_PurchaseFile.Count > 0)
        {
            m_PurchaseFile.RemoveAt(0);
            SavePurchaseInfo();
        }
    }

    /// <summary>
    /// Removes the newest record, the one AddPurchase appended last, after sending the tracking
    /// event.
    /// </summary>
    public void DeleteEndPurchase()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("DeleteEndPurchase", "PurchaseErr", "PurchaseErr", 1);
        if (m_PurchaseFile.Count > 0)
        {
            m_PurchaseFile.RemoveAt(m_PurchaseFile.Count - 1);
            SavePurchaseInfo();
        }
    }


    /// <summary>
    /// Appends to the end, so GetLastPurchase hands out records oldest first. Pe.ach is rewritten
    /// at once.
    /// </summary>
    public void AddPurchase(PuchaseInfo Infos)
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("AddPurchase", "PurchaseErr", "PurchaseErr", 1);
        m_PurchaseFile.Add(Infos);
        SavePurchaseInfo();
    }


    /// <summary>
    /// Reads "background,year,month,day" from First.ach. Once the stored day is over, the
    /// background index steps through 0, 1, 2 and the stored date moves to today.
    /// </summary>
    private void LoadFirstPayInfo()
    {
        ConfigHelper savFileHelper = new ConfigHelper();
        if (savFileHelper.F_ReadSavFile(m_FirstBuyPath))
        {
            for (int i = 0; i < savFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = savFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    string[] tempInfo = lineInfo.Split(',');

                    if (tempInfo.Length > 0)
                    {
                        // Indexes 1 to 3 are read without a length check, so a short line throws.
                        m_FirstBuyInfoFile.FirstBuyBackGround = int.Parse(tempInfo[0]);
                        m_FirstBuyInfoFile.FirstBuyYear = int.Parse(tempInfo[1]);
                        m_FirstBuyInfoFile.FirstBuyMonth = int.Parse(tempInfo[2]);
                        m_FirstBuyInfoFile.FirstBuyDay = int.Parse(tempInfo[3]);

                        // The stored date means midnight of that day, so TotalDays reaches 1 at
                        // the next midnight. The index therefore moves by one on the first load of
                        // any later day, however many days have passed. Example: 2 stored
                        // yesterday becomes (2 + 1) % 3 = 0. An invalid date makes the DateTime
                        // constructor throw.
                        DateTime tt1 = new DateTime(m_FirstBuyInfoFile.FirstBuyYear, m_FirstBuyInfoFile.FirstBuyMonth, m_FirstBuyInfoFile.FirstBuyDay);

                        if (DateTime.Now.Subtract(tt1).TotalDays >= 1)
                        {
                            m_FirstBuyInfoFile.FirstBuyBackGround = (m_FirstBuyInfoFile.FirstBuyBackGround + 1) % 3;
                            DateTime tmpDate = DateTime.Now;
                            m_FirstBuyInfoFile.FirstBuyYear = tmpDate.Year;
                            m_FirstBuyInfoFile.FirstBuyMonth = tmpDate.Month;
                            m_FirstBuyInfoFile.FirstBuyDay = tmpDate.Day;
                            SaveFirstPayInfo();
                        }
                    }
                    else
                    {
                        DateTime tmpDate = DateTime.Now;
                        m_FirstBuyInfoFile.FirstBuyBackGround = 0;
                        m_FirstBuyInfoFile.FirstBuyYear = tmpDate.Year;
                        m_FirstBuyInfoFile.FirstBuyMonth = tmpDate.Month;
                        m_FirstBuyInfoFile.FirstBuyDay = tmpDate.Day;
                        SaveFirstPayInfo();
                    }
                }
            }
        }
        else
        {
            // No file: start at background 0, dated today.
            DateTime tmpDate = DateTime.Now;
            m_FirstBuyInfoFile.FirstBuyBackGround = 0;
            m_FirstBuyInfoFile.FirstBuyYear = tmpDate.Year;
            m_FirstBuyInfoFile.FirstBuyMonth = tmpDate.Month;
            m_FirstBuyInfoFile.FirstBuyDay = tmpDate.Day;
            SaveFirstPayInfo();
        }
    }

    private void SaveFirstPayInfo()
    {
        ConfigHelper savFileHelper = new ConfigHelper();
        savFileHelper.F_SaveFileInfo(m_FirstBuyPath, GetSavFirstPayFileStr(), false);
    }

    private string GetSavFirstPayFileStr()
    {
        string result = string.Empty;

        result += m_FirstBuyInfoFile.FirstBuyBackGround + "," + m_FirstBuyInfoFile.FirstBuyYear + "," + m_FirstBuyInfoFile.FirstBuyMonth + "," + m_FirstBuyInfoFile.FirstBuyDay;

        return result;
    }

    /// <summary>
    /// Returns a value from 0 to 2 whenever it was set by LoadFirstPayInfo's rotation or defaults.
    /// </summary>
    public int GetFirstBackGround()
    {
        return m_FirstBuyInfoFile.FirstBuyBackGround;
    }
    //----------------------

    private void LoadTestInfo()
    {
        ConfigHelper tesFileHelper = new ConfigHelper();
        // The last non-empty line wins. An empty line or a missing file gives "0".
        if (tesFileHelper.F_ReadSavFile(m_TestPath))
        {
            for (int i = 0; i < tesFileHelper.V_SavLineNum; i++)
            {
                string lineInfo = tesFileHelper.F_GetSavFileByLine(i);

                if (lineInfo != string.Empty)
                {
                    m_TestInfo = lineInfo;
                }
                else
                {
                    m_TestInfo = "0";
                }
            }
        }
        else
        {
            m_TestInfo = "0";
        }

        // m_TestSave is what gets written; m_TestInfo keeps the loaded text for V_TestInfo.
        m_TestSave = m_TestInfo;

        // When the stored value is "0" and UsedUserId from the settings line is still "0", the
        // saved value becomes "1" and every guide step flag is raised. Once "1" is written, later
        // loads skip this branch unless something saves "0" again.
        if(m_TestSave=="0" && m_BaseInfoFile.UsedUserId=="0")
        {
            m_TestSave = "1";
            m_TestSttepRes = true;
            m_TestSttep0 = true;
            m_TestSttep1 = true;
            m_TestSttep1A = true;
            m_TestSttep1B = true;
            m_TestSttep1C = true;
            m_TestSttep1D = true;
            m_TestSttep1E = true;
            m_TestSttep2 = true;
            m_TestSttep3 = true;
            m_TestSttep4 = true;
            m_TestSttep5 = true;
            m_TestSttep6 = true;
        }

        // Always writes back, which creates Test.ach on a first run.
        F_SaveTest(m_TestSave);
    }

    private void SaveTestInfo()
    {
        ConfigHelper tesFileHelper = new ConfigHelper();
        tesFileHelper.F_SaveFileInfo(m_TestPath, GetSaveTestStr(), false);
    }

    private string GetSaveTestStr()
    {
        string result = string.Empty;

        result = m_TestSave;

        return result;
    }

    public void F_SaveTest(string Test)
    {
        m_TestSave = Test;

        SaveTestInfo();
    }

    //-------------------------------------
    private void SettingApply()
    {
        // Pushes the saved sound and effect switches to the sound manager: 1 means full volume and
        // any other value mutes.
        if(m_BaseInfoFile.soundOpen==1)
        {
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
        }

        if (m_BaseInfoFile.effectOpen == 1)
        {
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }


        // One-time cleanup flags. When config string 50009 parses to a number above 1.15, the
        // flags are set and saved, so later launches skip the check. On Amazon the check also runs
        // when only Clean2_9Res is 0. float.Parse throws if that string is not a number.
        switch (m_ControlMgr.PlatformType)
        {
            case EM_PlatformType.Amazon:
                if (m_BaseInfoFile.Clean4_5Res == 0 || m_BaseInfoFile.Clean2_9Res == 0)
                {
                    float ttt = float.Parse (m_ControlMgr.m_DBMgr.F_GetStrById (50009));
                    if (ttt > 1.15)
                    {
                        m_BaseInfoFile.Clean4_5Res = 1;
                        m_BaseInfoFile.Clean2_9Res = 1;
                        SaveMisInfo();
                    }
                }
                else
                {

                }
                break;
            case EM_PlatformType.Google:
                if (m_BaseInfoFile.Clean4_5Res == 0)
                {
                    float ttt = float.Parse(m_ControlMgr.m_DBMgr.F_GetStrById(50009));
                    if (ttt > 1.15)
                    {
                        m_BaseInfoFile.Clean4_5Res = 1;
                        SaveMisInfo();
                    }
                }
                else
                {

                }
                break;
        }
       
        // When config string 50009 is above 2.7, every file in the icon folder under the resource
        // path is deleted once. The flag is then saved so the deletion does not repeat.
        if (m_BaseInfoFile.Clean2_8IconRes == 0)
        {
            float ttt = float.Parse(m_ControlMgr.m_DBMgr.F_GetStrById(50009));
            if (ttt > 2.7)
            {
                string resPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "icon");
                m_ControlMgr.m_ResHelper.F_DelPathAllFile(resPath);
                m_BaseInfoFile.Clean2_8IconRes = 1;
                SaveMisInfo();
            }
        }
        else
        {
            
        }
        
        // Hands the last played mission index to the mission DB on every apply, including each
        // toggle below.
        m_ControlMgr.m_DBMgr.m_MissionDB.V_GroupScoreIndex = m_BaseInfoFile.LastPlayMissionIndex;
    }

    /// <summary>
    /// Sets the login style to FaceBook or Guest, stores the given id and reapplies settings. It
    /// then saves to the main file or to le2.ach depending on IfNewServer, the same split the
    /// identity setters use.
    /// </summary>
    public void F_FBUserLogin(bool isLogin, string userId)
    {
        if (isLogin)
        {
            m_BaseInfoFile.IsFBLogin = EM_AccoutStyle.FaceBook;
        }
        else
        {
            m_BaseInfoFile.IsFBLogin = EM_AccoutStyle.Guest;
        }
        m_BaseInfoFile.FBUserId = userId;

        SettingApply();

        if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
        {
            SaveMisInfo();
        }
        else
        {
            SaveMisInfo2();
        }
    }

    /// <summary>
    /// Flips soundOpen between 1 and 0 and sets the background volume to match. Nothing here calls
    /// SaveMisInfo directly, so the new state reaches the file only when SettingApply runs a
    /// cleanup save or a later save writes the line.
    /// </summary>
    public void F_ChangeSoundOpenState()
    {
        if(m_BaseInfoFile.soundOpen==1)
        {
            m_BaseInfoFile.soundOpen = 0;
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
        }
        else
        {
            m_BaseInfoFile.soundOpen = 1;
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
        }
        SettingApply();
    }

    /// <summary>
    /// Same toggle for the effect volume, with the same rule that saving happens only through a
    /// later full save.
    /// </summary>
    public void F_ChangeEffectOpenState()
    {
        if (m_BaseInfoFile.effectOpen == 1)
        {
            m_BaseInfoFile.effectOpen = 0;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }
        else
        {
            m_BaseInfoFile.effectOpen = 1;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        SettingApply();
    }

    public int V_ClickTop1
    {
        get
        {
            return m_ClickTop1;
        }
        set
        {
            m_ClickTop1 = value;
        }
    }

    /// <summary>
    /// Bonus from the last getRateBonus reply; 0 until one arrives.
    /// </summary>
    public int V_RateBonus
    {
        get
        {
            return m_RateBonus;
        }
        set
        {
            m_RateBonus = value;
        }
    }

    public string V_TestInfo
    {
        get
        {
            return m_TestInfo;
        }
        set
        {
            m_TestInfo = value;
        }
    }

    /// <summary>
    /// Coins text from the last fb reply. The bid and description that follow come from the same
    /// reply.
    /// </summary>
    public string V_FacebookBonusCoins
    {
        get
        {
            return m_FacebookBonusCoins;
        }
        set
        {
            m_FacebookBonusCoins = value;
        }
    }

    public long V_FacebookBonusAddCoins
    {
        get
        {
            return m_FacebookBonusAddCoins;
        }
        set
        {
            m_FacebookBonusAddCoins = value;
        }
    }

    public string V_FacebookBonusBid
    {
        get
        {
            return m_FacebookBonusBid;
        }
        set
        {
            m_FacebookBonusBid = value;
        }
    }

    public string V_FacebookBonusDesc
    {
        get
        {
            return m_FacebookBonusDesc;

        }
        set
        {
            m_FacebookBonusDesc = value;
        }
    }

    /// <summary>
    /// Guide step flags, raised together by LoadTestInfo for a first run. The setters let callers
    /// lower them one by one; they are not saved.
    /// </summary>
    public bool V_TestSttepRes
    {
        get
        {
            return m_TestSttepRes;
        }
        set
        {
            m_TestSttepRes = value;
        }
    }

    public bool V_TestSttep0
    {
        get
        {
            return m_TestSttep0;
        }
        set
        {
            m_TestSttep0 = value;
        }
    }

    public bool V_TestSttep1
    {
        get
        {
            return m_TestSttep1;
        }
        set
        {
            m_TestSttep1 = value;
        }
    }

    public bool V_TestSttep1A
    {
        get
        {
            return m_TestSttep1A;
        }
        set
        {
            m_TestSttep1A = value;
        }
    }

    public bool V_TestSttep1B
    {
        get
        {
            return m_TestSttep1B;
        }
        set
        {
            m_TestSttep1B = value;
        }
    }

    public bool V_TestSttep1C
    {
        get
        {
            return m_TestSttep1C;
        }
        set
        {
            m_TestSttep1C = value;
        }
    }

    public bool V_TestSttep1D
    {
        get
        {
            return m_TestSttep1D;
        }
        set
        {
            m_TestSttep1D = value;
        }
    }

    public bool V_TestSttep1E
    {
        get
        {
            return m_TestSttep1E;
        }
        set
        {
            m_TestSttep1E = value;
        }
    }

    public bool V_TestSttep2
    {
        get
        {
            return m_TestSttep2;
        }
        set
        {
            m_TestSttep2 = value;
        }
    }

    public bool V_TestSttep3
    {
        get
        {
            return m_TestSttep3;
        }
        set
        {
            m_TestSttep3 = value;
        }
    }

    public bool V_TestSttep4
    {
        get
        {
            return m_TestSttep4;
        }
        set
        {
            m_TestSttep4 = value;
        }
    }

    public bool V_TestSttep5
    {
        get
        {
            return m_TestSttep5;
        }
        set
        {
            m_TestSttep5 = value;
        }
    }

    public bool V_TestSttep6
    {
        get
        {
            return m_TestSttep6;
        }
        set
        {
            m_TestSttep6 = value;
        }
    }

    /// <summary>
    /// Setting the login style saves at once: to the main file when IfNewServer is 0, otherwise to
    /// le2.ach.
    /// </summary>
    public EM_AccoutStyle V_FBState
    {
        get
        {
            return m_BaseInfoFile.IsFBLogin;
        }
        set
        {
            m_BaseInfoFile.IsFBLogin = value;

            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                SaveMisInfo();
            }
            else
            {
                SaveMisInfo2();
            }
        }
    }

    /// <summary>
    /// Unlike F_ChangeSoundOpenState, this setter saves the line but leaves the sound manager's
    /// volume unchanged.
    /// </summary>
    public int V_Sound
    {
        get
        {
            return m_BaseInfoFile.soundOpen;
        }
        set
        {
            m_BaseInfoFile.soundOpen = value;
            SaveMisInfo();
        }
    }

    public int V_Effect
    {
        get
        {
            return m_BaseInfoFile.effectOpen;
        }
        set
        {
            m_BaseInfoFile.effectOpen = value;
            SaveMisInfo();
        }
    }

    /// <summary>
    /// Counts the other players' rows in the all-time level ranking. The self row is held
    /// separately and not counted.
    /// </summary>
    public int V_RankInfoNum
    {
        get
        {
            return m_RankLv.Count;
        }
    }

    public int V_MonthRankTime
    {
        get
        {
            return m_MonthRankTime;
        }
        set
        {
            m_MonthRankTime = value;
        }
    }

    public int V_WeekRankTime
    {
        get
        {
            return m_WeekRankTime;
        }
        set
        {
            m_WeekRankTime = value;
        }
    }

    public bool V_RankEff
    {
        get
        {
            return m_RankEff;
        }
        set
        {
            m_RankEff = value;
        }
    }

    public List<int> V_ListRankEff
    {
        get
        {
            return m_ListRankEff;
        }
        set
        {
            m_ListRankEff = value;
        }
    }

    public int V_MonthRankInfoNum
    {
        get
        {
            return m_MonthRankLv.Count;
        }
    }

    public int V_WeekRankInfoNum
    {
        get
        {
            return m_WeekRankLv.Count;
        }
    }

    public int V_RankWinNum
    {
        get
        {
            return m_RankWin.Count;
        }
    }

    public int V_MonthRankWinNum
    {
        get
        {
            return m_MonthRankWin.Count;
        }
    }

    public int V_WeekRankWinNum
    {
        get
        {
            return m_WeekRankWin.Count;
        }
    }

    public int V_RankContNum
    {
        get
        {
            return m_RankCont.Count;
        }
    }

    public int V_MonthRankContNum
    {
        get
        {
            return m_MonthRankCont.Count;
        }
    }

    public int V_WeekRankContNum
    {
        get
        {
            return m_WeekRankCont.Count;
        }
    }

    public int V_RankRatioNum
    {
        get
        {
            return m_RankRatio.Count;
        }
    }

    public int V_MonthRankRatioNum
    {
        get
        {
            return m_MonthRankRatio.Count;
        }
    }

    public int V_WeekRankRatioNum
    {
        get
        {
            return m_WeekRankRatio.Count;
        }
    }

    /// <summary>
    /// Number of news items from the last parsed getNews reply.
    /// </summary>
    public int V_NewInfoNum
    {
        get
        {
            return m_NewInfo.Count;
        }
    }

    public int V_ActivityInfoNum
    {
        get
        {
            return m_ActiveInfo.Count;
        }
    }

    public int V_PropagandaInfoNum
    {
        get
        {
            return m_PropagandaInfo.Count;
        }
    }

    /// <summary>
    /// Raised by Propaganda_CallBack when the set of propaganda ids changed. Only this setter can
    /// lower it again.
    /// </summary>
    public bool v_IfChangePropaganda
    {
        get
        {
            return m_IfChangePropaganda;
        }
        set
        {
            m_IfChangePropaganda = value;
        }
    }

    public int V_NotEnoughCoinId
    {
        get
        {
            return m_notEnoughCoinId;
        }
    }



    public int V_IfShopFirst
    {
        get
        {
            return m_ifShopFirst;
        }
    }

    public bool V_IfAd
    {
        get
        {
            return m_IfAd;
        }
    }

    public string V_tipsTitle
    {
        get
        {
            return m_tipsTitle;
        }
        set
        {
            m_tipsTitle = value;
        }
    }

    public string V_AdCoins
    {
        get
        {
            return m_AdCoins;
        }
        set
        {
            m_AdCoins = value;
        }
    }

    public string V_AdType
    {
        get
        {
            return m_AdType;
        }
        set
        {
            m_AdType = value;
        }
    }



    public string V_tipsContent
    {
        get
        {
            return m_tipsContent;
        }
        set
        {
            m_tipsContent = value;
        }
    }

    /// <summary>
    /// Rebate text from the last video node.
    /// </summary>
    public string V_ifRebate
    {
        get
        {
            return m_ifRebate;
        }
    }

    public int V_ShowActiveIndex
    {
        get
        {
            return m_ShowIndex;
        }
        set
        {
            m_ShowIndex = value;
        }
    }

    /// <summary>
    /// The user id setter saves like V_FBState, choosing the file by IfNewServer. LoadTestInfo
    /// compares this value with "0" at startup.
    /// </summary>
    public string V_UsedUserId
    {
        get
        {
            return m_BaseInfoFile.UsedUserId;
        }
        set
        {
            m_BaseInfoFile.UsedUserId = value;

            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                SaveMisInfo();
            }
            else
            {
                SaveMisInfo2();
            }
        }
    }

    public string V_UsedFBId
    {
        get
        {
            return m_BaseInfoFile.FBUserId;
        }
        set
        {
            m_BaseInfoFile.FBUserId = value;

            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                SaveMisInfo();
            }
            else
            {
                SaveMisInfo2();
            }
        }
    }

    public RankInfo V_SelfRankInfo
    {
        get
        {
            return m_SelfRank;
        }
    }

    /// <summary>
    /// Maps ViewPlayStore to bool: 0 is false and any other value is true. The setter stores 1 or 0
    /// and always rewrites the main file.
    /// </summary>
    public bool V_IsVistPlay
    {
        get
        {
            if (m_BaseInfoFile.ViewPlayStore == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            if (value)
            {
                m_BaseInfoFile.ViewPlayStore = 1;
            }
            else
            {
                m_BaseInfoFile.ViewPlayStore = 0;
            }
            SaveMisInfo();
        }
    }

    /// <summary>
    /// The nickname setter saves to the file chosen by IfNewServer, like the other identity
    /// setters.
    /// </summary>
    public string V_FBNickName
    {
        get
        {
            return m_BaseInfoFile.FBNick;
        }
        set
        {
            m_BaseInfoFile.FBNick = value;

            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                SaveMisInfo();
            }
            else
            {
                SaveMisInfo2();
            }
        }
    }

    /// <summary>
    /// Reading consumes the flag: the first get after it is set returns true and clears it, and
    /// later gets return false.
    /// </summary>
    public bool V_NeedShowRate
    {
        get
        {
            if(m_NeedShowRate)
            {
                m_NeedShowRate = false;
                return true;
            }

            return false;
        }
        set
        {
            m_NeedShowRate = value;
        }
    }

    public WinsLog V_SelfLog
    {
        get
        {
            return m_SelfLog;
        }
    }

    public int V_GetScenceHistoryNum
    {
        get
        {
            return m_ScenceHistoryInfo.Count;
        }
    }

    /// <summary>
    /// Takes a zero-based index and looks up key index + 1, matching history entries indexed from
    /// 1. It logs and returns null when the key is absent.
    /// </summary>
    public ScenceHistoryInfo F_GetScenceHistoryByIndex(int index)
    {
        if (m_ScenceHistoryInfo.ContainsKey(index + 1))
        {
            return m_ScenceHistoryInfo[index + 1];
        }
        Debug.LogError("没有找到指定历史记录");
        return null;
    }

    /// <summary>
    /// Write-only. Stores the group index that SettingApply passes to the mission DB on the next
    /// load, and saves at once.
    /// </summary>
    public int V_LastShowGroup
    {
        set
        {
            m_BaseInfoFile.LastPlayMissionIndex = value;
            SaveMisInfo();
        }
    }

    /// <summary>
    /// Changes the live flag and saves, but the saved novice field comes from m_ifNoviceTipsSave,
    /// so the written value only changes through SaveNoviceTipsInfo.
    /// </summary>
    public int V_NoviceTips
    {
        get
        {
            return m_BaseInfoFile.IfNoviceTips;
        }
        set
        {
            m_BaseInfoFile.IfNoviceTips = value;
            SaveMisInfo();
        }
    }

    /// <summary>
    /// Same split as V_NoviceTips: the written value comes from m_ifNewNoviceTipsSave.
    /// </summary>
    public int V_NewNoviceTips
    {
        get
        {
            return m_BaseInfoFile.NewIfNoviceTips;
        }
        set
        {
            m_BaseInfoFile.NewIfNoviceTips = value;
            SaveMisInfo();
        }
    }

    /// <summary>
    /// From here to V_NewsTime, each setter writes the main file at once through SaveMisInfo,
    /// whatever IfNewServer says.
    /// </summary>
    public int V_RaceNotice
    {
        get
        {
            return m_BaseInfoFile.RaceNotice;
        }
        set
        {
            m_BaseInfoFile.RaceNotice = value;
            SaveMisInfo();
        }
    }

    public int V_InfoNotice
    {
        get
        {
            return m_BaseInfoFile.InfoNotice;
        }
        set
        {
            m_BaseInfoFile.InfoNotice = value;
            SaveMisInfo();
        }
    }

    public int V_WildTips
    {
        get
        {
            return m_BaseInfoFile.WildTips;
        }
        set
        {
            m_BaseInfoFile.WildTips = value;
            SaveMisInfo();
        }
    }

    public int V_DoubleTips
    {
        get
        {
            return m_BaseInfoFile.DoubleTips;
        }
        set
        {
            m_BaseInfoFile.DoubleTips = value;
            SaveMisInfo();
        }
    }

    public int V_AppNum
    {
        get
        {
            return m_BaseInfoFile.m_AppNum;
        }
        set
        {
            m_BaseInfoFile.m_AppNum = value;
            SaveMisInfo();
        }
    }

    public string V_GoogleNum
    {
        get
        {
            return m_BaseInfoFile.m_GoogleNum;
        }
        set
        {
            m_BaseInfoFile.m_GoogleNum = value;
            SaveMisInfo();
        }
    }

    public string V_GoogleFileNum
    {
        get
        {
            return m_BaseInfoFile.m_GoogleFileNum;
        }
        set
        {
            m_BaseInfoFile.m_GoogleFileNum = value;
            SaveMisInfo();
        }
    }

    public int V_AppFileNum
    {
        get
        {
            return m_BaseInfoFile.m_AppFileNum;
        }
        set
        {
            m_BaseInfoFile.m_AppFileNum = value;
            SaveMisInfo();
        }
    }

    public string V_AppNumType
    {
        get
        {
            return m_BaseInfoFile.m_AppNumType;
        }
        set
        {
            m_BaseInfoFile.m_AppNumType = value;
            SaveMisInfo();
        }
    }

    public int V_AppIfNotEnough
    {
        get
        {
            return m_BaseInfoFile.m_AppIfNotEnough;
        }
        set
        {
            m_BaseInfoFile.m_AppIfNotEnough = value;
            SaveMisInfo();
        }
    }

    public string V_Rebate
    {
        get
        {
            return m_BaseInfoFile.m_Rebate;
        }
        set
        {
            m_BaseInfoFile.m_Rebate = value;
            SaveMisInfo();
        }
    }

    public string V_ScenceRebate
    {
        get
        {
            return m_BaseInfoFile.m_ScenceRebate;
        }
        set
        {
            m_BaseInfoFile.m_ScenceRebate = value;
            SaveMisInfo();
        }
    }

    public string RateBonus
    {
        get
        {
            return m_BaseInfoFile.RateBonus;
        }
        set
        {
            m_BaseInfoFile.RateBonus = value;
            SaveMisInfo();
        }
    }

    public string V_NoAlertCoins
    {
        get
        {
            return m_BaseInfoFile.m_NoAlertCoins;
        }
        set
        {
            m_BaseInfoFile.m_NoAlertCoins = value;
            SaveMisInfo();
        }
    }

    /// <summary>
    /// Uses the same "0_0_0_0_0_0" default form that LoadMissionInfo and newInfo_CallBack use for
    /// missing times.
    /// </summary>
    public string V_NewsTime
    {
        get
        {
            return m_BaseInfoFile.m_NewsTime;
        }
        set
        {
            m_BaseInfoFile.m_NewsTime = value;
            SaveMisInfo();
        }
    }

    /// <summary>
    /// The novice step flags from here on live only in memory and start at their field defaults on
    /// every launch.
    /// </summary>
    public int V_NoviceTipsSecond
    {
        get
        {
            return m_IfNoviceTipsSecond;
        }
        set
        {
            m_IfNoviceTipsSecond = value;
        }
    }

    public int V_IfNoviceTipsThird
    {
        get
        {
            return m_IfNoviceTipsThird;
        }
        set
        {
            m_IfNoviceTipsThird = value;
        }
    }

    public int V_IfNoviceTipsFourth
    {
        get
        {
            return m_IfNoviceTipsFourth;
        }
        set
        {
            m_IfNoviceTipsFourth = value;
        }
    }

    public int V_IfNoviceTipsFifthth
    {
        get
        {
            return m_IfNoviceTipsFifthth;
        }
        set
        {
            m_IfNoviceTipsFifthth = value;
        }
    }

    public int V_IfNoviceTipsSixth
    {
        get
        {
            return m_IfNoviceTipsSixth;
        }
        set
        {
            m_IfNoviceTipsSixth = value;
        }
    }

    public int V_NewIfNoviceTips_0
    {
        get
        {
            return m_NewIfNoviceTips_0;
        }
        set
        {
            m_NewIfNoviceTips_0 = value;
        }
    }

    public int V_NewIfNoviceTips_00
    {
        get
        {
            return m_NewIfNoviceTips_00;
        }
        set
        {
            m_NewIfNoviceTips_00 = value;
        }
    }

    public int V_NewIfNoviceTips_000
    {
        get
        {
            return m_NewIfNoviceTips_000;
        }
        set
        {
            m_NewIfNoviceTips_000 = value;
        }
    }

    public int V_NewIfNoviceTips_1
    {
        get
        {
            return m_NewIfNoviceTips_1;
        }
        set
        {
            m_NewIfNoviceTips_1 = value;
        }
    }

    public int V_NewIfNoviceTips_2
    {
        get
        {
            return m_NewIfNoviceTips_2;
        }
        set
        {
            m_NewIfNoviceTips_2 = value;
        }
    }

    public int V_NewIfNoviceTips_3
    {
        get
        {
            return m_NewIfNoviceTips_3;
        }
        set
        {
            m_NewIfNoviceTips_3 = value;
        }
    }

    public int V_NewIfNoviceTips_4
    {
        get
        {
            return m_NewIfNoviceTips_4;
        }
        set
        {
            m_NewIfNoviceTips_4 = value;
        }
    }

    public int V_NewIfNoviceTips_5
    {
        get
        {
            return m_NewIfNoviceTips_5;
        }
        set
        {
            m_NewIfNoviceTips_5 = value;
        }
    }

    public int V_NewIfNoviceTips_6
    {
        get
        {
            return m_NewIfNoviceTips_6;
        }
        set
        {
            m_NewIfNoviceTips_6 = value;
        }
    }

    public int V_NewIfNoviceTips_7
    {
        get
        {
            return m_NewIfNoviceTips_7;
        }
        set
        {
            m_NewIfNoviceTips_7 = value;
        }
    }

    public int V_NewIfNoviceTips_8
    {
        get
        {
            return m_NewIfNoviceTips_8;
        }
        set
        {
            m_NewIfNoviceTips_8 = value;
        }
    }

    public int V_NewIfNoviceTips_9
    {
        get
        {
            return m_NewIfNoviceTips_9;
        }
        set
        {
            m_NewIfNoviceTips_9 = value;
        }
    }

    public int V_NewIfNoviceTips_10
    {
        get
        {
            return m_NewIfNoviceTips_10;
        }
        set
        {
            m_NewIfNoviceTips_10 = value;
        }
    }

    public int V_NewIfNoviceTips_11
    {
        get
        {
            return m_NewIfNoviceTips_11;
        }
        set
        {
            m_NewIfNoviceTips_11 = value;
        }
    }

    public bool V_IfFirstPurch
    {
        get
        {
            return m_IfFirstPurch;
        }
        set
        {
            m_IfFirstPurch = value;
        }
    }

    public float V_Rate
    {
        get
        {
            return m_Rate;
        }
        set
        {
            m_Rate = value;
        }
    }

    public float V_RateFirst
    {
        get
        {
            return m_RateFirst;
        }
        set
        {
            m_RateFirst = value;
        }
    }

    public FirstPurchInfo V_PurchInfo
    {
        get
        {
            return m_PurchInfo;
        }
        set
        {
            m_PurchInfo = value;
        }
    }

    public bool V_isAllRankOk
    {
        get
        {
            return m_isAllRankOk;

        }
        set
        {
            m_isAllRankOk = value;
        }
    }

    public string V_RateAward
    {
        get
        {
            return m_RateAward;
        }
        set
        {
            m_RateAward = value;
        }
    }

    /// <summary>
    /// Gets the start facebook bonus.
    /// </summary>
    public void F_StartFacebookBonus()
    {
        // Posts "fb" with the bid held by the phone helper; StartFacebookBonus_CallBackEff handles
        // the reply.
        Hashtable Parameter = new Hashtable();
        Parameter.Add("bid", m_ControlMgr.m_PhoneHelper.FacebookBonusBid);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("fb", Parameter, StartFacebookBonus_CallBackEff, true);
    }

    /// <summary>
    /// Reads coins, bid and desc from root/result and raises FacebookBonusEvent with "0"; with no
    /// result node it raises "1". If the result node lacks one of those attributes, the lookup
    /// returns null and the .Value access throws.
    /// </summary>
    private void StartFacebookBonus_CallBackEff(string xml)
    {
        Debug.Log("StartFacebookBonus_CallBackEff:" + xml);
        
        // Replaces the shared document. LoadXml throws XmlException on malformed text.
        m_xmlDoc.LoadXml(xml);

        XmlNode cur = m_xmlDoc.SelectSingleNode("root/result");
        if (cur != null)
        {
            m_FacebookBonusCoins = cur.Attributes["coins"].Value;
            m_FacebookBonusBid = cur.Attributes["bid"].Value;
            m_FacebookBonusDesc = cur.Attributes["desc"].Value;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "0", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "1", null);
        }
    }

    /// <summary>
    /// Second step of the bonus: it must follow a successful F_StartFacebookBonus, because it sends
    /// back the bid stored from that reply.
    /// </summary>
    public void F_GetFacebookBonus()
    {
        Hashtable Parameter = new Hashtable();
        Parameter.Add("bid", m_FacebookBonusBid);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getfb", Parameter, GetFacebookBonus_CallBackEff, true);
    }

    private void GetFacebookBonus_CallBackEff(string xml)
    {
        Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);

        m_xmlDoc.LoadXml(xml);

        XmlNode cur = m_xmlDoc.SelectSingleNode("root/result");
        if (cur != null)
        {
            // When suc is "true", the gold is stored and "2" is raised. Any other value, or no
            // result node, raises "3".
            if (cur.Attributes["suc"].Value == "true")
            {
                m_FacebookBonusAddCoins = long.Parse(cur.Attributes["gold"].Value);
                //用户现在的总金币--需要加入到客户端
                long tempPlayerPoint = long.Parse(cur.Attributes["plg"].Value);

                // This expects an object named Camera in the scene: GameObject.Find returns null
                // without one, and the GetComponent call then throws. The player's point total is
                // set only when that camera carries a GameView.
                if (GameObject.Find("Camera").GetComponent<GameView>() != null)
                {
                    Debug.Log("当前是游戏场景");

                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(tempPlayerPoint);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "2", null);
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "3", null);
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "3", null);
        }
    }

    /// <summary>
    /// Remembers the requested ranking type so AllPlayerRank_CallBack1 can drop replies meant for
    /// another type.
    /// </summary>
    public void F_GetAllPlayerRank(int index)//排名信息相关
    {
        m_RankIndex = index;
        Hashtable Parameter = new Hashtable();
        Parameter.Add("type", index.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("ranking", Parameter, AllPlayerRank_CallBack1, true);
    }

    private void AllPlayerRank_CallBack1(string xml)
    {
        Debuger.Log("ranking:" + xml);
        m_xmlDoc.LoadXml(xml);
        string temp = string.Empty;

        // Only a week node with a leftTime attribute is checked against the requested type. A
        // reply with no such node passes straight on to the tables.
        XmlNode cur = m_xmlDoc.SelectSingleNode("root/week");
        if (cur != null && cur.Attributes["leftTime"] != null)
        {
            // A week node of another type belongs to a different request. The method returns
            // before touching any table and does not raise AllRankOk.
            if (int.Parse(cur.Attributes["type"].Value) != m_RankIndex)
            {
                return;
            }
            m_WeekRankTime = int.Parse(cur.Attributes["leftTime"].Value);
        }

        cur = m_xmlDoc.SelectSingleNode("root/month");
        if (cur != null && cur.Attributes["leftTime"] != null)
        {
            m_MonthRankTime = int.Parse(cur.Attributes["leftTime"].Value);
        }

        // Rows of the all-time table. Each reply clears the table, but the self-row object is
        // reused and keeps its old values when a reply has no row marked myself.
        XmlNodeList rankList = m_xmlDoc.SelectNodes("root/all/r");

        if (rankList != null)
        {
            m_RankLv.Clear();
            int x = rankList.Count;
            // Keys are the 1-based position in the node list, not the rank attribute, and the self
            // row uses up a position. Example: rows A, myself, B give key "1" for A and "3" for B,
            // so F_GetRankByIndex("2") logs and returns null.
            for (int i = 0; i < x; i++)
            {
                if (rankList[i].Attributes["myself"] != null)
                {
                    m_RankLvSelf.Index = rankList[i].Attributes["rank"].Value;
                    m_RankLvSelf.FBId = rankList[i].Attributes["fb"].Value;
                    // The score is parsed as long and formatted with N0, so 1234567 becomes
                    // "1,234,567" under a culture that groups with commas. A bonus outside int
                    // range makes int.Parse throw.
                    temp = long.Parse(rankList[i].Attributes["score"].Value).ToString("n0");
                    m_RankLvSelf.info = temp;
                    m_RankLvSelf.Nick = rankList[i].Attributes["p_name"].Value;
                    if (rankList[i].Attributes["bonus"] != null && rankList[i].Attributes["bonus"].Value != string.Empty)
                    {
                        m_RankLvSelf.bonus = int.Parse(rankList[i].Attributes["bonus"].Value).ToString("n0");
                    }
                    else
                    {
                        m_RankLvSelf.bonus = string.Empty;
                    }

                    if (rankList[i].Attributes["desc"] != null)
                    {
                        m_RankLvSelf.desc = rankList[i].Attributes["desc"].Value;
                    }
                    else
                    {
                        m_RankLvSelf.desc = string.Empty;
                    }
                }
                else
                {
                    RankInfo tt = new RankInfo();

                    tt.Index = rankList[i].Attributes["rank"].Value;
                    tt.FBId = rankList[i].Attributes["fb"].Value;
                    temp = long.Parse(rankList[i].Attributes["score"].Value).ToString("n0");
                    tt.info = temp;
                    tt.Nick = rankList[i].Attributes["p_name"].Value;
                    if (rankList[i].Attributes["bonus"] != null && rankList[i].Attributes["bonus"].Value != string.Empty)
                    {
                        tt.bonus = int.Parse(rankList[i].Attributes["bonus"].Value).ToString("n0");
                    }
                    else
                    {
                        tt.bonus = string.Empty;
                    }

                    if (m_RankLv.ContainsKey((i + 1).ToString()))
                    {
                        Debug.LogError("用户排名信息里面已经有对应排名了");
                        continue;
                    }

                    m_RankLv.Add((i + 1).ToString(), tt);
                }
            }
        }

        // The month table is parsed the same way into m_MonthRankLv and its own self row.
        rankList = m_xmlDoc.SelectNodes("root/month/r");

        if (rankList != null)
        {
            m_MonthRankLv.Clear();
            int x = rankList.Count;
            for (int i = 0; i < x; i++)
            {
                if (rankList[i].Attributes["myself"] != null)
                {
                    m_MonthRankLvSelf.Index = rankList[i].Attributes["rank"].Value;
                    m_MonthRankLvSelf.FBId = rankList[i].Attributes["fb"].Value;
                    temp = long.Parse(rankList[i].Attributes["score"].Value).ToString("n0");
                    m_MonthRankLvSelf.info = temp;
                    m_MonthRankLvSelf.Nick = rankList[i].Attributes["p_name"].Value;
                    if (rankList[i].Attributes["bonus"] != null && rankList[i].Attributes["bonus"].Value != string.Empty)
                    {
                        m_MonthRankLvSelf.bonus = int.Parse(rankList[i].Attributes["bonus"].Value).ToString("n0");
                    }
                    else
                    {
                        m_MonthRankLvSelf.bonus = string.Empty;
                    }

                    if (rankList[i].Attributes["desc"] != null)
                    {
                        m_MonthRankLvSelf.desc = rankList[i].Attributes["desc"].Value;
                    }
                    else
                    {
                        m_MonthRankLvSelf.desc = string.Empty;
                    }
                }
                else
                {
                    RankInfo tt = new RankInfo();

                    tt.Index = rankList[i].Attributes["rank"].Value;
                    tt.FBId = rankList[i].Attributes["fb"].Value;
                    temp = long.Parse(rankList[i].Attributes["score"].Value).ToString("n0");
                    tt.info = temp;
                    tt.Nick = rankList[i].Attributes["p_name"].Value;
                    if (rankList[i].Attributes["bonus"] != null && rankList[i].Attributes["bonus"].Value != string.Empty)
                    {
                        tt.bonus = int.Parse(rankList[i].Attributes["bonus"].Value).ToString("n0");
                    }
                    else
                    {
                        tt.bonus = string.Empty;
                    }

                    if (m_MonthRankLv.ContainsKey((i + 1).ToString()))
                    {
                        Debug.LogError("用户排名信息里面已经有对应排名了");
                        continue;
                    }

                    m_MonthRankLv.Add((i + 1).ToString(), tt);
                }
            }
        }

        // The week table follows the same pattern into m_WeekRankLv.
        rankList = m_xmlDoc.SelectNodes("root/week/r");

        if (rankList != null)
        {
            m_WeekRankLv.Clear();
            int x = rankList.Count;
            for (int i = 0; i < x; i++)
            {
                if (rankList[i].Attributes["myself"] != null)
                {
                    m_WeekRankLvSelf.Index = rankList[i].Attributes["rank"].Value;
                    m_WeekRankLvSelf.FBId = rankList[i].Attributes["fb"].Value;
                    temp = long.Parse(rankList[i].Attributes["score"].Value).ToString("n0");
                    m_WeekRankLvSelf.info = temp;
                    m_WeekRankLvSelf.Nick = rankList[i].Attributes["p_name"].Value;
                    if (rankList[i].Attributes["bonus"] != null && rankList[i].Attributes["bonus"].Value != string.Empty)
                    {
                        m_WeekRankLvSelf.bonus = int.Parse(rankList[i].Attributes["bonus"].Value).ToString("n0");
                    }
                    else
                    {
                        m_WeekRankLvSelf.bonus = string.Empty;
                    }

                    if (rankList[i].Attributes["desc"] != null)
                    {
                        m_WeekRankLvSelf.desc = rankList[i].Attributes["desc"].Value;
                    }
                    else
                    {
                        m_WeekRankLvSelf.desc = string.Empty;
                    }
                }
                else
                {
                    RankInfo tt = new RankInfo();

                    tt.Index = rankList[i].Attributes["rank"].Value;
                    tt.FBId = rankList[i].Attributes["fb"].Value;
                    temp = long.Parse(rankList[i].Attributes["score"].Value).ToString("n0");
                    tt.info = temp;
                    tt.Nick = rankList[i].Attributes["p_name"].Value;
                    if (rankList[i].Attributes["bonus"] != null && rankList[i].Attributes["bonus"].Value != string.Empty)
                    {
                        tt.bonus = int.Parse(rankList[i].Attributes["bonus"].Value).ToString("n0");
                    }
                    else
                    {
                        tt.bonus = string.Empty;
                    }

                    if (m_WeekRankLv.ContainsKey((i + 1).ToString()))
                    {
                        Debug.LogError("用户排名信息里面已经有对应排名了");
                        continue;
                    }

                    m_WeekRankLv.Add((i + 1).ToString(), tt);
                }
            }
        }

        // Raised only after all three tables have been rebuilt from one reply.
        m_isAllRankOk = true;

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllRankOk, null, null);
    }

    /// <summary>
    /// Looks up a row by its position key as text, for example "1". Returns null when the position
    /// is absent or was used by the self row.
    /// </summary>
    public RankInfo F_GetRankByIndex(string index)
    {
        if (m_RankLv.ContainsKey(index))
        {
            return m_RankLv[index];
        }

        Debug.LogError("玩家排名没有指定序号，序号为：" + index);
        return null;
    }

    /// <summary>
    /// Returns the shared self-row object, so callers see later updates through the same reference.
    /// </summary>
    public RankInfo F_GetRankByIndexSelf()
    {
        return m_RankLvSelf;
    }



    public RankInfo F_GetMonthRankByIndex(string index)
    {
        if (m_MonthRankLv.ContainsKey(index))
        {
            return m_MonthRankLv[index];
        }

        Debug.LogError("玩家排名没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetMonthRankByIndexSelf()
    {
        return m_MonthRankLvSelf;
    }

    public RankInfo F_GetWeekRankByIndex(string index)
    {
        if (m_WeekRankLv.ContainsKey(index))
        {
            return m_WeekRankLv[index];
        }

        Debug.LogError("玩家排名没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetWeekRankByIndexSelf()
    {
        return m_WeekRankLvSelf;
    }


    /// <summary>
    /// The win, ratio and contest getters work the same way: a string position key, and a logged
    /// null when it is missing.
    /// </summary>
    public RankInfo F_GetWinByIndex(string index)
    {
        if (m_RankWin.ContainsKey(index))
        {
            return m_RankWin[index];
        }

        Debug.LogError("赢取金额没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetWinByIndexSelf()
    {
        return m_RankWinSelf;
    }

    public RankInfo F_GetMonthWinByIndex(string index)
    {
        if (m_MonthRankWin.ContainsKey(index))
        {
            return m_MonthRankWin[index];
        }

        Debug.LogError("赢取金额没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetMonthWinByIndexSelf()
    {
        return m_RankWinSelf;
    }

    public RankInfo F_GetWeekWinByIndex(string index)
    {
        if (m_WeekRankWin.ContainsKey(index))
        {
            return m_WeekRankWin[index];
        }

        Debug.LogError("赢取金额没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetWeekWinByIndexSelf()//本周排行榜
    {
        return m_RankWinSelf;
    }





    public RankInfo F_GetRatioByIndex(string index)
    {
        if (m_RankRatio.ContainsKey(index))
        {
            return m_RankRatio[index];
        }

        Debug.LogError("赢取比例没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetRatioByIndexSelf()
    {
        return m_RankRatioSelf;
    }

    public RankInfo F_GetMonthRatioByIndex(string index)
    {
        if (m_MonthRankRatio.ContainsKey(index))
        {
            return m_MonthRankRatio[index];
        }

        Debug.LogError("赢取比例没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetMonthRatioByIndexSelf()
    {
        return m_MonthRankRatioSelf;
    }

    public RankInfo F_GetWeekRatioByIndex(string index)
    {
        if (m_WeekRankRatio.ContainsKey(index))
        {
            return m_WeekRankRatio[index];
        }

        Debug.LogError("赢取比例没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetWeekRatioByIndexSelf()//本周排行榜
    {
        return m_WeekRankRatioSelf;
    }




    public RankInfo F_GetContByIndex(string index)
    {
        if (m_RankCont.ContainsKey(index))
        {
            return m_RankCont[index];
        }

        Debug.LogError("比赛赢取没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetContByIndexSelf()
    {
        return m_RankContSelf;
    }

    public RankInfo F_GetMonthContByIndex(string index)
    {
        if (m_MonthRankCont.ContainsKey(index))
        {
            return m_MonthRankCont[index];
        }

        Debug.LogError("比赛赢取没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetMonthContByIndexSelf()
    {
        return m_MonthRankContSelf;
    }

    public RankInfo F_GetWeekContByIndex(string index)
    {
        if (m_WeekRankCont.ContainsKey(index))
        {
            return m_WeekRankCont[index];
        }

        Debug.LogError("比赛赢取没有指定序号，序号为：" + index);
        return null;
    }

    public RankInfo F_GetWeekContByIndexSelf()
    {
        return m_WeekRankContSelf;
    }






    //-------------新闻信息相关-----------------
    public void F_GetAllNews()
    {
        // Requests news only when at least m_differNewTicks, 30 minutes, have passed since the
        // last parsed reply. Calls inside that window do nothing and raise no event, so the old
        // m_NewInfo stays in use.
        if ((DateTime.Now.Ticks - m_LastNewTicks) >= m_differNewTicks)
        {
            NetManager.RequestCallbackStringTable newCallbackDelg = new NetManager.RequestCallbackStringTable(newInfo_CallBack);
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getNews", null, newCallbackDelg, true);
        }
    }

    /// <summary>
    /// Rebuilds m_NewInfo keyed by each node's index attribute. A repeated index makes
    /// Dictionary.Add throw ArgumentException partway through.
    /// </summary>
    public void newInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList newList = m_xmlDoc.SelectNodes("root/news");

        if (newList != null)
        {
            m_NewInfo.Clear();
            for (int i = 0; i < newList.Count; i++)
            {
                Debuger.Log("news" + newList[i].OuterXml);

                NewInfo tempInfo = new NewInfo();
                tempInfo.Index = int.Parse(newList[i].Attributes["index"].Value);
                tempInfo.title = newList[i].Attributes["title"].Value;
                // Turns the two characters backslash and n sent by the server into real line
                // breaks.
                tempInfo.info = newList[i].Attributes["msg"].Value.Replace("\\n", "\n");
                tempInfo.IsNew = int.Parse(newList[i].Attributes["stu"].Value);
                if (newList[i].Attributes["time"] != null)
                {
                    tempInfo.NewsTime = newList[i].Attributes["time"].Value;
                }
                else
                {
                    tempInfo.NewsTime = "0_0_0_0_0_0";
                }

                // A node with href gets a button whose label is read from the hreft attribute.
                if (newList[i].Attributes["href"] != null)
                {
                    tempInfo.HasBtn = true;
                    tempInfo.BtnName = newList[i].Attributes["hreft"].Value;
                    tempInfo.Url = newList[i].Attributes["href"].Value;
                }
                else
                {
                    tempInfo.HasBtn = false;
                }


                m_NewInfo.Add(tempInfo.Index, tempInfo);
            }

            // Only a parsed reply restarts the 30-minute window.
            m_LastNewTicks = DateTime.Now.Ticks;
        }

        // AllNewsOk is raised even when the reply held no news nodes.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllNewsOk, null, null);
    }

    /// <summary>
    /// Takes a zero-based index and looks it up as index + 1, so it assumes server indexes start at
    /// 1 and have no gaps.
    /// </summary>
    public NewInfo F_GetNewByIndex(int index)
    {
        if (m_NewInfo.ContainsKey(index + 1))
        {
            return m_NewInfo[(index + 1)];
        }
        Debug.LogError("新闻没有指定序号，序号为：" + (index + 1));
        return null;
    }

    /// <summary>
    /// True when any stored item has a stu value of 0.
    /// </summary>
    public bool F_IsHasNewsInToday()
    {
        foreach (KeyValuePair<int, NewInfo> tInfo in m_NewInfo)
        {
            if (tInfo.Value.IsNew == 0)
            {
                return true;
            }
        }
        return false;
    }

    //-------------宣传信息相关-----------------
    public void Propaganda_CallBack(string xml)
    {
        // Called from PreferentialInfo_CallBack with the propagandas fragment, whose root element
        // is propagandas, so the path below starts there.
        m_xmlDoc.LoadXml(xml);

        XmlNodeList propagandaList = m_xmlDoc.SelectNodes("propagandas/propaganda");

        if (propagandaList != null)
        {
            // Marks a change when ids were dropped or a new id appeared; this method never clears
            // the flag. Example: stored a, b, c with incoming a, b is a change because 3 > 2,
            // while stored a, b with incoming b, a is not.
            if (m_PropagandaIds.Count > propagandaList.Count)
            {
                m_IfChangePropaganda = true;
            }
            else
            {
                for (int i = 0; i < propagandaList.Count; i++)
                {
                    if (!m_PropagandaIds.Contains(propagandaList[i].Attributes["id"].Value))
                    {
                        m_IfChangePropaganda = true;
                        break;
                    }
                }
            }

            m_PropagandaIds.Clear();
            m_PropagandaInfo.Clear();
            // Rebuilds both collections keyed by the sort attribute. On a repeated sort value, the
            // first entry stays and the later one is only logged.
            for (int i = 0; i < propagandaList.Count; i++)
            {
                PropagandaInfo tempInfo = new PropagandaInfo();
                tempInfo.Id = propagandaList[i].Attributes["id"].Value;
                tempInfo.index = int.Parse(propagandaList[i].Attributes["sort"].Value);
                tempInfo.type = int.Parse(propagandaList[i].Attributes["type"].Value);
                tempInfo.PropagandaImg = propagandaList[i].Attributes["image"].Value;
                tempInfo.PropagandaValue = propagandaList[i].Attributes["value"].Value;


                if (m_PropagandaInfo.ContainsKey(tempInfo.index))
                {
                    Debug.LogError("已经存在相同序号的宣传框，序号为：" + tempInfo.index);
                }
                else
                {
                    m_PropagandaInfo.Add(tempInfo.index, tempInfo);
                }

                if (!m_PropagandaIds.Contains(tempInfo.Id))
                {
                    m_PropagandaIds.Add(tempInfo.Id);
                }
            }
        }

    }

    /// <summary>
    /// Takes a zero-based index and looks it up as sort value index + 1; logs and returns null when
    /// absent.
    /// </summary>
    public PropagandaInfo F_GetPropagandaByIndex(int index)
    {
        if (m_PropagandaInfo.ContainsKey(index + 1))
        {
            return m_PropagandaInfo[(index + 1)];
        }
        Debug.LogError("没有找到指定宣传框信息，序号为：" + index);
        return null;
    }

    //--------------------------比赛特惠之狂欢好礼--------------
    public static ActivityInfo2 m_RActiveInfo = new ActivityInfo2();

    /// <summary>
    /// Posts "rAct" with the caller's parameters. The result goes into m_RActiveInfo, which is
    /// static, so every SettingDB instance shares the same random offer.
    /// </summary>
    public void F_GetRandomAct(Hashtable Parameter)
    {
        NetManager.RequestCallbackStringTable AllActivityCallbackDelg = new NetManager.RequestCallbackStringTable(GetRandomActInfo_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("rAct", Parameter, AllActivityCallbackDelg, true);
    }

    /// <summary>
    /// 此处为避免切换模式onrestart报错需要，重新进入游戏获取随机特惠不会回调
    /// </summary>
    public bool StopRandomCallBack = false;

    /// <summary>
    /// When StopRandomCallBack is set, the next reply is dropped and the flag cleared, so setting
    /// it once suppresses exactly one reply.
    /// </summary>
    public void GetRandomActInfo_CallBack(string xml)
    {
        if (StopRandomCallBack)
        {
            StopRandomCallBack =false;
            return;
        }
        m_xmlDoc.LoadXml(xml);

        XmlNode cur = m_xmlDoc.SelectSingleNode("root/activity");
        // With no activity node, the type is reset to 0 and no event is raised.
        if (cur != null)
        {
            Debuger.Log("活动信息：" + cur.OuterXml);

            m_RActiveInfo.Id = cur.Attributes["id"].Value;
            m_RActiveInfo.type = int.Parse(cur.Attributes["type"].Value);
            string value = cur.Attributes["value"].Value;//活动内容
            m_RActiveInfo.ActiveImgAdd = cur.Attributes["bg"].Value;
            m_RActiveInfo.GotoImgAdd = cur.Attributes["btn"].Value;
            m_RActiveInfo.CloseImgAdd = cur.Attributes["close"].Value;
            string[] tempInfo;
            string inf = cur.Attributes["btnp"].Value;
            string[] tt = inf.Split(',');
            // The four comma numbers are reordered: the third and fourth become x and y, the first
            // two become z and w. Example: "10,20,300,40" gives (300, 40, 10, 20).
            m_RActiveInfo.GotoInfo = new Vector4(int.Parse(tt[2]), int.Parse(tt[3]), int.Parse(tt[0]), int.Parse(tt[1]));
            inf = cur.Attributes["closep"].Value;
            tt = inf.Split(',');
            m_RActiveInfo.CloseInfo = new Vector4(int.Parse(tt[2]), int.Parse(tt[3]), int.Parse(tt[0]), int.Parse(tt[1]));
            inf = cur.Attributes["p1"].Value;
            tt = inf.Split(',');
            m_RActiveInfo.CoinsInfo = new Vector4(int.Parse(tt[2]), int.Parse(tt[3]), int.Parse(tt[0]), int.Parse(tt[1]));
            inf = cur.Attributes["p2"].Value;
            tt = inf.Split(',');
            m_RActiveInfo.PriceInfo = new Vector4(int.Parse(tt[2]), int.Parse(tt[3]), int.Parse(tt[0]), int.Parse(tt[1]));

            // The layout of value depends on type: 1 is "pid_price_coins", 2 is "price_coins", 3
            // is a comma list for the day pay bonus, 4 is the coins alone and 5 is "coins_a,b,c".
            // Example: type 5 with "5000_100,200" sets Coins to "5000" and the day bonus entries
            // to "100" and "200". Other types leave these fields as the previous reply set them.
            switch (m_RActiveInfo.type)
            {
                case 1:
                    tempInfo = value.Split('_');
                    m_RActiveInfo.Pid = tempInfo[0];
                    m_RActiveInfo.Price = tempInfo[1];
                    m_RActiveInfo.Coins = tempInfo[2];
                    break;
                case 2:
                    tempInfo = value.Split('_');
                    m_RActiveInfo.Price = tempInfo[0];
                    m_RActiveInfo.Coins = tempInfo[1];
                    break;
                case 3:
                    m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Clear();
                    tempInfo = value.Split(',');
                    foreach (string info in tempInfo)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Add(info);
                    }
                    break;
                case 4:
                    m_RActiveInfo.Coins = value;
                    break;

                case 5:
                    m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Clear();
                    m_RActiveInfo.Coins = value.Split('_')[0];
                    tempInfo = value.Split('_')[1].Split(',');
                    foreach (string info in tempInfo)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Add(info);
                    }
                    break;
            }
            // ActiveOk2 is raised for every parsed activity node, whatever its type.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk2, null, null);
        }
        else
        {
            m_RActiveInfo.type = 0;
        }
    }
    //--------------------------比赛特惠之狂欢好礼--------------


    public void F_GetAllPreferential()
    {
        // Posts "getActivities"; unlike the other requests here, it passes false as the last
        // argument.
        NetManager.RequestCallbackStringTable PreferentialCallbackDelg = new NetManager.RequestCallbackStringTable(PreferentialInfo_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getActivities", null, PreferentialCallbackDelg, false);
    }

    /// <summary>
    /// Rebuilds the activities, the effect values and the eid index from root/activity, then
    /// forwards the nested ctrls and propagandas nodes, and raises ActiveOk last.
    /// </summary>
    public void PreferentialInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList PreferentialList = m_xmlDoc.SelectNodes("root/activity");

        if (PreferentialList != null)
        {
            m_ActiveInfo.Clear();
            m_ActiveEff.Clear();
            m_ActiveEidIndex.Clear();
            // Activities are keyed by their 1-based position in the reply, not by their index
            // attribute.
            int tcount = 1;
            for (int i = 0; i < PreferentialList.Count; i++)
            {
                ActivityInfo tempInfo = new ActivityInfo();

                Debuger.Log("活动信息：" + PreferentialList[i].OuterXml);

                tempInfo.Id = PreferentialList[i].Attributes["eid"].Value;
                tempInfo.index = int.Parse(PreferentialList[i].Attributes["index"].Value);
                tempInfo.type = int.Parse(PreferentialList[i].Attributes["type"].Value);
                tempInfo.ActiveImgAdd = PreferentialList[i].Attributes["img"].Value;
                tempInfo.GotoImgAdd = PreferentialList[i].Attributes["btnbg"].Value;
                tempInfo.CloseImgAdd = PreferentialList[i].Attributes["closebg"].Value;

                // A missing rate or rateF defaults to 1.
                if (PreferentialList[i].Attributes["rate"] != null)
                {
                    tempInfo.Rate = float.Parse(PreferentialList[i].Attributes["rate"].Value);
                }
                else
                {
                    tempInfo.Rate = 1f;
                }

                if (PreferentialList[i].Attributes["rateF"] != null)
                {
                    tempInfo.RateFirst = float.Parse(PreferentialList[i].Attributes["rateF"].Value);
                }
                else
                {
                    tempInfo.RateFirst = 1f;
                }


                if (PreferentialList[i].Attributes["href"] != null)
                {
                    tempInfo.GotoUrl = PreferentialList[i].Attributes["href"].Value;
                }
                else
                {
                    tempInfo.GotoUrl = string.Empty;
                }


                string inf = PreferentialList[i].Attributes["btn"].Value;
                string[] tt = inf.Split(',');
                // btn and close use the same reordering as the random offer: the third and fourth
                // numbers become x and y.
                tempInfo.GotoInfo = new Vector4(int.Parse(tt[2]), int.Parse(tt[3]), int.Parse(tt[0]), int.Parse(tt[1]));
                inf = PreferentialList[i].Attributes["close"].Value;
                tt = inf.Split(',');
                tempInfo.CloseInfo = new Vector4(int.Parse(tt[2]), int.Parse(tt[3]), int.Parse(tt[0]), int.Parse(tt[1]));



                // Only type 0 reads btnType, pid and gold; every other type gets -1 and empty
                // strings.
                if ((tempInfo.type == 0))
                {
                    if (PreferentialList[i].Attributes["btnType"] != null)
                    {
                        tempInfo.BtnType = int.Parse(PreferentialList[i].Attributes["btnType"].Value);
                    }
                    else
                    {
                        tempInfo.BtnType = -1;
                    }

                    if (PreferentialList[i].Attributes["pid"] != null)
                    {
                        tempInfo.Pid = PreferentialList[i].Attributes["pid"].Value;
                    }
                    else
                    {
                        tempInfo.Pid = string.Empty;
                    }

                    if (PreferentialList[i].Attributes["gold"] != null)
                    {
                        tempInfo.Gold = PreferentialList[i].Attributes["gold"].Value;
                    }
                    else
                    {
                        tempInfo.Gold = string.Empty;
                    }
                }
                else
                {
                    tempInfo.BtnType = -1;
                    tempInfo.Pid = string.Empty;
                    tempInfo.Gold = string.Empty;
                }

                // eventValues holds "type_value" pairs split by ';'. Example: "3_600;8_2" adds 3
                // and 8 to ActType and stores "600" and "2". An effect type already taken by an
                // earlier activity in the same reply is skipped for this one, and items without
                // '_' are ignored.
                if (PreferentialList[i].Attributes["eventValues"] != null)
                {
                    string[] PreferentialInfo = PreferentialList[i].Attributes["eventValues"].Value.Split(';');

                    foreach (string ac in PreferentialInfo)
                    {
                        string[] temp = ac.Split('_');
                        if (temp.Length >= 2)
                        {

                            if (m_ActiveEff.ContainsKey(int.Parse (temp[0])))
                            {
                                Debuger.LogError("已经存在相同序号的活动，序号为：" + temp[0]);
                                continue;
                            }

                            //将所有相同活动型的添加到ActInfo中
                            tempInfo.ActType.Add(int.Parse(temp[0]));
                            m_ActiveEff.Add(int.Parse (temp[0]), temp[1]);
                        }
                    }
                }


                //限时购买
                if (PreferentialList[i].Attributes["coins"] != null)
                {
                    tempInfo.TimeCoins = PreferentialList[i].Attributes["coins"].Value;
                }
                else
                {
                    tempInfo.TimeCoins = string.Empty;
                }

                if (PreferentialList[i].Attributes["price"] != null)
                {
                    tempInfo.TimePrice = PreferentialList[i].Attributes["price"].Value;
                }
                else
                {
                    tempInfo.TimePrice = string.Empty;
                }

                if (PreferentialList[i].Attributes["time"] != null)
                {
                    tempInfo.CountTime = int.Parse(PreferentialList[i].Attributes["time"].Value);
                }
                else
                {
                    tempInfo.CountTime = 0;
                }

                // A missing or empty timepos gives the (99999, 99999) value; otherwise it reads
                // two comma numbers.
                if (PreferentialList[i].Attributes["timepos"] != null)
                {
                    if (PreferentialList[i].Attributes["timepos"].Value == string.Empty)
                    {
                        tempInfo.TimePos = new Vector2 (99999f, 99999f);
                    }
                    else
                    {
                        inf = PreferentialList[i].Attributes["timepos"].Value;
                        tt = inf.Split(',');
                        tempInfo.TimePos = new Vector2(int.Parse(tt[0]), int.Parse(tt[1]));
                    }
                }
                else
                {
                    tempInfo.TimePos = new Vector2 (99999f, 99999f);
                }


                // Types 3, 8 and 9 must carry proid; without it the .Value access throws.
                if (tempInfo.type == 3 || tempInfo.type == 8 || tempInfo.type == 9) //---直购
                {
                    tempInfo.info = PreferentialList[i].Attributes["proid"].Value;
                }


                if (m_ActiveInfo.ContainsKey(tcount))
                {
                    Debug.LogError("已经存在相同序号的活动，序号为：" + tcount);
                }
                else
                {
                    m_ActiveInfo.Add(tcount, tempInfo);
                }

                // Maps the numeric eid to the position key. A non-numeric eid makes int.Parse
                // throw.
                if (m_ActiveEidIndex.ContainsKey(int.Parse(tempInfo.Id)))
                {
                    Debug.LogError("已经存在相同eid" + tempInfo.Id);
                }
                else
                {
                    m_ActiveEidIndex.Add(int.Parse (tempInfo.Id), tcount);
                }

                tcount++;
            }
        }

        // The ctrls node is passed as a string, so the next query still runs on the full reply.
        XmlNode cur = m_xmlDoc.SelectSingleNode("root/ctrls");
        if (cur != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(cur.OuterXml, false);
        }

        // Propaganda_CallBack reloads m_xmlDoc with this fragment only, so it must stay the last
        // use of the full document in this method.
        cur = m_xmlDoc.SelectSingleNode("root/propagandas");
        if (cur != null)
        {
            Propaganda_CallBack(cur.OuterXml);
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk, null, null);
    }

    /// <summary>
    /// Returns the 1-based position key for an eid, or -1. F_GetActiveByIndex expects a zero-based
    /// index and adds one itself.
    /// </summary>
    public int F_GetActiveByEidIndex(int eid)
    {
        if (m_ActiveEidIndex.ContainsKey(eid))
        {
            return m_ActiveEidIndex[eid];
        }
        Debuger.LogError("没有找到指定活动信息Eid，序号为：" + eid);
        return -1;
    }

    /// <summary>
    /// Takes a zero-based index over the 1-based position keys; logs and returns null when absent.
    /// </summary>
    public ActivityInfo F_GetActiveByIndex(int index)
    {
        if (m_ActiveInfo.ContainsKey(index + 1))
        {
            return m_ActiveInfo[index + 1];
        }
        Debuger.LogError("没有找到指定活动信息，序号为：" + index);
        return null;
    }
    /// <summary>
    /// Parses the stored effect value as int, so a non-numeric value throws. Returns -1 when the
    /// type is absent.
    /// </summary>
    public int F_GetActiveEff(int index)
    {

        if (m_ActiveEff.ContainsKey(index))
        {
            return int.Parse(m_ActiveEff[index]);
        }

        return -1;
    }

    /// <summary>
    /// Returns the raw effect text, or an empty string when the type is absent.
    /// </summary>
    public string F_GetActiveEffString(int index)
    {
        if (m_ActiveEff.ContainsKey(index))
        {
            return m_ActiveEff[index];
        }

        return string.Empty;
    }

    //-------------余额不足服务端信息相关-----------------
    public void NotEnoughCoinsInfo_CallBack(string xml)
    {
        // Reads every root/event node. With several nodes, the last one's flag and isAd win.
        m_xmlDoc.LoadXml(xml);
        Debuger.Log(xml);
        XmlNodeList NotEnoughCoinsList = m_xmlDoc.SelectNodes("root/event");

        if (NotEnoughCoinsList != null)
        {
            for (int i = 0; i < NotEnoughCoinsList.Count; i++)
            {
                m_notEnoughCoinsInfo.ifShopFirst = int.Parse(NotEnoughCoinsList[i].Attributes["flag"].Value);
                m_ifShopFirst = m_notEnoughCoinsInfo.ifShopFirst;

                if (NotEnoughCoinsList[i].Attributes["isAd"] != null)
                {
                    m_notEnoughCoinsInfo.IfAd = (int.Parse(NotEnoughCoinsList[i].Attributes["isAd"].Value) == 1);
                    m_IfAd = m_notEnoughCoinsInfo.IfAd;
                }
                else
                {
                    m_notEnoughCoinsInfo.IfAd = false;
                    m_IfAd = m_notEnoughCoinsInfo.IfAd;
                }
                // Video777_CallBack reloads the same xml into m_xmlDoc. Since the text is
                // unchanged, the root/pay query below sees the same content.
                Video777_CallBack(xml);

            }
        }

        // Pay offers go into four parallel lists at the same position for each offer. Every pay
        // node must carry pid, value, price and vippo.
        XmlNodeList newCoinsList = m_xmlDoc.SelectNodes("root/pay");

        if (newCoinsList != null)
        {
            m_notEnoughCoinsInfo.info.Clear();
            m_notEnoughCoinsInfo.coins.Clear();
            m_notEnoughCoinsInfo.prices.Clear();
            m_notEnoughCoinsInfo.points.Clear();
            for (int i = 0; i < newCoinsList.Count; i++)
            {
                m_notEnoughCoinsInfo.info.Add(newCoinsList[i].Attributes["pid"].Value);
                m_notEnoughCoinsInfo.coins.Add(newCoinsList[i].Attributes["value"].Value);
                m_notEnoughCoinsInfo.prices.Add(newCoinsList[i].Attributes["price"].Value);
                m_notEnoughCoinsInfo.points.Add(newCoinsList[i].Attributes["vippo"].Value);
            }
        }
    }


    /// <summary>
    /// Reads ad settings from root/video: rebate, type, bonus, tips title and content, and the
    /// advertiser pair.
    /// </summary>
    public void Video777_CallBack(string xml)
    {
        Debuger.Log("Video777：" + xml);

        m_xmlDoc.LoadXml(xml);

        XmlNode cur = m_xmlDoc.SelectSingleNode("root/video");
        if (cur != null)
        {
            if (cur.Attributes["rebate"] != null)
            {
                m_ifRebate =  cur.Attributes["rebate"].Value;
            }
            else
            {
                m_ifRebate = string.Empty;
            }

            if (cur.Attributes["type"] != null)
            {
                m_AdType = cur.Attributes["type"].Value;
            }
            else
            {
                m_AdType = string.Empty;
            }

            // bonus has no else branch, so a reply without it keeps the previous ad coins.
            if (cur.Attributes["bonus"] != null)
            {
                m_AdCoins = cur.Attributes["bonus"].Value;
            }

            {
                if (cur.Attributes["tipsTitle"] != null)
                {
                    m_tipsTitle = cur.Attributes["tipsTitle"].Value;
                }
                else
                {
                    m_tipsTitle = string.Empty;
                }
                // The advertiser value is split on '_' into a name and an argument. Ad init runs
                // only while IFInitAd is false: "vungle" calls InitVungle with the second part,
                // "unity" does nothing, and both set IFInitAd so later replies skip init. A
                // "vungle" value without '_' makes index 1 throw.
                if (cur.Attributes["advertiser"] != null)
                {
                    m_advertiser.Clear();
                    string[] tempAdv = cur.Attributes["advertiser"].Value.Split(new char[] { '_' });
                    for (int i = 0; i < tempAdv.Length; i++)
                    {
                        m_advertiser.Add(tempAdv[i]);
                    }

                    if (!m_ControlMgr.m_PhoneHelper.IFInitAd)
                    {
                        if (m_advertiser[0] == "unity")
                        {
                        }
                        else if (m_advertiser[0] == "vungle")
                        {
                            m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
                        }
                        m_ControlMgr.m_PhoneHelper.IFInitAd = true;
                    }

                }
            }

            if (cur.Attributes["tipsContent"] != null)
            {
                m_tipsContent = cur.Attributes["tipsContent"].Value;
            }
            else
            {
                m_tipsContent = string.Empty;
            }
        }
    }//-----------


    /// <summary>
    /// Returns the shared object, which later not-enough-coins replies clear and refill in place.
    /// </summary>
    public NotEnoughCoinsInfo F_GetNotEnoughCoinsByIndex()
    {
        return m_notEnoughCoinsInfo;
    }

    //---------------重新广播信息相关------------
    public void F_GetPostInfo()
    {
        // Posts "getNotice"; PostInfo_CallBack shows any non-empty text in a notice popup.
        NetManager.RequestCallbackStringTable PostInfoCallbackDelg = new NetManager.RequestCallbackStringTable(PostInfo_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getNotice", null, PostInfoCallbackDelg, true);
    }

    private void PostInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        // The reply's root element must be notice with a text attribute. An empty text shows
        // nothing.
        XmlNode cur = m_xmlDoc.SelectSingleNode("notice");
        if (cur != null)
        {
            string info = cur.Attributes["text"].Value;

            if (!string.IsNullOrEmpty(info))
            {
                m_ControlMgr.m_AlertMgr.F_ShowPopTipsWindow(EM_TipsStyle.Notice, info, 0, 420, -205);
            }
        }
    }

    /// <summary>
    /// Parses only on the Google platform: Amazon returns at once, and other platforms pass through
    /// the switch doing nothing.
    /// </summary>
    public void FirstPurch_CallBack(string xml)
    {
        switch(m_ControlMgr.PlatformType)
        {
            case EM_PlatformType.Amazon:
                return;
            case EM_PlatformType.Google:

                m_xmlDoc.LoadXml(xml);
                XmlNode cur = m_xmlDoc.SelectSingleNode("root/firstPurchase");
                if (cur != null)
                {
                    m_PurchInfo.ID = cur.Attributes["id"].Value;
                    m_PurchInfo.BG = cur.Attributes["firstBg"].Value;

                    // The four lists are cleared only when a firstPurchase node exists; without
                    // one, they keep earlier offers.
                    m_PurchInfo.Pid.Clear();
                    m_PurchInfo.Coins.Clear();
                    m_PurchInfo.Price.Clear();
                    m_PurchInfo.vippo.Clear();

                    m_IfFirstPurch = true;

                    if (cur.Attributes["rate"] != null)
                    {
                        m_Rate = float.Parse(cur.Attributes["rate"].Value);
                    }
                    else
                    {
                        m_Rate = 1f;
                    }

                    if (cur.Attributes["rateF"] != null)
                    {
                        m_RateFirst = float.Parse(cur.Attributes["rateF"].Value);
                    }
                    else
                    {
                        m_RateFirst = 1f;
                    }

                    // Each firstPay node adds one entry to each of the four parallel lists, at
                    // matching positions.
                    XmlNodeList pList = m_xmlDoc.SelectNodes("root/firstPay");
                    if (pList != null)
                    {
                        for (int i = 0; i < pList.Count; i++)
                        {
                            m_PurchInfo.Pid.Add(pList[i].Attributes["pid"].Value);
                            m_PurchInfo.Coins.Add(pList[i].Attributes["value"].Value);
                            m_PurchInfo.Price.Add(pList[i].Attributes["price"].Value);
                            m_PurchInfo.vippo.Add(pList[i].Attributes["vippo"].Value);
                        }
                    }
                }
                break;
        }

    }

    //----------------统计信息相关
    public void F_GetSelfLog()
    {
        // Posts "getPlayerWins"; SelfLog_CallBack fills m_SelfLog and the match history.
        NetManager.RequestCallbackStringTable SelfLogDelg = new NetManager.RequestCallbackStringTable(SelfLog_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerWins", null, SelfLogDelg, true);
    }

    private void SelfLog_CallBack(string xml)
    {
        Debuger.Log("统计返回为：" + xml);
        m_xmlDoc.LoadXml(xml);

        // The reply's root element must be player; without it nothing changes and no SelfLog event
        // is raised.
        XmlNode cur = m_xmlDoc.SelectSingleNode("player");
        if (cur != null)
        {
            m_ScenceHistoryInfo.Clear();

            // Values of a million or more are shown in millions with an M suffix, rounded by N0.
            // Example: 2,400,000 becomes "2M", while 950,000 stays "950,000" under comma grouping.
            float tt = float.Parse (cur.Attributes["highwin"].Value);
            if (tt >= 1000000)
            {
                tt = tt / 1000000;
                m_SelfLog.HightWin = tt.ToString("n0") + "M";
            }

            else
            {
                m_SelfLog.HightWin = tt.ToString("n0");
            }

            // The ratio adds a thousands step. Example: 45,200 becomes "45K:1", 2,100,000 becomes
            // "2M:1" and 300 becomes "300:1".
            tt = float.Parse(cur.Attributes["ration"].Value);
            if(tt >= 1000000)
            {
                tt = tt / 1000000;
                m_SelfLog.Hightration = tt.ToString("n0") + "M:1";
            }
            else if (tt >= 1000)
            {
                tt = tt / 1000;
                m_SelfLog.Hightration = tt.ToString("n0") + "K:1";
            }
            else
            {
                m_SelfLog.Hightration = tt.ToString("n0") + ":1";
            }
            m_SelfLog.FreeSpin = cur.Attributes["freespin"].Value;
            m_SelfLog.MiniGame = cur.Attributes["game"].Value;


            tt = float.Parse(cur.Attributes["t_win"].Value);
            if (tt >= 1000000)
            {
                tt = tt / 1000000;
                m_SelfLog.RaceHighWin = tt.ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.RaceHighWin = tt.ToString("n0");
            }

            tt = float.Parse(cur.Attributes["expup"].Value);
            if(tt >= 1000000)
            {
                tt = tt / 1000000;
                m_SelfLog.NextLevelExp = tt.ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.NextLevelExp = tt.ToString("n0");
            }

            tt = float.Parse(cur.Attributes["ntlvlbonus"].Value);

            if (tt >= 1000000)
            {
                tt = tt / 1000000;
                m_SelfLog.NextLevelBonus = tt.ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.NextLevelBonus = tt.ToString("n0");
            }
            m_SelfLog.NextLevelBet = cur.Attributes["ntlvlbet"].Value;


            // History entries "index,name,rank,reward,time" are split by '|' and keyed by index. A
            // repeated index makes Add throw.
            if (!string.IsNullOrEmpty(cur.Attributes["t_history"].Value))
            {
                string[] temps = cur.Attributes["t_history"].Value.Split(new char[] { '|' });
                for (int i = 0; i < temps.Length; i++)
                {
                    string[] tempInfo = temps[i].Split(new char[] { ',' });

                    ScenceHistoryInfo tempScenceHistoryInfo = new ScenceHistoryInfo();
                    tempScenceHistoryInfo.index = int.Parse(tempInfo[0]);
                    tempScenceHistoryInfo.missionName = tempInfo[1];
                    tempScenceHistoryInfo.rank = tempInfo[2];
                    tempScenceHistoryInfo.reward = tempInfo[3];
                    tempScenceHistoryInfo.WinTime = tempInfo[4];

                    m_ScenceHistoryInfo.Add(tempScenceHistoryInfo.index, tempScenceHistoryInfo);
                }
            }



            // level has the form "mine;left,name;right,name". Example: "12;11,A;13,B" sets MyLevel
            // 12, LeftLevel 11 named A and RightLevel 13 named B.
            if (cur.Attributes["level"] != null )
            {
                string[] temInfo = cur.Attributes["level"].Value.Split(new char[] { ';' });

                m_SelfLog.MyLevel = int.Parse (temInfo[0]);

                string[] temps = temInfo[1].Split(new char[] { ',' });

                m_SelfLog.LeftLevel = int.Parse(temps[0]);
                m_SelfLog.LeftName = temps[1];

                temps = temInfo[2].Split(new char[] { ',' });

                m_SelfLog.RightLevel = int.Parse(temps[0]);
                m_SelfLog.RightName = temps[1];
            }

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SelfLog, null, null);
        }
    }

    //-------------------满意度调查相关
    public void F_GetRateUsResult()
    {
        Debuger.Log("F_GetRateUsResultHeHe");
        // Posts "getRateBonus"; RateBonus_CallBack reports the result through the RateUsWindow
        // event.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRateBonus", null, RateBonus_CallBack, true);
    }

    /// <summary>
    /// Raises RateUsWindow with "1" after storing the first ad node's bonus when such a node
    /// exists, otherwise with "0".
    /// </summary>
    private void RateBonus_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList PreferentialList = m_xmlDoc.SelectNodes("root/ad");
        if (PreferentialList != null)
        {
            if (PreferentialList.Count > 0)
            {//获取客户端弹框的金币数
                m_RateBonus = int.Parse(PreferentialList[0].Attributes["bonus"].Value);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow, "1", null);
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow, "0", null);
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow, "0", null);
        }

    }
    public void F_GetRateUsResult2()
    {
        Debuger.Log("F_GetRateUsResult2HeHe");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getReviewBonus", null, RateBag_CallBack, true);
    }
    private void RateBag_CallBack(string xml)
    {
       
    }
    //-------------------满意度调查相关

    public bool F_IsLimitShopping()
    {
        // Looks only at the first type 3 activity met in enumeration order and reports whether its
        // CountTime is positive. A later type 3 entry is not checked.
        foreach (KeyValuePair<int, ActivityInfo> tInfo in m_ActiveInfo)
        {
            if (tInfo.Value.type == 3)
            {
                if(tInfo.Value.CountTime > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first type 3 activity whatever its CountTime; logs and returns null when there
    /// is none.
    /// </summary>
    public ActivityInfo F_GetLimitShoppingTime()
    {
        foreach (KeyValuePair<int, ActivityInfo> tInfo in m_ActiveInfo)
        {
            if (tInfo.Value.type == 3)
            {
                return tInfo.Value;
            }
        }
        Debug.LogError("没有找到合适的限时购买信息");
        return null;
    }

    public string F_GetLimitShoppingIndex()
    {
        int m = 0;
        // Counts every entry enumerated before the first type 3 activity with time left, and
        // returns that zero-based count as text, or an empty string. Unlike F_IsLimitShopping, it
        // passes over type 3 entries whose CountTime is 0.
        foreach (KeyValuePair<int, ActivityInfo> tInfo in m_ActiveInfo)
        {
            if (tInfo.Value.type == 3 && tInfo.Value.CountTime > 0)
            {
                return m.ToString();
            }
            m++;
        }
        return string.Empty;
    }

    /// <summary>
    /// True when any activity lists this effect type in ActType. Each type is taken by at most one
    /// activity per reply.
    /// </summary>
    public bool F_IsDouble(int Type)
    {
        foreach (KeyValuePair<int, ActivityInfo> tInfo in m_ActiveInfo)
        {
            if(tInfo.Value.ActType.Contains(Type))
            {
                return true;
            }
        }
        return false;
    }

    //活动效果类型 getActivities eventValues里的类型
    public enum ActiveId
    {
        /// <summary>
        /// Effect type ids as they appear in the eventValues pairs of getActivities.
        /// </summary>
        Cooldown = 3,//限时购买
        SpeedProduce = 8,//加速收集
    }

    /// <summary>
    /// Returns the activity that owns this effect type, or null.
    /// </summary>
    public ActivityInfo F_GetDouble(int Type)
    {
        foreach (KeyValuePair<int, ActivityInfo> tInfo in m_ActiveInfo)
        {
            if (tInfo.Value.ActType.Contains(Type))
            {
                return tInfo.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the zero-based enumeration position of the owning activity as text, or an empty
    /// string when none owns the type.
    /// </summary>
    public string F_GetDoubleIndex(int Type)
    {
        int m = 0;
        foreach (KeyValuePair<int, ActivityInfo> tInfo in m_ActiveInfo)
        {
            if (tInfo.Value.ActType.Contains(Type))
            {
                return m.ToString();
            }
            m++;
        }
        return string.Empty;
    }

    //玩家排名信息结构
    public class RankInfo
    {
        /// <summary>
        /// Index holds the rank attribute text and info the N0-formatted score. bonus stays empty
        /// when the reply has none, and desc is filled only for self rows.
        /// </summary>
        public string Index;
        public string info;
        public string Nick;
        public string FBId = string.Empty;

        public string bonus = string.Empty;

        public string desc = string.Empty;
    }

    //新闻信息结构
    public class NewInfo
    {
        /// <summary>
        /// Index is the server index used as the dictionary key. An IsNew of 0 counts as news of
        /// today for F_IsHasNewsInToday.
        /// </summary>
        public int Index;
        public string title;
        public string info;
        public bool HasBtn;
        public string BtnName;
        public string Url;
        public int IsNew;
        public string NewsTime;
    }

    //活动信息结构
    public class ActivityInfo
    {
        /// <summary>
        /// Id holds the eid and index holds the server index attribute, which is not the dictionary
        /// key.
        /// </summary>
        public string Id;
        public int index;
        public int type;
        public string ActiveImgAdd;
        public string CloseImgAdd;
        public string GotoImgAdd;
        public string GotoUrl;
        public Vector4 CloseInfo;
        public Vector4 GotoInfo;

        /// <summary>
        /// CountTime comes from the time attribute and is 0 when absent; F_IsLimitShopping treats a
        /// value above 0 as active. TimePos is (99999, 99999) when no position was sent.
        /// </summary>
        public int CountTime;
        public Vector2 TimePos;

        public string info;

        public float PassTime;//活动切换时间

        /// <summary>
        /// Effect types this activity took from eventValues.
        /// </summary>
        public List<int> ActType = new List<int>();

        public float Rate;

        public float RateFirst;

        public int BtnType;//类型，如果是在购买页点的点第二个按钮
        public string Pid;//iap
        public string Gold;//奖励

        public string TimeCoins;
        public string TimePrice;
    }

    //活动信息结构
    public class ActivityInfo2
    {
        /// <summary>
        /// Used for the static random offer. CoinsInfo and PriceInfo use the same reordered layout
        /// as GotoInfo.
        /// </summary>
        public string Id;
        public int index;
        public int type;
        public string ActiveImgAdd;
        public string CloseImgAdd;
        public string GotoImgAdd;
        public string GotoUrl;
        public Vector4 CloseInfo;
        public Vector4 GotoInfo;
        public Vector4 CoinsInfo;
        public Vector4 PriceInfo;

        public string Pid;//iap
        public string Coins;//奖励
        public string Price;//价格
        public List<int> ActType = new List<int>();
    }

    //宣传框信息结构
    public class PropagandaInfo
    {
        /// <summary>
        /// index is the sort attribute and serves as the dictionary key.
        /// </summary>
        public string Id;
        public int index;
        public int type;
        public string PropagandaImg;
        public string PropagandaValue = string.Empty;
    }

    //不充分活动event信息
    public class NotEnoughCoinsInfo
    {
        /// <summary>
        /// The four lists run in parallel, one position per pay offer.
        /// </summary>
        public int ifShopFirst;
        public bool IfAd;
        public List<string> info = new List<string>();
        public List<string> coins = new List<string>();
        public List<string> points = new List<string>();
        public List<string> prices = new List<string>();
    }

    //统计信息结构
    public class WinsLog
    {
        /// <summary>
        /// These string defaults show until a getPlayerWins reply arrives.
        /// </summary>
        public int MyLevel=0;
        public int LeftLevel;
        public string LeftName;
        public int RightLevel;
        public string RightName;

        public string HightWin = "0";
        public string Hightration = "1:1";
        public string FreeSpin = "0";
        public string MiniGame = "0";
        public string RaceHighWin = "0";
        public string NextLevelExp = "0";
        public string NextLevelBonus = "0";
        public string NextLevelBet = "0";
    }

    public class ScenceHistoryInfo
    {
        /// <summary>
        /// index is the 1-based key that F_GetScenceHistoryByIndex looks up.
        /// </summary>
        public int index;
        public string missionName;
        public string reward;
        public string rank;
        public string WinTime;
    }

    //----------------
    public class SettingInfo
    {
        /// <summary>
        /// When no settings file exists, these field defaults are written as the first save line:
        /// sound and effects on, ids "0", NewIfNoviceTips 1.
        /// </summary>
        public EM_AccoutStyle IsFBLogin;
        public int ViewPlayStore;
        public string UsedUserId="0";
        public string FBNick="0";
        public string FBUserId="0";
        public int LastPlayMissionIndex;

        public int soundOpen=1;
        public int effectOpen=1;
        public int Clean2_8IconRes;
        public int Clean4_5Res;
        public int Clean2_9Res;
        public int IfNoviceTips;

        public int NewIfNoviceTips=1;

        public string m_NewsTime = "0_0_0_0_0_0";

        public int RaceNotice;
        public int InfoNotice;

        public int WildTips;

        public int DoubleTips;

        public int m_AppNum;
        public string m_AppNumType = string.Empty;

        public int m_AppIfNotEnough;

        public string m_NoAlertCoins = "0";

        public string m_Rebate = string.Empty;
        public string m_ScenceRebate = string.Empty;

        public int m_AppFileNum;

        public string RateBonus = string.Empty;

        public string m_GoogleNum = string.Empty;
        public string m_GoogleFileNum = string.Empty;
    }

    public class FirstBuyInfo
    {
        /// <summary>
        /// The background index cycles from 0 to 2; the date is the day of the last change.
        /// </summary>
        public int FirstBuyBackGround;
        public int FirstBuyYear;
        public int FirstBuyMonth;
        public int FirstBuyDay;
    }

    public class PuchaseInfo
    {
        /// <summary>
        /// The four values are plain strings to this class, stored and written back in order.
        /// </summary>
        public int PurchaseType;
        public string PurchaseValue1 = string.Empty;
        public string PurchaseValue2 = string.Empty;
        public string PurchaseValue3 = string.Empty;
        public string PurchaseValue4 = string.Empty;
    }

    //-------------
    public class FirstPurchInfo
    {
        /// <summary>
        /// The four lists run in parallel, one position per firstPay node.
        /// </summary>
        public string BG;
        public string ID;
        public List<string> Pid = new List<string>();
        public List<string> Coins = new List<string>();
        public List<string> Price = new List<string>();
        public List<string> vippo = new List<string>();
    }

}
