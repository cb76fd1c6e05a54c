using UnityEngine;

public class HotSymbolSon_pre : ViewBase {
    public UILabel SymbolLabPer;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        float tp = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonusPer * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        // Two decimals appear only when the product has a fraction: 1.5 shows "$1.50", 3 shows
        // "$3".
        if (tp - (int)tp > 0)
            SymbolLabPer.text = "$"+tp.ToString("n2");
        else
            SymbolLabPer.text = "$"+tp.ToString("n0");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
