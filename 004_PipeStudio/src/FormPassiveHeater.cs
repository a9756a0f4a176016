/*
 * Shows a borderless, screen-centred box with the translated title and a single button that closes
 * it with DialogResult.OK, as Enter does through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The plant page's "_TEMP" button opens it. Nothing in the project says what the passive
    /// heater tool computes, so the dialog only shows its translated title and closes.
    /// </summary>
    public class FormPassiveHeater : Form
    {
        private Panel LoginPanel;
        private Label lblTitle;
        private Button btnOk;

        public FormPassiveHeater()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblTitle = new Label();
            this.btnOk = new Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblTitle);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(338, 120);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Arial", 11F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.DimGray;
            this.lblTitle.Location = new Point(10, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(316, 60);
            this.lblTitle.Text = PipeFunction.GET_String("_Passive Heater");
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Crimson;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(110, 78);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(112, 32);
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormPassiveHeater
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(353, 140);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormPassiveHeater";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = PipeFunction.GET_String("_Passive Heater");
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
