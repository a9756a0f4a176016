/*
 * Shows a borderless message dialog whose single OK button closes it with DialogResult.OK. The
 * constructor sets the text and picks the button colour from the alert type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Plain message with one OK button. The text is shown as passed; the type only sets the
    /// colour of the button (ERROR crimson, VERIFIED green, ASK grey).
    /// </summary>
    public class FormDialogMessage : Form
    {
        private Panel LoginPanel;
        private Label lblMsg;
        private Button btnOk;

        #region FormDialogMessage
        public FormDialogMessage(string message, PipeEnum.AlertDialogType type)
        {
            InitializeComponent();

            lblMsg.Text = message;
            switch (type)
            {
                case PipeEnum.AlertDialogType.ERROR:
                    btnOk.BackColor = Color.Crimson;
                    break;
                case PipeEnum.AlertDialogType.VERIFIED:
                    btnOk.BackColor = Color.ForestGreen;
                    break;
                // ASK and any other type fall through to grey.
                default:
                    btnOk.BackColor = Color.DimGray;
                    break;
            }
        }
        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Enter presses OK through AcceptButton; no CancelButton is set, so Escape does not close
        /// this dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblMsg = new Label();
            this.btnOk = new Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblMsg);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(338, 201);
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new Font("Arial", 10F);
            this.lblMsg.ForeColor = Color.DimGray;
            this.lblMsg.Location = new Point(6, 12);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Padding = new Padding(8, 0, 8, 0);
            this.lblMsg.Size = new Size(323, 151);
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(110, 165);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(112, 32);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormDialogMessage
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(353, 222);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogMessage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogMessage";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
