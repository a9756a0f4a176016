namespace CalsaRix
{
    partial class FormDeleteRowXML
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

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
        {
            this.lbl_text = new System.Windows.Forms.Label();
            this.btn_abort = new System.Windows.Forms.Button();
            this.btn_submit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_text
            // 
            this.lbl_text.AutoSize = true;
            this.lbl_text.Location = new System.Drawing.Point(47, 41);
            this.lbl_text.Name = "lbl_text";
            this.lbl_text.Size = new System.Drawing.Size(307, 13);
            this.lbl_text.TabIndex = 0;
            this.lbl_text.Text = "Confermi di voler cancellare la riga selezionata da tutti i file xml ?";
            // 
            // btn_abort
            // 
            this.btn_abort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_abort.Location = new System.Drawing.Point(50, 89);
            this.btn_abort.Name = "btn_abort";
            this.btn_abort.Size = new System.Drawing.Size(122, 23);
            this.btn_abort.TabIndex = 4;
            this.btn_abort.Text = "_abort";
            this.btn_abort.UseVisualStyleBackColor = true;
            this.btn_abort.Click += new System.EventHandler(this.btn_abort_Click);
            // 
            // btn_submit
            // 
            this.btn_submit.Location = new System.Drawing.Point(232, 89);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(122, 23);
            this.btn_submit.TabIndex = 5;
            this.btn_submit.Text = "_submit";
            this.btn_submit.UseVisualStyleBackColor = true;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // FormDeleteRowXML
            // 
            this.AcceptButton = this.btn_submit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_abort;
            this.ClientSize = new System.Drawing.Size(400, 150);
            this.Controls.Add(this.lbl_text);
            this.Controls.Add(this.btn_abort);
            this.Controls.Add(this.btn_submit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDeleteRowXML";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_text;
        private System.Windows.Forms.Button btn_abort;
        private System.Windows.Forms.Button btn_submit;
    }
}
