/*
 * Reads a Windows event log and returns, as one text block, the entries whose source exactly
 * matches one of the given names. GetWinLog opens the log, walks its entries in collection order,
 * writes the type, long date, long time, source and message of each match, and counts matches
 * against an optional limit before disposing the log.
 */
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace SoftRepairTool.BLL
{
    public class GetWindowsAppLog
    {
        /// <summary>
        /// 获取系统日志
        /// </summary>
        /// <param name="sLogType">日志类型</param>
        /// <param name="sSourceName">来源（可以输入多个关键字）</param>
        /// <param name="iTopCount">输出条数</param>
        /// <returns>返回 </returns>
        public static string GetWinLog(string sLogType, string[] sSourceName, int iTopCount)
        {
            StringBuilder sbView = new StringBuilder("");

            EventLog currEvent = new EventLog();
            currEvent.Log = string.IsNullOrEmpty(sLogType) ? "Application" : sLogType;
            EventLogEntryCollection entrys = currEvent.Entries;

            int i = 0;
            if (entrys != null && entrys.Count > 0)
            {
                foreach (EventLogEntry entry in entrys)
                {
                    // A limit of zero or less means no limit; the check runs before each entry, so
                    // with iTopCount 3 the loop ends at the entry after the third match.
                    if (iTopCount > 0 && i >= iTopCount)
                        break;

                    // With no source names nothing matches, so the result is an empty string.
                    if (sSourceName != null && sSourceName.Length > 0)
                    {
                        for (int j = 0; j < sSourceName.Length; j++)
                        {
                            if (entry.Source == sSourceName[j])
                            {
                                // The separator only goes between entries, never before the first
                                // one.
                                if (i> 0)
                                {
                                    sbView.Append("-------------\r\n----------------");
                                }
                                //\r\n后面不能有空格，否则不会换行
                                sbView.AppendFormat("类型：{0};\r\n", entry.EntryType);
                                sbView.AppendFormat("日期：{0};\r\n", entry.TimeGenerated.ToLongDateString());
                                sbView.AppendFormat("时间:{0};\r\n", entry.TimeGenerated.ToLongTimeString());
                                sbView.AppendFormat("来源:{0};\r\n", entry.Source);
                                sbView.AppendFormat("信息：{0};\r\n", entry.Message);
                                i = i + 1;
                                continue;
                            }
                        }
                    }
                }
            }
            currEvent.Dispose();

            return sbView.ToString();
        }
    }
}
