namespace PipeStudio
{
    partial class FormConnect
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
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.rbUsb = new System.Windows.Forms.RadioButton();
            this.cbCom = new System.Windows.Forms.ComboBox();
            this.rbWifi = new System.Windows.Forms.RadioButton();
            this.tbIp = new System.Windows.Forms.TextBox();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.rbCloud = new System.Windows.Forms.RadioButton();
            this.cbCloud = new System.Windows.Forms.ComboBox();
            this.btnCloudLogin = new System.Windows.Forms.Button();
            this.lblRes = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.lblTitle);
            this.pnlMain.Controls.Add(this.rbUsb);
            this.pnlMain.Controls.Add(this.cbCom);
            this.pnlMain.Controls.Add(this.rbWifi);
            this.pnlMain.Controls.Add(this.tbIp);
            this.pnlMain.Controls.Add(this.nudPort);
            this.pnlMain.Controls.Add(this.rbCloud);
            this.pnlMain.Controls.Add(this.cbCloud);
            this.pnlMain.Controls.Add(this.btnCloudLogin);
            this.pnlMain.Controls.Add(this.lblRes);
            this.pnlMain.Controls.Add(this.btnTest);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnClose);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(18, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(390, 24);
            this.lblTitle.Text = "_Set connection";
            // 
            // rbUsb
            // 
            this.rbUsb.Location = new System.Drawing.Point(20, 48);
            this.rbUsb.Name = "rbUsb";
            this.rbUsb.Size = new System.Drawing.Size(130, 24);
            this.rbUsb.Text = "USB";
            // 
            // cbCom
            // 
            this.cbCom.Location = new System.Drawing.Point(160, 48);
            this.cbCom.Name = "cbCom";
            this.cbCom.Size = new System.Drawing.Size(250, 24);
            // 
            // rbWifi
            // 
            this.rbWifi.Location = new System.Drawing.Point(20, 84);
            this.rbWifi.Name = "rbWifi";
            this.rbWifi.Size = new System.Drawing.Size(130, 24);
            this.rbWifi.Text = "Wi-Fi / IP";
            // 
            // tbIp
            // 
            this.tbIp.Location = new System.Drawing.Point(160, 84);
            this.tbIp.Name = "tbIp";
            this.tbIp.Size = new System.Drawing.Size(160, 22);
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(330, 84);
            this.nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(80, 22);
            this.nudPort.Value = new decimal(new int[] { 3060, 0, 0, 0 });
            // 
            // rbCloud
            // 
            this.rbCloud.Location = new System.Drawing.Point(20, 120);
            this.rbCloud.Name = "rbCloud";
            this.rbCloud.Size = new System.Drawing.Size(130, 24);
            this.rbCloud.Text = "Cloud";
            // 
            // cbCloud
            // 
            this.cbCloud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCloud.Location = new System.Drawing.Point(160, 120);
            this.cbCloud.Name = "cbCloud";
            this.cbCloud.Size = new System.Drawing.Size(250, 24);
            // 
            // btnCloudLogin
            // 
            this.btnCloudLogin.Location = new System.Drawing.Point(160, 152);
            this.btnCloudLogin.Name = "btnCloudLogin";
            this.btnCloudLogin.Size = new System.Drawing.Size(250, 28);
            this.btnCloudLogin.Text = "_Login";
            this.btnCloudLogin.Click += new System.EventHandler(this.btnCloudLogin_Click);
            // 
            // lblRes
            // 
            this.lblRes.Location = new System.Drawing.Point(20, 192);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new System.Drawing.Size(390, 56);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(20, 260);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(120, 32);
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(160, 260);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(120, 32);
            this.btnOk.Text = "_Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(290, 260);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 32);
            this.btnClose.Text = "_Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormConnect
            // 
            this.ClientSize = new System.Drawing.Size(432, 310);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FA100";
            this.Load += new System.EventHandler(this.FormConnect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.RadioButton rbUsb;
        private System.Windows.Forms.ComboBox cbCom;
        private System.Windows.Forms.RadioButton rbWifi;
        private System.Windows.Forms.TextBox tbIp;
        private System.Windows.Forms.NumericUpDown nudPort;
        private System.Windows.Forms.RadioButton rbCloud;
        private System.Windows.Forms.ComboBox cbCloud;
        private System.Windows.Forms.Button btnCloudLogin;
        private System.Windows.Forms.Label lblRes;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnClose;
    }
}
