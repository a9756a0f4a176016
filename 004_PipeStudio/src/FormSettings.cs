/*
 * A settings dialog that shows the values held in the shared RAM_Globale instance, writes them
 * back to memory and to a local INI file when the dialog closes, and drives a three-step update
 * flow (check, download, install) through one button. On load, the language combo is filled and
 * the captions are translated before StructToForm copies the values into the controls.
 * FormToStruct does the reverse and runs from FormClosing. Buttons that share a click handler are
 * told apart by their Tag string, and the update button rewrites its own Tag to move through its
 * steps.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    public class FormSettings : Form
    {
        /// <summary>
        /// Every handler in this form catches its own exceptions and sends only the message text to
        /// this logger, so a failure never reaches the user as an error dialog.
        /// </summary>
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A singleton shared with the rest of the program, so values written here are seen
        /// elsewhere without further calls.
        /// </summary>
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        /// <summary>
        /// Set by the CHECK step and shown in the result text when it differs from the running
        /// version.
        /// </summary>
        public String last_version = "";
        /// <summary>
        /// Set by the DOWNLOAD step and read by the INSTALL step, so INSTALL depends on an earlier
        /// successful DOWNLOAD in the same dialog instance.
        /// </summary>
        public String exe_file = "";
        /// <summary>
        /// When false, FormToStruct returns at once, so closing the dialog neither updates the
        /// globals nor writes the INI file.
        /// </summary>
        public Boolean canUpdate = true;

        public FormSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the combo must be filled before StructToForm sets SelectedValue, or
        /// the stored language cannot be selected.
        /// </summary>
        private void FormCalcolo_Load(object sender, EventArgs e)
        {
			PipeFunction.RiempiComboSWLanguages(this.cbLenguage);
			PipeFunction.SET_TraductionToControl(this, _RAM_GLOBALE.Dictionary);
            // Translation is applied to the form itself and also to every control found under
            // pnlFill, which covers the controls nested in the tab pages.
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlFill), _RAM_GLOBALE.Dictionary);
            StructToForm();
        }

        private void FormToStruct()
        {
            try
            {
                if(!canUpdate)
                {
                    return;
                }
                // Unboxes SelectedValue to the enum, which throws if nothing is selected; the
                // catch then skips every later step, so no value is saved.
                _RAM_GLOBALE.i_language = (PipeEnum.SW_LANGUAGE)cbLenguage.SelectedValue;
                _RAM_GLOBALE.i_zone_dia = Convert.ToDouble(nudDia.Value);
                _RAM_GLOBALE.i_flex_cheat = (cbCalc.Checked) ? true : false;
                _RAM_GLOBALE.i_read_layout = (cbReadLayout.Checked) ? true : false;
                // The track bar is limited to 1–9, so the stored accuracy always falls in that
                // range.
                _RAM_GLOBALE.i_accuracy = Convert.ToInt32(tbAccuracy.Value);

                IniParser saveListFile = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                // The language is stored as the numeric value of the enum, not its name.
                saveListFile.AddSetting("SETTINGS", "LANG", Convert.ToDouble(cbLenguage.SelectedValue).ToString());
                // Uses the invariant culture so that, for example, 6.5 is always written as "6.5",
                // whatever decimal separator the user's locale uses.
                saveListFile.AddSetting("SETTINGS", "DIA", _RAM_GLOBALE.i_zone_dia.ToString(System.Globalization.CultureInfo.InvariantCulture));
                saveListFile.AddSetting("SETTINGS", "ACCURACY", _RAM_GLOBALE.i_accuracy.ToString());
				// Booleans are stored as "1" or "0".
				saveListFile.AddSetting("SETTINGS", "CHEAT_FLEX", (_RAM_GLOBALE.i_flex_cheat) ? "1" : "0");
				saveListFile.AddSetting("SETTINGS", "READ_LAYOUT", (_RAM_GLOBALE.i_read_layout) ? "1" : "0");
				saveListFile.SaveSettings();
            }
            catch (System.Exception f)
            {
                logger.Error(f.Message);
            }
        }

        /// <summary>
        /// Public so the globals can be pushed into the controls again after load. A single try
        /// wraps every step, so an exception stops the remaining assignments.
        /// </summary>
        public void StructToForm()
        {
            try
            {
                cbLenguage.SelectedValue = _RAM_GLOBALE.i_language;

                cbCalc.Checked = _RAM_GLOBALE.i_flex_cheat;
                cbReadLayout.Checked = _RAM_GLOBALE.i_read_layout;
                // TrackBar throws if the value is outside 1–9. The catch then skips the version,
                // changelog and diameter steps below.
                tbAccuracy.Value = _RAM_GLOBALE.i_accuracy;

				txtVersion.Text = PipeStatic.SW_VERSION;

                String file_path = PipeStatic.FILE_CHANGELOG;
				// When the changelog file is missing, the text box keeps its empty designer value.
				if (System.IO.File.Exists(file_path))
                {
                    var cesko = System.IO.File.ReadAllText(file_path);
                    lblChangelog.Text = cesko;
                }

                // The diameter is converted from double to decimal. A value below the control's
                // minimum of 1 makes the setter throw, and the catch logs it.
                nudDia.Value = Convert.ToDecimal(_RAM_GLOBALE.i_zone_dia);
            }
            catch (System.Exception f)
            {
                logger.Error(f.Message);
            }
        }

        /// <summary>
        /// Saving on close means that every way of closing the form persists the settings, unless
        /// canUpdate is false.
        /// </summary>
        private void FormSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormToStruct();
        }

        /// <summary>
        /// Shared by the billing and report template buttons. With UseShellExecute set, the file
        /// opens in whatever program the system associates with it. The inner catch only logs a
        /// warning for a failed launch. The outer catch covers a sender that is not a Button or has
        /// a null Tag.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                Button Butt_is_cliked = (Button)sender;

                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                switch (Butt_is_cliked.Tag.ToString())
                {
                    case "BILL":
                        proc = new System.Diagnostics.Process();
                        procInfo = new System.Diagnostics.ProcessStartInfo();
                        procInfo.UseShellExecute = true;
                        procInfo.FileName = PipeStatic.FILE_CURRENT_BILLING_DIR;
                        proc.StartInfo = procInfo;
                        try
                        {
                            // Start the process with the info we specified.
                            proc.Start();
                        }
                        catch (Exception exc)
                        {
                            logger.Warn(exc.Message);
                        }
                        break;
                    case "SHOT":
                        proc = new System.Diagnostics.Process();
                        procInfo = new System.Diagnostics.ProcessStartInfo();
                        procInfo.UseShellExecute = true;
                        procInfo.FileName = PipeStatic.FILE_CURRENT_SHOTS_DIR;
                        proc.StartInfo = procInfo;
                        try
                        {
                            // Start the process with the info we specified.
                            proc.Start();
                        }
                        catch (Exception exc)
                        {
                            logger.Warn(exc.Message);
                        }
                        break;
                }
            }
            catch (System.Exception exc)
            {
                logger.Error(exc.Message);
            }
        }

        /// <summary>
        /// Restores a working file from its master copy.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                Button Butt_is_cliked = (Button)sender;

                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                switch (Butt_is_cliked.Tag.ToString())
                {
                    case "BILL":

                        // cancella
                        if (System.IO.File.Exists(PipeStatic.FILE_CURRENT_BILLING_DIR))
                        {
                            System.IO.File.Delete(PipeStatic.FILE_CURRENT_BILLING_DIR);
                        }

                        // è una copia
                        System.IO.File.Copy(PipeStatic.FILE_BILLING_DIR, PipeStatic.FILE_CURRENT_BILLING_DIR);

                        break;
                    case "SHOTS":

                        // cancella
                        if (System.IO.File.Exists(PipeStatic.FILE_CURRENT_SHOTS_DIR))
                        {
                            System.IO.File.Delete(PipeStatic.FILE_CURRENT_SHOTS_DIR);
                        }

                        // è una copia
                        System.IO.File.Copy(PipeStatic.FILE_SHOTS_DIR, PipeStatic.FILE_CURRENT_SHOTS_DIR);

                        break;
                }
            }
            catch (System.Exception exc)
            {
                logger.Error(exc.Message);
            }
        }

        /// <summary>
        /// The button's Tag holds the current step, in the order CHECK, DOWNLOAD, INSTALL. Each
        /// success moves the Tag forward and each failure sets it back to CHECK, so the next click
        /// starts over.
        /// </summary>
        private void btnCheckForUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                Button Butt_is_cliked = (Button)sender;
                switch (Butt_is_cliked.Tag.ToString())
                {
                    case "CHECK":
                        pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_find;
                        try
                        {
                            last_version = PipeFunction.GET_SW_Update_Version();
                            // Versions are compared as plain strings for inequality, not by order,
                            // so any remote version text that differs from SW_VERSION starts the
                            // download path.
                            if (last_version != PipeStatic.SW_VERSION)
                            {
                                pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_ERR;
                                // The translated prefix is joined directly to the version text,
                                // with no separator added here.
                                txtUpdateResult.Text = PipeFunction.GET_String("_New version available") + last_version;
                                btnCheckForUpdate.Text = PipeFunction.GET_String("_Download update Pack");
                                btnCheckForUpdate.Tag = "DOWNLOAD";
                                txtUpdateResult.ForeColor = Color.Crimson;
                                txtUpdateResult.Visible = true;
                            }
                            else
                            {
                                pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_OK;
                                txtUpdateResult.Text = PipeFunction.GET_String("_current version is latest available.");
                                btnCheckForUpdate.Tag = "CHECK";
                                txtUpdateResult.ForeColor = Color.Green;
                                txtUpdateResult.Visible = true;
                            }
                        }
                        catch (System.Exception exc)
                        {
                            // A failed lookup resets the button caption and Tag, so the user can
                            // try again.
                            logger.Warn(exc.Message);
                            pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_empty;
                            btnCheckForUpdate.Tag = "CHECK";
                            txtUpdateResult.Text = PipeFunction.GET_String("_try again");
                            btnCheckForUpdate.Text = PipeFunction.GET_String("_Check for update");
                            txtUpdateResult.ForeColor = Color.Green;
                        }
                        break;
                    case "DOWNLOAD":
                        // CERCA EXE_FILE
                        try
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_download;
                            // The download runs on the UI thread and blocks it. Invalidate
                            // followed by Refresh forces the new image and status text to paint
                            // before the call starts.
                            pbUpdateLogo.Invalidate();
                            pbUpdateLogo.Refresh();
                            txtUpdateResult.Text = PipeFunction.GET_String("Download in progress...");
                            txtUpdateResult.Invalidate();
                            txtUpdateResult.Refresh();
                            exe_file = PipeFunction.GET_SW_Update_File();
                            // An empty string is treated as a failed download, and the flow goes
                            // back to CHECK.
                            if (exe_file != "")
                            {
                                txtUpdateResult.Text = PipeFunction.GET_String("_New version ready to install");
                                btnCheckForUpdate.Text = PipeFunction.GET_String("_Install update pack");
                                btnCheckForUpdate.Tag = "INSTALL";
                                txtUpdateResult.ForeColor = Color.Green;
                                txtUpdateResult.Visible = true;
                                pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_READY;
                            }
                            else
                            {
                                pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_empty;
                                btnCheckForUpdate.Tag = "CHECK";
                                txtUpdateResult.Text = PipeFunction.GET_String("_try again");
                                btnCheckForUpdate.Text = PipeFunction.GET_String("_Check for update");
                                txtUpdateResult.ForeColor = Color.Green;
                            }


                        }
                        catch (System.Exception exc)
                        {
                            logger.Warn(exc.Message);
                            pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_empty;
                            btnCheckForUpdate.Tag = "CHECK";
                            txtUpdateResult.Text = PipeFunction.GET_String("_try again");
                            btnCheckForUpdate.Text = PipeFunction.GET_String("_Check for update");
                            txtUpdateResult.ForeColor = Color.Green;
                        }
                        // Runs after both the success and failure branches of the download, so the
                        // wait cursor is always cleared there.
                        Cursor.Current = Cursors.Default;
                        break;
                    case "INSTALL":
                        Cursor.Current = Cursors.WaitCursor;

                        System.Diagnostics.Process proc = new System.Diagnostics.Process();
                        // The update is expected in a folder named after exe_file, holding an
                        // executable of the same name. For example, with exe_file "X", the folder
                        // is FOLDER_UPDATE + "X" and the file is FOLDER_UPDATE + "X\X.exe".
                        String file_path = PipeStatic.FOLDER_UPDATE + exe_file;
                        String file_exe = PipeStatic.FOLDER_UPDATE + exe_file + @"\" + exe_file + ".exe";

                        if (System.IO.Directory.Exists(file_path) && System.IO.File.Exists(file_exe))
                        {
                            pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_install;

                            proc.StartInfo.FileName = file_exe;
                            proc.StartInfo.UseShellExecute = true;
                            // The "runas" verb asks Windows to run the installer with elevated
                            // rights. The working folder is passed to it as its only argument.
                            proc.StartInfo.Verb = "runas";
                            proc.StartInfo.Arguments = PipeStatic.FOLDER_WORKING_DIR;

                            // If Start throws, for example because elevation is refused, the outer
                            // catch logs it. The cursor reset below is then skipped and the Tag
                            // stays INSTALL.
                            proc.Start();
                            // The process ends right after the installer is launched, so nothing
                            // after this line runs.
                            System.Environment.Exit(0);
                        }
                        else
                        {
                            // A missing folder or executable sends the flow back to CHECK.
                            pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_empty;
                            btnCheckForUpdate.Tag = "CHECK";
                            txtUpdateResult.Text = PipeFunction.GET_String("_try reinstall");
                            btnCheckForUpdate.Text = PipeFunction.GET_String("_Check for update");
                            txtUpdateResult.ForeColor = Color.Green;
                        }
                        Cursor.Current = Cursors.Default;
                        break;
                }
            }
            catch (System.Exception exc)
            {
                logger.Error(exc.Message);
            }

        }

        /// <summary>
        /// Shows a modal FormDialogConnection built from an embedded image resource and a fixed
        /// caption.
        /// </summary>
        private void btnEgg_Click(object sender, EventArgs e)
        {
            FormDialogConnection dialogConnection = new FormDialogConnection(PipeStudio.Properties.Resources.egg, "FA Studio EGG1", null, null);
            dialogConnection.ShowDialog();
        }

        #region Designer

        /// <summary>
        /// Container for designer components. Dispose releases it when it is non-null. The Tag
        /// strings set on the buttons in InitializeComponent choose the branch taken in the shared
        /// click handlers.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlFill;
        private MetroFramework.Controls.MetroTabControl mtcInfo;
        private MetroFramework.Controls.MetroTabPage mtpGeneral;
        private System.Windows.Forms.Panel pnlGeneral;
        private MetroFramework.Controls.MetroTabPage metroTabPage2;
        private System.Windows.Forms.Panel pnlUpdate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbAutoUpdate;
        private System.Windows.Forms.Label txtUpdateResult;
        private System.Windows.Forms.Label lblDownloadsurl;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.TextBox txtDownloadsurl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Button btnCheckForUpdate;
        private System.Windows.Forms.PictureBox pbUpdateLogo;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Panel pnlAdvanced;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLen;
        private System.Windows.Forms.ComboBox cbLenguage;
        private System.Windows.Forms.Panel pnlAdvancedTitle;
        private System.Windows.Forms.Label lblTitleAdvanced;
        private System.Windows.Forms.Label lblTimeOutIp;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnTemplateBilling;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnResetBilling;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnEgg;
        private System.Windows.Forms.TrackBar tbAccuracy;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbCalc;
        private System.Windows.Forms.NumericUpDown nudDia;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel pnlChangelog;
        private System.Windows.Forms.TextBox lblChangelog;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox cbReadLayout;

        /// <summary>
        /// Releases the designer container only when disposing from managed code, then defers to
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three tabs: general settings and templates, updates, and changelog. It also sets
        /// the control limits that the load and save code rely on: accuracy 1–9, and a diameter of
        /// at least 1 with one decimal place. Both Click handlers are wired here, along with Load
        /// and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            this.pnlFill = new System.Windows.Forms.Panel();
            this.mtcInfo = new MetroFramework.Controls.MetroTabControl();
            this.mtpGeneral = new MetroFramework.Controls.MetroTabPage();
            this.pnlGeneral = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.btnResetBilling = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnTemplateBilling = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlAdvanced = new System.Windows.Forms.Panel();
            this.nudDia = new System.Windows.Forms.NumericUpDown();
            this.cbCalc = new System.Windows.Forms.CheckBox();
            this.tbAccuracy = new System.Windows.Forms.TrackBar();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLen = new System.Windows.Forms.Label();
            this.cbLenguage = new System.Windows.Forms.ComboBox();
            this.pnlAdvancedTitle = new System.Windows.Forms.Panel();
            this.lblTitleAdvanced = new System.Windows.Forms.Label();
            this.lblTimeOutIp = new System.Windows.Forms.Label();
            this.metroTabPage2 = new MetroFramework.Controls.MetroTabPage();
            this.pnlUpdate = new System.Windows.Forms.Panel();
            this.btnEgg = new System.Windows.Forms.Button();
            this.cbAutoUpdate = new System.Windows.Forms.CheckBox();
            this.txtUpdateResult = new System.Windows.Forms.Label();
            this.lblDownloadsurl = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.txtDownloadsurl = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.btnCheckForUpdate = new System.Windows.Forms.Button();
            this.pbUpdateLogo = new System.Windows.Forms.PictureBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pnlChangelog = new System.Windows.Forms.Panel();
            this.lblChangelog = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbReadLayout = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlFill.SuspendLayout();
            this.mtcInfo.SuspendLayout();
            this.mtpGeneral.SuspendLayout();
            this.pnlGeneral.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAccuracy)).BeginInit();
            this.pnlAdvancedTitle.SuspendLayout();
            this.metroTabPage2.SuspendLayout();
            this.pnlUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUpdateLogo)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.pnlChangelog.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFill
            // 
            this.pnlFill.Controls.Add(this.mtcInfo);
            this.pnlFill.Controls.Add(this.panel1);
            this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFill.Location = new System.Drawing.Point(0, 0);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new System.Drawing.Size(579, 591);
            this.pnlFill.TabIndex = 0;
            // 
            // mtcInfo
            // 
            this.mtcInfo.Controls.Add(this.mtpGeneral);
            this.mtcInfo.Controls.Add(this.metroTabPage2);
            this.mtcInfo.Controls.Add(this.tabPage1);
            this.mtcInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mtcInfo.Location = new System.Drawing.Point(0, 32);
            this.mtcInfo.Name = "mtcInfo";
            this.mtcInfo.SelectedIndex = 0;
            this.mtcInfo.Size = new System.Drawing.Size(579, 559);
            this.mtcInfo.TabIndex = 0;
            this.mtcInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mtcInfo.UseSelectable = true;
            // 
            // mtpGeneral
            // 
            this.mtpGeneral.Controls.Add(this.pnlGeneral);
            this.mtpGeneral.HorizontalScrollbarBarColor = true;
            this.mtpGeneral.HorizontalScrollbarHighlightOnWheel = false;
            this.mtpGeneral.HorizontalScrollbarSize = 10;
            this.mtpGeneral.Location = new System.Drawing.Point(4, 38);
            this.mtpGeneral.Name = "mtpGeneral";
            this.mtpGeneral.Size = new System.Drawing.Size(571, 517);
            this.mtpGeneral.Style = (MetroFramework.MetroColorStyle)15;
            this.mtpGeneral.TabIndex = 0;
            this.mtpGeneral.Text = "_GeneralSettings";
            this.mtpGeneral.VerticalScrollbarBarColor = true;
            this.mtpGeneral.VerticalScrollbarHighlightOnWheel = false;
            this.mtpGeneral.VerticalScrollbarSize = 10;
            // 
            // pnlGeneral
            // 
            this.pnlGeneral.BackColor = System.Drawing.Color.White;
            this.pnlGeneral.Controls.Add(this.panel2);
            this.pnlGeneral.Controls.Add(this.pnlAdvanced);
            this.pnlGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGeneral.Location = new System.Drawing.Point(0, 0);
            this.pnlGeneral.Name = "pnlGeneral";
            this.pnlGeneral.Size = new System.Drawing.Size(571, 517);
            this.pnlGeneral.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.btnResetBilling);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.btnTemplateBilling);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Location = new System.Drawing.Point(16, 174);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(547, 149);
            this.panel2.TabIndex = 59;
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.button1.BackColor = System.Drawing.Color.Crimson;
            this.button1.BackgroundImage = global::PipeStudio.Properties.Resources.button_clear;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(413, 106);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(20, 21);
            this.button1.TabIndex = 561;
            this.button1.Tag = "SHOTS";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Location = new System.Drawing.Point(293, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(178, 21);
            this.label6.TabIndex = 560;
            this.label6.Text = "_Report";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button2.BackgroundImage = global::PipeStudio.Properties.Resources.button_save_doc;
            this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(336, 53);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(94, 71);
            this.button2.TabIndex = 559;
            this.button2.Tag = "SHOT";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // btnResetBilling
            // 
            this.btnResetBilling.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnResetBilling.BackColor = System.Drawing.Color.Crimson;
            this.btnResetBilling.BackgroundImage = global::PipeStudio.Properties.Resources.button_clear;
            this.btnResetBilling.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnResetBilling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResetBilling.FlatAppearance.BorderSize = 0;
            this.btnResetBilling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetBilling.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetBilling.ForeColor = System.Drawing.Color.White;
            this.btnResetBilling.Location = new System.Drawing.Point(172, 106);
            this.btnResetBilling.Margin = new System.Windows.Forms.Padding(2);
            this.btnResetBilling.Name = "btnResetBilling";
            this.btnResetBilling.Size = new System.Drawing.Size(20, 21);
            this.btnResetBilling.TabIndex = 557;
            this.btnResetBilling.Tag = "BILL";
            this.btnResetBilling.UseVisualStyleBackColor = false;
            this.btnResetBilling.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Location = new System.Drawing.Point(52, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(178, 21);
            this.label2.TabIndex = 65;
            this.label2.Text = "_Billing";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnTemplateBilling
            // 
            this.btnTemplateBilling.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnTemplateBilling.BackgroundImage = global::PipeStudio.Properties.Resources.button_save_xls;
            this.btnTemplateBilling.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTemplateBilling.FlatAppearance.BorderSize = 0;
            this.btnTemplateBilling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTemplateBilling.Location = new System.Drawing.Point(95, 53);
            this.btnTemplateBilling.Name = "btnTemplateBilling";
            this.btnTemplateBilling.Size = new System.Drawing.Size(94, 71);
            this.btnTemplateBilling.TabIndex = 62;
            this.btnTemplateBilling.Tag = "BILL";
            this.btnTemplateBilling.UseVisualStyleBackColor = false;
            this.btnTemplateBilling.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.label5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(547, 25);
            this.panel3.TabIndex = 61;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(547, 25);
            this.label5.TabIndex = 54;
            this.label5.Text = "_Impostazioni Template:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlAdvanced
            // 
            this.pnlAdvanced.BackColor = System.Drawing.Color.White;
            this.pnlAdvanced.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlAdvanced.Controls.Add(this.label8);
            this.pnlAdvanced.Controls.Add(this.cbReadLayout);
            this.pnlAdvanced.Controls.Add(this.nudDia);
            this.pnlAdvanced.Controls.Add(this.cbCalc);
            this.pnlAdvanced.Controls.Add(this.tbAccuracy);
            this.pnlAdvanced.Controls.Add(this.label7);
            this.pnlAdvanced.Controls.Add(this.label4);
            this.pnlAdvanced.Controls.Add(this.label1);
            this.pnlAdvanced.Controls.Add(this.lblLen);
            this.pnlAdvanced.Controls.Add(this.cbLenguage);
            this.pnlAdvanced.Controls.Add(this.pnlAdvancedTitle);
            this.pnlAdvanced.Controls.Add(this.lblTimeOutIp);
            this.pnlAdvanced.Location = new System.Drawing.Point(16, 28);
            this.pnlAdvanced.Name = "pnlAdvanced";
            this.pnlAdvanced.Size = new System.Drawing.Size(547, 139);
            this.pnlAdvanced.TabIndex = 58;
            // 
            // nudDia
            // 
            this.nudDia.DecimalPlaces = 1;
            this.nudDia.Location = new System.Drawing.Point(383, 67);
            this.nudDia.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDia.Name = "nudDia";
            this.nudDia.Size = new System.Drawing.Size(108, 20);
            this.nudDia.TabIndex = 69;
            this.nudDia.Value = new decimal(new int[] {
            65,
            0,
            0,
            65536});
            // 
            // cbCalc
            // 
            this.cbCalc.AutoSize = true;
            this.cbCalc.Location = new System.Drawing.Point(383, 104);
            this.cbCalc.Name = "cbCalc";
            this.cbCalc.Size = new System.Drawing.Size(15, 14);
            this.cbCalc.TabIndex = 68;
            this.cbCalc.UseVisualStyleBackColor = true;
            // 
            // tbAccuracy
            // 
            this.tbAccuracy.LargeChange = 1;
            this.tbAccuracy.Location = new System.Drawing.Point(19, 64);
            this.tbAccuracy.Maximum = 9;
            this.tbAccuracy.Minimum = 1;
            this.tbAccuracy.Name = "tbAccuracy";
            this.tbAccuracy.Size = new System.Drawing.Size(211, 45);
            this.tbAccuracy.TabIndex = 67;
            this.tbAccuracy.Value = 3;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.Color.DimGray;
            this.label7.Location = new System.Drawing.Point(19, 36);
            this.label7.Name = "label7";
            this.label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label7.Size = new System.Drawing.Size(202, 25);
            this.label7.TabIndex = 66;
            this.label7.Text = "_Livello Ottimizzazione";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.DimGray;
            this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Location = new System.Drawing.Point(196, 98);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(181, 25);
            this.label4.TabIndex = 65;
            this.label4.Text = "_Approssima calcolo capillari";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(497, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 25);
            this.label1.TabIndex = 64;
            this.label1.Text = "m";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLen
            // 
            this.lblLen.ForeColor = System.Drawing.Color.DimGray;
            this.lblLen.Location = new System.Drawing.Point(242, 33);
            this.lblLen.Name = "lblLen";
            this.lblLen.Size = new System.Drawing.Size(135, 25);
            this.lblLen.TabIndex = 63;
            this.lblLen.Text = "_Lingua";
            this.lblLen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbLenguage
            // 
            this.cbLenguage.FormattingEnabled = true;
            this.cbLenguage.Location = new System.Drawing.Point(383, 36);
            this.cbLenguage.Name = "cbLenguage";
            this.cbLenguage.Size = new System.Drawing.Size(151, 21);
            this.cbLenguage.TabIndex = 62;
            // 
            // pnlAdvancedTitle
            // 
            this.pnlAdvancedTitle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAdvancedTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlAdvancedTitle.BackgroundImage")));
            this.pnlAdvancedTitle.Controls.Add(this.lblTitleAdvanced);
            this.pnlAdvancedTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAdvancedTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlAdvancedTitle.Name = "pnlAdvancedTitle";
            this.pnlAdvancedTitle.Size = new System.Drawing.Size(547, 25);
            this.pnlAdvancedTitle.TabIndex = 61;
            // 
            // lblTitleAdvanced
            // 
            this.lblTitleAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitleAdvanced.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleAdvanced.ForeColor = System.Drawing.Color.DimGray;
            this.lblTitleAdvanced.Location = new System.Drawing.Point(0, 0);
            this.lblTitleAdvanced.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.lblTitleAdvanced.Name = "lblTitleAdvanced";
            this.lblTitleAdvanced.Size = new System.Drawing.Size(547, 25);
            this.lblTitleAdvanced.TabIndex = 54;
            this.lblTitleAdvanced.Text = "_Impostazioni generali:";
            this.lblTitleAdvanced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeOutIp
            // 
            this.lblTimeOutIp.ForeColor = System.Drawing.Color.DimGray;
            this.lblTimeOutIp.Location = new System.Drawing.Point(245, 64);
            this.lblTimeOutIp.Name = "lblTimeOutIp";
            this.lblTimeOutIp.Size = new System.Drawing.Size(132, 25);
            this.lblTimeOutIp.TabIndex = 56;
            this.lblTimeOutIp.Text = "_Diametro Zona";
            this.lblTimeOutIp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // metroTabPage2
            // 
            this.metroTabPage2.Controls.Add(this.pnlUpdate);
            this.metroTabPage2.HorizontalScrollbarBarColor = true;
            this.metroTabPage2.HorizontalScrollbarHighlightOnWheel = false;
            this.metroTabPage2.HorizontalScrollbarSize = 10;
            this.metroTabPage2.Location = new System.Drawing.Point(4, 38);
            this.metroTabPage2.Name = "metroTabPage2";
            this.metroTabPage2.Size = new System.Drawing.Size(571, 517);
            this.metroTabPage2.Style = (MetroFramework.MetroColorStyle)15;
            this.metroTabPage2.TabIndex = 1;
            this.metroTabPage2.Text = "_Aggiornamenti";
            this.metroTabPage2.VerticalScrollbarBarColor = true;
            this.metroTabPage2.VerticalScrollbarHighlightOnWheel = false;
            this.metroTabPage2.VerticalScrollbarSize = 10;
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.BackColor = System.Drawing.Color.White;
            this.pnlUpdate.Controls.Add(this.btnEgg);
            this.pnlUpdate.Controls.Add(this.cbAutoUpdate);
            this.pnlUpdate.Controls.Add(this.txtUpdateResult);
            this.pnlUpdate.Controls.Add(this.lblDownloadsurl);
            this.pnlUpdate.Controls.Add(this.lblVersion);
            this.pnlUpdate.Controls.Add(this.txtDownloadsurl);
            this.pnlUpdate.Controls.Add(this.label3);
            this.pnlUpdate.Controls.Add(this.txtVersion);
            this.pnlUpdate.Controls.Add(this.btnCheckForUpdate);
            this.pnlUpdate.Controls.Add(this.pbUpdateLogo);
            this.pnlUpdate.Controls.Add(this.btnUpdate);
            this.pnlUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUpdate.Location = new System.Drawing.Point(0, 0);
            this.pnlUpdate.Name = "pnlUpdate";
            this.pnlUpdate.Size = new System.Drawing.Size(571, 517);
            this.pnlUpdate.TabIndex = 3;
            // 
            // btnEgg
            // 
            this.btnEgg.BackColor = System.Drawing.Color.Transparent;
            this.btnEgg.FlatAppearance.BorderSize = 0;
            this.btnEgg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEgg.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEgg.ImageIndex = 0;
            this.btnEgg.Location = new System.Drawing.Point(558, 504);
            this.btnEgg.Name = "btnEgg";
            this.btnEgg.Size = new System.Drawing.Size(10, 10);
            this.btnEgg.TabIndex = 32;
            this.btnEgg.Tag = "CHECK";
            this.btnEgg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEgg.UseVisualStyleBackColor = false;
            this.btnEgg.Click += new System.EventHandler(this.btnEgg_Click);
            // 
            // cbAutoUpdate
            // 
            this.cbAutoUpdate.AutoSize = true;
            this.cbAutoUpdate.Location = new System.Drawing.Point(133, 45);
            this.cbAutoUpdate.Name = "cbAutoUpdate";
            this.cbAutoUpdate.Size = new System.Drawing.Size(15, 14);
            this.cbAutoUpdate.TabIndex = 3;
            this.cbAutoUpdate.UseVisualStyleBackColor = true;
            this.cbAutoUpdate.Visible = false;
            // 
            // txtUpdateResult
            // 
            this.txtUpdateResult.BackColor = System.Drawing.Color.Transparent;
            this.txtUpdateResult.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUpdateResult.ForeColor = System.Drawing.Color.Green;
            this.txtUpdateResult.Location = new System.Drawing.Point(16, 333);
            this.txtUpdateResult.Name = "txtUpdateResult";
            this.txtUpdateResult.Size = new System.Drawing.Size(532, 36);
            this.txtUpdateResult.TabIndex = 31;
            this.txtUpdateResult.Text = "UpdateMe has been successfully updated";
            this.txtUpdateResult.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.txtUpdateResult.Visible = false;
            // 
            // lblDownloadsurl
            // 
            this.lblDownloadsurl.BackColor = System.Drawing.Color.Transparent;
            this.lblDownloadsurl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloadsurl.ForeColor = System.Drawing.Color.DimGray;
            this.lblDownloadsurl.Location = new System.Drawing.Point(39, 478);
            this.lblDownloadsurl.Name = "lblDownloadsurl";
            this.lblDownloadsurl.Size = new System.Drawing.Size(119, 25);
            this.lblDownloadsurl.TabIndex = 25;
            this.lblDownloadsurl.Text = "Download URL";
            this.lblDownloadsurl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDownloadsurl.Visible = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.DimGray;
            this.lblVersion.Location = new System.Drawing.Point(8, 13);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(119, 25);
            this.lblVersion.TabIndex = 30;
            this.lblVersion.Text = "This Version No.";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDownloadsurl
            // 
            this.txtDownloadsurl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDownloadsurl.Location = new System.Drawing.Point(164, 478);
            this.txtDownloadsurl.Name = "txtDownloadsurl";
            this.txtDownloadsurl.Size = new System.Drawing.Size(387, 25);
            this.txtDownloadsurl.TabIndex = 23;
            this.txtDownloadsurl.Text = "ftp://203.0.113.10/public_html/";
            this.txtDownloadsurl.Visible = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Location = new System.Drawing.Point(8, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 25);
            this.label3.TabIndex = 29;
            this.label3.Text = "_Autoupdate:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.Visible = false;
            // 
            // txtVersion
            // 
            this.txtVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVersion.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersion.Location = new System.Drawing.Point(133, 17);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(108, 18);
            this.txtVersion.TabIndex = 26;
            this.txtVersion.Text = "0.3.0.0beta";
            // 
            // btnCheckForUpdate
            // 
            this.btnCheckForUpdate.BackColor = System.Drawing.Color.Gainsboro;
            this.btnCheckForUpdate.FlatAppearance.BorderSize = 0;
            this.btnCheckForUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCheckForUpdate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCheckForUpdate.ImageIndex = 0;
            this.btnCheckForUpdate.Location = new System.Drawing.Point(183, 287);
            this.btnCheckForUpdate.Name = "btnCheckForUpdate";
            this.btnCheckForUpdate.Size = new System.Drawing.Size(202, 43);
            this.btnCheckForUpdate.TabIndex = 27;
            this.btnCheckForUpdate.Tag = "CHECK";
            this.btnCheckForUpdate.Text = "_Check for update";
            this.btnCheckForUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCheckForUpdate.UseVisualStyleBackColor = false;
            this.btnCheckForUpdate.Click += new System.EventHandler(this.btnCheckForUpdate_Click);
            // 
            // pbUpdateLogo
            // 
            this.pbUpdateLogo.BackgroundImage = global::PipeStudio.Properties.Resources.settings_update_empty;
            this.pbUpdateLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbUpdateLogo.Location = new System.Drawing.Point(19, 81);
            this.pbUpdateLogo.Name = "pbUpdateLogo";
            this.pbUpdateLogo.Size = new System.Drawing.Size(532, 204);
            this.pbUpdateLogo.TabIndex = 22;
            this.pbUpdateLogo.TabStop = false;
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.Color.White;
            this.btnUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnUpdate.FlatAppearance.BorderSize = 0;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.ForeColor = System.Drawing.Color.DimGray;
            this.btnUpdate.ImageIndex = 1;
            this.btnUpdate.Location = new System.Drawing.Point(183, 287);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(202, 43);
            this.btnUpdate.TabIndex = 28;
            this.btnUpdate.Text = "Install Update";
            this.btnUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpdate.UseVisualStyleBackColor = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pnlChangelog);
            this.tabPage1.Location = new System.Drawing.Point(4, 38);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(571, 517);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "_Changelog";
            // 
            // pnlChangelog
            // 
            this.pnlChangelog.AutoScroll = true;
            this.pnlChangelog.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlChangelog.Controls.Add(this.lblChangelog);
            this.pnlChangelog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChangelog.Location = new System.Drawing.Point(0, 0);
            this.pnlChangelog.Name = "pnlChangelog";
            this.pnlChangelog.Padding = new System.Windows.Forms.Padding(20, 20, 5, 20);
            this.pnlChangelog.Size = new System.Drawing.Size(571, 517);
            this.pnlChangelog.TabIndex = 0;
            // 
            // lblChangelog
            // 
            this.lblChangelog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblChangelog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChangelog.ForeColor = System.Drawing.Color.DimGray;
            this.lblChangelog.Location = new System.Drawing.Point(20, 20);
            this.lblChangelog.Multiline = true;
            this.lblChangelog.Name = "lblChangelog";
            this.lblChangelog.ReadOnly = true;
            this.lblChangelog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblChangelog.Size = new System.Drawing.Size(546, 477);
            this.lblChangelog.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(579, 32);
            this.panel1.TabIndex = 1;
            // 
            // cbReadLayout
            // 
            this.cbReadLayout.AutoSize = true;
            this.cbReadLayout.Location = new System.Drawing.Point(19, 104);
            this.cbReadLayout.Name = "cbReadLayout";
            this.cbReadLayout.Size = new System.Drawing.Size(15, 14);
            this.cbReadLayout.TabIndex = 70;
            this.cbReadLayout.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.Color.DimGray;
            this.label8.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label8.Location = new System.Drawing.Point(40, 98);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(181, 25);
            this.label8.TabIndex = 71;
            this.label8.Text = "_Include layout when reading";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 591);
            this.Controls.Add(this.pnlFill);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "_Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSettings_FormClosing);
            this.Load += new System.EventHandler(this.FormCalcolo_Load);
            this.pnlFill.ResumeLayout(false);
            this.mtcInfo.ResumeLayout(false);
            this.mtpGeneral.ResumeLayout(false);
            this.pnlGeneral.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlAdvanced.ResumeLayout(false);
            this.pnlAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAccuracy)).EndInit();
            this.pnlAdvancedTitle.ResumeLayout(false);
            this.metroTabPage2.ResumeLayout(false);
            this.pnlUpdate.ResumeLayout(false);
            this.pnlUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUpdateLogo)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.pnlChangelog.ResumeLayout(false);
            this.pnlChangelog.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
