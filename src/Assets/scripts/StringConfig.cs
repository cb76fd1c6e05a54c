/*
 * Loads id-to-text pairs from Config/str into a dictionary and returns the text for an id, turning
 * each escaped "\n" sequence in the file into a real newline.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 说明：字符串信息配置文件管理类
///</summary>
public class StringInfoConfig : ConfigBase
{
    private Dictionary<int, string> m_StrInfo = new Dictionary<int, string>();

    /// <summary>
    /// 读取字符串配置文件
    /// </summary>
    public override void F_LoadConfig()
    {
        LoadStrConfig();
    }


    private void LoadStrConfig()
    {
        ConfigHelper confighelper = new ConfigHelper();
        confighelper.F_ReadConfig("Config/str");

        for (int i = 0; i < confighelper.V_InfoLineNum; i++)
        {
            int id = int.Parse(confighelper.F_GetInfo(i, 0));
            string value = confighelper.F_GetInfo(i, 1);

            //支持"\n"需要特殊统一处理
            value = value.Replace("\\n", "\n");

            // A duplicate id keeps the first value and silently drops later ones, unlike the rule
            // loaders, which throw.
            if (!m_StrInfo.ContainsKey(id))
            {
                m_StrInfo.Add(id, value);
            }
           
        }
    }

    /// <summary>
    /// 返回字符串信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string F_GetStrById(int id)
    {
        if (m_StrInfo.ContainsKey(id))
        {
             return m_StrInfo[id] ;
        }

        // Unknown ids return this fixed text with no log entry, so callers get a visible string
        // and no null.
        return "str is not find";
    }
}
