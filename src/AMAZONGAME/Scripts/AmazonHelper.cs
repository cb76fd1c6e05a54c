/*
 * Holds the identifiers a game-services integration uses for leaderboards and achievements. Enum
 * values act as keys into dictionaries that map each one to its service-side string id.
 * InitAchievement fills the achievement table with one entry per EM_AchievementsId value, giving
 * each its id string and the amount added per step.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmazonHelper : ViewBase {

    public enum EM_LeaderBoardsId
    {
        levelLeader,
    }
    /// <summary>
    /// Maps each leaderboard enum value to its service-side id string. InitAchievement does not
    /// fill this dictionary.
    /// </summary>
    Dictionary<EM_LeaderBoardsId, string> m_LeaderId = new Dictionary<EM_LeaderBoardsId, string>();

    private float m_newVal;
#region AchievementsId
    public enum EM_AchievementsId//成就ID枚举
    {
        Spin100,
        bigWin5,
        megaWin5,
        freeSpin10,
        bonusGame10,
    }
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a duplicate key, so InitAchievement can run only
    /// once on a given instance.
    /// </summary>
    Dictionary<EM_AchievementsId, AchievementAddValueInfo> m_AchievementId = new Dictionary<EM_AchievementsId, AchievementAddValueInfo>();//成就ID字典

    /// <summary>
    /// One record per achievement. InitAchievement sets id and addVal and leaves prop at its
    /// default of 0.
    /// </summary>
    private class AchievementAddValueInfo {
        //成就ID
        public string id=string.Empty;
        //增加值
        public float addVal;
        //当前值
        public float prop;
    }
    #endregion
    #region InitAGS
    public void F_InitAGS() {
    }

    void serviceNotReadyHandler(string error)
    {
    }

    void serviceReadyHandler()
    {
    }
    void InitLeaderBoards()
    {
    }
    public void F_SetLeaderBoardsValue(EM_LeaderBoardsId id, int val)
    {
    }
    void submitScoreSucceeded(string leaderboardId)
    {
    }

    void submitScoreFailed(string leaderboardId, string error)
    {
    }
    #endregion

    #region 成就系统的方法

    void RequestAchievements()
    {
    }

    void RequestAchievementsFailed(string error)
    {
    }

    void F_SetAchievementsValue(string id, float val)
    {
    }

    void updateAchievementSucceeded(string AchievementId)
    {
    }

    void updateAchievementFailed(string AchievementId, string error)
    {
    }

    /// <summary>
    /// 程序开始时工具出成就信息
    /// </summary>
    void InitAchievement()
    {
        //生成枚举类型和累加值对应的字典并初始化数值为1
        AchievementAddValueInfo tempAchievementAddValueInfo = new AchievementAddValueInfo();
        // Spin100 maps to "spin_100" with a step of 1.0. The same pattern repeats below: bigWin5
        // and megaWin5 use 20.0, and freeSpin10 and bonusGame10 use 10.0.
        tempAchievementAddValueInfo.id = "spin_100";
        tempAchievementAddValueInfo.addVal = 1.0f;
        m_AchievementId.Add(EM_AchievementsId.Spin100, tempAchievementAddValueInfo);

        // A new object is created before each Add. Reusing the previous one would make every
        // dictionary entry point at the same record, and the last assignment would overwrite all
        // of them.
        tempAchievementAddValueInfo = new AchievementAddValueInfo();
        tempAchievementAddValueInfo.id = "big_win_5";
        tempAchievementAddValueInfo.addVal = 20.0f;
        m_AchievementId.Add(EM_AchievementsId.bigWin5, tempAchievementAddValueInfo);

        tempAchievementAddValueInfo = new AchievementAddValueInfo();
        tempAchievementAddValueInfo.id = "mega_win_5";
        tempAchievementAddValueInfo.addVal = 20.0f;
        m_AchievementId.Add(EM_AchievementsId.megaWin5, tempAchievementAddValueInfo);

        tempAchievementAddValueInfo = new AchievementAddValueInfo();
        tempAchievementAddValueInfo.id = "free_spin_10";
        tempAchievementAddValueInfo.addVal = 10.0f;
        m_AchievementId.Add(EM_AchievementsId.freeSpin10, tempAchievementAddValueInfo);

        tempAchievementAddValueInfo = new AchievementAddValueInfo();
        tempAchievementAddValueInfo.id = "bonus_game_10";
        tempAchievementAddValueInfo.addVal = 10.0f;
        m_AchievementId.Add(EM_AchievementsId.bonusGame10, tempAchievementAddValueInfo);
    }

    public void F_AddAchievement(EM_AchievementsId id)
    {
    }
#endregion

}
