/*
 * Window that shows one block of Windows log text in a rich text box; a null string passed to the
 * constructor is displayed as empty.
 */
using System;
using System.Windows.Forms;

namespace SoftRepairTool.ToolUI
{
    public partial class WinLogContent : Form
    {
        public WinLogContent()
        {
            InitializeComponent();
        }

        public WinLogContent(string sWinLogContent)
        {
            InitializeComponent();
            this.rtbxWinLog.Text = sWinLogContent == null ? "" : sWinLogContent;

        }

        private void WinLogContent_Load(object sender, EventArgs e)
        {

        }
    }
}
