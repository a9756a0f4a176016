/*
 * Shows a borderless dialog that reads a number and a unit, and on OK converts the number to
 * metres through two parallel arrays indexed by the combo box selection. The constructor fills the
 * combo, preselects the caller's unit and clamps the starting value. The caller should read the
 * return fields only after DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Asks for a real distance and its unit. return_value and return_unit are what was entered,
    /// return_distance_m the distance in metres (value times the unit's size in metres).
    /// </summary>
    public class FormDialogDistance : Form
    {
        private Panel LoginPanel;
        private Label lblMsg;
        private NumericUpDown nudValue;
        private ComboBox cmbUnit;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Units and UnitMetres must keep the same length and order, since one SelectedIndex reads
        /// both arrays.
        /// </summary>
        private static readonly string[] Units = { "m", "cm", "mm", "ft", "in" };
        private static readonly double[] UnitMetres = { 1, 0.01, 0.001, 0.3048, 0.0254 };

        public decimal return_value;
        public string return_unit;
        public double return_distance_m;

        public FormDialogDistance(string text, decimal value, string unit)
        {
            InitializeComponent();
            this.ImpostaLingua();

            lblMsg.Text = PipeFunction.GET_String(text);
            cmbUnit.Items.AddRange(Units);
            // An unknown unit gives -1 and falls back to index 0, which is metres.
            int index = Array.IndexOf(Units, unit);
            cmbUnit.SelectedIndex = index < 0 ? 0 : index;
            // The box accepts 0 to 1000000 with three decimals, and setting Value outside that
            // range throws, so the value is clamped first.
            nudValue.Value = Math.Max(nudValue.Minimum, Math.Min(value, nudValue.Maximum));
        }

        public void ImpostaLingua()
        {
            btnOk.Text = PipeFunction.GET_String(btnOk.Text);
            btnCancel.Text = PipeFunction.GET_String(btnCancel.Text);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            return_value = nudValue.Value;
            return_unit = Units[cmbUnit.SelectedIndex];
            // Example: 12.5 with ft gives 12.5 × 0.3048 = 3.81 m.
            return_distance_m = (double)return_value * UnitMetres[cmbUnit.SelectedIndex];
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
            this.LoginPanel.Controls.Add(this.nudValue);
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
            // nudValue
            // 
            this.nudValue.Font = new Font("Arial", 10F);
            this.nudValue.ForeColor = Color.DimGray;
            this.nudValue.Location = new Point(60, 62);
            this.nudValue.Name = "nudValue";
            this.nudValue.Size = new Size(130, 23);
            this.nudValue.DecimalPlaces = 3;
            this.nudValue.Maximum = 1000000;
            this.nudValue.TextAlign = HorizontalAlignment.Center;
            // 
            // cmbUnit
            // 
            this.cmbUnit.Font = new Font("Arial", 10F);
            this.cmbUnit.ForeColor = Color.DimGray;
            this.cmbUnit.Location = new Point(200, 62);
            this.cmbUnit.Name = "cmbUnit";
            this.cmbUnit.Size = new Size(80, 23);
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
            // FormDialogDistance
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(353, 180);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogDistance";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogDistance";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
