namespace PipeStudio
{
    partial class ucDisplay
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picture = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();

            // 
            // picture
            // 
            this.picture.Location = new System.Drawing.Point(49, 28);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(576, 192);
            this.picture.TabIndex = 9;
            this.picture.TabStop = false;

            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::PipeStudio.Properties.Resources.lexan;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(7, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(659, 571);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);

            // timer1
            this.timer1.Enabled = true;
            this.timer1.Interval = 667;
            this.timer1.Tick += new System.EventHandler(this.timer_Tick);

            // ucDisplay
            this.Controls.Add(this.picture);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ucDisplay";
            this.Size = new System.Drawing.Size(670, 532);
            this.Load += new System.EventHandler(this.FrmScreenshot_Load);

            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();

            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlFront;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlSplitter;
        private System.Windows.Forms.Label lblSplitter;
        private System.Windows.Forms.Panel pnlBit0;
        private System.Windows.Forms.Label lblBit0;
        private System.Windows.Forms.Panel pnlLogoBit0;
        private System.Windows.Forms.Panel pnlBit1;
        private System.Windows.Forms.Label lblBit1;
        private System.Windows.Forms.Panel pnlLogoBit1;
        private System.Windows.Forms.Panel pnlBit4;
        private System.Windows.Forms.Label lblBit4;
        private System.Windows.Forms.Panel pnlLogoBit4;
        private System.Windows.Forms.Panel pnlBit7;
        private System.Windows.Forms.Label lblBit7;
        private System.Windows.Forms.Panel pnlLogoBit7;
        private System.Windows.Forms.Panel pnlBit8;
        private System.Windows.Forms.Label lblBit8;
        private System.Windows.Forms.Panel panel64;
        private System.Windows.Forms.Panel pnlBit10;
        private System.Windows.Forms.Label lblBit10;
        private System.Windows.Forms.Panel pnlLogoBit10;
        private System.Windows.Forms.Panel pnlBit11;
        private System.Windows.Forms.Label lvlBit11;
        private System.Windows.Forms.Panel pnlLogoBit11;
        private System.Windows.Forms.Panel pnlBit12;
        private System.Windows.Forms.Label lblBit12;
        private System.Windows.Forms.Panel pnlLogoBit12;
        private System.Windows.Forms.Panel pnlBit9;
        private System.Windows.Forms.Label lblBit9;
        private System.Windows.Forms.Panel pnlLogoBit9;
        private System.Windows.Forms.Panel pnlScheda;
        private System.Windows.Forms.Panel pnlBit2;
        private System.Windows.Forms.Label lblBit2;
        private System.Windows.Forms.Panel pnlLogoBit2;
        private System.Windows.Forms.Panel pnlBit3;
        private System.Windows.Forms.Label lblBit3;
        private System.Windows.Forms.Panel pnlLogoBit3;
        private System.Windows.Forms.Panel pnlBit5;
        private System.Windows.Forms.Label lblBit5;
        private System.Windows.Forms.Panel pnlLogoBit5;
        private System.Windows.Forms.Panel pnlBit6;
        private System.Windows.Forms.Label lblBit6;
        private System.Windows.Forms.Panel pnlLogoBit6;
        private System.Windows.Forms.Panel pnlIO2;
        private System.Windows.Forms.Label lblIO2;
        public System.Windows.Forms.Button btnIO2;
        private System.Windows.Forms.Panel pnlIO1;
        private System.Windows.Forms.Label lblIO1;
        public System.Windows.Forms.Button btnIO1;
        private System.Windows.Forms.Panel pnlRelay1;
        private System.Windows.Forms.Label lblRelay1;
        public System.Windows.Forms.Button btnRelay1;
        private System.Windows.Forms.Panel pnlRelay2;
        private System.Windows.Forms.Label lblRelay2;
        public System.Windows.Forms.Button btnRelay2;
        private System.Windows.Forms.Panel pnlRelay4;
        private System.Windows.Forms.Label lblRelay4;
        public System.Windows.Forms.Button btnRelay4;
        private System.Windows.Forms.Panel pnlRelay3;
        private System.Windows.Forms.Label lblRelay3;
        public System.Windows.Forms.Button btnRelay3;
        private System.Windows.Forms.Panel pnlRelay5;
        private System.Windows.Forms.Label lblRelay5;
        public System.Windows.Forms.Button btnRelay5;
        private System.Windows.Forms.Panel pnlIO3;
        private System.Windows.Forms.Label lblIO3;
        public System.Windows.Forms.Button btnIO3;
        private System.Windows.Forms.Panel pnlRelay6;
        private System.Windows.Forms.Label lblRelay6;
        public System.Windows.Forms.Button btnRelay6;
        private System.Windows.Forms.Panel pnlIO4;
        private System.Windows.Forms.Label lblIO4;
        public System.Windows.Forms.Button btnIO4;
        private System.Windows.Forms.Label lblNoProblem;
        private System.Windows.Forms.Panel lblLogoBit13;
        private System.Windows.Forms.Panel pnlBit14;
        private System.Windows.Forms.Label lblBit14;
        private System.Windows.Forms.Panel pnlLogoBit14;
        private System.Windows.Forms.Panel pnlBit15;
        private System.Windows.Forms.Label lblBit15;
        private System.Windows.Forms.Panel pnlLogoBit15;
        private System.Windows.Forms.Label lblIO4Volt;
        private System.Windows.Forms.Label lblIO3Volt;
        private System.Windows.Forms.Label lblIO2Volt;
        private System.Windows.Forms.Label lblIO1Volt;
        private System.Windows.Forms.Label lblAuxVolt;
        private System.Windows.Forms.Label lblPrimVolt;
        private System.Windows.Forms.Panel panel6;
        public System.Windows.Forms.Button btnVolt;
        public System.Windows.Forms.Button btnStart;
        public System.Windows.Forms.Panel pnlNoProblem;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblRPM;
        private System.Windows.Forms.Label lblRPMlabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picture;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer1;
    }
}
