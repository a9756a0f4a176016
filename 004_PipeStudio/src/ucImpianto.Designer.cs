namespace PipeStudio
{
    partial class ucImpianto
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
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
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlFill = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.flpSensorList = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlHome = new System.Windows.Forms.Panel();
            this.pnlDesigner = new System.Windows.Forms.Panel();
            this.pnlBilling = new System.Windows.Forms.Panel();
            this.flpTitle = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnTabList = new System.Windows.Forms.Button();
            this.btnTabDesigner = new System.Windows.Forms.Button();
            this.btnTabBilling = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnForw = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCalc = new System.Windows.Forms.Button();
            this.btnTemp = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnDrill = new System.Windows.Forms.Button();
            this.btnShot = new System.Windows.Forms.Button();
            this.btnFolder = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.mttInfo = new MetroFramework.Components.MetroToolTip();
            this.pnlMain.SuspendLayout();
            this.pnlFill.SuspendLayout();
            this.pnlList.SuspendLayout();
            this.flpTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlFill);
            this.pnlMain.Controls.Add(this.flpTitle);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1290, 696);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlFill
            // 
            this.pnlFill.Controls.Add(this.pnlList);
            this.pnlFill.Controls.Add(this.pnlHome);
            this.pnlFill.Controls.Add(this.pnlDesigner);
            this.pnlFill.Controls.Add(this.pnlBilling);
            this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFill.Location = new System.Drawing.Point(0, 56);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new System.Drawing.Size(1290, 640);
            this.pnlFill.TabIndex = 0;
            // 
            // pnlList
            // 
            this.pnlList.Controls.Add(this.flpSensorList);
            this.pnlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlList.Location = new System.Drawing.Point(0, 0);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(1290, 640);
            this.pnlList.TabIndex = 1;
            // 
            // flpSensorList
            // 
            this.flpSensorList.AutoScroll = true;
            this.flpSensorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSensorList.Location = new System.Drawing.Point(0, 0);
            this.flpSensorList.Name = "flpSensorList";
            this.flpSensorList.Padding = new System.Windows.Forms.Padding(5);
            this.flpSensorList.Size = new System.Drawing.Size(1290, 640);
            this.flpSensorList.TabIndex = 0;
            // 
            // pnlHome
            // 
            this.pnlHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHome.Location = new System.Drawing.Point(0, 0);
            this.pnlHome.Name = "pnlHome";
            this.pnlHome.Size = new System.Drawing.Size(1290, 640);
            this.pnlHome.TabIndex = 3;
            // 
            // pnlDesigner
            // 
            this.pnlDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDesigner.Location = new System.Drawing.Point(0, 0);
            this.pnlDesigner.Name = "pnlDesigner";
            this.pnlDesigner.Size = new System.Drawing.Size(1290, 640);
            this.pnlDesigner.TabIndex = 1;
            // 
            // pnlBilling
            // 
            this.pnlBilling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBilling.Location = new System.Drawing.Point(0, 0);
            this.pnlBilling.Name = "pnlBilling";
            this.pnlBilling.Size = new System.Drawing.Size(1290, 640);
            this.pnlBilling.TabIndex = 2;
            // 
            // flpTitle
            // 
            this.flpTitle.AutoScroll = true;
            this.flpTitle.BackColor = System.Drawing.Color.Transparent;
            this.flpTitle.Controls.Add(this.pictureBox2);
            this.flpTitle.Controls.Add(this.btnTabList);
            this.flpTitle.Controls.Add(this.btnTabDesigner);
            this.flpTitle.Controls.Add(this.btnTabBilling);
            this.flpTitle.Controls.Add(this.pictureBox3);
            this.flpTitle.Controls.Add(this.btnBack);
            this.flpTitle.Controls.Add(this.btnForw);
            this.flpTitle.Controls.Add(this.pictureBox1);
            this.flpTitle.Controls.Add(this.btnCalc);
            this.flpTitle.Controls.Add(this.btnTemp);
            this.flpTitle.Controls.Add(this.btnAdd);
            this.flpTitle.Controls.Add(this.btnPrint);
            this.flpTitle.Controls.Add(this.btnDrill);
            this.flpTitle.Controls.Add(this.btnShot);
            this.flpTitle.Controls.Add(this.btnFolder);
            this.flpTitle.Controls.Add(this.btnDelete);
            this.flpTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpTitle.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpTitle.Location = new System.Drawing.Point(0, 0);
            this.flpTitle.Name = "flpTitle";
            this.flpTitle.Padding = new System.Windows.Forms.Padding(5);
            this.flpTitle.Size = new System.Drawing.Size(1290, 56);
            this.flpTitle.TabIndex = 224;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox2.Location = new System.Drawing.Point(8, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(7, 40);
            this.pictureBox2.TabIndex = 233;
            this.pictureBox2.TabStop = false;
            // 
            // btnTabList
            // 
            this.btnTabList.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnTabList.AutoSize = true;
            this.btnTabList.BackColor = System.Drawing.Color.PaleVioletRed;
            this.btnTabList.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_list;
            this.btnTabList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTabList.FlatAppearance.BorderSize = 0;
            this.btnTabList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabList.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTabList.ForeColor = System.Drawing.Color.White;
            this.btnTabList.Location = new System.Drawing.Point(21, 8);
            this.btnTabList.Name = "btnTabList";
            this.btnTabList.Size = new System.Drawing.Size(164, 40);
            this.btnTabList.TabIndex = 177;
            this.btnTabList.Tag = "0";
            this.btnTabList.Text = "_LISTA SENSORI";
            this.btnTabList.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnTabList.UseVisualStyleBackColor = false;
            this.btnTabList.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnTabDesigner
            // 
            this.btnTabDesigner.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnTabDesigner.AutoSize = true;
            this.btnTabDesigner.BackColor = System.Drawing.Color.Crimson;
            this.btnTabDesigner.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_view;
            this.btnTabDesigner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTabDesigner.FlatAppearance.BorderSize = 0;
            this.btnTabDesigner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabDesigner.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTabDesigner.ForeColor = System.Drawing.Color.White;
            this.btnTabDesigner.Location = new System.Drawing.Point(191, 8);
            this.btnTabDesigner.Name = "btnTabDesigner";
            this.btnTabDesigner.Size = new System.Drawing.Size(122, 40);
            this.btnTabDesigner.TabIndex = 181;
            this.btnTabDesigner.Tag = "2";
            this.btnTabDesigner.Text = "_DESIGNER";
            this.btnTabDesigner.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnTabDesigner.UseVisualStyleBackColor = false;
            this.btnTabDesigner.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // btnTabBilling
            // 
            this.btnTabBilling.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnTabBilling.AutoSize = true;
            this.btnTabBilling.BackColor = System.Drawing.Color.Crimson;
            this.btnTabBilling.BackgroundImage = global::PipeStudio.Properties.Resources.button_switch_cart;
            this.btnTabBilling.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTabBilling.FlatAppearance.BorderSize = 0;
            this.btnTabBilling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTabBilling.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTabBilling.ForeColor = System.Drawing.Color.White;
            this.btnTabBilling.Location = new System.Drawing.Point(319, 8);
            this.btnTabBilling.Name = "btnTabBilling";
            this.btnTabBilling.Size = new System.Drawing.Size(146, 40);
            this.btnTabBilling.TabIndex = 184;
            this.btnTabBilling.Tag = "3";
            this.btnTabBilling.Text = "_BILLING LIST";
            this.btnTabBilling.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnTabBilling.UseVisualStyleBackColor = false;
            this.btnTabBilling.Click += new System.EventHandler(this.btnTab_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox3.Location = new System.Drawing.Point(471, 8);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(8, 40);
            this.pictureBox3.TabIndex = 242;
            this.pictureBox3.TabStop = false;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBack.BackColor = System.Drawing.Color.Crimson;
            this.btnBack.BackgroundImage = global::PipeStudio.Properties.Resources.button_RW;
            this.btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(485, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(40, 40);
            this.btnBack.TabIndex = 243;
            this.btnBack.Tag = "_BACK";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnForw
            // 
            this.btnForw.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnForw.BackColor = System.Drawing.Color.Crimson;
            this.btnForw.BackgroundImage = global::PipeStudio.Properties.Resources.button_FF;
            this.btnForw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnForw.FlatAppearance.BorderSize = 0;
            this.btnForw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForw.ForeColor = System.Drawing.Color.White;
            this.btnForw.Location = new System.Drawing.Point(531, 8);
            this.btnForw.Name = "btnForw";
            this.btnForw.Size = new System.Drawing.Size(40, 40);
            this.btnForw.TabIndex = 244;
            this.btnForw.Tag = "_FORW";
            this.btnForw.UseVisualStyleBackColor = false;
            this.btnForw.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(577, 8);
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
            this.btnCalc.Location = new System.Drawing.Point(591, 8);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(40, 40);
            this.btnCalc.TabIndex = 234;
            this.btnCalc.Tag = "_CALC";
            this.btnCalc.UseVisualStyleBackColor = false;
            this.btnCalc.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnTemp
            // 
            this.btnTemp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnTemp.BackColor = System.Drawing.Color.Crimson;
            this.btnTemp.BackgroundImage = global::PipeStudio.Properties.Resources.button_temperature;
            this.btnTemp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTemp.FlatAppearance.BorderSize = 0;
            this.btnTemp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTemp.ForeColor = System.Drawing.Color.White;
            this.btnTemp.Location = new System.Drawing.Point(637, 8);
            this.btnTemp.Name = "btnTemp";
            this.btnTemp.Size = new System.Drawing.Size(40, 40);
            this.btnTemp.TabIndex = 245;
            this.btnTemp.Tag = "_TEMP";
            this.btnTemp.UseVisualStyleBackColor = false;
            this.btnTemp.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnAdd.BackColor = System.Drawing.Color.Crimson;
            this.btnAdd.BackgroundImage = global::PipeStudio.Properties.Resources.button_add_cart;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(683, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(40, 40);
            this.btnAdd.TabIndex = 241;
            this.btnAdd.Tag = "_ADD";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnPrint.BackColor = System.Drawing.Color.Crimson;
            this.btnPrint.BackgroundImage = global::PipeStudio.Properties.Resources.button_print;
            this.btnPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(729, 8);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(40, 40);
            this.btnPrint.TabIndex = 236;
            this.btnPrint.Tag = "_PRINT";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnDrill
            // 
            this.btnDrill.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDrill.BackColor = System.Drawing.Color.Crimson;
            this.btnDrill.BackgroundImage = global::PipeStudio.Properties.Resources.button_drill;
            this.btnDrill.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDrill.FlatAppearance.BorderSize = 0;
            this.btnDrill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDrill.ForeColor = System.Drawing.Color.White;
            this.btnDrill.Location = new System.Drawing.Point(775, 8);
            this.btnDrill.Name = "btnDrill";
            this.btnDrill.Size = new System.Drawing.Size(40, 40);
            this.btnDrill.TabIndex = 237;
            this.btnDrill.Tag = "_DRILL";
            this.btnDrill.UseVisualStyleBackColor = false;
            this.btnDrill.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnShot
            // 
            this.btnShot.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShot.BackColor = System.Drawing.Color.Crimson;
            this.btnShot.BackgroundImage = global::PipeStudio.Properties.Resources.button_shot;
            this.btnShot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnShot.FlatAppearance.BorderSize = 0;
            this.btnShot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShot.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShot.ForeColor = System.Drawing.Color.Black;
            this.btnShot.Location = new System.Drawing.Point(821, 8);
            this.btnShot.Name = "btnShot";
            this.btnShot.Size = new System.Drawing.Size(40, 40);
            this.btnShot.TabIndex = 238;
            this.btnShot.Tag = "_SHOT";
            this.btnShot.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnShot.UseVisualStyleBackColor = false;
            this.btnShot.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnFolder
            // 
            this.btnFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnFolder.BackColor = System.Drawing.Color.Crimson;
            this.btnFolder.BackgroundImage = global::PipeStudio.Properties.Resources.button_open_WH1;
            this.btnFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnFolder.FlatAppearance.BorderSize = 0;
            this.btnFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFolder.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFolder.ForeColor = System.Drawing.Color.Black;
            this.btnFolder.Location = new System.Drawing.Point(867, 8);
            this.btnFolder.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(40, 40);
            this.btnFolder.TabIndex = 240;
            this.btnFolder.Tag = "_OPENFOLDER";
            this.btnFolder.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btnFolder.UseVisualStyleBackColor = false;
            this.btnFolder.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDelete.BackColor = System.Drawing.Color.Crimson;
            this.btnDelete.BackgroundImage = global::PipeStudio.Properties.Resources.button_clear_img;
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(910, 8);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(33, 40);
            this.btnDelete.TabIndex = 239;
            this.btnDelete.Tag = "_DELETESHOT";
            this.btnDelete.Text = "12";
            this.btnDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // pnlLoading
            // 
            this.pnlLoading.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.pnlLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoading.Location = new System.Drawing.Point(0, 0);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(1290, 696);
            this.pnlLoading.TabIndex = 5;
            // 
            // mttInfo
            // 
            this.mttInfo.Style = MetroFramework.MetroColorStyle.Red;
            this.mttInfo.StyleManager = null;
            this.mttInfo.Theme = MetroFramework.MetroThemeStyle.Dark;
            // 
            // ucImpianto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlLoading);
            this.Name = "ucImpianto";
            this.Size = new System.Drawing.Size(1290, 696);
            this.Load += new System.EventHandler(this.ucImpianto_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlFill.ResumeLayout(false);
            this.pnlList.ResumeLayout(false);
            this.flpTitle.ResumeLayout(false);
            this.flpTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlFill;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Panel pnlDesigner;
        private System.Windows.Forms.Panel pnlBilling;
        private System.Windows.Forms.FlowLayoutPanel flpSensorList;
        private System.Windows.Forms.Panel pnlHome;
        private System.Windows.Forms.FlowLayoutPanel flpTitle;
        private System.Windows.Forms.Button btnTabList;
        private System.Windows.Forms.Button btnTabDesigner;
        private System.Windows.Forms.Button btnTabBilling;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlLoading;
        private System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.Button btnCalc;
        public System.Windows.Forms.Button btnPrint;
        public System.Windows.Forms.Button btnDrill;
        public System.Windows.Forms.Button btnShot;
        public System.Windows.Forms.Button btnDelete;
        public System.Windows.Forms.Button btnFolder;
        private MetroFramework.Components.MetroToolTip mttInfo;
        public System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.PictureBox pictureBox3;
        public System.Windows.Forms.Button btnBack;
        public System.Windows.Forms.Button btnForw;
        public System.Windows.Forms.Button btnTemp;
    }
}
