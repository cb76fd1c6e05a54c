/*
 * Loads tab-separated config text and line-based save files into in-memory caches and serves them
 * by index. F_ReadConfig gets its text from F_LoadResFile, which tries a Resources TextAsset first
 * and then the raw path. It splits that text into rows of cells and appends them to m_configInfo,
 * which F_GetInfo and F_GetLineHasCount read. F_ReadSavFile appends each line of a UTF-8 file to
 * m_savInfo, which F_GetSavFileByLine reads, and F_SaveFileInfo writes a string back to disk.
 * Neither cache is ever cleared, so a second read adds to the rows already held.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Config配置实例化
/// </summary>
public class ConfigHelper
{
    /// <summary>
    /// Parsed config table indexed [line][cell], holding only the non-empty cells of each text
    /// line.
    /// </summary>
    private List<List<string>> m_configInfo = new List<List<string>>();

    /// <summary>
    /// Raw save-file lines, one entry per line, without line terminators.
    /// </summary>
    private List<string> m_savInfo = new List<string>();

    /// <summary>
    /// 读取指定资源
    /// </summary>
    public string F_LoadResFile(string pathAndName)
    {
        // Every failure path returns string.Empty, so callers test for that rather than null.
        string instr = string.Empty;
        StringReader sr = null;
        if (string.IsNullOrEmpty(pathAndName))
        {
            Debug.LogError("读取文件路径为空");
            return instr;
        }

        // Here pathAndName is used as a Resources path without extension.
        TextAsset nowTmp = (TextAsset)Resources.Load(pathAndName, typeof(TextAsset));
        if (nowTmp == null)
        {
            Debug.Log("res目录没有找到资源，资源名称为：" + pathAndName);
        }
        else
        {
            sr = new StringReader(nowTmp.text);
        }

        if (sr != null)
        {
            instr = sr.ReadToEnd();
        }
        else
        {
            // When no TextAsset is found, the same string is used as a URL on Android and as a
            // file path on other platforms.
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW testData = new WWW(pathAndName);
                // Spins until the download finishes, blocking the calling thread.
                while (!testData.isDone) { }
                // The bytes are decoded as UTF-16 little-endian, unlike the UTF-8 used for save
                // files.
                System.Text.UnicodeEncoding converter = new System.Text.UnicodeEncoding();
                instr = converter.GetString(testData.bytes);
            }
            else if (File.Exists(pathAndName))
            {
                StreamReader mReader = new StreamReader(pathAndName);
                instr = mReader.ReadToEnd();
                mReader.Close();
                mReader.Dispose();
            }
            else
            {
                Debug.LogError("文件不存在，路径为：" + pathAndName);
            }
        }
        

        return instr;
    }

    /// <summary>
    /// 读取配置文件至相应的接收容器中
    /// </summary>
    public void F_ReadConfig(string pathAndName)
    {
        if (pathAndName != string.Empty)
        {
            string instr = F_LoadResFile(pathAndName);
            if (instr != string.Empty)
            {
                // Turns Windows line endings into plain '\n', so the split below leaves no
                // trailing '\r' in the last cell of each row.
                instr = instr.Replace("\r\n", "\n");//文件为0D校验方式为0A而导致转化不过来做相应的处理

                string[] lineTag = instr.Split('\n');
                // The final split segment is never parsed; for text that ends in a newline, that
                // segment is the empty piece after it.
                for (int i = 0; i < lineTag.Length - 1; i++)
                {
                    string[] rowTag = lineTag[i].Split('\t');

                    List<string> RowList = new List<string>();

                    // Empty cells are dropped, so later cells shift left: "a\t\tb" is stored as
                    // ["a", "b"], and F_GetInfo(line, 1) returns "b".
                    for (int j = 0; j < rowTag.Length; j++)
                    {
                        if (rowTag[j] != string.Empty && rowTag[j] != "\n")
                        {
                            RowList.Add(rowTag[j]);
                        }

                    }
                    m_configInfo.Add(RowList);
                }
            }
            else
            {
                Debug.LogError("当前配置文件读取内容为空");
            }

        }
    }

    /// <summary>
    /// 获取对应行列值
    /// </summary>
    public string F_GetInfo(int line, int row)
    {
        // Negative indexes are not filtered by this check.
        if (line < m_configInfo.Count && row < m_configInfo[line].Count)
        {
            // Whitespace is trimmed on each read, while the stored cell keeps it.
            return m_configInfo[line][row].Trim();
        }
        else
        {
            Debug.LogError("获取配置表对应信息不存在(" + line + "," + row + ")当前配置表保存的信息数为：" + V_InfoLineNum);
        }
        return string.Empty;
        
    }

    /// <summary>
    /// 获取读取文件行数
    /// </summary>
    public int V_InfoLineNum
    {
        get { return m_configInfo.Count; }
    }

    /// <summary>
    /// 读取对应行容量
    /// </summary>
    public int F_GetLineHasCount(int line)
    {
        // When line is past the last row, this logs and returns 0, so a loop bounded by the result
        // does nothing.
        if (line < m_configInfo.Count)
        {
            return m_configInfo[line].Count;
        }
        else
        {
            Debug.LogError("获取配置表对应行信息不存在，行数为：" + line);
            return 0;
        }
    }

    /// <summary>
    /// 读取用户的存储文件至缓存中
    /// </summary>
    public bool F_ReadSavFile(string pathAndName)
    {
        if (File.Exists(pathAndName))
        {
            // ReadLine strips "\n" or "\r\n", so each cached entry holds only the line text.
            StreamReader mReader = new StreamReader(pathAndName, System.Text.Encoding.UTF8);
            if (mReader != null)
            {
                string instr = mReader.ReadLine();
                while (instr != null)
                {
                    m_savInfo.Add(instr);
                    instr = mReader.ReadLine();
                }
                mReader.Close();
                mReader.Dispose();

                return true;
            }
            else
            {
                Debug.LogError("文件可能权限不足，路径为：" + pathAndName);
                return false;
            }
        }
        else
        {
            Debug.LogError("未找到存储文件：" + pathAndName);
            return false;
        }
    }

    /// <summary>
    /// 获取当前对应的存储文件配置的行信息
    /// </summary>
    public string F_GetSavFileByLine(int lineNum)
    {
        // Both bounds are checked; an out-of-range request logs and returns string.Empty.
        if (m_savInfo.Count > lineNum && lineNum >= 0)
        {
            return m_savInfo[lineNum];
        }
        else
        {
            Debug.LogError("希望获取行数大于存储文件行数，希望行数为：" + lineNum);
            return string.Empty;
        }
    }

    /// <summary>
    /// 保存游戏文件制定地址
    /// </summary>
    public void F_SaveFileInfo(string pathAndName, string info, bool isAppend = false)
    {
        try
        {
            if (pathAndName != string.Empty)
            {

                // With isAppend false the file is truncated; with true the text goes at its end.
                // WriteLine adds a terminator after info, so each call becomes one line that
                // F_ReadSavFile reads back.
                StreamWriter mReader = new StreamWriter(pathAndName, isAppend, System.Text.Encoding.UTF8);
                if (mReader != null)
                {
                    mReader.WriteLine(info);
                    mReader.Close();
                    mReader.Dispose();
                }
                else
                {
                    Debug.LogError("文件可能权限不足，路径为：" + pathAndName);
                }
            }
            else
            {
                Debug.LogError("需要保存的文件路径为空！");
            }

        }
        catch (Exception e)
        {
            // Exceptions from opening or writing the file are logged here and do not propagate.
            Debug.LogError("需要保存的文件路径为空！" + e.Message);
        }


    }

    /// <summary>
    /// 存储文件行数
    /// </summary>
     public int V_SavLineNum
    {
        get { return m_savInfo.Count; }
    }

}
