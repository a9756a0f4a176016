/*
 * Turns mouse clicks and moves in the 3D pipe designer into edits of the pipe trees of the current
 * floor, and draws a preview of where the next click will land. DoAction reads currentAction and
 * does one of several jobs: it splits the selected pipe to insert a tee, hole, flex drop, trap or
 * filter; it places a cap; it adds, moves or copies sensor trees; it draws lines, quads and
 * circles; it extends a pipe run, adding elbows where the direction changes; or it pastes a
 * branch. After the edit it syncs the form and orders the tree. DrawOverlay and the mouse handlers
 * share the same fields: currentAction, start, current, end, selectedNode, movedNode,
 * currentEndPoint, mouseLocation and selectedEntity. DrawOverlay also resets start to the selected
 * node's position for insertion actions, so a click after that preview measures from the pipe's
 * start.
 */
using devDept.Eyeshot.Entities;
using BeldenoCloudAPI.Calcoli;
using Newtonsoft.Json;
using NLog;
using PipeStudio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Principal;
using System.Windows.Forms;
using static BeldenoCloudAPI.Calcoli.TalmenexCalcolo;
using static PipeStudio.PipeEnum;
using static PipeStudio.ucDesigner;

namespace PipeStudio
{
    public partial class PipeModel : devDept.Eyeshot.Model
    {
        /// <summary>
        /// PERFORM AN ACTION
        /// </summary>
        public void DoAction(System.Drawing.Point location, devDept.Geometry.Plane pl, bool fromKeyboard = false)
        {
            // Works in two passes. The first switch checks and gathers context (the selected pipe,
            // its tree, its parent and its slot in the parent, plus the snapped click point). The
            // second switch changes the tree. Common work runs after both. Any exception is only
            // logged, and tree links already rewired before the throw are left as they are.
            try
            {
                if (currentAction == Actions.NONE)
                    return;

                //Get my current mouse position
                if (location == System.Drawing.Point.Empty)
                    location = mouseLocation;


                // These are filled by the first switch for pipe insertions: pipe is the selected
                // pipe, sensor is its tree root, pipe_parent is the node whose next array points
                // to it, and index is that slot.
                T_Pipe pipe = null;
                T_SensorMachine sensor = null;
                T_PipeNode pipe_parent = null;
                int index = -1;
                // The NONE case has already returned, so this always starts true. Only a failed
                // branch paste clears it, which skips SnapTree at the end.
                bool snapToPipe = currentAction != Actions.NONE;

                //2D EDITOR
                if (currentAction == Actions.CALIBRATE_SCALE)
                {
                    // Calibration always projects onto world XY, whatever plane the caller passed,
                    // and then flattens Z to 0.
                    ScreenToPlane(location, devDept.Geometry.Plane.XY, out end);
                    current = end;

                    // If the projection gives no point, the click is ignored.
                    if (current == null) return;
                    current.Z = 0;

                    // The first click stores a copy of the point. Later clicks raise
                    // RichiediCalibrazioneScala with the stored start and a fresh copy of the
                    // current point. The early return skips the common work after the switch.
                    if (calibrationStartPoint == null)
                    {
                        calibrationStartPoint = new devDept.Geometry.Point3D(current.X, current.Y, current.Z);
                    }
                    else
                    {
                        RichiediCalibrazioneScala.Invoke(this, EventArgs.Empty, calibrationStartPoint, new devDept.Geometry.Point3D(current.X, current.Y, current.Z));
                    }
                    return;
                }

                // T / HOLE / CAP / FLEX
                switch (currentAction)
                {
                    // Every insertion onto a pipe needs a selected T_Pipe that can be found in a
                    // tree of the current floor and that has a parent. If any of these is missing,
                    // the click does nothing.
                    case Actions.ADD_T:
                    case Actions.ADD_V_T:
                    case Actions.ADD_HOLE:
                    case Actions.ADD_CAP:
                    case Actions.ADD_FLEX:
                    case Actions.MOVE_HOLE:
                    case Actions.MOVE_T:
                    case Actions.ADD_TRAP:
                    case Actions.ADD_FILTER:
                        if (selectedNode == null || !(selectedNode is T_Pipe))
                            return;


                        pipe = (T_Pipe)selectedNode;
                        start = pipe.position;
                        // The tree found by pipe ID is stored in _RAM_DESIGNER.current_tree. The
                        // second switch and the final SET_Order both work on it.
                        _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(pipe.ID, false);
                        if (_RAM_DESIGNER.current_tree == null)
                            return;


                        // The tree root is kept as sensor so its calculation status can be reset
                        // once the edit is done.
                        sensor = (T_SensorMachine)_RAM_DESIGNER.current_tree.root;
                        pipe_parent = _RAM_DESIGNER.current_tree.GET_Parent_Node(pipe.ID);
                        if (pipe_parent == null)
                            return;

                        if (currentAction == Actions.NONE)
                            return;

                        // Finds which outlet of the parent holds the selected pipe. For example,
                        // if the parent's next array is [A, selected, C], index is 1, and that
                        // slot is later replaced by the first half of the split pipe.
                        for (int i = 0; i < pipe_parent.next.Length; i++)
                        {
                            if (pipe_parent.next[i] == selectedNode)
                            {
                                index = i;
                                break;
                            }
                        }
                        if (index == -1)
                            return;


                        // The click is projected and then constrained to the segment from the
                        // pipe's start to its end, so the inserted item lies on the pipe.
                        ScreenToPlane(location, pl, out end);
                        SnapToPipe(ref end, start, pipe.out_position[0]);
                        break;

                    // Pasting only needs the pipe, its tree and the snapped point. Parent and slot
                    // are not looked up here.
                    case Actions.PASTE_BRANCH:
                        if (selectedNode == null || !(selectedNode is T_Pipe))
                            return;
                        pipe = (T_Pipe)selectedNode;
                        start = pipe.position;
                        _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(pipe.ID, false);
                        if (_RAM_DESIGNER.current_tree == null)
                            return;

                        ScreenToPlane(location, pl, out end);
                        SnapToPipe(ref end, start, pipe.out_position[0]);
                        break;
                }

                T_Pipe pipe1 = null;
                T_Hole hole = null;
                T_FittingT tfit = null;
                T_HeadLosses hloss = null;
                T_Pipe flex_start = null;

                //OPERATIONS
                switch (currentAction)
                {
                    #region P_T
                    case Actions.ADD_T:
                    case Actions.ADD_V_T:
                    case Actions.MOVE_T:

                        // ADD_T and MOVE_T are rewritten by the pipe's direction: an UP or DOWN
                        // pipe gives ADD_V_T, any other gives ADD_T.
                        currentAction = pipe.GET_NODE_DIRECTION(0) == Directions.UP || pipe.GET_NODE_DIRECTION(0) == Directions.DOWN ? Actions.ADD_V_T : Actions.ADD_T;
                        T_FittingT t = new T_FittingT(end, NodeType.N_FITTING_T);
                        // When a tee is being moved, the subtree on its branch outlet next[1] is
                        // shifted by the offset from the old tee to the new one, and the new tee
                        // takes over the old tee's outlets. If the moved node is not a tee, it is
                        // dropped.
                        if (movedNode != null)
                        {
                            if (movedNode.TYPE != NodeType.N_FITTING_T)
                            {
                                movedNode = null;
                            }
                            else
                            {
                                _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(selectedNode.ID, false);
                                _RAM_DESIGNER.current_tree.SET_Node_Position_From(movedNode.next[1], movedNode.position, t.position);
                                t.next = movedNode.next;
                            }
                        }


                        // end is read back from the tee's own position, so the first half of the
                        // pipe ends where the tee actually sits.
                        end = t.position;

                        // The first half of the split pipe takes the original pipe's place in the
                        // parent and feeds the tee.
                        pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                        pipe_parent.next[index] = pipe1;
                        pipe1.next[0] = t;


                        // The candidate second half runs from the tee's main outlet to the
                        // original pipe's end.
                        pipe1 = new T_Pipe(t.out_position[0], pipe.out_position[0], NodeType.N_PVC_PIPE);


                        // The second half is kept only if it is longer than 0.25. In that case it
                        // inherits the original pipe's downstream nodes. Example: for a pipe from
                        // 0 to 10 whose tee outlet falls at 9.9, the remainder of 0.1 is too
                        // short. The original pipe is then restored and the tee is moved to its
                        // end at 10.
                        if (pipe1.GET_NODE_LENGTH(0) > 0.25)
                        {
                            t.next[0] = pipe1;
                            pipe1.next = pipe.next;
                        }
                        else
                        {
                            // Fallback path: the parent points at the original pipe again. A new
                            // tee at the pipe's end takes t's outlets, puts the pipe's old
                            // downstream on its main outlet, and becomes the pipe's next node. A
                            // moved branch is shifted once more, from t to tEnd.
                            pipe_parent.next[index] = pipe;
                            T_FittingT tEnd = new T_FittingT(pipe.out_position[0], NodeType.N_FITTING_T);
                            if (movedNode != null)
                                _RAM_DESIGNER.current_tree.SET_Node_Position_From(t.next[1], t.position, tEnd.position);
                            tEnd.next = t.next;
                            tEnd.next[0] = pipe.next[0];
                            pipe.next[0] = tEnd;
                            t = tEnd;
                        }

                        // Clears the pipe-drawing endpoint so no run continues from a stale node
                        // after the split.
                        currentEndPoint = null;

                        // Placing a moved tee finishes the move and ends the tool. A plain add
                        // keeps the tool active for more clicks.
                        if (movedNode != null)
                        {
                            movedNode = null;
                            currentAction = Actions.NONE;
                        }


                        // A tee that fails the tree validation is removed again through
                        // SET_Delete_Node.
                        if (!PipeFunction.GET_Node_Validation(_RAM_DESIGNER.current_tree, t))
                            _RAM_DESIGNER.current_tree.SET_Delete_Node(t);

                        if (currentAction == Actions.MOVE_T) currentAction = Actions.NONE;
                        break;
                    #endregion
                    #region P_HOLE
                    case Actions.ADD_HOLE:
                    case Actions.MOVE_HOLE:

                        // Same split as for the tee, but with no fitting offset. After start and
                        // end are reassigned, they describe the second half, from the hole point
                        // to the original pipe's end.
                        pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);

                        start = end;
                        end = pipe.out_position[0];

                        // The hole faces along the first half's direction.
                        hole = new T_Hole(start, pipe1.GET_NODE_DIRECTION(0), NodeType.N_MANUAL_HOLE, 2);
                        // Moving a hole keeps its diameter.
                        if (movedNode != null && movedNode is T_Hole)
                        {
                            hole.r_dia = (movedNode as T_Hole).r_dia;
                            movedNode = null;
                        }

                        pipe_parent.next[index] = pipe1;
                        pipe1.next[0] = hole;

                        pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);

                        hole.next[0] = pipe1;
                        pipe1.next = pipe.next;

                        currentEndPoint = null;


                        if (!PipeFunction.GET_Node_Validation(_RAM_DESIGNER.current_tree, hole))
                            _RAM_DESIGNER.current_tree.SET_Delete_Node(hole);

                        // MOVE_HOLE ends after one placement. ADD_HOLE stays active.
                        if (currentAction == Actions.MOVE_HOLE) currentAction = Actions.NONE;
                        break;
                    #endregion
                    #region P_FLEX
                    case Actions.ADD_FLEX:

                        // The flex drop splits the pipe with a tee like ADD_T. The tee's branch
                        // outlet then gets a flex pipe that runs straight down by
                        // _RAM_DESIGNER.flex_size, closed by a flex cap. Example: a branch outlet
                        // at Z = 3 with flex_size 0.5 gives a flex pipe ending at Z = 2.5.
                        tfit = new T_FittingT(end, NodeType.N_FITTING_T);
                        if (movedNode != null)
                        {
                            _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(selectedNode.ID, false);
                            _RAM_DESIGNER.current_tree.SET_Node_Position_From(movedNode.next[1], movedNode.position, tfit.position);
                            tfit.next = movedNode.next;
                        }

                        end = tfit.position;

                        pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                        pipe1.next[0] = tfit;
                        pipe_parent.next[index] = pipe1;

                        pipe1 = new T_Pipe(tfit.out_position[0], pipe.out_position[0], NodeType.N_PVC_PIPE);
                        flex_start = new T_Pipe(
                            tfit.out_position[1]
                            , new devDept.Geometry.Point3D(tfit.out_position[1].X, tfit.out_position[1].Y, tfit.out_position[1].Z - _RAM_DESIGNER.flex_size)
                            , NodeType.N_FLEX_PIPE);
                        T_Hole hole_cap = new T_Hole(flex_start.out_position[0], flex_start.GET_NODE_DIRECTION(0), NodeType.N_FLEX_CAP, 2);

                        tfit.next[0] = pipe1;
                        tfit.next[1] = flex_start;
                        flex_start.next[0] = hole_cap;
                        pipe1.next = pipe.next;

                        if (movedNode != null)
                        {
                            StructToForm();
                            movedNode = null;
                            currentAction = Actions.NONE;
                        }


                        // If the tee fails validation, the flex pipe and its cap are deleted along
                        // with it.
                        if (!PipeFunction.GET_Node_Validation(_RAM_DESIGNER.current_tree, tfit))
                        {
                            _RAM_DESIGNER.current_tree.SET_Delete_Node(tfit);
                            _RAM_DESIGNER.current_tree.SET_Delete_Node(flex_start);
                            _RAM_DESIGNER.current_tree.SET_Delete_Node(hole_cap);
                        }
                        break;
                    #endregion
                    #region P_HEAD_LOSSES
                    case Actions.ADD_TRAP:
                    case Actions.ADD_FILTER:

                        // A trap or filter is inserted the same way as a hole: the first half ends
                        // at the component, and the second half runs from its outlet to the
                        // original end and inherits the downstream nodes.
                        if (currentAction == Actions.ADD_FILTER)
                            hloss = new T_HeadLosses(end, NodeType.N_FILTER);
                        else
                            hloss = new T_HeadLosses(end, NodeType.N_TRAP);
                        end = hloss.position;

                        pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                        pipe1.next[0] = hloss;
                        pipe_parent.next[index] = pipe1;

                        pipe1 = new T_Pipe(hloss.out_position[0], pipe.out_position[0], NodeType.N_PVC_PIPE);
                        hloss.next[0] = pipe1;

                        pipe1.next = pipe.next;


                        if (movedNode != null)
                        {
                            StructToForm();
                            movedNode = null;
                            currentAction = Actions.NONE;
                        }


                        if (!PipeFunction.GET_Node_Validation(_RAM_DESIGNER.current_tree, hloss))
                            _RAM_DESIGNER.current_tree.SET_Delete_Node(hloss);
                        break;
                    #endregion
                    #region CAP
                    case Actions.ADD_CAP:
                        // A cap goes only on a pipe whose main outlet is empty. It sits at the
                        // pipe's end and faces the pipe's direction.
                        pipe = (T_Pipe)selectedNode;
                        if (pipe.next[0] != null)
                            return;

                        hole = new T_Hole(
                            pipe.out_position[0]
                            , selectedNode.GET_NODE_DIRECTION(0)
                            , NodeType.N_END_CAP
                            , 2);

                        pipe.next[0] = hole;
                        break;
                    #endregion
                    #region SENSOR / PIPE / ZONE
                    // The target point is snapped to the grid relative to start, and the tool ends
                    // after this single placement.
                    case Actions.MOVE_SENSOR:
                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        currentAction = Actions.NONE;

                        try
                        {
                            // The moved sensor gets a new tree with itself as root, and its whole
                            // subtree is shifted from its old position to the snapped point. The
                            // movedSensor record is linked to it through i_tree_id. Failures are
                            // logged, and the action stays cleared.
                            T_SensorMachine sensore_4 = ((T_SensorMachine)movedNode);

                            _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree.Add(new T_PipeTree(sensore_4));
                            _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(movedNode.ID, false).SET_Node_Position_From(movedNode, movedNode.position, end);

                            movedSensor.i_tree_id = sensore_4.ID;

                            movedNode = null;
                            movedSensor = null;
                            NotifyBillingUpdated();
                        }
                        catch (Exception err)
                        {
                            logger.Error(err.Message);
                        }

                        break;


                    case Actions.COPY_SENSOR:
                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        currentAction = Actions.NONE;

                        try
                        {
                            // The clone is given a fresh GUID on every node reached in preorder
                            // from the sensor and from its exhaust. This keeps GUID-based lookups
                            // such as GET_Tree_By_GUID from finding the original. The copy is then
                            // shifted from the source sensor's position to the click point.
                            T_SensorMachine sensor_1 = (T_SensorMachine)movedNode.CloneMe();
                            _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree.Add(new T_PipeTree(sensor_1));
                            foreach (T_PipeNode nd in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree.Last().GET_Node_Preorder_List(sensor_1))
                            {
                                nd.ID = Guid.NewGuid();
                            }
                            foreach (T_PipeNode nd in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree.Last().GET_Node_Preorder_List(sensor_1.exhaust))
                            {
                                nd.ID = Guid.NewGuid();
                            }
                            _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(sensor_1.ID, false).SET_Node_Position_From(sensor_1, movedNode.position, end);
                            movedNode = null;
                            NotifyBillingUpdated();
                        }
                        catch (Exception err)
                        {
                            logger.Error(err.Message);
                        }

                        break;


                    case Actions.ADD_SENSOR:
                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        currentAction = Actions.NONE;

                        // A new sensor is drawn and becomes the root of a new tree. If
                        // GET_Sensor_Free returns a record, that record is linked to the tree
                        // through i_tree_id.
                        sensor = new T_SensorMachine(end, NodeType.N_SENSOR_FA100);
                        AddSensorToPlane(sensor);
                        _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree.Add(new T_PipeTree(sensor));
                        if (_RAM_GLOBALE.GET_Sensor_Free() != null)
                        {
                            _RAM_GLOBALE.GET_Sensor_Free().i_tree_id = sensor.ID;
                        }

                        NotifyBillingUpdated();
                        break;


                    // A start at the origin counts as no start point, so the first click only sets
                    // start (through start = end after the switch). Later clicks draw a segment
                    // from the previous point. FormToStruct writes the drawing back to the
                    // structure.
                    case Actions.ADD_LINE:
                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        if (start != new devDept.Geometry.Point3D(0, 0, 0))
                        {
                            AddLineToPlane(start, end);
                        }

                        FormToStruct();
                        break;


                    // Like lines, the first click only anchors the rectangle. The second click
                    // draws it and ends the tool.
                    case Actions.ADD_QUAD:
                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        if (start != new devDept.Geometry.Point3D(0, 0, 0))
                        {
                            AddQuadToPlane(start, end);
                            currentAction = Actions.NONE;
                        }
                        FormToStruct();
                        break;


                    // Each click draws a circle with the zone diameter _RAM_GLOBALE.i_zone_dia,
                    // centred on the snapped point. The tool stays active.
                    case Actions.ADD_CIRCLE:
                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        AddCircleToPlane(end, _RAM_GLOBALE.i_zone_dia);
                        FormToStruct();
                        break;


                    // Drawing a pipe run needs an active endpoint, which gives the node to extend
                    // and which of its outlets to use.
                    case Actions.ADD_V_PIPE:
                    case Actions.ADD_PIPE:
                        if (currentEndPoint == null)
                            return;

                        ScreenToPlane(location, pl, out end); SnapToGrid(ref end, start);
                        if (end == null)
                        {
                            logger.Error($"End == null (It was probably pressed ENTER with a vertical pipe while viewing the system from above)");
                            return;
                        }

                        // A negative ix on a sensor means the run starts from its exhaust rather
                        // than from a next slot.
                        int ix = currentEndPoint.index;
                        T_PipeNode nd1 = currentEndPoint.node;
                        pipe1 = null;

                        // From a fitting, a straight pipe is attached to the chosen outlet, and
                        // the new pipe's end becomes the next endpoint.
                        if (currentEndPoint.node is T_Fitting)
                        {
                            pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);

                            AddPipeToPlane(pipe1);
                            nd1.next[ix] = pipe1;
                            currentEndPoint = new U_EndPointItem(0, pipe1);
                        }
                        else if (currentEndPoint.node is T_SensorMachine && currentAction == Actions.ADD_V_PIPE)
                        {
                            pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);

