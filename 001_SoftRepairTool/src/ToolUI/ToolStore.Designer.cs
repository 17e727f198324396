namespace SoftRepairTool.ToolUI
{
    partial class ToolStore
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
            this.btnFailedToLoad = new System.Windows.Forms.Button();
            this.btnResetWinSock = new System.Windows.Forms.Button();
            this.btnUnableUpdate = new System.Windows.Forms.Button();
            this.btnGetWindowsAppError = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnFailedToLoad
            // 
            this.btnFailedToLoad.Location = new System.Drawing.Point(37, 76);
            this.btnFailedToLoad.Name = "btnFailedToLoad";
            this.btnFailedToLoad.Size = new System.Drawing.Size(204, 23);
            this.btnFailedToLoad.TabIndex = 0;
            this.btnFailedToLoad.Text = "Failed to load control";
            this.btnFailedToLoad.UseVisualStyleBackColor = true;
            this.btnFailedToLoad.Click += new System.EventHandler(this.btnFailedToLoad_Click);
            // 
            // btnResetWinSock
            // 
            this.btnResetWinSock.Location = new System.Drawing.Point(37, 124);
            this.btnResetWinSock.Name = "btnResetWinSock";
            this.btnResetWinSock.Size = new System.Drawing.Size(204, 23);
            this.btnResetWinSock.TabIndex = 1;
            this.btnResetWinSock.Text = "有web代理而导致无法连接服务器的";
            this.btnResetWinSock.UseVisualStyleBackColor = true;
            this.btnResetWinSock.Click += new System.EventHandler(this.btnResetWinSock_Click);
            // 
            // btnUnableUpdate
            // 
            this.btnUnableUpdate.Location = new System.Drawing.Point(37, 36);
            this.btnUnableUpdate.Name = "btnUnableUpdate";
            this.btnUnableUpdate.Size = new System.Drawing.Size(204, 23);
            this.btnUnableUpdate.TabIndex = 2;
            this.btnUnableUpdate.Text = "无法升级软件";
            this.btnUnableUpdate.UseVisualStyleBackColor = true;
            this.btnUnableUpdate.Click += new System.EventHandler(this.btnUnableUpdate_Click);
            // 
            // btnGetWindowsAppError
            // 
            this.btnGetWindowsAppError.Location = new System.Drawing.Point(37, 169);
            this.btnGetWindowsAppError.Name = "btnGetWindowsAppError";
            this.btnGetWindowsAppError.Size = new System.Drawing.Size(204, 23);
            this.btnGetWindowsAppError.TabIndex = 3;
            this.btnGetWindowsAppError.Text = "显示windows上应用程序错误日志";
            this.btnGetWindowsAppError.UseVisualStyleBackColor = true;
            this.btnGetWindowsAppError.Click += new System.EventHandler(this.btnGetWindowsAppError_Click);
            // 
            // ToolStore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 234);
            this.Controls.Add(this.btnGetWindowsAppError);
            this.Controls.Add(this.btnUnableUpdate);
            this.Controls.Add(this.btnResetWinSock);
            this.Controls.Add(this.btnFailedToLoad);
            this.Name = "ToolStore";
            this.Text = "工具库";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnFailedToLoad;
        private System.Windows.Forms.Button btnResetWinSock;
        private System.Windows.Forms.Button btnUnableUpdate;
        private System.Windows.Forms.Button btnGetWindowsAppError;
    }
}
