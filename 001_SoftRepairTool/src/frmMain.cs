/*
 * Main repair window: Start reads a software id from Repair.ini beside the executable, checks it
 * against a fixed list, then runs a downLoadFile job on a background thread. The job reports
 * progress, log lines and completion through three delegates; each handler re-invokes itself on
 * the UI thread when needed before touching controls. Start stays disabled from launch until
 * DownloadComplete fires, so only one job runs at a time.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace SoftRepairTool
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Accepted ids; the whole text of Repair.ini must equal one entry exactly, so a trailing
        /// newline or space fails validation.
        /// </summary>
        List<string> softidList = new List<string>() { "0", "1", "2", "3", "5", "6", "9", "10", "13", "16", "17", "26", "27", "29"};
        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Percent values reported by the job must stay within 0 to 100, or setting Value
            // throws.
            this.pgbShowPrecent.Maximum = 100;
            this.pgbShowPrecent.Minimum = 0;
            this.pgbShowPrecent.Step = 1;
        }

        private void btnStartRepair_Click(object sender, EventArgs e)
        {
            string softid = "";
            string iniFilePath = Path.Combine(Application.StartupPath,"Repair.ini");
            if (File.Exists(iniFilePath))
            {
                softid = File.ReadAllText(iniFilePath, System.Text.Encoding.Default);
                if (!softidList.Contains(softid))
                {
                    this.OutInfo("配置信息有误，请检查配置信息！");
                    return;
                }
            }
            else
            {
                this.OutInfo("未能找到配置文件 “Repair.ini”！");
                return;
            }
            this.btnStartRepair.Enabled = false;
            downLoadFile dl = new downLoadFile(sender, softid);
            dl.ShowPercent += new  TShowPercent(ShowPercent);//绑定委托
            dl.DownloadComplete += new TComplete(DownloadComplete);//绑定委托
            dl.OutInfo += new TOutInfo(OutInfo);

            //启动线程下载文件
            Thread thread = new Thread(new ThreadStart(dl.StartDownload));
            // A background thread does not keep the process alive after the form closes.
            thread.IsBackground = true;
            thread.Start();
        }

        private void ShowPercent(int Percent)
        {
            if (this.InvokeRequired)//判断控件的调用线程是否和创建线程相同
            {
                TShowPercent MT = new TShowPercent(ShowPercent);
                // Invoke is synchronous, so the download thread waits until the UI has applied the
                // value.
                this.Invoke(MT, new object[] {Percent});
            }
            else //以同步方式对控件进行操作
            {
                this.pgbShowPrecent.Value = Percent;
                this.Text = "软件修复工具 - " + Percent.ToString() + "%";
            }
        }

        private void OutInfo(string Info)
        {
            if (this.InvokeRequired)//判断控件的调用线程是否和创建线程相同
            {
                TOutInfo MT = new TOutInfo(OutInfo);
                this.Invoke(MT, new object[] { Info });
            }
            else //以同步方式对控件进行操作
            {
                this.lstb_log.Items.Add(Info);
                // Selecting the newest line scrolls the list to it; lines containing the words for
                // exception, failure or error are also saved to ErrorLog.
                this.lstb_log.SelectedIndex = this.lstb_log.Items.Count - 1;
                if (Info.IndexOf("异常") > -1 || Info.IndexOf("失败") > -1 || Info.IndexOf("错误") > -1)
                {
                    downLoadFile.SaveLog(Info, "ErrorLog");
                }
            }
        }

        private void DownloadComplete(object sender)
        {
            if (this.InvokeRequired)//判断控件的调用线程是否和创建线程相同
            {
                TComplete MT = new TComplete(DownloadComplete);
                this.Invoke(MT, new object[] { sender });
            }
            else //以同步方式对控件进行操作
            {
                // Fills the bar regardless of the last percent reported.
                this.pgbShowPrecent.Value = 100;
                this.btnStartRepair.Enabled = true;
                OutInfo("修复完毕！");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnToolStore_Click(object sender, EventArgs e)
        {
            ToolUI.ToolStore frmToolStore = new ToolUI.ToolStore();
            frmToolStore.Show();
        }
    }
}
