/*
 * Loads four win-rule tables from the text configs under Config/ into dictionaries keyed by rule
 * id, and answers lookups by id. Only the base rule table carries a pivot line style and an RGB
 * color; the other three carry just an id and a description. F_GetRuleInfoById picks one of the
 * four tables from the current slot panel type, while the pivot and color lookups always read the
 * base table. F_LoadConfig has to run before any lookup, or every query falls through to its
 * default value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 说明：中奖规则配置文件管理类
///</summary>
public class RuleInfoConfig : ConfigBase
{
    /// <summary>
    /// One parsed config row; for rows from the three panel-specific tables, PivotStyle, R, G and B
    /// keep their default values.
    /// </summary>
    public class RuleLineInfo
    {
        //id号
        public int Id;
        //中奖规则描述
        public string Info;
        //中奖规则对应中心线类型
        public EM_LineStyle PivotStyle;

        /// <summary>
        /// Color channels as integers in 0–255, scaled to Unity's 0–1 range by F_GetLineColorById.
        /// </summary>
        public int R;
        public int G;
        public int B;
    }

    /// <summary>
    /// Base table from Config/rule, used for descriptions on the ThreeToFive panel and for every
    /// pivot and color lookup.
    /// </summary>
    private Dictionary<int, RuleLineInfo> m_Rule = new Dictionary<int, RuleLineInfo>();

    private Dictionary<int, RuleLineInfo> m_Rule4_5 = new Dictionary<int, RuleLineInfo>();

    private Dictionary<int, RuleLineInfo> m_Rule3_4_5 = new Dictionary<int, RuleLineInfo>();

    private Dictionary<int, RuleLineInfo> m_Rule3_3_3 = new Dictionary<int, RuleLineInfo>();


    /// <summary>
    /// 读取游戏规则配置文件（rule.txt,rule{4-5轮盘类型}/rule3_3_3.txt/rule3_4_5.txt）
    /// </summary>
    public override void F_LoadConfig()
    {
        // The dictionaries are never cleared, so a second call re-adds existing ids and
        // Dictionary.Add throws; call this once per instance.
        LoadRuleConfig();
        
        LoadRuleConfig4_5();

        LoadRuleConfig3_4_5();

        LoadRuleConfig3_3_3();
    }


    /// <summary>
    /// 读取rule.txt文件
    /// </summary>
    private void LoadRuleConfig()
    {
        // Each loader uses its own ConfigHelper, so one file's row count and cells never mix with
        // another's.
        ConfigHelper confighelper = new ConfigHelper();
        confighelper.F_ReadConfig("Config/rule");

        for (int i = 0; i < confighelper.V_InfoLineNum; i++)
        {
            RuleLineInfo result = new RuleLineInfo();
            result.Id = int.Parse(confighelper.F_GetInfo(i, 0));
            result.Info = confighelper.F_GetInfo(i, 1);
            // Column 2 holds the enum's integer value; a number with no matching EM_LineStyle
            // member is still accepted by the cast.
            result.PivotStyle = (EM_LineStyle)int.Parse(confighelper.F_GetInfo(i, 2));
            result.R = int.Parse(confighelper.F_GetInfo(i, 3));
            result.G = int.Parse(confighelper.F_GetInfo(i, 4));
            result.B = int.Parse(confighelper.F_GetInfo(i, 5));

            // A duplicate id in the file makes Add throw, and a non-numeric id or color makes
            // int.Parse throw, either of which stops loading here.
            m_Rule.Add(result.Id, result);
        }

        Debuger.Log("规则描述配置文件读取完毕,读取了：" + confighelper.V_InfoLineNum);
    }


    /// <summary>
    /// 读取rule4_5.txt文件
    /// </summary>
    private void LoadRuleConfig4_5()
    {
        ConfigHelper confighelper = new ConfigHelper();
        confighelper.F_ReadConfig("Config/rule4_5");

        for (int i = 0; i < confighelper.V_InfoLineNum; i++)
        {
            RuleLineInfo result = new RuleLineInfo();
            // Only columns 0 and 1 are read from this file.
            result.Id = int.Parse(confighelper.F_GetInfo(i, 0));
            result.Info = confighelper.F_GetInfo(i, 1);

            m_Rule4_5.Add(result.Id, result);
        }

        Debuger.Log("规则描述配置文件读取完毕,读取了：" + confighelper.V_InfoLineNum);
    }

    /// <summary>
    /// 读取rule3_4_5.txt文件
    /// </summary>
    private void LoadRuleConfig3_4_5()
    {
        ConfigHelper confighelper = new ConfigHelper();
        confighelper.F_ReadConfig("Config/rule3_4_5");

        for (int i = 0; i < confighelper.V_InfoLineNum; i++)
        {
            RuleLineInfo result = new RuleLineInfo();
            result.Id = int.Parse(confighelper.F_GetInfo(i, 0));
            result.Info = confighelper.F_GetInfo(i, 1);

            m_Rule3_4_5.Add(result.Id, result);
        }

        Debuger.Log("规则描述配置文件读取完毕,读取了：" + confighelper.V_InfoLineNum);
    }

    /// <summary>
    /// 读取rule3_3_3.txt文件
    /// </summary>
    private void LoadRuleConfig3_3_3()
    {
        ConfigHelper confighelper = new ConfigHelper();
        confighelper.F_ReadConfig("Config/rule3_3_3");

        for (int i = 0; i < confighelper.V_InfoLineNum; i++)
        {
            RuleLineInfo result = new RuleLineInfo();
            result.Id = int.Parse(confighelper.F_GetInfo(i, 0));
            result.Info = confighelper.F_GetInfo(i, 1);

            m_Rule3_3_3.Add(result.Id, result);
        }

        Debuger.Log("规则描述配置文件读取完毕,读取了：" + confighelper.V_InfoLineNum);
    }


    /// <summary>
    /// 返回字符串信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string F_GetRuleInfoById(int id)
    {
        // Picks the table for the current panel type; a panel type matching none of the four
        // branches skips all lookups and returns an empty string without logging.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
        {
            if (m_Rule.ContainsKey(id))
            {
                return m_Rule[id].Info;
            }
            else
            {
                Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            if (m_Rule4_5.ContainsKey(id))
            {
                return m_Rule4_5[id].Info;
            }
            else
            {
                Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
        {
            if (m_Rule3_4_5.ContainsKey(id))
            {
                return m_Rule3_4_5[id].Info;
            }
            else
            {
                Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            if (m_Rule3_3_3.ContainsKey(id))
            {
                return m_Rule3_3_3[id].Info;
            }
            else
            {
                Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
            }
        }
        // Also reached when the id is missing from the chosen table, after the error is logged.
        return string.Empty;
    }


    /// <summary>
    /// 返回中心线
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public EM_LineStyle F_GetPivotById(int id)
    {
       
        // Reads m_Rule whatever the current panel type, since only that table has pivot data.
        if (m_Rule.ContainsKey(id))
        {
            return m_Rule[id].PivotStyle;
        }
        else
        {
            Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
        }

        return EM_LineStyle.center;
    }


    /// <summary>
    /// 返回中奖线颜色
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Color F_GetLineColorById(int id)
    {

        if (m_Rule.ContainsKey(id))
        {
            // The float division keeps fractions: R=255, G=128, B=0 gives (1, 0.502, 0), whereas
            // integer division would turn 128/255 into 0.
            return new Color((float)m_Rule[id].R / 255, m_Rule[id].G / 255f, m_Rule[id].B / 255f);
        }
        else
        {
            Debug.LogError("没有找到对应中奖线颜色值，中奖规则id为：" + id);
        }

        // Black is returned for unknown ids, after the error is logged.
        return new Color(0, 0, 0);
    }
}
