namespace PipeStudio
{
    partial class ucSensor
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false per il rilascio delle sole risorse non gestite.</param>
        protected override void Dispose(bool disposing)  
        {
            if (disposing && (components != null))  
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSensor));
            this.pnlFill = new System.Windows.Forms.Panel();
            this.pnlFront = new System.Windows.Forms.Panel();
            this.pnlEvents = new System.Windows.Forms.Panel();
            this.pnlLogger = new System.Windows.Forms.Panel();
            this.pnlDia = new System.Windows.Forms.Panel();
            this.pnlIO = new System.Windows.Forms.Panel();
            this.pnlRealTime = new System.Windows.Forms.Panel();
            this.pnlDetector = new System.Windows.Forms.Panel();
            this.pnlDisplay = new System.Windows.Forms.Panel();
            this.flpTitle = new System.Windows.Forms.FlowLayoutPanel();
            this.btnFrontTab = new System.Windows.Forms.Button();
            this.btnDetector = new System.Windows.Forms.Button();
            this.btnIO = new System.Windows.Forms.Button();
            this.btnDiagnostics = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCalc = new System.Windows.Forms.Button();
            this.btnBill = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnReadLayout = new System.Windows.Forms.Button();
            this.btnCheckConnection = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnScreen = new System.Windows.Forms.Button();
            this.btnRealTime = new System.Windows.Forms.Button();
            this.btnDia = new System.Windows.Forms.Button();
            this.btnLogger = new System.Windows.Forms.Button();
            this.btnTablet = new System.Windows.Forms.Button();
            this.pnlUnread = new System.Windows.Forms.Panel();
            this.pnlUnLabel = new System.Windows.Forms.Panel();
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlUnwrite = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.mttInfo = new MetroFramework.Components.MetroToolTip();
            this.pnlFill.SuspendLayout();
            this.flpTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.pnlUnread.SuspendLayout();
            this.pnlUnLabel.SuspendLayout();
            this.pnlUnwrite.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFill
            // 
            this.pnlFill.Controls.Add(this.pnlFront);
            this.pnlFill.Controls.Add(this.pnlEvents);
            this.pnlFill.Controls.Add(this.pnlLogger);
            this.pnlFill.Controls.Add(this.pnlDia);
            this.pnlFill.Controls.Add(this.pnlIO);
            this.pnlFill.Controls.Add(this.pnlRealTime);
            this.pnlFill.Controls.Add(this.pnlDetector);
            this.pnlFill.Controls.Add(this.pnlDisplay);
            this.pnlFill.Controls.Add(this.flpTitle);
            this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFill.Location = new System.Drawing.Point(0, 0);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new System.Drawing.Size(1552, 509);
            this.pnlFill.TabIndex = 222;
            // 
            // pnlFront
            // 
            this.pnlFront.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlFront.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFront.Location = new System.Drawing.Point(0, 55);
            this.pnlFront.Name = "pnlFront";
            this.pnlFront.Size = new System.Drawing.Size(1552, 454);
            this.pnlFront.TabIndex = 0;
            // 
            // pnlEvents
            // 
            this.pnlEvents.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEvents.Location = new System.Drawing.Point(0, 55);
            this.pnlEvents.Name = "pnlEvents";
            this.pnlEvents.Size = new System.Drawing.Size(1552, 454);
            this.pnlEvents.TabIndex = 2;
            // 
            // pnlLogger
            // 
            this.pnlLogger.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlLogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLogger.Location = new System.Drawing.Point(0, 55);
            this.pnlLogger.Name = "pnlLogger";
            this.pnlLogger.Size = new System.Drawing.Size(1552, 454);
            this.pnlLogger.TabIndex = 1;
            // 
            // pnlDia
            // 
            this.pnlDia.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlDia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDia.Location = new System.Drawing.Point(0, 55);
            this.pnlDia.Name = "pnlDia";
            this.pnlDia.Size = new System.Drawing.Size(1552, 454);
            this.pnlDia.TabIndex = 1;
            // 
            // pnlIO
            // 
            this.pnlIO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIO.Location = new System.Drawing.Point(0, 55);
            this.pnlIO.Name = "pnlIO";
            this.pnlIO.Size = new System.Drawing.Size(1552, 454);
            this.pnlIO.TabIndex = 1;
            // 
            // pnlRealTime
            // 
            this.pnlRealTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRealTime.Location = new System.Drawing.Point(0, 55);
            this.pnlRealTime.Name = "pnlRealTime";
            this.pnlRealTime.Size = new System.Drawing.Size(1552, 454);
            this.pnlRealTime.TabIndex = 1;
            // 
            // pnlDetector
            // 
            this.pnlDetector.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlDetector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetector.Location = new System.Drawing.Point(0, 55);
            this.pnlDetector.Name = "pnlDetector";
            this.pnlDetector.Size = new System.Drawing.Size(1552, 454);
            this.pnlDetector.TabIndex = 1;
            // 
            // pnlDisplay
            // 
            this.pnlDisplay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDisplay.Location = new System.Drawing.Point(0, 55);
            this.pnlDisplay.Name = "pnlDisplay";
            this.pnlDisplay.Size = new System.Drawing.Size(1552, 454);
            this.pnlDisplay.TabIndex = 2;
            // 
            // flpTitle
            // 
            this.flpTitle.BackColor = System.Drawing.Color.Transparent;
            this.flpTitle.Controls.Add(this.btnFrontTab);
            this.flpTitle.Controls.Add(this.btnDetector);
            this.flpTitle.Controls.Add(this.btnIO);
            this.flpTitle.Controls.Add(this.btnDiagnostics);
            this.flpTitle.Controls.Add(this.pictureBox1);
            this.flpTitle.Controls.Add(this.btnCalc);
            this.flpTitle.Controls.Add(this.btnBill);
            this.flpTitle.Controls.Add(this.btnPrint);
            this.flpTitle.Controls.Add(this.btnReadLayout);
            this.flpTitle.Controls.Add(this.btnCheckConnection);
            this.flpTitle.Controls.Add(this.pictureBox2);
            this.flpTitle.Controls.Add(this.btnScreen);
            this.flpTitle.Controls.Add(this.btnRealTime);
            this.flpTitle.Controls.Add(this.btnDia);
            this.flpTitle.Controls.Add(this.btnLogger);
            this.flpTitle.Controls.Add(this.btnTablet);
            this.flpTitle.Controls.Add(this.pnlUnread);
            this.flpTitle.Controls.Add(this.pnlUnwrite);
            this.flpTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpTitle.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpTitle.Location = new System.Drawing.Point(0, 0);
            this.flpTitle.Name = "flpTitle";
            this.flpTitle.Padding = new System.Windows.Forms.Padding(5);
            this.flpTitle.Size = new System.Drawing.Size(1552, 55);
            this.flpTitle.TabIndex = 221;
            // 
            // btnFrontTab
            // 
            this.btnFrontTab.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnFrontTab.AutoSize = true;
            this.btnFrontTab.BackColor = System.Drawing.Color.PaleVioletRed;
            this.btnFrontTab.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_options;
            this.btnFrontTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnFrontTab.FlatAppearance.BorderSize = 0;
            this.btnFrontTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFrontTab.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFrontTab.ForeColor = System.Drawing.Color.White;
            this.btnFrontTab.Location = new System.Drawing.Point(8, 8);
            this.btnFrontTab.Name = "btnFrontTab";
            this.btnFrontTab.Size = new System.Drawing.Size(100, 40);
            this.btnFrontTab.TabIndex = 177;
            this.btnFrontTab.Tag = "_FRONT";
            this.btnFrontTab.Text = "_FRONT";
            this.btnFrontTab.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnFrontTab.UseVisualStyleBackColor = false;
            this.btnFrontTab.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnDetector
            // 
            this.btnDetector.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDetector.AutoSize = true;
            this.btnDetector.BackColor = System.Drawing.Color.Crimson;
            this.btnDetector.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_detector;
            this.btnDetector.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDetector.FlatAppearance.BorderSize = 0;
            this.btnDetector.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDetector.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDetector.ForeColor = System.Drawing.Color.White;
            this.btnDetector.Location = new System.Drawing.Point(114, 8);
            this.btnDetector.Name = "btnDetector";
            this.btnDetector.Size = new System.Drawing.Size(100, 40);
            this.btnDetector.TabIndex = 242;
            this.btnDetector.Tag = "_DETECTOR";
            this.btnDetector.Text = "_DETECTOR";
            this.btnDetector.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnDetector.UseVisualStyleBackColor = false;
            this.btnDetector.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnIO
            // 
            this.btnIO.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnIO.AutoSize = true;
            this.btnIO.BackColor = System.Drawing.Color.Crimson;
            this.btnIO.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_io;
            this.btnIO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnIO.FlatAppearance.BorderSize = 0;
            this.btnIO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIO.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIO.ForeColor = System.Drawing.Color.White;
            this.btnIO.Location = new System.Drawing.Point(220, 8);
            this.btnIO.Name = "btnIO";
            this.btnIO.Size = new System.Drawing.Size(100, 40);
            this.btnIO.TabIndex = 241;
            this.btnIO.Tag = "_IO";
            this.btnIO.Text = "_IO";
            this.btnIO.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnIO.UseVisualStyleBackColor = false;
            this.btnIO.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnDiagnostics
            // 
            this.btnDiagnostics.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDiagnostics.AutoSize = true;
            this.btnDiagnostics.BackColor = System.Drawing.Color.Crimson;
            this.btnDiagnostics.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_dia;
            this.btnDiagnostics.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDiagnostics.FlatAppearance.BorderSize = 0;
            this.btnDiagnostics.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDiagnostics.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDiagnostics.ForeColor = System.Drawing.Color.White;
            this.btnDiagnostics.Location = new System.Drawing.Point(326, 8);
            this.btnDiagnostics.Name = "btnDiagnostics";
            this.btnDiagnostics.Size = new System.Drawing.Size(125, 40);
            this.btnDiagnostics.TabIndex = 179;
            this.btnDiagnostics.Tag = "_DIAGNOSTICS";
            this.btnDiagnostics.Text = "_DIAGNOSTICS";
            this.btnDiagnostics.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnDiagnostics.UseVisualStyleBackColor = false;
            this.btnDiagnostics.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(457, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(8, 40);
            this.pictureBox1.TabIndex = 183;
            this.pictureBox1.TabStop = false;
            // 
            // btnCalc
            // 
            this.btnCalc.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCalc.BackColor = System.Drawing.Color.Crimson;
            this.btnCalc.BackgroundImage = global::PipeStudio.Properties.Resources.button_calc;
            this.btnCalc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCalc.FlatAppearance.BorderSize = 0;
            this.btnCalc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCalc.ForeColor = System.Drawing.Color.White;
            this.btnCalc.Location = new System.Drawing.Point(471, 8);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(40, 40);
            this.btnCalc.TabIndex = 240;
            this.btnCalc.Tag = "_CALC";
            this.btnCalc.UseVisualStyleBackColor = false;
            this.btnCalc.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnBill
            // 
            this.btnBill.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBill.BackColor = System.Drawing.Color.Crimson;
            this.btnBill.BackgroundImage = global::PipeStudio.Properties.Resources.button_cart;
            this.btnBill.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnBill.FlatAppearance.BorderSize = 0;
            this.btnBill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBill.ForeColor = System.Drawing.Color.White;
            this.btnBill.Location = new System.Drawing.Point(517, 8);
            this.btnBill.Name = "btnBill";
            this.btnBill.Size = new System.Drawing.Size(40, 40);
            this.btnBill.TabIndex = 239;
            this.btnBill.Tag = "_BILL";
            this.btnBill.UseVisualStyleBackColor = false;
            this.btnBill.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnPrint.BackColor = System.Drawing.Color.Crimson;
            this.btnPrint.BackgroundImage = global::PipeStudio.Properties.Resources.button_designer;
            this.btnPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(563, 8);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(40, 40);
            this.btnPrint.TabIndex = 238;
            this.btnPrint.Tag = "_MAP";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnReadLayout
            // 
            this.btnReadLayout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnReadLayout.BackColor = System.Drawing.Color.Crimson;
            this.btnReadLayout.BackgroundImage = global::PipeStudio.Properties.Resources.button_designer_READ;
            this.btnReadLayout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnReadLayout.FlatAppearance.BorderSize = 0;
            this.btnReadLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadLayout.ForeColor = System.Drawing.Color.White;
            this.btnReadLayout.Location = new System.Drawing.Point(609, 8);
            this.btnReadLayout.Name = "btnReadLayout";
            this.btnReadLayout.Size = new System.Drawing.Size(40, 40);
            this.btnReadLayout.TabIndex = 531;
            this.btnReadLayout.Tag = "_LAYOUT";
            this.btnReadLayout.UseVisualStyleBackColor = false;
            this.btnReadLayout.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnCheckConnection
            // 
            this.btnCheckConnection.BackColor = System.Drawing.Color.Crimson;
            this.btnCheckConnection.BackgroundImage = global::PipeStudio.Properties.Resources.button_settings_ip;
            this.btnCheckConnection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCheckConnection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCheckConnection.FlatAppearance.BorderSize = 0;
            this.btnCheckConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCheckConnection.ForeColor = System.Drawing.Color.White;
            this.btnCheckConnection.Location = new System.Drawing.Point(654, 7);
            this.btnCheckConnection.Margin = new System.Windows.Forms.Padding(2);
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.Size = new System.Drawing.Size(40, 41);
            this.btnCheckConnection.TabIndex = 244;
            this.btnCheckConnection.Tag = "C-TRY";
            this.btnCheckConnection.UseVisualStyleBackColor = false;
            this.btnCheckConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox2.Location = new System.Drawing.Point(699, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(8, 40);
            this.pictureBox2.TabIndex = 528;
            this.pictureBox2.TabStop = false;
            // 
            // btnScreen
            // 
            this.btnScreen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnScreen.AutoSize = true;
            this.btnScreen.BackColor = System.Drawing.Color.Crimson;
            this.btnScreen.BackgroundImage = global::PipeStudio.Properties.Resources.button_remote1;
            this.btnScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnScreen.FlatAppearance.BorderSize = 0;
            this.btnScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScreen.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScreen.ForeColor = System.Drawing.Color.White;
            this.btnScreen.Location = new System.Drawing.Point(713, 8);
            this.btnScreen.Name = "btnScreen";
            this.btnScreen.Size = new System.Drawing.Size(40, 40);
            this.btnScreen.TabIndex = 530;
            this.btnScreen.Tag = "_SCREEN";
            this.btnScreen.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnScreen.UseVisualStyleBackColor = false;
            this.btnScreen.Visible = false;
            this.btnScreen.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnRealTime
            // 
            this.btnRealTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnRealTime.AutoSize = true;
            this.btnRealTime.BackColor = System.Drawing.Color.Crimson;
            this.btnRealTime.BackgroundImage = global::PipeStudio.Properties.Resources.button_realtime;
            this.btnRealTime.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRealTime.FlatAppearance.BorderSize = 0;
            this.btnRealTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRealTime.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRealTime.ForeColor = System.Drawing.Color.White;
            this.btnRealTime.Location = new System.Drawing.Point(759, 8);
            this.btnRealTime.Name = "btnRealTime";
            this.btnRealTime.Size = new System.Drawing.Size(40, 40);
            this.btnRealTime.TabIndex = 526;
            this.btnRealTime.Tag = "_REALTIME";
            this.btnRealTime.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnRealTime.UseVisualStyleBackColor = false;
            this.btnRealTime.Visible = false;
            this.btnRealTime.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnDia
            // 
            this.btnDia.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDia.AutoSize = true;
            this.btnDia.BackColor = System.Drawing.Color.Crimson;
            this.btnDia.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDia.BackgroundImage")));
            this.btnDia.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDia.FlatAppearance.BorderSize = 0;
            this.btnDia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDia.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDia.ForeColor = System.Drawing.Color.White;
            this.btnDia.Location = new System.Drawing.Point(805, 8);
            this.btnDia.Name = "btnDia";
            this.btnDia.Size = new System.Drawing.Size(40, 40);
            this.btnDia.TabIndex = 525;
            this.btnDia.Tag = "_DIAGNOSTICS";
            this.btnDia.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnDia.UseVisualStyleBackColor = false;
            this.btnDia.Visible = false;
            this.btnDia.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnLogger
            // 
            this.btnLogger.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnLogger.AutoSize = true;
            this.btnLogger.BackColor = System.Drawing.Color.Crimson;
            this.btnLogger.BackgroundImage = global::PipeStudio.Properties.Resources.button_write_cal;
            this.btnLogger.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnLogger.FlatAppearance.BorderSize = 0;
            this.btnLogger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogger.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogger.ForeColor = System.Drawing.Color.White;
            this.btnLogger.Location = new System.Drawing.Point(851, 8);
            this.btnLogger.Name = "btnLogger";
            this.btnLogger.Size = new System.Drawing.Size(40, 40);
            this.btnLogger.TabIndex = 527;
            this.btnLogger.Tag = "_LOGGER";
            this.btnLogger.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnLogger.UseVisualStyleBackColor = false;
            this.btnLogger.Visible = false;
            this.btnLogger.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnTablet
            // 
            this.btnTablet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnTablet.AutoSize = true;
            this.btnTablet.BackColor = System.Drawing.Color.Crimson;
            this.btnTablet.BackgroundImage = global::PipeStudio.Properties.Resources.button_table;
            this.btnTablet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTablet.FlatAppearance.BorderSize = 0;
            this.btnTablet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTablet.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTablet.ForeColor = System.Drawing.Color.White;
            this.btnTablet.Location = new System.Drawing.Point(897, 8);
            this.btnTablet.Name = "btnTablet";
            this.btnTablet.Size = new System.Drawing.Size(40, 40);
            this.btnTablet.TabIndex = 529;
            this.btnTablet.Tag = "_TAB";
            this.btnTablet.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnTablet.UseVisualStyleBackColor = false;
            this.btnTablet.Visible = false;
            this.btnTablet.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // pnlUnread
            // 
            this.pnlUnread.Controls.Add(this.pnlUnLabel);
            this.pnlUnread.Controls.Add(this.panel1);
            this.pnlUnread.Location = new System.Drawing.Point(942, 7);
            this.pnlUnread.Margin = new System.Windows.Forms.Padding(2);
            this.pnlUnread.Name = "pnlUnread";
            this.pnlUnread.Size = new System.Drawing.Size(298, 41);
            this.pnlUnread.TabIndex = 524;
            // 
            // pnlUnLabel
            // 
            this.pnlUnLabel.Controls.Add(this.lblErrorMsg);
            this.pnlUnLabel.Location = new System.Drawing.Point(43, 2);
            this.pnlUnLabel.Margin = new System.Windows.Forms.Padding(2);
            this.pnlUnLabel.Name = "pnlUnLabel";
            this.pnlUnLabel.Size = new System.Drawing.Size(286, 37);
            this.pnlUnLabel.TabIndex = 1;
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblErrorMsg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorMsg.ForeColor = System.Drawing.Color.Crimson;
            this.lblErrorMsg.Location = new System.Drawing.Point(0, 0);
            this.lblErrorMsg.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(286, 37);
            this.lblErrorMsg.TabIndex = 0;
            this.lblErrorMsg.Text = "_UNREAD SENSOR!!";
            this.lblErrorMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::PipeStudio.Properties.Resources.sensor_alert;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(40, 37);
            this.panel1.TabIndex = 0;
            // 
            // pnlUnwrite
            // 
            this.pnlUnwrite.Controls.Add(this.panel3);
            this.pnlUnwrite.Controls.Add(this.panel4);
            this.pnlUnwrite.Location = new System.Drawing.Point(1244, 7);
            this.pnlUnwrite.Margin = new System.Windows.Forms.Padding(2);
            this.pnlUnwrite.Name = "pnlUnwrite";
            this.pnlUnwrite.Size = new System.Drawing.Size(298, 41);
            this.pnlUnwrite.TabIndex = 525;
            this.pnlUnwrite.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(43, 2);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(286, 37);
            this.panel3.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Crimson;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(286, 37);
            this.label1.TabIndex = 0;
            this.label1.Text = "_UNWRITE SENSOR!!";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = global::PipeStudio.Properties.Resources.sensor_alert;
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel4.Location = new System.Drawing.Point(2, 2);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(40, 37);
            this.panel4.TabIndex = 0;
            // 
            // mttInfo
            // 
            this.mttInfo.Style = MetroFramework.MetroColorStyle.Red;
            this.mttInfo.StyleManager = null;
            this.mttInfo.Theme = MetroFramework.MetroThemeStyle.Dark;
            // 
            // ucSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlFill);
            this.Name = "ucSensor";
            this.Size = new System.Drawing.Size(1552, 509);
            this.Load += new System.EventHandler(this.ucFA100_Load);
            this.pnlFill.ResumeLayout(false);
            this.flpTitle.ResumeLayout(false);
            this.flpTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.pnlUnread.ResumeLayout(false);
            this.pnlUnLabel.ResumeLayout(false);
            this.pnlUnwrite.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlFill;
        private System.Windows.Forms.Panel pnlRealTime;
        private System.Windows.Forms.Panel pnlFront;
        private System.Windows.Forms.Panel pnlIO;
        private System.Windows.Forms.Panel pnlDetector;
        private System.Windows.Forms.FlowLayoutPanel flpTitle;
        private System.Windows.Forms.Button btnFrontTab;
        private System.Windows.Forms.Button btnDetector;
        private System.Windows.Forms.Button btnIO;
        private System.Windows.Forms.Button btnDiagnostics;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Button btnCalc;
        public System.Windows.Forms.Button btnBill;
        public System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCheckConnection;
        private System.Windows.Forms.Panel pnlUnLabel;
        private System.Windows.Forms.Label lblErrorMsg;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel pnlUnread;
        private System.Windows.Forms.Button btnDia;
        private System.Windows.Forms.Panel pnlDia;
        private System.Windows.Forms.Button btnRealTime;
        private System.Windows.Forms.Button btnLogger;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel pnlLogger;
        private System.Windows.Forms.Button btnTablet;
        private System.Windows.Forms.Panel pnlEvents;
        public System.Windows.Forms.Panel pnlUnwrite;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private MetroFramework.Components.MetroToolTip mttInfo;
        private System.Windows.Forms.Button btnScreen;
        private System.Windows.Forms.Panel pnlDisplay;
        public System.Windows.Forms.Button btnReadLayout;
    }
}
