/*
 * Event handlers for the pipe designer control turn menu clicks, buttons, keys and sliders into
 * edits on the selected node of `model1` and on the shared `_RAM_DESIGNER` / `_RAM_GLOBALE` state.
 * Most edits end with `StructToForm` or `SET_Order` so the view and tree order follow the change.
 * `openMenu` prepares and shows the context menu for the node type. The later click handlers read
 * the node from `model1.selectedNode`, so the selection must stay the same between opening a menu
 * and clicking one of its items. Keyboard input builds a numeric dimension in `inputDim`, and a
 * warning panel and a billing tree are rebuilt from the floor data on request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using static PipeStudio.PipeEnum;
using System.Data.SQLite;
using System.Management.Instrumentation;

using System.Linq;
using Label = System.Windows.Forms.Label;
using System.Security.Cryptography;
using devDept.Eyeshot.Labels;
using Point = System.Drawing.Point;
using MetroFramework.Controls;

namespace PipeStudio
{
    public partial class ucDesigner
    {
        #region form

        
        /// <summary>
        /// Links the selected sensor node to the `R_Sensor` carried in the clicked item's `Tag`.
        /// The `R_Sensor` found by the node's ID is unlinked first, by setting its `i_tree_id` to
        /// `Guid.Empty`, and then the chosen one is linked. If the same sensor is picked again, it
        /// is cleared and then linked back.
        /// </summary>
        void sensorLink_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsm = (ToolStripMenuItem)sender;

                if (model1.selectedNode != null)
                    if (model1.selectedNode as T_SensorMachine != null)
                    {
                        try
                        {
                            T_SensorMachine n = (T_SensorMachine)model1.selectedNode;
                            R_Sensor s = _RAM_GLOBALE.GET_Sensor_by_GUID(n.ID);
                            if (s != null)
                            {
                                s.i_tree_id = System.Guid.Empty;
                            }

                            // A null `Tag` means "unassigned". In that case no sensor gets the
                            // node ID and the node label falls back to the unassigned text.
                            R_Sensor rs = (R_Sensor)tsm.Tag;
                            if (rs != null)
                            {
                                rs.i_tree_id = n.ID;

                                n.LABEL = rs.s_label;
                               
                            }
                            else
                            {
                                n.LABEL = PipeFunction.GET_String("_TalmenexSensor_FA100_unasigned");    
                            }
                            StructToForm(null);
                        }
                        catch (Exception E) { logger.Debug(E.Message); }
                    }
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Sets the selected hole's diameter from the size stored in the clicked menu item's `Tag`.
        /// For test holes, it then keeps the node type in step with that size.
        /// </summary>
        void holeDim_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsm = (ToolStripMenuItem)sender;

                if (model1.selectedNode != null)
                {
                    
                    if (model1.selectedNode as T_Hole != null)
                    {
                        try
                        {
                            T_Hole h = (T_Hole)model1.selectedNode;
                            double dim = Convert.ToDouble(tsm.Tag);
                            h.r_dia = dim;

                            //verifico se il tappo di collaudo è cambiato 
                            if (h.i_is_test)
                            {
                                // Picking a size other than `TEST_CAP_SIZE` turns a test cap into
                                // an end cap. The second check then sees an end cap whose size
                                // differs from `TEST_CAP_SIZE`, so it does not flip it back.
                                // Picking `TEST_CAP_SIZE` on an end cap turns it into a test cap.
                                if (h.TYPE == NodeType.N_TEST_CAP && h.r_dia != PipeStatic.TEST_CAP_SIZE)
                                    h.TYPE = NodeType.N_END_CAP;
                                if (h.TYPE == NodeType.N_END_CAP && h.r_dia == PipeStatic.TEST_CAP_SIZE)
                                    h.TYPE = NodeType.N_TEST_CAP;



                            }
                            StructToForm(h);
                        }

                        catch (Exception E) { logger.Debug(E.Message); }
                    }
                }

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }

        }

        /// <summary>
        /// Sets the selected filter's fixed pressure drop from the settings file. The cartridge
        /// number in the item's `Tag` picks the key: tag 2 reads `FABS2` from the `FILTER` section.
        /// </summary>
        void filterDim_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsm = (ToolStripMenuItem)sender;

                if (model1.selectedNode != null)
                {
                    
                    if (model1.selectedNode as T_HeadLosses != null)
                    {
                        try
                        {
                            T_HeadLosses h = (T_HeadLosses)model1.selectedNode;
                            int dim = Convert.ToInt32(tsm.Tag) ;

                            h.FIX_DP = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", string.Format("FABS{0}", dim));

                            // The recalculation warning is shown after the value changes, and its
                            // dialog result is not used.
                            FormDialogMessage form = new FormDialogMessage(PipeFunction.GET_String("_Warning: it is necessary to recalculate the pipe flow rates."), AlertDialogType.ASK);
                            form.ShowDialog();

                            StructToForm(h);
                        }

                        catch (Exception E) { logger.Debug(E.Message); }
                    }
                }

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }

        }


        /// <summary>
        /// Builds a numeric dimension in `inputDim` one key at a time. Enter runs the current model
        /// action and Escape cancels it.
        /// </summary>
        private void numInput_KeyPress(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {

                // `zero` is true for empty text or text that parses to 0. Text such as "-" fails
                // to parse, the exception is logged, and `zero` stays false, so a digit typed
                // after the minus is appended: "-" then 5 gives "-5".
                bool zero = false;
                try
                {
                    zero = (inputDim.Text == "" || Convert.ToInt32(inputDim.Text) == 0);
                }
                catch (Exception E) { logger.Debug(E.Message); }

                if (e.KeyCode == Keys.Subtract)
                {
                    // A minus is accepted only when the field is empty or zero. For "12", Subtract
                    // changes nothing.
                    if (zero) inputDim.Text = "-";
                    return;
                }

                if (e.KeyCode == Keys.Enter)
                {
                    Point tmp = Point.Empty;
                    // An empty point is passed to `DoAction`. The plane is built from
                    // `model1.start` and is vertical only for `ADD_V_PIPE` and `ADD_V_T`.
                    model1.DoAction(tmp, model1.GeneratePlanXY(model1.start, model1.currentAction == Actions.ADD_V_PIPE || model1.currentAction == Actions.ADD_V_T), true);
                }
                if (e.KeyCode == Keys.Escape)
                {
                    model1.NoAction();
                }

                // These three key values re-enable clicking in the model, pairing with
                // `model1_KeyDown`, which disables it on the same values.
                if (e.KeyValue == Convert.ToInt32(18) || e.KeyValue == Convert.ToInt32(16) || e.KeyValue == Convert.ToInt32(17))
                    model1.disableClick = false;



                if (e.KeyCode == Keys.Back)
                {
                    if (inputDim.Text.Length > 0) inputDim.Text = inputDim.Text.Substring(0, inputDim.Text.Length - 1);
                    return;
                }

                if (PipeStatic.NumericKeys.ContainsKey(e.KeyCode))
                {
                    // The key is marked handled and the digit is appended by hand. A field holding
                    // "0" is cleared first, so pressing 7 gives "7" rather than "07".
                    e.Handled = true;
                 
                    int valueToAdd = PipeStatic.NumericKeys[e.KeyCode];
                    if (zero) inputDim.Text = "";
                    inputDim.Text = inputDim.Text + valueToAdd.ToString();



                }
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void inputDim_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Every text change is pushed into `_RAM_DESIGNER` so the designer state follows
                // the field.
                _RAM_DESIGNER.SET_inputDimText(inputDim.Text);
                inputDim.Refresh();

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// A null text clears the tips of the `ToolTip` currently in `tip`. Any other text puts a
        /// new `ToolTip` into `tip` and binds it to `model1`.
        /// </summary>
        private void mostra_tips(string text)
        {
            try
            {
                if (text == null)
                {
                    tip.RemoveAll();
                    return;
                }
                // Create the ToolTip and associate with the Form container.
                tip = new ToolTip();
                tip.SetToolTip(model1, text);


            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }
     
        private void openMenu(Point p, NodeType type)
        {
            // The click point arrives in `model1` coordinates. The menus are shown relative to
            // this control, so the point is converted through screen coordinates.
            p = PointToClient(model1.PointToScreen(p));
            try
            {
                switch (type)
                {
                    case NodeType.N_SENSOR:
                        T_SensorMachine s = null;
                        if (model1.selectedNode as T_SensorMachine != null)
                        {
                            try
                            {
                                s = (T_SensorMachine)model1.selectedNode;

                                bool f = false;
                                // The item below is enabled only when every `next` slot of the
                                // sensor is null.
                                for (int i = 0; i < s.next.Length; i++)
                                {
                                    if (s.next[i] != null)
                                    {
                                        f = true;
                                        break;
                                    }
                                }
                                toolStripMenuItem16.Enabled = !f;  // il sensore diventa di ritorno 

                            }
                            catch (Exception E) { logger.Debug(E.Message); }

                            // The label is reset to unassigned, then replaced by the label of the
                            // `R_Sensor` whose `i_tree_id` matches this node. That item is checked
                            // and all others are unchecked. If several match, the last one wins.
                            s.LABEL = PipeFunction.GET_String("_TalmenexSensor_FA100_unasigned");
    
                            foreach (ToolStripMenuItem ts in toolButtonMenuSettings.DropDownItems)
                            {
                                R_Sensor rs = (R_Sensor)ts.Tag;

                                if (rs != null && rs.i_tree_id == s.ID)
                                {
                                    ts.Checked = true;
                                    s.LABEL = rs.s_label;
                                    continue;
                                }

                                ts.Checked = false;

                            }

                            cbmSensor.Show(this, p);
                        }
                        break;

                    case NodeType.N_PIPE:
                        // The menu is shown before its items are adjusted. Adding a T and the
                        // cover-area item are offered only on PVC pipes, and adding holes only
                        // when `GetMaxHoleCount` is above zero.
                        cmbPipe.Show(this, p);
                        if (model1.selectedNode as T_Pipe != null)
                        {
                            try
                            {
                                T_Pipe pipe = (T_Pipe)model1.selectedNode;
                                aggiungiTToolStripMenuItem.Enabled = pipe.TYPE == NodeType.N_PVC_PIPE;
                                tsmiCoverArea.Visible = pipe.TYPE == NodeType.N_PVC_PIPE;
                                tsmiCoverArea.Enabled = pipe.TYPE == NodeType.N_PVC_PIPE;

                                int holeLimit = model1.GetMaxHoleCount(pipe);
                                tsmiAddHoles.Visible = holeLimit > 0;
                                tsmiAddHoles.Enabled = holeLimit > 0;
                            }
                            catch (Exception E) { logger.Debug(E.Message); }
                        }
                        break;
                    case NodeType.N_FITTING_T:
                    case NodeType.N_TRAP:
                        // T-fittings and traps share one menu. Move and make-elbow apply only to
                        // T-fittings, and make-elbow also needs a current tree that accepts the
                        // conversion.
                        tsmiMove.Enabled = (type == NodeType.N_FITTING_T);
                        tsmiMakeElbow.Visible = (type == NodeType.N_FITTING_T);
                        tsmiMakeElbow.Enabled = (type == NodeType.N_FITTING_T && _RAM_DESIGNER.current_tree != null && _RAM_DESIGNER.current_tree.CAN_Fitting_To_Elbow(model1.selectedNode));
                        cmbFit.Show(this, p);
                        break;
                    case NodeType.N_ELBOW:
                        cmbElbow.Show(this, p);
                        break;

                    case NodeType.N_HOLE:
                        T_Hole h = null;
                        if (model1.selectedNode as T_Hole != null)
                        {
                            try
                            {
                                h = (T_Hole)model1.selectedNode;

                            }
                            catch (Exception E) { logger.Debug(E.Message); }

                            foreach (ToolStripMenuItem ts in tsmiHoles.DropDownItems)
                            {
                                // Each size item is checked when its `Tag` equals the hole
                                // diameter exactly, compared as doubles.
                                ts.Checked = Convert.ToDouble(ts.Tag) == h.r_dia;
                            }
                            tsmiTest.Checked = ((T_Hole)model1.selectedNode).i_is_test;
                            // Holes that are end caps or test caps cannot be moved.
                            tsmMoveHole.Enabled = (h.TYPE != NodeType.N_END_CAP && h.TYPE != NodeType.N_TEST_CAP);

                        }
                        cmbHole.Show(this, p);
                        break;

                    case NodeType.N_FILTER:
                        T_HeadLosses lp = null;
                        if (model1.selectedNode as T_HeadLosses != null)
                        {
                            try
                            {
                                lp = (T_HeadLosses)model1.selectedNode;

                            }
                            catch (Exception E) { logger.Debug(E.Message); }

                            foreach (ToolStripMenuItem ts in cartridgeToolStripMenuItem.DropDownItems)
                            {
                                int dim = Convert.ToInt32(ts.Tag);

                                // An item is checked when the settings value for its cartridge
                                // number equals the filter's current `FIX_DP`, the same lookup
                                // `filterDim_Click` uses to set it.
                                ts.Checked = (PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", string.Format("FABS{0}", dim)) == lp.FIX_DP);
                            }
                        }
                        cmbFilter.Show(this, p);
                        break;


                }

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void updateFloorList(object sender, EventArgs e)
        {
            try
            {
                RiempiFloorList();
            }

            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Reloads the floor list, refreshes the form with no node, and resets the tree shown in
        /// the model.
        /// </summary>
        private void updateDesignerFloor(object sender, EventArgs e)
        {
            try
            {
                RiempiFloorList();
                StructToForm(null);
                model1.ResetTree();
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }

        }

        private void saveDesignerFloor(object sender, EventArgs e)
        {
            try
            {
                FormToStruct();
            }

            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Dispatches a node context-menu command by the clicked item's string `Tag`. Cases that
        /// `break` fall through to a shared reorder and form refresh. The `_COVER_*` cases,
        /// `_ADDH`, a failed `_MAKEELBOW` and unknown tags return and skip that step.
        /// </summary>
        private void cmbNode_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                (sender as ToolStripDropDown)?.Close(ToolStripDropDownCloseReason.ItemClicked);

                // The drop-down is closed before any command runs.
                string tag = (string)e.ClickedItem.Tag;
                switch (tag)
                {
                    case "_DELETE":

                        _RAM_DESIGNER.current_tree.SET_Delete_Node(model1.selectedNode);
                        model1.SnapTree();
                        break;

                    case "_TEST":
                        if (model1.selectedNode as T_Hole != null)
                        {
                            ((T_Hole)model1.selectedNode).i_is_test = !((T_Hole)model1.selectedNode).i_is_test;


                            //verifico se il tappo di collaudo è cambiato 
                            if (model1.selectedNode.TYPE == NodeType.N_END_CAP && ((T_Hole)model1.selectedNode).i_is_test)
                            {
                                ((T_Hole)model1.selectedNode).r_dia = PipeStatic.TEST_CAP_SIZE;
                                // Turning test on for an end cap also sets its diameter to
                                // `TEST_CAP_SIZE`. Turning test off for a test cap changes only
                                // the type and keeps the diameter.
                                model1.selectedNode.TYPE = NodeType.N_TEST_CAP;
                            }
                            else if (model1.selectedNode.TYPE == NodeType.N_TEST_CAP && !((T_Hole)model1.selectedNode).i_is_test)
                            {
                                model1.selectedNode.TYPE = NodeType.N_END_CAP;
                            }

                            FormDialogMessage form = new FormDialogMessage(PipeFunction.GET_String("_Warning: it is necessary to recalculate the pipe flow rates."), AlertDialogType.ASK);
                            form.ShowDialog();
                            StructToForm((T_Hole)model1.selectedNode);
                        }
                        break;

                    case "_MOVE":
                        // `MoveNode` receives the node before `SET_Delete_Node` removes it from
                        // the current tree.
                        model1.MoveNode(model1.selectedNode);
                        _RAM_DESIGNER.current_tree.SET_Delete_Node(model1.selectedNode);
                        break;

                    case "_COPY":
                        model1.CopyNode(model1.selectedNode);
                        break;

                    case "_MAKET":
                        _RAM_DESIGNER.current_tree.SET_Elbow_To_Fitting(model1.selectedNode);
                        model1.SnapTree();
                        break;

                    case "_ADDT":
                        // `_ADDT` has no action of its own but still reaches the shared reorder
                        // and refresh.
                        break;

                    case "_ORDER":

                        _RAM_DESIGNER.current_tree.SET_Order();

                        break;

                    case "_INFO":

                        FormDialogInfo info_form = new FormDialogInfo(_RAM_DESIGNER.current_tree, model1.selectedNode);
                        info_form.ShowDialog();



                        break;
                    case "_STRETCH":
                        SET_PipeSize();
                        break;


                    case "_VIEW":

                        _RAM_GLOBALE.Solution.Design.SET_Tree_Visibility(true, true, null);

                        break;

                    case "_HIDE":

                        _RAM_GLOBALE.Solution.Design.SET_Tree_Visibility(false, false, null);
                        break;

                    case "_HIDEOTH":

                        _RAM_GLOBALE.Solution.Design.SET_Tree_Visibility(true, false, null);
                        break;

                    case "_HIDEP":

                        _RAM_GLOBALE.Solution.Design.SET_Tree_Visibility(false, false, model1.selectedNode);
                        break;

                    case "_HIDEALLP":

                        _RAM_GLOBALE.Solution.Design.SET_Tree_Visibility(true, false, model1.selectedNode);
                        break;

                    case "_CHANGE":
                        SET_XChange(_RAM_DESIGNER.current_tree);
                        break;

                    case "_COVER_HOLE":
                    case "_COVER_CAPILLARY":
                        ExeCMD(tag);
                        return;
                    case "_ADDH":
                        if (!(model1.selectedNode is T_Pipe pipe_selected))
                            return;

                        if (model1.GetMaxHoleCount(pipe_selected) <= 0)
                            return;

                        // The dialog receives lengths scaled by 100 and rounded to integers. For
                        // example, `flex_size` 1.5 becomes 150, and `i_zone_dia` 10 gives radius
                        // 5.0, which becomes 500.
                        double zone_radious = ((double)_RAM_GLOBALE.i_zone_dia / 2.0);
                        FormDialogHoles hole_form = new FormDialogHoles(
                            PipeFunction.GET_String("_Automatic hole placement on the selected pipe section."),
                            Convert.ToInt32(_RAM_DESIGNER.flex_size * 100),
                            Convert.ToInt32(pipe_selected.GET_NODE_LENGTH(0) * 100),
                            Convert.ToInt32(zone_radious * 100));

                        if (hole_form.ShowDialog() != DialogResult.OK)
                            return;

                        bool placed = false;
                        // A capillary choice updates `flex_size` before placement, so the new
                        // length is used here and stays as the default for the next dialog.
                        if (hole_form.ResultInsertType == HoleInsertType.Capillary)
                            _RAM_DESIGNER.flex_size = hole_form.ResultCapillaryLengthM;

                        if (hole_form.ResultMode == HoleDialogMode.ByNumber)
                            placed = model1.AddHolesByCount(pipe_selected, hole_form.ResultHoleCount, hole_form.ResultNumberLayout, hole_form.ResultInsertType);
                        else
                            placed = model1.AddHolesByDistance(pipe_selected, hole_form.ResultDistanceM, hole_form.ResultDistanceAlign, hole_form.ResultInsertType);

                        if (!placed)
                        {
                            FormDialogMessage warning_form = new FormDialogMessage(PipeFunction.GET_String("_Unable to add holes on this pipe."), AlertDialogType.ASK);
                            warning_form.ShowDialog();
                        }
                        return;

                    case "_MAKEELBOW":
                        // When the conversion is refused, a message is shown and the method
                        // returns without snapping or reordering.
                        if (!_RAM_DESIGNER.current_tree.SET_Fitting_To_Elbow(model1.selectedNode))
                        {
                            FormDialogMessage elbow_form = new FormDialogMessage(PipeFunction.GET_String("_The T-fitting can be transformed into an elbow only if it has a single active branch and is not straight."), AlertDialogType.ASK);
                            elbow_form.ShowDialog();
                            return;
                        }
                        model1.SnapTree();
                        break;

                    default:
                        return;
                }

                _RAM_DESIGNER.current_tree.SET_Order();
                StructToForm(null);
            }

            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Rotates the selected sensor in the tree of the current floor that contains it. That tree
        /// also becomes `_RAM_DESIGNER.current_tree`.
        /// </summary>
        private void cmbRotate_ItemClicked(object sender, EventArgs e)
        {
            try
            {

                ToolStripMenuItem tsm = (ToolStripMenuItem)sender;


                string tag = (string)tsm.Tag;
                _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(model1.selectedNode.ID, false);
                if (_RAM_DESIGNER.current_tree == null) return;

                Directions dire = Directions.EAST;
                // Tags map to directions: `_0` is EAST, `_90` is SOUTH, `_180` is WEST and `_270`
                // is NORTH. Any other tag keeps the EAST default.
                switch (tag)
                {

                    case ("_0"):

                        dire = Directions.EAST;
                        break;

                    case ("_90"):

                        dire = Directions.SOUTH;
                        break;

                    case ("_180"):

                        dire = Directions.WEST;
                        break;

                    case ("_270"):

                        dire = Directions.NORTH;
                        break;
                }
                _RAM_DESIGNER.current_tree.SET_Rotate_Sensor(model1.selectedNode, dire);
                StructToForm(null);

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }

        }


        /// <summary>
        /// Saves a checkbox option to the local settings and rebuilds the model layers. The `_FREE`
        /// box also sets `free_move` to the opposite of its checked state.
        /// </summary>
        private void checkHide_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CheckBox cb = (CheckBox)sender;
                if (cb.Tag is string && (string)cb.Tag == "_FREE")
                {
                    model1.free_move = !cb.Checked;

                }

                IniParser iniParser = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                // The key is the tag without underscores and the value is 1 or 0, so a checked
                // `_FREE` box stores `FREE=1`.
                iniParser.AddSetting("SETTINGS", cb.Tag.ToString().Replace("_", ""), Convert.ToInt32(cb.Checked).ToString());
                iniParser.SaveSettings();

                // Layers are rebuilt after saving, and the layer list view's bounding box is
                // updated before it is redrawn.
                AddLayersToModel();
                layersListView.Environment.UpdateBoundingBox();
                layersListView.Environment.Invalidate();

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void btnRoof_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                btnRoof.BackgroundImage = Properties.Resources.plan_add;
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void btnRoof_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                btnRoof.BackgroundImage = Properties.Resources.designer_roof;
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void btnRoof_Click(object sender, EventArgs e)
        {
            try
            {
                _RAM_GLOBALE.Solution.Design.SET_New_Floor();
                RiempiFloorList();
            }

            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            try
            {


                pnlLeft.Visible = !pnlLeft.Visible;
                // The left button shows `button_menu` while the panel is hidden. The right button
                // below uses the opposite mapping.
                btnMenu.BackgroundImage = !pnlLeft.Visible? Properties.Resources.button_menu: Properties.Resources.button_menu_R;

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }
        private void btnMenuRight_Click(object sender, EventArgs e)
        {
            try
            {
                pnlRight.Visible = !pnlRight.Visible;
                btnMenuRight.BackgroundImage = pnlRight.Visible? Properties.Resources.button_menu: Properties.Resources.button_menu_R;

            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Clears the dimension input, runs the command named by the button's `Tag`, then gives
        /// focus back to `model1` so key handling continues there.
        /// </summary>
        private void btnComand_Click(object sender, EventArgs e)
        {
            try
            {
                Button b = (Button)sender;
                SetInputDim(0, "");
                ExeCMD(b.Tag.ToString());
                model1.Focus();
            }

            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Only holes are renamed. Cancelling the dialog keeps the old label, but the model is
        /// still refreshed.
        /// </summary>
        private void tsmiRename_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsm = (ToolStripMenuItem)sender;

                if (model1.selectedNode != null)
                {

                    if (model1.selectedNode as T_Hole != null)
                    {
                        try
                        {
                            T_Hole h = (T_Hole)model1.selectedNode;
                            FormDialogStringa form = new FormDialogStringa(PipeFunction.GET_String("_New Name"), h.LABEL);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                h.LABEL = form.return_string;
                            }
                            model1.StructToForm(null);
                        }
                        catch (Exception E) { logger.Debug(E.Message); }
                    }
                }
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }
        #endregion

        #region Eyeshot Designer


        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Switches the first viewport between orthographic and perspective, refits its near
            // and far planes for the new projection, and saves the choice under the tag key
            // without underscores.
            model1.Viewports[0].Camera.ProjectionMode = cb.Checked ? devDept.Graphics.projectionType.Orthographic : devDept.Graphics.projectionType.Perspective;
            model1.Viewports[0].AdjustNearAndFarPlanes();
            IniParser iniParser = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
            iniParser.AddSetting("SETTINGS", cb.Tag.ToString().Replace("_", ""), Convert.ToInt32(cb.Checked).ToString());
            iniParser.SaveSettings();
        }

        private void model1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Disables clicking in the model while one of these three key values is down.
            // `numInput_KeyPress` re-enables it on the same values.
            if (e.KeyValue == Convert.ToInt32(18) || e.KeyValue == Convert.ToInt32(16) || e.KeyValue == Convert.ToInt32(17))
                model1.disableClick = true;
        }

        private void tbFontSize_Scroll(object sender, EventArgs e)
        {
            MetroTrackBar tb = (MetroTrackBar)sender;
            _RAM_DESIGNER.font_size = tb.Value;
            model1.SET_Label();
        }
        private void tbRotation_Scroll(object sender, EventArgs e)
        {
            // The discard only casts the sender, so any sender other than a `MetroTrackBar` throws
            // before the refresh.
            _ = (MetroTrackBar)sender;
            model1.StructToForm(null);
        }
        private void infoToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the billing tree from every tree root on the current floor. With floor index -1
        /// the tree is left empty and the update event is not raised.
        /// </summary>
        private void UpdateBillingTree()
        {
            try
            {
                billingTree.Nodes.Clear();

                if (_RAM_DESIGNER.floor_index == -1)
                    return;

                foreach (T_PipeTree t in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree)
                {
                    T_PipeNode nd = t.root;
                    if (nd != null) TreePreorder(null, nd);

                }

                // Scrive il conteggio dei fori nei rivelatori del sensore dell'albero corrente
                if (_RAM_DESIGNER.current_tree != null && _RAM_DESIGNER.current_tree.root != null)
                {
                    // The current tree's root is taken to be a sensor. Detector slot k is paired
                    // with branch `next[k]`, and only detectors with `i_copyHoleFromDesign` set
                    // get the hole count of their branch.
                    T_SensorMachine sen = (T_SensorMachine)_RAM_DESIGNER.current_tree.root;
                    R_Sensor rsen = _RAM_GLOBALE.GET_Sensor_by_GUID(sen.ID);
                    if (rsen != null)
                    {
                        for (int k = 0; k < rsen.i_detectors.Length; k++)
                        {
                            if (rsen.i_detectors[k] != null && sen.next[k] != null)
                            {

                                if (rsen.i_detectors[k].i_copyHoleFromDesign)
                                {
                                    rsen.i_detectors[k].s_holes = _RAM_DESIGNER.current_tree.GET_Hole_Number(sen.next[k]);
                                }
                            }
                        }
                    }


                }

                billingTree.ExpandAll();

                AggiornaInterfacciaDesigner.Invoke(this, _RAM_DESIGNER.floor_index, new EventArgs());
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        /// <summary>
        /// Sets the warning title text and a top-down, non-wrapping layout, and hides the title,
        /// panel and list. `RenderWarningSection` calls it first and then shows the section only
        /// when there are warnings.
        /// </summary>
        private void EnsureWarningControls()
        {
            try
            {
                label5.Text = PipeFunction.GET_String("_WARNING");

                flpWarning.FlowDirection = FlowDirection.TopDown;
                flpWarning.WrapContents = false;
                flpWarning.Visible = false;
                panel6.Visible = false;
                label5.Visible = false;
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private void RenderWarningSection(IReadOnlyList<string> warnings)
        {
            try
            {
                EnsureWarningControls();
                flpWarning.SuspendLayout();
                flpWarning.Controls.Clear();

                // Null or empty input hides the section. Both return paths resume the layout
                // suspended above.
                bool show_warnings = warnings != null && warnings.Count > 0;
                panel6.Visible = show_warnings;
                label5.Visible = show_warnings;
                flpWarning.Visible = show_warnings;

                if (!show_warnings)
                {
                    flpWarning.ResumeLayout();
                    return;
                }

                foreach (string warning in warnings)
                    flpWarning.Controls.Add(CreateWarningItem(warning));

                flpWarning.ResumeLayout();
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }

        private Control CreateWarningItem(string text)
        {
            // Items are kept narrow enough to avoid a horizontal scrollbar, with a floor of 120. A
            // client width of 300 with a 17-pixel scrollbar gives 279; a width of 100 gives 120.
            int item_width = Math.Max(120, flpWarning.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4);

            // With `AutoSize` on, the maximum height of 0 leaves height free while the width limit
            // makes long text wrap.
            return new Label
            {
                AutoSize = true,
                MaximumSize = new Size(item_width, 0),
                BackColor = Color.WhiteSmoke,
                ForeColor = Color.DimGray,
                Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0),
                Margin = new Padding(0, 0, 0, 8),
                Text = text
            };
        }
        #endregion

    }
}
