/*
 * Shapes what the plan view shows and how its tools behave. It snaps a dragged endpoint to the
 * selected pipe's direction, rebuilds the viewport labels for visible nodes on the current floor,
 * turns sensor and pipe nodes into tagged Eyeshot entities, draws white sketch lines on the 2D
 * editor layer, and resets the interaction state. Node geometry flows from a node's position and
 * out_position into entities whose EntityData is set to node.ID, so a picked entity can be traced
 * back to its node. The methods share selectedNode, currentAction, ActionMode, currentEndPoint,
 * calibrationStartPoint, eraseBrushIsDragging and viewLayer. Every method catches its own
 * exceptions and logs only the message; the entity builders then return null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Graphics;
using devDept.Geometry;
using NLog;

namespace PipeStudio
{
    public partial class PipeModel : Model
    {
        /// <summary>
        /// Adjusts end in place so that a segment from start follows the selected node's first
        /// direction: the off-axis coordinates are copied from start and the moving coordinate is
        /// either set one quota away or rounded to a 0.01 grid. Nothing is changed when no node is
        /// selected or the direction matches no case.
        /// </summary>
        void SnapToPipe(ref Point3D end, Point3D start, Point3D stop)
        {
            try
            {
                // offSnap holds only when a quota is set and the selected node's first length is
                // already longer than that quota. The selectedNode != null test short-circuits, so
                // this line runs safely before the null return below.
                bool offSnap = _RAM_DESIGNER.GET_quotas() != 0 && selectedNode != null && selectedNode.GET_NODE_LENGTH(0) > _RAM_DESIGNER.GET_quotas() ? true : false;

                if (selectedNode == null)
                    return;

                // A positive quota offsets from start. Zero or a negative quota falls to the else
                // branch, which offsets from stop; with a zero quota offSnap is false there, so
                // that branch only rounds.
                if (_RAM_DESIGNER.GET_quotas() > 0) // Normal Snap ON
                {
                    switch (selectedNode.GET_NODE_DIRECTION(0))
                    {
                        // Example: quota 0.5, start.X 2.0, node length 1.2. Since 1.2 > 0.5, end.X
                        // becomes 2.5; with length 0.3 instead, an end.X of 2.347 is rounded to
                        // 2.35.
                        case PipeEnum.Directions.EAST:
                            end.X = offSnap ? start.X + _RAM_DESIGNER.GET_quotas() : Math.Round(end.X / 0.01) * 0.01;
                            end.Y = start.Y;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.WEST:
                            end.X = offSnap ? start.X - _RAM_DESIGNER.GET_quotas() : Math.Round(end.X / 0.01) * 0.01;
                            end.Y = start.Y;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.NORTH:
                            end.X = start.X;
                            end.Y = offSnap ? start.Y + _RAM_DESIGNER.GET_quotas() : Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.SOUTH:
                            end.X = start.X;
                            end.Y = offSnap ? start.Y - _RAM_DESIGNER.GET_quotas() : Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.UP:
                            end.X = start.X;
                            end.Y = start.Y;
                            end.Z = offSnap ? start.Z + _RAM_DESIGNER.GET_quotas() : Math.Round(end.Z / 0.01) * 0.01;
                            break;
                        case PipeEnum.Directions.DOWN:
                            end.X = start.X;
                            end.Y = start.Y;
                            end.Z = offSnap ? start.Z - _RAM_DESIGNER.GET_quotas() : Math.Round(end.Z / 0.01) * 0.01;
                            break;
                        // FREE_XY keeps both plan coordinates, rounded to the 0.01 grid, but pins
                        // the height to start, so the end stays in start's horizontal plane.
                        case PipeEnum.Directions.FREE_XY:
                            end.X = Math.Round(end.X / 0.01) * 0.01;
                            end.Y = Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                            break;
                    }
                }
                else // Calibation Snap ON
                {
                    // Same per-direction layout as above, but the quota step is measured from stop
                    // rather than start, while the locked coordinates still come from start.
                    switch (selectedNode.GET_NODE_DIRECTION(0))
                    {
                        case PipeEnum.Directions.EAST:
                            end.X = offSnap ? stop.X + _RAM_DESIGNER.GET_quotas() : Math.Round(end.X / 0.01) * 0.01;
                            end.Y = start.Y;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.WEST:
                            end.X = offSnap ? stop.X - _RAM_DESIGNER.GET_quotas() : Math.Round(end.X / 0.01) * 0.01;
                            end.Y = start.Y;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.NORTH:
                            end.X = start.X;
                            end.Y = offSnap ? stop.Y + _RAM_DESIGNER.GET_quotas() : Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.SOUTH:
                            end.X = start.X;
                            end.Y = offSnap ? stop.Y - _RAM_DESIGNER.GET_quotas() : Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                            break;
                        case PipeEnum.Directions.UP:
                            end.X = start.X;
                            end.Y = start.Y;
                            // UP and DOWN here offset from stop's Z, as the other directions in
                            // this branch do.
                            end.Z = offSnap ? stop.Z + _RAM_DESIGNER.GET_quotas() : Math.Round(end.Z / 0.01) * 0.01;
                            break;
                        case PipeEnum.Directions.DOWN:
                            end.X = start.X;
                            end.Y = start.Y;
                            end.Z = offSnap ? stop.Z - _RAM_DESIGNER.GET_quotas() : Math.Round(end.Z / 0.01) * 0.01;
                            break;
                        case PipeEnum.Directions.FREE_XY:
                            end.X = Math.Round(end.X / 0.01) * 0.01;
                            end.Y = Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // end is passed by ref, so a failure part-way through may leave some of its
                // coordinates already changed.
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Discards every label in the active viewport and rebuilds them from the current floor's
        /// trees. It must be called again whenever nodes, the floor index, font_size or the
        /// viewLayer switches change, because labels are not updated one by one.
        /// </summary>
        public void SET_Label() //ConfirmButtonPressed
        {
            try
            {
                ActiveViewport.Labels.Clear();

                // 1. from RAM (최상층) <2D레이아웃 업데이트 & 그려주기>
                foreach (var tree in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree)
                {
                    // Nodes are visited in preorder for each tree; hidden nodes get no label.
                    foreach (var node in tree.GET_Node_Preorder_List())
                    {
                        if (node.i_is_visible)
                        {
                            //======label object start=======

                            LeaderAndText leaderAndText = null;
                            var position = Point3D.Origin;

                            string lengthInfo = "";
                            string diaInfo = "";
                            string indexInfo = "";
                            string labelInfo = "";
                            string info;

                            switch (node.TYPE)
                            {
                                case PipeEnum.NodeType.N_SENSOR_FA100:

                                    T_SensorMachine fa100 = (T_SensorMachine)node;
                                    // Each of the sensor's two outputs that has no connected next
                                    // node gets a D1 or D2 tag, marking an open output.
                                    if (fa100.next[0] == null)
                                    {
                                        // Lowering Z by 0.1 and then adding 0.1 back when
                                        // anchoring leaves the leader exactly on the output point.
                                        position = new Point3D(
                                            node.out_position[0].X,
                                            node.out_position[0].Y,
                                            node.out_position[0].Z - 0.1);

                                        leaderAndText = new LeaderAndText(
                                        position + new Vector3D(0, 0, 0.1), "D1",
                                        new Font("Tahoma", _RAM_DESIGNER.font_size), Color.White,
                                        new Vector2D(15, 35)) { FillColor = Color.Black };
                                        ActiveViewport.Labels.Add(leaderAndText);
                                    }
                                    
                                    if (fa100.next[1] == null)
                                    {
                                        position = new Point3D(
                                            node.out_position[1].X,
                                            node.out_position[1].Y,
                                            node.out_position[1].Z - 0.1);

                                        leaderAndText = new LeaderAndText(
                                        position + new Vector3D(0, 0, 0.1), "D2",
                                        new Font("Tahoma", _RAM_DESIGNER.font_size), Color.White,
                                        new Vector2D(15, 35)) { FillColor = Color.Black };
                                        ActiveViewport.Labels.Add(leaderAndText);
                                    }

                                    // continue skips the combined info label below, so sensors
                                    // only ever receive the D1/D2 tags.
                                    continue;

                                case PipeEnum.NodeType.N_PVC_PIPE:

                                    T_Pipe pipe = (T_Pipe)node;
                                    // The anchor is the midpoint of the pipe's first segment,
                                    // lifted 0.1 here and another 0.1 when the label is created,
                                    // for 0.2 in total. Example: ends (0,0,0) and (2,0,0) give an
                                    // anchor at (1,0,0.2).
                                    position = new Point3D(
                                        (node.position.X + node.out_position[0].X) / 2,
                                        (node.position.Y + node.out_position[0].Y) / 2,
                                        (node.position.Z + node.out_position[0].Z) / 2 + 0.1);

                                    // N3 formats the length with three decimals and group
                                    // separators, e.g. 1234.5 becomes "1,234.500" in an
                                    // invariant-style culture.
                                    lengthInfo = viewLayer[PipeStatic.LAYER_LENGTH] ? pipe.GET_NODE_LENGTH(0).ToString("N3") + PipeStatic.MeUnit.PLEN + "\n" : "";

                                    break;

                                case PipeEnum.NodeType.N_FLEX_PIPE: // * LabelInfo create

                                    // A flex pipe shows the number, label and diameter of the hole
                                    // it leads into (next[0]), but the label is placed at the flex
                                    // pipe's own position.
                                    T_Hole holePipe = (T_Hole)node.next[0];
                                    position = node.position;

                                    indexInfo = viewLayer[PipeStatic.LAYER_NUMBER] ? holePipe.INDEX.ToString() + "\n" : "";
                                    labelInfo = viewLayer[PipeStatic.LAYER_LABEL] ? holePipe.LABEL + "\n" : "";
                                    diaInfo = viewLayer[PipeStatic.LAYER_DIA] ? holePipe.r_dia + PipeStatic.MeUnit.HDIA + "\n" : "";

                                    break;
                                // Manual holes, end caps and test caps label themselves with their
                                // own index, label and diameter.
                                case PipeEnum.NodeType.N_MANUAL_HOLE:
                                case PipeEnum.NodeType.N_END_CAP:
                                case PipeEnum.NodeType.N_TEST_CAP:

                                    var hole = (T_Hole)node;
                                    position = node.position;

                                    indexInfo = viewLayer[PipeStatic.LAYER_NUMBER] ? hole.INDEX.ToString() + "\n" : "";
                                    labelInfo = viewLayer[PipeStatic.LAYER_LABEL] ? hole.LABEL + "\n" : "";
                                    diaInfo = viewLayer[PipeStatic.LAYER_DIA] ? hole.r_dia + PipeStatic.MeUnit.HDIA + "\n" : "";

                                    break;
                            }
                            //=================================================================================

                            if (leaderAndText != null)
                            {
                                ActiveViewport.Labels.Add(leaderAndText);
                            }

                            // Line order in the label is label, number, length, diameter. Every
                            // part that is switched on ends in a newline, so the text keeps a
                            // trailing line break.
                            info = labelInfo + indexInfo + lengthInfo + diaInfo;

                            // When every relevant layer switch is off, or the node type matched no
                            // case, info is empty and no label is added.
                            if (!info.Equals(""))
                            {
                                // The info label uses a larger offset (25, 50) than the D1/D2 tags
                                // (15, 35).
                                leaderAndText = new LeaderAndText(
                                position + new Vector3D(0, 0, 0.1), info,
                                new Font("Tahoma", _RAM_DESIGNER.font_size), Color.White,
                                new Vector2D(25, 50)) { FillColor = Color.Black };
                                ActiveViewport.Labels.Add(leaderAndText);
                            }
                            //======label object end=======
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
        /// Enters scale calibration from a clean state: the end-point marker is hidden, any
        /// half-made calibration or erase drag is dropped, and Eyeshot's built-in mouse action is
        /// switched off.
        /// </summary>
        public void StartScaleCalibration()
        {
            try
            {
                HideEndPoint();
                // Clearing calibrationStartPoint means the calibration always waits for a new
                // first point, even if one was picked earlier.
                currentEndPoint = null;
                calibrationStartPoint = null;
                eraseBrushIsDragging = false;
                currentAction = PipeEnum.Actions.CALIBRATE_SCALE;
                ActionMode = actionType.None;
                
                // Invalidate requests a repaint so the hidden end point and the new mode show at
                // once.
                Invalidate();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        public void NoAction()
        {
            try
            {
                // Only a sensor move or copy has a node held in movedNode; it is released and
                // StructToForm is given null before the general reset.
                if (currentAction == PipeEnum.Actions.MOVE_SENSOR || currentAction == PipeEnum.Actions.COPY_SENSOR)
                {
                    currentAction = PipeEnum.Actions.NONE;
                    movedNode = null;
                    StructToForm(null);
                }

                // Returns to idle with the same field resets as StartScaleCalibration, but sets
                // the NONE action and does not request a repaint.
                HideEndPoint();
                currentAction = PipeEnum.Actions.NONE;
                ActionMode = actionType.None;
                currentEndPoint = null;
                calibrationStartPoint = null;
                eraseBrushIsDragging = false;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Builds a sensor's entities on the sensor layer: an outer box in BOX_COLOR, a black inner
        /// box, one vertical tube per output, and a square marker on the frame layer. It returns a
        /// mesh conversion of the outer box, or null for non-sensors or on failure.
        /// </summary>
        public devDept.Eyeshot.Entities.Mesh AddSensorToPlane(T_PipeNode node)
        {
            try
            {
                if (node is T_SensorMachine scanner)
                {
                    try
                    {
                        // The inner box is 0.01 longer than the outer box in X, 0.1 narrower in Y
                        // and 0.3 lower. Once placed, it pokes out through one face as a dark
                        // opening.
                        Solid solid = Solid.CreateBox(scanner.BOX_SIZE_X, scanner.BOX_SIZE_Y, scanner.BOX_SIZE_Z);
                        Solid inside = Solid.CreateBox(scanner.BOX_SIZE_X + 0.01, scanner.BOX_SIZE_Y - 0.1, scanner.BOX_SIZE_Z - 0.3);

                        Rotation rotation;
                        Translation translation;
                        Translation translationInside;

                        // Each translation is applied after the rotation about Z through the
                        // origin, and moves the box by half its sizes so that its footprint is
                        // centered on node.position. At 90° and 270° the box's Y size lies along
                        // world X, which is why those cases use BOX_SIZE_Y for X.
                        switch (scanner.s_direction)
                        {
                            // Example: a box of X 0.4 and Y 0.2 at node (5,5). Rotating by 270°
                            // sends its corner-origin footprint to x 0..0.2 and y −0.4..0.
                            // Shifting by (−0.1, +0.2) then centers it on (5,5).
                            case PipeEnum.Directions.SOUTH:
                                rotation = new Rotation(Utility.DegToRad(270), Vector3D.AxisZ);
                                translation = new Translation(node.position.X - scanner.BOX_SIZE_Y / 2, node.position.Y + scanner.BOX_SIZE_X / 2, node.position.Z);
                                translationInside = new Translation(
                                    node.position.X - scanner.BOX_SIZE_Y / 2 + 0.05,
                                    node.position.Y + scanner.BOX_SIZE_X / 2 + 0.015,
                                    node.position.Z + 0.1);
                                break;
                            case PipeEnum.Directions.WEST:
                                rotation = new Rotation(Utility.DegToRad(0), Vector3D.AxisZ);
                                translation = new Translation(node.position.X - scanner.BOX_SIZE_X / 2, node.position.Y - scanner.BOX_SIZE_Y / 2, node.position.Z);
                                translationInside = new Translation(
                                    node.position.X - scanner.BOX_SIZE_X / 2 - 0.015,
                                    node.position.Y - (scanner.BOX_SIZE_Y - 0.1) / 2,
                                    node.position.Z + 0.1);
                                break;
                            case PipeEnum.Directions.NORTH:
                                rotation = new Rotation(Utility.DegToRad(90), Vector3D.AxisZ);
                                translation = new Translation(node.position.X + scanner.BOX_SIZE_Y / 2, node.position.Y - scanner.BOX_SIZE_X / 2, node.position.Z);
                                translationInside = new Translation(
                                    node.position.X + scanner.BOX_SIZE_Y / 2 - 0.05,
                                    node.position.Y - scanner.BOX_SIZE_X / 2 - 0.015,
                                    node.position.Z + 0.1);
                                break;
                            // EAST and any other direction turn the box by 180°.
                            default:
                                rotation = new Rotation(Utility.DegToRad(180), Vector3D.AxisZ);
                                translation = new Translation(node.position.X + scanner.BOX_SIZE_X / 2, node.position.Y + scanner.BOX_SIZE_Y / 2, node.position.Z);
                                translationInside = new Translation(
                                    node.position.X + scanner.BOX_SIZE_X / 2 + 0.015,
                                    node.position.Y + scanner.BOX_SIZE_Y / 2 - 0.05,
                                    node.position.Z + 0.1);
                                break;
                        }

                        // translation * rotation applies the rotation first, so the box turns
                        // about the world origin before it is moved into place.
                        solid.TransformBy(translation * rotation);
                        inside.TransformBy(translationInside * rotation);

                        // 새로운 sensor 추가시 out_position 개수만큼 lineToMesh추가하는 걸로 변경
                        foreach (var error in node.out_position)
                        {
                            // Each tube runs straight down from its output point by the box
                            // height, so a sensor with two outputs gets two tubes, each tagged
                            // with the node's ID.
                            var index = new Point3D(error.X, error.Y, error.Z - scanner.BOX_SIZE_Z);
                            var errorPipe = new Line(error, index);
                            var sensorPipe = new Bar(errorPipe.StartPoint, errorPipe.EndPoint, scanner.TUBE_DIA, 10);
                            Entities.Add(sensorPipe, PipeStatic.LAYER_SENSOR, scanner.TUBE_COLOR);
                            sensorPipe.EntityData = node.ID;
                        }

                        Entities.Add(solid, PipeStatic.LAYER_SENSOR, scanner.BOX_COLOR);
                        Entities.Add(inside, PipeStatic.LAYER_SENSOR, Color.Black);

                        // A 0.2 by 0.2 square centered on the node, floating 0.05 above the box
                        // top, drawn on the frame layer.
                        Quad frame = new Quad(
                            new Point3D(node.position.X - 0.1, node.position.Y - 0.1, node.position.Z + scanner.BOX_SIZE_Z + 0.05),
                            new Point3D(node.position.X + 0.1, node.position.Y - 0.1, node.position.Z + scanner.BOX_SIZE_Z + 0.05),
                            new Point3D(node.position.X + 0.1, node.position.Y + 0.1, node.position.Z + scanner.BOX_SIZE_Z + 0.05),
                            new Point3D(node.position.X - 0.1, node.position.Y + 0.1, node.position.Z + scanner.BOX_SIZE_Z + 0.05));

                        Entities.Add(frame, PipeStatic.LAYER_FRAME, PipeGraphics.sydatro_btn_color_primary);
                        frame.EntityData = node.ID;
                        solid.EntityData = node.ID;
                        inside.EntityData = node.ID;

                        // The mesh is made from the transformed outer box only, and it is returned
                        // without being added to Entities.
                        return solid.ConvertToMesh(true);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            // Reached when the node is not a T_SensorMachine or when building failed after some
            // entities may already have been added.
            return null;
        }

        /// <summary>
        /// Adds a white line on the 2D editor layer. It is built from a 2D segment, so only the X
        /// and Y of the points are used.
        /// </summary>
        public void AddLineToPlane(Point3D first, Point3D second)
        {
            try
            {
                Line line;

                // Point3D values are passed where Segment2D takes 2D points, so their Z is
                // dropped.
                line = new Line(
                    new Segment2D(first, second));

                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Draws a circle with a crosshair and a square inside it, all white on the 2D editor
        /// layer.
        /// </summary>
        public void AddCircleToPlane(Point3D origin, double radius)
        {
            try
            {
                Circle circle = new Circle(Plane.XY, origin, radius);
                Entities.Add(circle, PipeStatic.LAYER_2D_EDITOR, Color.White);

                // The crosshair arms are a fixed ±1 in length whatever the radius. They reach past
                // the circle when the radius is below 1 and stay inside it when the radius is
                // above 1.
                Line line = new Line(
                    new Segment2D(
                        origin + new Point3D(-1, 0, 0),
                        origin + new Point3D(1, 0, 0)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(
                        origin + new Point3D(0, -1, 0),
                        origin + new Point3D(0, 1, 0)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                // With half-side r = radius / √2, the corners (±r, ±r) lie exactly on the circle.
                // Example: radius 2 gives r ≈ 1.414, and √(1.414² + 1.414²) ≈ 2.
                double r = radius / Math.Sqrt(2);
                line = new Line(
                    new Segment2D(
                        origin + new Point3D(-r, r, 0),
                        origin + new Point3D(r, r, 0)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(
                        origin + new Point3D(-r, -r, 0),
                        origin + new Point3D(r, -r, 0)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(
                        origin + new Point3D(r, -r, 0),
                        origin + new Point3D(r, r, 0)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(
                        origin + new Point3D(-r, -r, 0),
                        origin + new Point3D(-r, r, 0)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Draws the axis-aligned rectangle whose opposite corners are first and second, as four
        /// white lines on the 2D editor layer. Any corner pair works; points that share an X or a Y
        /// give a flat, degenerate outline.
        /// </summary>
        public void AddQuadToPlane(Point3D first, Point3D second)
        {
            try
            {
                Line line;

                // The edges go around first → (first.X, second.Y) → second → (second.X, first.Y) →
                // first. The two built corners use the Point3D(x, y) constructor.
                line = new Line(
                    new Segment2D(first, new Point3D(first.X, second.Y)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(new Point3D(first.X, second.Y), second));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(second, new Point3D(second.X, first.Y)));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);

                line = new Line(
                    new Segment2D(new Point3D(second.X, first.Y), first));
                Entities.Add(line, PipeStatic.LAYER_2D_EDITOR, Color.White);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Turns a T_Pipe into a centerline on the frame layer and a tube on the struct layer, both
        /// tagged with the node's ID. It returns the tube, or null for other node types or on
        /// failure.
        /// </summary>
        public Bar AddPipeToPlane(T_PipeNode node)
        {
            try
            {
                if (node is T_Pipe pipe)
                {
                    try
                    {
                        // Only the first output is used, so the pipe is drawn as the single
                        // straight span from position to out_position[0].
                        Line line = new Line(node.position, node.out_position[0]);
                        Entities.Add(line, PipeStatic.LAYER_FRAME, PipeGraphics.sydatro_btn_color_primary);
                        line.EntityData = node.ID;

                        // The tube follows the centerline's end points exactly, with TUBE_DIA as
                        // its size and 10 slices, and is drawn in the pipe's own TUBE_COLOR.
                        Bar bar = new Bar(line.StartPoint, line.EndPoint, pipe.TUBE_DIA, 10);
                        Entities.Add(bar, PipeStatic.LAYER_STRUCT, pipe.TUBE_COLOR);
                        bar.EntityData = node.ID;
                        return bar;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
    }
}
