/*
 * Shows a borderless text-entry dialog. OK or Enter copies the box into return_string and closes
 * with OK, while Cancel or Esc close without touching it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Asks for a text; return_string holds it after OK (the default until then).
    /// </summary>
    public class FormDialogStringa : Form
    {
        private Panel LoginPanel;
        private Label lblMsg;
        private TextBox txtValue;
        private Button btnOk;
        private Button btnCancel;

        public string return_string;

        public FormDialogStringa(string text, string default_value)
        {
            InitializeComponent();
            this.ImpostaLingua();

            // Unlike the button captions, the prompt is shown as given and is not passed through
            // GET_String.
            lblMsg.Text = text;
            return_string = default_value;
            txtValue.Text = default_value;
        }

        /// <summary>
        /// Reads the designer's "_Ok" and "_Cancel" keys, so it must run after InitializeComponent,
        /// and only once; a second call would look up the already translated text.
        /// </summary>
        public void ImpostaLingua()
        {
            btnOk.Text = PipeFunction.GET_String(btnOk.Text);
            btnCancel.Text = PipeFunction.GET_String(btnCancel.Text);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            return_string = txtValue.Text;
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
            this.txtValue = new TextBox();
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
            this.LoginPanel.Controls.Add(this.txtValue);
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
            // txtValue
            // 
            this.txtValue.Font = new Font("Arial", 10F);
            this.txtValue.ForeColor = Color.DimGray;
            this.txtValue.Location = new Point(20, 62);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new Size(298, 23);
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
            // FormDialogStringa
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(353, 180);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogStringa";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogStringa";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
