/*
 * Moves the results of a flow calculation between the calculation model, the pipe tree and this
 * form. FormToStructHole copies per-hole and per-segment flow, velocity, diameter and sensitivity
 * from _RAM_CALCOLO.calc_tree onto the matching nodes of current_Tree and recomputes node times.
 * StructToFormHole then shows those tree values, either through AggiornaHole or as two grids with
 * one per detector branch, and StructToFormSensor shows the current sensor's settings. Grid edits
 * and text box edits flow back into the hole nodes and current_Sensor. All of them share the
 * canUpdate flag: code that fills controls clears it so the change handlers return without writing
 * back.
 */
#region USING
using NLog;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
#endregion

namespace PipeStudio
{
    public partial class FormCalcolo : Form
    {
        /// <summary>
        /// Fills the sensor controls from current_Sensor and current_Tree. It returns at once when
        /// canUpdate is false, so it does nothing while another fill is running. It then clears the
        /// flag itself around the control writes that would raise edit handlers.
        /// </summary>
        private void StructToFormSensor()
        {
            try
            {

                if (canUpdate == false) return;

                // An i_calc_status of 0 or below keeps the needs-recalculation text. A status of 1
                // shows the completed text, and any higher value shows the not-converged text.
                lblCurrentStatus.Text = PipeFunction.GET_String("_Necessario Ricalcolo");

                if (_RAM_CALCOLO.current_Sensor.i_calc_status > 0)
                {
                    lblCurrentStatus.Text = (_RAM_CALCOLO.current_Sensor.i_calc_status == 1)
                        ? PipeFunction.GET_String("_Calcolo Eseguito")
                        : PipeFunction.GET_String("_NON_CONVERGE");
                }

                lblCurrentStatus.ForeColor = (_RAM_CALCOLO.force_lambda) ? Color.Gray : Color.Black;


                // Pressure and temperature are written with the invariant culture, matching the
                // invariant parsing of txtHpa in txt_TextChanged, so a decimal point round-trips
                // whatever the user's locale.
                txtHpa.Text = _RAM_CALCOLO.current_Sensor.i_Pa_pressure.ToString(CultureInfo.InvariantCulture);
                txtTemp.Text = _RAM_CALCOLO.current_Sensor.i_T_temperature.ToString(CultureInfo.InvariantCulture);

                lblOptSensor.Text = _RAM_CALCOLO.current_Sensor.s_label;

                // Get_Class(-1) indexes SenClassClassString directly; a value outside the array
                // throws and is logged by the catch below, leaving the later controls unfilled.
                lblCurrentClass.Text = PipeStatic.SenClassClassString[_RAM_CALCOLO.current_Sensor.Get_Class(-1)];

                // With canUpdate false, handlers such as txt_TextChanged and dgResults_CellEndEdit
                // check the flag and return, so the assignments below are not written back into
                // the sensor or the tree.
                canUpdate = false;
                {
                    nudDia.Value = (decimal)_RAM_CALCOLO.current_Sensor.i_current_DIA;

                    // The class values are used directly as combo indexes, so the combo item order
                    // must follow the class numbering.
                    cbD1class.SelectedIndex = Convert.ToInt32(_RAM_CALCOLO.current_Sensor.Get_Class(0));
                    cbD2class.SelectedIndex = Convert.ToInt32(_RAM_CALCOLO.current_Sensor.Get_Class(1));

                    // The combo's values are texts (RiempiComboCurve), so the rpm is looked up as text.
                    cbCurve.SelectedValue = _RAM_CALCOLO.current_Sensor.s_currentRPM.ToString();

                    //ESEGUO ARROTONDAMENTO PER BOTTONE PIÙ
                    if (cbCurve.SelectedValue == null)
                    {
                        // When the rpm is not one of the combo's texts, it is snapped to the
                        // nearest multiple of 250 and stored back: 3130 / 250 = 12.52 rounds to
                        // 13, giving 3250. Math.Round uses banker's rounding here, so an exact
                        // half such as 3125 (12.5) goes to 12, giving 3000.
                        _RAM_CALCOLO.current_Sensor.s_currentRPM = Convert.ToInt32(Math.Round(_RAM_CALCOLO.current_Sensor.s_currentRPM / 250.0, 0) * 250.0);
                        // The stored rpm is already a multiple of 250, so this looks up its text
                        // in the combo.
                        cbCurve.SelectedValue = (Math.Round(_RAM_CALCOLO.current_Sensor.s_currentRPM / 250.0, 0) * 250.0).ToString();
                        // The rpm was changed, so the status goes back to needs-recalculation even
                        // if a result was shown.
                        lblCurrentStatus.Text = PipeFunction.GET_String("_Necessario Ricalcolo");
                    }

                    // The combo texts show the raw tree sensitivities. The labels beside them show
                    // the same values converted by ConvertTreeSensitivityToDbPerMeter with the dB
                    // unit appended.
                    cbD1sens.Text = ((double)_RAM_CALCOLO.current_Tree.i_sens[0]).ToString();
                    cbD2sens.Text = ((double)_RAM_CALCOLO.current_Tree.i_sens[1]).ToString();
                    lblRealSens1.Text = PipeFunction.FormatDbPerMeter(PipeFunction.ConvertTreeSensitivityToDbPerMeter(_RAM_CALCOLO.current_Tree.i_sens[0])) + PipeStatic.MeUnit.HSENSDB;
                    lblRealSens2.Text = PipeFunction.FormatDbPerMeter(PipeFunction.ConvertTreeSensitivityToDbPerMeter(_RAM_CALCOLO.current_Tree.i_sens[1])) + PipeStatic.MeUnit.HSENSDB;
                }
                // canUpdate is set back here, after all controls are filled; the catch below does
                // not touch it.
                canUpdate = true;

                // Each detector's info panel and reason list are shown only when the tree root has
                // a branch at that index.
                pnlD1Info.Visible = _RAM_CALCOLO.current_Tree.root.next[0] != null;
                pnlD2Info.Visible = _RAM_CALCOLO.current_Tree.root.next[1] != null;

                flpWhyList1.Visible = (_RAM_CALCOLO.current_Tree.root.next[0] != null);
                flpWhyList2.Visible = (_RAM_CALCOLO.current_Tree.root.next[1] != null);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }


        /// <summary>
        /// Copies the computed results for every hole and fitting ID in calc_tree onto the
        /// current_Tree node with that GUID. It also writes segment values onto the nodes
        /// GET_SingleLine_List returns for it. It must run before StructToFormHole, which only
        /// reads the values stored here.
        /// </summary>
        private void FormToStructHole()
        {
            /* E' NECESSARIO AVERE TRASMESSO I DATI DEL CALCOLO SU TREE ALL'INIZIO DI QUESTA FUNZIONE */
            try
            {
                T_PipeTree tree = _RAM_CALCOLO.current_Tree;
                C_PipeCalcTree calc = _RAM_CALCOLO.calc_tree;
                R_Sensor sens = _RAM_CALCOLO.current_Sensor;

                // lblClasse is dimmed when force_lambda is off, the reverse of how
                // StructToFormSensor greys lblCurrentStatus. This runs before the null check, so
                // the colour is updated even without a calculation tree.
                lblClasse.ForeColor = !RAM_Calcolo.Instance.force_lambda ? Color.DimGray : Color.Black;

                if (calc == null) return;

                // Only detectors with a branch under the root are considered. The walk below
                // starts from calc.root and does not use i, so it covers the whole calculation
                // tree and repeats once per present branch.
                for (int i = 0; i < PipeStatic.MAX_NUM_DETECTOR; i++)
                {
                    if (_RAM_CALCOLO.current_Tree.root.next[i] != null)
                    {
                        C_PipeCalcNode Croot = calc.root;

                        foreach (C_PipeCalcNode fcur in calc.GET_Node_Preorder_List(Croot))
                        {
                            foreach (Guid iID in fcur.id_fori)
                            {
                                // This try stops one failing ID, such as an index past the end of
                                // a result array, from ending the loop; the error is logged and
                                // the next ID is processed.
                                try
                                {
                                    T_PipeNode tcur = tree.GET_Node_By_GUID(iID);

                                    // id_fori and the result arrays (mf_portata_foro, df_fori,
                                    // vf_velocita_foro, se_sensibilità, vt_velocita_tratto,
                                    // mt_portata_tratto) are read as parallel arrays. iPos, the
                                    // position of this GUID, picks the matching entry in each. If
                                    // a GUID is listed twice, IndexOf returns its first position
                                    // both times.
                                    int iPos = Array.IndexOf(fcur.id_fori, iID);

                                    if (tcur is T_Hole)
                                    {
                                        T_Hole hole = (T_Hole)tcur;
                                        hole.r_flow = fcur.mf_portata_foro[iPos];
                                        // The diameter is rounded to 4 decimals and then scaled by
                                        // 1000: 0.00354 becomes 0.0035 and is stored as about 3.5.
                                        hole.r_dia = Math.Round(fcur.df_fori[iPos], 4) * 1000;
                                        // A hole with zero flow gets zero velocity, and the
                                        // segments below get zero velocity and flow, whatever the
                                        // arrays hold. Otherwise the hole velocity is rounded to a
                                        // whole number and the segment values to 3 decimals.
                                        hole.r_velocita = (hole.r_flow != 0 ? Math.Round(fcur.vf_velocita_foro[iPos], 0) : 0);
                                        hole.r_sens = fcur.se_sensibilità[iPos];

                                        // Each node in the list before the first T_Hole takes the
                                        // segment velocity and flow found at this hole's position.
                                        foreach (T_PipeNode tcount in tree.GET_SingleLine_List(tcur))
                                        {
                                            if (tcount is T_Hole) break;
                                            tcount.r_velocita = (hole.r_flow != 0 ? Math.Round(fcur.vt_velocita_tratto[iPos], 3) : 0);
                                            tcount.r_flow = (hole.r_flow != 0 ? Math.Round(fcur.mt_portata_tratto[iPos], 3) : 0);
                                        }

                                    }
                                    // Tee fittings take the segment velocity and flow unrounded
                                    // and without the zero-flow rule used for holes. They pass
                                    // these on to their list in the same way.
                                    if (tcur is T_FittingT)
                                    {
                                        T_FittingT tr = (T_FittingT)tcur;
                                        tr.r_velocita = fcur.vt_velocita_tratto[iPos];
                                        tr.r_flow = fcur.mt_portata_tratto[iPos];

                                        foreach (T_PipeNode tcount in tree.GET_SingleLine_List(tcur))
                                        {
                                            if (tcount is T_Hole) break;
                                            tcount.r_velocita = fcur.vt_velocita_tratto[iPos];
                                            tcount.r_flow = fcur.mt_portata_tratto[iPos];
                                        }

                                    }


                                    // Transit times of every node are recomputed after each ID is
                                    // processed. The values left after the final ID are the ones
                                    // StructToFormHole reads through r_time.
                                    foreach (T_PipeNode tcur1 in tree.GET_Node_Preorder_List(null))
                                    {
                                        tcur1.r_time = tree.GET_Time_Node_To_Node(tcur1);
                                    }
                                }
                                catch (Exception ex) { logger.Error(ex.Message); }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

        }

        /// <summary>
        /// Shows the values FormToStructHole left on current_Tree: summary labels and reason panels
        /// for both detector panels. Then it shows either the icon view through AggiornaHole or,
        /// when viewTable is set, two grids with one row per hole of each detector branch.
        /// </summary>
        private void StructToFormHole()
        {
            /* //E' NECESSARIO AVERE TRASMESSO I DATI DEL CALCOLO SU TREE ALL'INIZIO DI QUESTA FUNZIONE */
            try
            {
                // viewTable picks which of the two panels is visible, and the rest of the method
                // follows the same choice.
                pnlIcon.Visible = !_RAM_GLOBALE.viewTable;
                pnlDebug.Visible = _RAM_GLOBALE.viewTable;

                T_PipeTree tree = _RAM_CALCOLO.current_Tree;
                R_Sensor sens = _RAM_CALCOLO.current_Sensor;

                //TITOLOGENERALION
                lblHoleCountLabel.Text = PipeFunction.GET_String("_Numero Fori in Classe:");

                //PANNELLO ONE
                lblMaxTime1.Text = tree.i_max_time[0].ToString("N1") + PipeStatic.MeUnit.FTIME;
                // Flows are shown with the equivalent speed from ConvertFlowToSpeed; every call
                // here passes 21 as its second argument.
                lblIMedia1.Text = tree.i_average[0].ToString("N2") + PipeStatic.MeUnit.FLOW + " (" + PipeFunction.ConvertFlowToSpeed(tree.i_average[0], 21) + PipeStatic.MeUnit.SPEED + ")";
                lblInfoTFlow1.Text = tree.i_total_flow[0].ToString("N2") + PipeStatic.MeUnit.FLOW + " (" + PipeFunction.ConvertFlowToSpeed(tree.i_total_flow[0], 21) + PipeStatic.MeUnit.SPEED + ")";
                lblVariazione1.Text = tree.i_c_closeness[0].ToString("N1") + PipeStatic.MeUnit.PERC;
                lblOK1.Text = PipeFunction.GET_String("_Sensore in Classe") + PipeStatic.SenClassClassString[sens.Get_Class(0)];
                // Every reason panel needs i_calc_status == 1, so a failed or missing calculation
                // hides them all. The OK panel shows only when that calculation produced no
                // reason.
                pnlOK1.Visible = tree.i_why_list[0].Count == 0 && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyBalancing1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.LowBalancing)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyTime1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.LowTime)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhySens1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighSens)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyFlow1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.LowFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyFlowHi1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyDist1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighDist)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyTotalLen1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyNumber1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighHoleNum)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlEx1.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.ExLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                lblCalcClass1.Text = PipeStatic.SenClassClassString[tree.i_class[0]];
                lblInfoTDistance1.Text = GetBranchLengthSummary(tree, 0);
                // Shown as holes in class over all holes of the branch, for example 7/9.
                lblClassHoleCalc1.Text = tree.i_num_hole_in_class[0] + "/" + tree.i_num_hole[0];

                //PANNELLO TWO
                lblMaxTime2.Text = tree.i_max_time[1].ToString("N1") + PipeStatic.MeUnit.FTIME;
                lblIMedia2.Text = tree.i_average[1].ToString("N2") + PipeStatic.MeUnit.FLOW + " (" + PipeFunction.ConvertFlowToSpeed(tree.i_average[1], 21) + PipeStatic.MeUnit.SPEED + ")";
                lblInfoTFlow2.Text = tree.i_total_flow[1].ToString("N2") + PipeStatic.MeUnit.FLOW + " (" + PipeFunction.ConvertFlowToSpeed(tree.i_total_flow[1], 21) + PipeStatic.MeUnit.SPEED + ")";
                lblVariazione2.Text = tree.i_c_closeness[1].ToString("N1") + PipeStatic.MeUnit.PERC;
                lblOK2.Text = PipeFunction.GET_String("_Sensore in Classe") + PipeStatic.SenClassClassString[sens.Get_Class(1)];
                pnlOK2.Visible = tree.i_why_list[1].Count == 0 && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyBalancing2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.LowBalancing)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyTime2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.LowTime)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhySens2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighSens)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyFlow2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.LowFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyFlowHi2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyDist2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighDist)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyTotalLen2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlWhyNumber2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighHoleNum)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                pnlEx2.Visible = (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.ExLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                lblCalcClass2.Text = PipeStatic.SenClassClassString[tree.i_class[1]];
                lblInfoTDistance2.Text = GetBranchLengthSummary(tree, 1);
                lblClassHoleCalc2.Text = tree.i_num_hole_in_class[1] + "/" + tree.i_num_hole[1];

                //PANNELLI GENERICI D'ALLARME
                pnlAlertTime.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.LowTime)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.LowTime)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                // In these alert conditions && binds tighter than ||. Each term pairs one reason
                // for one detector with the status check, and a panel is shown when any term
                // holds.
                pnlAlertSens.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighSens)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighSens)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                // The flow alert covers both LowFlow and HighFlow on either detector.
                pnlAlertFlow.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.LowFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.LowFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighFlow)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                // The balancing alert collects LowBalancing, HighDist, HighLen, HighHoleNum and
                // ExLen from either detector.
                pnlAlertBalancing.Visible = (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.LowBalancing)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.LowBalancing)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighDist)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighDist)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.HighHoleNum)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.HighHoleNum)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[0].Contains(PipeEnum.ClassWhy.ExLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1) || (tree.i_why_list[1].Contains(PipeEnum.ClassWhy.ExLen)) && (_RAM_CALCOLO.current_Sensor.i_calc_status == 1);
                // Unlike the other alerts, this one looks only at the two reason lists, so it
                // shows whenever both are empty, whatever i_calc_status is.
                pnlAlertOK.Visible = tree.i_why_list[0].Count == 0 && tree.i_why_list[1].Count == 0;

                // In icon view the grids are not rebuilt: AggiornaHole draws the results and the
                // method returns before its closing canUpdate assignment.
                if (!_RAM_GLOBALE.viewTable)
                {
                    AggiornaHole(new EventArgs());
                    return;
                }

                DataSet hole_data = new DataSet();
                // Table 0 feeds dgResults1 for the first detector, and table 1 feeds dgResults2
                // for the second.
                hole_data.Tables.Add();
                hole_data.Tables.Add();

                // Every column holds strings, so numeric cells such as DIA are converted on insert
                // and parsed back in dgResults_CellEndEdit.
                DataColumn
                col1 = new DataColumn("NUMBER", Type.GetType("System.String")),
                col2 = new DataColumn("LABEL", Type.GetType("System.String")),
                col3 = new DataColumn("DIA", Type.GetType("System.String")),
                col4 = new DataColumn("FLOW", Type.GetType("System.String")),
                col5 = new DataColumn("FPERCENTAGE", Type.GetType("System.String")),
                col6 = new DataColumn("FDEVIATION", Type.GetType("System.String")),
                col7 = new DataColumn("TTRANSIT", Type.GetType("System.String")),
                colSens = new DataColumn("SENSITIVITY", Type.GetType("System.String")),
                colID = new DataColumn("ID", Type.GetType("System.String"));

                // A DataColumn can belong to only one DataTable, so the second table needs its own
                // column objects with the same names.
                DataColumn
                col11 = new DataColumn("NUMBER", Type.GetType("System.String")),
                col12 = new DataColumn("LABEL", Type.GetType("System.String")),
                col13 = new DataColumn("DIA", Type.GetType("System.String")),
                col14 = new DataColumn("FLOW", Type.GetType("System.String")),
                col15 = new DataColumn("FPERCENTAGE", Type.GetType("System.String")),
                col16 = new DataColumn("FDEVIATION", Type.GetType("System.String")),
                col17 = new DataColumn("TTRANSIT", Type.GetType("System.String")),
                colSens2 = new DataColumn("SENSITIVITY", Type.GetType("System.String")),
                colID2 = new DataColumn("ID", Type.GetType("System.String"));

                hole_data.Tables[0].Columns.Add(col1);
                hole_data.Tables[0].Columns.Add(col2);
                hole_data.Tables[0].Columns.Add(col3);
                hole_data.Tables[0].Columns.Add(col4);
                hole_data.Tables[0].Columns.Add(col5);
                hole_data.Tables[0].Columns.Add(col6);
                hole_data.Tables[0].Columns.Add(col7);
                hole_data.Tables[0].Columns.Add(colSens);
                hole_data.Tables[0].Columns.Add(colID);

                hole_data.Tables[1].Columns.Add(col11);
                hole_data.Tables[1].Columns.Add(col12);
                hole_data.Tables[1].Columns.Add(col13);
                hole_data.Tables[1].Columns.Add(col14);
                hole_data.Tables[1].Columns.Add(col15);
                hole_data.Tables[1].Columns.Add(col16);
                hole_data.Tables[1].Columns.Add(col17);
                hole_data.Tables[1].Columns.Add(colSens2);
                hole_data.Tables[1].Columns.Add(colID2);

                // Binding before adding rows lets the grids build their columns now, so the
                // headers below can be set by column name.
                dgResults1.DataSource = hole_data.Tables[0];
                dgResults2.DataSource = hole_data.Tables[1];

                dgResults1.Columns["NUMBER"].HeaderText = PipeFunction.GET_String("_ID");
                dgResults1.Columns["LABEL"].HeaderText = PipeFunction.GET_String("_LABEL");
                dgResults1.Columns["DIA"].HeaderText = PipeFunction.GET_String("_SIZE");
                dgResults1.Columns["FLOW"].HeaderText = PipeFunction.GET_String("_FLOWR");
                dgResults1.Columns["FPERCENTAGE"].HeaderText = PipeFunction.GET_String("_FLOWP");
                dgResults1.Columns["FDEVIATION"].HeaderText = PipeFunction.GET_String("_FLOWD");
                dgResults1.Columns["TTRANSIT"].HeaderText = PipeFunction.GET_String("_TIME");
                dgResults1.Columns["SENSITIVITY"].HeaderText = PipeFunction.GET_String("_Sensibilità") + " (" + PipeStatic.MeUnit.HSENSDB.Trim() + ")";

                dgResults2.Columns["NUMBER"].HeaderText = PipeFunction.GET_String("_ID");
                dgResults2.Columns["LABEL"].HeaderText = PipeFunction.GET_String("_LABEL");
                dgResults2.Columns["DIA"].HeaderText = PipeFunction.GET_String("_SIZE");
                dgResults2.Columns["FLOW"].HeaderText = PipeFunction.GET_String("_FLOWR");
                dgResults2.Columns["FPERCENTAGE"].HeaderText = PipeFunction.GET_String("_FLOWP");
                dgResults2.Columns["FDEVIATION"].HeaderText = PipeFunction.GET_String("_FLOWD");
                dgResults2.Columns["TTRANSIT"].HeaderText = PipeFunction.GET_String("_TIME");
                dgResults2.Columns["SENSITIVITY"].HeaderText = PipeFunction.GET_String("_Sensibilità") + " (" + PipeStatic.MeUnit.HSENSDB.Trim() + ")";

                for (int i = 0; i < PipeStatic.MAX_NUM_DETECTOR; i++)
                {
                    if (_RAM_CALCOLO.current_Tree.root.next[i] != null)
                    {
                        // Holes are listed from the detector's own branch node, so each grid gets
                        // only that branch's holes.
                        T_PipeNode MAXNode = tree.root;
                        if (tree.root.next.Count() != 0)
                        {
                            MAXNode = tree.root.next[i];
                        }

                        foreach (T_Hole fcur in tree.GET_Hole_Preorder_List(MAXNode, true))
                        {
                            try
                            {
                                // A stored time of 0 is treated as not computed and is
                                // recalculated from the tree.
                                double
                                    max_time = fcur.r_time != 0 ? fcur.r_time : tree.GET_Time_Node_To_Node(fcur),
                                    totalp = tree.i_total_flow[i],
                                    iNhole = tree.i_num_hole[i];

                                // The percentage is the hole's share of the branch total: total 10
                                // and flow 2.5 give 25.0%. The deviation compares the flow with
                                // the even share, total over holes. For example, 10 over 4 holes
                                // is 2.5, so flow 3 gives 100 / 2.5 * 3 - 100 = 20.0%. These are
                                // double divisions, so a zero total or hole count does not throw.
                                // Holes without a positive diameter show N/D.
                                object[] rowsFori = new object[] {
                        fcur.INDEX,
                        fcur.LABEL,
                        fcur.r_dia,
                        fcur.r_dia > 0 ? fcur.r_flow.ToString("N3") + " (" + PipeFunction.ConvertFlowToSpeed(fcur.r_flow,21) + PipeStatic.MeUnit.SPEED + ")" : "N/D",
                        fcur.r_dia > 0 ? (100 / totalp * fcur.r_flow).ToString("N1") + PipeStatic.MeUnit.PERC : "N/D",
                        fcur.r_dia > 0 ? (100 / ((totalp/iNhole)) * fcur.r_flow - 100).ToString("N1") + PipeStatic.MeUnit.PERC: "N/D",
                        fcur.r_dia > 0 ? max_time.ToString("N1") : "N/D",
                        fcur.r_dia > 0 ?  PipeFunction.FormatHoleSensitivity(fcur.r_sens) : "N/D",
                        fcur.ID
                    };

                                // Holes flagged i_is_test use this row instead: the ID column
                                // reads TEST, and only label, diameter and time are given.
                                object[] rowsFori2 = new object[] {
                        "TEST",
                        fcur.LABEL,
                        fcur.r_dia,
                        "N/D",
                        "N/D",
                        "N/D",
                        fcur.r_dia > 0 ? max_time.ToString("N1") : "N/D",
                        "N/D",
                        fcur.ID
                    };

                                // Rows for detector 0 go to the first table, and any other index
                                // goes to the second.
                                if (i == 0)
                                {
                                    hole_data.Tables[0].Rows.Add(fcur.i_is_test ? rowsFori2 : rowsFori);
                                }
                                else
                                {
                                    hole_data.Tables[1].Rows.Add(fcur.i_is_test ? rowsFori2 : rowsFori);
                                }
                            }
                            catch (Exception ex) { logger.Debug(ex.Message); }
                        }
                    }
                }



                dgResults1.DataSource = hole_data.Tables[0];
                dgResults2.DataSource = hole_data.Tables[1];


                try
                {
                    // Only LABEL and DIA are editable; dgResults_CellEndEdit writes those two back
                    // to the hole node.
                    dgResults1.Columns["NUMBER"].ReadOnly = true;
                    dgResults1.Columns["LABEL"].ReadOnly = false;
                    dgResults1.Columns["DIA"].ReadOnly = false;
                    dgResults1.Columns["FLOW"].ReadOnly = true;
                    dgResults1.Columns["FPERCENTAGE"].ReadOnly = true;
                    dgResults1.Columns["FDEVIATION"].ReadOnly = true;
                    dgResults1.Columns["TTRANSIT"].ReadOnly = true;
                    dgResults1.Columns["SENSITIVITY"].ReadOnly = true;
                    // The hidden ID column keeps the node GUID that dgResults_CellEndEdit uses to
                    // find the hole for an edited row.
                    dgResults1.Columns["ID"].Visible = false;
                    dgResults1.AllowUserToDeleteRows = false;
                    dgResults1.AllowUserToResizeRows = false;


                    dgResults2.Columns["NUMBER"].ReadOnly = true;
                    dgResults2.Columns["LABEL"].ReadOnly = false;
                    dgResults2.Columns["DIA"].ReadOnly = false;
                    dgResults2.Columns["FLOW"].ReadOnly = true;
                    dgResults2.Columns["FPERCENTAGE"].ReadOnly = true;
                    dgResults2.Columns["FDEVIATION"].ReadOnly = true;
                    dgResults2.Columns["TTRANSIT"].ReadOnly = true;
                    dgResults2.Columns["SENSITIVITY"].ReadOnly = true;
                    dgResults2.Columns["ID"].Visible = false;
                    dgResults2.AllowUserToDeleteRows = false;
                    dgResults2.AllowUserToResizeRows = false;
                }
                catch (Exception ex1)
                {
                    logger.Debug(ex1.Message);
                }


                /*TOLGO LEVIDENZIAZIONE DA TREE */
                dgResults1.ClearSelection();
                // Clearing the current cell leaves no row highlighted after the rebuild.
                dgResults1.CurrentCell = null;

                dgResults2.ClearSelection();
                dgResults2.CurrentCell = null;

                // Set back on the table path; callers such as btnView_Click clear it before
                // calling.
                canUpdate = true;

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }


        /// <summary>
        /// Shows or hides the general information panel on each click.
        /// </summary>
        private void btnStats_Click(object sender, EventArgs e)
        {
            try
            {
                pnlGeneralInfo.Visible = !pnlGeneralInfo.Visible;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Switches between icon and table view and redraws the results in the new view.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            try
            {
                _RAM_GLOBALE.viewTable = !_RAM_GLOBALE.viewTable;

                // canUpdate is cleared so grid and text handlers raised while redrawing do not
                // write back. FormToStructHole runs first so the redraw reads fresh results.
                canUpdate = false;

                FormToStructHole();
                StructToFormHole();

                // StructToFormHole sets the flag only on its table path, so this line also covers
                // the icon path.
                canUpdate = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void dgResults_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Starts editing the current cell of dgResults1 with its text selected, so typing
                // replaces it. dgResults1 is used whichever grid raised the event.
                dgResults1.BeginEdit(true);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Writes an edited grid row back to its hole. LABEL is copied as typed, and DIA is kept
        /// only when it is one of _RAM_GLOBALE.i_hole_sizes.
        /// </summary>
        private void dgResults_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Ignored while canUpdate is false, so cell changes made while the grids are
                // rebuilt are not written back.
                if (canUpdate == false) return;

                // Canale
                T_PipeTree tree = _RAM_CALCOLO.current_Tree;
                // The grid's Tag holds its detector index as text: 0 selects dgResults1 and any
                // other value dgResults2. A missing Tag throws and is logged by the outer catch.
                int index_dg = Convert.ToInt32((sender as DataGridView).Tag.ToString());

                tree.GET_Node_Preorder_List(null);


                if (index_dg == 0)
                {
                    // The row's hidden ID is matched against each hole's GUID text. If no hole
                    // matches, Find returns null and the next line throws into the outer catch.
                    T_Hole FoundNode = _RAM_CALCOLO.current_Tree.GET_Hole_Preorder_List().Find(x => x.ID.ToString() == dgResults1["ID", e.RowIndex].Value.ToString());

                    FoundNode.LABEL = dgResults1["LABEL", e.RowIndex].Value.ToString();

                    var prev_value = FoundNode.r_dia;
                    try
                    {
                        var cur_value = Convert.ToDouble(dgResults1["DIA", e.RowIndex].Value);
                        // Only listed sizes are accepted. With sizes 2, 2.5 and 3, a typed 2.5 is
                        // kept but 2.7 is replaced in the cell by the previous diameter. The text
                        // is parsed with the current culture, so its decimal separator decides
                        // whether it parses.
                        if (_RAM_GLOBALE.i_hole_sizes.Contains(cur_value))
                        {
                            prev_value = cur_value;
                        }
                        else
                        {
                            dgResults1["DIA", e.RowIndex].Value = prev_value;
                        }
                    }
                    catch (Exception ex1)
                    {
                        // Text that is not a number also restores the previous diameter in the
                        // cell.
                        dgResults1["DIA", e.RowIndex].Value = prev_value;
                        logger.Debug(ex1.Message);
                    }
                    // r_dia is written on both paths, either with the accepted size or with the
                    // unchanged previous one.
                    FoundNode.r_dia = prev_value;
                }
                else
                {
                    // The second grid goes through the same steps, reading its cells from
                    // dgResults2.
                    T_Hole FoundNode = _RAM_CALCOLO.current_Tree.GET_Hole_Preorder_List().Find(x => x.ID.ToString() == dgResults2["ID", e.RowIndex].Value.ToString());

                    FoundNode.LABEL = dgResults2["LABEL", e.RowIndex].Value.ToString();

                    var prev_value = FoundNode.r_dia;
                    try
                    {
                        var cur_value = Convert.ToDouble(dgResults2["DIA", e.RowIndex].Value);
                        if (_RAM_GLOBALE.i_hole_sizes.Contains(cur_value))
                        {
                            prev_value = cur_value;
                        }
                        else
                        {
                            dgResults2["DIA", e.RowIndex].Value = prev_value;
                        }
                    }
                    catch (Exception ex1)
                    {
                        dgResults2["DIA", e.RowIndex].Value = prev_value;
                        logger.Debug(ex1.Message);
                    }
                    FoundNode.r_dia = prev_value;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Routes edits of the sensor text boxes, chosen by each box's Tag, into current_Sensor.
        /// Empty text or a lone minus sign is skipped so a value can be typed in steps, and every
        /// case returns while canUpdate is false.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBox tb = (TextBox)sender;
                switch (tb.Tag.ToString())
                {
                    case "L-TEMP":
                        if (tb.Text == "" || tb.Text == "-") return;
                        if (!canUpdate) return;
                        // The temperature is parsed as a whole number; text such as 20.5 throws
                        // and is logged by the outer catch, leaving the old temperature.
                        _RAM_CALCOLO.current_Sensor.i_T_temperature = Convert.ToInt32(tb.Text);
                        break;

                    case "L-ALT":
                        if (tb.Text == "" || tb.Text == "-") return;
                        if (!canUpdate) return;
                        // The flag is cleared before txtHpa is written below, so a change event
                        // from that box returns at once instead of converting the pressure back
                        // into altitude.
                        canUpdate = false;
                        try
                        {
                            // Reads txtAlt rather than the sender, as an invariant-culture
                            // integer, and converts it to hPa. A failed parse is only logged, so
                            // the previous pressure is kept and shown again.
                            _RAM_CALCOLO.current_Sensor.i_Pa_pressure = PipeFunction.ConvertAltitudeToHPA(Convert.ToInt32(txtAlt.Text, CultureInfo.InvariantCulture)); ;
                        }
                        catch (Exception ex1)
                        {
                            logger.Warn(ex1.Message);
                        }
                        txtHpa.Text = _RAM_CALCOLO.current_Sensor.i_Pa_pressure.ToString(CultureInfo.InvariantCulture);
                        canUpdate = true;
                        break;

                    case "L-HPA":
                        if (tb.Text == "" || tb.Text == "-") return;
                        if (!canUpdate) return;
                        canUpdate = false;
                        // The finally restores canUpdate even when the parse throws; the exception
                        // then reaches the outer catch and the altitude box keeps its old text.
                        try
                        {
                            _RAM_CALCOLO.current_Sensor.i_Pa_pressure = Convert.ToDouble(txtHpa.Text, CultureInfo.InvariantCulture);
                            txtAlt.Text = PipeFunction.ConvertHPAToAltitude(_RAM_CALCOLO.current_Sensor.i_Pa_pressure).ToString(CultureInfo.InvariantCulture);
                        }
                        finally
                        {
                            canUpdate = true;
                        }
                        break;

                    case "L-DIA":
                        if (tb.Text == "" || tb.Text == "-") return;
                        if (!canUpdate) return;
                        canUpdate = false;
                        {
                            int diaValue;
                            try
                            {
                                // The diameter is taken from nudDia, not from the sender's text.
                                // Convert.ToInt32 rounds a decimal to the nearest integer with
                                // halves going to even, so 10.5 gives 10.
                                diaValue = Convert.ToInt32(nudDia.Value);
                            }
                            catch (Exception ex)
                            {
                                logger.Warn(ex.Message);
                                // On failure the current diameter is used, so the assignment below
                                // leaves i_current_DIA unchanged.
                                diaValue = _RAM_CALCOLO.current_Sensor.i_current_DIA;
                            }
                            _RAM_CALCOLO.current_Sensor.i_current_DIA = diaValue;
                        }
                        canUpdate = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
