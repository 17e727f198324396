/*
 * Tool library form: three buttons each call one static Repair routine and show its returned
 * string in a message box, and a fourth gathers Windows Application log entries into a separate
 * WinLogContent window. All of this runs on the UI thread, so the form stays unresponsive until
 * each call returns.
 */
using System;
using System.Windows.Forms;
using SoftRepairTool.BLL;

namespace SoftRepairTool.ToolUI
{
    public partial class ToolStore : Form
    {
        public ToolStore()
        {
            InitializeComponent();
        }

        private void btnFailedToLoad_Click(object sender, EventArgs e)
        {
            // The button stays disabled through the blocking repair call and until the modal
            // result box is closed.
            this.btnFailedToLoad.Enabled = false;
            string result = Repair.Repair_FailedToLoadControl();
            MessageBox.Show(string.Format("运行结果：{0}\r\n", result));
            this.btnFailedToLoad.Enabled = true;
        }

        private void btnClientRequestException_Click(object sender, EventArgs e)
        {

        }

        private void btnResetWinSock_Click(object sender, EventArgs e)
        {
            this.btnResetWinSock.Enabled = false;
            // This button runs Repair_ClientRequestException, not a routine named after WinSock.
            string result = Repair.Repair_ClientRequestException();
            MessageBox.Show(string.Format("运行结果：{0}\r\n", result));
            this.btnResetWinSock.Enabled = true;
        }

        private void btnUnableUpdate_Click(object sender, EventArgs e)
        {
            this.btnUnableUpdate.Enabled = false;
            string result = Repair.Repair_UnableUpdate();
            MessageBox.Show(string.Format("运行结果：{0}\r\n", result));
            this.btnUnableUpdate.Enabled = true;
        }

        private void btnGetWindowsAppError_Click(object sender, EventArgs e)
        {
            // Entries from these two event sources in the Application log are joined into one
            // string; a null result shows as an empty text box.
            string[] lsToFind={ ".NET Runtime" , "Application Error" };
            string lsWinLog = GetWindowsAppLog.GetWinLog("Application", lsToFind, 5);
            WinLogContent frmWinLogContent = new WinLogContent(lsWinLog);
            frmWinLogContent.Show();
        }
    }
}
