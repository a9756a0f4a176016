/*
 * Shows a borderless dialog with a drop-down of five length units, starting on "m". On OK it
 * stores the chosen unit's size in metres in action, for the caller to read after DialogResult.OK.
 * The cancel button or Esc close it and leave action at its default of 1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Asks for the unit the imported drawing was drawn in. action is the size of that unit in metres
    /// (the floor's i_udm, by which the plan is scaled to metres).
    /// </summary>
    public class FormDialogScale : Form
    {
        private Panel LoginPanel;
        private Label lblMsg;
        private ComboBox cmbUnit;
        private Button btnOk;
        private Button btnCancel;

        private static readonly string[] Units = { "mm", "cm", "m", "in", "ft" };
        /// <summary>
        /// Parallel to Units by index: picking "in" (index 3) sets action to 0.0254, and "ft"
        /// (index 4) sets it to 0.3048.
        /// </summary>
        private static readonly double[] UnitMetres = { 0.001, 0.01, 1, 0.0254, 0.3048 };

        public double action = 1;

        public FormDialogScale()
        {
            InitializeComponent();
            this.ImpostaLingua();

            lblMsg.Text = PipeFunction.GET_String("_Unita di misura del disegno");
            cmbUnit.Items.AddRange(Units);
            // Index 2 is "m", which matches action's default of 1.
            cmbUnit.SelectedIndex = 2;
        }

        public void ImpostaLingua()
        {
            btnOk.Text = PipeFunction.GET_String(btnOk.Text);
            btnCancel.Text = PipeFunction.GET_String(btnCancel.Text);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            action = UnitMetres[cmbUnit.SelectedIndex];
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
            this.cmbUnit = new ComboBox();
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
            this.LoginPanel.Controls.Add(this.cmbUnit);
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
            // cmbUnit
            // 
            this.cmbUnit.Font = new Font("Arial", 10F);
            this.cmbUnit.ForeColor = Color.DimGray;
            this.cmbUnit.Location = new Point(99, 62);
            this.cmbUnit.Name = "cmbUnit";
            this.cmbUnit.Size = new Size(140, 23);
            this.cmbUnit.DropDownStyle = ComboBoxStyle.DropDownList;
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
            // FormDialogScale
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(353, 180);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogScale";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogScale";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
