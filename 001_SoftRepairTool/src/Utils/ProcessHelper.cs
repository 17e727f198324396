/*
 * Starts a program with its standard input, output and error redirected, writes the given commands
 * to its input, then writes "exit". It collects everything the program printed and hands that text
 * to an optional callback, as one string or line by line, along with a log name. The same text is
 * also returned.
 */
using System.Diagnostics;

namespace SoftRepairTool.Utils
{
    /// <summary>
    /// 命令输出委托
    /// </summary>
    public delegate void ProcessMsgOutput(string message, string logName);

    public class ProcessHelper
    {
        /// <summary>
        /// 在工作目录下启动程序（cmd.exe），逐条写入命令，等待其退出，返回其输出
        /// </summary>
        /// <param name="bShowWindow">是否显示命令窗口</param>
        /// <param name="workDir">工作目录</param>
        /// <param name="exeFullFileName">程序全路径</param>
        /// <param name="commands">要执行的命令</param>
        /// <param name="msgOutput">输出委托</param>
        /// <param name="bOutputByLine">是否逐行交给输出委托</param>
        /// <param name="logName">日志名称</param>
        public static string StartCommand(bool bShowWindow, string workDir, string exeFullFileName, string[] commands, ProcessMsgOutput msgOutput, bool bOutputByLine, string logName)
        {
            string sMsg;
            using (Process p = new Process())
            {
                p.StartInfo.FileName = exeFullFileName;
                p.StartInfo.WorkingDirectory = workDir;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = !bShowWindow;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.Start();
                foreach (string cmd in commands)
                {
                    p.StandardInput.WriteLine(cmd);
                }
                // The trailing "exit" makes the shell end after the last command, so the ReadToEnd
                // calls below can reach end of stream instead of waiting on an open shell.
                p.StandardInput.WriteLine("exit");
                // Standard output is read in full before standard error, so the error text always
                // follows all of the output rather than being interleaved with it.
                sMsg = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
            }

            if (msgOutput != null)
            {
                if (bOutputByLine)
                {
                    // Both CRLF and LF count as line breaks and empty lines are dropped, so
                    // "a\r\n\r\nb" reaches the callback as two calls, "a" and then "b".
                    foreach (string line in sMsg.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        msgOutput(line, logName);
                    }
                }
                else
                {
                    msgOutput(sMsg, logName);
                }
            }
            return sMsg;
        }
    }
}
