using UnityEngine;

/// <summary>
/// 完全显示位置倍数游戏界面
/// </summary>
public class PositionBonusSon_pre : ViewBase {
    public UILabel SymbolLabPer;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        // Always shows two decimals, so 5 shows "$5.00".
        SymbolLabPer.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n2");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
