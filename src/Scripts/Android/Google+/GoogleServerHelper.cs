/*
 * Maps each achievement and leaderboard enum value to a string identifier and an integer
 * increment, stored in one dictionary on a ViewBase-derived component. InitAchievement fills that
 * dictionary with one entry for each of the fourteen enum members, so a lookup by enum only finds
 * an entry after it has run. The public methods identify an entry by EM_AchievementsId.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleServerHelper : ViewBase {
    /// <summary>
    /// Ten members map to ACHIEVEMENT-prefixed ids and four to LEADERBOARD-prefixed ids, so this
    /// one enum keys both kinds of entry.
    /// </summary>
    public enum EM_AchievementsId {
        Level10,
        Level50,
        Level100,
        VipLevel1,
        VipLevel10,
        Spin100,
        bigWin5,
        megaWin5,
        freeSpin10,
        bonusGame10,
        BestWin,
        BestWinRatio,
        BestTournamentWin,
        HighestLevel,
    }

    /// <summary>
    /// Holds one table row: the identifier string and an integer from the table (100, 20, 10 or 5).
    /// id starts as an empty string rather than null.
    /// </summary>
    private class AchievementAddValueInfo {
        public string id = string.Empty;
        public int addVal;
    }

    /// <summary>
    /// Keyed by enum value. Dictionary.Add throws on a repeated key, so each member can be
    /// registered only once per instance.
    /// </summary>
    private Dictionary<EM_AchievementsId , AchievementAddValueInfo> m_AchievementId = new Dictionary<EM_AchievementsId , AchievementAddValueInfo>();

    void Start() {
    }

    public void GoogleShowAchievementsUI() {
    }
    
    public void GoogleShowLeaderboardUI() {
    }

    /// <summary>
    /// Uses Add for every entry, so a second call on the same instance throws ArgumentException at
    /// the first key, Level10. A new AchievementAddValueInfo is created for each entry, so no two
    /// keys share a row object.
    /// </summary>
    void InitAchievement() {         
        AchievementAddValueInfo tmp;
        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_LEVEL10";
        tmp.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.Level10, tmp);
        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_LEVEL50";
        tmp.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.Level50,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_LEVEL100";
        tmp.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.Level100,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_VIPLEVEL1";
        tmp.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.VipLevel1,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_VIPLEVEL10";
        tmp.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.VipLevel10,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_SPIN100";
        tmp.addVal = 5;
        m_AchievementId.Add(EM_AchievementsId.Spin100,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_BIGWIN5";
        tmp.addVal = 20;
        m_AchievementId.Add(EM_AchievementsId.bigWin5,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_MEGAWIN5";
        tmp.addVal = 20;
        m_AchievementId.Add(EM_AchievementsId.megaWin5,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_FREESPIN10";
        tmp.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.freeSpin10,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "ACHIEVEMENT_ID_BONUSGAME10";
        tmp.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.bonusGame10,tmp);

        tmp = new AchievementAddValueInfo();
        // From here on the ids carry the LEADERBOARD prefix, though they sit in the same table as
        // the achievements.
        tmp.id = "LEADERBOARD_ID_BESTWIN";
        tmp.addVal =10;
        m_AchievementId.Add(EM_AchievementsId.BestWin,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "LEADERBOARD_ID_BESTWINRATIO";
        tmp.addVal =10;
        m_AchievementId.Add(EM_AchievementsId.BestWinRatio,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "LEADERBOARD_ID_BESTTOURNAMENTWIN";
        tmp.addVal =10;
        m_AchievementId.Add(EM_AchievementsId.BestTournamentWin,tmp);

        tmp = new AchievementAddValueInfo();
        tmp.id = "LEADERBOARD_ID_HIGHESTLEVEL";
        tmp.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.HighestLevel,tmp);
    }

    public void F_UnlockAchievement(EM_AchievementsId id) {
    }

    public void F_AddAchievement(EM_AchievementsId id) {
    }

    public void F_SetLeaderBoardsValue(EM_AchievementsId id, long val) {
    }
}
