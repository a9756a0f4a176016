namespace PipeStudio
{
    partial class cfHoleItem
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
            this.lblIndex = new System.Windows.Forms.Label();
            this.lblInfo0 = new System.Windows.Forms.Label();
            this.lblInfo3 = new System.Windows.Forms.Label();
            this.cbDim = new System.Windows.Forms.ComboBox();
            this.lblLabel = new System.Windows.Forms.TextBox();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.pnlLogo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlMain.Controls.Add(this.lblInfo0);
            this.pnlMain.Controls.Add(this.lblInfo3);
            this.pnlMain.Controls.Add(this.cbDim);
            this.pnlMain.Controls.Add(this.lblLabel);
            this.pnlMain.Controls.Add(this.lblInfo2);
            this.pnlMain.Controls.Add(this.lblInfo1);
            this.pnlMain.Controls.Add(this.pnlLogo);
            this.pnlMain.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.ForeColor = System.Drawing.Color.Black;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(100, 175);
            this.pnlMain.TabIndex = 4;
            // 
            // lblIndex
            // 
            this.lblIndex.BackColor = System.Drawing.Color.Transparent;
            this.lblIndex.Font = new System.Drawing.Font("Arial", 8F);
            this.lblIndex.ForeColor = System.Drawing.Color.DimGray;
            this.lblIndex.Location = new System.Drawing.Point(36, 15);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(20, 20);
            this.lblIndex.TabIndex = 196;
            this.lblIndex.Text = "00";
            this.lblIndex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInfo0
            // 
            this.lblInfo0.Font = new System.Drawing.Font("Arial", 8F);
            this.lblInfo0.ForeColor = System.Drawing.Color.DimGray;
            this.lblInfo0.Location = new System.Drawing.Point(4, 95);
            this.lblInfo0.Name = "lblInfo0";
            this.lblInfo0.Size = new System.Drawing.Size(91, 20);
            this.lblInfo0.TabIndex = 195;
            this.lblInfo0.Text = "_Nummero";
            this.lblInfo0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInfo3
            // 
            this.lblInfo3.Font = new System.Drawing.Font("Arial", 8F);
            this.lblInfo3.ForeColor = System.Drawing.Color.DimGray;
            this.lblInfo3.Location = new System.Drawing.Point(3, 155);
            this.lblInfo3.Name = "lblInfo3";
            this.lblInfo3.Size = new System.Drawing.Size(91, 20);
            this.lblInfo3.TabIndex = 194;
            this.lblInfo3.Text = "_Nummero";
            this.lblInfo3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInfo3.Visible = false;
            // 
            // cbDim
            // 
            this.cbDim.FormattingEnabled = true;
            this.cbDim.Location = new System.Drawing.Point(4, 71);
            this.cbDim.Name = "cbDim";
            this.cbDim.Size = new System.Drawing.Size(91, 21);
            this.cbDim.TabIndex = 193;
            this.cbDim.SelectedIndexChanged += new System.EventHandler(this.cbDim_SelectedIndexChanged);
            // 
            // lblLabel
            // 
            this.lblLabel.Font = new System.Drawing.Font("Arial", 8F);
            this.lblLabel.Location = new System.Drawing.Point(4, 52);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(91, 20);
            this.lblLabel.TabIndex = 192;
            this.lblLabel.TextChanged += new System.EventHandler(this.lblLabel_TextChanged);
            // 
            // lblInfo2
            // 
            this.lblInfo2.Font = new System.Drawing.Font("Arial", 8F);
            this.lblInfo2.ForeColor = System.Drawing.Color.DimGray;
            this.lblInfo2.Location = new System.Drawing.Point(3, 135);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(91, 20);
            this.lblInfo2.TabIndex = 191;
            this.lblInfo2.Text = "_Nummero";
            this.lblInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInfo1
            // 
            this.lblInfo1.Font = new System.Drawing.Font("Arial", 8F);
            this.lblInfo1.ForeColor = System.Drawing.Color.DimGray;
            this.lblInfo1.Location = new System.Drawing.Point(3, 115);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(91, 20);
            this.lblInfo1.TabIndex = 189;
            this.lblInfo1.Text = "_Nummero";
            this.lblInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlLogo
            // 
            this.pnlLogo.BackgroundImage = global::PipeStudio.Properties.Resources.calc_hole_dust_orange;
            this.pnlLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlLogo.Controls.Add(this.lblIndex);
            this.pnlLogo.Location = new System.Drawing.Point(4, 3);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(91, 50);
            this.pnlLogo.TabIndex = 186;
            // 
            // cfHoleItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "cfHoleItem";
            this.Size = new System.Drawing.Size(100, 175);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlLogo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.Label lblInfo1;
        private System.Windows.Forms.Label lblInfo2;
        private System.Windows.Forms.TextBox lblLabel;
        private System.Windows.Forms.ComboBox cbDim;
        private System.Windows.Forms.Label lblInfo3;
        private System.Windows.Forms.Label lblInfo0;
        private System.Windows.Forms.Label lblIndex;
    }
}
