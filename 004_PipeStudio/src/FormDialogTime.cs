/*
 * A borderless dialog shows two parallel 32-slot tables, transition date-times and signed offsets
 * in seconds, in two read-only grids. The constructor copies the caller's arrays into the public
 * fields, and the Load event fills the grids from them. When region selection is enabled, picking
 * a time zone rebuilds both arrays from that zone's adjustment rules and refills the grids. OK and
 * Cancel only set DialogResult and close. Exceptions in handlers are logged through NLog instead
 * of being propagated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    public class FormDialogTime : Form
    {
        /// <summary>
        /// Set once in the constructor. It decides whether the region label and combo are shown and
        /// whether cmbRegion_SelectedIndexChanged does anything.
        /// </summary>
        private readonly bool useWindowsTimezoneSelection;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Button btnOk;
        public DataGridView dgResults1;
        public DataGridView dgResults2;
        private Button button2;
        private Label lblRegion;
        public ComboBox cmbRegion;
        /// <summary>
        /// Convenience overload that keeps region selection hidden and disabled.
        /// </summary>
        public FormDialogTime(DateTime[] dl, int[] dlo)
            : this(dl, dlo, false)
        {
        }

        /// <summary>
        /// Slot i of s_daylight pairs with slot i of s_daylight_offset. The constructor replaces
        /// these defaults with copies of the caller's arrays, so their lengths follow the caller
        /// and may differ from 32.
        /// </summary>
        public DateTime[] s_daylight = new DateTime[32];
        public int[] s_daylight_offset = new int[32];
        public FormDialogTime(DateTime[] dl, int[] dlo, bool enableWindowsTimezoneSelection)
        {
            this.InitializeComponent();
            this.ImpostaLingua();
            this.ImpostaGrafica();

            // Clone makes a new array, and DateTime and int are value types, so later edits here
            // never reach the caller's arrays. A null argument throws here, since the constructor
            // has no try block.
            this.s_daylight = (DateTime[])dl.Clone();
            this.s_daylight_offset = (int[])dlo.Clone();
            this.useWindowsTimezoneSelection = enableWindowsTimezoneSelection;
            // This must run after InitializeComponent, because it touches the controls, and after
            // the flag is assigned, because it reads it.
            this.ConfigureDialogMode();

        }

        public void ImpostaLingua()
        {
            try
            {
                // Applies the global dictionary's translations to every control nested in
                // LoginPanel.
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(LoginPanel), RAM_Globale.Instance.Dictionary);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        public void ImpostaGrafica()
        {
            try
            {
                this.Refresh();
                this.Invalidate();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void FormDialogTime_Load(object sender, EventArgs e)
        {
            try
            {
                RiempiGrid();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void ConfigureDialogMode()
        {
            try
            {
                lblRegion.Visible = useWindowsTimezoneSelection;
                lblRegion.Enabled = useWindowsTimezoneSelection;
                cmbRegion.Visible = useWindowsTimezoneSelection;
                cmbRegion.Enabled = useWindowsTimezoneSelection;

                // The time-zone list is loaded only when region selection is enabled.
                if (!useWindowsTimezoneSelection) return;

                PipeFunction.RiempiTimeZone(cmbRegion, true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        private void FormDialogTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Character 27 is Escape and 13 is Enter, so the keyboard maps to Cancel and OK.
                if (e.KeyChar == 27) { this.btnClose_Click(sender, EventArgs.Empty); return; }
                if (e.KeyChar == 13) { this.btnOk_Click(sender, EventArgs.Empty); return; }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Rebuilds both grids from the current arrays. Each table has its own try block, so a
        /// failure in the first grid still lets the second one fill.
        /// </summary>
        private void RiempiGrid()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("ID", typeof(System.String)));
                dt.Columns.Add(new DataColumn("DATA", typeof(System.DateTime)));

                int conta = 0;
                foreach (DateTime dl in this.s_daylight)
                {
                    // The hidden ID is the zero-padded row index, so slot 7 becomes "000007".
                    dt.Rows.Add(new Object[] { (conta++).ToString("000000"), dl });
                }

                this.dgResults1.DataSource = dt;
                dgResults1.Columns["DATA"].HeaderText = PipeFunction.GET_String("_date");
                // The date column displays as day/month/year with a 24-hour time, for example
                // 31/03/2024 02:00.
                dgResults1.Columns["DATA"].DefaultCellStyle.Format = "dd/MM/yyyy HH:mm";

                dgResults1.Columns["ID"].ReadOnly = true;
                dgResults1.Columns["ID"].Visible = false;
                dgResults1.Columns["DATA"].ReadOnly = true;
                dgResults1.AllowUserToDeleteRows = false;
                dgResults1.AllowUserToResizeRows = false;
                dgResults1.ClearSelection();
            }
            catch (Exception ex) { logger.Error(ex); }
            try
            {
                DataTable dtt = new DataTable();
                dtt.Columns.Add(new DataColumn("ID", typeof(System.String)));
                dtt.Columns.Add(new DataColumn("DATA", typeof(System.Int32)));
                dtt.Columns.Add(new DataColumn("TEXT", typeof(System.String)));

                int conta = 0;
                foreach (Int32 dl in this.s_daylight_offset)
                {
                    // The sign is taken from the raw value and the magnitude is formatted
                    // separately. For example, 3600 becomes "+01:00", -1800 becomes "-00:30" and 0
                    // becomes "00:00". Because hh shows only the hours component, 90000 seconds
                    // (25 h) shows as "+01:00".
                    TimeSpan t = TimeSpan.FromSeconds(Math.Abs(dl));
                    String toff = (dl > 0 ? "+" : (dl < 0 ? "-" : "")) + t.ToString(@"hh\:mm");
                    dtt.Rows.Add(new Object[] { (conta++).ToString("000000"), dl, toff });
                }
                this.dgResults2.DataSource = dtt;
                dgResults2.Columns["TEXT"].HeaderText = PipeFunction.GET_String("_Shift");
                dgResults2.Columns["ID"].ReadOnly = true;
                dgResults2.Columns["ID"].Visible = false;
                dgResults2.Columns["DATA"].ReadOnly = true;
                // The raw seconds stay in the table but are hidden, so only the formatted TEXT
                // column is visible.
                dgResults2.Columns["DATA"].Visible = false;
                dgResults2.Columns["TEXT"].ReadOnly = true;
                dgResults2.AllowUserToDeleteRows = false;
                dgResults2.AllowUserToResizeRows = false;
                dgResults2.ClearSelection();
            }
            catch (Exception ex) { logger.Error(ex); }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                // The grids are rebuilt from the current arrays with no other change.
                RiempiGrid();
            }
            catch (Exception ex) { logger.Error(ex); }
        }

        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!useWindowsTimezoneSelection) return;
                if (!(sender is ComboBox cb)) return;
                // A selection below index 1, including -1 for no selection, leaves the arrays
                // untouched.
                if (cb.SelectedIndex < 1) return;

                List<TimeZoneInfo.AdjustmentRule> list = PipeFunction.GetTimeZoneList(cmbRegion, DateTime.Now.Year);
                // Both arrays are replaced with fresh 32-slot arrays. Every slot is reset to
                // 1970-01-01 00:00 and offset 0, so slots no rule reaches hold that value instead
                // of stale data.
                this.s_daylight = new DateTime[32];
                this.s_daylight_offset = new Int32[32];
                for (Int32 ti = 0; ti < 32; ti++)
                {
                    this.s_daylight[ti] = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    this.s_daylight_offset[ti] = 0;
                }

                // Rule i fills slot 2i with its start transition and slot 2i+1 with its end
                // transition, both computed for the current year plus i. The bound stops at 16
                // rules (slots 0 to 31). With a one-hour DaylightDelta, the start offset is 3600
                // and the end offset is -3600.
                for (int i = 0; i < list.Count && ((i * 2) + 1) < 32; i++)
                {
                    TimeZoneInfo.AdjustmentRule rule = list[i];
                    Int32 year = DateTime.Now.Year + i;
                    this.s_daylight[(i * 2)] = PipeFunction.GetFloatingDateRuleDate(rule.DaylightTransitionStart, year);
                    this.s_daylight_offset[(i * 2)] = Convert.ToInt32(rule.DaylightDelta.TotalSeconds);
                    this.s_daylight[(i * 2) + 1] = PipeFunction.GetFloatingDateRuleDate(rule.DaylightTransitionEnd, year);
                    this.s_daylight_offset[(i * 2) + 1] = -Convert.ToInt32(rule.DaylightDelta.TotalSeconds);
                }

                // The grids are refilled so they show the rebuilt arrays.
                RiempiGrid();
            }
            catch (Exception ex) { logger.Error(ex); }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.dgResults2 = new System.Windows.Forms.DataGridView();
            this.dgResults1 = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblRegion = new System.Windows.Forms.Label();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            this.LoginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults1)).BeginInit();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = System.Drawing.Color.White;
            this.LoginPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.button2);
            this.LoginPanel.Controls.Add(this.dgResults2);
            this.LoginPanel.Controls.Add(this.lblRegion);
            this.LoginPanel.Controls.Add(this.cmbRegion);
            this.LoginPanel.Controls.Add(this.dgResults1);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Location = new System.Drawing.Point(9, 10);
            this.LoginPanel.Margin = new System.Windows.Forms.Padding(2);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(338, 479);
            this.LoginPanel.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(167, 443);
            this.button2.Margin = new System.Windows.Forms.Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 32);
            this.button2.TabIndex = 58;
            this.button2.Text = "CANCEL";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // dgResults2
            // 
            this.dgResults2.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dgResults2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgResults2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgResults2.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgResults2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgResults2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgResults2.EnableHeadersVisualStyles = false;
            this.dgResults2.GridColor = System.Drawing.Color.White;
            this.dgResults2.Location = new System.Drawing.Point(246, 51);
            this.dgResults2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgResults2.MultiSelect = false;
            this.dgResults2.Name = "dgResults2";
            this.dgResults2.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.DarkRed;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.dgResults2.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgResults2.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgResults2.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10F);
            this.dgResults2.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.DimGray;
            this.dgResults2.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Crimson;
            this.dgResults2.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.dgResults2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgResults2.Size = new System.Drawing.Size(88, 386);
            this.dgResults2.TabIndex = 57;
            this.dgResults2.Tag = "0";
            // 
            // dgResults1
            // 
            this.dgResults1.AllowUserToAddRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            this.dgResults1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgResults1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgResults1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgResults1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgResults1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgResults1.EnableHeadersVisualStyles = false;
            this.dgResults1.GridColor = System.Drawing.Color.White;
            this.dgResults1.Location = new System.Drawing.Point(8, 51);
            this.dgResults1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgResults1.MultiSelect = false;
            this.dgResults1.Name = "dgResults1";
            this.dgResults1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DarkRed;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.dgResults1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgResults1.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgResults1.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 10F);
            this.dgResults1.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.DimGray;
            this.dgResults1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Crimson;
            this.dgResults1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.dgResults1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgResults1.Size = new System.Drawing.Size(232, 386);
            this.dgResults1.TabIndex = 12;
            this.dgResults1.Tag = "0";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Crimson;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(51, 443);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 32);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblRegion
            // 
            this.lblRegion.Enabled = false;
            this.lblRegion.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRegion.ForeColor = System.Drawing.Color.DimGray;
            this.lblRegion.Location = new System.Drawing.Point(15, 2);
            this.lblRegion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(275, 21);
            this.lblRegion.TabIndex = 56;
            this.lblRegion.Text = "_Time Region";
            this.lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegion.DropDownWidth = 400;
            this.cmbRegion.Font = new System.Drawing.Font("Arial", 8F);
            this.cmbRegion.ForeColor = System.Drawing.Color.DimGray;
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Location = new System.Drawing.Point(11, 25);
            this.cmbRegion.Margin = new System.Windows.Forms.Padding(2);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(321, 22);
            this.cmbRegion.TabIndex = 55;
            this.cmbRegion.Tag = "L-TIMEREGION";
            this.cmbRegion.SelectedIndexChanged += new System.EventHandler(this.cmbRegion_SelectedIndexChanged);
            // 
            // FormDialogTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 500);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormDialogTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDialogMessage";
            this.Load += new System.EventHandler(this.FormDialogTime_Load);
            this.LoginPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgResults2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// One static logger is shared by every instance, and all the catch blocks above write to
        /// it.
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
