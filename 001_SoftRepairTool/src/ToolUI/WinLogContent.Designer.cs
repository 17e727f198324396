namespace SoftRepairTool.ToolUI
{
    partial class WinLogContent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rtbxWinLog = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbxWinLog
            // 
            this.rtbxWinLog.Location = new System.Drawing.Point(31, 12);
            this.rtbxWinLog.Name = "rtbxWinLog";
            this.rtbxWinLog.Size = new System.Drawing.Size(954, 603);
            this.rtbxWinLog.TabIndex = 0;
            this.rtbxWinLog.Text = "";
            // 
            // WinLogContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 645);
            this.Controls.Add(this.rtbxWinLog);
            this.Name = "WinLogContent";
            this.Text = "windows日志(请将我发给产品的客服)";
            this.Load += new System.EventHandler(this.WinLogContent_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RichTextBox rtbxWinLog;
    }
}
