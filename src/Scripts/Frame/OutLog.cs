/*
 * Copies everything written to the process's standard error stream into a fresh UTF-8 file under
 * persistent data. Start swaps Console.Error for a synchronized writer that passes each write to
 * both the previous writer and the file. OnDestroy puts the previous writer back and closes the
 * file.
 */
using UnityEngine;
using System.IO;
using System.Text;

//把游戏日志另外写到 Application.persistentDataPath/outLog.txt (DBManager.OutLogOpen打开时加上)
public class OutLog : MonoBehaviour
{
    private string m_OutPath;
    private TextWriter m_OldWriter;
    private StreamWriter m_FileWriter;

    void Start()
    {
        m_OutPath = Path.Combine(Application.persistentDataPath, "outLog.txt");
        // Deleting first gives each run an empty file, even though the writer below opens in
        // append mode.
        if (File.Exists(m_OutPath))
        {
            File.Delete(m_OutPath);
        }
        m_FileWriter = new StreamWriter(m_OutPath, true, Encoding.UTF8);
        m_FileWriter.AutoFlush = true;
        m_OldWriter = System.Console.Error;
        // Synchronized serializes writes from several threads, so lines from different threads
        // don't interleave mid-write in either output.
        System.Console.SetError(TextWriter.Synchronized(new LogWriter(m_OldWriter, m_FileWriter)));
        Debug.Log("OutLog:" + m_OutPath);
    }

    void OnDestroy()
    {
        // If Start never ran, this stays null, so nothing is restored or closed.
        if (m_OldWriter != null)
        {
            System.Console.SetError(m_OldWriter);
            m_FileWriter.Close();
            m_OldWriter = null;
        }
    }

    //日志同时写到原来的输出和文件
    class LogWriter : TextWriter
    {
        TextWriter m_Out;
        TextWriter m_File;

        public LogWriter(TextWriter outWriter, TextWriter fileWriter)
        {
            m_Out = outWriter;
            m_File = fileWriter;
        }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override void Write(char value)
        {
            m_Out.Write(value);
            m_File.Write(value);
        }

        public override void Write(string value)
        {
            m_Out.Write(value);
            m_File.Write(value);
        }

        public override void WriteLine(string value)
        {
            m_Out.WriteLine(value);
            m_File.WriteLine(value);
        }
    }
}
