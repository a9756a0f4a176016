namespace PipeStudio
{
    partial class FormDialogLogin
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
            this.components = new System.ComponentModel.Container();
            this.ttMenuButton = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblLoggedInAs = new System.Windows.Forms.Label();
            this.lblRes = new System.Windows.Forms.Label();
            this.lnkCreateAccount = new System.Windows.Forms.LinkLabel();
            this.lblUseCloudCredentials = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lnkForgottenPassword = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.lnkLogin = new System.Windows.Forms.LinkLabel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lnkTemsOfUse = new System.Windows.Forms.LinkLabel();
            this.lnkPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.lblAcceptation = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.lblLoggedInAs);
            this.pnlMain.Controls.Add(this.lblRes);
            this.pnlMain.Controls.Add(this.lnkCreateAccount);
            this.pnlMain.Controls.Add(this.lblUseCloudCredentials);
            this.pnlMain.Controls.Add(this.lblUsername);
            this.pnlMain.Controls.Add(this.lnkForgottenPassword);
            this.pnlMain.Controls.Add(this.btnClose);
            this.pnlMain.Controls.Add(this.btnLogin);
            this.pnlMain.Controls.Add(this.lblPassword);
            this.pnlMain.Controls.Add(this.tbUser);
            this.pnlMain.Controls.Add(this.tbPass);
            this.pnlMain.Controls.Add(this.lnkLogin);
            this.pnlMain.Controls.Add(this.panel11);
            this.pnlMain.Controls.Add(this.lnkTemsOfUse);
            this.pnlMain.Controls.Add(this.lnkPrivacyPolicy);
            this.pnlMain.Controls.Add(this.lblAcceptation);
            this.pnlMain.Location = new System.Drawing.Point(11, 10);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(356, 433);
            this.pnlMain.TabIndex = 1;
            // 
            // lblLoggedInAs
            // 
            this.lblLoggedInAs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblLoggedInAs.ForeColor = System.Drawing.Color.DimGray;
            this.lblLoggedInAs.Location = new System.Drawing.Point(-1, 167);
            this.lblLoggedInAs.Name = "lblLoggedInAs";
            this.lblLoggedInAs.Size = new System.Drawing.Size(356, 27);
            this.lblLoggedInAs.TabIndex = 68;
            this.lblLoggedInAs.Text = "_Logged in as";
            this.lblLoggedInAs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoggedInAs.Visible = false;
            // 
            // lblRes
            // 
            this.lblRes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRes.ForeColor = System.Drawing.Color.Red;
            this.lblRes.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRes.Location = new System.Drawing.Point(-1, 361);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new System.Drawing.Size(356, 22);
            this.lblRes.TabIndex = 65;
            this.lblRes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lnkCreateAccount
            // 
            this.lnkCreateAccount.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkCreateAccount.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lnkCreateAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lnkCreateAccount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkCreateAccount.Location = new System.Drawing.Point(157, 208);
            this.lnkCreateAccount.Name = "lnkCreateAccount";
            this.lnkCreateAccount.Size = new System.Drawing.Size(128, 15);
            this.lnkCreateAccount.TabIndex = 69;
            this.lnkCreateAccount.TabStop = true;
            this.lnkCreateAccount.Tag = "NewAccount";
            this.lnkCreateAccount.Text = "_create account";
            this.lnkCreateAccount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkCreateAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_Click);
            // 
            // lblUseCloudCredentials
            // 
            this.lblUseCloudCredentials.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblUseCloudCredentials.ForeColor = System.Drawing.Color.DimGray;
            this.lblUseCloudCredentials.Location = new System.Drawing.Point(-1, 171);
            this.lblUseCloudCredentials.Name = "lblUseCloudCredentials";
            this.lblUseCloudCredentials.Size = new System.Drawing.Size(356, 27);
            this.lblUseCloudCredentials.TabIndex = 67;
            this.lblUseCloudCredentials.Text = "_Use cloud credentials to";
            this.lblUseCloudCredentials.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUsername
            // 
            this.lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblUsername.Location = new System.Drawing.Point(68, 205);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(217, 18);
            this.lblUsername.TabIndex = 59;
            this.lblUsername.Text = "_username";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkForgottenPassword
            // 
            this.lnkForgottenPassword.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkForgottenPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lnkForgottenPassword.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkForgottenPassword.Location = new System.Drawing.Point(157, 253);
            this.lnkForgottenPassword.Name = "lnkForgottenPassword";
            this.lnkForgottenPassword.Size = new System.Drawing.Size(128, 15);
            this.lnkForgottenPassword.TabIndex = 70;
            this.lnkForgottenPassword.TabStop = true;
            this.lnkForgottenPassword.Tag = "ForgottenPassword";
            this.lnkForgottenPassword.Text = "_forgotten password?";
            this.lnkForgottenPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkForgottenPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(322, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(30, 30);
            this.btnClose.TabIndex = 67;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnLogin.Location = new System.Drawing.Point(68, 304);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(217, 27);
            this.btnLogin.TabIndex = 64;
            this.btnLogin.Text = "_Login";
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblPassword.Location = new System.Drawing.Point(68, 250);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(217, 19);
            this.lblPassword.TabIndex = 60;
            this.lblPassword.Text = "_password";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(68, 224);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(217, 20);
            this.tbUser.TabIndex = 61;
            // 
            // tbPass
            // 
            this.tbPass.Location = new System.Drawing.Point(68, 270);
            this.tbPass.Name = "tbPass";
            this.tbPass.PasswordChar = '*';
            this.tbPass.Size = new System.Drawing.Size(217, 20);
            this.tbPass.TabIndex = 62;
            this.tbPass.UseSystemPasswordChar = true;
            // 
            // lnkLogin
            // 
            this.lnkLogin.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lnkLogin.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkLogin.Location = new System.Drawing.Point(37, 332);
            this.lnkLogin.Name = "lnkLogin";
            this.lnkLogin.Size = new System.Drawing.Size(280, 28);
            this.lnkLogin.TabIndex = 66;
            this.lnkLogin.TabStop = true;
            this.lnkLogin.Text = "_continue without login";
            this.lnkLogin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkLogin.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel11
            // 
            this.panel11.BackgroundImage = global::PipeStudio.Properties.Resources.LogoFAstudio;
            this.panel11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel11.Location = new System.Drawing.Point(37, 75);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(280, 89);
            this.panel11.TabIndex = 63;
            // 
            // lnkTemsOfUse
            // 
            this.lnkTemsOfUse.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkTemsOfUse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkTemsOfUse.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkTemsOfUse.Location = new System.Drawing.Point(176, 402);
            this.lnkTemsOfUse.Name = "lnkTemsOfUse";
            this.lnkTemsOfUse.Size = new System.Drawing.Size(125, 15);
            this.lnkTemsOfUse.TabIndex = 73;
            this.lnkTemsOfUse.TabStop = true;
            this.lnkTemsOfUse.Tag = "TermsOfUse";
            this.lnkTemsOfUse.Text = "_Terms of Use";
            this.lnkTemsOfUse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkTemsOfUse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_Click);
            // 
            // lnkPrivacyPolicy
            // 
            this.lnkPrivacyPolicy.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkPrivacyPolicy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkPrivacyPolicy.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkPrivacyPolicy.Location = new System.Drawing.Point(51, 402);
            this.lnkPrivacyPolicy.Name = "lnkPrivacyPolicy";
            this.lnkPrivacyPolicy.Size = new System.Drawing.Size(125, 15);
            this.lnkPrivacyPolicy.TabIndex = 72;
            this.lnkPrivacyPolicy.TabStop = true;
            this.lnkPrivacyPolicy.Tag = "PrivacyPolicy";
            this.lnkPrivacyPolicy.Text = "_Privacy Policy";
            this.lnkPrivacyPolicy.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk_Click);
            // 
            // lblAcceptation
            // 
            this.lblAcceptation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcceptation.ForeColor = System.Drawing.Color.DimGray;
            this.lblAcceptation.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblAcceptation.Location = new System.Drawing.Point(-1, 370);
            this.lblAcceptation.Name = "lblAcceptation";
            this.lblAcceptation.Size = new System.Drawing.Size(356, 29);
            this.lblAcceptation.TabIndex = 71;
            this.lblAcceptation.Text = "_Privacy and Terms of Use";
            this.lblAcceptation.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // FormDialogLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 453);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormDialogLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSolution";
            this.Load += new System.EventHandler(this.FormDialogLogin_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormDialogSolution_KeyPress);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip ttMenuButton;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblRes;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox tbPass;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.LinkLabel lnkLogin;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblLoggedInAs;
        private System.Windows.Forms.LinkLabel lnkForgottenPassword;
        private System.Windows.Forms.LinkLabel lnkCreateAccount;
        private System.Windows.Forms.Label lblAcceptation;
        private System.Windows.Forms.LinkLabel lnkTemsOfUse;
        private System.Windows.Forms.LinkLabel lnkPrivacyPolicy;
        private System.Windows.Forms.Label lblUseCloudCredentials;
    }
}
