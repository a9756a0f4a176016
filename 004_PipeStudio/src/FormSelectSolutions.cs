/*
 * Lists solutions as R_Solution objects, loaded from the database when exporting or read from each
 * unpacked folder when importing, and on OK hands the selected ones to PipeFunction's export or
 * import. mode, fixed at construction, drives the title, the button text, the list's selection
 * mode and which action runs, so it is assigned before InitializeComponent reads it. Any failure
 * during OK is only logged and leaves the dialog open.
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
    /// Picks solutions to import ("ImportOne": one into memory, "ImportDB": any into the DB; one
    /// folder per solution of the unpacked .ips) or to export ("ExportDB": stored solutions into
    /// one .ips), and runs the import or export on OK.
    /// </summary>
    public class FormSelectSolutions : Form
    {
        private readonly string mode;
        /// <summary>
        /// Read only outside "ExportDB". Each folder must contain at least one .ips file, and the
        /// first one Directory.GetFiles returns is read.
        /// </summary>
        private readonly string[] folders;
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private Panel LoginPanel;
        private Label lblTitle;
        private Button btnClose;
        private Button btnOk;
        private ListBox lstSolutions;

        public FormSelectSolutions(string mode, string[] folders)
        {
            this.mode = mode;
            this.folders = folders;
            InitializeComponent();

            if (mode == "ExportDB")
            {
                PipeConn pc = new PipeConn();
                // Each listed id is loaded as a full R_Solution, because btnOk_Click casts the
                // selected items to that type.
                foreach (DataRow row in pc.GET_SolutionList().Tables[0].Rows)
                    lstSolutions.Items.Add(pc.GET_Solution(Guid.Parse(row["id"].ToString())));
            }
            else
            {
                // Each folder holds <id>.ips and the drawings of that solution.
                foreach (string folder in folders)
                    lstSolutions.Items.Add(PipeFunction.ImportJSONtoSolution(Directory.GetFiles(folder, "*.ips")[0], true));
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                List<R_Solution> selected = lstSolutions.SelectedItems.Cast<R_Solution>().ToList();
                // With nothing selected the dialog stays open.
                if (selected.Count == 0)
                    return;

                if (mode == "ExportDB")
                {
                    SaveFileDialog fdExport = new SaveFileDialog();
                    fdExport.Filter = "TalmenexPipeStudio file (*.ips)|*.ips";
                    fdExport.RestoreDirectory = true;
                    // Cancelling the file picker returns without closing this dialog.
                    if (fdExport.ShowDialog() != DialogResult.OK)
                        return;

                    // An existing target file is deleted before ExportSolution is called.
                    if (File.Exists(fdExport.FileName))
                        File.Delete(fdExport.FileName);

                    PipeFunction.ExportSolution(fdExport.FileName, false, selected);
                }
                else
                {
                    // Any mode other than "ExportDB" imports, and the flag is true only for
                    // "ImportOne".
                    PipeFunction.ImportSolutions(selected, mode == "ImportOne");
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblTitle = new Label();
            this.btnClose = new Button();
            this.btnOk = new Button();
            this.lstSolutions = new ListBox();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblTitle);
            this.LoginPanel.Controls.Add(this.btnClose);
            this.LoginPanel.Controls.Add(this.lstSolutions);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(398, 300);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Arial", 11F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.DimGray;
            this.lblTitle.Location = new Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(340, 30);
            this.lblTitle.Text = PipeFunction.GET_String(mode == "ExportDB" ? "_EsportaDB" : mode == "ImportDB" ? "_ImportaDB" : "_Importa");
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
            // lstSolutions: one pick for ImportOne, any number otherwise (a click toggles)
            // 
            this.lstSolutions.DisplayMember = "i_label";
            this.lstSolutions.Location = new Point(20, 46);
            this.lstSolutions.Name = "lstSolutions";
            this.lstSolutions.SelectionMode = mode == "ImportOne" ? SelectionMode.One : SelectionMode.MultiSimple;
            this.lstSolutions.Size = new Size(356, 186);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Crimson;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(90, 248);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(216, 34);
            this.btnOk.Text = PipeFunction.GET_String(mode == "ExportDB" ? "_Export" : "_Importa");
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormSelectSolutions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(412, 320);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormSelectSolutions";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormSelectSolutions";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
