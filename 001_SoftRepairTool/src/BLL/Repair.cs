/*
 * Runs repairs for known client errors, one command each. Every method puts a single command line
 * in a list and passes it to ProcessHelper.StartCommand with the application directory, the
 * cmd.exe path from GlobalConfig, Utils.SaveLog as the output callback and the tag bat_repair,
 * returning the string StartCommand gives back.
 */
using System.Collections.Generic;
using System.Linq;
using SoftRepairTool.Utils;

namespace SoftRepairTool.BLL
{
    public class Repair
    {
        /// <summary>
        /// 修复:提示 JOYDTBar无法加载控件'?'
        /// </summary>
        public static string Repair_FailedToLoadControl()
        {
            List<string> arrCmd = new List<string>();
            // Registers comdlg32.ocx from the application directory with regsvr32; the path is
            // quoted so a directory containing spaces stays one argument.
            arrCmd.Add(string.Format(" regsvr32  \"{0}\\comdlg32.ocx\" ", Configs.GlobalConfig.CurrPath));
            return ProcessHelper.StartCommand(false, Configs.GlobalConfig.CurrPath, Configs.GlobalConfig.CurrCmdExeFullFileName, arrCmd.ToArray(), new ProcessMsgOutput(Utils.Utils.SaveLog), false, "bat_repair");
        }

        /// <summary>
        /// 后台传输为使用WinInetX连接HTTP 未使用ESS代理
        /// 客户端非请求异常,请重试
        /// </summary>
        public static string Repair_ClientRequestException()
        {
            List<string> arrCmd = new List<string>();
            arrCmd.Add(" netsh winsock reset ");
            return ProcessHelper.StartCommand(false, Configs.GlobalConfig.CurrPath, Configs.GlobalConfig.CurrCmdExeFullFileName, arrCmd.ToArray(), new ProcessMsgOutput(Utils.Utils.SaveLog), false, "bat_repair");
        }

        /// <summary>
        /// 检测到您无法下载更新
        /// </summary>
        public static string Repair_UnableUpdate()
        {
            List<string> arrCmd = new List<string>();
            // Clears the DNS resolver cache.
            arrCmd.Add(" ipconfig/flushdns ");
            return ProcessHelper.StartCommand(false, Configs.GlobalConfig.CurrPath, Configs.GlobalConfig.CurrCmdExeFullFileName, arrCmd.ToArray(), new ProcessMsgOutput(Utils.Utils.SaveLog), false,"bat_repair");
        }
    }
}
