/*
 * Extends the Eyeshot Model with the pipe designer's interaction state, a set of events raised to
 * the host form, compliance warnings and an undo history. RefreshDesignerWarnings walks every
 * machine-rooted tree on the current floor and turns length, hole-count and hole-distance breaches
 * into text lines that DesignerWarnings exposes. OnMouseUp is the click dispatcher: based on
 * currentAction, the selected entity and the selected node, it routes a release to calibration,
 * erasing, OnMouseClick_Node or DoAction on a chosen plane. SnapTree appends one JSON snapshot of
 * the floor's trees per line to a history file, and h_index counts the snapshots; the constructor
 * and ResetTree delete that file and zero the counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Newtonsoft.Json;

namespace PipeStudio
{
    public partial class PipeModel : Model
    {
        public delegate void EventHandlerUpdateB(object sender, EventArgs e);

        public delegate void EventHandlerAddNodeTree(object sender, EventArgs e);

        public delegate void EventHandlerUpdateInput(object sender, EventArgs e);

        /// <summary>
        /// Unlike the plain handlers, this one also carries a screen Point, and the fitting variant
        /// below adds a node type as well.
        /// </summary>
        public delegate void EventHandlerOpenCbmSensor(object sender, EventArgs e, Point p);

        public delegate void EventHandlerOpenCbmFitting(object sender, EventArgs e, Point p, PipeEnum.NodeType type);

        public delegate void EventHandlerShowTip(object sender, EventArgs e, string tooltiptext);

        public delegate void EventHandlerScaleCalibration(object sender, EventArgs e, Point3D startPoint, Point3D endPoint);

        /// <summary>
        /// OnMouseUp branches on this value: CALIBRATE_SCALE and ERASE are handled first,
        /// MOVE_SENSOR stops entity clicks, and ADD_V_PIPE affects the plane choice.
        /// </summary>
        public PipeEnum.Actions currentAction;
        public PipeEnum.Directions currentDirection;
        public bool free_move;
        public T_PipeNode selectedNode;
        public Entity oldSelectedEntity;
        public Entity selectedEntity;
        public T_PipeNode movedNode;
        public R_Sensor movedSensor;
        /// <summary>
        /// When true, OnMouseUp clears the tooltip and passes the event to the base class without
        /// running any designer action.
        /// </summary>
        public bool disableClick;

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers needs no
        /// null check.
        /// </summary>
        public event EventHandlerUpdateB AggiornaBilling = delegate { };
        public event EventHandlerUpdateB AggiornaWarning = delegate { };
        public event EventHandlerUpdateInput AggiornaInput = delegate { };
        public event EventHandlerOpenCbmSensor ApriCbmSensor = delegate { };
        public event EventHandlerOpenCbmSensor ApriCbmEmpty = delegate { };
        public event EventHandlerOpenCbmSensor ApriCbmPipe = delegate { };
        public event EventHandlerOpenCbmSensor ApriCbmElbow = delegate { };
        public event EventHandlerOpenCbmSensor ApriCbmHole = delegate { };

        public event EventHandlerOpenCbmFitting ApriCbmFit = delegate { };
        public event EventHandlerShowTip MostraTip = delegate { };
        public event EventHandlerAddNodeTree AggiungiNode = delegate { };
        public event EventHandlerScaleCalibration RichiediCalibrazioneScala = delegate { };

        /// <summary>
        /// All four annotation layers start hidden.
        /// </summary>
        public Dictionary<string, bool> viewLayer = new Dictionary<string, bool>() {
            { PipeStatic.LAYER_LABEL, false }, { PipeStatic.LAYER_LENGTH, false },
            { PipeStatic.LAYER_DIA, false }, { PipeStatic.LAYER_NUMBER, false }
        };

        private readonly ucDesigner.RAM_Designer _RAM_DESIGNER = ucDesigner.RAM_Designer.Instance;
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Rebuilt from scratch by RefreshDesignerWarnings and exposed read-only through
        /// DesignerWarnings.
        /// </summary>
        private readonly List<string> designerWarnings = new List<string>();
        private List<U_EndPointItem> endPointList;
        private U_EndPointItem currentEndPoint;
        private System.Drawing.Point mouseLocation;
        /// <summary>
        /// Used by OnMouseUp as the point through which the working plane is generated.
        /// </summary>
        public Point3D start;
        private Point3D current;
        private Point3D end;
        private Point3D calibrationStartPoint;
        private T_PipeNode copiedBranchRoot;
        private const double EditorEraseBrushRadius = 1.0;
        private const double EditorCircleCrossHalfSize = 1.0;
        private const int InteractiveCircleSubdivisions = 100;
        private bool eraseBrushIsDragging;

        /// <summary>
        /// There is no await here, so Invalidate runs synchronously on the caller's thread and the
        /// returned task has already completed.
        /// </summary>
        private async Task AsyncInvalidate()
        {
            Invalidate();
        }

        /// <summary>
        /// Deleting the history file and zeroing h_index means each new model starts with an empty
        /// snapshot history; any I/O failure is only logged.
        /// </summary>
        public PipeModel()
        {
            try
            {
                endPointList = new List<U_EndPointItem>();
                if (System.IO.File.Exists(PipeStatic.FILE_LOCAL_HISTORY))
                    System.IO.File.Delete(PipeStatic.FILE_LOCAL_HISTORY);
                _RAM_DESIGNER.h_index = 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        public bool HasCopiedBranch => copiedBranchRoot != null;
        public IReadOnlyList<string> DesignerWarnings => designerWarnings;

        /// <summary>
        /// The list is cleared first, so stale warnings never survive a refresh, and it stays empty
        /// when no floor is selected or the floor has no trees.
        /// </summary>
        public void RefreshDesignerWarnings()
        {
            try
            {
                designerWarnings.Clear();
                if (_RAM_DESIGNER.floor_index < 0)
                    return;

                R_Floor floor = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index];
                if (floor?.r_Tree == null)
                    return;

                // Only trees whose root is a T_SensorMachine are counted, so fallback machine
                // references run 1, 2, 3 over machines only and skip other trees.
                int machineNumber = 0;
                foreach (T_PipeTree tree in floor.r_Tree)
                {
                    if (!(tree?.root is T_SensorMachine))
                        continue;

                    machineNumber++;
                    string machineReference = GetWarningMachineReference(tree, machineNumber);
                    R_Sensor sensor = GetWarningSensor(tree);
                    bool machineLengthWarningEmitted = false;
                    // The threshold takes the minimum MAXTOTALLEN across branches, so the
                    // strictest detector class wins. The length is the machine-wide
                    // MACHINETOTALLENGTH. For example, with limits 100 and 80 and a length of 90,
                    // branch 0 raises no warning, but branch 1 does (90 > 80). The flag caps
                    // length warnings at one per machine.
                    double machineThresholdLength = double.MaxValue;
                    double machineResultLength = 0.0;

                    // Branch slots are read from root.next by index, and empty slots are skipped.
                    for (int branchIndex = 0; branchIndex < PipeStatic.MAX_NUM_DETECTOR; branchIndex++)
                    {
                        T_PipeNode branchStart = tree.root.next[branchIndex];
                        if (branchStart == null)
                            continue;

                        PipeFunction.U_ComplianceBranchMetrics metrics =
                            PipeFunction.GetComplianceBranchMetrics(tree, branchIndex);
                        U_TreeParams param = new U_TreeParams(GetWarningDetectorClass(sensor, branchIndex));
                        string detectorReference = GetWarningDetectorReference(sensor, branchIndex);
                        machineResultLength = metrics.MACHINETOTALLENGTH;
                        machineThresholdLength = Math.Min(machineThresholdLength, param.MAXTOTALLEN);

                        if (!machineLengthWarningEmitted
                            && machineThresholdLength != double.MaxValue
                            && machineResultLength > machineThresholdLength)
                        {
                            designerWarnings.Add(machineReference + ": "
                                + PipeStatic.WhyString[PipeEnum.ClassWhy.HighLen]
                                + " (" + FormatWarningLength(machineResultLength)
                                + " > " + FormatWarningLength(machineThresholdLength) + ")");
                            machineLengthWarningEmitted = true;
                        }

                        // The hole-count check is made per branch, so two detectors can each add a
                        // warning for the same machine.
                        if (PipeFunction.IsComplianceHighHoleNumber(param, metrics))
                        {
                            designerWarnings.Add(machineReference + ": " + detectorReference + ", "
                                + PipeStatic.WhyString[PipeEnum.ClassWhy.HighHoleNum]
                                + " (" + metrics.HOLENUMBER.ToString(System.Globalization.CultureInfo.CurrentCulture)
                                + " > " + param.MAXHOLENUMBER.ToString(System.Globalization.CultureInfo.CurrentCulture) + ")");
                        }

                        // Each hole in the branch's preorder list is checked against MAXDISTANCE,
                        // and every hole over the limit adds its own warning line.
                        foreach (T_Hole hole in tree.GET_Hole_Preorder_List(branchStart, false))
                        {
                            double distance = PipeFunction.GetComplianceHoleDistance(tree, hole);
                            if (!PipeFunction.IsComplianceHighDistance(param, distance))
                                continue;

                            designerWarnings.Add(machineReference + ": "
                                + PipeFunction.GET_String("_HOLE").ToLowerInvariant()
                                + " " + GetWarningHoleReference(hole) + ", "
                                + PipeStatic.WhyString[PipeEnum.ClassWhy.HighDist].ToLowerInvariant()
                                + " (" + FormatWarningLength(distance)
                                + " > " + FormatWarningLength(param.MAXDISTANCE) + ")");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception empties the list, so callers never see a partial set of warnings.
                designerWarnings.Clear();
                logger.Error(ex.Message);
            }
        }

        private void NotifyBillingUpdated()
        {
            AggiornaBilling(this, EventArgs.Empty);
        }

        /// <summary>
        /// Warnings are recomputed before the event is raised, so handlers that read
        /// DesignerWarnings see the fresh list.
        /// </summary>
        private void NotifyWarningsUpdated()
        {
            RefreshDesignerWarnings();
            AggiornaWarning(this, EventArgs.Empty);
        }

        /// <summary>
        /// Looks up the sensor by the tree root's ID. It returns null for a missing tree or root,
        /// or when the lookup throws.
        /// </summary>
        private R_Sensor GetWarningSensor(T_PipeTree tree)
        {
            try
            {
                return tree?.root == null ? null : _RAM_GLOBALE.GET_Sensor_by_GUID(tree.root.ID);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// A missing sensor, or a class of none, falls back to class C, so every branch is checked
        /// against some set of limits.
        /// </summary>
        private PipeEnum.HW_DetClass GetWarningDetectorClass(R_Sensor sensor, int branchIndex)
        {
            try
            {
                PipeEnum.HW_DetClass selectedClass = sensor?.Get_Class(branchIndex) ?? PipeEnum.HW_DetClass.none;
                return selectedClass == PipeEnum.HW_DetClass.none ? PipeEnum.HW_DetClass.C : selectedClass;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return PipeEnum.HW_DetClass.C;
        }

        /// <summary>
        /// Uses the detector's trimmed label when one exists at that index; otherwise index 0 gets
        /// the "_detector1" string and any other index gets "_detector2".
        /// </summary>
        private string GetWarningDetectorReference(R_Sensor sensor, int branchIndex)
        {
            try
            {
                if (sensor?.i_detectors != null
                    && branchIndex >= 0
                    && branchIndex < sensor.i_detectors.Length
                    && !string.IsNullOrWhiteSpace(sensor.i_detectors[branchIndex]?.s_label))
                {
                    return sensor.i_detectors[branchIndex].s_label.Trim();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return PipeFunction.GET_String(branchIndex == 0 ? "_detector1" : "_detector2");
        }

        /// <summary>
        /// The "0.##" format keeps at most two decimals and drops trailing zeros, in the current
        /// culture. For example, 12.345 becomes "12.35" and 12.0 becomes "12", followed by the
        /// length unit suffix.
        /// </summary>
        private string FormatWarningLength(double value)
        {
            return value.ToString("0.##", System.Globalization.CultureInfo.CurrentCulture)
                + PipeStatic.MeUnit.PLEN;
        }

        /// <summary>
        /// Preference order is the sensor's label, then the root LABEL unless it matches the
        /// default unassigned label (case-insensitive), then the machine number in invariant
        /// culture.
        /// </summary>
        private string GetWarningMachineReference(T_PipeTree tree, int machineNumber)
        {
            try
            {
                R_Sensor sensor = GetWarningSensor(tree);
                if (!string.IsNullOrWhiteSpace(sensor?.s_label))
                    return sensor.s_label.Trim();

                string defaultSensorLabel = PipeFunction.GET_String("_TalmenexSensor_FA100_unasigned");
                if (!string.IsNullOrWhiteSpace(tree.root.LABEL)
                    && !string.Equals(tree.root.LABEL.Trim(), defaultSensorLabel, StringComparison.CurrentCultureIgnoreCase))
                {
                    return tree.root.LABEL.Trim();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return machineNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds "INDEX-label". For example, a hole with INDEX 3 and a blank label gives "3-" plus
        /// the "_NONAME" string, and a null hole gives the same pattern with 0.
        /// </summary>
        private string GetWarningHoleReference(T_Hole hole)
        {
            string label = string.IsNullOrWhiteSpace(hole?.LABEL)
                ? PipeFunction.GET_String("_NONAME")
                : hole.LABEL.Trim();
            int pipeNumber = hole?.INDEX ?? 0;
            return string.Format("{0}-{1}", pipeNumber, label);
        }

        /// <summary>
        /// Subtracts point from the position and from every non-null out_position of the node and
        /// all its preorder descendants in current_tree, which shifts the whole subtree by the
        /// negative of point. A null node does nothing.
        /// </summary>
        public void SET_MoveAllNodeFrom(T_PipeNode node, Point3D point)
        {
            if (node == null) { return; }
            List<T_PipeNode> _node_list = _RAM_DESIGNER.current_tree.GET_Node_Preorder_List(node);

            for (int i = 0; i < _node_list.Count; i++)
            {
                _node_list[i].position -= point;
                for (int j = 0; j < _node_list[i].out_position.Length; j++)
                {
                    if (_node_list[i].out_position[j] != null)
                    {
                        _node_list[i].out_position[j] -= point;
                    }
                }
            }
        }

        /// <summary>
        /// The tooltip is cleared on every release. The first try only guards that step and the
        /// disableClick exit, so a failure there is logged and routing still goes ahead.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                MostraTip(this, new EventArgs(), null);
                if (disableClick == true) { base.OnMouseUp(e); return; }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            try
            {
                // In calibration mode, clicks on the viewport toolbar are left to the base class,
                // the right button cancels through NoAction, and the left button sends the
                // location to DoAction on the XY plane.
                if (currentAction == PipeEnum.Actions.CALIBRATE_SCALE)
                {
                    if (ActiveViewport.ToolBar.Contains(e.Location)) { base.OnMouseUp(e); return; }
                    if (e.Button == MouseButtons.Right)
                    {
                        NoAction();
                        AggiornaInput(this, EventArgs.Empty);
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        DoAction(e.Location, Plane.XY, false);
                        AggiornaInput(this, EventArgs.Empty);
                    }
                    base.OnMouseUp(e);
                    return;
                }

                // Releasing the mouse in ERASE mode only ends the brush drag; no designer action
                // runs.
                if (currentAction == PipeEnum.Actions.ERASE)
                {
                    eraseBrushIsDragging = false;
                    base.OnMouseUp(e);
                    return;
                }

                // A left click on a selected entity goes to OnMouseClick_Node unless sensor moving
                // is active. Because && binds tighter than ||, the test accepts entities outside
                // the map, zone, 2D editor and structure layers, or 2D editor entities while
                // erasing.
                if (e.Button == MouseButtons.Left &&
                   currentAction != PipeEnum.Actions.MOVE_SENSOR &&
                   selectedEntity != null)
                {
                    if ((!PipeStatic.IsMapLayer(selectedEntity.LayerName) &&
                         selectedEntity.LayerName != PipeStatic.LAYER_ZONE &&
                         selectedEntity.LayerName != PipeStatic.LAYER_2D_EDITOR &&
                         selectedEntity.LayerName != PipeStatic.LAYER_STRUCT) ||
                         selectedEntity.LayerName == PipeStatic.LAYER_2D_EDITOR &&
                         currentAction == PipeEnum.Actions.ERASE)
                    {
                        OnMouseClick_Node(e, selectedEntity);
                        base.OnMouseUp(e); return;
                    }
                }

                // Non-left clicks on the toolbar go only to the base class; left clicks on it
                // still fall through to DoAction.
                if (ActiveViewport.ToolBar.Contains(e.Location) && e.Button != MouseButtons.Left)
                {
                    base.OnMouseUp(e); return;
                }

                // GeneratePlanXY gets true when the selected node's first direction is UP or DOWN,
                // or when there is no selection and a vertical pipe is being added; otherwise it
                // gets false. In both cases the plane passes through start.
                Plane _pl = Plane.XY;
                if (selectedNode != null)
                {
                    if (selectedNode.GET_NODE_DIRECTION(0) == PipeEnum.Directions.UP ||
                       selectedNode.GET_NODE_DIRECTION(0) == PipeEnum.Directions.DOWN)
                        _pl = GeneratePlanXY(start, true);
                    else
                        _pl = GeneratePlanXY(start, false);
                }
                else if (currentAction == PipeEnum.Actions.ADD_V_PIPE)
                    _pl = GeneratePlanXY(start, true);
                else
                    _pl = GeneratePlanXY(start, false);
                DoAction(e.Location, _pl, false);
                // Raised after DoAction so the input panel reflects the action's result.
                AggiornaInput(this, new EventArgs());
                base.OnMouseUp(e);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Does the same reset as the constructor, giving an empty history for a new tree.
        /// </summary>
        public void ResetTree()
        {
            try
            {
                if (System.IO.File.Exists(PipeStatic.FILE_LOCAL_HISTORY))
                    System.IO.File.Delete(PipeStatic.FILE_LOCAL_HISTORY);
                _RAM_DESIGNER.h_index = 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Creating the file and disposing the stream right away releases the handle, so
        /// AppendAllText can open it. When the file exists, File_DeleteLine is called with h_index
        /// + 1 before the new snapshot is appended.
        /// </summary>
        public void SnapTree()
        {
            try
            {
                if (System.IO.File.Exists(PipeStatic.FILE_LOCAL_HISTORY))
                    PipeFunction.File_DeleteLine(_RAM_DESIGNER.h_index + 1, PipeStatic.FILE_LOCAL_HISTORY);
                else
                    System.IO.File.Create(PipeStatic.FILE_LOCAL_HISTORY).Dispose();

                // TypeNameHandling.All writes .NET type names, so derived node types keep their
                // type when read back. Invariant culture keeps numbers independent of locale, and
                // MaxDepth 2048 allows deeply nested trees. The default unindented output plus
                // "\n" keeps each snapshot on exactly one line.
                string jsonRootList = JsonConvert.SerializeObject(
                    _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree,
                    new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.All,
                        Culture = System.Globalization.CultureInfo.InvariantCulture,
                        MaxDepth = 2048
                    }) + "\n";

                System.IO.File.AppendAllText(PipeStatic.FILE_LOCAL_HISTORY, jsonRootList);
                // The counter advances only after the append succeeds; on an exception it stays
                // unchanged.
                _RAM_DESIGNER.h_index++;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
