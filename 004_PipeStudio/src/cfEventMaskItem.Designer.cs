namespace PipeStudio
{
    partial class cfEventMaskItem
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
            this.lblTextEvent = new System.Windows.Forms.Label();
            this.cbMail = new System.Windows.Forms.CheckBox();
            this.cbPush = new System.Windows.Forms.CheckBox();
            this.cbBook = new System.Windows.Forms.CheckBox();
            this.cbFuture = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblTextEvent
            // 
            this.lblTextEvent.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTextEvent.Location = new System.Drawing.Point(0, 0);
            this.lblTextEvent.Name = "lblTextEvent";
            this.lblTextEvent.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblTextEvent.Size = new System.Drawing.Size(285, 24);
            this.lblTextEvent.TabIndex = 0;
            this.lblTextEvent.Text = "_EVENT TEXT FROM ID";
            this.lblTextEvent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMail
            // 
            this.cbMail.AutoSize = true;
            this.cbMail.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbMail.Font = new System.Drawing.Font("Arial", 9F);
            this.cbMail.Location = new System.Drawing.Point(292, 6);
            this.cbMail.Name = "cbMail";
            this.cbMail.Size = new System.Drawing.Size(15, 14);
            this.cbMail.TabIndex = 531;
            this.cbMail.Tag = "CLOUD_FLAG_EMAIL";
            this.cbMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbMail.UseVisualStyleBackColor = true;
            // 
            // cbPush
            // 
            this.cbPush.AccessibleRole = System.Windows.Forms.AccessibleRole.OutlineButton;
            this.cbPush.AutoSize = true;
            this.cbPush.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbPush.Font = new System.Drawing.Font("Arial", 9F);
            this.cbPush.Location = new System.Drawing.Point(321, 6);
            this.cbPush.Name = "cbPush";
            this.cbPush.Size = new System.Drawing.Size(15, 14);
            this.cbPush.TabIndex = 532;
            this.cbPush.Tag = "CLOUD_FLAG_PUSH_NOTIFICATION";
            this.cbPush.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbPush.UseVisualStyleBackColor = true;
            // 
            // cbBook
            // 
            this.cbBook.AutoSize = true;
            this.cbBook.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbBook.Font = new System.Drawing.Font("Arial", 9F);
            this.cbBook.Location = new System.Drawing.Point(350, 6);
            this.cbBook.Name = "cbBook";
            this.cbBook.Size = new System.Drawing.Size(15, 14);
            this.cbBook.TabIndex = 533;
            this.cbBook.Tag = "CLOUD_FLAG_LOG_BOOK";
            this.cbBook.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbBook.UseVisualStyleBackColor = true;
            // 
            // cbFuture
            // 
            this.cbFuture.AutoSize = true;
            this.cbFuture.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbFuture.Font = new System.Drawing.Font("Arial", 9F);
            this.cbFuture.Location = new System.Drawing.Point(379, 6);
            this.cbFuture.Name = "cbFuture";
            this.cbFuture.Size = new System.Drawing.Size(15, 14);
            this.cbFuture.TabIndex = 534;
            this.cbFuture.Tag = "CLOUD_FLAG_FUTURE_USE";
            this.cbFuture.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbFuture.UseVisualStyleBackColor = true;
            this.cbFuture.Visible = false;
            // 
            // cfEventMaskItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbFuture);
            this.Controls.Add(this.cbBook);
            this.Controls.Add(this.cbPush);
            this.Controls.Add(this.cbMail);
            this.Controls.Add(this.lblTextEvent);
            this.Name = "cfEventMaskItem";
            this.Size = new System.Drawing.Size(397, 24);
            this.Load += new System.EventHandler(this.cfEventMaskItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTextEvent;
        private System.Windows.Forms.CheckBox cbMail;
        private System.Windows.Forms.CheckBox cbPush;
        private System.Windows.Forms.CheckBox cbBook;
        private System.Windows.Forms.CheckBox cbFuture;
    }
}
