/*
 * Manages the designer control's layer setup and layer visibility, and adds floor-plan scale
 * calibration, swapping the two branches of a tree's root, pipe length editing, screenshots and a
 * Word report built with Spire.Doc. Most methods work on the current floor, which is chosen by
 * `_RAM_DESIGNER.floor_index` inside `_RAM_GLOBALE.Solution.Design.r_Floor`, and on the shared
 * `model1` scene. Imported CAD layers carry an internal prefixed name in the model, while the
 * floor stores the user-facing names and their visibility. The layer dialog is modeless and is
 * tracked in the `layerDialog` field. It pushes visibility changes back through
 * `PreviewImportedLayerVisibility`, which saves them on the floor and reapplies them to the model.
 * Each method catches its own exceptions and logs them rather than passing them on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NLog;
using devDept.CustomControls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;

namespace PipeStudio
{
    public partial class ucDesigner : UserControl
    {
        /// <summary>
        /// Creates the designer's own layers the first time, then turns layers, the grid and label
        /// views on or off to match the state of each toolbar checkbox, and finally refreshes the
        /// labels.
        /// </summary>
        private void AddLayersToModel()
        {
            try
            {
                // A count of exactly one is taken as a fresh model holding only its default layer,
                // so the fixed layers are added once and not duplicated on later calls.
                if (this.model1.Layers.Count == 1)
                {
                    // All fixed layers start with the same color. The label layer is added last
                    // and switched off at once, so labels stay hidden until a checkbox below turns
                    // them on.
                    this.model1.Layers.Add(PipeStatic.LAYER_SENSOR, System.Drawing.Color.CornflowerBlue);
                    this.model1.Layers.Add(PipeStatic.LAYER_STRUCT, System.Drawing.Color.CornflowerBlue);
                    this.model1.Layers.Add(PipeStatic.LAYER_HOLE, System.Drawing.Color.CornflowerBlue);
                    this.model1.Layers.Add(PipeStatic.LAYER_ZONE, System.Drawing.Color.CornflowerBlue);
                    this.model1.Layers.Add(PipeStatic.LAYER_2D_EDITOR, System.Drawing.Color.CornflowerBlue);
                    this.model1.Layers.Add(PipeStatic.LAYER_FRAME, System.Drawing.Color.CornflowerBlue);
                    this.model1.Layers.Add(PipeStatic.LAYER_LABEL, System.Drawing.Color.CornflowerBlue);
                    this.layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_LABEL);
                }
                // Only these checkboxes are looked at. The switch runs on each one's Tag, so a
                // checkbox whose Tag matches no case is skipped.
                List<CheckBox> allcb = new List<CheckBox>() { this.cb3D, this.cbElbow, this.cbHole, this.cbZone, this.cbDWG, this.cbGrid, this.cbLabel, this.cbIndex, this.cbLen, this.cbDia, this.cbLayout };
                foreach (CheckBox cb in allcb)
                {
                    // The Tag is cast directly to string, so each checkbox is expected to carry a
                    // string Tag or null.
                    switch ((string)cb.Tag)
                    {
                        case "_HOLE":
                            if (cb.Checked)
                                this.layersListView.Environment.Layers.TurnOn(PipeStatic.LAYER_HOLE);
                            else
                                this.layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_HOLE);
                            break;
                        case "_DWG":
                            // Imported plan visibility depends on per-floor settings as well as
                            // this checkbox, so it is handed to the shared routine instead of
                            // toggling one layer.
                            this.ApplyCurrentFloorImportedLayerVisibility();
                            break;
                        case "_GRID":
                            // The grid checkbox also switches the viewport's top background color
                            // between dim gray and white.
                            this.model1.Viewports[0].Grids[0].Visible = cb.Checked;
                            this.model1.Viewports[0].Background.TopColor = cb.Checked ? System.Drawing.Color.DimGray : System.Drawing.Color.White;
                            break;
                        case "_ZONE":
                            if (cb.Checked)
                                this.layersListView.Environment.Layers.TurnOn(PipeStatic.LAYER_ZONE);
                            else
                                this.layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_ZONE);
                            break;
                        case "_LABEL":
                            // The label, index, length and diameter toggles write into the model's
                            // `viewLayer` map instead of switching Eyeshot layers.
                            this.model1.viewLayer[PipeStatic.LAYER_LABEL] = cb.Checked ? true : false;
                            break;
                        case "_INDEX":
                            this.model1.viewLayer[PipeStatic.LAYER_NUMBER] = cb.Checked ? true : false;
                            break;
                        case "_LEN":
                            this.model1.viewLayer[PipeStatic.LAYER_LENGTH] = cb.Checked ? true : false;
                            break;
                        case "_WDIA":
                            this.model1.viewLayer[PipeStatic.LAYER_DIA] = cb.Checked ? true : false;
                            break;
                        // This toggle works the other way round: checked shows the frame layer and
                        // hides the sensor and structure layers, and unchecked does the opposite.
                        case "_LAY":
                            if (!cb.Checked)
                            {
                                layersListView.Environment.Layers.TurnOn(PipeStatic.LAYER_SENSOR);
                                layersListView.Environment.Layers.TurnOn(PipeStatic.LAYER_STRUCT);
                                layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_FRAME);
                            }
                            else
                            {
                                layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_SENSOR);
                                layersListView.Environment.Layers.TurnOff(PipeStatic.LAYER_STRUCT);
                                layersListView.Environment.Layers.TurnOn(PipeStatic.LAYER_FRAME);
                            }
                            break;
                    }
                }
                // Runs after every toggle has been applied, so the labels are rebuilt against the
                // final layer state.
                this.model1.SET_Label();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Shows a number in the dimension input box and a hint in the help label. Both default to
        /// zero and empty, which is how other methods here reset the prompt when an action ends.
        /// </summary>
        public void SetInputDim(int dim_value = 0, string help_text = "")
        {
            try
            {
                this.inputDim.Text = dim_value.ToString();
                this.lblHelpTXT.Text = help_text;
                // Forces the help label to repaint now, so the new hint appears even while a modal
                // dialog or a long operation follows.
                this.lblHelpTXT.Refresh();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Gives the floor the designer is editing, or null when there is no solution or design,
        /// when the floor array is missing, or when the index is out of range.
        /// </summary>
        private R_Floor GetCurrentFloor()
        {
            try
            {
                if (_RAM_GLOBALE.Solution == null || _RAM_GLOBALE.Solution.Design == null || _RAM_GLOBALE.Solution.Design.r_Floor == null)
                {
                    return null;
                }
                // Example: with three floors, `floor_index` 3 or -1 returns null instead of
                // throwing.
                if (_RAM_DESIGNER.floor_index < 0 || _RAM_DESIGNER.floor_index >= _RAM_GLOBALE.Solution.Design.r_Floor.Length)
                {
                    return null;
                }
                return _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index];
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a name and visibility list of the current floor's imported layers for the layer
        /// dialog, and repopulates the floor's list from the model first when it is empty.
        /// </summary>
        private IEnumerable<KeyValuePair<string, bool>> GetCurrentFloorImportedLayers()
        {
            R_Floor currentFloor = GetCurrentFloor();
            if (currentFloor == null)
            {
                return Enumerable.Empty<KeyValuePair<string, bool>>();
            }
            // When the floor has no stored imported layers, they are rebuilt from the entities
            // already in the model, for example a plan loaded before the floor recorded its layer
            // names.
            if ((currentFloor.i_imported_layers == null || currentFloor.i_imported_layers.Count == 0) && this.model1 != null)
            {
                // Strips the four-character `dwg|` prefix, so an entity on `dwg|Walls` gives
                // `Walls`. Names that differ only in case count as one layer.
                List<string> detectedLayers = this.model1.Entities
                    .Where(ent => PipeStatic.IsImportedLayer(ent.LayerName))
                    .Select(ent => ent.LayerName.Substring("dwg|".Length))
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
                // Nothing is stored when no imported entities are found, so the floor's list stays
                // null or empty and the check after this returns an empty sequence.
                if (detectedLayers.Count > 0)
                {
                    currentFloor.SET_ImportedLayers(detectedLayers);
                }
            }
            if (currentFloor.i_imported_layers == null)
            {
                return Enumerable.Empty<KeyValuePair<string, bool>>();
            }
            // Materialised with ToList, so the dialog gets a snapshot of the visibility at this
            // moment and not a query that would re-read the floor later.
            return currentFloor.i_imported_layers
                .Select(layerName => new KeyValuePair<string, bool>(layerName, currentFloor.IS_ImportedLayerVisible(layerName)))
                .ToList();
        }

        /// <summary>
        /// Takes the entities produced by the CAD reader, moves each one onto a prefixed internal
        /// layer, creates that layer in the model with the source layer's color, and saves the
        /// original layer names on the current floor.
        /// </summary>
        private void RegisterImportedAutodeskLayers(ReadAutodesk autodeskReader)
        {
            try
            {
                R_Floor currentFloor = GetCurrentFloor();
                if (currentFloor == null)
                {
                    // Without a current floor nothing is renamed, so the reader's entities keep
                    // their original layer names.
                    return;
                }
                // Source layers are looked up without regard to case. A null layer name is stored
                // under an empty key, and a later layer with the same name replaces an earlier
                // one.
                Dictionary<string, Layer> sourceLayers = new Dictionary<string, Layer>(StringComparer.OrdinalIgnoreCase);
                foreach (Layer sourceLayer in autodeskReader.Layers)
                {
                    sourceLayers[sourceLayer.Name ?? string.Empty] = sourceLayer;
                }
                HashSet<string> userLayerNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (Entity ent in autodeskReader.Entities)
                {
                    // A null entity layer name is treated as empty, so such entities still get an
                    // internal layer and their empty name is recorded for the floor.
                    string originalLayerName = ent.LayerName ?? string.Empty;
                    string importedLayerName = PipeStatic.GetImportedLayerInternalName(originalLayerName);
                    userLayerNames.Add(originalLayerName);
                    // A model layer is created only the first time its internal name is seen. A
                    // source layer that cannot be found falls back to CornflowerBlue.
                    if (!this.model1.Layers.Contains(importedLayerName))
                    {
                        System.Drawing.Color sourceColor = sourceLayers.TryGetValue(originalLayerName, out Layer sourceLayer) ? sourceLayer.Color : System.Drawing.Color.CornflowerBlue;
                        this.model1.Layers.TryAdd(new Layer(importedLayerName, sourceColor));
                    }
                    // The entity is renamed after its layer exists, so it always points at a layer
                    // that is present in the model.
                    ent.LayerName = importedLayerName;
                }
                // The floor gets the original names without the prefix, with case-insensitive
                // duplicates merged by the HashSet.
                currentFloor.SET_ImportedLayers(userLayerNames);
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Switches each prefixed imported layer on or off using both the global DWG checkbox and
        /// the current floor's per-layer setting. The map layer follows the checkbox alone.
        /// </summary>
        private void ApplyCurrentFloorImportedLayerVisibility()
        {
            try
            {
                bool globalVisible = this.cbDWG.Checked;
                R_Floor currentFloor = this.GetCurrentFloor();
                foreach (Layer layer in this.model1.Layers)
                {
                    if (PipeStatic.IsImportedLayer(layer.Name))
                    {
                        string userLayerName = layer.Name.Substring("dwg|".Length);
                        // The checkbox overrides everything: when unchecked, every imported layer
                        // is off. When there is no current floor, every imported layer follows the
                        // checkbox.
                        if (globalVisible && (currentFloor == null || currentFloor.IS_ImportedLayerVisible(userLayerName)))
                        {
                            this.model1.Layers.TurnOn(layer.Name);
                        }
                        else
                        {
                            this.model1.Layers.TurnOff(layer.Name);
                        }
                    }
                }
                // The map layer is touched only if it exists, so calling this before any plan is
                // loaded does nothing for it.
                if (this.model1.Layers.Contains(PipeStatic.LAYER_MAP))
                {
                    if (globalVisible)
                    {
                        this.model1.Layers.TurnOn(PipeStatic.LAYER_MAP);
                    }
                    else
                    {
                        this.model1.Layers.TurnOff(PipeStatic.LAYER_MAP);
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reports whether any entity in the model sits on a map layer. Opening the layer dialog
        /// depends on this.
        /// </summary>
        private bool HasLoadedMap()
        {
            return this.model1.Entities.Any(ent => PipeStatic.IsMapLayer(ent.LayerName));
        }

        /// <summary>
        /// Callback that the layer dialog receives. It saves the dialog's name and visibility map
        /// on the current floor, reapplies visibility, and redraws so the change shows at once.
        /// </summary>
        private void PreviewImportedLayerVisibility(IDictionary<string, bool> visibilityMap)
        {
            try
            {
                R_Floor currentFloor = this.GetCurrentFloor();
                if (currentFloor == null)
                {
                    return;
                }
                currentFloor.SET_ImportedLayerVisibility(visibilityMap);
                // The saved map is read back by `ApplyCurrentFloorImportedLayerVisibility`, so it
                // has to be saved before this call. Regen, Invalidate and Refresh then rebuild and
                // repaint the scene.
                this.ApplyCurrentFloorImportedLayerVisibility();
                this.model1.Entities.Regen();
                this.model1.Invalidate();
                this.model1.Refresh();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Closes the modeless layer dialog, if one is open, and clears the field that tracks it.
        /// </summary>
        private void CloseLayerVisibilityDialog()
        {
            try
            {
                if (this.layerDialog == null)
                {
                    return;
                }
                FormDialogLayers dialogToClose = this.layerDialog;
                // The field is cleared before Close. The FormClosed handler then no longer finds
                // this dialog in the field and leaves it alone, and a repeated call returns early.
                this.layerDialog = null;
                if (!dialogToClose.IsDisposed)
                {
                    dialogToClose.Close();
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Shows the modeless imported-layer dialog. If one is already open it reuses it with fresh
        /// data instead of opening a second one.
        /// </summary>
        private void OpenLayerVisibilityDialog()
        {
            try
            {
                // A plan has to be loaded first, otherwise an error message is shown. With no
                // current floor the method returns without any message.
                if (!this.HasLoadedMap())
                {
                    new FormDialogMessage(PipeFunction.GET_String("_Load a floor plan first."), PipeEnum.AlertDialogType.ERROR).ShowDialog();
                    return;
                }
                if (this.GetCurrentFloor() == null)
                {
                    return;
                }
                // An existing dialog gets a new layer list, is restored from the minimized state
                // and is brought to the front, so there is only ever one live instance.
                if (this.layerDialog != null && !this.layerDialog.IsDisposed)
                {
                    this.layerDialog.RefreshLayers(this.GetCurrentFloorImportedLayers());
                    if (this.layerDialog.WindowState == FormWindowState.Minimized)
                    {
                        this.layerDialog.WindowState = FormWindowState.Normal;
                    }
                    this.layerDialog.BringToFront();
                    this.layerDialog.Focus();
                    return;
                }
                // The dialog gets the current layer list and the preview callback, so each change
                // made in it updates the floor and the model right away.
                this.layerDialog = new FormDialogLayers(this.GetCurrentFloorImportedLayers(), this.PreviewImportedLayerVisibility);
                // The field is cleared only if it still holds the dialog that is closing, so a
                // newer dialog stored in the field is not lost.
                this.layerDialog.FormClosed += (sender, args) =>
                {
                    if (ReferenceEquals(this.layerDialog, sender))
                    {
                        this.layerDialog = null;
                    }
                };
                // When a parent form exists it becomes the owner, so the dialog stays above it.
                // Otherwise it is shown without an owner.
                Form parentForm = this.FindForm();
                if (parentForm != null)
                {
                    this.layerDialog.Show(parentForm);
                }
                else
                {
                    this.layerDialog.Show();
                }
                this.layerDialog.BringToFront();
                this.layerDialog.Focus();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Rescales the loaded plan so that the distance between the two picked points equals the
        /// real distance the user types in, and scales the floor's grid unit by the same factor.
        /// </summary>
        private void HandleScaleCalibration(Point3D firstPoint, Point3D secondPoint)
        {
            try
            {
                double measuredDistance = firstPoint.DistanceTo(secondPoint);
                // Points closer than 0.0001 give no usable ratio. The error is shown and
                // calibration restarts at once, so the user can pick again.
                if (measuredDistance <= 0.0001)
                {
                    new FormDialogMessage(PipeFunction.GET_String("_I due punti selezionati coincidono. Ripetere la calibrazione."), PipeEnum.AlertDialogType.ERROR).ShowDialog();
                    this.model1.StartScaleCalibration();
                    this.SetInputDim(0, PipeFunction.GET_String("_Selezionare due punti sulla planimetria"));
                    this.model1.Focus();
                    return;
                }
                // The dialog opens with the last value and unit entered, and `using` disposes it
                // on every exit path, including the early returns.
                using (FormDialogDistance distanceDialog = new FormDialogDistance("_Inserire la distanza reale", this.lastScaleCalibrationValue, this.lastScaleCalibrationUnit))
                {
                    // Cancelling ends the action and clears the prompt, and changes no geometry.
                    if (distanceDialog.ShowDialog(this) != DialogResult.OK)
                    {
                        this.model1.NoAction();
                        this.SetInputDim(0, "");
                        this.model1.Focus();
                        return;
                    }
                    // The dialog returns the distance in meters, so the scale maps plan units to
                    // meters. A value of zero or less sends the user back to point picking.
                    double realDistance = distanceDialog.return_distance_m;
                    if (realDistance <= 0)
                    {
                        new FormDialogMessage(PipeFunction.GET_String("_La distanza reale inserita non e valida."), PipeEnum.AlertDialogType.ERROR).ShowDialog();
                        this.model1.StartScaleCalibration();
                        this.SetInputDim(0, PipeFunction.GET_String("_Selezionare due punti sulla planimetria"));
                        this.model1.Focus();
                        return;
                    }
                    // A grid unit of zero or less is treated as 1 before it is scaled, so the
                    // product below stays positive.
                    double macrogridSize = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_udm;
                    if (macrogridSize <= 0)
                    {
                        macrogridSize = 1;
                    }
                    // Example: points 5 units apart and a real distance of 10 m give a factor of
                    // 2. Map entities grow by 2 and an `i_udm` of 1 becomes 2.
                    double scaleFactor = realDistance / measuredDistance;
                    // Only map-layer entities are scaled, and their material name is cleared.
                    // Pipes and other designer entities keep their geometry.
                    foreach (Entity ent in this.model1.Entities)
                    {
                        if (PipeStatic.IsMapLayer(ent.LayerName))
                        {
                            ent.Scale(scaleFactor);
                            ent.MaterialName = string.Empty;
                        }
                    }
                    _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_udm = macrogridSize * scaleFactor;
                    // The value and unit as typed are remembered, so the next calibration dialog
                    // starts with them.
                    this.lastScaleCalibrationValue = distanceDialog.return_value;
                    this.lastScaleCalibrationUnit = distanceDialog.return_unit;
                    this.model1.Entities.Regen();
                    this.model1.Invalidate();
                    this.model1.Refresh();
                    this.model1.NoAction();
                    this.SetInputDim(0, "");
                    this.model1.Focus();
                }
            }
            catch (Exception ex)
            {
                // On any failure the action is ended and the prompt cleared before the error
                // message, so the designer is not left in calibration mode.
                this.logger.Error(ex.Message);
                this.model1.NoAction();
                this.SetInputDim(0, "");
                new FormDialogMessage(PipeFunction.GET_String("_Impossibile calibrare la scala della planimetria."), PipeEnum.AlertDialogType.ERROR).ShowDialog();
            }
        }
        /// <summary>
        /// Swaps the two branches that leave the root of a pipe tree and moves each subtree onto
        /// the outlet of the other.
        /// </summary>
        public void SET_XChange(T_PipeTree tree)
        {
            try
            {
                T_PipeNode head_1 = tree.root.next[0];
                // The offsets follow the old-minus-new convention also used in `SET_PipeSize`.
                // Example: outlets at (0,0,0) and (2,0,0) move head_1 by (-2,0,0) and head_2 by
                // (2,0,0).
                Point3D p1 = tree.root.out_position[1] - tree.root.out_position[0];
                T_PipeNode head_2 = tree.root.next[1];
                Point3D p2 = tree.root.out_position[0] - tree.root.out_position[1];
                // Both heads are read before the slots are overwritten, so neither branch is lost
                // in the swap. An empty branch is swapped but not moved.
                tree.root.next[0] = head_2;
                tree.root.next[1] = head_1;
                if (head_1 != null)
                {
                    this.model1.SET_MoveAllNodeFrom(head_1, p2);
                    this.model1.StructToForm(head_1);
                }
                if (head_2 != null)
                {
                    this.model1.SET_MoveAllNodeFrom(head_2, p1);
                    this.model1.StructToForm(head_2);
                }
                // Flow rates are not recalculated here, so the user is only told to run that step.
                FormDialogMessage dlg1 = new FormDialogMessage(PipeFunction.GET_String("_Warning: it is necessary to recalculate the pipe flow rates."), PipeEnum.AlertDialogType.ASK);
                dlg1.ShowDialog();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Asks for a new length in centimeters for the selected pipe and stretches it along its
        /// own axis, moving every downstream node by the same amount.
        /// </summary>
        private void SET_PipeSize()
        {
            try
            {
                if (this.model1.selectedNode != null)
                {
                    if (this.model1.selectedNode is T_Hole || this.model1.selectedNode is T_Pipe)
                    {
                        try
                        {
                            // The current length in meters is turned into whole centimeters for
                            // the dialog. Example: 1.234 m becomes 123.
                            int l = Convert.ToInt32((this.model1.selectedNode as T_Pipe).GET_NODE_LENGTH(0) * 100);
                            // The upper limit is 200 cm for flexible pipes and 16000 cm for every
                            // other pipe.
                            FormDialogNumber d = new FormDialogNumber(PipeFunction.GET_String("_Enter Length(cm)"), l, this.model1.selectedNode.TYPE == PipeEnum.NodeType.N_FLEX_PIPE ? 200 : 16000, 25);
                            if (d.ShowDialog() == DialogResult.OK)
                            {
                                double len = Double.NaN;
                                // Centimeters go back to meters rounded to three decimals. A
                                // flexible pipe also stores this value in `flex_size` for later
                                // flexible pipes.
                                len = Math.Round((double)d.return_int / 100, 3);
                                if (this.model1.selectedNode is T_Pipe)
                                {
                                    T_Pipe p = (T_Pipe)this.model1.selectedNode;
                                    if (p.TYPE == PipeEnum.NodeType.N_FLEX_PIPE)
                                        this._RAM_DESIGNER.flex_size = len;
                                    // A copy of the old outlet is kept, so the shift passed to
                                    // downstream nodes can be computed as old minus new once the
                                    // outlet has moved.
                                    Point3D originalOut = new Point3D(p.out_position[0].X, p.out_position[0].Y, p.out_position[0].Z);
                                    // Each branch handles a pipe that runs along one axis, with
                                    // the other two coordinates equal after rounding to three
                                    // decimals. A diagonal pipe matches none of them and only gets
                                    // redrawn.
                                    if (Math.Round(p.out_position[0].Z - p.position.Z, 3) == 0 && Math.Round(p.out_position[0].Y - p.position.Y, 3) == 0)
                                    {
                                        // The direction is kept. Example: position X 1, outlet X
                                        // 3.5 and 150 cm entered give an outlet X of 2.5, and
                                        // downstream nodes shift by (1,0,0). A zero-length pipe
                                        // falls into this branch and is extended toward -X.
                                        p.out_position[0].X = (p.out_position[0].X > p.position.X) ? (p.position.X + len) : (p.position.X - len);
                                        originalOut = originalOut - p.out_position[0];
                                        this.model1.SET_MoveAllNodeFrom(p.next[0], originalOut);
                                    }
                                    else if (Math.Round(p.out_position[0].X - p.position.X, 3) == 0 && Math.Round(p.out_position[0].Z - p.position.Z, 3) == 0)
                                    {
                                        p.out_position[0].Y = (p.out_position[0].Y > p.position.Y) ? (p.position.Y + len) : (p.position.Y - len);
                                        originalOut = originalOut - p.out_position[0];
                                        this.model1.SET_MoveAllNodeFrom(p.next[0], originalOut);
                                    }
                                    else if (Math.Round(p.out_position[0].X - p.position.X, 3) == 0 && Math.Round(p.out_position[0].Y - p.position.Y, 3) == 0)
                                    {
                                        p.out_position[0].Z = (p.out_position[0].Z > p.position.Z) ? (p.position.Z + len) : (p.position.Z - len);
                                        originalOut = originalOut - p.out_position[0];
                                        this.model1.SET_MoveAllNodeFrom(p.next[0], originalOut);
                                    }
                                }
                                // Redraws the selected node after its geometry has changed,
                                // including when no axis matched.
                                this.model1.StructToForm(this.model1.selectedNode);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.logger.Debug(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Saves a PNG of the main viewport in a folder for the current solution, named after a
        /// label the user enters.
        /// </summary>
        public void Shot()
        {
            try
            {
                // Each solution gets its own folder, named by appending its id to the shots
                // folder. It is created when missing. `Print` reads images from the same folder.
                string curr_path = PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id.ToString();
                if (!Directory.Exists(curr_path))
                    Directory.CreateDirectory(curr_path);
                // A new GUID is the default label. If the dialog is cancelled the GUID is kept and
                // the image is still saved.
                string label = Guid.NewGuid().ToString();
                FormDialogStringa dlg = new FormDialogStringa(PipeFunction.GET_String("_Etichetta ScreenShot"), label);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    label = dlg.return_string;
                }
                // The label becomes the file name unchanged, and a file with the same label is
                // overwritten.
                this.model1.Viewports[0].WriteToFileRaster(1.0f, curr_path + "\\" + label + ".png", System.Drawing.Imaging.ImageFormat.Png, true, true);
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Builds a Word report for the current floor from a template copy: one section per sensor
        /// tree with its numbers and a hole table, followed by every saved screenshot. It then
        /// opens the file with the shell.
        /// </summary>
        public void Print()
        {
            try
            {
                // The report path is fixed per solution id, so an earlier report is deleted before
                // the template is copied there.
                if (File.Exists(PipeStatic.FOLDER_DOC_DIR + _RAM_GLOBALE.Solution.i_id.ToString() + ".doc"))
                    File.Delete(PipeStatic.FOLDER_DOC_DIR + _RAM_GLOBALE.Solution.i_id.ToString() + ".doc");
                File.Copy(PipeStatic.FILE_CURRENT_SHOTS_DIR, PipeStatic.FOLDER_DOC_DIR + _RAM_GLOBALE.Solution.i_id.ToString() + ".doc");
                Spire.Doc.Document document = new Spire.Doc.Document(PipeStatic.FOLDER_DOC_DIR + _RAM_GLOBALE.Solution.i_id.ToString() + ".doc");
                Spire.Doc.Documents.Paragraph paragraph;
                // Only trees whose root node ID matches a sensor are reported. Other trees get no
                // section.
                foreach (T_PipeTree t in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree)
                {
                    if (t.root != null && _RAM_GLOBALE.GET_Sensor_by_GUID(t.root.ID) != null)
                    {
                        R_Sensor s = _RAM_GLOBALE.GET_Sensor_by_GUID(t.root.ID);
                        Spire.Doc.Section section = document.AddSection();
                        paragraph = section.AddParagraph();
                        paragraph.ApplyStyle(Spire.Doc.Documents.BuiltinStyle.Heading1);
                        paragraph.AppendText(s.s_label);
                        paragraph = section.AddParagraph();
                        paragraph.ApplyStyle(Spire.Doc.Documents.BuiltinStyle.Normal);
                        paragraph.AppendText(PipeFunction.GET_String("_RPM") + s.s_currentRPM.ToString());
                        // A tree has two outlet slots, and each filled one gets its own heading,
                        // statistics and table, labelled with that slot's detector.
                        for (int pipe = 0; pipe < 2; pipe++)
                        {
                            if (t.root.next[pipe] != null)
                            {
                                paragraph = section.AddParagraph();
                                paragraph.ApplyStyle(Spire.Doc.Documents.BuiltinStyle.Strong);
                                paragraph.AppendText(s.i_detectors[pipe].s_label);
                                paragraph = section.AddParagraph();
                                paragraph.ApplyStyle(Spire.Doc.Documents.BuiltinStyle.Normal);
                                // The sensor class line is written only when the branch has no
                                // entries in its reason list and the sensor's calculation status
                                // is 1.
                                if (t.i_why_list[pipe].Count == 0 && s.i_calc_status == 1)
                                    paragraph.AppendText(PipeFunction.GET_String("_Sensore in Classe") + PipeStatic.SenClassClassString[s.Get_Class(pipe)] + "\n");
                                // Sensitivity is printed twice: once through the formatter and
                                // once as the raw value labelled E-5 dB/m.
                                paragraph.AppendText(PipeFunction.GET_String("_Sensibilità") + ":" + PipeFunction.FormatTreeSensitivity(t.i_sens[pipe]) + "\n");
                                paragraph.AppendText(PipeFunction.GET_String("_Sensibilità") + " E-5 dB/m:" + t.i_sens[pipe].ToString() + "\n");
                                paragraph.AppendText(PipeFunction.GET_String("_Lunghezza Totale:") + t.GET_TotalNodesLenght(t.root.next[pipe], PipeEnum.TreeMeasureMode.Real).ToString("N2") + PipeStatic.MeUnit.PLEN + "\n");
                                paragraph.AppendText(PipeFunction.GET_String("_Tempo Massimo:") + t.i_max_time[pipe].ToString("N1") + PipeStatic.MeUnit.FTIME + "\n");
                                // Total and average flow are each followed by a speed from
                                // `ConvertFlowToSpeed` with the same fixed second argument.
                                paragraph.AppendText(PipeFunction.GET_String("_Portata totale:") + t.i_total_flow[pipe].ToString("N2") + PipeStatic.MeUnit.FLOW + " (" + PipeFunction.ConvertFlowToSpeed(t.i_total_flow[pipe], 21.0).ToString() + PipeStatic.MeUnit.SPEED + ")\n");
                                paragraph.AppendText(PipeFunction.GET_String("_Media:") + t.i_average[pipe].ToString("N2") + PipeStatic.MeUnit.FLOW + " (" + PipeFunction.ConvertFlowToSpeed(t.i_average[pipe], 21.0).ToString() + PipeStatic.MeUnit.SPEED + ")\n");
                                paragraph.AppendText(PipeFunction.GET_String("_Bilanciamento:") + t.i_c_closeness[pipe].ToString("N1") + PipeStatic.MeUnit.PERC + "\n");
                                paragraph.AppendText(PipeFunction.GET_String("_Numero Fori:") + t.i_num_hole[pipe].ToString());
                                // The table starts with one header row of seven columns, and each
                                // hole then adds one row below it.
                                Spire.Doc.Table table = section.AddTable(true);
                                table.ResetCells(1, 7);
                                table[0, 0].AddParagraph().AppendText(PipeFunction.GET_String("_ID"));
                                table[0, 1].AddParagraph().AppendText(PipeFunction.GET_String("_LABEL"));
                                table[0, 2].AddParagraph().AppendText(PipeFunction.GET_String("_SIZE"));
                                table[0, 3].AddParagraph().AppendText(PipeFunction.GET_String("_TIME"));
                                table[0, 4].AddParagraph().AppendText(PipeFunction.GET_String("_DISTANCE"));
                                table[0, 5].AddParagraph().AppendText(PipeFunction.GET_String("_DISTANCE TO DEVICE"));
                                table[0, 6].AddParagraph().AppendText(PipeFunction.GET_String("_Sensibilità") + " (" + PipeStatic.MeUnit.HSENSDB.Trim() + ")");
                                if (t.root.next[pipe] != null)
                                {
                                    // Holes are listed in the order of a preorder walk from the
                                    // branch head.
                                    List<T_Hole> holes = t.GET_Hole_Preorder_List(t.root.next[pipe], false);
                                    foreach (T_Hole h in holes)
                                    {
                                        // A stored hole time of zero is taken as not yet set, and
                                        // the time is then computed from the tree, rounded to one
                                        // decimal.
                                        double time = h.r_time != 0 ? Math.Round(h.r_time, 1) : Math.Round(t.GET_Time_Node_To_Node(h), 1);
                                        // The distance column is the length of the hole's parent
                                        // node, not rounded. The distance to the device is
                                        // measured from the root and rounded to two decimals.
                                        double dist_parent = t.GET_Parent_Node(h.ID).GET_NODE_LENGTH();
                                        double dist_dev = Math.Round(t.GET_Distance_Node_To_Node(t.root, h, PipeEnum.TreeMeasureMode.Real), 2);
                                        table.AddRow();
                                        table.LastRow.Cells[0].AddParagraph().AppendText(h.INDEX.ToString());
                                        // Test holes show TEST instead of their label. The time
                                        // column is filled the same way in both cases.
                                        if (h.i_is_test)
                                        {
                                            table.LastRow.Cells[1].AddParagraph().AppendText("TEST");
                                            table.LastRow.Cells[3].AddParagraph().AppendText(time.ToString());
                                        }
                                        else
                                        {
                                            table.LastRow.Cells[1].AddParagraph().AppendText(h.LABEL);
                                            table.LastRow.Cells[3].AddParagraph().AppendText(time.ToString());
                                        }
                                        table.LastRow.Cells[2].AddParagraph().AppendText(h.r_dia.ToString());
                                        table.LastRow.Cells[4].AddParagraph().AppendText(dist_parent.ToString());
                                        table.LastRow.Cells[5].AddParagraph().AppendText(dist_dev.ToString());
                                        // Sensitivity reads N/D for test holes and for holes with
                                        // a diameter of zero or less.
                                        table.LastRow.Cells[6].AddParagraph().AppendText(!h.i_is_test && h.r_dia > 0.0 ? PipeFunction.FormatHoleSensitivity(h.r_sens) : "N/D");
                                    }
                                    // A one-space paragraph after the table keeps it apart from
                                    // the next branch's heading.
                                    paragraph = section.AddParagraph();
                                    paragraph.AppendText(" ");
                                }
                            }
                        }
                    }
                }
                int shots_count = 0;
                try
                {
                    // Screenshot errors are caught on their own, so a missing folder or an
                    // unreadable image stops only the image part while the report is still saved.
                    if (Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id.ToString()))
                    {
                        foreach (string f in Directory.EnumerateFiles(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id.ToString()).ToList())
                        {
                            paragraph = document.AddSection().AddParagraph();
                            paragraph.AppendText(Path.GetFileNameWithoutExtension(f) + ":\n");
                            paragraph.ApplyStyle(Spire.Doc.Documents.BuiltinStyle.Heading3);
                            // Each image is read fully into memory before the Bitmap is built, so
                            // the screenshot file itself is not held open by the image.
                            System.Drawing.Bitmap bmImage = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(f))));
                            Spire.Doc.Fields.DocPicture answerPicture = paragraph.AppendPicture(bmImage);
                            // Every picture is set to the same 400 by 188 size, inline with the
                            // text, whatever its original aspect ratio.
                            answerPicture.Width = 400;
                            answerPicture.Height = 188;
                            answerPicture.TextWrappingStyle = Spire.Doc.Documents.TextWrappingStyle.Inline;
                            paragraph.AppendText("\n");
                            shots_count++;
                        }
                    }
                }
                catch (Exception ex2)
                {
                    this.logger.Debug(ex2.Message + " [No screenshot find]");
                }
                // The finished report overwrites the template copy at the same path, in the older
                // Doc format.
                document.SaveToFile(PipeStatic.FOLDER_DOC_DIR + _RAM_GLOBALE.Solution.i_id.ToString() + ".doc", Spire.Doc.FileFormat.Doc);
                System.Diagnostics.Process pr = new System.Diagnostics.Process();
                // Shell execute opens the report with whatever program is registered for .doc
                // files.
                System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo() { UseShellExecute = true, FileName = PipeStatic.FOLDER_DOC_DIR + _RAM_GLOBALE.Solution.i_id.ToString() + ".doc" };
                pr.StartInfo = pi;
                // A failure to start that program is ignored, so the report stays saved even when
                // nothing can open it.
                try
                {
                    pr.Start();
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
            }
        }
    }
}