                            AddPipeToPlane(pipe1);
                            if (ix >= 0)
                                nd1.next[ix] = pipe1;
                            else
                                (nd1 as T_SensorMachine).exhaust = pipe1;
                            currentEndPoint = new U_EndPointItem(0, pipe1);
                        }
                        else if (currentEndPoint.node is T_Elbow)
                        {
                            T_Pipe pipe2 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                            if (PipeFunction.GET_isOpposite(pipe2.GET_NODE_DIRECTION(0), currentEndPoint.node.GET_NODE_DIRECTION(0)))
                            {
                                _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(currentEndPoint.node.ID, true);
                                pipe_parent = _RAM_DESIGNER.current_tree.GET_Parent_Node(currentEndPoint.node.ID);
                                pipe_parent.next[0] = null;
                                nd1 = pipe_parent;

                                T_Elbow90 c1 = new T_Elbow90(nd1.out_position[0], nd1.GET_NODE_DIRECTION(0), pipe2.GET_NODE_DIRECTION(0), NodeType.N_ELBOW_90);
                                nd1.next[0] = c1;

                                nd1 = c1;
                                ix = 0;

                                AddElbowToPlane(c1);
                                // end is shifted by the elbow's outlet offset, so the pipe keeps
                                // the drawn length. Example: start (0,0,0), elbow outlet (0.1,0,0)
                                // and end (5,0,0) give a pipe from (0.1,0,0) to (5.1,0,0).
                                end += c1.out_position[0] - start;
                                pipe1 = new T_Pipe(c1.out_position[0], end, NodeType.N_PVC_PIPE);
                                AddPipeToPlane(pipe1);
                                nd1.next[ix] = pipe1;
                                currentEndPoint = new U_EndPointItem(0, pipe1);
                            }
                            else if (pipe2.GET_NODE_DIRECTION(0) == currentEndPoint.node.GET_NODE_DIRECTION(0))
                            {
                                pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                                AddPipeToPlane(pipe1);
                                nd1.next[ix] = pipe1;
                                currentEndPoint = new U_EndPointItem(0, pipe1);
                            }
                            else
                            {
                                T_Elbow90 c1 = new T_Elbow90(start, nd1.GET_NODE_DIRECTION(0), pipe2.GET_NODE_DIRECTION(0), NodeType.N_ELBOW_90);

                                nd1.next[ix] = c1;
                                nd1 = c1;
                                ix = 0;

                                AddElbowToPlane(c1);

                                end += c1.out_position[0] - start;
                                pipe1 = new T_Pipe(c1.out_position[0], end, NodeType.N_PVC_PIPE);
                                AddPipeToPlane(pipe1);
                                nd1.next[ix] = pipe1;
                                currentEndPoint = new U_EndPointItem(0, pipe1);
                            }
                        }
                        else if ((currentAction == Actions.ADD_PIPE && (nd1.position.X != end.X && nd1.position.Y != end.Y || nd1.position.Z != end.Z))
                                || (currentAction == Actions.ADD_V_PIPE && (nd1.GET_NODE_DIRECTION(0) != Directions.UP && nd1.GET_NODE_DIRECTION(0) != Directions.DOWN)))
                        {
                            T_Pipe pipe2 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                            // With free_move set, no elbow is inserted and the pipe joins the
                            // outlet directly.
                            if (!free_move)
                            {
                                T_Elbow90 c1;
                                if (ix >= 0)
                                {
                                    c1 = new T_Elbow90(start, nd1.GET_NODE_DIRECTION(0), pipe2.GET_NODE_DIRECTION(0), NodeType.N_ELBOW_90);
                                    nd1.next[ix] = c1;
                                }
                                else
                                {
                                    // A sensor exhaust has no incoming direction, so the elbow is
                                    // built as arriving DOWN and stored as the exhaust.
                                    c1 = new T_Elbow90(start, Directions.DOWN, pipe2.GET_NODE_DIRECTION(0), NodeType.N_ELBOW_90);
                                    (nd1 as T_SensorMachine).exhaust = c1;
                                }

                                nd1 = c1;
                                ix = 0;

                                AddElbowToPlane(c1);
                                end += c1.out_position[0] - start;
                                pipe1 = new T_Pipe(c1.out_position[0], end, NodeType.N_PVC_PIPE);

                            }
                            else
                            {
                                pipe1 = new T_Pipe(start, end, NodeType.N_PVC_PIPE);
                            }
                            AddPipeToPlane(pipe1);
                            nd1.next[ix] = pipe1;
                            currentEndPoint = new U_EndPointItem(0, pipe1);
                        }
                        else
                        {
                            // Otherwise the click continues the current pipe in its own line. The
                            // first drawn entity tagged with the pipe's GUID is removed, the
                            // pipe's end is stretched to the new point, it gets a new ID, and it
                            // is drawn again. Nodes that are not pipes are left unchanged.
                            if (nd1 is T_Pipe)
                            {
                                pipe1 = (T_Pipe)nd1;
                                foreach (devDept.Eyeshot.Entities.Entity ent in Entities)
                                {
                                    if (ent.EntityData is Guid)
                                    {
                                        if ((Guid)ent.EntityData == pipe1.ID)
                                        {
                                            Entities.Remove(ent);

                                            AsyncInvalidate();
                                            break;
                                        }
                                    }
                                }
                                pipe1.out_position[0] = end; pipe1.ID = Guid.NewGuid();
                                AddPipeToPlane(pipe1);
                            }
                        }


