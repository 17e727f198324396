/*
 * Appends one timestamped UTF-8 line to Log\<logName>.log under GlobalConfig.CurrPath. It creates
 * the Log folder first, so the first write of a run never finds the folder missing.
 */
using System;
using System.IO;
using System.Text;

namespace SoftRepairTool.Utils
{
    public class Utils
    {
        /// <summary>
        /// 写日志：在程序目录的Log文件夹下，向以日志名命名的文件追加一行带时间的记录
        /// </summary>
        public static void SaveLog(string message, string logName)
        {
            string logDir = Path.Combine(Configs.GlobalConfig.CurrPath, "Log");
            Directory.CreateDirectory(logDir);
            File.AppendAllText(Path.Combine(logDir, logName + ".log"), string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n", DateTime.Now, message), Encoding.UTF8);
        }
    }
}
