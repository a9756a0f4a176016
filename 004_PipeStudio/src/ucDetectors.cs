/*
 * Edits the settings of two detectors of one sensor, moving values between the sensor's
 * i_detectors entries and two matching columns of controls. At Load it takes the first two
 * children of the tree root as the detectors' pipes, builds the per-detector control lists, fills
 * the class combos, and only then opens the canUpdate guard. StructToForm copies detector fields
 * into the controls and FormToStruct copies them back, each matching a field to a control by the
 * control's Tag string. Event handlers call FormToStruct, often followed by StructToForm. The
 * shared canUpdate flag stops change events raised while controls are being filled from calling
 * back into either method.
 */
using PipeStudio.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;
using static PipeStudio.RAM_Globale;

namespace PipeStudio
{
    public partial class ucDetectors : UserControl
    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        /// <summary>
        /// Index 0 holds detector 1's column and index 1 holds detector 2's. Both sync methods loop
        /// over dets.Length, so i_detectors must have at least two entries. This field is null
        /// until Load runs.
        /// </summary>
        private List<Control>[] dets;

        /// <summary>
        /// One entry per detector. When an entry is true, FormToStruct takes the hole count
        /// (AUTO_NHOLE) or the nominal flow (AUTO_NFLOW) from the detector's pipe in the tree
        /// instead of from the text box.
        /// </summary>
        private bool[] AUTO_NHOLE;
        private bool[] AUTO_NFLOW;

        private readonly R_Sensor current_Sensor;
        private readonly T_PipeTree current_Tree;

        /// <summary>
        /// Pipe node for each detector, set at Load from root.next[0] and root.next[1]. An entry is
        /// null when the tree or that child is missing.
        /// </summary>
        private T_PipeNode[] TUBES;
        /// <summary>
        /// Reentrancy guard. It starts false, so calls made before Load, while dets, TUBES and the
        /// flag arrays are still null, return at once. Each sync method clears it while it runs, so
        /// events fired by its own control writes return early. Both methods set it back to true,
        /// including after an exception.
        /// </summary>
        private bool canUpdate = false;

        /// <summary>
        /// Builds the two lists that StructToForm and FormToStruct walk. Read-only labels (serial,
        /// class, holes, length) are included so StructToForm can display them. FormToStruct has no
        /// case for their tags, so they are never written back.
        /// </summary>
        private void RiempiDets()
        {
            dets = new List<Control>[2];
            dets[0] = new List<Control>();
            dets[1] = new List<Control>();

            dets[0].Add(lblSerialNumberDet1);
            dets[0].Add(lblCalcClassDet1);
            dets[0].Add(lblHoleDet1);
            dets[0].Add(lblLenDet1);
            dets[0].Add(txtLabelD1);
            dets[0].Add(cbClass1);
            dets[0].Add(txtSens1);
            dets[0].Add(txtNFlow1);
            dets[0].Add(txtDelay1);
            dets[0].Add(txtWarning1);
            dets[0].Add(txtCustom1);
            dets[0].Add(txtCustomLabel1);
            dets[0].Add(txtL1);
            dets[0].Add(txtH1);
            dets[0].Add(txtTemp1);
            dets[0].Add(ckbEnableDet1);
            dets[0].Add(txtLogger);
            dets[0].Add(lblSerialNumberDet1);


            dets[1].Add(lblSerialNumberDet2);
            dets[1].Add(lblCalcClassDet2);
            dets[1].Add(lblHoleDet2);
            dets[1].Add(lblLenDet2);
            dets[1].Add(txtLabelD2);
            dets[1].Add(cbClass2);
            // Only the second column has a G-NFORI box, so a typed hole count is read back for
            // detector 2 alone.
            dets[1].Add(txtNF2);
            dets[1].Add(txtSens2);
            dets[1].Add(txtNFlow2);
            dets[1].Add(txtDelay2);
            dets[1].Add(txtWarning2);
            dets[1].Add(txtCustom2);
            dets[1].Add(txtCustomLabel2);
            dets[1].Add(txtL2);
            dets[1].Add(txtH2);
            dets[1].Add(txtTemp2);
            dets[1].Add(ckbEnableDet2);
            dets[1].Add(txtLogger2);
            dets[1].Add(lblSerialNumberDet2);

        }

