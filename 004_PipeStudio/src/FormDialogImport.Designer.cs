namespace PipeStudio
{
    partial class FormDialogImport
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
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblImportSol = new System.Windows.Forms.Label();
            this.btnImportSol = new System.Windows.Forms.Button();
            this.btnExportSol = new System.Windows.Forms.Button();
            this.lblExportSol = new System.Windows.Forms.Label();
            this.pnlExportSol = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlExportDB = new System.Windows.Forms.Panel();
            this.lblExportDB = new System.Windows.Forms.Label();
            this.btnExportDB = new System.Windows.Forms.Button();
            this.pnlImportDB = new System.Windows.Forms.Panel();
            this.lblImportDB = new System.Windows.Forms.Label();
            this.btnImportDB = new System.Windows.Forms.Button();
            this.pnlImportSol = new System.Windows.Forms.Panel();
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.ttMenuButton = new System.Windows.Forms.ToolTip(this.components);
            this.panel3.SuspendLayout();
            this.pnlExportSol.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlExportDB.SuspendLayout();
            this.pnlImportDB.SuspendLayout();
            this.pnlImportSol.SuspendLayout();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Controls.Add(this.btnClose);
            this.panel3.Controls.Add(this.lblTitle);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(728, 41);
            this.panel3.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Gainsboro;
            this.btnClose.BackgroundImage = Properties.Resources.button_CLOSE;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(696, 2);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(30, 32);
            this.btnClose.TabIndex = 2;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click_1);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(207, 21, 45);
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTitle.MinimumSize = new System.Drawing.Size(0, 24);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(728, 41);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "_Import/Export";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblImportSol
            // 
            this.lblImportSol.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblImportSol.ForeColor = System.Drawing.Color.DimGray;
            this.lblImportSol.Location = new System.Drawing.Point(0, 118);
            this.lblImportSol.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblImportSol.Name = "lblImportSol";
            this.lblImportSol.Size = new System.Drawing.Size(178, 35);
            this.lblImportSol.TabIndex = 1;
            this.lblImportSol.Text = "_Importa";
            this.lblImportSol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnImportSol
            // 
            this.btnImportSol.BackColor = System.Drawing.Color.Transparent;
            this.btnImportSol.BackgroundImage = Properties.Resources.ImportSolution;
            this.btnImportSol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnImportSol.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.btnImportSol.FlatAppearance.BorderSize = 0;
            this.btnImportSol.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btnImportSol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportSol.Location = new System.Drawing.Point(48, 22);
            this.btnImportSol.Margin = new System.Windows.Forms.Padding(2);
            this.btnImportSol.Name = "btnImportSol";
            this.btnImportSol.Size = new System.Drawing.Size(92, 98);
            this.btnImportSol.TabIndex = 0;
            this.btnImportSol.Tag = "1";
            this.btnImportSol.UseVisualStyleBackColor = false;
            this.btnImportSol.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnExportSol
            // 
            this.btnExportSol.BackColor = System.Drawing.Color.Transparent;
            this.btnExportSol.BackgroundImage = Properties.Resources.ExportSolution;
            this.btnExportSol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportSol.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.btnExportSol.FlatAppearance.BorderSize = 0;
            this.btnExportSol.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btnExportSol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportSol.Location = new System.Drawing.Point(49, 22);
            this.btnExportSol.Margin = new System.Windows.Forms.Padding(2);
            this.btnExportSol.Name = "btnExportSol";
            this.btnExportSol.Size = new System.Drawing.Size(92, 98);
            this.btnExportSol.TabIndex = 1;
            this.btnExportSol.Tag = "2";
            this.btnExportSol.UseVisualStyleBackColor = false;
            this.btnExportSol.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // lblExportSol
            // 
            this.lblExportSol.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblExportSol.ForeColor = System.Drawing.Color.DimGray;
            this.lblExportSol.Location = new System.Drawing.Point(0, 118);
            this.lblExportSol.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExportSol.Name = "lblExportSol";
            this.lblExportSol.Size = new System.Drawing.Size(178, 35);
            this.lblExportSol.TabIndex = 2;
            this.lblExportSol.Text = "_Esporta";
            this.lblExportSol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlExportSol
            // 
            this.pnlExportSol.Controls.Add(this.lblExportSol);
            this.pnlExportSol.Controls.Add(this.btnExportSol);
            this.pnlExportSol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExportSol.Location = new System.Drawing.Point(184, 2);
            this.pnlExportSol.Margin = new System.Windows.Forms.Padding(2);
            this.pnlExportSol.Name = "pnlExportSol";
            this.pnlExportSol.Size = new System.Drawing.Size(178, 157);
            this.pnlExportSol.TabIndex = 10;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.pnlExportDB, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlImportDB, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlExportSol, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlImportSol, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 41);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(728, 161);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // pnlExportDB
            // 
            this.pnlExportDB.Controls.Add(this.lblExportDB);
            this.pnlExportDB.Controls.Add(this.btnExportDB);
            this.pnlExportDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExportDB.Location = new System.Drawing.Point(548, 2);
            this.pnlExportDB.Margin = new System.Windows.Forms.Padding(2);
            this.pnlExportDB.Name = "pnlExportDB";
            this.pnlExportDB.Size = new System.Drawing.Size(178, 157);
            this.pnlExportDB.TabIndex = 12;
            // 
            // lblExportDB
            // 
            this.lblExportDB.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblExportDB.ForeColor = System.Drawing.Color.DimGray;
            this.lblExportDB.Location = new System.Drawing.Point(0, 118);
            this.lblExportDB.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExportDB.Name = "lblExportDB";
            this.lblExportDB.Size = new System.Drawing.Size(178, 35);
            this.lblExportDB.TabIndex = 1;
            this.lblExportDB.Text = "_EsportaDB";
            this.lblExportDB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnExportDB
            // 
            this.btnExportDB.BackColor = System.Drawing.Color.Transparent;
            this.btnExportDB.BackgroundImage = Properties.Resources.DataBaseRead1;
            this.btnExportDB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportDB.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.btnExportDB.FlatAppearance.BorderSize = 0;
            this.btnExportDB.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btnExportDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportDB.Location = new System.Drawing.Point(38, 22);
            this.btnExportDB.Margin = new System.Windows.Forms.Padding(2);
            this.btnExportDB.Name = "btnExportDB";
            this.btnExportDB.Size = new System.Drawing.Size(92, 98);
            this.btnExportDB.TabIndex = 0;
            this.btnExportDB.Tag = "4";
            this.btnExportDB.UseVisualStyleBackColor = false;
            this.btnExportDB.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // pnlImportDB
            // 
            this.pnlImportDB.Controls.Add(this.lblImportDB);
            this.pnlImportDB.Controls.Add(this.btnImportDB);
            this.pnlImportDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportDB.Location = new System.Drawing.Point(366, 2);
            this.pnlImportDB.Margin = new System.Windows.Forms.Padding(2);
            this.pnlImportDB.Name = "pnlImportDB";
            this.pnlImportDB.Size = new System.Drawing.Size(178, 157);
            this.pnlImportDB.TabIndex = 12;
            // 
            // lblImportDB
            // 
            this.lblImportDB.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblImportDB.ForeColor = System.Drawing.Color.DimGray;
            this.lblImportDB.Location = new System.Drawing.Point(0, 118);
            this.lblImportDB.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblImportDB.Name = "lblImportDB";
            this.lblImportDB.Size = new System.Drawing.Size(178, 35);
            this.lblImportDB.TabIndex = 1;
            this.lblImportDB.Text = "_ImportaDB";
            this.lblImportDB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnImportDB
            // 
            this.btnImportDB.BackColor = System.Drawing.Color.Transparent;
            this.btnImportDB.BackgroundImage = Properties.Resources.DataBaseWrite1;
            this.btnImportDB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnImportDB.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.btnImportDB.FlatAppearance.BorderSize = 0;
            this.btnImportDB.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.btnImportDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportDB.Location = new System.Drawing.Point(44, 22);
            this.btnImportDB.Margin = new System.Windows.Forms.Padding(2);
            this.btnImportDB.Name = "btnImportDB";
            this.btnImportDB.Size = new System.Drawing.Size(92, 98);
            this.btnImportDB.TabIndex = 0;
            this.btnImportDB.Tag = "3";
            this.btnImportDB.UseVisualStyleBackColor = false;
            this.btnImportDB.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // pnlImportSol
            // 
            this.pnlImportSol.Controls.Add(this.lblImportSol);
            this.pnlImportSol.Controls.Add(this.btnImportSol);
            this.pnlImportSol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportSol.Location = new System.Drawing.Point(2, 2);
            this.pnlImportSol.Margin = new System.Windows.Forms.Padding(2);
            this.pnlImportSol.Name = "pnlImportSol";
            this.pnlImportSol.Size = new System.Drawing.Size(178, 157);
            this.pnlImportSol.TabIndex = 11;
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = System.Drawing.Color.White;
            this.LoginPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.tableLayoutPanel1);
            this.LoginPanel.Controls.Add(this.panel3);
            this.LoginPanel.Location = new System.Drawing.Point(9, 10);
            this.LoginPanel.Margin = new System.Windows.Forms.Padding(2);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(730, 204);
            this.LoginPanel.TabIndex = 2;
            // 
            // FormDialogImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 224);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormDialogImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSolution";
            this.Load += new System.EventHandler(this.FormDialogImport_Load);
            this.panel3.ResumeLayout(false);
            this.pnlExportSol.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlExportDB.ResumeLayout(false);
            this.pnlImportDB.ResumeLayout(false);
            this.pnlImportSol.ResumeLayout(false);
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblImportSol;
        private System.Windows.Forms.Button btnImportSol;
        private System.Windows.Forms.Button btnExportSol;
        private System.Windows.Forms.Label lblExportSol;
        private System.Windows.Forms.Panel pnlExportSol;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlImportSol;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.ToolTip ttMenuButton;
        private System.Windows.Forms.Panel pnlExportDB;
        private System.Windows.Forms.Label lblExportDB;
        private System.Windows.Forms.Button btnExportDB;
        private System.Windows.Forms.Panel pnlImportDB;
        private System.Windows.Forms.Label lblImportDB;
        private System.Windows.Forms.Button btnImportDB;
    }
}
