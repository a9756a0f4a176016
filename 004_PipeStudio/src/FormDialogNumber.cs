/*
 * Shows a borderless dialog around a NumericUpDown whose maximum and arrow step come from the
 * caller. OK copies the value into return_int.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Asks for a whole number from 0 to max in steps of step; return_int holds it after OK.
    /// </summary>
    public class FormDialogNumber : Form
    {
        private Panel LoginPanel;
        private Label lblMsg;
        private NumericUpDown nudValue;
        private Button btnOk;
        private Button btnCancel;

        public int return_int;

        public FormDialogNumber(string text, int value, int max, int step)
        {
            InitializeComponent();
            this.ImpostaLingua();

            lblMsg.Text = text;
            nudValue.Maximum = max;
            // Increment only sets the arrow and spin step, so a typed value that falls between
            // steps is kept as typed.
            nudValue.Increment = step;
            // A value outside 0..max would make NumericUpDown throw, so it is clamped.
            nudValue.Value = Math.Max(0, Math.Min(value, max));
            // Set here as well, so return_int already holds the clamped start value if the dialog
            // is cancelled.
            return_int = (int)nudValue.Value;
        }

        public void ImpostaLingua()
        {
            btnOk.Text = PipeFunction.GET_String(btnOk.Text);
            btnCancel.Text = PipeFunction.GET_String(btnCancel.Text);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // DecimalPlaces stays 0 and Maximum came from an int, so the cast is exact.
            return_int = (int)nudValue.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblMsg = new Label();
            this.nudValue = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblMsg);
            this.LoginPanel.Controls.Add(this.nudValue);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Controls.Add(this.btnCancel);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(338, 160);
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new Font("Arial", 10F);
            this.lblMsg.ForeColor = Color.DimGray;
            this.lblMsg.Location = new Point(6, 10);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(323, 40);
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // nudValue
            // 
            this.nudValue.Font = new Font("Arial", 10F);
            this.nudValue.ForeColor = Color.DimGray;
            this.nudValue.Location = new Point(99, 62);
            this.nudValue.Name = "nudValue";
            this.nudValue.Size = new Size(140, 23);
            this.nudValue.TextAlign = HorizontalAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Crimson;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(45, 118);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(112, 32);
            this.btnOk.Text = "_Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.DimGray;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(180, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(112, 32);
            this.btnCancel.Text = "_Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FormDialogNumber
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(353, 180);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogNumber";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogNumber";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
