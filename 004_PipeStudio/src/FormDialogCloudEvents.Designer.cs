namespace PipeStudio
{
    partial class FormDialogCloudEvents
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
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.brnAllBook = new System.Windows.Forms.Button();
            this.btnAllPush = new System.Windows.Forms.Button();
            this.btnAllMail = new System.Windows.Forms.Button();
            this.flpEventList = new System.Windows.Forms.FlowLayoutPanel();
            this.button2 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = System.Drawing.Color.White;
            this.LoginPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.brnAllBook);
            this.LoginPanel.Controls.Add(this.btnAllPush);
            this.LoginPanel.Controls.Add(this.btnAllMail);
            this.LoginPanel.Controls.Add(this.flpEventList);
            this.LoginPanel.Controls.Add(this.button2);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Location = new System.Drawing.Point(9, 10);
            this.LoginPanel.Margin = new System.Windows.Forms.Padding(2);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(422, 479);
            this.LoginPanel.TabIndex = 1;
            // 
            // brnAllBook
            // 
            this.brnAllBook.BackColor = System.Drawing.Color.Transparent;
            this.brnAllBook.BackgroundImage = global::PipeStudio.Properties.Resources.event_book;
            this.brnAllBook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.brnAllBook.FlatAppearance.BorderSize = 0;
            this.brnAllBook.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.brnAllBook.Location = new System.Drawing.Point(349, 5);
            this.brnAllBook.Name = "brnAllBook";
            this.brnAllBook.Size = new System.Drawing.Size(25, 25);
            this.brnAllBook.TabIndex = 62;
            this.brnAllBook.Tag = "BOOK";
            this.brnAllBook.UseVisualStyleBackColor = false;
            this.brnAllBook.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnAllPush
            // 
            this.btnAllPush.BackColor = System.Drawing.Color.Transparent;
            this.btnAllPush.BackgroundImage = global::PipeStudio.Properties.Resources.event_phone;
            this.btnAllPush.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnAllPush.FlatAppearance.BorderSize = 0;
            this.btnAllPush.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAllPush.Location = new System.Drawing.Point(319, 5);
            this.btnAllPush.Name = "btnAllPush";
            this.btnAllPush.Size = new System.Drawing.Size(25, 25);
            this.btnAllPush.TabIndex = 61;
            this.btnAllPush.Tag = "PUSH";
            this.btnAllPush.UseVisualStyleBackColor = false;
            this.btnAllPush.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnAllMail
            // 
            this.btnAllMail.BackColor = System.Drawing.Color.Transparent;
            this.btnAllMail.BackgroundImage = global::PipeStudio.Properties.Resources.event_mail;
            this.btnAllMail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnAllMail.FlatAppearance.BorderSize = 0;
            this.btnAllMail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAllMail.Location = new System.Drawing.Point(290, 5);
            this.btnAllMail.Name = "btnAllMail";
            this.btnAllMail.Size = new System.Drawing.Size(25, 25);
            this.btnAllMail.TabIndex = 60;
            this.btnAllMail.Tag = "MAIL";
            this.btnAllMail.UseVisualStyleBackColor = false;
            this.btnAllMail.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // flpEventList
            // 
            this.flpEventList.AutoScroll = true;
            this.flpEventList.Location = new System.Drawing.Point(0, 34);
            this.flpEventList.Name = "flpEventList";
            this.flpEventList.Size = new System.Drawing.Size(420, 404);
            this.flpEventList.TabIndex = 59;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(214, 443);
            this.button2.Margin = new System.Windows.Forms.Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 32);
            this.button2.TabIndex = 58;
            this.button2.Text = "CANCEL";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Crimson;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(98, 443);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 32);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FormDialogCloudEvents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 500);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormDialogCloudEvents";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDialogMessage";
            this.Load += new System.EventHandler(this.FormDialogMessage_Load);
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.FlowLayoutPanel flpEventList;
        private System.Windows.Forms.Button brnAllBook;
        private System.Windows.Forms.Button btnAllPush;
        private System.Windows.Forms.Button btnAllMail;
    }
}