        /// <summary>
        /// Exceptions thrown while building the controls are logged, not rethrown. The sensor and
        /// tree are only stored here and are first read in Load.
        /// </summary>
        public ucDetectors(R_Sensor current, T_PipeTree tree)
        {
            try
            {
                InitializeComponent();

                current_Sensor = current;
                current_Tree = tree;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// The enable checkboxes sit in pnlMain, not inside pnlDetector1 or pnlDetector2. Disabling
        /// a column therefore leaves its checkbox usable for turning the column back on.
        /// </summary>
        private void ckbEnableDet_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                MetroFramework.Controls.MetroCheckBox ckb = (MetroFramework.Controls.MetroCheckBox)sender;
                // True for detector 1's checkbox. Any other sender takes the false branch, and the
                // only other control wired to this handler is ckbEnableDet2.
                switch (ckb == ckbEnableDet1)
                {
                    case true:
                        pnlDetector1.Enabled = ckb.Checked;
                        lblDet1.Text = ckb.Checked ? PipeFunction.GET_String("_Enabled") : PipeFunction.GET_String("_Disabled");
                        pnlThresholdSplitterDet1.Enabled = ckb.Checked;
                        pnlThresholdDet1.Enabled = ckb.Checked;
                        // Unchecking also hides the threshold panel; checking again does not
                        // reopen it.
                        if (!ckb.Checked)
                        {
                            pnlThresholdDet1.Visible = false;
                        }
                        break;
                    case false:
                        pnlDetector2.Enabled = ckb.Checked;
                        lblDet2.Text = ckb.Checked ? PipeFunction.GET_String("_Enabled") : PipeFunction.GET_String("_Disabled");
                        pnlThresholdSplitterDet2.Enabled = ckb.Checked;
                        pnlThresholdDet2.Enabled = ckb.Checked;
                        if (!ckb.Checked)
                        {
                            pnlThresholdDet2.Visible = false;
                        }
                        break;
                }

                // Stores s_enabled for both detectors. This call returns at once while canUpdate
                // is false, for example when StructToForm sets Checked.
                FormToStruct();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the threshold panel chosen by the button's Tag, TH1 or TH2.
        /// </summary>
        private void btnTh_Click(object sender, EventArgs e)
        {
            try
            {
                switch (((Button)sender).Tag.ToString())
                {
                    case "TH1":
                        pnlThresholdDet1.Visible = !pnlThresholdDet1.Visible;
                        break;
                    case "TH2":
                        pnlThresholdDet2.Visible = !pnlThresholdDet2.Visible;
                        break;
                }

                // Both icons are recomputed from each panel's current visibility, not only the
                // icon of the clicked button.
                btnThD1.BackgroundImage = !pnlThresholdDet1.Visible ? Resources.splitter__settings_closed : Resources.splitter__settings_open;
                btnThD2.BackgroundImage = !pnlThresholdDet2.Visible ? Resources.splitter__settings_closed : Resources.splitter__settings_open;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the copy-from-design flag chosen by the button's Tag. Of the four tags, only
        /// G-DESIGNER2 is attached to a button in the designer (btnUnlock2).
        /// </summary>
        private void btnSetDesigner_Click(object sender, EventArgs e)
        {
            try
            {
                switch (((Button)sender).Tag.ToString())
                {
                    case "G-DESIGNER1":
                        AUTO_NHOLE[0] = !AUTO_NHOLE[0];
                        break;
                    case "G-DESIGNER2":
                        AUTO_NHOLE[1] = !AUTO_NHOLE[1];
                        break;
                    case "G-DESIGNERF1":
                        AUTO_NFLOW[0] = !AUTO_NFLOW[0];
                        break;
                    case "G-DESIGNERF2":
                        AUTO_NFLOW[1] = !AUTO_NFLOW[1];
                        break;
                }

                // FormToStruct must run first so the toggled flag is written to
                // i_copyHoleFromDesign or i_copyFlowFromDesign. StructToForm then reloads the
                // flags from the detector; run the other way round, it would overwrite the toggle.
                FormToStruct();
                StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Fills both columns from the detector entries. It is public and Load does not call it, so
        /// the controls show their designer defaults until some caller invokes it.
        /// </summary>
        public void StructToForm()
        {
            try
            {
                if (!canUpdate)
                    return;

                canUpdate = false;

                for (int i = 0; i < dets.Length; i++)
                {
                    var cdet = current_Sensor.i_detectors[i];

                    AUTO_NHOLE[i] = cdet.i_copyHoleFromDesign;
                    AUTO_NFLOW[i] = cdet.i_copyFlowFromDesign;

                    // Copy-from-design is honoured only when the sensor is linked to a tree. When
                    // i_tree_id equals Guid.Empty both flags become false, so a stored true is
                    // shown as false and saved as false on the next FormToStruct.
                    AUTO_NHOLE[i] = current_Sensor.i_tree_id != Guid.Empty && AUTO_NHOLE[i];
                    AUTO_NFLOW[i] = current_Sensor.i_tree_id != Guid.Empty && AUTO_NFLOW[i];

                    foreach (Control item in dets[i])
                    {
                        switch (item.Tag.ToString())
                        {
                            // Setting Checked raises ckbEnableDet_CheckedChanged, which updates
                            // the column's panels. Its FormToStruct call returns because canUpdate
                            // is false.
                            case "ENABLEDET":
                                (item as MetroFramework.Controls.MetroCheckBox).Checked = cdet.s_enabled;
                                break;
                            case "G_LBL":
                                // Strips NUL characters from the stored label before showing it.
                                item.Text = cdet.s_label.Replace(((char)0).ToString(), "");
                                break;
                            case "G-SENS":
                                item.Text = cdet.s_mdetector.ToString();
                                break;
                            case "T_CUSLBL":
                                item.Text = cdet.s_customLabel;
                                break;
                            case "G-CLASS":
                                (item as ComboBox).SelectedValue = cdet.s_class;
                                break;
                            case "G-NFORI":
                                item.Text = cdet.s_holes.ToString();
                                break;
                            case "G-DELAY":
                                item.Text = cdet.s_alarmDelay.ToString();
                                break;
                            case "G-DIA":
                                item.Text = cdet.s_dia.ToString();
                                break;
                            case "T-WAR":
                                item.Text = cdet.s_warningThr.ToString();
                                break;
                            case "T-CUS":
                                item.Text = cdet.s_customThr.ToString();
                                break;
                            case "T-FLOW":
                                item.Text = cdet.s_lowFlowThr.ToString();
                                break;
                            case "T-FHIGH":
                                item.Text = cdet.s_highFlowThr.ToString();
                                break;
                            case "T-TEMP":
                                item.Text = cdet.s_temperatureThr.ToString();
                                break;

                            case "I-CLASS":
                                // s_class is the key into SenClassClassString, which gives the
                                // text shown in the info panel.
                                item.Text = PipeStatic.SenClassClassString[cdet.s_class];
                                break;
                            case "I-HOLE":
                                item.Text = cdet.s_holes.ToString();
                                break;
                            case "G-NFLOW":
                                // The invariant culture keeps '.' as the decimal separator,
                                // matching the parse in FormToStruct. For example, 2.5 is shown as
                                // "2.5" and read back as 2.5 whatever the system locale.
                                item.Text = cdet.GET_RealFlow().ToString(System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "I-LEN":
                                // With no pipe for this detector, the length label keeps its
                                // previous text.
                                if (TUBES[i] == null) break;
                                item.Text = current_Tree.GET_TotalNodesLenght(TUBES[i], PipeEnum.TreeMeasureMode.Real).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "T-LOG": item.Text = cdet.s_dataloggerThr.ToString(); break;
                            case "T-SERIAL": item.Text = cdet.s_serial.ToString(); break;
                        }
                    }
                }

                canUpdate = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                canUpdate = true;
            }
        }

        /// <summary>
        /// Reads both columns back into the detector entries, then stores the AUTO flags for each
        /// detector.
        /// </summary>
        public void FormToStruct()
        {
            try
            {
                if (!canUpdate)
                    return;

                canUpdate = false;

                for (int i = 0; i < dets.Length; i++)
                {
                    var cdet = current_Sensor.i_detectors[i];

                    foreach (Control item in dets[i])
                    {
                        // Each control has its own try block. A box that fails to convert, such as
                        // an empty or non-numeric text in a Convert.ToInt32 field, is logged and
                        // its field left unchanged, while the remaining controls are still saved.
                        try
                        {
                            switch (item.Tag.ToString())
                            {
                                case "ENABLEDET":
                                    cdet.s_enabled = (item as MetroFramework.Controls.MetroCheckBox).Checked;
                                    break;
                                case "G_LBL":
                                    cdet.s_label = item.Text;
                                    break;
                                case "T_CUSLBL":
                                    cdet.s_customLabel = item.Text;
                                    break;
                                case "G-SENS":
                                    cdet.s_mdetector = Convert.ToInt32(item.Text);
                                    break;
                                case "G-CLASS":
                                    cdet.s_class = (PipeEnum.HW_DetClass)(item as ComboBox).SelectedValue;
                                    break;
                                case "G-NFORI":
                                    // With AUTO_NHOLE set, the hole count comes from the tree for
                                    // this detector's pipe and the typed value is ignored.
                                    cdet.s_holes = AUTO_NHOLE[i] ? current_Tree.GET_Hole_Number(TUBES[i]) : Convert.ToInt32(item.Text);
                                    break;
                                case "G-DELAY":
                                    cdet.s_alarmDelay = Convert.ToInt32(item.Text);
                                    break;
                                case "G-DIA":
                                    cdet.s_dia = Convert.ToInt32(item.Text);
                                    break;
                                case "G-NFLOW":
                                    // Same rule for nominal flow: with AUTO_NFLOW set the value
                                    // comes from the tree for the pipe; otherwise the box is
                                    // parsed with the invariant culture, so '.' is the decimal
                                    // separator.
                                    cdet.SET_RealFlow((AUTO_NFLOW[i]) ? current_Tree.GET_Nominal_Flow(TUBES[i]) : Convert.ToDouble(item.Text, System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "T-WAR":
                                    cdet.s_warningThr = Convert.ToInt32(item.Text);
                                    break;
                                case "T-CUS":
                                    cdet.s_customThr = Convert.ToInt32(item.Text);
                                    break;
                                case "T-FLOW":
                                    cdet.s_lowFlowThr = Convert.ToInt32(item.Text);
                                    break;
                                case "T-FHIGH":
                                    cdet.s_highFlowThr = Convert.ToInt32(item.Text);
                                    break;
                                case "T-TEMP":
                                    cdet.s_temperatureThr = Convert.ToInt32(item.Text);
                                    break;
                                case "T-LOG":
                                    cdet.s_dataloggerThr = Convert.ToInt32(item.Text);
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message);
                        }
                    }

                    // The flags are saved after the controls, so a following StructToForm re-reads
                    // the values just chosen.
                    cdet.i_copyHoleFromDesign = AUTO_NHOLE[i];
                    cdet.i_copyFlowFromDesign = AUTO_NFLOW[i];
                }

                canUpdate = true;
            }
            catch (Exception ex)
            {
                canUpdate = true;
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Saves the new class and redisplays. It returns at once while StructToForm is itself
        /// changing the selection.
        /// </summary>
        private void cbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!canUpdate)
                    return;

                FormToStruct();
                StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Same save-and-redisplay round trip for detector 2's hole count box.
        /// </summary>
        private void txtNF_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!canUpdate)
                    return;

                FormToStruct();
                StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Order matters here. The arrays, lists and pipes must exist before canUpdate is set true
        /// at the end, because filling the combos in between can raise SelectedIndexChanged, which
        /// returns while the guard is false.
        /// </summary>
        private void ucDetectors_Load(object sender, EventArgs e)
        {
            // Applies the global dictionary to every control under pnlMain.
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlMain), _RAM_GLOBALE.Dictionary);

            TUBES = new T_PipeNode[2];
            // Each detector's pipe is the matching child of the tree root; a null tree leaves both
            // entries null.
            TUBES[0] = (current_Tree != null && current_Tree.root.next[0] != null) ? current_Tree.root.next[0] : null;
            TUBES[1] = (current_Tree != null && current_Tree.root.next[1] != null) ? current_Tree.root.next[1] : null;

            AUTO_NHOLE = new bool[2] { false, false };
            AUTO_NFLOW = new bool[2] { false, false };

            RiempiDets();
            canUpdate = false;
            PipeFunction.RiempiComboClass(cbClass1);
            PipeFunction.RiempiComboClass(cbClass2);

            canUpdate = true;
        }

    }
}
