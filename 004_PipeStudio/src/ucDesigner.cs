/*
 * Shows one floor of a pipe design in a CAD viewport (model1), with the floor's DWG, DXF or PDF
 * drawing loaded as a background, and turns toolbar command strings into drawing modes on that
 * viewport. The constructor and OnLoad connect the shared singletons, the model's background-work
 * results and the model's events (billing, warnings, input prompts, context menus, scale
 * calibration) to methods of this control. The Load handler translates the UI texts and sets the
 * display options. StructToForm pushes the selected floor's shared design state into the view, and
 * FormToStruct copies the model's edits back. RAM_Designer.floor_index is the shared selector that
 * every floor lookup here uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Windows.Forms;
using System.Xml;
using devDept.CustomControls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using SellaNex;
using NodaTime;
using Formatting = Newtonsoft.Json.Formatting;
using NLog.Targets;
using System.Security.Cryptography;
using devDept.Graphics;

namespace PipeStudio
{
    public partial class ucDesigner : UserControl
    {
        /// <summary>
        /// Shared designer state; its floor_index picks the entry of Solution.Design.r_Floor that
        /// these methods read and write, and StructToForm treats -1 as no floor.
        /// </summary>
        private readonly RAM_Designer _RAM_DESIGNER;
        /// <summary>
        /// Application-wide state that supplies the open solution, the translation dictionary and
        /// the current sensor.
        /// </summary>
        private readonly RAM_Globale _RAM_GLOBALE;

        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Full path of the drawing now loaded in model1, or "" when there is none; StructToForm
        /// reloads the background only when this differs from the selected floor's path.
        /// </summary>
        private string currentDWG = "";
        /// <summary>
        /// Scale calibration state starts at a value of 1 with unit "m".
        /// </summary>
        private decimal lastScaleCalibrationValue = 1;
        private string lastScaleCalibrationUnit = "m";

        private ToolTip tip;
        /// <summary>
        /// Non-modal layer visibility window, closed through CloseLayerVisibilityDialog when this
        /// control is hidden or disposed.
        /// </summary>
        private FormDialogLayers layerDialog;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlMain;
        /// <summary>
        /// Viewport that holds the pipe entities and the current interaction action; it is public
        /// so code outside the control can reach it.
        /// </summary>
        public PipeModel model1;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.TreeView billingTree;
        private System.Windows.Forms.ImageList imageZone;
        public System.Windows.Forms.TextBox inputDim;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblHelpTXT;
        private System.Windows.Forms.ToolStripMenuItem toolButtonMenuSettings;
        private System.Windows.Forms.ToolStripMenuItem toolButtonMenuDelete;
        public System.Windows.Forms.ContextMenuStrip cbmSensor;
        public System.Windows.Forms.ContextMenuStrip cmbPipe;
        private System.Windows.Forms.ToolStripMenuItem aggiungiTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem raccordoTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bucoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem capillareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        public System.Windows.Forms.ContextMenuStrip cmbElbow;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        public System.Windows.Forms.ContextMenuStrip cmbHole;
        private System.Windows.Forms.ToolStripMenuItem tsmiHoles;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem tsmMoveHole;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem spostaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem1;
        public System.Windows.Forms.ContextMenuStrip cmbFit;
        private System.Windows.Forms.ToolStripMenuItem tsmiMove;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private devDept.CustomControls.LayerListView layersListView;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox cbZone;
        private System.Windows.Forms.CheckBox cbHole;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.FlowLayoutPanel flpFloorList;
        private System.Windows.Forms.Button btnRoof;
        private System.Windows.Forms.Panel pnlTopBar;
        private System.Windows.Forms.Button btnMenuRight;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mmToolStripMenuItem7;
        public System.Windows.Forms.Button btnD_AddDWG;
        public System.Windows.Forms.Button button5;
        public System.Windows.Forms.Button button4;
        public System.Windows.Forms.Button button3;
        public System.Windows.Forms.Button button2;
        public System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem tsmiOrder;
        public System.Windows.Forms.Button button6;
        public System.Windows.Forms.Button button7;
        private System.Windows.Forms.CheckBox cbLabel;
        private System.Windows.Forms.ToolStripMenuItem tsmiRename;
        public System.Windows.Forms.Button button8;
        public System.Windows.Forms.Button button9;
        private System.Windows.Forms.CheckBox cb3D;
        private System.Windows.Forms.CheckBox cbDWG;
        private System.Windows.Forms.CheckBox cbGrid;
        private System.Windows.Forms.CheckBox cbLen;
        private System.Windows.Forms.CheckBox cbIndex;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Button button10;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbDia;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem2;
        public System.Windows.Forms.Button button11;
        public System.Windows.Forms.Button button12;
        public System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.CheckBox cbElbow;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label7;
        private MetroFramework.Controls.MetroTrackBar tbFontSize;
        private System.Windows.Forms.CheckBox cbLayout;
        public System.Windows.Forms.Button button13;
        private System.Windows.Forms.ToolStripMenuItem copiaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mostraSoloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        public System.Windows.Forms.ContextMenuStrip cmbEmpty;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem viewAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideOtherToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewAllToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exchangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiTest;
        public System.Windows.Forms.ContextMenuStrip cmbFilter;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem cartridgeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem umToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem umToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem umToolStripMenuItem2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolStripMenuItem copyBranchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiMakeElbow;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddHoles;
        private System.Windows.Forms.ToolStripMenuItem tsmiCoverArea;
        private System.Windows.Forms.ToolStripMenuItem tsmiCoverAreaHoles;
        private System.Windows.Forms.ToolStripMenuItem tsmiCoverAreaCapillaries;
        public System.Windows.Forms.Button button14;
        public System.Windows.Forms.Button btnLayers;
        private System.Windows.Forms.FlowLayoutPanel flpWarning;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label5;

        public ucDesigner()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            this.tip = new ToolTip();
            // Starts on the first floor; OnLoad may move floor_index to the current sensor's floor
            // before the first StructToForm.
            this._RAM_DESIGNER = RAM_Designer.Instance;
            this._RAM_DESIGNER.floor_index = 0;
            this._RAM_GLOBALE = RAM_Globale.Instance;
            // The viewport is licensed before any drawing work is started on it.
            this.model1.Unlock("EYESHOT-LICENSE-KEY-PLACEHOLDER");
            // StructToForm loads drawings with StartWork, which runs in the background, so the
            // outcome of a load comes back through these two handlers.
            this.model1.WorkCompleted += model1_WorkCompleted;
            this.model1.WorkFailed += model1_WorkFailed;
            // The layer dialog closes with the page; attached once here, not on every import.
            Disposed += (v, by) => CloseLayerVisibilityDialog();
            VisibleChanged += (cb, co) =>
            {
                if (!Visible)
                    CloseLayerVisibilityDialog();
            };
            // Binds the layer list to the model's layer table; SyncLayers fills the list right
            // away.
            this.layersListView.Environment = model1;
            this.layersListView.SyncLayers();
            this.Disposed += (sender, e) => this.CloseLayerVisibilityDialog();
            this.VisibleChanged += (sender, e) =>
            {
                if (!this.Visible)
                {
                    this.CloseLayerVisibilityDialog();
                }
            };
        }
        /// <summary>
        /// Starts with an empty delegate so the event can be raised without a null check even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandlerUpdateDesigner AggiornaInterfacciaDesigner = delegate { };

        #region METODI di INIZIALIZZAZIONE

        /// <summary>
        /// Load handler: translates texts through the global dictionary, then sets the camera
        /// projection, the pan keys and the display modes.
        /// </summary>
        private void ucDesigner_Load(object sender, EventArgs e)
        {
            // Translation walks every control in the right and bottom panels; context menus are
            // not children of those panels, so each one is translated separately.
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlRight), _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlBottom), _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cbmSensor, _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cmbEmpty, _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cmbElbow, _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cmbFilter, _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cmbPipe, _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cmbFit, _RAM_GLOBALE.Dictionary);
            PipeFunction.SET_TraductionToControl(cmbHole, _RAM_GLOBALE.Dictionary);
            // These two menu items get their text through GET_String directly, apart from the menu
            // translation above.
            this.tsmiCoverAreaCapillaries.Text = PipeFunction.GET_String(this.tsmiCoverAreaCapillaries.Text);
            this.tsmiCoverAreaHoles.Text = PipeFunction.GET_String(this.tsmiCoverAreaHoles.Text);

            // Prepares the warning area that RenderWarningSection later fills from the model's
            // warning event.
            this.EnsureWarningControls();

            // Setto la prospettiva ortografica a 0
            model1.Viewports[0].Camera.ProjectionMode = projectionType.Orthographic;

            // Aggiorno i limiti del Viewport 
            model1.Viewports[0].AdjustNearAndFarPlanes();

            // Each arrow key is mapped to the opposite pan direction: Down pans up, Up pans down,
            // Left pans right and Right pans left.
            model1.ShortcutKeys.PanUp = Keys.Down;
            model1.ShortcutKeys.PanRight = Keys.Left;
            model1.ShortcutKeys.PanLeft = Keys.Right;
            model1.ShortcutKeys.PanDown = Keys.Up;

            #region Display settings

            // Display Mode
            model1.Wireframe.SilhouettesDrawingMode = silhouettesDrawingType.AllEntities;
            // Silhouettes are set for every display mode, not only the active one, so switching
            // modes keeps the same outline drawing.
            model1.Shaded.SilhouettesDrawingMode = silhouettesDrawingType.AllEntities;
            model1.Rendered.SilhouettesDrawingMode = silhouettesDrawingType.AllEntities;
            model1.Flat.SilhouettesDrawingMode = silhouettesDrawingType.AllEntities;
            model1.HiddenLines.SilhouettesDrawingMode = silhouettesDrawingType.AllEntities;

            // Render Mode
            model1.Rendered.PlanarReflections = false;
            // Rendered mode runs without shadows or reflections, and the realistic shadow quality
            // is set to its lowest level.
            model1.Rendered.ShadowMode = shadowType.None;
            model1.Rendered.RealisticShadowQuality = realisticShadowQualityType.VeryLow;

            // Shaded
            model1.Shaded.ShowEdges = false;
            model1.Shaded.ShowInternalWires = false;

            // Rendered
            model1.Rendered.ShowEdges = false;

            #endregion
        }

        /// <summary>
        /// Runs the control's start-up wiring; base.OnLoad, which raises the Load event, is called
        /// last.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //Setto la camera sul sensore se ce l'ha altimenti sull'origine
            try
            {
                // The target is the current sensor's node when there is a current sensor and its
                // node is found; otherwise the camera targets the origin.
                T_PipeNode node = null;
                if (this._RAM_GLOBALE.CurrentSensor != null)
                {
                    Guid g = this._RAM_GLOBALE.CurrentSensor.i_tree_id;
                    // Switches to the floor that holds the sensor so the view opens where that
                    // sensor is.
                    this._RAM_DESIGNER.floor_index = this._RAM_GLOBALE.Solution.Design.GET_Floor_Index_By_ID(g);
                    node = this._RAM_GLOBALE.Solution.Design.GET_Node_By_ID(g, true);
                }

                this.model1.SetView(viewType.Top);
                model1.Viewports[0].Camera.Target = (node != null) ? node.position : new Point3D(0, 0, 0);
                // Fixed zoom and distance applied from the top view, whatever the drawing's size.
                this.model1.Viewports[0].Camera.ZoomFactor = 100;
                this.model1.Viewports[0].Camera.Distance = 10;

                // Fills the sensor link menu, the hole diameter list and the floor buttons from
                // the loaded solution.
                RiempiSensorLinkList(toolButtonMenuSettings);
                RiempiHoleDia();
                RiempiFloorList();

                // Each model event below is forwarded to a method of this control; the handlers
                // are added every time OnLoad runs.
                this.model1.AggiornaBilling += (object sender, EventArgs args) =>
                {
                    this.UpdateBillingTree();
                };

                this.model1.AggiornaWarning += (object sender, EventArgs args) =>
                {
                    this.RenderWarningSection(this.model1.DesignerWarnings);
                };

                model1.AggiornaInput += (object sender, EventArgs args) =>
                {
                    SetInputDim();
                };

                this.model1.MostraTip += (object sender, EventArgs args, string text) =>
                {
                    mostra_tips(text);
                };

                // Context menu requests go to openMenu with the node type that was hit; fittings
                // pass along the type chosen by the model, and a click on empty space opens
                // cmbEmpty directly at the point.
                this.model1.ApriCbmPipe += (object sender, EventArgs args, System.Drawing.Point point) =>
                {
                    this.openMenu(point, PipeEnum.NodeType.N_PIPE);
                };

                this.model1.ApriCbmElbow += (object sender, EventArgs args, System.Drawing.Point point) =>
                {
                    this.openMenu(point, PipeEnum.NodeType.N_ELBOW);
                };

                this.model1.ApriCbmHole += (object sender, EventArgs args, System.Drawing.Point point) =>
                {
                    this.openMenu(point, PipeEnum.NodeType.N_HOLE);
                };

                this.model1.ApriCbmSensor += (object sender, EventArgs args, System.Drawing.Point point) =>
                {
                    this.openMenu(point, PipeEnum.NodeType.N_SENSOR);
                };

                this.model1.ApriCbmEmpty += (object sender, EventArgs args, System.Drawing.Point point) =>
                {
                    this.cmbEmpty.Show(model1, point);
                };

                this.model1.ApriCbmFit += (object sender, EventArgs args, System.Drawing.Point point, PipeEnum.NodeType type) =>
                {
                    this.openMenu(point, type);
                };

                // The model reports the two points picked while in calibration mode, and both are
                // passed to HandleScaleCalibration.
                model1.RichiediCalibrazioneScala += (sender, args, firstPoint, secondPoint) =>
                {
                    this.HandleScaleCalibration(firstPoint, secondPoint);
                };

                // Because this call comes last inside the try, an exception in any step above
                // skips it, so Load handlers do not run and the error is only logged at debug
                // level.
                base.OnLoad(e);
            }
            catch (Exception ex)
            {
                logger.Debug(ex.Message);
            }
        }

        #endregion

        #region METODI di INTERAZIONE
        /// <summary>
        /// Refreshes the view from the shared design: reloads the background drawing if the floor's
        /// file changed, then rebuilds layers, billing and model entities, and reapplies the saved
        /// view checkboxes.
        /// </summary>
        public void StructToForm(T_PipeNode node = null)
        {
            try
            {
                // With floor_index -1, newDWG stays "", which below means no drawing.
                string newDWG = "";

                if (_RAM_DESIGNER.floor_index != -1)
                {
                    // i_dwg is stored relative to FOLDER_DESIGNER_DWGS; for example, an import
                    // stores "<guid>.dwg", which is resolved here inside that folder.
                    newDWG = PipeStatic.FOLDER_DESIGNER_DWGS + _RAM_GLOBALE.Solution.Design.r_Floor[this._RAM_DESIGNER.floor_index].i_dwg;
                }

                //Se sto cambiando piano ricarico il CAD
                if (currentDWG != newDWG)
                {
                    // Clearing comes before loading so entities from the previous floor do not
                    // remain; for example, moving from a floor with a drawing to one with i_dwg ""
                    // clears the model and sets currentDWG to "".
                    model1.Clear();
                    currentDWG = newDWG;
                    // When there is no path or the file is missing, the model stays empty and the
                    // floor's list of imported layers is cleared.
                    if (newDWG != "" && File.Exists(newDWG))
                    {
                        // A PDF goes to ReadPDF; any other extension, such as DWG or DXF, goes to
                        // ReadAutodesk.
                        if (Path.GetExtension(newDWG) != ".pdf")
                        {
                            Console.WriteLine(Path.GetExtension(newDWG));

                            ReadAutodesk file = new ReadAutodesk(newDWG);
                            // StartWork returns before the file is read; its entities reach the
                            // model through the WorkCompleted handler.
                            model1.StartWork(file);
                        }
                        else
                        {
                            _RAM_GLOBALE.Solution.Design.r_Floor[this._RAM_DESIGNER.floor_index].i_udm = _RAM_GLOBALE.Solution.Design.r_Floor[this._RAM_DESIGNER.floor_index].i_udm;
                            ReadPDF file = new ReadPDF(newDWG);
                            model1.StartWork(file);
                        }
                        currentDWG = newDWG;
                    }
                    else
                    {
                        GetCurrentFloor()?.CLEAR_ImportedLayers();
                    }
                }

                // These steps run on every call, whether or not the drawing was reloaded.
                this.AddLayersToModel();

                tbFontSize.Value = _RAM_DESIGNER.font_size;

                RiempiSensorLinkList(toolButtonMenuSettings);

                UpdateBillingTree();

                // The model rebuilds its entities from the shared design, receiving the optional
                // node passed in by the caller.
                this.model1.StructToForm(node);

                // Each view flag is stored as an integer string, for example "1" for checked and
                // "0" for unchecked. A value that is not an integer throws a FormatException,
                // which the catch below logs, and the checkboxes that follow and the layer
                // visibility step are then not applied.
                IniParser iniPar = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                cb3D.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "3D")));
                cbElbow.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "ELBOW")));
                cbHole.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "HOLE")));
                cbZone.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "ZONE")));
                cbDWG.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "DWG")));
                cbGrid.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "GRID")));
                cbLabel.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "LABEL")));
                cbIndex.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "INDEX")));
                cbLen.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "LEN")));
                cbDia.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "WDIA")));
                cbLayout.Checked = Convert.ToBoolean(Convert.ToInt32(iniPar.GetSetting("SETTINGS", "LAY")));
                // Runs after the checkboxes so the floor's own imported layer visibility is
                // applied last.
                this.ApplyCurrentFloorImportedLayerVisibility();
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the view can be left partly updated.
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Copies the model's edits back into the shared design; a failure is logged and not passed
        /// on to the caller.
        /// </summary>
        public void FormToStruct()
        {
            try
            {
                this.model1.FormToStruct();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Puts the designer into the mode named by cmd; a string that matches no case does
        /// nothing, and any exception is logged and the command dropped.
        /// </summary>
        public void ExeCMD(string cmd)
        {
            try
            {
                switch (cmd)
                {
                    case "_IMPORT":
                        using (OpenFileDialog fileDialog = new OpenFileDialog())
                        using (ImportFileAddOn importFileAddOn = new ImportFileAddOn())
                        {
                            fileDialog.Filter = "All compatible file types (*.*)|*.pdf; *.dwg;*.dxf | CAD drawings (*.dwg)|*.dwg|Drawing Exchange Format (*.dxf)|*.dxf";
                            fileDialog.Multiselect = false;
                            fileDialog.AddExtension = true;
                            fileDialog.CheckFileExists = true;
                            fileDialog.CheckPathExists = true;

                            string fName = Guid.NewGuid().ToString();

                            // The file dialog is shown together with the devDept ImportFileAddOn
                            // panel.
                            if (fileDialog.ShowDialog(importFileAddOn, this) == DialogResult.OK)
                            {
                                // Cancelling the scale dialog leaves the floor untouched.
                                using (FormDialogScale scaleDialog = new FormDialogScale())
                                {
                                    if (scaleDialog.ShowDialog(this) == DialogResult.OK)
                                    {
                                        // The copy gets a new GUID name that keeps the original
                                        // extension, for example "plan.dwg" becomes "<guid>.dwg",
                                        // so repeated imports of files with the same name do not
                                        // collide in the drawings folder.
                                        fName = Guid.NewGuid().ToString() + Path.GetExtension(fileDialog.FileName);
                                        // The unit chosen in the scale dialog becomes the floor's
                                        // unit of measure.
                                        this._RAM_GLOBALE.Solution.Design.r_Floor[this._RAM_DESIGNER.floor_index].i_udm = scaleDialog.action;
                                        this._RAM_GLOBALE.Solution.Design.r_Floor[this._RAM_DESIGNER.floor_index].i_dwg = fileDialog.FileName;

                                        // If the copy throws, the error is only logged at debug
                                        // level and i_dwg keeps the source path set just above.
                                        try
                                        {
                                            File.Copy(fileDialog.FileName, PipeStatic.FOLDER_DESIGNER_DWGS + fName);
                                            this._RAM_GLOBALE.Solution.Design.r_Floor[this._RAM_DESIGNER.floor_index].i_dwg = fName;
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.Debug(ex.Message);
                                        }

                                        // i_dwg has changed, so StructToForm computes a new path,
                                        // clears the model and reads the new file.
                                        this.StructToForm();
                                    }
                                }
                            }
                        }
                        break;
                    case "_RMDWG":
                        R_Floor currentFloor = this.GetCurrentFloor();
                        // With no floor or no drawing there is nothing to remove, and no question
                        // is shown.
                        if (currentFloor == null || string.IsNullOrWhiteSpace(currentFloor.i_dwg))
                        {
                            break;
                        }

                        using (FormDialogQuestion q = new FormDialogQuestion("_Do you want to remove the current floor plan?", "_Yes", "_No"))
                        {
                            if (q.ShowDialog(this) != DialogResult.Yes)
                            {
                                break;
                            }
                        }

                        // Clearing i_dwg makes StructToForm see a changed path, clear the model
                        // and clear the floor's imported layers; the copied file in the drawings
                        // folder is not deleted here.
                        currentFloor.i_dwg = "";
                        this.StructToForm();
                        break;
                    case "_LAYERS":
                        this.OpenLayerVisibilityDialog();
                        break;
                    case "_CALIBRATESCALE":
                        // The state is captured before NoAction so the command toggles: a press
                        // during calibration only ends it and resets the input box, while a press
                        // otherwise starts calibration, but only if a drawing is loaded.
                        bool scaleCalibrationActive = this.model1.currentAction == PipeEnum.Actions.CALIBRATE_SCALE;
                        this.model1.NoAction();
                        if (scaleCalibrationActive)
                        {
                            this.SetInputDim();
                        }
                        else if (!this.HasLoadedMap())
                        {
                            FormDialogMessage x = new FormDialogMessage(PipeFunction.GET_String("_Caricare prima una planimetria da calibrare."), PipeEnum.AlertDialogType.ERROR);
                            x.ShowDialog();
                        }
                        else
                        {
                            // The prompt is shown with the value 0, and focus moves to the model
                            // so that the two point picks go to it.
                            this.SetInputDim(0, PipeFunction.GET_String("_Selezionare due punti sulla planimetria"));
                            this.model1.StartScaleCalibration();
                            this.model1.Focus();
                        }

                        break;
                    case "_ADDSENSOR":
                        // Sensor, line, rectangle and circle modes follow the same steps: show a
                        // prompt, reset the start point to the origin, set the custom action and
                        // turn off Eyeshot's built-in mouse action so clicks reach the model's own
                        // handling.
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire quota del sensore"));
                        model1.start = Point3D.Origin;
                        model1.currentAction = PipeEnum.Actions.ADD_SENSOR;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                    case "_ADDLINE":
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire lunghezza"));
                        model1.start = Point3D.Origin;
                        model1.currentAction = PipeEnum.Actions.ADD_LINE;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                    case "_ADDQUAD":
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire lunghezza"));
                        model1.start = Point3D.Origin;
                        model1.currentAction = PipeEnum.Actions.ADD_QUAD;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                    case "_ADDCIRCLE":
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire lunghezza"));
                        model1.start = Point3D.Origin;
                        model1.currentAction = PipeEnum.Actions.ADD_CIRCLE;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                    // Erase mode shows no prompt for a value.
                    case "_ERASE":
                        model1.start = Point3D.Origin;
                        model1.currentAction = PipeEnum.Actions.ERASE;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                    case "_ADDPIPE":
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire manualmente lunghezza pipe"));
                        // Pipe mode shows the end point marker; Refresh redraws the control with
                        // the new mode.
                        model1.ShowEndPoint(true);
                        model1.currentAction = PipeEnum.Actions.ADD_PIPE;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        this.Refresh();
                        break;
                    case "_ADDT":
                        // T, hole and capillary modes set only the action and a prompt for the
                        // distance before the fitting, leaving the start point and ActionMode
                        // unchanged.
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire distanza prima della T"));
                        model1.currentAction = PipeEnum.Actions.ADD_T;
                        break;
                    case "_ADDHOLE":
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire distanza prima del Foro"));
                        model1.currentAction = PipeEnum.Actions.ADD_HOLE;
                        break;
                    case "_ADDFLEX":
                        this.SetInputDim(0, PipeFunction.GET_String("_inserire distanza prima del Capillare"));
                        model1.currentAction = PipeEnum.Actions.ADD_FLEX;
                        break;
                    case "_ADDCAP":
                        // Cap mode hides the end point marker that pipe mode shows.
                        model1.ShowEndPoint(false);
                        model1.currentAction = PipeEnum.Actions.ADD_CAP;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        this.Refresh();
                        break;
                    case "_ADDFILTER":
                        model1.currentAction = PipeEnum.Actions.ADD_FILTER;
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        this.Refresh();
                        break;
                    case "_ADDTRAP":
                        model1.currentAction = PipeEnum.Actions.ADD_TRAP;
                        this.Refresh();
                        model1.ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                    case "_COVER_HOLE":
                        // The cover commands act at once on the selected pipe, with holes or
                        // capillaries, and do not change the current action.
                        model1.CoverAreaFromSelectedPipe(HoleInsertType.Hole);
                        break;
                    case "_COVER_CAPILLARY":
                        model1.CoverAreaFromSelectedPipe(HoleInsertType.Capillary);
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        #endregion
    }
}
