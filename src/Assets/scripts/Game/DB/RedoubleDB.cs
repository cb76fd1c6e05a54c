/*
 * Runs a pick-style bonus round: it reads the round's layout from a resource pack, asks the server
 * for the outcome, and then reveals picks one at a time. F_InitMiniGame must run first. Through
 * GetMiniGameXml it either fills m_miniGameInfo from a "root" document or builds m_NewGameData
 * from a "NewGameRoot" document. F_GetMiniGameInfo then clears the per-round counters and posts a
 * request. MiniInfo_CallBack parses the "result" node into m_PointSort or the per-scene tables,
 * stores the total win and sends miniGameOk. The UI then calls F_GetShowScore or F_GetGameSelNum
 * for each pick; both walk m_PointSort and add to m_PlayerScore until m_SelectMax is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class RedoubleDB : DataBase
{
    /// <summary>
    /// Read and written only through V_GetScoreNumTemp; nothing in this class sets it.
    /// </summary>
    private int m_GetScoreNumTemp;
    /// <summary>
    /// Pick outcomes from the server, in reveal order. Entries are plain integers, or for
    /// SelectMutli rounds they may also be "M_n" or "P_n" tokens that F_GetGameSelNum interprets.
    /// </summary>
    private List<string> m_PointSort = new List<string>();
    /// <summary>
    /// Name of the current mission, set by F_InitMiniGame and used as the resource-pack key when
    /// loading "GameSet".
    /// </summary>
    private string m_ScenceName = string.Empty;
    /// <summary>
    /// One integer list per scene, built by ScenceSplitInfo from '|'-separated groups, e.g. "1,2|3"
    /// gives [[1,2],[3]].
    /// </summary>
    private List<List<int>> m_ScencePoint = new List<List<int>>();
    /// <summary>
    /// One end value per scene, parallel to m_ScencePoint by index.
    /// </summary>
    private List<int> m_ScenceErr = new List<int>();
    /// <summary>
    /// Display text for the picks left, formatted with "n0". It is set to endFlag+1 when a
    /// SelectMutli result loads and recomputed after every F_GetGameSelNum call.
    /// </summary>
    public string V_LeftPicks = "0";
    /// <summary>
    /// Multiplier label shown to the player; reset to "x1" when a SelectMutli result loads and
    /// replaced whenever an "M_n" pick is revealed.
    /// </summary>
    public string V_LeftMutil = "x1";
    /// <summary>
    /// Number of zero-valued picks counted by F_GetShowScore in the current round.
    /// </summary>
    public int V_GetErrNum
    {
        get
        {
            return this.m_errNum;
        }
    }
    /// <summary>
    /// Total win of the round, taken from the server's "win" attribute.
    /// </summary>
    public int V_GetAllReward
    {
        get
        {
            return this.m_GetScoreNum;
        }
        set
        {
            this.m_GetScoreNum = value;
        }
    }
    public int V_GetScoreNumTemp
    {
        get
        {
            return this.m_GetScoreNumTemp;
        }
        set
        {
            this.m_GetScoreNumTemp = value;
        }
    }
    /// <summary>
    /// Sum of the picks revealed so far, up to and including the pick that sets the end flag.
    /// </summary>
    public int V_SelectReward
    {
        get
        {
            return this.m_PlayerScore;
        }
    }
    public RedoubleDB.SelectLimtMiniGame V_GetGamePos
    {
        get
        {
            return this.m_miniGameInfo;
        }
    }
    private int m_GetScoreNum;
    private int m_PlayerScore;
    /// <summary>
    /// Index into m_PointSort of the next pick to reveal, not a score; it only advances while
    /// entries remain.
    /// </summary>
    private int m_selectScore;
    private int m_errNum;
    /// <summary>
    /// Both display counters are set to the server's total win when a result arrives; after that
    /// only outside callers change them.
    /// </summary>
    private int m_ShowPlayerMiniGameGet;
    public int V_PlayMiniGameGet
    {
        get
        {
            return this.m_ShowPlayerMiniGameGet;
        }
        set
        {
            this.m_ShowPlayerMiniGameGet = value;
        }
    }
    private int m_ShowPlayerMiniGameGetSpc;
    public int V_PlayMiniGameGetSpc
    {
        get
        {
            return this.m_ShowPlayerMiniGameGetSpc;
        }
        set
        {
            this.m_ShowPlayerMiniGameGetSpc = value;
        }
    }
    /// <summary>
    /// Layout of an old-format round. The same instance is reused across loads, so optional values
    /// the branch below does not reset (ContentPicks, ContentMulti, ResultImgList, the MultipPanel
    /// and errPanel score values) keep what an earlier config set.
    /// </summary>
    private RedoubleDB.SelectLimtMiniGame m_miniGameInfo = new RedoubleDB.SelectLimtMiniGame();
    /// <summary>
    /// Shared by the config load and the server result, so each LoadXml replaces whatever the other
    /// put there.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Set to true by F_InitMiniGame; this class never sets it back to false.
    /// </summary>
    private bool m_IsPlayMiniGame;
    public bool V_IsPlayedMiniGame
    {
        get
        {
            return this.m_IsPlayMiniGame;
        }
        set
        {
            this.m_IsPlayMiniGame = value;
        }
    }
    /// <summary>
    /// Number of picks taken this round; it increases on every reveal call, even after the list is
    /// used up.
    /// </summary>
    private int m_SelectTime;
    /// <summary>
    /// The round's endFlag. The reveal that starts with m_SelectTime equal to this value sets the
    /// end flag, so endFlag+1 picks count toward the score. A "P_n" pick can replace it mid-round.
    /// </summary>
    private int m_SelectMax;
    /// <summary>
    /// Once true, later reveals no longer add to m_PlayerScore.
    /// </summary>
    private bool m_isPlayEnd;
    /// <summary>
    /// Non-null only when the config was a "NewGameRoot" document. Its presence makes
    /// MiniInfo_CallBack copy the raw result attributes instead of parsing picks.
    /// </summary>
    private RedoubleDB.MiniGameBase m_NewGameData;
    public RedoubleDB.MiniGameBase V_NewMiniGameInfo
    {
        get
        {
            return this.m_NewGameData;
        }
    }
    public RedoubleDB()
    {
        // With a null resolver, external DTDs and entities referenced by loaded XML are not
        // fetched.
        this.m_xmlDoc.XmlResolver = null;
    }

    /// <summary>
    /// The base-class hooks in this block have no body here; round setup goes through
    /// F_InitMiniGame and F_GetMiniGameInfo.
    /// </summary>
    public override void F_InitData()
    {
    }

    protected override void CheckAllDataReal()
    {
    }

    public override void F_GetGameDataFromServer()
    {
    }

    public override void F_ReSetData()
    {
    }

    /// <summary>
    /// Clears only per-round pick state. m_SelectMax, the win totals and the scene tables are left
    /// alone because MiniInfo_CallBack overwrites them.
    /// </summary>
    private void ResetGameInfo()
    {
        this.m_PointSort.Clear();
        this.m_selectScore = 0;
        this.m_errNum = 0;
        this.m_PlayerScore = 0;
        this.m_SelectTime = 0;
        this.m_isPlayEnd = false;
    }

    /// <summary>
    /// Must run before F_GetMiniGameInfo, because the callback decides which format to parse by
    /// checking the m_NewGameData that this call sets up.
    /// </summary>
    public void F_InitMiniGame()
    {
        this.m_ScenceName = this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        this.m_IsPlayMiniGame = true;
        
        this.GetMiniGameXml();
    }

    /// <summary>
    /// Resets the counters before posting, so picks from an earlier round cannot leak into the new
    /// one. The request carries the mission id ("sid") and the account ("aid"); the reply arrives
    /// in MiniInfo_CallBack.
    /// </summary>
    public void F_GetMiniGameInfo()
    {
        this.ResetGameInfo();
        NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(MiniInfo_CallBack);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("sid", this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        hashtable.Add("aid", this.m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        this.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("speacial", hashtable, callback, true);
    }

    /// <summary>
    /// Parses the server reply. It sends miniGameOk with "1" when a "result" node exists and "-1"
    /// when it does not.
    /// </summary>
    private void MiniInfo_CallBack(string xml)
    {
        this.m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = this.m_xmlDoc.SelectSingleNode("result");
        if (xmlNode != null)
        {
            // New-format rounds keep the reply as raw attributes. Hashtable.Add throws on a key
            // that is already present, so result attribute names must differ from the ones loaded
            // from the config's game node.
            if (this.m_NewGameData != null)
            {
                for (int j = 0; j < xmlNode.Attributes.Count; j++)
                {
                    this.m_NewGameData.GameData.Add(xmlNode.Attributes[j].Name, xmlNode.Attributes[j].Value);
                }
            }
            else
            {
                EM_MiniGameType gameType = this.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GameType;
                // Both types store the comma list as-is, e.g. num="10,0,25" with endFlag="2"
                // allows three scoring picks revealed by F_GetShowScore.
                if (gameType == EM_MiniGameType.Selectlimit || gameType == EM_MiniGameType.SelectSame)
                {
                    string[] array = xmlNode.Attributes["num"].Value.Split(new char[]
				{
					','
				});
                    this.m_PointSort = new List<string>(array);
                    this.m_SelectMax = int.Parse(xmlNode.Attributes["endFlag"].Value);
                }
                else if (gameType == EM_MiniGameType.SelectMutli)
                {
                    string[] array = xmlNode.Attributes["num"].Value.Split(new char[]
				    {
					    ','
				    });
                    this.m_PointSort = new List<string>(array);
                    this.m_SelectMax = int.Parse(xmlNode.Attributes["endFlag"].Value);
                    // Shown count is endFlag+1 because pick counting starts at zero, e.g. endFlag
                    // 4 shows "5".
                    this.V_LeftPicks = (this.m_SelectMax + 1).ToString("n0");
                    this.V_LeftMutil = "x1";
                }
                else
                {
                    // All other types use per-scene tables, cleared first because ScenceSplitInfo
                    // only appends.
                    this.CleanScenceInfo();
                    this.ScenceSplitInfo(xmlNode.Attributes["num"].Value, xmlNode.Attributes["endFlag"].Value);
                }
            }
            
            this.m_GetScoreNum = int.Parse(xmlNode.Attributes["win"].Value);
            // Both display counters start at the total win so the UI can count from it.
            this.m_ShowPlayerMiniGameGetSpc = this.m_ShowPlayerMiniGameGet = this.m_GetScoreNum;
            // "gold" is optional; when present it becomes the player's new balance.
            if (xmlNode.Attributes["gold"] != null)
            {
                long num = long.Parse(xmlNode.Attributes["gold"].Value);
                this.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(num);
            }
            this.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameOk, "1", null);
            return;
        }
        this.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameOk, "-1", null);
    }

    private void GetMiniGameXml()
    {
        // string.Format with no arguments returns "GameSet" unchanged, so every mission loads the
        // entry of that name from its own pack.
        string xmlText = this.m_ControlMgr.m_ResHelper.F_GetStringInResPack(this.m_ScenceName, string.Format("GameSet", new object[0]));
        this.m_xmlDoc.LoadXml(xmlText);
        // Cleared so that only a "NewGameRoot" document leaves a non-null value for
        // MiniInfo_CallBack to test.
        this.m_NewGameData = null;
        string[] array;   
        XmlNode xmlNode = this.m_xmlDoc.SelectSingleNode("root");  // old game
        if (xmlNode != null)
        {
            #region 老游戏
            this.ResetGameInfo();
            // Positions are "x,y" integers turned into a Vector2, e.g. "120,-40" gives (120,-40);
            // any entries past the second are ignored.
            array = xmlNode["startPopWin"].Attributes["pos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.startWinPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["startPopWin"].Attributes["StartBtn"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.startBtnPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["startPopWin"].Attributes["WinImg"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.startInfoPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            // PicksBtn gates the pick-button styling; when it is present, "selImg" and "NotSel"
            // must also exist.
            if (xmlNode["startPopWin"].Attributes["PicksBtn"] != null)
            {
                this.m_miniGameInfo.StartBtnInfo = xmlNode["startPopWin"].Attributes["PicksBtn"].Value;
                this.m_miniGameInfo.SelectPicks = xmlNode["startPopWin"].Attributes["selImg"].Value;
                this.m_miniGameInfo.NotPicks = xmlNode["startPopWin"].Attributes["NotSel"].Value;
                if (xmlNode["startPopWin"].Attributes["selImgColor"] != null)
                {
                    array = xmlNode["startPopWin"].Attributes["selImgColor"].Value.Split(new char[]
				    {
					    ','
				    });
                    // Colours are "r,g,b" in 0 to 255, scaled to 0 to 1 with alpha 1, e.g.
                    // "255,0,0" gives opaque red. If unset, selected colours default to white.
                    this.m_miniGameInfo.SelectImgColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f, 1f);
                }
                else
                {
                    this.m_miniGameInfo.SelectImgColor = new Color(1f, 1f, 1f, 1f);
                }
                if (xmlNode["startPopWin"].Attributes["SelFontColor"] != null)
                {
                    array = xmlNode["startPopWin"].Attributes["SelFontColor"].Value.Split(new char[]
				    {
					    ','
				    });

                    this.m_miniGameInfo.SelectFontColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f, 1f);
                }
                else
                {
                    this.m_miniGameInfo.SelectFontColor = new Color(1f, 1f, 1f, 1f);
                }
                if (xmlNode["startPopWin"].Attributes["NotSelColor"] != null)
                {
                    array = xmlNode["startPopWin"].Attributes["NotSelColor"].Value.Split(new char[]
				    {
					    ','
				    });
                    this.m_miniGameInfo.NotPicksImgColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f, 1f);
                }
                else
                {
                    // If unset, the not-selected image and font colours default to the same opaque
                    // grey.
                    this.m_miniGameInfo.NotPicksImgColor = new Color(0.72156864f, 0.72156864f, 0.72156864f, 1f);
                }
                if (xmlNode["startPopWin"].Attributes["NotSelFontColor"] != null)
                {
                    array = xmlNode["startPopWin"].Attributes["NotSelFontColor"].Value.Split(new char[]
				    {
					    ','
				    });
                    this.m_miniGameInfo.NotPicksFontColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f, 1f);
                }
                else
                {
                    this.m_miniGameInfo.NotPicksFontColor = new Color(0.72156864f, 0.72156864f, 0.72156864f, 1f);
                }
            }
            array = xmlNode["endPopWin"].Attributes["pos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.endWinPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["endPopWin"].Attributes["StartBtn"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.endBtnPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["endPopWin"].Attributes["WinImg"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.endInfoPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["endPopWin"].Attributes["scorePos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.endScorePos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            // X and Y lists are paired by index, e.g. PosXList "0,100" with PosYList "50,60" gives
            // (0,50) and (100,60). PosYList needs at least as many entries as PosXList.
            string[] array2 = xmlNode["gamePanel"].Attributes["PosXList"].Value.Split(new char[]
			{
				','
			});
            string[] array3 = xmlNode["gamePanel"].Attributes["PosYList"].Value.Split(new char[]
			{
				','
			});
            List<Vector2> list = new List<Vector2>();
            for (int i = 0; i < array2.Length; i++)
            {
                list.Add(new Vector2((float)int.Parse(array2[i]), (float)int.Parse(array3[i])));
            }
            this.m_miniGameInfo.ContentInfo = list;
            this.m_miniGameInfo.ContentFails = xmlNode["gamePanel"].Attributes["FailsImg"].Value;
            this.m_miniGameInfo.ContentScore = xmlNode["gamePanel"].Attributes["ScoreImg"].Value;
            // These optional images are assigned only when present; otherwise the reused
            // m_miniGameInfo keeps its earlier value.
            if (xmlNode["gamePanel"].Attributes["PicksImg"] != null)
            {
                this.m_miniGameInfo.ContentPicks = xmlNode["gamePanel"].Attributes["PicksImg"].Value;
            }
            if (xmlNode["gamePanel"].Attributes["MultiImg"] != null)
            {
                this.m_miniGameInfo.ContentMulti = xmlNode["gamePanel"].Attributes["MultiImg"].Value;
            }
            this.m_miniGameInfo.LabFails = xmlNode["gamePanel"].Attributes["falseLab"].Value;
            // A missing openAnim is stored as an empty string, not null; the light and endLight
            // attributes below work the same way.
            if (xmlNode["gamePanel"].Attributes["openAnim"] != null)
            {
                this.m_miniGameInfo.OpenAnim = xmlNode["gamePanel"].Attributes["openAnim"].Value;
            }
            else
            {
                this.m_miniGameInfo.OpenAnim = string.Empty;
            }
            array2 = xmlNode["gamePanel"].Attributes["CovertImgList"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.CovertImgList = new List<string>(array2);
            if (xmlNode["gamePanel"].Attributes["ResultImgList"] != null)
            {
                array2 = xmlNode["gamePanel"].Attributes["ResultImgList"].Value.Split(new char[]
			    {
				    ','
			    });
                this.m_miniGameInfo.ResultImgList = new List<string>(array2);
            }
            array2 = xmlNode["gamePanel"].Attributes["CovertImgZoom"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.CovertImgZoom = new List<float>();
            for (int j = 0; j < array2.Length; j++)
            {
                // Parsed with the invariant culture, so "0.8" reads the same on any system locale.
                this.m_miniGameInfo.CovertImgZoom.Add(float.Parse(array2[j], System.Globalization.CultureInfo.InvariantCulture));
            }
            array2 = xmlNode["gamePanel"].Attributes["ContentImgList"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.ContentImgList = new List<string>(array2);
            array = xmlNode["gamePanel"].Attributes["Color"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.ScoreColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f, 1f);
            array = xmlNode["gamePanel"].Attributes["NotSelColor"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.NotSelColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f, 1f);
            array = xmlNode["gamePanel"].Attributes["UpLabPos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.UpLabPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["gamePanel"].Attributes["UpLabSize"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.UpLabSize = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["gamePanel"].Attributes["CovertImgSize"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.CovertImgSize = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            if (xmlNode["gamePanel"].Attributes["lightLeft"] != null)
            {
                this.m_miniGameInfo.LightLeft = xmlNode["gamePanel"].Attributes["lightLeft"].Value;
            }
            else
            {
                this.m_miniGameInfo.LightLeft = string.Empty;
            }
            if (xmlNode["gamePanel"].Attributes["lightRight"] != null)
            {
                this.m_miniGameInfo.LightRight = xmlNode["gamePanel"].Attributes["lightRight"].Value;
            }
            else
            {
                this.m_miniGameInfo.LightRight = string.Empty;
            }
            array = xmlNode["errPanel"].Attributes["pos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.DeadPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["errPanel"].Attributes["err1Pos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.Err1 = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["errPanel"].Attributes["err2Pos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.Err2 = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            // The errPanel "scorePos" attribute gates the label position, colour and size, which
            // must then all be present.
            if (xmlNode["errPanel"].Attributes["scorePos"] != null)
            {
                array = xmlNode["errPanel"].Attributes["scorePos"].Value.Split(new char[]
			    {
				    ','
			    });
                this.m_miniGameInfo.ErrInfo = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
                array = xmlNode["errPanel"].Attributes["Color"].Value.Split(new char[]
			    {
				    ','
			    });
                // The three-argument Unity Color constructor sets alpha to 1.
                this.m_miniGameInfo.ErrInfoColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f);
                array = xmlNode["errPanel"].Attributes["Size"].Value.Split(new char[]
			    {
				    ','
			    });
                this.m_miniGameInfo.ErrLabSize = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            }
            if (xmlNode["errPanel"].Attributes["endLight"] != null)
            {
                this.m_miniGameInfo.EndLight = xmlNode["errPanel"].Attributes["endLight"].Value;
            }
            else
            {
                this.m_miniGameInfo.EndLight = string.Empty;
            }
            array = xmlNode["infoPanel"].Attributes["pos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.scorPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["infoPanel"].Attributes["scorePos"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.scor = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            array = xmlNode["infoPanel"].Attributes["Color"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.LabColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f);
            array = xmlNode["infoPanel"].Attributes["Size"].Value.Split(new char[]
			{
				','
			});
            this.m_miniGameInfo.LabSize = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            // MultipPanel is optional; when it is missing, the multiplier position, colour and
            // size are left as they were.
            if (xmlNode["MultipPanel"] != null)
            {
                array = xmlNode["MultipPanel"].Attributes["pos"].Value.Split(new char[]
			    {
				    ','
			    });
                this.m_miniGameInfo.MultipPos = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
                array = xmlNode["MultipPanel"].Attributes["Color"].Value.Split(new char[]
			    {
				    ','
			    });
                this.m_miniGameInfo.MultipColor = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f);
                array = xmlNode["MultipPanel"].Attributes["Size"].Value.Split(new char[]
			    {
				    ','
			    });
                this.m_miniGameInfo.MultipSize = new Vector2((float)int.Parse(array[0]), (float)int.Parse(array[1]));
            }
            // AddNum must carry both "Mutil" and "Picks"; when it is missing, both become empty
            // strings.
            if (xmlNode["AddNum"] != null)
            {
                this.m_miniGameInfo.ChangeMutil = xmlNode["AddNum"].Attributes["Mutil"].Value;
                this.m_miniGameInfo.ChangePicks = xmlNode["AddNum"].Attributes["Picks"].Value;
            }
            else
            {
                this.m_miniGameInfo.ChangeMutil = string.Empty;
                this.m_miniGameInfo.ChangePicks = string.Empty;
            }        
            #endregion
        }
        else //new game
        {
            // Each of the game, start, box and end sections is copied attribute by attribute into
            // its own Hashtable, and its optional "type" becomes the matching enum. A missing
            // section leaves its table null and its type at the default.
            this.m_NewGameData = new MiniGameBase();
            xmlNode = this.m_xmlDoc.SelectSingleNode("NewGameRoot/game");
            if (xmlNode != null)
            {
                this.m_NewGameData.GameData = new Hashtable();
                for (int j = 0; j < xmlNode.Attributes.Count; j++)
                {
                    this.m_NewGameData.GameData.Add(xmlNode.Attributes[j].Name, xmlNode.Attributes[j].Value);
                }
                if (this.m_NewGameData.GameData.ContainsKey("type"))
                {
                    // Convert.ToInt32 parses the stored string, e.g. "3" becomes 3 before the
                    // cast; a non-numeric value throws FormatException.
                    this.m_NewGameData.GameType = (EM_MiniGameType)Convert.ToInt32(this.m_NewGameData.GameData["type"]);
                }
            }
            xmlNode = this.m_xmlDoc.SelectSingleNode("NewGameRoot/start");
            if (xmlNode != null)
            {
                this.m_NewGameData.StartData = new Hashtable();
                for (int j = 0; j < xmlNode.Attributes.Count; j++)
                {
                    this.m_NewGameData.StartData.Add(xmlNode.Attributes[j].Name, xmlNode.Attributes[j].Value);
                }
                if (this.m_NewGameData.StartData.ContainsKey("type"))
                {
                    this.m_NewGameData.StartType = (EM_GameStartWin)Convert.ToInt32(this.m_NewGameData.StartData["type"]);
                }
            }
            xmlNode = this.m_xmlDoc.SelectSingleNode("NewGameRoot/box");
            if (xmlNode != null)
            {
                this.m_NewGameData.BoxData = new Hashtable();
                for (int j = 0; j < xmlNode.Attributes.Count; j++)
                {
                    this.m_NewGameData.BoxData.Add(xmlNode.Attributes[j].Name, xmlNode.Attributes[j].Value);
                }
                if (this.m_NewGameData.BoxData.ContainsKey("type"))
                {
                    this.m_NewGameData.BoxType = (EM_GameBox)Convert.ToInt32(this.m_NewGameData.BoxData["type"]);
                }
            }
            xmlNode = this.m_xmlDoc.SelectSingleNode("NewGameRoot/end");
            if (xmlNode != null)
            {
                this.m_NewGameData.EndData = new Hashtable();
                for (int j = 0; j < xmlNode.Attributes.Count; j++)
                {
                    this.m_NewGameData.EndData.Add(xmlNode.Attributes[j].Name, xmlNode.Attributes[j].Value);
                }
                if (this.m_NewGameData.EndData.ContainsKey("type"))
                {
                    this.m_NewGameData.EndType = (EM_GameEndWin)Convert.ToInt32(this.m_NewGameData.EndData["type"]);
                }
            }
        }
    }

    /// <summary>
    /// Example with list ["10","0","25"] and m_SelectMax 2. Pick 1 returns 10 (score 10). Pick 2
    /// returns 0 (error count 1). Pick 3 returns 25 (score 35); m_SelectTime is 2 on entry, so the
    /// end flag is set. Later calls find the list empty and return 0, which adds to the error count
    /// but not to the score.
    /// </summary>
    public int F_GetShowScore()
    {
        int num = 0;
        if (this.m_selectScore < this.m_PointSort.Count)
        {
            // int.Parse means this path takes only plain integers; "M_n" or "P_n" tokens belong to
            // F_GetGameSelNum.
            num =int.Parse(this.m_PointSort[this.m_selectScore]) ;
            this.m_selectScore++;
        }
        if (!this.m_isPlayEnd)
        {
            this.m_PlayerScore += num;
        }
        if (num == 0)
        {
            this.m_errNum++;
        }
        // The end check runs after the score is added, so the pick that reaches m_SelectMax still
        // counts.
        if (this.m_SelectTime >= this.m_SelectMax)
        {
            this.m_isPlayEnd = true;
        }
        this.m_SelectTime++;
        // Every reveal sends miniGameChange, even one past the end of the list.
        this.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameChange, null, null);
        return num;
    }

    /// <summary>
    /// Takes "5,10|0,20" with "1|2" and appends scene lists [5,10] and [0,20] with end values 1 and
    /// 2. Any non-integer item throws.
    /// </summary>
    private void ScenceSplitInfo(string num, string end)
    {
        string[] array = num.Split(new char[]
		{
			'|'
		});
        for (int i = 0; i < array.Length; i++)
        {
            List<int> list = new List<int>();
            string[] array2 = array[i].Split(new char[]
			{
				','
			});
            for (int j = 0; j < array2.Length; j++)
            {
                list.Add(int.Parse(array2[j]));
            }
            this.m_ScencePoint.Add(list);
        }
        array = end.Split(new char[]
		{
			'|'
		});
        for (int k = 0; k < array.Length; k++)
        {
            this.m_ScenceErr.Add(int.Parse(array[k]));
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy; null for an index outside the scene range.
    /// </summary>
    public List<int> F_GetGameNumInfoByScence(int num)
    {
        if (num < this.m_ScencePoint.Count && num > -1)
        {
            return this.m_ScencePoint[num];
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for an index outside the range, so a scene with no entry reads like one whose end
    /// value is zero.
    /// </summary>
    public int F_GEtGameEndInfoByScence(int num)
    {
        if (num < this.m_ScenceErr.Count && num > -1)
        {
            return this.m_ScenceErr[num];
        }
        return 0;
    }

    /// <summary>
    /// Clears each inner list before dropping it, so lists returned earlier by
    /// F_GetGameNumInfoByScence become empty as well.
    /// </summary>
    private void CleanScenceInfo()
    {
        for (int i = 0; i < this.m_ScencePoint.Count; i++)
        {
            this.m_ScencePoint[i].Clear();
        }
        this.m_ScencePoint.Clear();
        this.m_ScenceErr.Clear();
    }

    /// <summary>
    /// Returns the value of a plain pick, -1 for an "M_n" multiplier pick, or -2 for a "P_n" pick
    /// that sets m_SelectMax to n. Other two-part tokens return 0. Example with endFlag 2 and
    /// ["10","P_4","5"]: the picks left read 2, then 3 (4-2+1), then 2, and the score ends at 15.
    /// </summary>
    public int F_GetGameSelNum()
    {
        int num = 0;
        if (this.m_selectScore < this.m_PointSort.Count)
        {
            string text = this.m_PointSort[this.m_selectScore];
            string[] array = text.Split(new char[]
			{
				'_'
			});
            if (array.Length == 2)
            {
                if (array[0] == "M")
                {
                    this.V_LeftMutil = "x" + array[1];
                    num = -1;
                }
                else if (array[0] == "P")
                {
                    this.m_SelectMax = int.Parse(array[1]);
                    num = -2;
                }
            }
            else
            {
                num = int.Parse(text);
            }
            this.m_selectScore++;
        }
        else
        {
            // Past the end of the list it logs an error and returns 0, but still advances
            // m_SelectTime and the picks-left text.
            Debug.LogError("当前选择次数大于可选次数");
        }
        // Only positive values add to the score, so the -1 and -2 signals never lower it.
        if (!this.m_isPlayEnd && num > 0)
        {
            this.m_PlayerScore += num;
        }
        if (this.m_SelectTime >= this.m_SelectMax)
        {
            this.m_isPlayEnd = true;
        }
        this.m_SelectTime++;
        this.V_LeftPicks = (this.m_SelectMax - this.m_SelectTime + 1).ToString("n0");
        return num;
    }

    /// <summary>
    /// Can change during a round when a "P_n" pick is revealed.
    /// </summary>
    public int V_StopGameStepNum
    {
        get
        {
            return this.m_SelectMax;
        }
    }

    /// <summary>
    /// Layout and styling of an old-format round as read by GetMiniGameXml: positions and sizes are
    /// whole-number Vector2 values and colours are scaled to 0 to 1.
    /// </summary>
    public class SelectLimtMiniGame
    {
        public Vector2 startWinPos;
        public Vector2 startBtnPos;
        public string StartBtnInfo = string.Empty;
        public Vector2 startInfoPos;
        public string SelectPicks = string.Empty;
        public string NotPicks = string.Empty;
        public Color SelectImgColor;
        public Color SelectFontColor;
        public Color NotPicksImgColor;
        public Color NotPicksFontColor;
        public Vector2 endWinPos;
        public Vector2 endBtnPos;
        public Vector2 endInfoPos;
        public Vector2 endScorePos;
        public string ContentFails;
        public string ContentScore;
        public string ContentPicks;
        public string ContentMulti;
        public string LabFails = string.Empty;
        public string OpenAnim = string.Empty;
        public List<string> CovertImgList;
        public List<string> ResultImgList;
        public List<Vector2> ContentInfo;
        public List<float> CovertImgZoom;
        public List<string> ContentImgList;
        public Color ScoreColor;
        public Color NotSelColor;
        public Vector2 UpLabPos;
        public Vector2 UpLabSize;
        public Vector2 CovertImgSize;
        public Vector2 scorPos;
        public Vector2 scor;
        public Color LabColor;
        public Vector2 LabSize;
        public Vector2 DeadPos;
        public Vector2 Err1;
        public Vector2 Err2;
        public Vector2 ErrInfo;
        public Color ErrInfoColor;
        public Vector2 ErrLabSize;
        public Vector2 MultipPos;
        public Color MultipColor;
        public Vector2 MultipSize;
        public string ChangePicks = string.Empty;
        public string ChangeMutil = string.Empty;
        public string LightLeft = string.Empty;
        public string LightRight = string.Empty;
        public string EndLight = string.Empty;
    }

    /// <summary>
    /// A new-format round: for each of the game, start, box and end sections, the raw attribute
    /// table and the enum read from its "type". Tables stay null for sections missing from the
    /// config.
    /// </summary>
    public class MiniGameBase
    {
        public EM_MiniGameType GameType;
        public Hashtable GameData;

        public EM_GameStartWin StartType;
        public Hashtable StartData;

        public EM_GameBox BoxType;
        public Hashtable BoxData;

        public EM_GameEndWin EndType;
        public Hashtable EndData;
    }
}
