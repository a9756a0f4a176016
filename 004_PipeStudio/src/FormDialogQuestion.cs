/*
 * Shows a borderless, screen-centred message box whose answer the caller reads from DialogResult,
 * since each button's Click handler sets Yes, No or Cancel and then closes the form. The
 * constructor translates the texts only after InitializeComponent has built the controls, and it
 * re-centres the first button when only one answer is offered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Question with one or two answer buttons: the first closes with Yes, the second with No, and
    /// the X (or Esc) with Cancel. A null second text leaves only the first button. Texts are
    /// passed through GET_String, so keys and translated strings both work.
    /// </summary>
    public class FormDialogQuestion : Form
    {
        private Panel LoginPanel;
        private Label lblMsg;
        private Button btn1;
        private Button btn2;
        private Button btnClose;

        public FormDialogQuestion(string message, string textbtn1, string textbtn2)
        {
            InitializeComponent();

            lblMsg.Text = PipeFunction.GET_String(message);
            btn1.Text = PipeFunction.GET_String(textbtn1);
            if (textbtn2 == null)
            {
                btn2.Visible = false;
                // With a single button it is centred in the panel: (338 - 112) / 2 = 113 pixels
                // from the left, instead of its designer position of 45.
                btn1.Left = (LoginPanel.Width - btn1.Width) / 2;
            }
            else
            {
                btn2.Text = PipeFunction.GET_String(textbtn2);
            }
        }

        private void btn1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblMsg = new Label();
            this.btn1 = new Button();
            this.btn2 = new Button();
            this.btnClose = new Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.btnClose);
            this.LoginPanel.Controls.Add(this.lblMsg);
            this.LoginPanel.Controls.Add(this.btn1);
            this.LoginPanel.Controls.Add(this.btn2);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(338, 201);
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.ForeColor = Color.DimGray;
            this.btnClose.Location = new Point(308, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(26, 24);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "X";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new Font("Arial", 10F);
            this.lblMsg.ForeColor = Color.DimGray;
            this.lblMsg.Location = new Point(6, 26);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Padding = new Padding(8, 0, 8, 0);
            this.lblMsg.Size = new Size(323, 135);
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btn1
            // 
            this.btn1.BackColor = Color.Crimson;
            this.btn1.FlatStyle = FlatStyle.Flat;
            this.btn1.ForeColor = Color.White;
            this.btn1.Location = new Point(45, 165);
            this.btn1.Name = "btn1";
            this.btn1.Size = new Size(112, 32);
            this.btn1.TabIndex = 0;
            this.btn1.UseVisualStyleBackColor = false;
            this.btn1.Click += new EventHandler(this.btn1_Click);
            // 
            // btn2
            // 
            this.btn2.BackColor = Color.DimGray;
            this.btn2.FlatStyle = FlatStyle.Flat;
            this.btn2.ForeColor = Color.White;
            this.btn2.Location = new Point(180, 165);
            this.btn2.Name = "btn2";
            this.btn2.Size = new Size(112, 32);
            this.btn2.TabIndex = 1;
            this.btn2.UseVisualStyleBackColor = false;
            this.btn2.Click += new EventHandler(this.btn2_Click);
            // 
            // FormDialogQuestion
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(353, 222);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogQuestion";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogQuestion";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
