using System.IO;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// LogData.
    /// </summary>
    public class LogData
    {
        private static string logPath = string.Empty;

        /// <summary>
        /// Receive the path from calling projects.
        /// </summary>
        public static string LogPath
        {
            get
            {
                // The path defaults to the Desktop the first time it is read while empty. Setting
                // it to an empty string brings that default back.
                if (logPath == string.Empty)
                {
                    logPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                }
                return logPath;
            }
            set { logPath = value; }
        }

        /// <summary>
        /// Log file name prefix.
        /// </summary>
        private static string logFielPrefix = string.Empty;

        /// <summary>
        /// LogFielPrefix.
        /// </summary>
        public static string LogFielPrefix
        {
            get { return logFielPrefix; }
            set { logFielPrefix = value; }
        }

        /// <summary>
        /// WriteLog.
        /// </summary>
        /// <param name="logType">Log type</param>
        /// <param name="msg">log message</param>
        public static void WriteLog(string logType, string msg)
        {
            StreamWriter sw = null;
            try
            {
                // Windows Vista (UAC) may deny writing log file in some dirs under "Program Files".
                sw = File.AppendText(LogPath + @"\" + LogFielPrefix + "_" + System.DateTime.Now.ToString("yyyyMMdd") + ".Log");
                // A MinipackReport entry opens, and so creates, the file but writes no line to it.
                if (logType != LogType.MinipackReport.ToString())
                {
                    sw.WriteLine(logType + "#" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss: ") + msg);
                }
            }
            catch
            {
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// WriteLog.
        /// </summary>
        /// <param name="logType">Log type</param>
        /// <param name="msg">Log message</param>
        public static void WriteLog(LogType logType, string msg)
        {
            WriteLog(logType.ToString(), msg);
        }
    }
}
