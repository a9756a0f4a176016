/*
 * Builds and refreshes the designer's side lists and menus: the billing tree, the sensor-link and
 * hole-diameter drop-downs and the floor panel, each cleared and refilled from _RAM_GLOBALE and
 * _RAM_DESIGNER. It also exports the model to DWG or DXF through a save dialog, disabling the
 * other controls while the writer is started and re-enabling them after the call or when
 * model1_WorkFailed fires. Back and Forw step through the history file one JSON line at a time,
 * using _RAM_DESIGNER.h_index as the shared cursor, replace the current floor's r_Tree and redraw
 * with StructToForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using devDept.Eyeshot;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Entities;
using System.Globalization;
using PipeStudio;
using devDept.Graphics;
using devDept.Geometry;
using static PipeStudio.PipeEnum;
using devDept.CustomControls;
using NLog;

namespace PipeStudio
{
    public partial class ucDesigner : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Recursively copies the pipe graph into billingTree in preorder. A null parent puts the
        /// label at the tree root; otherwise it becomes a child of t_node. Each call's new TreeNode
        /// becomes the parent for that node's children. Errors are only logged, so a failure leaves
        /// the tree partly filled.
        /// </summary>
        private void TreePreorder(TreeNode t_node, T_PipeNode node)
        {
            try
            {
                if (node == null)
                    return;
                TreeNode n1;
                if (t_node == null)
                    n1 = billingTree.Nodes.Add(node.LABEL);
                else
                    n1 = t_node.Nodes.Add(node.LABEL);

                foreach (var child in node.next)
                {
                    if (node == null)
                        break;
                    TreePreorder(n1, child);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the drop-down with one item per sensor, each tagged with its sensor. It then
        /// appends a final item with a null Tag, so sensorLink_Click can tell the unlink choice
        /// apart from a sensor.
        /// </summary>
        private void RiempiSensorLinkList(ToolStripMenuItem link_menu)
        {
            try
            {
                link_menu.DropDownItems.Clear();
                ToolStripMenuItem menu;
                foreach (var item in _RAM_GLOBALE.Solution.Sensors)
                {
                    menu = new ToolStripMenuItem
                    {
                        Tag = item,
                        Text = item.s_label
                    };
                    menu.Click += sensorLink_Click;
                    link_menu.DropDownItems.Add(menu);
                }
                menu = new ToolStripMenuItem
                {
                    Tag = null,
                    Text = PipeFunction.GET_String("_NON ASSOCIATO")
                };
                menu.Click += sensorLink_Click;
                link_menu.DropDownItems.Add(menu);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the floor panel from the highest floor index down to 0, so with a flow layout
        /// the top floor is listed first. Empty slots in r_Floor are skipped. Only the item whose
        /// index equals floor_index is created as current.
        /// </summary>
        private void RiempiFloorList()
        {
            try
            {
                flpFloorList.Controls.Clear();
                for (int ii = PipeStatic.MAX_NUM_FLOOR - 1; ii >= 0; ii--)
                {
                    if (_RAM_GLOBALE.Solution.Design.r_Floor[ii] != null)
                    {
                        var x = new cfFloorItem(ii, ii == _RAM_DESIGNER.floor_index);
                        // Each item's events are routed back to this control's handlers for list
                        // refresh, floor switching and floor saving.
                        x.AggiornaListaFloor += (object sender, EventArgs args) => { updateFloorList(sender, args); };
                        x.AggiornaCurrentFloor += (object sender, EventArgs args) => { updateDesignerFloor(sender, args); };
                        x.SalvaCurrentFloor += (object sender, EventArgs args) => { saveDesignerFloor(sender, args); };

                        flpFloorList.Controls.Add(x);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Each menu item keeps the raw size in Tag. cmbHole_Opening converts that Tag back to an
        /// int to decide which sizes to enable.
        /// </summary>
        public void RiempiHoleDia()
        {
            try
            {
                tsmiHoles.DropDownItems.Clear();
                ToolStripMenuItem menu;
                foreach (var item in _RAM_GLOBALE.i_hole_sizes)
                {
                    menu = new ToolStripMenuItem
                    {
                        Tag = item,
                        Text = item.ToString() + PipeStatic.MeUnit.HDIA
                    };
                    menu.Click += holeDim_Click;
                    tsmiHoles.DropDownItems.Add(menu);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Only the direct children are toggled. The Model is skipped, presumably so it stays
        /// usable while an export runs.
        /// </summary>
        private void EnableControls(bool status)
        {
            //enable/disable controls except the selected Model
            foreach (Control ctrl in Controls)
                if (!(ctrl is Model)) ctrl.Enabled = status;
        }

        /// <summary>
        /// Both filters map to the same Autodesk writer. FilterIndex is 1-based, so 1 is DWG and 2
        /// is DXF, and the format follows the file name. The label layer is switched on before the
        /// dialog and switched off at the end whether or not the user confirms.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CAD drawings (*.dwg)|*.dwg" + "|Drawing Exchange Format (*.dxf)|*.dxf";
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;

            //Creo una lista con i layers visibili
            LayerKeyedCollection visible_layer = new LayerKeyedCollection();
            layersListView.Environment.Layers.TurnOn(PipeStatic.LAYER_LABEL);
            model1.Layers.ToList().FindAll(x => x.Visible).ForEach(x => visible_layer.Add(x));

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                EnableControls(false);

                // If the writer constructor throws, the error is shown and workUnitCAD stays null.
                // The guard below then skips StartWork.
                WriteFileAsync workUnitCAD = null;
                switch (sfd.FilterIndex)
                {
                    case 1:
                    case 2:
                        try
                        {
                            workUnitCAD = new WriteAutodesk(new WriteAutodeskParams(model1), sfd.FileName);
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message);
                            new FormDialogMessage(ex.Message, PipeEnum.AlertDialogType.ERROR).ShowDialog();
                        }

                        break;


                    default:
                        break;
                }
                try
                {
                    // If the writer failed to be created, workUnitCAD is null here and no work is
                    // started. Any exception from this call is logged and reported.
                    if (workUnitCAD != null)
                        model1.StartWork(workUnitCAD);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    new FormDialogMessage(ex.Message, PipeEnum.AlertDialogType.ERROR).ShowDialog();
                }

                // Controls are re-enabled as soon as StartWork returns. model1_WorkFailed
                // re-enables them again if the work later fails.
                EnableControls(true);
            }
            layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_LABEL);
        }

        /// <summary>
        /// An OutOfMemoryException gets a dedicated message about the 32-bit build. Any other
        /// failure shows its own message. In both cases the controls disabled by the export are
        /// re-enabled.
        /// </summary>
        private void model1_WorkFailed(object sender, WorkFailedEventArgs e)
        {
            if (e.Exception is OutOfMemoryException)
            {
                MessageBox.Show("This demo relies on OpenDesign libraries for DWG/DXF export and it is currently compiled against x86. " +
                                "Using the x64 version, this problem will disappear.",
                                "Out of Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                new FormDialogMessage(e.Exception.Message, PipeEnum.AlertDialogType.ERROR).ShowDialog();
            EnableControls(true);
        }
        /// <summary>
        /// Saves the flag both in memory and in the local settings file under section SETTINGS. The
        /// key is the checkbox Tag with underscores removed. The value is "1" when checked and "0"
        /// when not.
        /// </summary>
        private void cbElbow_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            _RAM_GLOBALE.i_elbow = cb.Checked;
            IniParser ini = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);

            ini.AddSetting("SETTINGS", cb.Tag.ToString().Replace("_", ""), Convert.ToInt32(cb.Checked).ToString());
            ini.SaveSettings();

        }

        /// <summary>
        /// After each call, h_index points at the history line that was just loaded. A later Forw
        /// therefore resumes from the next line.
        /// </summary>
        public void Back()
        {
            try
            {
                string[] lines = File.ReadAllLines(PipeStatic.FILE_LOCAL_HISTORY);

                // If h_index sits one past the last line, it is pulled back first. Example: with 5
                // lines and h_index 5 it becomes 4, lines[3] is loaded and h_index ends at 3. The
                // next Back loads lines[2].
                if (_RAM_DESIGNER.h_index == lines.Length)
                {
                    _RAM_DESIGNER.h_index--;
                }

                // Each history line is one JSON-serialised tree with embedded type names. MaxDepth
                // is raised so deeply nested pipe trees still deserialize. With h_index 0 the
                // index is -1; the resulting exception is caught and only logged.
                _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree = (List<T_PipeTree>)JsonConvert.DeserializeObject(lines[_RAM_DESIGNER.h_index - 1], new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = CultureInfo.InvariantCulture,
                    MaxDepth = 2048
                });

                if (_RAM_DESIGNER.h_index != 0)
                {
                    _RAM_DESIGNER.h_index--;
                }

                StructToForm(null);
            }
            catch (Exception ex)
            {

                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Advances h_index and loads that entry, the one after the state Back left on screen. Once
        /// the last line is reached nothing is loaded, but the form is still refreshed.
        /// </summary>
        public void Forw()
        {
            try
            {
                string[] lines = File.ReadAllLines(PipeStatic.FILE_LOCAL_HISTORY);

                // The pre-increment moves the cursor before reading. Example: with 5 lines and
                // h_index 3, lines[4] is loaded and h_index becomes 4. At 4, 5 < 5 fails and
                // nothing loads.
                if (_RAM_DESIGNER.h_index + 1 < lines.Count())
                {
                    _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree = (List<T_PipeTree>)JsonConvert.DeserializeObject(lines[++_RAM_DESIGNER.h_index], new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.All,
                        Culture = CultureInfo.InvariantCulture,
                        MaxDepth = 2048
                    });
                }

                StructToForm(null);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }







        /// <summary>
        /// Only a selected T_Hole changes the menu. For a flex cap, only sizes of 8 or less stay
        /// enabled, so a Tag of 10 is greyed out. Other hole types get every size. A Tag that fails
        /// to convert is logged at debug level.
        /// </summary>
        private void cmbHole_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (model1.selectedNode != null && model1.selectedNode is T_Hole)
                {
                    try
                    {
                        foreach (ToolStripItem item in tsmiHoles.DropDownItems)
                        {
                            item.Enabled = (model1.selectedNode.TYPE == NodeType.N_FLEX_CAP) ? (Convert.ToInt32(item.Tag) <= 8) : true;
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Debug(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Disposes designer-created components only when called from Dispose(), not from the
        /// finalizer. It then lets the base class release the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
