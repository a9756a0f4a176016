namespace PipeStudio
{
    partial class FormMain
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelMainDock = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.flpBreadcrumb = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.linkImpianto = new System.Windows.Forms.LinkLabel();
            this.linkSensore = new System.Windows.Forms.LinkLabel();
            this.panelButtonMenu = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnSolution = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.imgLogo = new System.Windows.Forms.PictureBox();
            this.pnlTitleLeft = new System.Windows.Forms.Panel();
            this.btnIndietro = new System.Windows.Forms.Button();
            this.fdExport = new System.Windows.Forms.SaveFileDialog();
            this.fdImport = new System.Windows.Forms.OpenFileDialog();
            this.mttInfo = new MetroFramework.Components.MetroToolTip();
            this.panelMain.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.flpBreadcrumb.SuspendLayout();
            this.panelButtonMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).BeginInit();
            this.pnlTitleLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelMainDock);
            this.panelMain.Controls.Add(this.pnlLeft);
            this.panelMain.Controls.Add(this.pnlTitle);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(861, 612);
            this.panelMain.TabIndex = 1;
            // 
            // panelMainDock
            // 
            this.panelMainDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainDock.Location = new System.Drawing.Point(56, 102);
            this.panelMainDock.Name = "panelMainDock";
            this.panelMainDock.Size = new System.Drawing.Size(805, 510);
            this.panelMainDock.TabIndex = 2;
            this.panelMainDock.Tag = "Tag";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 102);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(56, 510);
            this.pnlLeft.TabIndex = 0;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.flpBreadcrumb);
            this.pnlTitle.Controls.Add(this.panelButtonMenu);
            this.pnlTitle.Controls.Add(this.pnlTitleLeft);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(861, 102);
            this.pnlTitle.TabIndex = 1;
            // 
            // flpBreadcrumb
            // 
            this.flpBreadcrumb.AutoScroll = true;
            this.flpBreadcrumb.BackColor = System.Drawing.Color.Transparent;
            this.flpBreadcrumb.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("flpBreadcrumb.BackgroundImage")));
            this.flpBreadcrumb.Controls.Add(this.button1);
            this.flpBreadcrumb.Controls.Add(this.linkImpianto);
            this.flpBreadcrumb.Controls.Add(this.linkSensore);
            this.flpBreadcrumb.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpBreadcrumb.Location = new System.Drawing.Point(56, 76);
            this.flpBreadcrumb.Name = "flpBreadcrumb";
            this.flpBreadcrumb.Size = new System.Drawing.Size(805, 26);
            this.flpBreadcrumb.TabIndex = 222;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImage = global::PipeStudio.Properties.Resources.button_info;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.DimGray;
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(15, 15);
            this.button1.TabIndex = 246;
            this.button1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // linkImpianto
            // 
            this.linkImpianto.ActiveLinkColor = System.Drawing.Color.Crimson;
            this.linkImpianto.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.linkImpianto.AutoSize = true;
            this.linkImpianto.LinkColor = System.Drawing.Color.DimGray;
            this.linkImpianto.Location = new System.Drawing.Point(21, 4);
            this.linkImpianto.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.linkImpianto.Name = "linkImpianto";
            this.linkImpianto.Size = new System.Drawing.Size(134, 13);
            this.linkImpianto.TabIndex = 185;
            this.linkImpianto.TabStop = true;
            this.linkImpianto.Tag = "_IMPIANTO";
            this.linkImpianto.Text = "Impianto: Nuova Soluzione";
            this.linkImpianto.VisitedLinkColor = System.Drawing.Color.Crimson;
            this.linkImpianto.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
            // 
            // linkSensore
            // 
            this.linkSensore.ActiveLinkColor = System.Drawing.Color.Crimson;
            this.linkSensore.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.linkSensore.AutoSize = true;
            this.linkSensore.LinkColor = System.Drawing.Color.DimGray;
            this.linkSensore.LinkVisited = true;
            this.linkSensore.Location = new System.Drawing.Point(161, 4);
            this.linkSensore.Name = "linkSensore";
            this.linkSensore.Size = new System.Drawing.Size(81, 13);
            this.linkSensore.TabIndex = 186;
            this.linkSensore.TabStop = true;
            this.linkSensore.Tag = "_SENSORE";
            this.linkSensore.Text = "Nuovo Sensore";
            this.linkSensore.VisitedLinkColor = System.Drawing.Color.Crimson;
            this.linkSensore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
            // 
            // panelButtonMenu
            // 
            this.panelButtonMenu.Controls.Add(this.btnImport);
            this.panelButtonMenu.Controls.Add(this.btnRead);
            this.panelButtonMenu.Controls.Add(this.btnWrite);
            this.panelButtonMenu.Controls.Add(this.btnSolution);
            this.panelButtonMenu.Controls.Add(this.btnSettings);
            this.panelButtonMenu.Controls.Add(this.imgLogo);
            this.panelButtonMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelButtonMenu.Location = new System.Drawing.Point(56, 0);
            this.panelButtonMenu.Name = "panelButtonMenu";
            this.panelButtonMenu.Size = new System.Drawing.Size(805, 102);
            this.panelButtonMenu.TabIndex = 0;
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.Transparent;
            this.btnImport.BackgroundImage = global::PipeStudio.Properties.Resources.button_file;
            this.btnImport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.ForeColor = System.Drawing.Color.DimGray;
            this.btnImport.Location = new System.Drawing.Point(318, 37);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(30, 32);
            this.btnImport.TabIndex = 245;
            this.btnImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnRead
            // 
            this.btnRead.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnRead.BackColor = System.Drawing.Color.Transparent;
            this.btnRead.BackgroundImage = global::PipeStudio.Properties.Resources.button_read_disabled;
            this.btnRead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRead.FlatAppearance.BorderSize = 0;
            this.btnRead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRead.ForeColor = System.Drawing.Color.White;
            this.btnRead.Location = new System.Drawing.Point(201, 37);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(30, 32);
            this.btnRead.TabIndex = 243;
            this.btnRead.Tag = "_BILL";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnWrite.BackColor = System.Drawing.Color.Transparent;
            this.btnWrite.BackgroundImage = global::PipeStudio.Properties.Resources.button_write_disabled;
            this.btnWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnWrite.FlatAppearance.BorderSize = 0;
            this.btnWrite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWrite.ForeColor = System.Drawing.Color.White;
            this.btnWrite.Location = new System.Drawing.Point(240, 37);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(30, 32);
            this.btnWrite.TabIndex = 244;
            this.btnWrite.Tag = "_CALC";
            this.btnWrite.UseVisualStyleBackColor = false;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnSolution
            // 
            this.btnSolution.BackColor = System.Drawing.Color.Transparent;
            this.btnSolution.BackgroundImage = global::PipeStudio.Properties.Resources.button_folder1;
            this.btnSolution.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSolution.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSolution.FlatAppearance.BorderSize = 0;
            this.btnSolution.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSolution.ForeColor = System.Drawing.Color.DimGray;
            this.btnSolution.Location = new System.Drawing.Point(279, 37);
            this.btnSolution.Name = "btnSolution";
            this.btnSolution.Size = new System.Drawing.Size(30, 32);
            this.btnSolution.TabIndex = 8;
            this.btnSolution.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSolution.UseVisualStyleBackColor = false;
            this.btnSolution.Click += new System.EventHandler(this.btnSolution_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnSettings.BackgroundImage = global::PipeStudio.Properties.Resources.button_setting_calc;
            this.btnSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.ForeColor = System.Drawing.Color.DimGray;
            this.btnSettings.Location = new System.Drawing.Point(357, 37);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(30, 32);
            this.btnSettings.TabIndex = 9;
            this.btnSettings.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // imgLogo
            // 
            this.imgLogo.BackgroundImage = global::PipeStudio.Properties.Resources.LogoFA100_BETA;
            this.imgLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgLogo.Location = new System.Drawing.Point(3, 20);
            this.imgLogo.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Padding = new System.Windows.Forms.Padding(0, 20, 0, 20);
            this.imgLogo.Size = new System.Drawing.Size(193, 50);
            this.imgLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgLogo.TabIndex = 7;
            this.imgLogo.TabStop = false;
            // 
            // pnlTitleLeft
            // 
            this.pnlTitleLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitleLeft.BackgroundImage")));
            this.pnlTitleLeft.Controls.Add(this.btnIndietro);
            this.pnlTitleLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTitleLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlTitleLeft.Name = "pnlTitleLeft";
            this.pnlTitleLeft.Size = new System.Drawing.Size(56, 102);
            this.pnlTitleLeft.TabIndex = 3;
            // 
            // btnIndietro
            // 
            this.btnIndietro.BackColor = System.Drawing.Color.Transparent;
            this.btnIndietro.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnIndietro.BackgroundImage")));
            this.btnIndietro.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnIndietro.FlatAppearance.BorderSize = 0;
            this.btnIndietro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndietro.ForeColor = System.Drawing.Color.DimGray;
            this.btnIndietro.Location = new System.Drawing.Point(8, 20);
            this.btnIndietro.Name = "btnIndietro";
            this.btnIndietro.Size = new System.Drawing.Size(53, 84);
            this.btnIndietro.TabIndex = 2;
            this.btnIndietro.Tag = "_IMPIANTO";
            this.btnIndietro.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnIndietro.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnIndietro.UseVisualStyleBackColor = false;
            this.btnIndietro.Click += new System.EventHandler(this.link_LinkClicked);
            // 
            // fdImport
            // 
            this.fdImport.FileName = "openFileDialog1";
            // 
            // mttInfo
            // 
            this.mttInfo.Style = MetroFramework.MetroColorStyle.Red;
            this.mttInfo.StyleManager = null;
            this.mttInfo.Theme = MetroFramework.MetroThemeStyle.Dark;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(861, 612);
            this.Controls.Add(this.panelMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FA Studio";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.panelMain.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.flpBreadcrumb.ResumeLayout(false);
            this.flpBreadcrumb.PerformLayout();
            this.panelButtonMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).EndInit();
            this.pnlTitleLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        public System.Windows.Forms.Panel panelMainDock;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Panel panelButtonMenu;
        private System.Windows.Forms.Button btnSolution;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.PictureBox imgLogo;
        private System.Windows.Forms.Panel pnlTitleLeft;
        private System.Windows.Forms.Button btnIndietro;
        private System.Windows.Forms.FlowLayoutPanel flpBreadcrumb;
        private System.Windows.Forms.LinkLabel linkImpianto;
        private System.Windows.Forms.LinkLabel linkSensore;
        public System.Windows.Forms.Button btnRead;
        public System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.SaveFileDialog fdExport;
        private System.Windows.Forms.OpenFileDialog fdImport;
        private MetroFramework.Components.MetroToolTip mttInfo;
        private System.Windows.Forms.Button button1;
    }
}
