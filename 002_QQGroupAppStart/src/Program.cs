/*
 * Starts the desktop client by loading the version key, refusing unsuitable install locations, and
 * reading optional saved credentials from the command line. It then runs the host, update and
 * clock checks and shows the login dialog, or logs in silently, before opening the main form as a
 * modal dialog. The static MainForm field and the LoginOut handler share state: the handler closes
 * that form and ends the process. CheckUpdate can end this process and relaunch a renamed copy, so
 * the checks after it run in the copy.
 */
using quaravel;
using quaravel.UserCenter;
using QQGroup.AppMain;
using QQGroup.AppObject;
using Sunisoft.IrisSkin;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace QQGroup.AppStart
{
    static class Program
    {
        /// <summary>
        /// Set just before the main form is shown, so the logout handler can close it; it stays
        /// null during login.
        /// </summary>
        static TMainForm MainForm;

        #region "函数声明"
        /// <summary>
        /// Maps the wide-character export so each StringBuilder argument is marshalled as a Unicode
        /// string.
        /// </summary>
        [DllImport("UpdateLab.dll", EntryPoint = "CheckUpdateV2W", CharSet = CharSet.Unicode)]  // 请使用 UnicodeEncoding 类将该参数指定为 Unicode 值。
        public static extern void CheckUpdateV2(IntPtr Handle, StringBuilder CheckURL,
            StringBuilder BasePath, StringBuilder MainProgramName, StringBuilder RestartProgramName, 
            StringBuilder RestartParam, bool ForcedUpdate, bool ShutdownProgram, bool AutoComplete);

        [DllImport("UpdateLab.dll")]  // 默认情况下是 CharSet.Ansi
        private static extern bool GetUpdateStats();
        #endregion

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //初始版本文件
            string OEM = Variable.DataDir + "OEM2";
            // The OEM2 file is preferred; the older OEM file is only read when OEM2 is missing.
            if (File.Exists(OEM))
            {
                Constant.OEM2 = File.ReadAllText(OEM, Encoding.UTF8);
            }
            else
            {
                string OEM1 = Variable.DataDir + "OEM";
                if (File.Exists(OEM1))
                {
                    // Converts the old key through the service and writes the result to OEM2, so
                    // later starts skip this call. If NewOem comes back empty, nothing is written,
                    // Constant.OEM2 keeps its prior value, and startup goes on.
                    var V = RENSATRAComLibrary.APISdk.ServiceAPI.getNewOem.GetNewOem(File.ReadAllText(OEM1), (int)RENSATRAComLibrary.Enumeration.EnumerationAppType.群发平台版2);

                    if (!string.IsNullOrEmpty(V.NewOem))
                    {
                        File.WriteAllText(OEM, V.NewOem, Encoding.UTF8);
                        Constant.OEM2 = V.NewOem;
                    }
                }
                else
                {
                    MessageBox.Show("未发现版本信息文件，程序停止运行，请联系客服索要或到官网下载最新软件安装包使用！");
                    return;
                }
            }            

            //检查是否在临时目录下使用
            if (Application.StartupPath.Contains(Path.GetTempPath()))
            {
                MsgBox.Show(MsgBox.MsgBoxType.仅OK, null, "不要在压缩包中直接运行主程序文件，请解压后使用！");
                return;
            }

            //检查是否在系统C盘下安装（可能导致部分软件功能失效）
            string systemDir = Environment.SystemDirectory;
            string currDir = Application.StartupPath;
            Version currOsVersion = Environment.OSVersion.Version;
            Version minOsVersion = new Version("6.2");
            // Compares drive roots, for example "C:\" from "C:\Windows\system32" against "C:\"
            // from the start folder. The prompt only appears on OS version 6.2 or later.
            if (systemDir.Length >= 3 && systemDir.Substring(0, 3) == currDir.Substring(0, 3) && currOsVersion.CompareTo(minOsVersion) >= 0)
            {
                if (MessageBox.Show("检测到您的软件在系统盘下运行，可能会导致部分功能失效。若出现这种情况，请将软件文件夹移动到非系统盘下使用！" +
                    "是否继续运行", "检测到您的软件在系统盘下运行", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            //公用变量
            PubilcValue.RENSATRACom.Init(Datas: null, TheAppKind: (int)RENSATRAComLibrary.Enumeration.EnumerationAppType.群发平台版2, TheAppSKey: Constant.OEM2);

            string k = "";
            string userName = "";
            string password = "";
            bool showlogin = true;

            //本地密码登录
            if (Args.Length > 0)
            {
                // Arguments are joined with no separator, which undoes the space-joining done when
                // CheckUpdate relaunches the copy.
                foreach (string str in Args)
                    k = k + str;

                // Expects Base64 text of "user,password,flag". If decoding fails, k keeps the raw
                // joined text, so it is non-empty and the prefilled dialog opens with empty
                // fields. If the decoded text has only two fields, the name and password are set
                // and showlogin stays true.
                try
                {
                    //解密
                    byte[] bytes = Convert.FromBase64String(k);
                    k = Encoding.Default.GetString(bytes);
                    string[] array = k.Split(',');
                    userName = array[0];
                    password = array[1];
                    showlogin = array[2] == "1";
                }
                catch
                {
                    //不需要处理
                }
            }            

            //检查系统环境
            CheckSystem(PubilcValue.RENSATRACom.GetOEM("website"), Args);

            string title = PubilcValue.RENSATRACom.GetOEM("Title");
            // An empty title is taken to mean the version data did not load, and startup stops.
            if (string.IsNullOrEmpty(title))
            {
                MsgBox.Show(MsgBox.MsgBoxType.仅OK, null, "获取版本信息失败，请稍后重试！");
                return;
            }

            //登录
            var Login = new AppLogin.TLogin();
            // Subscribed before login so that a forced logout at any point in the session reaches
            // the handler.
            PubilcValue.RENSATRACom.LoginOut += RENSATRACom_LoginOut;
            SkinEngine Skin = new SkinEngine()
            {
                SkinFile = Variable.DataDir + "skin.ssk",
                SkinDialogs = false
            };
            try
            {
                TUserInfo userLoginInfor = default(TUserInfo);
                if (showlogin)
                {
                    DialogResult DR;
                    // An empty k means there were no usable arguments, so the blank dialog is
                    // used.
                    if (string.IsNullOrEmpty(k))
                    {
                        DR = Login.ShowDialog(out userLoginInfor);
                    }
                    else
                    {
                        DR = Login.ShowDialog(ref userLoginInfor, userName, password);
                    }
                    if (DR == DialogResult.OK)
                    {
                        // Assigns the shared field in the same expression, so the logout handler
                        // sees the form that is shown.
                        using (var mainFrom = MainForm = new TMainForm(userLoginInfor))
                        {
                            mainFrom.ShowDialog();
                            // Reached when the main form closes. If login is cancelled or fails
                            // instead, control falls to the finally block and Main returns.
                            Environment.Exit(0);
                        }
                    }
                }
                else
                {
                    // The flag "0" in the arguments skips the dialog. A failed silent login ends
                    // startup with no message.
                    if (Login.Login(userName, password, ref userLoginInfor))
                    {
                        using (var mainFrom = MainForm = new TMainForm(userLoginInfor))
                        {
                            mainFrom.ShowDialog();
                            Environment.Exit(0);
                        }
                    }
                }
            }
            finally
            {
                Skin.Dispose();
            }
        }
        #region 软件方法
        private static void RENSATRACom_LoginOut(RENSATRAComLibrary.Enumeration.EnumerationOutCauses OutCode)
        {
            if (MainForm != null)
            {
                // Invoke runs Close on the thread that owns the form. The cause message is shown
                // after that, and any other cause gives no message.
                MainForm.Invoke(new Action(MainForm.Close));

                switch (OutCode)
                {
                    case RENSATRAComLibrary.Enumeration.EnumerationOutCauses.到期将您退出:
                        MsgBox.Show(MsgBox.MsgBoxType.仅OK, null, "您的使用时间已到，请联系客服续费。");
                        break;
                    case RENSATRAComLibrary.Enumeration.EnumerationOutCauses.有人异地登录被迫下线:
                        MsgBox.Show(MsgBox.MsgBoxType.仅OK, null, "您的登录密码可能被修改或不正确，您被迫下线！请重新登录软件，如还有问题请与管理员联系！");
                        break;
                    case RENSATRAComLibrary.Enumeration.EnumerationOutCauses.通讯异常被迫下线:
                        MsgBox.Show(MsgBox.MsgBoxType.仅OK, null, "通讯错误。");
                        break;
                }
            }
            // Runs whether or not a main form existed, so a logout during login also ends the
            // process.
            Environment.Exit(0);
        }

        /// <summary>
        /// 检查系统环境
        /// </summary>
        /// <param name="Website"></param>
        /// <param name="args"></param>
        static void CheckSystem(string Website, string[] args)
        {
            // Order matters: the update step may relaunch the process, so the clock check only
            // runs in the relaunched copy.
            CheckHosts();
            CheckUpdate(Website, args);
            CheckTime();
        }

        /// <summary>
        /// 检查hosts文件是否被感染
        /// </summary>
        static void CheckHosts()
        {
            // Reads the file line by line and keeps every line except those that mention one of
            // the listed domains, matched in lower case. The file is only rewritten if at least
            // one line was dropped.
            if (File.Exists(@"C:\Windows\System32\drivers\etc\hosts"))
            {
                try
                {
                    StringBuilder hosts = new StringBuilder();
                    bool hostFlag = false;
                    using (StreamReader sr = new StreamReader(@"C:\Windows\System32\drivers\etc\hosts", Encoding.Default))
                    {
                        while (!sr.EndOfStream)
                        {
                            var oneLine = sr.ReadLine();
                            if (oneLine.ToLower().IndexOf(@"vendor-main.example") >= 0 || oneLine.ToLower().IndexOf(@"vendor-mail.example") >= 0 || oneLine.ToLower().IndexOf(@"vendor-bulk.example") >= 0 || oneLine.ToLower().IndexOf(@"vendor-marketing.example") >= 0
                                || oneLine.ToLower().IndexOf(@"vendor-software.example") >= 0 || oneLine.ToLower().IndexOf(@"vendor-tools.example") >= 0 || oneLine.ToLower().IndexOf(@"vendor-ai.example") >= 0
                                || oneLine.ToLower().IndexOf(@"vendor-sem.example") >= 0 || oneLine.ToLower().IndexOf(@"vendor-public.example") >= 0)
                            {
                                hostFlag = true;
                            }
                            else
                            {
                                hosts.AppendLine(oneLine);
                            }
                        }
                    }

                    if (hostFlag)
                    {
                        // The notice is shown before the rewrite. Rewriting with only the kept
                        // lines removes the matching entries.
                        MsgBox.Show(MsgBox.MsgBoxType.默认, null, "官方检测到您的系统hosts文件被盗版、破解版软件劫持，可能导致软件无法正常运行或软件官网无法打开。\n"
                        + "点击确定后将自动修复，若360等杀毒软件拦截，请允许操作，以便软件可以正常使用！！！");
                        using (StreamWriter sw = new StreamWriter(@"C:\Windows\System32\drivers\etc\hosts", false, Encoding.Default))
                        {
                            sw.Write(hosts.ToString());
                        }
                    }
                }
                catch
                {
                    MsgBox.Show(MsgBox.MsgBoxType.仅OK, null, "软件无法恢复您被劫持的hosts文件，请确认是否已经关闭电脑上的杀毒软件或系统感染病毒！\n"
                        + "若还是无法修复，请尝试用360等工具修复一下系统！");
                }
            }
        }

        /// <summary>
        /// 检查时间是否同步
        /// </summary>
        static void CheckTime()
        {
            var redate = quaravel.quaravel.GetServerTime();
            // MinValue is taken to mean no server time was obtained, and then the check is
            // skipped.
            if (redate != DateTime.MinValue)
            {
                var tick = Math.Abs((redate - DateTime.Now).Ticks);
                // Resets the clock only when it differs by a full day or more. A server time of
                // 10:00 on day 2 against 09:00 locally on day 1 gives 90000 seconds and resets it.
                // A 23-hour gap gives 82800 seconds and does not.
                if (tick / TimeSpan.TicksPerSecond >= 86400)
                {
                    MsgBox.Show(MsgBox.MsgBoxType.默认, null, "软件检测到您的系统时间异常。\n"
                        + "这可能会造成您使用软件时发生未知错误，造成软件无法正常使用。\n"
                        + "点击确定后软件将自动帮助你校对系统时间。\n"
                        + "若360等杀毒软件拦截，请允许操作，以便软件可以正常使用！！！");
                    Time.SetDate(redate);
                }
            }
        }

        /// <summary>
        /// 静默自动升级检查
        /// </summary>
        /// <param name="url"></param>
        static void CheckUpdate(string url, string[] args)
        {
            //复制自己到指定的目录并重启自己            
            if (!Path.GetFileName(Application.ExecutablePath).Equals("启动程序.exe", StringComparison.OrdinalIgnoreCase))
            {
                // Any old copy and its config are removed first, because File.Copy will not
                // overwrite an existing file.
                if (File.Exists(Application.StartupPath + "\\启动程序.exe"))
                {
                    File.Delete(Application.StartupPath + "\\启动程序.exe");
                }
                if (File.Exists(Application.StartupPath + "\\启动程序.exe.config"))
                {
                    File.Delete(Application.StartupPath + "\\启动程序.exe.config");
                }
                try
                {
                    File.Copy(Application.ExecutablePath, Application.StartupPath + "\\启动程序.exe");
                }
                catch (Exception e)
                {
                    // No copy to restart: the start goes on in this file, without the update check.
                    Console.WriteLine(e.Message);
                    return;
                }
                try
                {
                    // A failed config copy is only logged, and the relaunch still goes ahead.
                    File.Copy(Application.ExecutablePath + ".config", Application.StartupPath + "\\启动程序.exe.config");
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                // Records the first executable's full path so the relaunched copy can delete it.
                File.WriteAllText(Application.StartupPath + "\\ExecutablePath.txt", Application.ExecutablePath, Encoding.UTF8);
                // Passes the original arguments joined by spaces, so the copy logs in the same
                // way.
                Process.Start(Application.StartupPath + "\\启动程序.exe", string.Join(" ", args));
                Environment.Exit(0);
            }
            // This part runs only inside the copy named 启动程序.exe. It deletes the first executable,
            // its config and the path record, and each deletion fails on its own without stopping
            // the others.
            if (File.Exists(Application.StartupPath + "\\ExecutablePath.txt"))
            {
                var path = File.ReadAllText(Application.StartupPath + "\\ExecutablePath.txt");
                if (!string.IsNullOrWhiteSpace(path))
                {
                    try
                    {
                        File.Delete(path.ToLower());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    try
                    {
                        File.Delete(path + ".config");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    try
                    {
                        File.Delete(Application.StartupPath + "\\ExecutablePath.txt");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            }
            // Both the main and the restart program names are this copy's file name. The two flags
            // after the arguments are always true, and the last one is true only when the service
            // is set to the test server.
            CheckUpdateV2(IntPtr.Zero,
                new StringBuilder("http://update.vendor-public.example/CheckUpdate.php?skey=YOUR_SKEY"),
                new StringBuilder(Application.StartupPath + @"\"),
                new StringBuilder(Path.GetFileName(Application.ExecutablePath)),
                new StringBuilder(Path.GetFileName(Application.ExecutablePath)),
                new StringBuilder(String.Join(" ", args)),
                true, true,
                PubilcValue.RENSATRACom.ServiceLoc == RENSATRAComLibrary.Enumeration.EnumerationServerLoc.测试);

            //自动加载注册
            Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"\Res\Regsver32.bat");
        }
        #endregion
    }
}
