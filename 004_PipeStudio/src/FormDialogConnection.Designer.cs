namespace PipeStudio
{
    partial class FormDialogConnection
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.imgDialogLogo2 = new System.Windows.Forms.PictureBox();
            this.imgDialogLogo1 = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.imgDialogLogo = new System.Windows.Forms.PictureBox();
            this.lblSingle = new System.Windows.Forms.Label();
            this.LoginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgDialogLogo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDialogLogo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDialogLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = System.Drawing.Color.White;
            this.LoginPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblMsg2);
            this.LoginPanel.Controls.Add(this.lblMsg1);
            this.LoginPanel.Controls.Add(this.imgDialogLogo2);
            this.LoginPanel.Controls.Add(this.imgDialogLogo1);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Controls.Add(this.imgDialogLogo);
            this.LoginPanel.Controls.Add(this.lblSingle);
            this.LoginPanel.Location = new System.Drawing.Point(11, 11);
            this.LoginPanel.Margin = new System.Windows.Forms.Padding(2);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(778, 578);
            this.LoginPanel.TabIndex = 1;
            // 
            // lblMsg2
            // 
            this.lblMsg2.Location = new System.Drawing.Point(401, 507);
            this.lblMsg2.Name = "lblMsg2";
            this.lblMsg2.Size = new System.Drawing.Size(300, 13);
            this.lblMsg2.TabIndex = 7;
            this.lblMsg2.Text = "label2";
            this.lblMsg2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMsg2.Visible = false;
            // 
            // lblMsg1
            // 
            this.lblMsg1.Location = new System.Drawing.Point(70, 508);
            this.lblMsg1.Name = "lblMsg1";
            this.lblMsg1.Size = new System.Drawing.Size(300, 13);
            this.lblMsg1.TabIndex = 6;
            this.lblMsg1.Text = "label1";
            this.lblMsg1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMsg1.Visible = false;
            // 
            // imgDialogLogo2
            // 
            this.imgDialogLogo2.BackgroundImage = global::PipeStudio.Properties.Resources.com_RELAY;
            this.imgDialogLogo2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgDialogLogo2.Location = new System.Drawing.Point(401, 16);
            this.imgDialogLogo2.Margin = new System.Windows.Forms.Padding(2);
            this.imgDialogLogo2.Name = "imgDialogLogo2";
            this.imgDialogLogo2.Padding = new System.Windows.Forms.Padding(19, 20, 19, 20);
            this.imgDialogLogo2.Size = new System.Drawing.Size(300, 511);
            this.imgDialogLogo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgDialogLogo2.TabIndex = 5;
            this.imgDialogLogo2.TabStop = false;
            // 
            // imgDialogLogo1
            // 
            this.imgDialogLogo1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgDialogLogo1.Location = new System.Drawing.Point(70, 16);
            this.imgDialogLogo1.Margin = new System.Windows.Forms.Padding(2);
            this.imgDialogLogo1.Name = "imgDialogLogo1";
            this.imgDialogLogo1.Padding = new System.Windows.Forms.Padding(19, 20, 19, 20);
            this.imgDialogLogo1.Size = new System.Drawing.Size(300, 511);
            this.imgDialogLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgDialogLogo1.TabIndex = 4;
            this.imgDialogLogo1.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Crimson;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(329, 531);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 32);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // imgDialogLogo
            // 
            this.imgDialogLogo.BackgroundImage = global::PipeStudio.Properties.Resources.com_ANALOG_LOOP;
            this.imgDialogLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.imgDialogLogo.Location = new System.Drawing.Point(58, 16);
            this.imgDialogLogo.Margin = new System.Windows.Forms.Padding(2);
            this.imgDialogLogo.Name = "imgDialogLogo";
            this.imgDialogLogo.Padding = new System.Windows.Forms.Padding(19, 20, 19, 20);
            this.imgDialogLogo.Size = new System.Drawing.Size(662, 456);
            this.imgDialogLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgDialogLogo.TabIndex = 3;
            this.imgDialogLogo.TabStop = false;
            // 
            // lblSingle
            // 
            this.lblSingle.ForeColor = System.Drawing.Color.DimGray;
            this.lblSingle.Location = new System.Drawing.Point(58, 474);
            this.lblSingle.Name = "lblSingle";
            this.lblSingle.Size = new System.Drawing.Size(662, 47);
            this.lblSingle.TabIndex = 8;
            this.lblSingle.Text = "label1";
            this.lblSingle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSingle.Visible = false;
            // 
            // FormDialogConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormDialogConnection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDialogMessage";
            this.Load += new System.EventHandler(this.FormDialogConnection_Load);
            this.Shown += new System.EventHandler(this.FormDialogMessage_Shown);
            this.LoginPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgDialogLogo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDialogLogo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDialogLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox imgDialogLogo;
        private System.Windows.Forms.PictureBox imgDialogLogo2;
        private System.Windows.Forms.PictureBox imgDialogLogo1;
        private System.Windows.Forms.Label lblMsg2;
        private System.Windows.Forms.Label lblMsg1;
        private System.Windows.Forms.Label lblSingle;
    }
}
