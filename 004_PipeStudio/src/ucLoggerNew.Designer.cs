namespace PipeStudio
{
    partial class ucLoggerNew
    {
        private System.Windows.Forms.FlowLayoutPanel pnlTop;
        public System.Windows.Forms.Button btnStart;
        public System.Windows.Forms.Button btnStop;
        public System.Windows.Forms.Button btnClean;
        public System.Windows.Forms.Button btnSave;
        public System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.TableLayoutPanel tlpPlot;
        private LiveCharts.WinForms.CartesianChart ccDetector1;
        private LiveCharts.WinForms.CartesianChart ccDetector2;
        private System.Windows.Forms.ListView lvEvents;

        /// <summary>
        /// The buttons and the progress label on top, the two detectors' charts, the value under
        /// the cursor and the events in time below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.FlowLayoutPanel();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnClean = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblValue = new System.Windows.Forms.Label();
            this.tlpPlot = new System.Windows.Forms.TableLayoutPanel();
            this.ccDetector1 = new LiveCharts.WinForms.CartesianChart();
            this.ccDetector2 = new LiveCharts.WinForms.CartesianChart();
            this.lvEvents = new System.Windows.Forms.ListView();
            this.pnlTop.SuspendLayout();
            this.tlpPlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnStart);
            this.pnlTop.Controls.Add(this.btnStop);
            this.pnlTop.Controls.Add(this.btnClean);
            this.pnlTop.Controls.Add(this.btnSave);
            this.pnlTop.Controls.Add(this.btnOpen);
            this.pnlTop.Controls.Add(this.lblStatus);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Height = 48;
            this.pnlTop.Name = "pnlTop";
            // 
            // buttons
            // 
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(130, 36);
            this.btnStart.Tag = "_START";
            this.btnStart.Text = "_Download logs";
            this.btnStart.Click += new System.EventHandler(this.btnCommand_Click);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(100, 36);
            this.btnStop.Tag = "_STOP";
            this.btnStop.Text = "_Stop";
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.btnCommand_Click);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(100, 36);
            this.btnClean.Tag = "_CLEAN";
            this.btnClean.Text = "_Clean";
            this.btnClean.Click += new System.EventHandler(this.btnCommand_Click);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(130, 36);
            this.btnSave.Tag = "_SAVE";
            this.btnSave.Text = "_Save snapshot";
            this.btnSave.Click += new System.EventHandler(this.btnCommand_Click);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(130, 36);
            this.btnOpen.Tag = "_OPEN";
            this.btnOpen.Text = "_Open snapshot";
            this.btnOpen.Click += new System.EventHandler(this.btnCommand_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(8, 2, 0, 0);
            // 
            // lblValue
            // 
            this.lblValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblValue.Height = 22;
            this.lblValue.Name = "lblValue";
            this.lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpPlot
            // 
            this.tlpPlot.ColumnCount = 1;
            this.tlpPlot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPlot.Controls.Add(this.ccDetector1, 0, 0);
            this.tlpPlot.Controls.Add(this.ccDetector2, 0, 1);
            this.tlpPlot.Controls.Add(this.lvEvents, 0, 2);
            this.tlpPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPlot.Name = "tlpPlot";
            this.tlpPlot.RowCount = 3;
            this.tlpPlot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37F));
            this.tlpPlot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37F));
            this.tlpPlot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 26F));
            // 
            // ccDetector1, ccDetector2
            // 
            this.ccDetector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ccDetector1.Name = "ccDetector1";
            this.ccDetector1.LegendLocation = LiveCharts.LegendLocation.Top;
            this.ccDetector1.Tag = 0;
            this.ccDetector1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ccDetector_MouseMove);
            this.ccDetector2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ccDetector2.Name = "ccDetector2";
            this.ccDetector2.LegendLocation = LiveCharts.LegendLocation.Top;
            this.ccDetector2.Tag = 1;
            this.ccDetector2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ccDetector_MouseMove);
            // 
            // lvEvents
            // 
            this.lvEvents.Columns.Add("_Time", 130);
            this.lvEvents.Columns.Add("_Who", 110);
            this.lvEvents.Columns.Add("_Event", 260);
            this.lvEvents.Columns.Add("_Detail", 130);
            this.lvEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEvents.FullRowSelect = true;
            this.lvEvents.Name = "lvEvents";
            this.lvEvents.View = System.Windows.Forms.View.Details;
            // 
            // ucLoggerNew
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpPlot);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.pnlTop);
            this.Name = "ucLoggerNew";
            this.Size = new System.Drawing.Size(1000, 700);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.tlpPlot.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
