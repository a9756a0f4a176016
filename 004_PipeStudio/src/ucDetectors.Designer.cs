namespace PipeStudio
{
    partial class ucDetectors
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucDetectors));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.ckbEnableDet2 = new MetroFramework.Controls.MetroCheckBox();
            this.pnlDetector2 = new System.Windows.Forms.Panel();
            this.pnlThresholdSplitterDet2 = new System.Windows.Forms.Panel();
            this.lblTh2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnThD2 = new System.Windows.Forms.Button();
            this.pnlSplitterDet2 = new System.Windows.Forms.Panel();
            this.lblDet2 = new System.Windows.Forms.Label();
            this.pnlThresholdDet2 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblLogger2 = new System.Windows.Forms.Label();
            this.txtLogger2 = new System.Windows.Forms.TextBox();
            this.txtCustomLabel2 = new System.Windows.Forms.TextBox();
            this.txtH2 = new System.Windows.Forms.TextBox();
            this.lblWarning2 = new System.Windows.Forms.Label();
            this.txtWarning2 = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtCustom2 = new System.Windows.Forms.TextBox();
            this.lblTemp2 = new System.Windows.Forms.Label();
            this.lblCustom2 = new System.Windows.Forms.Label();
            this.txtTemp2 = new System.Windows.Forms.TextBox();
            this.txtL2 = new System.Windows.Forms.TextBox();
            this.lblLow2 = new System.Windows.Forms.Label();
            this.lblFlow2 = new System.Windows.Forms.Label();
            this.pnlDet2 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtSens2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblS2 = new System.Windows.Forms.Label();
            this.btnUnlock2 = new System.Windows.Forms.Button();
            this.lblClasse2 = new System.Windows.Forms.Label();
            this.cbClass2 = new System.Windows.Forms.ComboBox();
            this.lblDelay2 = new System.Windows.Forms.Label();
            this.txtNF2 = new System.Windows.Forms.TextBox();
            this.txtDelay2 = new System.Windows.Forms.TextBox();
            this.lblNFori2 = new System.Windows.Forms.Label();
            this.txtNFlow2 = new System.Windows.Forms.TextBox();
            this.lblNFlow2 = new System.Windows.Forms.Label();
            this.pnlInfoD2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLabelD2 = new System.Windows.Forms.TextBox();
            this.lblSerialNumberDet2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblCalcClassDet2 = new System.Windows.Forms.Label();
            this.lblHoleDet2 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblLenDet2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlLogoDet2 = new System.Windows.Forms.Panel();
            this.lblNum2 = new System.Windows.Forms.Label();
            this.ckbEnableDet1 = new MetroFramework.Controls.MetroCheckBox();
            this.pnlDetector1 = new System.Windows.Forms.Panel();
            this.pnlThresholdSplitterDet1 = new System.Windows.Forms.Panel();
            this.btnThD1 = new System.Windows.Forms.Button();
            this.lblTh1 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pnlSplitterDet1 = new System.Windows.Forms.Panel();
            this.lblDet1 = new System.Windows.Forms.Label();
            this.pnlInfoD1 = new System.Windows.Forms.Panel();
            this.lblSerialNumberLabel = new System.Windows.Forms.Label();
            this.lblSerialNumberDet1 = new System.Windows.Forms.Label();
            this.lblCalcClassDet1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtLabelD1 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblHoleDet1 = new System.Windows.Forms.Label();
            this.lblHoleCountLabel = new System.Windows.Forms.Label();
            this.lblLenDet1 = new System.Windows.Forms.Label();
            this.pnlLogoDet1 = new System.Windows.Forms.Panel();
            this.lblNum1 = new System.Windows.Forms.Label();
            this.pnlThresholdDet1 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblLogger1 = new System.Windows.Forms.Label();
            this.txtLogger = new System.Windows.Forms.TextBox();
            this.txtCustomLabel1 = new System.Windows.Forms.TextBox();
            this.txtH1 = new System.Windows.Forms.TextBox();
            this.lblWarning1 = new System.Windows.Forms.Label();
            this.txtWarning1 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtCustom1 = new System.Windows.Forms.TextBox();
            this.lblTemp1 = new System.Windows.Forms.Label();
            this.lblCustom1 = new System.Windows.Forms.Label();
            this.txtTemp1 = new System.Windows.Forms.TextBox();
            this.txtL1 = new System.Windows.Forms.TextBox();
            this.lblLow1 = new System.Windows.Forms.Label();
            this.lblFlow1 = new System.Windows.Forms.Label();
            this.pnlDet1 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtSens1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNFlow1 = new System.Windows.Forms.TextBox();
            this.lblNFlow1 = new System.Windows.Forms.Label();
            this.lblS1 = new System.Windows.Forms.Label();
            this.lblClasse1 = new System.Windows.Forms.Label();
            this.cbClass1 = new System.Windows.Forms.ComboBox();
            this.lblDelay1 = new System.Windows.Forms.Label();
            this.txtDelay1 = new System.Windows.Forms.TextBox();
            this.lblNFori1 = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.pnlDetector2.SuspendLayout();
            this.pnlThresholdSplitterDet2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlSplitterDet2.SuspendLayout();
            this.pnlThresholdDet2.SuspendLayout();
            this.pnlDet2.SuspendLayout();
            this.pnlInfoD2.SuspendLayout();
            this.pnlLogoDet2.SuspendLayout();
            this.pnlDetector1.SuspendLayout();
            this.pnlThresholdSplitterDet1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.pnlSplitterDet1.SuspendLayout();
            this.pnlInfoD1.SuspendLayout();
            this.pnlLogoDet1.SuspendLayout();
            this.pnlThresholdDet1.SuspendLayout();
            this.pnlDet1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.ckbEnableDet2);
            this.pnlMain.Controls.Add(this.pnlDetector2);
            this.pnlMain.Controls.Add(this.ckbEnableDet1);
            this.pnlMain.Controls.Add(this.pnlDetector1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlMain.Size = new System.Drawing.Size(830, 509);
            this.pnlMain.TabIndex = 1;
            // 
            // ckbEnableDet2
            // 
            this.ckbEnableDet2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ckbEnableDet2.Checked = true;
            this.ckbEnableDet2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEnableDet2.ForeColor = System.Drawing.Color.DimGray;
            this.ckbEnableDet2.Location = new System.Drawing.Point(421, 117);
            this.ckbEnableDet2.Margin = new System.Windows.Forms.Padding(2);
            this.ckbEnableDet2.Name = "ckbEnableDet2";
            this.ckbEnableDet2.Size = new System.Drawing.Size(23, 20);
            this.ckbEnableDet2.Style = (MetroFramework.MetroColorStyle)15;
            this.ckbEnableDet2.TabIndex = 528;
            this.ckbEnableDet2.Tag = "ENABLEDET";
            this.ckbEnableDet2.UseCustomBackColor = true;
            this.ckbEnableDet2.UseCustomForeColor = true;
            this.ckbEnableDet2.UseSelectable = true;
            this.ckbEnableDet2.CheckedChanged += new System.EventHandler(this.ckbEnableDet_CheckedChanged);
            // 
            // pnlDetector2
            // 
            this.pnlDetector2.AutoScroll = true;
            this.pnlDetector2.Controls.Add(this.pnlThresholdSplitterDet2);
            this.pnlDetector2.Controls.Add(this.pnlSplitterDet2);
            this.pnlDetector2.Controls.Add(this.pnlThresholdDet2);
            this.pnlDetector2.Controls.Add(this.pnlDet2);
            this.pnlDetector2.Controls.Add(this.pnlInfoD2);
            this.pnlDetector2.Controls.Add(this.pnlLogoDet2);
            this.pnlDetector2.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDetector2.Location = new System.Drawing.Point(419, 0);
            this.pnlDetector2.Margin = new System.Windows.Forms.Padding(2);
            this.pnlDetector2.Name = "pnlDetector2";
            this.pnlDetector2.Size = new System.Drawing.Size(409, 509);
            this.pnlDetector2.TabIndex = 1;
            // 
            // pnlThresholdSplitterDet2
            // 
            this.pnlThresholdSplitterDet2.Controls.Add(this.lblTh2);
            this.pnlThresholdSplitterDet2.Controls.Add(this.pictureBox1);
            this.pnlThresholdSplitterDet2.Controls.Add(this.btnThD2);
            this.pnlThresholdSplitterDet2.Location = new System.Drawing.Point(3, 226);
            this.pnlThresholdSplitterDet2.Margin = new System.Windows.Forms.Padding(2);
            this.pnlThresholdSplitterDet2.Name = "pnlThresholdSplitterDet2";
            this.pnlThresholdSplitterDet2.Size = new System.Drawing.Size(383, 28);
            this.pnlThresholdSplitterDet2.TabIndex = 555;
            // 
            // lblTh2
            // 
            this.lblTh2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTh2.AutoSize = true;
            this.lblTh2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTh2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblTh2.ForeColor = System.Drawing.Color.Crimson;
            this.lblTh2.Location = new System.Drawing.Point(27, 6);
            this.lblTh2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTh2.Name = "lblTh2";
            this.lblTh2.Size = new System.Drawing.Size(89, 18);
            this.lblTh2.TabIndex = 14;
            this.lblTh2.Tag = "0";
            this.lblTh2.Text = "_Threshold";
            this.lblTh2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PipeStudio.Properties.Resources.splitter__settings;
            this.pictureBox1.Location = new System.Drawing.Point(22, 6);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(361, 16);
            this.pictureBox1.TabIndex = 195;
            this.pictureBox1.TabStop = false;
            // 
            // btnThD2
            // 
            this.btnThD2.BackColor = System.Drawing.Color.Transparent;
            this.btnThD2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnThD2.BackgroundImage")));
            this.btnThD2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnThD2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnThD2.FlatAppearance.BorderSize = 0;
            this.btnThD2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnThD2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnThD2.ForeColor = System.Drawing.Color.White;
            this.btnThD2.ImageIndex = 4;
            this.btnThD2.Location = new System.Drawing.Point(7, 6);
            this.btnThD2.Margin = new System.Windows.Forms.Padding(0);
            this.btnThD2.Name = "btnThD2";
            this.btnThD2.Size = new System.Drawing.Size(15, 16);
            this.btnThD2.TabIndex = 194;
            this.btnThD2.Tag = "TH2";
            this.btnThD2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnThD2.UseVisualStyleBackColor = false;
            this.btnThD2.Click += new System.EventHandler(this.btnTh_Click);
            // 
            // pnlSplitterDet2
            // 
            this.pnlSplitterDet2.BackgroundImage = global::PipeStudio.Properties.Resources.splitter__settings;
            this.pnlSplitterDet2.Controls.Add(this.lblDet2);
            this.pnlSplitterDet2.Location = new System.Drawing.Point(3, 118);
            this.pnlSplitterDet2.Margin = new System.Windows.Forms.Padding(2, 8, 2, 2);
            this.pnlSplitterDet2.Name = "pnlSplitterDet2";
            this.pnlSplitterDet2.Size = new System.Drawing.Size(383, 20);
            this.pnlSplitterDet2.TabIndex = 553;
            // 
            // lblDet2
            // 
            this.lblDet2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDet2.AutoSize = true;
            this.lblDet2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblDet2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblDet2.ForeColor = System.Drawing.Color.Crimson;
            this.lblDet2.Location = new System.Drawing.Point(27, 0);
            this.lblDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDet2.Name = "lblDet2";
            this.lblDet2.Size = new System.Drawing.Size(74, 18);
            this.lblDet2.TabIndex = 552;
            this.lblDet2.Tag = "0";
            this.lblDet2.Text = "_Enabled";
            this.lblDet2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlThresholdDet2
            // 
            this.pnlThresholdDet2.BackColor = System.Drawing.Color.Transparent;
            this.pnlThresholdDet2.Controls.Add(this.label13);
            this.pnlThresholdDet2.Controls.Add(this.label15);
            this.pnlThresholdDet2.Controls.Add(this.label16);
            this.pnlThresholdDet2.Controls.Add(this.label17);
            this.pnlThresholdDet2.Controls.Add(this.label18);
            this.pnlThresholdDet2.Controls.Add(this.lblLogger2);
            this.pnlThresholdDet2.Controls.Add(this.txtLogger2);
            this.pnlThresholdDet2.Controls.Add(this.txtCustomLabel2);
            this.pnlThresholdDet2.Controls.Add(this.txtH2);
            this.pnlThresholdDet2.Controls.Add(this.lblWarning2);
            this.pnlThresholdDet2.Controls.Add(this.txtWarning2);
            this.pnlThresholdDet2.Controls.Add(this.label28);
            this.pnlThresholdDet2.Controls.Add(this.txtCustom2);
            this.pnlThresholdDet2.Controls.Add(this.lblTemp2);
            this.pnlThresholdDet2.Controls.Add(this.lblCustom2);
            this.pnlThresholdDet2.Controls.Add(this.txtTemp2);
            this.pnlThresholdDet2.Controls.Add(this.txtL2);
            this.pnlThresholdDet2.Controls.Add(this.lblLow2);
            this.pnlThresholdDet2.Controls.Add(this.lblFlow2);
            this.pnlThresholdDet2.Location = new System.Drawing.Point(3, 257);
            this.pnlThresholdDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pnlThresholdDet2.Name = "pnlThresholdDet2";
            this.pnlThresholdDet2.Size = new System.Drawing.Size(383, 174);
            this.pnlThresholdDet2.TabIndex = 554;
            this.pnlThresholdDet2.Tag = "GENERAL";
            this.pnlThresholdDet2.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 7F);
            this.label13.ForeColor = System.Drawing.Color.DimGray;
            this.label13.Location = new System.Drawing.Point(204, 89);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(16, 13);
            this.label13.TabIndex = 562;
            this.label13.Text = "%";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 7F);
            this.label15.ForeColor = System.Drawing.Color.DimGray;
            this.label15.Location = new System.Drawing.Point(294, 89);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(16, 13);
            this.label15.TabIndex = 561;
            this.label15.Text = "%";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 7F);
            this.label16.ForeColor = System.Drawing.Color.DimGray;
            this.label16.Location = new System.Drawing.Point(212, 139);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 13);
            this.label16.TabIndex = 560;
            this.label16.Text = "%";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 7F);
            this.label17.ForeColor = System.Drawing.Color.DimGray;
            this.label17.Location = new System.Drawing.Point(213, 113);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(18, 13);
            this.label17.TabIndex = 559;
            this.label17.Text = "°C";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 7F);
            this.label18.ForeColor = System.Drawing.Color.DimGray;
            this.label18.Location = new System.Drawing.Point(212, 16);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(16, 13);
            this.label18.TabIndex = 558;
            this.label18.Text = "%";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLogger2
            // 
            this.lblLogger2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLogger2.ForeColor = System.Drawing.Color.DimGray;
            this.lblLogger2.Location = new System.Drawing.Point(-24, 135);
            this.lblLogger2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLogger2.Name = "lblLogger2";
            this.lblLogger2.Size = new System.Drawing.Size(152, 20);
            this.lblLogger2.TabIndex = 554;
            this.lblLogger2.Text = "_Logger";
            this.lblLogger2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLogger2
            // 
            this.txtLogger2.BackColor = System.Drawing.Color.White;
            this.txtLogger2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLogger2.ForeColor = System.Drawing.Color.DimGray;
            this.txtLogger2.Location = new System.Drawing.Point(128, 134);
            this.txtLogger2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtLogger2.Name = "txtLogger2";
            this.txtLogger2.Size = new System.Drawing.Size(83, 22);
            this.txtLogger2.TabIndex = 553;
            this.txtLogger2.Tag = "T-LOG";
            this.txtLogger2.Text = "0";
            // 
            // txtCustomLabel2
            // 
            this.txtCustomLabel2.BackColor = System.Drawing.Color.White;
            this.txtCustomLabel2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCustomLabel2.ForeColor = System.Drawing.Color.DimGray;
            this.txtCustomLabel2.Location = new System.Drawing.Point(215, 39);
            this.txtCustomLabel2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtCustomLabel2.Name = "txtCustomLabel2";
            this.txtCustomLabel2.Size = new System.Drawing.Size(155, 22);
            this.txtCustomLabel2.TabIndex = 549;
            this.txtCustomLabel2.Tag = "T_CUSLBL";
            // 
            // txtH2
            // 
            this.txtH2.BackColor = System.Drawing.Color.White;
            this.txtH2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtH2.ForeColor = System.Drawing.Color.DimGray;
            this.txtH2.Location = new System.Drawing.Point(215, 67);
            this.txtH2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtH2.Name = "txtH2";
            this.txtH2.Size = new System.Drawing.Size(81, 22);
            this.txtH2.TabIndex = 543;
            this.txtH2.Tag = "T-FHIGH";
            this.txtH2.Text = "0";
            // 
            // lblWarning2
            // 
            this.lblWarning2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblWarning2.ForeColor = System.Drawing.Color.DimGray;
            this.lblWarning2.Location = new System.Drawing.Point(-24, 11);
            this.lblWarning2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWarning2.Name = "lblWarning2";
            this.lblWarning2.Size = new System.Drawing.Size(152, 20);
            this.lblWarning2.TabIndex = 538;
            this.lblWarning2.Text = "_Warning";
            this.lblWarning2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWarning2
            // 
            this.txtWarning2.BackColor = System.Drawing.Color.White;
            this.txtWarning2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWarning2.ForeColor = System.Drawing.Color.DimGray;
            this.txtWarning2.Location = new System.Drawing.Point(128, 11);
            this.txtWarning2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtWarning2.Name = "txtWarning2";
            this.txtWarning2.Size = new System.Drawing.Size(83, 22);
            this.txtWarning2.TabIndex = 537;
            this.txtWarning2.Tag = "T-WAR";
            this.txtWarning2.Text = "0";
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Arial", 7F);
            this.label28.ForeColor = System.Drawing.Color.DimGray;
            this.label28.Location = new System.Drawing.Point(261, 83);
            this.label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(36, 20);
            this.label28.TabIndex = 547;
            this.label28.Text = "_High";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCustom2
            // 
            this.txtCustom2.BackColor = System.Drawing.Color.White;
            this.txtCustom2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCustom2.ForeColor = System.Drawing.Color.DimGray;
            this.txtCustom2.Location = new System.Drawing.Point(128, 39);
            this.txtCustom2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtCustom2.Name = "txtCustom2";
            this.txtCustom2.Size = new System.Drawing.Size(83, 22);
            this.txtCustom2.TabIndex = 539;
            this.txtCustom2.Tag = "T-CUS";
            this.txtCustom2.Text = "0";
            // 
            // lblTemp2
            // 
            this.lblTemp2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTemp2.ForeColor = System.Drawing.Color.DimGray;
            this.lblTemp2.Location = new System.Drawing.Point(-24, 107);
            this.lblTemp2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTemp2.Name = "lblTemp2";
            this.lblTemp2.Size = new System.Drawing.Size(152, 20);
            this.lblTemp2.TabIndex = 546;
            this.lblTemp2.Text = "_Temperature";
            this.lblTemp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCustom2
            // 
            this.lblCustom2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCustom2.ForeColor = System.Drawing.Color.DimGray;
            this.lblCustom2.Location = new System.Drawing.Point(-24, 40);
            this.lblCustom2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCustom2.Name = "lblCustom2";
            this.lblCustom2.Size = new System.Drawing.Size(152, 20);
            this.lblCustom2.TabIndex = 540;
            this.lblCustom2.Text = "_Custom";
            this.lblCustom2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTemp2
            // 
            this.txtTemp2.BackColor = System.Drawing.Color.White;
            this.txtTemp2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTemp2.ForeColor = System.Drawing.Color.DimGray;
            this.txtTemp2.Location = new System.Drawing.Point(128, 106);
            this.txtTemp2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtTemp2.Name = "txtTemp2";
            this.txtTemp2.Size = new System.Drawing.Size(83, 22);
            this.txtTemp2.TabIndex = 545;
            this.txtTemp2.Tag = "T-TEMP";
            this.txtTemp2.Text = "0";
            // 
            // txtL2
            // 
            this.txtL2.BackColor = System.Drawing.Color.White;
            this.txtL2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtL2.ForeColor = System.Drawing.Color.DimGray;
            this.txtL2.Location = new System.Drawing.Point(128, 67);
            this.txtL2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtL2.Name = "txtL2";
            this.txtL2.Size = new System.Drawing.Size(83, 22);
            this.txtL2.TabIndex = 541;
            this.txtL2.Tag = "T-FLOW";
            this.txtL2.Text = "0";
            // 
            // lblLow2
            // 
            this.lblLow2.Font = new System.Drawing.Font("Arial", 7F);
            this.lblLow2.ForeColor = System.Drawing.Color.DimGray;
            this.lblLow2.Location = new System.Drawing.Point(167, 83);
            this.lblLow2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLow2.Name = "lblLow2";
            this.lblLow2.Size = new System.Drawing.Size(44, 20);
            this.lblLow2.TabIndex = 544;
            this.lblLow2.Text = "_Low";
            this.lblLow2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFlow2
            // 
            this.lblFlow2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblFlow2.ForeColor = System.Drawing.Color.DimGray;
            this.lblFlow2.Location = new System.Drawing.Point(-24, 68);
            this.lblFlow2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFlow2.Name = "lblFlow2";
            this.lblFlow2.Size = new System.Drawing.Size(152, 20);
            this.lblFlow2.TabIndex = 542;
            this.lblFlow2.Text = "_Flow";
            this.lblFlow2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlDet2
            // 
            this.pnlDet2.BackColor = System.Drawing.Color.Transparent;
            this.pnlDet2.Controls.Add(this.label23);
            this.pnlDet2.Controls.Add(this.label20);
            this.pnlDet2.Controls.Add(this.txtSens2);
            this.pnlDet2.Controls.Add(this.label3);
            this.pnlDet2.Controls.Add(this.lblS2);
            this.pnlDet2.Controls.Add(this.btnUnlock2);
            this.pnlDet2.Controls.Add(this.lblClasse2);
            this.pnlDet2.Controls.Add(this.cbClass2);
            this.pnlDet2.Controls.Add(this.lblDelay2);
            this.pnlDet2.Controls.Add(this.txtNF2);
            this.pnlDet2.Controls.Add(this.txtDelay2);
            this.pnlDet2.Controls.Add(this.lblNFori2);
            this.pnlDet2.Controls.Add(this.txtNFlow2);
            this.pnlDet2.Controls.Add(this.lblNFlow2);
            this.pnlDet2.Location = new System.Drawing.Point(2, 139);
            this.pnlDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pnlDet2.Name = "pnlDet2";
            this.pnlDet2.Size = new System.Drawing.Size(383, 82);
            this.pnlDet2.TabIndex = 556;
            this.pnlDet2.Tag = "ENABLEDET2";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(260, 63);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(28, 11);
            this.label23.TabIndex = 588;
            this.label23.Text = "l/min";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(260, 41);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(46, 11);
            this.label20.TabIndex = 587;
            this.label20.Text = "E-5 dB/m";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSens2
            // 
            this.txtSens2.BackColor = System.Drawing.Color.White;
            this.txtSens2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSens2.ForeColor = System.Drawing.Color.DimGray;
            this.txtSens2.Location = new System.Drawing.Point(156, 34);
            this.txtSens2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtSens2.Name = "txtSens2";
            this.txtSens2.Size = new System.Drawing.Size(100, 22);
            this.txtSens2.TabIndex = 566;
            this.txtSens2.Tag = "G-SENS";
            this.txtSens2.Text = "0";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 10F);
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Location = new System.Drawing.Point(2, 35);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 20);
            this.label3.TabIndex = 567;
            this.label3.Text = "_Sensibilità";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblS2
            // 
            this.lblS2.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblS2.ForeColor = System.Drawing.Color.DimGray;
            this.lblS2.Location = new System.Drawing.Point(238, 83);
            this.lblS2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblS2.Name = "lblS2";
            this.lblS2.Size = new System.Drawing.Size(44, 20);
            this.lblS2.TabIndex = 549;
            this.lblS2.Text = "(s)";
            this.lblS2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnUnlock2
            // 
            this.btnUnlock2.BackColor = System.Drawing.Color.White;
            this.btnUnlock2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUnlock2.BackgroundImage")));
            this.btnUnlock2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnUnlock2.FlatAppearance.BorderSize = 0;
            this.btnUnlock2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUnlock2.ForeColor = System.Drawing.Color.DimGray;
            this.btnUnlock2.Location = new System.Drawing.Point(238, 37);
            this.btnUnlock2.Margin = new System.Windows.Forms.Padding(2);
            this.btnUnlock2.Name = "btnUnlock2";
            this.btnUnlock2.Size = new System.Drawing.Size(15, 16);
            this.btnUnlock2.TabIndex = 551;
            this.btnUnlock2.Tag = "G-DESIGNER2";
            this.btnUnlock2.UseVisualStyleBackColor = false;
            this.btnUnlock2.Visible = false;
            this.btnUnlock2.Click += new System.EventHandler(this.btnSetDesigner_Click);
            // 
            // lblClasse2
            // 
            this.lblClasse2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblClasse2.ForeColor = System.Drawing.Color.DimGray;
            this.lblClasse2.Location = new System.Drawing.Point(2, 9);
            this.lblClasse2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblClasse2.Name = "lblClasse2";
            this.lblClasse2.Size = new System.Drawing.Size(152, 20);
            this.lblClasse2.TabIndex = 532;
            this.lblClasse2.Text = "_Classe";
            this.lblClasse2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbClass2
            // 
            this.cbClass2.BackColor = System.Drawing.Color.White;
            this.cbClass2.Font = new System.Drawing.Font("Arial", 10F);
            this.cbClass2.ForeColor = System.Drawing.Color.DimGray;
            this.cbClass2.FormattingEnabled = true;
            this.cbClass2.Items.AddRange(new object[] {
            "A",
            "B",
            "C"});
            this.cbClass2.Location = new System.Drawing.Point(156, 8);
            this.cbClass2.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.cbClass2.Name = "cbClass2";
            this.cbClass2.Size = new System.Drawing.Size(82, 24);
            this.cbClass2.TabIndex = 531;
            this.cbClass2.Tag = "G-CLASS";
            this.cbClass2.SelectedIndexChanged += new System.EventHandler(this.cbClass_SelectedIndexChanged);
            // 
            // lblDelay2
            // 
            this.lblDelay2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDelay2.ForeColor = System.Drawing.Color.DimGray;
            this.lblDelay2.Location = new System.Drawing.Point(2, 83);
            this.lblDelay2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDelay2.Name = "lblDelay2";
            this.lblDelay2.Size = new System.Drawing.Size(152, 20);
            this.lblDelay2.TabIndex = 536;
            this.lblDelay2.Text = "_Alarm Delay";
            this.lblDelay2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNF2
            // 
            this.txtNF2.BackColor = System.Drawing.Color.White;
            this.txtNF2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNF2.ForeColor = System.Drawing.Color.DimGray;
            this.txtNF2.Location = new System.Drawing.Point(156, 34);
            this.txtNF2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtNF2.Name = "txtNF2";
            this.txtNF2.Size = new System.Drawing.Size(100, 22);
            this.txtNF2.TabIndex = 533;
            this.txtNF2.Tag = "G-NFORI";
            this.txtNF2.Text = "0";
            this.txtNF2.Visible = false;
            this.txtNF2.TextChanged += new System.EventHandler(this.txtNF_TextChanged);
            // 
            // txtDelay2
            // 
            this.txtDelay2.BackColor = System.Drawing.Color.White;
            this.txtDelay2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDelay2.ForeColor = System.Drawing.Color.DimGray;
            this.txtDelay2.Location = new System.Drawing.Point(156, 82);
            this.txtDelay2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtDelay2.Name = "txtDelay2";
            this.txtDelay2.Size = new System.Drawing.Size(82, 22);
            this.txtDelay2.TabIndex = 535;
            this.txtDelay2.Tag = "G-DELAY";
            this.txtDelay2.Text = "0";
            // 
            // lblNFori2
            // 
            this.lblNFori2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNFori2.ForeColor = System.Drawing.Color.DimGray;
            this.lblNFori2.Location = new System.Drawing.Point(2, 35);
            this.lblNFori2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNFori2.Name = "lblNFori2";
            this.lblNFori2.Size = new System.Drawing.Size(152, 20);
            this.lblNFori2.TabIndex = 534;
            this.lblNFori2.Text = "_Numero Fori:";
            this.lblNFori2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblNFori2.Visible = false;
            // 
            // txtNFlow2
            // 
            this.txtNFlow2.BackColor = System.Drawing.Color.White;
            this.txtNFlow2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNFlow2.ForeColor = System.Drawing.Color.DimGray;
            this.txtNFlow2.Location = new System.Drawing.Point(156, 58);
            this.txtNFlow2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtNFlow2.Name = "txtNFlow2";
            this.txtNFlow2.Size = new System.Drawing.Size(100, 22);
            this.txtNFlow2.TabIndex = 559;
            this.txtNFlow2.Tag = "G-NFLOW";
            this.txtNFlow2.Text = "0";
            // 
            // lblNFlow2
            // 
            this.lblNFlow2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNFlow2.ForeColor = System.Drawing.Color.DimGray;
            this.lblNFlow2.Location = new System.Drawing.Point(2, 59);
            this.lblNFlow2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNFlow2.Name = "lblNFlow2";
            this.lblNFlow2.Size = new System.Drawing.Size(152, 20);
            this.lblNFlow2.TabIndex = 560;
            this.lblNFlow2.Text = "_Flusso Nominale";
            this.lblNFlow2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlInfoD2
            // 
            this.pnlInfoD2.Controls.Add(this.label1);
            this.pnlInfoD2.Controls.Add(this.txtLabelD2);
            this.pnlInfoD2.Controls.Add(this.lblSerialNumberDet2);
            this.pnlInfoD2.Controls.Add(this.label5);
            this.pnlInfoD2.Controls.Add(this.lblCalcClassDet2);
            this.pnlInfoD2.Controls.Add(this.lblHoleDet2);
            this.pnlInfoD2.Controls.Add(this.label9);
            this.pnlInfoD2.Controls.Add(this.lblLenDet2);
            this.pnlInfoD2.Controls.Add(this.label4);
            this.pnlInfoD2.Location = new System.Drawing.Point(152, 6);
            this.pnlInfoD2.Margin = new System.Windows.Forms.Padding(2);
            this.pnlInfoD2.Name = "pnlInfoD2";
            this.pnlInfoD2.Size = new System.Drawing.Size(234, 106);
            this.pnlInfoD2.TabIndex = 529;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 41);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 20);
            this.label1.TabIndex = 522;
            this.label1.Text = "_Serial Number:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLabelD2
            // 
            this.txtLabelD2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLabelD2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLabelD2.ForeColor = System.Drawing.Color.DimGray;
            this.txtLabelD2.Location = new System.Drawing.Point(8, 84);
            this.txtLabelD2.Name = "txtLabelD2";
            this.txtLabelD2.Size = new System.Drawing.Size(213, 21);
            this.txtLabelD2.TabIndex = 527;
            this.txtLabelD2.Tag = "G_LBL";
            this.txtLabelD2.Text = "-";
            this.txtLabelD2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSerialNumberDet2
            // 
            this.lblSerialNumberDet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialNumberDet2.Location = new System.Drawing.Point(115, 41);
            this.lblSerialNumberDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSerialNumberDet2.Name = "lblSerialNumberDet2";
            this.lblSerialNumberDet2.Size = new System.Drawing.Size(111, 20);
            this.lblSerialNumberDet2.TabIndex = 521;
            this.lblSerialNumberDet2.Tag = "T-SERIAL";
            this.lblSerialNumberDet2.Text = "-";
            this.lblSerialNumberDet2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(5, 26);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 20);
            this.label5.TabIndex = 518;
            this.label5.Text = "_Lunghezza Totale:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label5.Visible = false;
            // 
            // lblCalcClassDet2
            // 
            this.lblCalcClassDet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalcClassDet2.Location = new System.Drawing.Point(115, 58);
            this.lblCalcClassDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCalcClassDet2.Name = "lblCalcClassDet2";
            this.lblCalcClassDet2.Size = new System.Drawing.Size(111, 20);
            this.lblCalcClassDet2.TabIndex = 515;
            this.lblCalcClassDet2.Tag = "I-CLASS";
            this.lblCalcClassDet2.Text = "-";
            this.lblCalcClassDet2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHoleDet2
            // 
            this.lblHoleDet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHoleDet2.Location = new System.Drawing.Point(115, 4);
            this.lblHoleDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHoleDet2.Name = "lblHoleDet2";
            this.lblHoleDet2.Size = new System.Drawing.Size(111, 20);
            this.lblHoleDet2.TabIndex = 517;
            this.lblHoleDet2.Tag = "I-HOLE";
            this.lblHoleDet2.Text = "0/0";
            this.lblHoleDet2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHoleDet2.Visible = false;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(5, 4);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(111, 20);
            this.label9.TabIndex = 516;
            this.label9.Text = "_Numero Fori:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label9.Visible = false;
            // 
            // lblLenDet2
            // 
            this.lblLenDet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLenDet2.Location = new System.Drawing.Point(115, 24);
            this.lblLenDet2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLenDet2.Name = "lblLenDet2";
            this.lblLenDet2.Size = new System.Drawing.Size(111, 20);
            this.lblLenDet2.TabIndex = 519;
            this.lblLenDet2.Tag = "I-LEN";
            this.lblLenDet2.Text = "-";
            this.lblLenDet2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLenDet2.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(7, 59);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 20);
            this.label4.TabIndex = 514;
            this.label4.Text = "_Classe Sensore:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlLogoDet2
            // 
            this.pnlLogoDet2.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlLogoDet2.BackgroundImage = global::PipeStudio.Properties.Resources.detector2;
            this.pnlLogoDet2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlLogoDet2.Controls.Add(this.lblNum2);
            this.pnlLogoDet2.Location = new System.Drawing.Point(3, 6);
            this.pnlLogoDet2.Margin = new System.Windows.Forms.Padding(2);
            this.pnlLogoDet2.Name = "pnlLogoDet2";
            this.pnlLogoDet2.Size = new System.Drawing.Size(150, 105);
            this.pnlLogoDet2.TabIndex = 1;
            // 
            // lblNum2
            // 
            this.lblNum2.BackColor = System.Drawing.Color.Crimson;
            this.lblNum2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNum2.Font = new System.Drawing.Font("Arial", 14F);
            this.lblNum2.ForeColor = System.Drawing.Color.White;
            this.lblNum2.Location = new System.Drawing.Point(0, 85);
            this.lblNum2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNum2.Name = "lblNum2";
            this.lblNum2.Size = new System.Drawing.Size(150, 20);
            this.lblNum2.TabIndex = 1;
            this.lblNum2.Text = "2";
            this.lblNum2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ckbEnableDet1
            // 
            this.ckbEnableDet1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ckbEnableDet1.Checked = true;
            this.ckbEnableDet1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEnableDet1.ForeColor = System.Drawing.Color.DimGray;
            this.ckbEnableDet1.Location = new System.Drawing.Point(15, 120);
            this.ckbEnableDet1.Margin = new System.Windows.Forms.Padding(2);
            this.ckbEnableDet1.Name = "ckbEnableDet1";
            this.ckbEnableDet1.Size = new System.Drawing.Size(23, 20);
            this.ckbEnableDet1.Style = (MetroFramework.MetroColorStyle)15;
            this.ckbEnableDet1.TabIndex = 527;
            this.ckbEnableDet1.Tag = "ENABLEDET";
            this.ckbEnableDet1.UseCustomBackColor = true;
            this.ckbEnableDet1.UseCustomForeColor = true;
            this.ckbEnableDet1.UseSelectable = true;
            this.ckbEnableDet1.CheckedChanged += new System.EventHandler(this.ckbEnableDet_CheckedChanged);
            // 
            // pnlDetector1
            // 
            this.pnlDetector1.AutoScroll = true;
            this.pnlDetector1.Controls.Add(this.pnlThresholdSplitterDet1);
            this.pnlDetector1.Controls.Add(this.pnlSplitterDet1);
            this.pnlDetector1.Controls.Add(this.pnlInfoD1);
            this.pnlDetector1.Controls.Add(this.pnlLogoDet1);
            this.pnlDetector1.Controls.Add(this.pnlThresholdDet1);
            this.pnlDetector1.Controls.Add(this.pnlDet1);
            this.pnlDetector1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDetector1.Location = new System.Drawing.Point(10, 0);
            this.pnlDetector1.Margin = new System.Windows.Forms.Padding(2);
            this.pnlDetector1.Name = "pnlDetector1";
            this.pnlDetector1.Size = new System.Drawing.Size(409, 509);
            this.pnlDetector1.TabIndex = 0;
            // 
            // pnlThresholdSplitterDet1
            // 
            this.pnlThresholdSplitterDet1.Controls.Add(this.btnThD1);
            this.pnlThresholdSplitterDet1.Controls.Add(this.lblTh1);
            this.pnlThresholdSplitterDet1.Controls.Add(this.pictureBox4);
            this.pnlThresholdSplitterDet1.Location = new System.Drawing.Point(4, 226);
            this.pnlThresholdSplitterDet1.Margin = new System.Windows.Forms.Padding(2);
            this.pnlThresholdSplitterDet1.Name = "pnlThresholdSplitterDet1";
            this.pnlThresholdSplitterDet1.Size = new System.Drawing.Size(383, 28);
            this.pnlThresholdSplitterDet1.TabIndex = 550;
            // 
            // btnThD1
            // 
            this.btnThD1.BackColor = System.Drawing.Color.Transparent;
            this.btnThD1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnThD1.BackgroundImage")));
            this.btnThD1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnThD1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnThD1.FlatAppearance.BorderSize = 0;
            this.btnThD1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnThD1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnThD1.ForeColor = System.Drawing.Color.White;
            this.btnThD1.ImageIndex = 4;
            this.btnThD1.Location = new System.Drawing.Point(7, 6);
            this.btnThD1.Margin = new System.Windows.Forms.Padding(0);
            this.btnThD1.Name = "btnThD1";
            this.btnThD1.Size = new System.Drawing.Size(15, 16);
            this.btnThD1.TabIndex = 194;
            this.btnThD1.Tag = "TH1";
            this.btnThD1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnThD1.UseVisualStyleBackColor = false;
            this.btnThD1.Click += new System.EventHandler(this.btnTh_Click);
            // 
            // lblTh1
            // 
            this.lblTh1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTh1.AutoSize = true;
            this.lblTh1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTh1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblTh1.ForeColor = System.Drawing.Color.Crimson;
            this.lblTh1.Location = new System.Drawing.Point(27, 6);
            this.lblTh1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTh1.Name = "lblTh1";
            this.lblTh1.Size = new System.Drawing.Size(89, 18);
            this.lblTh1.TabIndex = 14;
            this.lblTh1.Tag = "0";
            this.lblTh1.Text = "_Threshold";
            this.lblTh1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::PipeStudio.Properties.Resources.splitter__settings;
            this.pictureBox4.Location = new System.Drawing.Point(22, 6);
            this.pictureBox4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(361, 16);
            this.pictureBox4.TabIndex = 195;
            this.pictureBox4.TabStop = false;
            // 
            // pnlSplitterDet1
            // 
            this.pnlSplitterDet1.BackgroundImage = global::PipeStudio.Properties.Resources.splitter__settings;
            this.pnlSplitterDet1.Controls.Add(this.lblDet1);
            this.pnlSplitterDet1.Location = new System.Drawing.Point(5, 120);
            this.pnlSplitterDet1.Margin = new System.Windows.Forms.Padding(2, 8, 2, 2);
            this.pnlSplitterDet1.Name = "pnlSplitterDet1";
            this.pnlSplitterDet1.Size = new System.Drawing.Size(383, 20);
            this.pnlSplitterDet1.TabIndex = 526;
            // 
            // lblDet1
            // 
            this.lblDet1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDet1.AutoSize = true;
            this.lblDet1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblDet1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblDet1.ForeColor = System.Drawing.Color.Crimson;
            this.lblDet1.Location = new System.Drawing.Point(27, 0);
            this.lblDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDet1.Name = "lblDet1";
            this.lblDet1.Size = new System.Drawing.Size(74, 18);
            this.lblDet1.TabIndex = 552;
            this.lblDet1.Tag = "0";
            this.lblDet1.Text = "_Enabled";
            this.lblDet1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlInfoD1
            // 
            this.pnlInfoD1.Controls.Add(this.lblSerialNumberLabel);
            this.pnlInfoD1.Controls.Add(this.lblSerialNumberDet1);
            this.pnlInfoD1.Controls.Add(this.lblCalcClassDet1);
            this.pnlInfoD1.Controls.Add(this.label14);
            this.pnlInfoD1.Controls.Add(this.txtLabelD1);
            this.pnlInfoD1.Controls.Add(this.label8);
            this.pnlInfoD1.Controls.Add(this.lblHoleDet1);
            this.pnlInfoD1.Controls.Add(this.lblHoleCountLabel);
            this.pnlInfoD1.Controls.Add(this.lblLenDet1);
            this.pnlInfoD1.Location = new System.Drawing.Point(152, 7);
            this.pnlInfoD1.Margin = new System.Windows.Forms.Padding(2);
            this.pnlInfoD1.Name = "pnlInfoD1";
            this.pnlInfoD1.Size = new System.Drawing.Size(234, 105);
            this.pnlInfoD1.TabIndex = 524;
            // 
            // lblSerialNumberLabel
            // 
            this.lblSerialNumberLabel.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialNumberLabel.Location = new System.Drawing.Point(7, 39);
            this.lblSerialNumberLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSerialNumberLabel.Name = "lblSerialNumberLabel";
            this.lblSerialNumberLabel.Size = new System.Drawing.Size(111, 20);
            this.lblSerialNumberLabel.TabIndex = 522;
            this.lblSerialNumberLabel.Text = "_Serial Number:";
            this.lblSerialNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSerialNumberDet1
            // 
            this.lblSerialNumberDet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialNumberDet1.Location = new System.Drawing.Point(117, 39);
            this.lblSerialNumberDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSerialNumberDet1.Name = "lblSerialNumberDet1";
            this.lblSerialNumberDet1.Size = new System.Drawing.Size(113, 20);
            this.lblSerialNumberDet1.TabIndex = 521;
            this.lblSerialNumberDet1.Tag = "T-SERIAL";
            this.lblSerialNumberDet1.Text = "-";
            this.lblSerialNumberDet1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCalcClassDet1
            // 
            this.lblCalcClassDet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalcClassDet1.Location = new System.Drawing.Point(117, 57);
            this.lblCalcClassDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCalcClassDet1.Name = "lblCalcClassDet1";
            this.lblCalcClassDet1.Size = new System.Drawing.Size(113, 20);
            this.lblCalcClassDet1.TabIndex = 515;
            this.lblCalcClassDet1.Tag = "I-CLASS";
            this.lblCalcClassDet1.Text = "-";
            this.lblCalcClassDet1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(7, 59);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(111, 20);
            this.label14.TabIndex = 514;
            this.label14.Text = "_Classe Sensore:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLabelD1
            // 
            this.txtLabelD1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLabelD1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLabelD1.ForeColor = System.Drawing.Color.DimGray;
            this.txtLabelD1.Location = new System.Drawing.Point(8, 84);
            this.txtLabelD1.Name = "txtLabelD1";
            this.txtLabelD1.Size = new System.Drawing.Size(213, 21);
            this.txtLabelD1.TabIndex = 525;
            this.txtLabelD1.Tag = "G_LBL";
            this.txtLabelD1.Text = "-";
            this.txtLabelD1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(7, 23);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(111, 20);
            this.label8.TabIndex = 518;
            this.label8.Text = "_Lunghezza Totale:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label8.Visible = false;
            // 
            // lblHoleDet1
            // 
            this.lblHoleDet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHoleDet1.Location = new System.Drawing.Point(117, 3);
            this.lblHoleDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHoleDet1.Name = "lblHoleDet1";
            this.lblHoleDet1.Size = new System.Drawing.Size(113, 20);
            this.lblHoleDet1.TabIndex = 517;
            this.lblHoleDet1.Tag = "I-HOLE";
            this.lblHoleDet1.Text = "0/0";
            this.lblHoleDet1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHoleDet1.Visible = false;
            // 
            // lblHoleCountLabel
            // 
            this.lblHoleCountLabel.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHoleCountLabel.Location = new System.Drawing.Point(7, 3);
            this.lblHoleCountLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHoleCountLabel.Name = "lblHoleCountLabel";
            this.lblHoleCountLabel.Size = new System.Drawing.Size(111, 20);
            this.lblHoleCountLabel.TabIndex = 516;
            this.lblHoleCountLabel.Text = "_Numero Fori:";
            this.lblHoleCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblHoleCountLabel.Visible = false;
            // 
            // lblLenDet1
            // 
            this.lblLenDet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLenDet1.Location = new System.Drawing.Point(119, 23);
            this.lblLenDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLenDet1.Name = "lblLenDet1";
            this.lblLenDet1.Size = new System.Drawing.Size(113, 20);
            this.lblLenDet1.TabIndex = 519;
            this.lblLenDet1.Tag = "I-LEN";
            this.lblLenDet1.Text = "-";
            this.lblLenDet1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLenDet1.Visible = false;
            // 
            // pnlLogoDet1
            // 
            this.pnlLogoDet1.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlLogoDet1.BackgroundImage = global::PipeStudio.Properties.Resources.detector;
            this.pnlLogoDet1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlLogoDet1.Controls.Add(this.lblNum1);
            this.pnlLogoDet1.Location = new System.Drawing.Point(5, 7);
            this.pnlLogoDet1.Margin = new System.Windows.Forms.Padding(2);
            this.pnlLogoDet1.Name = "pnlLogoDet1";
            this.pnlLogoDet1.Size = new System.Drawing.Size(150, 105);
            this.pnlLogoDet1.TabIndex = 0;
            // 
            // lblNum1
            // 
            this.lblNum1.BackColor = System.Drawing.Color.Crimson;
            this.lblNum1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNum1.Font = new System.Drawing.Font("Arial", 14F);
            this.lblNum1.ForeColor = System.Drawing.Color.White;
            this.lblNum1.Location = new System.Drawing.Point(0, 85);
            this.lblNum1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNum1.Name = "lblNum1";
            this.lblNum1.Size = new System.Drawing.Size(150, 20);
            this.lblNum1.TabIndex = 0;
            this.lblNum1.Text = "1";
            this.lblNum1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlThresholdDet1
            // 
            this.pnlThresholdDet1.BackColor = System.Drawing.Color.Transparent;
            this.pnlThresholdDet1.Controls.Add(this.label12);
            this.pnlThresholdDet1.Controls.Add(this.label11);
            this.pnlThresholdDet1.Controls.Add(this.label10);
            this.pnlThresholdDet1.Controls.Add(this.label7);
            this.pnlThresholdDet1.Controls.Add(this.label6);
            this.pnlThresholdDet1.Controls.Add(this.lblLogger1);
            this.pnlThresholdDet1.Controls.Add(this.txtLogger);
            this.pnlThresholdDet1.Controls.Add(this.txtCustomLabel1);
            this.pnlThresholdDet1.Controls.Add(this.txtH1);
            this.pnlThresholdDet1.Controls.Add(this.lblWarning1);
            this.pnlThresholdDet1.Controls.Add(this.txtWarning1);
            this.pnlThresholdDet1.Controls.Add(this.label21);
            this.pnlThresholdDet1.Controls.Add(this.txtCustom1);
            this.pnlThresholdDet1.Controls.Add(this.lblTemp1);
            this.pnlThresholdDet1.Controls.Add(this.lblCustom1);
            this.pnlThresholdDet1.Controls.Add(this.txtTemp1);
            this.pnlThresholdDet1.Controls.Add(this.txtL1);
            this.pnlThresholdDet1.Controls.Add(this.lblLow1);
            this.pnlThresholdDet1.Controls.Add(this.lblFlow1);
            this.pnlThresholdDet1.Location = new System.Drawing.Point(4, 257);
            this.pnlThresholdDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pnlThresholdDet1.Name = "pnlThresholdDet1";
            this.pnlThresholdDet1.Size = new System.Drawing.Size(383, 174);
            this.pnlThresholdDet1.TabIndex = 549;
            this.pnlThresholdDet1.Tag = "GENERAL";
            this.pnlThresholdDet1.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 7F);
            this.label12.ForeColor = System.Drawing.Color.DimGray;
            this.label12.Location = new System.Drawing.Point(204, 89);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(16, 13);
            this.label12.TabIndex = 557;
            this.label12.Text = "%";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 7F);
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Location = new System.Drawing.Point(294, 89);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(16, 13);
            this.label11.TabIndex = 556;
            this.label11.Text = "%";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 7F);
            this.label10.ForeColor = System.Drawing.Color.DimGray;
            this.label10.Location = new System.Drawing.Point(212, 139);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 13);
            this.label10.TabIndex = 555;
            this.label10.Text = "%";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 7F);
            this.label7.ForeColor = System.Drawing.Color.DimGray;
            this.label7.Location = new System.Drawing.Point(213, 113);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(18, 13);
            this.label7.TabIndex = 554;
            this.label7.Text = "°C";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 7F);
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Location = new System.Drawing.Point(212, 16);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(16, 13);
            this.label6.TabIndex = 553;
            this.label6.Text = "%";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLogger1
            // 
            this.lblLogger1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLogger1.ForeColor = System.Drawing.Color.DimGray;
            this.lblLogger1.Location = new System.Drawing.Point(-23, 135);
            this.lblLogger1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLogger1.Name = "lblLogger1";
            this.lblLogger1.Size = new System.Drawing.Size(152, 20);
            this.lblLogger1.TabIndex = 552;
            this.lblLogger1.Text = "_Logger";
            this.lblLogger1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLogger
            // 
            this.txtLogger.BackColor = System.Drawing.Color.White;
            this.txtLogger.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLogger.ForeColor = System.Drawing.Color.DimGray;
            this.txtLogger.Location = new System.Drawing.Point(129, 134);
            this.txtLogger.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtLogger.Name = "txtLogger";
            this.txtLogger.Size = new System.Drawing.Size(83, 22);
            this.txtLogger.TabIndex = 551;
            this.txtLogger.Tag = "T-LOG";
            this.txtLogger.Text = "0";
            // 
            // txtCustomLabel1
            // 
            this.txtCustomLabel1.BackColor = System.Drawing.Color.White;
            this.txtCustomLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCustomLabel1.ForeColor = System.Drawing.Color.DimGray;
            this.txtCustomLabel1.Location = new System.Drawing.Point(215, 39);
            this.txtCustomLabel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtCustomLabel1.Name = "txtCustomLabel1";
            this.txtCustomLabel1.Size = new System.Drawing.Size(155, 22);
            this.txtCustomLabel1.TabIndex = 550;
            this.txtCustomLabel1.Tag = "T_CUSLBL";
            // 
            // txtH1
            // 
            this.txtH1.BackColor = System.Drawing.Color.White;
            this.txtH1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtH1.ForeColor = System.Drawing.Color.DimGray;
            this.txtH1.Location = new System.Drawing.Point(215, 67);
            this.txtH1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtH1.Name = "txtH1";
            this.txtH1.Size = new System.Drawing.Size(81, 22);
            this.txtH1.TabIndex = 543;
            this.txtH1.Tag = "T-FHIGH";
            this.txtH1.Text = "0";
            // 
            // lblWarning1
            // 
            this.lblWarning1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblWarning1.ForeColor = System.Drawing.Color.DimGray;
            this.lblWarning1.Location = new System.Drawing.Point(-24, 11);
            this.lblWarning1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWarning1.Name = "lblWarning1";
            this.lblWarning1.Size = new System.Drawing.Size(152, 20);
            this.lblWarning1.TabIndex = 538;
            this.lblWarning1.Text = "_Warning";
            this.lblWarning1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWarning1
            // 
            this.txtWarning1.BackColor = System.Drawing.Color.White;
            this.txtWarning1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWarning1.ForeColor = System.Drawing.Color.DimGray;
            this.txtWarning1.Location = new System.Drawing.Point(128, 11);
            this.txtWarning1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtWarning1.Name = "txtWarning1";
            this.txtWarning1.Size = new System.Drawing.Size(83, 22);
            this.txtWarning1.TabIndex = 537;
            this.txtWarning1.Tag = "T-WAR";
            this.txtWarning1.Text = "0";
            // 
            // label21
            // 
            this.label21.Font = new System.Drawing.Font("Arial", 7F);
            this.label21.ForeColor = System.Drawing.Color.DimGray;
            this.label21.Location = new System.Drawing.Point(260, 84);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(36, 20);
            this.label21.TabIndex = 547;
            this.label21.Text = "_High";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCustom1
            // 
            this.txtCustom1.BackColor = System.Drawing.Color.White;
            this.txtCustom1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCustom1.ForeColor = System.Drawing.Color.DimGray;
            this.txtCustom1.Location = new System.Drawing.Point(128, 39);
            this.txtCustom1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtCustom1.Name = "txtCustom1";
            this.txtCustom1.Size = new System.Drawing.Size(83, 22);
            this.txtCustom1.TabIndex = 539;
            this.txtCustom1.Tag = "T-CUS";
            this.txtCustom1.Text = "0";
            // 
            // lblTemp1
            // 
            this.lblTemp1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTemp1.ForeColor = System.Drawing.Color.DimGray;
            this.lblTemp1.Location = new System.Drawing.Point(-24, 107);
            this.lblTemp1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTemp1.Name = "lblTemp1";
            this.lblTemp1.Size = new System.Drawing.Size(152, 20);
            this.lblTemp1.TabIndex = 546;
            this.lblTemp1.Text = "_Temperature";
            this.lblTemp1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCustom1
            // 
            this.lblCustom1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCustom1.ForeColor = System.Drawing.Color.DimGray;
            this.lblCustom1.Location = new System.Drawing.Point(-24, 40);
            this.lblCustom1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCustom1.Name = "lblCustom1";
            this.lblCustom1.Size = new System.Drawing.Size(152, 20);
            this.lblCustom1.TabIndex = 540;
            this.lblCustom1.Text = "_Custom";
            this.lblCustom1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTemp1
            // 
            this.txtTemp1.BackColor = System.Drawing.Color.White;
            this.txtTemp1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTemp1.ForeColor = System.Drawing.Color.DimGray;
            this.txtTemp1.Location = new System.Drawing.Point(128, 106);
            this.txtTemp1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtTemp1.Name = "txtTemp1";
            this.txtTemp1.Size = new System.Drawing.Size(83, 22);
            this.txtTemp1.TabIndex = 545;
            this.txtTemp1.Tag = "T-TEMP";
            this.txtTemp1.Text = "0";
            // 
            // txtL1
            // 
            this.txtL1.BackColor = System.Drawing.Color.White;
            this.txtL1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtL1.ForeColor = System.Drawing.Color.DimGray;
            this.txtL1.Location = new System.Drawing.Point(128, 67);
            this.txtL1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtL1.Name = "txtL1";
            this.txtL1.Size = new System.Drawing.Size(83, 22);
            this.txtL1.TabIndex = 541;
            this.txtL1.Tag = "T-FLOW";
            this.txtL1.Text = "0";
            // 
            // lblLow1
            // 
            this.lblLow1.Font = new System.Drawing.Font("Arial", 7F);
            this.lblLow1.ForeColor = System.Drawing.Color.DimGray;
            this.lblLow1.Location = new System.Drawing.Point(168, 84);
            this.lblLow1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLow1.Name = "lblLow1";
            this.lblLow1.Size = new System.Drawing.Size(44, 20);
            this.lblLow1.TabIndex = 544;
            this.lblLow1.Text = "_Low";
            this.lblLow1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFlow1
            // 
            this.lblFlow1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblFlow1.ForeColor = System.Drawing.Color.DimGray;
            this.lblFlow1.Location = new System.Drawing.Point(-24, 68);
            this.lblFlow1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFlow1.Name = "lblFlow1";
            this.lblFlow1.Size = new System.Drawing.Size(152, 20);
            this.lblFlow1.TabIndex = 542;
            this.lblFlow1.Text = "_Flow";
            this.lblFlow1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlDet1
            // 
            this.pnlDet1.BackColor = System.Drawing.Color.Transparent;
            this.pnlDet1.Controls.Add(this.label22);
            this.pnlDet1.Controls.Add(this.label19);
            this.pnlDet1.Controls.Add(this.txtSens1);
            this.pnlDet1.Controls.Add(this.label2);
            this.pnlDet1.Controls.Add(this.txtNFlow1);
            this.pnlDet1.Controls.Add(this.lblNFlow1);
            this.pnlDet1.Controls.Add(this.lblS1);
            this.pnlDet1.Controls.Add(this.lblClasse1);
            this.pnlDet1.Controls.Add(this.cbClass1);
            this.pnlDet1.Controls.Add(this.lblDelay1);
            this.pnlDet1.Controls.Add(this.txtDelay1);
            this.pnlDet1.Controls.Add(this.lblNFori1);
            this.pnlDet1.Location = new System.Drawing.Point(5, 141);
            this.pnlDet1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pnlDet1.Name = "pnlDet1";
            this.pnlDet1.Size = new System.Drawing.Size(383, 82);
            this.pnlDet1.TabIndex = 552;
            this.pnlDet1.Tag = "ENABLEDET1";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(260, 63);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(28, 11);
            this.label22.TabIndex = 587;
            this.label22.Text = "l/min";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(260, 41);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(46, 11);
            this.label19.TabIndex = 586;
            this.label19.Text = "E-5 dB/m";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSens1
            // 
            this.txtSens1.BackColor = System.Drawing.Color.White;
            this.txtSens1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSens1.ForeColor = System.Drawing.Color.DimGray;
            this.txtSens1.Location = new System.Drawing.Point(156, 34);
            this.txtSens1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtSens1.Name = "txtSens1";
            this.txtSens1.Size = new System.Drawing.Size(100, 22);
            this.txtSens1.TabIndex = 559;
            this.txtSens1.Tag = "G-SENS";
            this.txtSens1.Text = "0";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 10F);
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Location = new System.Drawing.Point(2, 35);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 20);
            this.label2.TabIndex = 560;
            this.label2.Text = "_Sensibilità";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNFlow1
            // 
            this.txtNFlow1.BackColor = System.Drawing.Color.White;
            this.txtNFlow1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNFlow1.ForeColor = System.Drawing.Color.DimGray;
            this.txtNFlow1.Location = new System.Drawing.Point(156, 58);
            this.txtNFlow1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtNFlow1.Name = "txtNFlow1";
            this.txtNFlow1.Size = new System.Drawing.Size(100, 22);
            this.txtNFlow1.TabIndex = 554;
            this.txtNFlow1.Tag = "G-NFLOW";
            this.txtNFlow1.Text = "0";
            // 
            // lblNFlow1
            // 
            this.lblNFlow1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNFlow1.ForeColor = System.Drawing.Color.DimGray;
            this.lblNFlow1.Location = new System.Drawing.Point(2, 59);
            this.lblNFlow1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNFlow1.Name = "lblNFlow1";
            this.lblNFlow1.Size = new System.Drawing.Size(152, 20);
            this.lblNFlow1.TabIndex = 555;
            this.lblNFlow1.Text = "_Flusso Nominale";
            this.lblNFlow1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblS1
            // 
            this.lblS1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblS1.ForeColor = System.Drawing.Color.DimGray;
            this.lblS1.Location = new System.Drawing.Point(238, 83);
            this.lblS1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblS1.Name = "lblS1";
            this.lblS1.Size = new System.Drawing.Size(44, 20);
            this.lblS1.TabIndex = 549;
            this.lblS1.Text = "(s)";
            this.lblS1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblClasse1
            // 
            this.lblClasse1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblClasse1.ForeColor = System.Drawing.Color.DimGray;
            this.lblClasse1.Location = new System.Drawing.Point(2, 9);
            this.lblClasse1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblClasse1.Name = "lblClasse1";
            this.lblClasse1.Size = new System.Drawing.Size(152, 20);
            this.lblClasse1.TabIndex = 532;
            this.lblClasse1.Text = "_Classe";
            this.lblClasse1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbClass1
            // 
            this.cbClass1.BackColor = System.Drawing.Color.White;
            this.cbClass1.Font = new System.Drawing.Font("Arial", 10F);
            this.cbClass1.ForeColor = System.Drawing.Color.DimGray;
            this.cbClass1.FormattingEnabled = true;
            this.cbClass1.Items.AddRange(new object[] {
            "A",
            "B",
            "C"});
            this.cbClass1.Location = new System.Drawing.Point(156, 8);
            this.cbClass1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.cbClass1.Name = "cbClass1";
            this.cbClass1.Size = new System.Drawing.Size(82, 24);
            this.cbClass1.TabIndex = 531;
            this.cbClass1.Tag = "G-CLASS";
            this.cbClass1.SelectedIndexChanged += new System.EventHandler(this.cbClass_SelectedIndexChanged);
            // 
            // lblDelay1
            // 
            this.lblDelay1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDelay1.ForeColor = System.Drawing.Color.DimGray;
            this.lblDelay1.Location = new System.Drawing.Point(2, 83);
            this.lblDelay1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDelay1.Name = "lblDelay1";
            this.lblDelay1.Size = new System.Drawing.Size(152, 20);
            this.lblDelay1.TabIndex = 536;
            this.lblDelay1.Text = "_Alarm Delay";
            this.lblDelay1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtDelay1
            // 
            this.txtDelay1.BackColor = System.Drawing.Color.White;
            this.txtDelay1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDelay1.ForeColor = System.Drawing.Color.DimGray;
            this.txtDelay1.Location = new System.Drawing.Point(156, 82);
            this.txtDelay1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtDelay1.Name = "txtDelay1";
            this.txtDelay1.Size = new System.Drawing.Size(82, 22);
            this.txtDelay1.TabIndex = 535;
            this.txtDelay1.Tag = "G-DELAY";
            this.txtDelay1.Text = "0";
            // 
            // lblNFori1
            // 
            this.lblNFori1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNFori1.ForeColor = System.Drawing.Color.DimGray;
            this.lblNFori1.Location = new System.Drawing.Point(2, 10);
            this.lblNFori1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNFori1.Name = "lblNFori1";
            this.lblNFori1.Size = new System.Drawing.Size(152, 20);
            this.lblNFori1.TabIndex = 534;
            this.lblNFori1.Text = "_Numero Fori:";
            this.lblNFori1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblNFori1.Visible = false;
            // 
            // ucDetectors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "ucDetectors";
            this.Size = new System.Drawing.Size(830, 509);
            this.Load += new System.EventHandler(this.ucDetectors_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlDetector2.ResumeLayout(false);
            this.pnlThresholdSplitterDet2.ResumeLayout(false);
            this.pnlThresholdSplitterDet2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlSplitterDet2.ResumeLayout(false);
            this.pnlSplitterDet2.PerformLayout();
            this.pnlThresholdDet2.ResumeLayout(false);
            this.pnlThresholdDet2.PerformLayout();
            this.pnlDet2.ResumeLayout(false);
            this.pnlDet2.PerformLayout();
            this.pnlInfoD2.ResumeLayout(false);
            this.pnlInfoD2.PerformLayout();
            this.pnlLogoDet2.ResumeLayout(false);
            this.pnlDetector1.ResumeLayout(false);
            this.pnlThresholdSplitterDet1.ResumeLayout(false);
            this.pnlThresholdSplitterDet1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.pnlSplitterDet1.ResumeLayout(false);
            this.pnlSplitterDet1.PerformLayout();
            this.pnlInfoD1.ResumeLayout(false);
            this.pnlInfoD1.PerformLayout();
            this.pnlLogoDet1.ResumeLayout(false);
            this.pnlThresholdDet1.ResumeLayout(false);
            this.pnlThresholdDet1.PerformLayout();
            this.pnlDet1.ResumeLayout(false);
            this.pnlDet1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlDetector1;
        private System.Windows.Forms.Panel pnlLogoDet1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlInfoD1;
        internal System.Windows.Forms.Label lblSerialNumberLabel;
        internal System.Windows.Forms.Label lblSerialNumberDet1;
        internal System.Windows.Forms.Label lblLenDet1;
        internal System.Windows.Forms.Label label14;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.Label lblCalcClassDet1;
        internal System.Windows.Forms.Label lblHoleDet1;
        internal System.Windows.Forms.Label lblHoleCountLabel;
        private System.Windows.Forms.TextBox txtLabelD1;
        private System.Windows.Forms.Label lblNum1;
        private System.Windows.Forms.Panel pnlSplitterDet1;
        private MetroFramework.Controls.MetroCheckBox ckbEnableDet1;
        internal System.Windows.Forms.Label lblClasse1;
        internal System.Windows.Forms.ComboBox cbClass1;
        internal System.Windows.Forms.Label label21;
        internal System.Windows.Forms.Label lblTemp1;
        private System.Windows.Forms.TextBox txtTemp1;
        internal System.Windows.Forms.Label lblLow1;
        private System.Windows.Forms.TextBox txtH1;
        internal System.Windows.Forms.Label lblFlow1;
        private System.Windows.Forms.TextBox txtL1;
        internal System.Windows.Forms.Label lblCustom1;
        private System.Windows.Forms.TextBox txtCustom1;
        internal System.Windows.Forms.Label lblWarning1;
        private System.Windows.Forms.TextBox txtWarning1;
        internal System.Windows.Forms.Label lblDelay1;
        private System.Windows.Forms.TextBox txtDelay1;
        internal System.Windows.Forms.Label lblNFori1;
        private System.Windows.Forms.Panel pnlThresholdSplitterDet1;
        private System.Windows.Forms.Label lblTh1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Button btnThD1;
        private System.Windows.Forms.Panel pnlThresholdDet1;
        private System.Windows.Forms.Label lblDet1;
        private System.Windows.Forms.Panel pnlDet1;
        internal System.Windows.Forms.Label lblS1;
        private System.Windows.Forms.Panel pnlDetector2;
        private System.Windows.Forms.Panel pnlThresholdSplitterDet2;
        private System.Windows.Forms.Label lblTh2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnThD2;
        private System.Windows.Forms.Panel pnlSplitterDet2;
        private System.Windows.Forms.Label lblDet2;
        private System.Windows.Forms.Panel pnlThresholdDet2;
        internal System.Windows.Forms.Label lblWarning2;
        private System.Windows.Forms.TextBox txtWarning2;
        internal System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtCustom2;
        internal System.Windows.Forms.Label lblTemp2;
        internal System.Windows.Forms.Label lblCustom2;
        private System.Windows.Forms.TextBox txtTemp2;
        private System.Windows.Forms.TextBox txtL2;
        internal System.Windows.Forms.Label lblLow2;
        internal System.Windows.Forms.Label lblFlow2;
        private System.Windows.Forms.TextBox txtH2;
        private System.Windows.Forms.Panel pnlDet2;
        internal System.Windows.Forms.Label lblS2;
        private System.Windows.Forms.Button btnUnlock2;
        internal System.Windows.Forms.Label lblClasse2;
        internal System.Windows.Forms.ComboBox cbClass2;
        internal System.Windows.Forms.Label lblDelay2;
        private System.Windows.Forms.TextBox txtNF2;
        private System.Windows.Forms.TextBox txtDelay2;
        internal System.Windows.Forms.Label lblNFori2;
        private System.Windows.Forms.Panel pnlInfoD2;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label lblSerialNumberDet2;
        internal System.Windows.Forms.Label lblLenDet2;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label lblCalcClassDet2;
        internal System.Windows.Forms.Label lblHoleDet2;
        internal System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtLabelD2;
        private System.Windows.Forms.Panel pnlLogoDet2;
        private System.Windows.Forms.Label lblNum2;
        private System.Windows.Forms.TextBox txtNFlow1;
        internal System.Windows.Forms.Label lblNFlow1;
        private System.Windows.Forms.TextBox txtNFlow2;
        internal System.Windows.Forms.Label lblNFlow2;
        internal System.Windows.Forms.Label lblLogger1;
        private System.Windows.Forms.TextBox txtLogger;
        private System.Windows.Forms.TextBox txtCustomLabel1;
        internal System.Windows.Forms.Label lblLogger2;
        private System.Windows.Forms.TextBox txtLogger2;
        private System.Windows.Forms.TextBox txtCustomLabel2;
        private MetroFramework.Controls.MetroCheckBox ckbEnableDet2;
        private System.Windows.Forms.TextBox txtSens1;
        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSens2;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.Label label10;
        internal System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.Label label13;
        internal System.Windows.Forms.Label label15;
        internal System.Windows.Forms.Label label16;
        internal System.Windows.Forms.Label label17;
        internal System.Windows.Forms.Label label18;
        internal System.Windows.Forms.Label label20;
        internal System.Windows.Forms.Label label19;
        internal System.Windows.Forms.Label label23;
        internal System.Windows.Forms.Label label22;
    }
}
