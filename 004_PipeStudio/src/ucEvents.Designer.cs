namespace PipeStudio
{
    partial class ucEvents
    {
        private System.Windows.Forms.FlowLayoutPanel pnlTop;
        public System.Windows.Forms.Button btnStart;
        public System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ListView lvEvents;

        /// <summary>
        /// The read and stop buttons with the progress label on top, the events table below.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.FlowLayoutPanel();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lvEvents = new System.Windows.Forms.ListView();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnStart);
            this.pnlTop.Controls.Add(this.btnStop);
            this.pnlTop.Controls.Add(this.lblStatus);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Height = 48;
            this.pnlTop.Name = "pnlTop";
            // 
            // btnStart, btnStop
            // 
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(130, 36);
            this.btnStart.Tag = "_START";
            this.btnStart.Text = "_Read events";
            this.btnStart.Click += new System.EventHandler(this.btnCommand_Click);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(100, 36);
            this.btnStop.Tag = "_STOP";
            this.btnStop.Text = "_Stop";
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.btnCommand_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(8, 12, 0, 0);
            // 
            // lvEvents
            // 
            this.lvEvents.Columns.Add("_Time", 140);
            this.lvEvents.Columns.Add("_Who", 120);
            this.lvEvents.Columns.Add("_Class", 80);
            this.lvEvents.Columns.Add("_Event", 280);
            this.lvEvents.Columns.Add("_Detail", 140);
            this.lvEvents.Columns.Add("_Active", 70);
            this.lvEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEvents.FullRowSelect = true;
            this.lvEvents.Name = "lvEvents";
            this.lvEvents.View = System.Windows.Forms.View.Details;
            // 
            // ucEvents
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lvEvents);
            this.Controls.Add(this.pnlTop);
            this.Name = "ucEvents";
            this.Size = new System.Drawing.Size(1000, 700);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
