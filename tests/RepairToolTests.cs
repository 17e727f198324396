/*
 * In-process tests for the repair tool and its helpers. They build frmMain directly, read its
 * private controls by reflection, click buttons and pump Windows messages until a repair finishes.
 * A local python http.server or HttpListener answers the HTTP requests. Parallel runs are off for
 * the whole assembly because the tests share Repair.ini, the log folder, the current directory,
 * environment variables and fixed ports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Rensatra.Comp;
using SoftRepairTool;
using SoftRepairTool.BLL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RepairToolTests
{
    /// <summary>
    /// Four levels above the test output: the folder that holds stubs and both projects.
    /// </summary>
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    static readonly string ProgramDir = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// Reads a private instance field by name; a renamed or retyped control makes this throw rather
    /// than return null.
    /// </summary>
    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void MainWindowOpensWithControlsAndIconAndCloses()
    {
        using (var form = new frmMain())
        {
            form.Show();
            Assert.Equal("软件修复工具(v1.3.8)", form.Text);
            // Counts only the form's top-level controls, so adding or removing one changes this
            // number.
            Assert.Equal(5, form.Controls.Count);
            Assert.Equal(16, form.Icon.Width);
            Field<Button>(form, "btnClose").PerformClick();
            Assert.False(form.Visible);
        }
    }

    /// <summary>
    /// Writes Repair.ini beside the program (null: none), clicks 开始修复 and pumps messages until
    /// the button comes back; returns the log list's lines and the percents shown.
    /// </summary>
    static List<string> StartRepair(string softid, List<int> percents)
    {
        string ini = Path.Combine(Application.StartupPath, "Repair.ini");
        // Repair.ini sits in the startup folder and holds just the product id, written in the
        // system default encoding; null means the test wants the file absent.
        if (softid != null) File.WriteAllText(ini, softid, Encoding.Default); else File.Delete(ini);
        try
        {
            using (var form = new frmMain())
            {
                form.Show();
                var button = Field<Button>(form, "btnStartRepair");
                var bar = Field<ProgressBar>(form, "pgbShowPrecent");
                var log = Field<ListBox>(form, "lstb_log");
                button.PerformClick();
                var until = DateTime.Now.AddSeconds(30);
                // A disabled button marks a running repair. Pumping messages lets the repair's
                // events reach the form, and the loop stops when the button is enabled again or
                // after 30 seconds.
                while (!button.Enabled && DateTime.Now < until)
                {
                    Application.DoEvents();
                    // A value is recorded only when it differs from the last one kept, and an
                    // empty list counts as 0: bar values 0, 0, 50, 50, 100 give [50, 100].
                    if (percents.LastOrDefault() != bar.Value) percents.Add(bar.Value);
                    Thread.Sleep(5);
                }
                // A failure here means the repair did not finish within 30 seconds.
                Assert.True(button.Enabled);
                return log.Items.Cast<string>().ToList();
            }
        }
        finally
        {
            // Repair.ini is removed even when an assertion fails, so later tests see only the case
            // they set up.
            File.Delete(ini);
        }
    }

    static Process StartRepairServer()
    {
        var server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8766 --bind 127.0.0.1")
        {
            WorkingDirectory = Path.Combine(Root, "stubs/repair-server"), UseShellExecute = false,
            RedirectStandardOutput = true, RedirectStandardError = true
        });
        // Tries to connect up to 100 times, 100 ms apart; if the port never opens, the process is
        // still returned and the download assertions fail instead.
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", 8766)) return server; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        return server;
    }

    [Fact]
    public void StartRepairChecksRepairIniAndDownloadsTheProductsFiles()
    {
        var percents = new List<int>();
        // Without Repair.ini the only log line is the missing-file message, and id 4 is rejected
        // as bad configuration. The shared percents list keeps growing across these calls, which
        // is why only its last value is checked.
        Assert.Equal(new[] { "未能找到配置文件 “Repair.ini”！" }, StartRepair(null, percents));
        Assert.Equal(new[] { "配置信息有误，请检查配置信息！" }, StartRepair("4", percents));

        string file = Path.Combine(ProgramDir, "comdlg32.ocx");
        // The file is deleted first, so the comparison below proves it was downloaded rather than
        // left over from an earlier run.
        File.Delete(file);
        var server = StartRepairServer();
        try
        {
            var log = StartRepair("3", percents);
            // Product 3's list names only comdlg32.ocx, so the log holds its per-file line and
            // then the completion line.
            Assert.Equal(new[] { "已下载修复文件：comdlg32.ocx", "修复完毕！" }, log);
            Assert.Equal(File.ReadAllText(Path.Combine(Root, "stubs/repair-server/3/comdlg32.ocx")), File.ReadAllText(file));
            // The last change must be 100, which downLoadFile reaches after its final file.
            Assert.Equal(100, percents.Last());
        }
        finally
        {
            server.Kill();
        }
    }

    [Fact]
    public void RepairWithServerDownLogsTheFailureAndCompletes()
    {
        string errorLog = Path.Combine(ProgramDir, "Log", "ErrorLog.log");
        File.Delete(errorLog);
        // No server is running, so the list fetch for product 5 fails. The failure line must still
        // come before 修复完毕！ and must also be written to Log\ErrorLog.log.
        var log = StartRepair("5", new List<int>());
        Assert.Equal(2, log.Count);
        Assert.StartsWith("获取修复文件列表失败", log[0]);
        Assert.Equal("修复完毕！", log[1]);
        Assert.Contains(log[0], File.ReadAllText(errorLog));
    }

    [Fact]
    public void ToolStoreRepairReturnsCmdOutputAndLogsIt()
    {
        // Runs stubs/place-cmd.sh on the program folder and makes that folder current before the
        // repair runs its commands there.
        Process.Start("sh", "\"" + Path.Combine(Root, "stubs/place-cmd.sh") + "\" \"" + ProgramDir + "\"").WaitForExit();
        Environment.CurrentDirectory = ProgramDir;
        string batLog = Path.Combine(ProgramDir, "Log", "bat_repair.log");
        File.Delete(batLog);

        string result = Repair.Repair_FailedToLoadControl();

        // The output must show the echoed regsvr32 command for comdlg32.ocx in the program folder,
        // and the whole trimmed output must also appear in Log\bat_repair.log.
        Assert.Contains("> regsvr32  \"" + ProgramDir + "\\comdlg32.ocx\" ", result);
        Assert.Contains(result.Trim(), File.ReadAllText(batLog));
    }

    [Fact]
    public void GetWinLogReturnsOnlyNamedSourcesUpToTheCount()
    {
        string store = Path.Combine(ProgramDir, "eventlog");
        if (Directory.Exists(store)) Directory.Delete(store, true);
        // MONO_EVENTLOG_TYPE=local:<folder> makes mono keep event logs as files in that folder.
        // The folder was emptied above, so only the seven entries written here exist.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + store);
        foreach (var source in new[] { ".NET Runtime", "Application Error", "Other", ".NET Runtime", "Application Error", ".NET Runtime", ".NET Runtime" })
        {
            if (!EventLog.SourceExists(source)) EventLog.CreateEventSource(source, "Application");
            EventLog.WriteEntry(source, "entry of " + source, EventLogEntryType.Error);
        }

        // The entries are four .NET Runtime, two Application Error and one Other; asking for at
        // most 5 from the two named sources must return 5 of the 6 matches and none from Other.
        string text = GetWindowsAppLog.GetWinLog("Application", new[] { ".NET Runtime", "Application Error" }, 5);

        Assert.Equal(5, text.Split(new[] { "来源:" }, StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("Other", text);
        // The separator falls only between entries, so 5 entries give 4 separators; the text must
        // begin with the first entry's type line.
        Assert.Equal(4, text.Split(new[] { "-------------\r\n----------------" }, StringSplitOptions.None).Length - 1);
        Assert.StartsWith("类型：Error;", text);
    }

    [Fact]
    public void HttpRequestToolGetsFollows302AndReturnsErrorStatusAsMessage()
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8767/");
        listener.Start();
        // /moved answers 302 to /list, /list answers 文件列表 in UTF-8, and any other path gets 404.
        // Stopping the listener makes GetContext throw, which ends this thread.
        var serve = new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch (HttpListenerException) { return; }
                if (c.Request.Url.AbsolutePath == "/moved")
                {
                    c.Response.StatusCode = 302;
                    c.Response.RedirectLocation = "/list";
                }
                else if (c.Request.Url.AbsolutePath == "/list")
                {
                    byte[] body = Encoding.UTF8.GetBytes("文件列表");
                    c.Response.OutputStream.Write(body, 0, body.Length);
                }
                else c.Response.StatusCode = 404;
                c.Response.Close();
            }
        });
        serve.Start();
        try
        {
            var tool = new HttpRequestToolV2();
            Assert.Equal("文件列表", tool.SendRequestByGet("http://127.0.0.1:8767/list", 5, null, null, null, false, null, null, null, false, false, false).ResponseData);

            var moved = tool.SendRequestByGet("http://127.0.0.1:8767/moved", 5, null, null, null, false, null, null, null, false, false, false);
            // The redirect is followed, so the final status is 200 and the body is the list's
            // body.
            Assert.Equal(HttpStatusCode.OK, moved.CurrHttpStatuCode);
            Assert.Equal("文件列表", moved.ResponseData);

            var missing = tool.SendRequestByGet("http://127.0.0.1:8767/none", 5, null, null, null, false, null, null, null, false, false, false);
            // A 404 raises no exception here; the status shows up in the formatted error tips.
            Assert.Contains("404", missing.GetFormatErrorTips());
        }
        finally
        {
            // Stopping the listener also ends the serving thread started above.
            listener.Stop();
        }
    }
}
