namespace SoftRepairTool
{
    partial class frmMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.pgbShowPrecent = new System.Windows.Forms.ProgressBar();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStartRepair = new System.Windows.Forms.Button();
            this.lstb_log = new System.Windows.Forms.ListBox();
            this.btnToolStore = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pgbShowPrecent
            // 
            this.pgbShowPrecent.Location = new System.Drawing.Point(10, 12);
            this.pgbShowPrecent.Name = "pgbShowPrecent";
            this.pgbShowPrecent.Size = new System.Drawing.Size(311, 19);
            this.pgbShowPrecent.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(251, 203);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnStartRepair
            // 
            this.btnStartRepair.Location = new System.Drawing.Point(165, 204);
            this.btnStartRepair.Name = "btnStartRepair";
            this.btnStartRepair.Size = new System.Drawing.Size(75, 23);
            this.btnStartRepair.TabIndex = 3;
            this.btnStartRepair.Text = "开始修复";
            this.btnStartRepair.UseVisualStyleBackColor = true;
            this.btnStartRepair.Click += new System.EventHandler(this.btnStartRepair_Click);
            // 
            // lstb_log
            // 
            this.lstb_log.FormattingEnabled = true;
            this.lstb_log.ItemHeight = 12;
            this.lstb_log.Location = new System.Drawing.Point(10, 37);
            this.lstb_log.Name = "lstb_log";
            this.lstb_log.Size = new System.Drawing.Size(316, 160);
            this.lstb_log.TabIndex = 5;
            // 
            // btnToolStore
            // 
            this.btnToolStore.Location = new System.Drawing.Point(76, 204);
            this.btnToolStore.Name = "btnToolStore";
            this.btnToolStore.Size = new System.Drawing.Size(75, 23);
            this.btnToolStore.TabIndex = 6;
            this.btnToolStore.Text = "工具库";
            this.btnToolStore.UseVisualStyleBackColor = true;
            this.btnToolStore.Click += new System.EventHandler(this.btnToolStore_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 233);
            this.Controls.Add(this.btnToolStore);
            this.Controls.Add(this.lstb_log);
            this.Controls.Add(this.btnStartRepair);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pgbShowPrecent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "软件修复工具(v1.3.8)";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ProgressBar pgbShowPrecent;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnStartRepair;
        private System.Windows.Forms.ListBox lstb_log;
        private System.Windows.Forms.Button btnToolStore;
    }
}
