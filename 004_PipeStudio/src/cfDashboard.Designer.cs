namespace PipeStudio
{
    partial class cfDashboard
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
            this.sgGraph = new LiveCharts.WinForms.SolidGauge();
            this.pnlAlertSens = new System.Windows.Forms.Panel();
            this.lblText = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // sgGraph
            // 
            this.sgGraph.BackColor = System.Drawing.Color.White;
            this.sgGraph.Dock = System.Windows.Forms.DockStyle.Top;
            this.sgGraph.ForeColor = System.Drawing.Color.DimGray;
            this.sgGraph.Location = new System.Drawing.Point(0, 2);
            this.sgGraph.Margin = new System.Windows.Forms.Padding(4);
            this.sgGraph.Name = "sgGraph";
            this.sgGraph.Size = new System.Drawing.Size(170, 119);
            this.sgGraph.TabIndex = 518;
            this.sgGraph.Tag = "_IR";
            this.sgGraph.Text = PipeFunction.GET_String("_IR (ADC)");
            // 
            // pnlAlertSens
            // 
            this.pnlAlertSens.BackColor = System.Drawing.Color.White;
            this.pnlAlertSens.BackgroundImage = global::PipeStudio.Properties.Resources.alert_red;
            this.pnlAlertSens.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlAlertSens.Location = new System.Drawing.Point(8, 126);
            this.pnlAlertSens.Name = "pnlAlertSens";
            this.pnlAlertSens.Size = new System.Drawing.Size(25, 25);
            this.pnlAlertSens.TabIndex = 520;
            this.pnlAlertSens.Visible = false;
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.White;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblText.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblText.ForeColor = System.Drawing.Color.DimGray;
            this.lblText.Location = new System.Drawing.Point(0, 120);
            this.lblText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(170, 40);
            this.lblText.TabIndex = 519;
            this.lblText.Text = "_label";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlMain.Controls.Add(this.sgGraph);
            this.pnlMain.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.ForeColor = System.Drawing.Color.Black;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pnlMain.Size = new System.Drawing.Size(170, 160);
            this.pnlMain.TabIndex = 518;
            // 
            // cfDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlAlertSens);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.pnlMain);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "cfDashboard";
            this.Size = new System.Drawing.Size(170, 160);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public LiveCharts.WinForms.SolidGauge sgGraph;
        private System.Windows.Forms.Panel pnlAlertSens;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Panel pnlMain;
    }
}
