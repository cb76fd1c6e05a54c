/*
 * Holds per-column ready-to-change effects. On InitScr it asks the RewardPanel's SlotsRewardMgr to
 * show a locked big wild for every column whose saved CollectWildSurplusNum entry is not the text
 * "0".
 */
using UnityEngine;

//只锁Wild的条(玩法63)：每列的锁定大wild和准备变wild的特效，收集由GameConsole_pre按c63处理
public class OnlyWildTwoBar_pre : ViewBase
{
    public GameObject[] ReadyChangeEff;
    private SlotsRewardMgr SlotsRewardMgr;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        this.SlotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        string[] SurplusNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSurplusNum;
        if (SurplusNum != null)
        {
            for (int i = 0; i < SurplusNum.Length; i++)
            {
                // Compared as text, so only the exact string "0" counts as no uses left; a null
                // array skips all locks.
                if (SurplusNum[i] != "0")
                {
                    //还有剩余次数的列显示锁
                    this.SlotsRewardMgr.CreateLockBigWild(i);
                }
            }
        }
    }

    public void StartEff(int i, bool act)
    {
        ReadyChangeEff[i].SetActive(act);
    }
}
