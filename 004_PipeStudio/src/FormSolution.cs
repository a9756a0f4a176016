/*
 * Works on the in-memory solution held by RAM_Globale. When saving, the constructor fills one text
 * box per column from that solution, and OK writes the edited values and every child row to the
 * database through PipeConn. For "_open", a list bound to the stored solutions shows each one's
 * columns read-only, and OK loads the selected solution into RAM_Globale. Both paths then run
 * PipeFunction.CalculateJSONStart(true) before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Solution data and its store: "_save" writes the current solution to the DB, "_savenew"
    /// writes it as a copy under new ids, "_open" lists the stored solutions and loads the chosen
    /// one. The fields are the solution's own columns of the solutions table.
    /// </summary>
    public class FormSolution : Form
    {
        /// <summary>
        /// Index i of columns, captions, txtFields, the constructor's values array and the
        /// assignments in SaveSolution all refer to the same field, so a new field must go at the
        /// same index in each.
        /// </summary>
        private static readonly string[] columns = { "label", "owner", "email", "tel", "address", "note" };
        private static readonly string[] captions = { "_label", "_Owner", "_E-mail", "_Phone", "_Address", "_Notes" };

        /// <summary>
        /// Any value other than "_open" takes the save path. action is also the translation key for
        /// the title and the OK button, and InitializeComponent reads it, so it is assigned first.
        /// </summary>
        private readonly string action;
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private Panel LoginPanel;
        private Label lblTitle;
        private Button btnClose;
        private Button btnOk;
        private ListBox lstSolutions;
        private TextBox[] txtFields;

        public FormSolution(string action)
        {
            this.action = action;
            InitializeComponent();

            if (action == "_open")
            {
                // The list shows the stored labels; its value is the solution id.
                lstSolutions.DisplayMember = "label";
                lstSolutions.ValueMember = "id";
                // The rows become DataRowView items, which lstSolutions_SelectedIndexChanged reads
                // by the names in columns, so the list table must have each of those columns.
                lstSolutions.DataSource = new PipeConn().GET_SolutionList().Tables[0];
            }
            else
            {
                R_Solution sol = _RAM_GLOBALE.Solution;
                string[] values = { sol.i_label, sol.i_owner, sol.i_email, sol.i_tel, sol.i_address, sol.i_note };
                for (int i = 0; i < columns.Length; i++)
                    txtFields[i].Text = values[i];
            }
        }

        private void lstSolutions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection every box is cleared; otherwise each box shows the row's value for
            // the column at the same index.
            DataRowView row = lstSolutions.SelectedItem as DataRowView;
            for (int i = 0; i < columns.Length; i++)
                txtFields[i].Text = row == null ? "" : row[columns[i]].ToString();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (action == "_open")
                {
                    if (lstSolutions.SelectedValue == null)
                        return;
                    OpenSolution(Guid.Parse(lstSolutions.SelectedValue.ToString()));
                }
                else
                {
                    SaveSolution(_RAM_GLOBALE.Solution);
                }

                PipeFunction.CalculateJSONStart(true);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On any failure only the message is logged, and the dialog stays open without
                // telling the user.
                logger.Error(ex.Message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Loads the stored solution into memory with its drawings in TEMP\DWG; its first sensor
        /// becomes the current one.
        /// </summary>
        private void OpenSolution(Guid id)
        {
            R_Solution sol = new PipeConn().GET_Solution(id);

            // Drawings are copied before the solution is put in memory, so a failed copy leaves
            // the current solution unchanged. Null floors and floors without a drawing name are
            // skipped, and existing files are overwritten.
            foreach (R_Floor fl in sol.Design.r_Floor)
            {
                if (fl != null && !String.IsNullOrEmpty(fl.i_dwg))
                    File.Copy(PipeStatic.FOLDER_DB_DWGS + fl.i_dwg, PipeStatic.FOLDER_DESIGNER_DWGS + fl.i_dwg, true);
            }

            _RAM_GLOBALE.Solution = sol;
            // Null when the solution has no sensors.
            _RAM_GLOBALE.CurrentSensor = sol.Sensors.FirstOrDefault();
        }

        /// <summary>
        /// Takes the fields into the solution and writes it with its sensors, detectors, NACs,
        /// relays and floors: rows already stored are updated, new ones inserted, and rows of the
        /// solution no longer in memory removed. "_savenew" first gives everything new ids.
        /// </summary>
        private void SaveSolution(R_Solution sol)
        {
            sol.i_label = txtFields[0].Text;
            sol.i_owner = txtFields[1].Text;
            sol.i_email = txtFields[2].Text;
            sol.i_tel = txtFields[3].Text;
            sol.i_address = txtFields[4].Text;
            sol.i_note = txtFields[5].Text;

            // The new ids are written into the in-memory objects, so none of them exists in the
            // database yet and every row below is inserted. The stored original stays as it was,
            // while memory now holds the copy.
            if (action == "_savenew")
            {
                sol.i_id = Guid.NewGuid();
                foreach (R_Sensor sen in sol.Sensors)
                {
                    sen.i_id = Guid.NewGuid();
                    foreach (R_Detector det in sen.i_detectors.Where(x => x != null))
                        det.i_id = Guid.NewGuid();
                    foreach (R_IO io in sen.i_nac.Concat(sen.i_rele).Where(x => x != null))
                        io.i_id = Guid.NewGuid();
                }
                foreach (R_Floor fl in sol.Design.r_Floor.Where(x => x != null))
                    fl.i_id = Guid.NewGuid();
            }

            PipeConn pc = new PipeConn();
            // Collects the id of every sensor, detector, NAC, relay and floor written below, and
            // the same list is passed to all five cleanup calls.
            List<Guid> ids = new List<Guid>();

            if (pc.GET_ExistId("solutions", sol.i_id))
                pc.UPDATE_Solution(sol);
            else
                pc.INSERT_Solution(sol);

            foreach (R_Sensor sen in sol.Sensors)
            {
                if (pc.GET_ExistId("sensors", sen.i_id))
                    pc.UPDATE_Sensor(sen, sol.i_id);
                else
                    pc.INSERT_Sensor(sen, sol.i_id);
                ids.Add(sen.i_id);

                foreach (R_Detector det in sen.i_detectors.Where(x => x != null))
                {
                    if (pc.GET_ExistId("detectors", det.i_id))
                        pc.UPDATE_Detector(det, sol.i_id, sen.i_id);
                    else
                        pc.INSERT_Detector(det, sol.i_id, sen.i_id);
                    ids.Add(det.i_id);
                }
                foreach (R_IO nac in sen.i_nac.Where(x => x != null))
                {
                    if (pc.GET_ExistId("nacs", nac.i_id))
                        pc.UPDATE_Nac(nac, sol.i_id, sen.i_id);
                    else
                        pc.INSERT_Nac(nac, sol.i_id, sen.i_id);
                    ids.Add(nac.i_id);
                }
                foreach (R_IO rel in sen.i_rele.Where(x => x != null))
                {
                    if (pc.GET_ExistId("rele", rel.i_id))
                        pc.UPDATE_Rele(rel, sol.i_id, sen.i_id);
                    else
                        pc.INSERT_Rele(rel, sol.i_id, sen.i_id);
                    ids.Add(rel.i_id);
                }
            }

            foreach (R_Floor fl in sol.Design.r_Floor.Where(x => x != null))
            {
                if (pc.GET_ExistId("floors", fl.i_id))
                    pc.UPDATE_Floor(fl, sol.i_id);
                else
                    pc.INSERT_Floor(fl, sol.i_id);
                ids.Add(fl.i_id);

                // Copies the floor's drawing in the opposite direction to OpenSolution, from the
                // designer folder into the DB folder.
                if (!String.IsNullOrEmpty(fl.i_dwg))
                    File.Copy(PipeStatic.FOLDER_DESIGNER_DWGS + fl.i_dwg, PipeStatic.FOLDER_DB_DWGS + fl.i_dwg, true);
            }

            // Runs only after every write, because it is given the complete id list.
            foreach (string table in new[] { "sensors", "detectors", "nacs", "rele", "floors" })
                pc.UPDATE_CleanTable(table, ids, sol.i_id);
        }

        /// <summary>
        /// Rows start at top, which is 170 when opening, leaving room for the list (46 + 112 =
        /// 158), and 46 otherwise; rows are 32 pixels apart. With six fields the panel is 170 + 192
        /// + 70 = 432 pixels high when opening and 308 when saving, and the form adds 20 to that.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblTitle = new Label();
            this.btnClose = new Button();
            this.btnOk = new Button();
            this.lstSolutions = new ListBox();
            this.txtFields = new TextBox[columns.Length];
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            int top = action == "_open" ? 170 : 46;
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblTitle);
            this.LoginPanel.Controls.Add(this.btnClose);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(398, top + 32 * columns.Length + 70);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Arial", 11F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.DimGray;
            this.lblTitle.Location = new Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(340, 30);
            this.lblTitle.Text = PipeFunction.GET_String(action);
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.ForeColor = Color.DimGray;
            this.btnClose.Location = new Point(368, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(26, 24);
            this.btnClose.Text = "X";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lstSolutions: only when opening
            // 
            this.lstSolutions.Location = new Point(20, 46);
            this.lstSolutions.Name = "lstSolutions";
            this.lstSolutions.Size = new Size(356, 112);
            this.lstSolutions.SelectedIndexChanged += new EventHandler(this.lstSolutions_SelectedIndexChanged);
            if (action == "_open")
                this.LoginPanel.Controls.Add(this.lstSolutions);
            // 
            // one caption and text box per field; read-only when opening
            // 
            for (int i = 0; i < columns.Length; i++)
            {
                Label lbl = new Label();
                lbl.ForeColor = Color.DimGray;
                lbl.Location = new Point(20, top + 32 * i + 4);
                lbl.Size = new Size(100, 20);
                lbl.Text = PipeFunction.GET_String(captions[i]);
                this.LoginPanel.Controls.Add(lbl);

                TextBox txt = new TextBox();
                txt.Location = new Point(126, top + 32 * i);
                txt.Name = "txt_" + columns[i];
                txt.ReadOnly = action == "_open";
                txt.Size = new Size(250, 22);
                this.txtFields[i] = txt;
                this.LoginPanel.Controls.Add(txt);
            }
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Crimson;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(90, top + 32 * columns.Length + 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(216, 34);
            this.btnOk.Text = PipeFunction.GET_String(action);
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormSolution
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(412, this.LoginPanel.Height + 20);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormSolution";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormSolution";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