                        NotifyBillingUpdated();
                        ShowEndPoint(true);

                        // For keyboard-driven drawing, the camera retargets to the new end while
                        // its location's Z is saved and restored.
                        if (fromKeyboard)
                        {
                            double z = ActiveViewport.Camera.Location.Z;
                            if (end != null)
                                ActiveViewport.Camera.Target = end;
                            ActiveViewport.Camera.Location.Z = z;
                        }
                        break;

                    // A successful paste ends the tool. A failed one keeps it active and skips
                    // SnapTree.
                    case Actions.PASTE_BRANCH:
                        if (TryPasteCopiedBranchOnPipe(pipe, end))
                        {
                            currentEndPoint = null;
                            currentAction = Actions.NONE;
                        }
                        else
                            snapToPipe = false;
                        break;

                    // A click does nothing here in erase mode. Erasing happens in OnMouseDown and
                    // OnMouseMove.
                    case Actions.ERASE:
                        break;
                    #endregion
                }

                // Common work for every action that did not return early: the form is synced, the
                // current tree is ordered, and the edited tree's sensor, if one was found, is
                // marked NOT_CALCULATED.
                StructToForm();
                _RAM_DESIGNER.current_tree?.SET_Order();
                if (sensor != null && _RAM_GLOBALE.GET_Sensor_by_GUID(sensor.ID) != null)
                {
                    _RAM_GLOBALE.GET_Sensor_by_GUID(sensor.ID).i_calc_status = (int)TalmenexCalcolo.TALMENEX_CALCOLATION.NOT_CALCULATED;
                }

                // The result point becomes the anchor for the next segment and for the overlay
                // preview.
                start = end;
                if (snapToPipe)
                    SnapTree();
                SET_Label();
            }
            catch (Exception err)
            {
                logger.Error(err.Message);
            }
        }

        /// <summary>
        /// DRAW THE OVERLAY
        /// </summary>
        protected override void DrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams myParams)
        {
            // The preview is drawn only while a designer action is active, Eyeshot's own
            // ActionMode is None, and the cursor is off the viewport toolbar. Otherwise only the
            // base overlay is drawn.
            try
            {
                if (currentAction == Actions.NONE || ActionMode != devDept.Eyeshot.actionType.None || ActiveViewport.ToolBar.Contains(mouseLocation))
                {
                    base.DrawOverlay(myParams);
                    return;
                }

                // Picks the plane the cursor is projected onto. Pipe drawing uses a plane through
                // start, with the second argument set to true for ADD_V_PIPE. Insertions overwrite
                // start with the selected node's position and use its UP/DOWN direction for that
                // argument. Calibration and erasing use world XY.
                devDept.Geometry.Plane pl = null;
                switch (currentAction) //Plane
                {
                    case Actions.ADD_V_PIPE:
                    case Actions.ADD_PIPE:
                        pl = GeneratePlanXY(start, currentAction == Actions.ADD_V_PIPE);
                        if (currentEndPoint == null)
                        {
                            base.DrawOverlay(myParams);
                            return;
                        }
                        break;
                    case Actions.ADD_T:
                    case Actions.ADD_V_T:
                    case Actions.ADD_HOLE:
                    case Actions.ADD_FLEX:
                    case Actions.MOVE_HOLE:
                    case Actions.MOVE_T:
                    case Actions.ADD_TRAP:
                    case Actions.ADD_FILTER:
                    case Actions.PASTE_BRANCH:
                        if (selectedNode == null)
                        {
                            base.DrawOverlay(myParams);
                            return;
                        }
                        start = selectedNode.position;
                        pl = GeneratePlanXY(selectedNode.position, selectedNode.GET_NODE_DIRECTION(0) == Directions.UP || selectedNode.GET_NODE_DIRECTION(0) == Directions.DOWN);
                        break;
                    case Actions.CALIBRATE_SCALE:
                        pl = devDept.Geometry.Plane.XY;
                        break;
                    case Actions.ERASE:
                        pl = devDept.Geometry.Plane.XY;
                        break;
                    default:
                        pl = GeneratePlanXY(start, currentAction == Actions.ADD_V_PIPE);
                        break;
                }


                // A null plane returns without calling the base overlay.
                if (pl == null)
                    return;
                ScreenToPlane(mouseLocation, pl, out current);


                // Insertion previews snap onto the pipe only when the selection is a PVC pipe.
                // Erase and calibration use the raw point, and every other action snaps to the
                // grid from start.
                switch (currentAction)  //Snap
                {
                    case Actions.ADD_T:
                    case Actions.ADD_V_T:
                    case Actions.ADD_HOLE:
                    case Actions.ADD_FLEX:
                    case Actions.MOVE_HOLE:
                    case Actions.MOVE_T:
                    case Actions.ADD_TRAP:
                    case Actions.ADD_FILTER:
                    case Actions.PASTE_BRANCH:
                        if (selectedNode == null || selectedNode.TYPE != NodeType.N_PVC_PIPE)
                            break;
                        SnapToPipe(ref current, start, selectedNode.out_position[0]);
                        break;
                    case Actions.ERASE:
                        break;
                    case Actions.CALIBRATE_SCALE:
                        break;
                    default:
                        SnapToGrid(ref current, start);
                        break;
                }

                if (current == null)
                {
                    base.DrawOverlay(myParams);
                    return;
                }
                // The cross and arrow are drawn from current, then the base overlay is drawn after
                // the try block.
                DrawCross(myParams);
                DrawArrow();
            }
            catch (Exception err)
            {
                logger.Error(err.Message);
            }
            base.DrawOverlay(myParams);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // selectedEntity is reset on every press and set to the entity under the cursor, if
            // any.
            try
            {
                int item = GetEntityUnderMouseCursor(e.Location, true);
                selectedEntity = null;
                if (item != -1)
                {
                    selectedEntity = Entities[item];
                }
            }
            catch (Exception err)
            {
                logger.Error(err.Message);
            }

            try
            {
                //Show context menù when right clicking
                if (e.Button == MouseButtons.Right && !disableClick)
                {
                    // not_none is true when no action was active. It is read before NoAction
                    // clears the action, so the empty-area menu ApriCbmEmpty opens only if the
                    // user was idle. A right-click calls base.OnMouseUp and returns, so
                    // base.OnMouseDown is not reached.
                    bool not_none = currentAction == Actions.NONE;
                    NoAction();
                    if (selectedEntity != null)
                    {
                        OnMouseRightClick_Node(e, selectedEntity);
                    }
                    else if (not_none) //Apre il menu dei sensori solo se non stavo facendo altre modifiche
                        ApriCbmEmpty?.Invoke(this, new EventArgs(), new System.Drawing.Point(e.X, e.Y));

                    base.OnMouseUp(e);
                    return;
                }
            }
            catch (Exception err)
            {
                logger.Error(err.Message);
            }

            try
            {
                // A left press in erase mode starts the brush drag and erases under the point
                // unless the point is on the toolbar. AggiornaInput is raised only when at least
                // one entity was removed. Any other press clears the drag flag.
                if (currentAction == Actions.ERASE && e.Button == MouseButtons.Left)
                {
                    eraseBrushIsDragging = true;
                    if (!ActiveViewport.ToolBar.Contains(e.Location) && Erase2DEditorEntitiesAt(e.Location) > 0)
                    {
                        AggiornaInput?.Invoke(this, EventArgs.Empty);
                    }
                    base.OnMouseDown(e);
                    return;
                }

                eraseBrushIsDragging = false;
            }
            catch (Exception err)
            {
                logger.Error(err.Message);
            }

            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // During calibration, moving the mouse hides the tip, clears hover state, records the
            // cursor and repaints, so the overlay cross follows the mouse.
            if (currentAction == Actions.CALIBRATE_SCALE)
            {
                try
                {
                    MostraTip?.Invoke(this, EventArgs.Empty, null);
                    selectedEntity = null;
                    oldSelectedEntity = null;
                    mouseLocation = e.Location;
                    PaintBackBuffer(); SwapBuffers();
                }
                catch (Exception err)
                {
                    logger.Error(err.Message);
                }

                base.OnMouseMove(e);
                return;
            }

            if (currentAction == Actions.ERASE)
            {
                try
                {
                    MostraTip?.Invoke(this, EventArgs.Empty, null);
                    selectedEntity = null;
                    oldSelectedEntity = null;
                    mouseLocation = e.Location;

                    // Control.MouseButtons gives the live button state, so a release that happened
                    // anywhere ends the drag.
                    if ((Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left)
                    {
                        eraseBrushIsDragging = false;
                    }
                    if (!ActiveViewport.ToolBar.Contains(e.Location))
                    {
                        // current is kept on the Z = 0 plane for the erase overlay.
                        ScreenToPlane(e.Location, devDept.Geometry.Plane.XY, out current);

                        if (current != null)
                        {
                            current.Z = 0;
                        }

                        // Erasing continues on each move while dragging with the left button held.
                        // AggiornaInput is raised only when something was removed.
                        if (eraseBrushIsDragging && (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left && Erase2DEditorEntitiesAt(e.Location) > 0)
                        {
                            AggiornaInput?.Invoke(this, EventArgs.Empty);
                        }
                    }

                    PaintBackBuffer();
                    SwapBuffers();
                }
                catch (Exception err)
                {
                    logger.Error(err.Message);
                }

                base.OnMouseMove(e);
                return;
            }

            try
            {
                // oldSelectedEntity keeps the previously hovered entity, so the tip fires only
                // when the hovered entity changes.
                int item = GetEntityUnderMouseCursor(e.Location, true);
                if (item != -1)
                {
                    try
                    {
                        oldSelectedEntity = selectedEntity;
                        selectedEntity = Entities[item];
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    //Mostra la tip dei sensori
                    MostraTip?.Invoke(this, new EventArgs(), null);
                    selectedEntity = null;
                    OnMouseHover_Node(e, selectedEntity);
                }

                // A newly hovered entity that is not on a map layer shows its tip and returns
                // without repainting the back buffer.
                if (selectedEntity != null
                    && oldSelectedEntity != selectedEntity
                    && !PipeStatic.IsMapLayer((string)selectedEntity.LayerName)
                    )
                {


                    if (selectedEntity != null) //Mostro la Tip
                    {
                        MostraTip?.Invoke(this, new EventArgs(), null);
                        OnMouseHover_Node(e, selectedEntity);
                    }
                    base.OnMouseMove(e);
                    return;
                }

            }
            catch (Exception err)
            {
                logger.Error(err.Message);
            }

            try
            {
                // For any other move, the cursor position is recorded and the scene repainted, so
                // DrawOverlay can redraw the preview at the new mouse location.
                mouseLocation = e.Location;
                PaintBackBuffer(); SwapBuffers();
            }
            catch (Exception err) { logger.Error(err.Message); }

            base.OnMouseMove(e);
        }
    }
}
