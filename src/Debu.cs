/*
 * Static logging helper for Unity that timestamps each message, keeps it in memory and can append
 * it to a file. Log, LogWarning and LogError build a line in one shared StringBuilder, hand it to
 * saveLog, then send it to the matching Unity console call. saveLog caps the in-memory list and,
 * when saving is on, writes the line to the path set by EnableLog. All state is static and shared
 * by every caller, so EnableLog should run before logging if lines are to reach the file.
 */
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System;
using System.IO;
using UnityEngine;
namespace TorvoLin
{
    public class Debu
    {
        static bool m_EnableLog = true;
        static bool m_EnableSave = false;
        static List<string> m_listInfo = new List<string>();
        static string m_LogPath = "";
        static StringBuilder theLog = new StringBuilder();
        /// <summary>
        /// 开启日志模块
        /// </summary>
        public static void EnableLog()
        {
            EnableLog(true, true, Application.persistentDataPath + "/Debu.txt");
        }
        /// <summary>
        /// 设置日志是否可用和是否保存日志
        /// </summary>
        /// <param name="enable">是否开启日志</param>
        /// <param name="save">是否保存日志</param>
        /// <param name="path">日志保存的路径</param>
        public static void EnableLog(bool enable, bool save, string path)
        {
            // Reconfiguration happens only for a new path; m_LogPath starts empty, so the first
            // call with a real path always enters, while a repeat with the same path keeps the old
            // enable and save flags.
            if (!path.Equals(m_LogPath))
            {
                m_EnableLog = enable;
                m_LogPath = path;
                if (!m_EnableSave && save)
                {
                    // Clearing only on the off-to-on switch for saving drops lines buffered before
                    // saving began; they are never written to the file.
                    m_listInfo.Clear();
                }
                m_EnableSave = save;
                // FileMode.Create empties an existing file, so each new path starts with no
                // earlier lines.
                new FileStream(m_LogPath, FileMode.Create, FileAccess.Write).Close();
                // This runs after the flags are set, so with save on it becomes the file's first
                // line; with enable off nothing is logged.
                Log("Log Start Path:", path);
            }
            else
            {
                Log("Log Already Started Path:", path);
            }
        }
        /// <summary>
        /// 得到工具产生的日志
        /// </summary>
        /// <returns></returns>
        public static List<string> GetLogger()
        {

            // A new list is returned, so later trimming of m_listInfo does not change what the
            // caller holds.
            List<string> listlogger = new List<string>();
            for (int i = 0; i < m_listInfo.Count; i++)
                listlogger.Add(m_listInfo[i]);
            return listlogger;
        }
        /// <summary>
        /// 输出可变数组本地日志
        /// </summary>
        /// <param name="data">需要输出的数据</param>
        public static void Log(params object[] data)
        {
            if (m_EnableLog)
            {
                // Setting Length to zero reuses the shared buffer; for example, Log("a", 5) gives
                // the timestamp, then " Log => a 5".
                theLog.Length = 0;
                string strLog = String.Empty;
                theLog.Append(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:fff"));
                theLog.Append(" Log =>");
                for (int i = 0; i < data.Length; i++)
                {
                    theLog.Append(" " + data[i]);
                }
                strLog = theLog.ToString();
                saveLog(strLog);
                Debug.Log(strLog);
            }
        }
        /// <summary>
        /// 输出可变数组本地日志警告
        /// </summary>
        /// <param name="data">需要输出的数据</param>
        public static void LogWarning(params object[] data)
        {
            if (m_EnableLog)
            {
                theLog.Length = 0;
                string strLog = String.Empty;
                theLog.Append(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:fff"));
                theLog.Append(" Warning =>");
                for (int i = 0; i < data.Length; i++)
                {
                    theLog.Append(" " + data[i]);
                }
                strLog = theLog.ToString();
                saveLog(strLog);
                Debug.LogWarning(strLog);
            }
        }
        /// <summary>
        /// 输出可变数组本地日志错误
        /// </summary>
        /// <param name="data">需要输出的数据</param>
        public static void LogError(params object[] data)
        {
            if (m_EnableLog)
            {
                theLog.Length = 0;
                string strLog = String.Empty;
                theLog.Append(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:fff"));
                theLog.Append(" Error =>");
                for (int i = 0; i < data.Length; i++)
                {
                    theLog.Append(" " + data[i]);
                }
                strLog = theLog.ToString();
                saveLog(strLog);
                Debug.LogError(strLog);
            }
        }
        /// <summary>
        /// 弹出日志输出处理方式
        /// </summary>
        public static void Show()
        {
            // The call is only a string literal, so this logs sample usage text and runs none of
            // it.
            Log("Debu.Log(\"数据[\", 123, \"]已经存在\",\"\\n[\", Application.loadedLevelName, \"] \\n[\", this, \"] \\n[\", System.Reflection.MethodBase.GetCurrentMethod().Name,\"]\");");
        }
        private static void saveLog(string strLog)
        {
            // The trim runs at 1001 entries, removing the oldest 500 and leaving 501 before the
            // add, so the list never exceeds 1001.
            if (m_listInfo.Count > 1000)
            {
                m_listInfo.RemoveRange(0, 500);
            }
            m_listInfo.Add(strLog);
            if (m_EnableSave)
            {
                // The file is opened, appended to with a CRLF and closed for every line, so a bad
                // path throws on each log call.
                FileStream ss = new FileStream(m_LogPath, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(ss);
                sw.Write(strLog + "\r\n");
                sw.Flush();
                sw.Close();
                ss.Close();
            }
        }
        public static string get_uft8(string unicodeString)
        {
            // Encoding and then decoding gives back an equal string for well-formed text; unpaired
            // surrogates come back as U+FFFD.
            UTF8Encoding utf8 = new UTF8Encoding();
            Byte[] encodedBytes = utf8.GetBytes(unicodeString);
            return utf8.GetString(encodedBytes);
        }
    }
}
