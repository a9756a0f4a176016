namespace CalsaRix
{
    partial class FormMain
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ver <see langword="true"/> se le risorse gestite devono essere eliminate; in caso contrario, <see langword="false"/>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgEvents = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_RefreshTable = new System.Windows.Forms.Button();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.btn_SaveRows = new System.Windows.Forms.Button();
            this.btn_AddRow = new System.Windows.Forms.Button();
            this.btn_DelRow = new System.Windows.Forms.Button();
            this.btn_CheckRows = new System.Windows.Forms.Button();
            this.btn_MissingRows = new System.Windows.Forms.Button();
            this.tb_Search = new System.Windows.Forms.TextBox();
            this.lblCount = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgEvents)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgEvents);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(939, 507);
            this.panel1.TabIndex = 0;
            // 
            // dgEvents
            // 
            this.dgEvents.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dgEvents.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgEvents.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgEvents.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgEvents.EnableHeadersVisualStyles = false;
            this.dgEvents.GridColor = System.Drawing.Color.White;
            this.dgEvents.Location = new System.Drawing.Point(0, 38);
            this.dgEvents.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgEvents.MultiSelect = false;
            this.dgEvents.Name = "dgEvents";
            this.dgEvents.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.DarkRed;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.dgEvents.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgEvents.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgEvents.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10F);
            this.dgEvents.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.DimGray;
            this.dgEvents.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Crimson;
            this.dgEvents.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.dgEvents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgEvents.Size = new System.Drawing.Size(939, 469);
            this.dgEvents.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbLanguage);
            this.panel2.Controls.Add(this.btn_SaveRows);
            this.panel2.Controls.Add(this.btn_AddRow);
            this.panel2.Controls.Add(this.btn_DelRow);
            this.panel2.Controls.Add(this.btn_CheckRows);
            this.panel2.Controls.Add(this.btn_MissingRows);
            this.panel2.Controls.Add(this.tb_Search);
            this.panel2.Controls.Add(this.btn_RefreshTable);
            this.panel2.Controls.Add(this.lblCount);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(939, 38);
            this.panel2.TabIndex = 0;
            // 
            // btn_RefreshTable
            // 
            this.btn_RefreshTable.Location = new System.Drawing.Point(712, 8);
            this.btn_RefreshTable.Name = "btn_RefreshTable";
            this.btn_RefreshTable.Size = new System.Drawing.Size(75, 23);
            this.btn_RefreshTable.TabIndex = 10;
            this.btn_RefreshTable.Text = "Refresh";
            this.btn_RefreshTable.UseVisualStyleBackColor = true;
            this.btn_RefreshTable.Visible = false;
            this.btn_RefreshTable.Click += new System.EventHandler(this.btn_RefreshTable_Click);
            // 
            // cbLanguage
            // 
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Location = new System.Drawing.Point(22, 9);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(121, 21);
            this.cbLanguage.TabIndex = 0;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // btn_SaveRows
            // 
            this.btn_SaveRows.Location = new System.Drawing.Point(146, 8);
            this.btn_SaveRows.Name = "btn_SaveRows";
            this.btn_SaveRows.Size = new System.Drawing.Size(101, 23);
            this.btn_SaveRows.TabIndex = 1;
            this.btn_SaveRows.Text = "Save Rows";
            this.btn_SaveRows.UseVisualStyleBackColor = true;
            this.btn_SaveRows.Visible = false;
            this.btn_SaveRows.Click += new System.EventHandler(this.btnSaveRows_Click);
            // 
            // btn_AddRow
            // 
            this.btn_AddRow.Location = new System.Drawing.Point(253, 7);
            this.btn_AddRow.Name = "btn_AddRow";
            this.btn_AddRow.Size = new System.Drawing.Size(101, 23);
            this.btn_AddRow.TabIndex = 3;
            this.btn_AddRow.Text = "Add Row";
            this.btn_AddRow.UseVisualStyleBackColor = true;
            this.btn_AddRow.Visible = false;
            this.btn_AddRow.Click += new System.EventHandler(this.btn_AddRow_Click);
            // 
            // btn_DelRow
            // 
            this.btn_DelRow.Location = new System.Drawing.Point(360, 8);
            this.btn_DelRow.Name = "btn_DelRow";
            this.btn_DelRow.Size = new System.Drawing.Size(101, 23);
            this.btn_DelRow.TabIndex = 9;
            this.btn_DelRow.Text = "Delete Row";
            this.btn_DelRow.UseVisualStyleBackColor = true;
            this.btn_DelRow.Visible = false;
            this.btn_DelRow.Click += new System.EventHandler(this.btn_DelRow_Click);
            // 
            // btn_CheckRows
            // 
            this.btn_CheckRows.Location = new System.Drawing.Point(467, 8);
            this.btn_CheckRows.Name = "btn_CheckRows";
            this.btn_CheckRows.Size = new System.Drawing.Size(135, 23);
            this.btn_CheckRows.TabIndex = 4;
            this.btn_CheckRows.Text = "Check/Update Rows";
            this.btn_CheckRows.UseVisualStyleBackColor = true;
            this.btn_CheckRows.Visible = false;
            this.btn_CheckRows.Click += new System.EventHandler(this.btn_CheckRows_Click);
            // 
            // btn_MissingRows
            // 
            this.btn_MissingRows.Location = new System.Drawing.Point(608, 8);
            this.btn_MissingRows.Name = "btn_MissingRows";
            this.btn_MissingRows.Size = new System.Drawing.Size(98, 23);
            this.btn_MissingRows.TabIndex = 6;
            this.btn_MissingRows.Text = "Missing Rows";
            this.btn_MissingRows.UseVisualStyleBackColor = true;
            this.btn_MissingRows.Visible = false;
            this.btn_MissingRows.Click += new System.EventHandler(this.btn_MissingRows_Click);
            // 
            // tb_Search
            // 
            this.tb_Search.Location = new System.Drawing.Point(793, 9);
            this.tb_Search.Name = "tb_Search";
            this.tb_Search.Size = new System.Drawing.Size(105, 20);
            this.tb_Search.TabIndex = 7;
            this.tb_Search.Visible = false;
            this.tb_Search.TextChanged += new System.EventHandler(this.tb_Search_TextChanged);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(904, 13);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(0, 13);
            this.lblCount.TabIndex = 5;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(939, 507);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.Text = "PipeTranslate";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgEvents)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_SaveRows;
        private System.Windows.Forms.ComboBox cbLanguage;
        public System.Windows.Forms.DataGridView dgEvents;
        private System.Windows.Forms.Button btn_AddRow;
        private System.Windows.Forms.Button btn_CheckRows;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Button btn_MissingRows;
        private System.Windows.Forms.TextBox tb_Search;
        private System.Windows.Forms.Button btn_DelRow;
        private System.Windows.Forms.Button btn_RefreshTable;
    }
}
