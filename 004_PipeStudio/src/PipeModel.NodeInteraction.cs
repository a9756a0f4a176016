/*
 * Manages the pipe endpoint markers and the mouse handling for pipe nodes in the Eyeshot viewport.
 * ShowEndPoint rebuilds the markers: each visible endpoint of each tree on the current floor gets
 * a yellow Joint and arrow meshes. Each marker is recorded in endPointList as a U_EndPointItem, so
 * the hover and click handlers can match a picked entity back to its node and index; HideEndPoint
 * removes them all again. Clicking a marker while adding a pipe stores currentEndPoint and start,
 * which later drawing steps read. MoveNode and CopyNode only set currentAction and movedNode for
 * other handlers to act on. Hover builds a tooltip per node type, and right click opens the
 * matching context menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using NLog;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class PipeModel : devDept.Eyeshot.Model
    {
        /// <summary>
        /// Builds one arrow marker at an endpoint of node, points it along dir, adds it to the
        /// scene and registers it in endPointList. It returns the arrow, or null after logging if
        /// any step throws; in that case nothing is registered. isCurrent paints it red and makes
        /// it the currentEndPoint.
        /// </summary>
        public Entity AddArrowToPlane(int index, T_PipeNode node, PipeEnum.Directions dir, bool isCurrent = false)
        {
            try
            {
                Point3D point;
                // A non-negative index selects node.out_position; a negative index selects a
                // sensor extra position, -k mapping to ex_position[k-1], so -1 gives
                // ex_position[0] and -3 gives ex_position[2].
                if (index >= 0)
                {
                    point = node.out_position[index];
                }
                else
                {
                    // If node is not a T_SensorMachine the `as` cast yields null and the access
                    // throws; the inner catch then places the marker at the origin instead of
                    // abandoning it.
                    try
                    { point = (node as T_SensorMachine).ex_position[(index * -1) - 1]; }
                    catch(Exception)
                    { point = new Point3D(0, 0, 0); }
                }

                var entity = Mesh.CreateArrow(0.03, 0.3, 0.05, 0.3,16);
                // Stores the node ID, not the item, so the hover and click handlers can treat the
                // marker like any other picked entity carrying a node Guid.
                entity.EntityData = node.ID;//salvo il riferimento al nodo

                entity.EdgeStyle = Mesh.edgeStyleType.Sharp;

                // The arrow is built at the origin and, with no rotation, points the way this
                // method calls EAST; the switch picks at most one non-zero rotation to turn it.
                Translation translation = new Translation(point.X, point.Y, point.Z);
                Rotation rotation = new Rotation(0, Vector3D.AxisX);
                Rotation rotation2 = new Rotation(0, Vector3D.AxisY);

                // UP and DOWN tilt the arrow about Y by -90 and +90 degrees; SOUTH, WEST and NORTH
                // turn it about Z by -90, 180 and +90 degrees. EAST and any unlisted value, such
                // as none, keep both rotations at zero.
                switch (dir)
                {
                    case PipeEnum.Directions.UP:
                        rotation2 = new Rotation(Utility.DegToRad(-90), Vector3D.AxisY);
                        break;
                    case PipeEnum.Directions.DOWN:
                        rotation2 = new Rotation(Utility.DegToRad(90), Vector3D.AxisY);
                        break;
                    case PipeEnum.Directions.SOUTH:
                        rotation = new Rotation(Utility.DegToRad(-90), Vector3D.AxisZ);
                        break;
                    case PipeEnum.Directions.WEST:
                        rotation = new Rotation(Utility.DegToRad(180), Vector3D.AxisZ);
                        break;
                    case PipeEnum.Directions.NORTH:
                        rotation = new Rotation(Utility.DegToRad(90), Vector3D.AxisZ);
                        break;
                    case PipeEnum.Directions.EAST:
                        break;
                }

                // Translation is the left factor, so the arrow is turned about the origin where
                // CreateArrow built it and then moved to point. Only one rotation is ever
                // non-zero, so the two rotations can be in either order.
                var matrix = translation * rotation * rotation2;

                entity.TransformBy(matrix);
                // Alpha 200 keeps the arrows slightly see-through, unlike the opaque joints.
                this.Entities.Add(entity, Color.FromArgb(200, isCurrent ? Color.Red : Color.Yellow));

                // Registering the item is what lets OnMouseClick_Node and OnMouseHover_Node
                // recognise this entity as an endpoint marker.
                U_EndPointItem item = new U_EndPointItem(index, node, entity, dir);
                endPointList.Add(item);
                if (isCurrent) { currentEndPoint = item; }

                return entity;
            }
            catch (Exception ex) { logger.Error(ex.Message); }

            return null;
        }

        /// <summary>
        /// Adds the round joint marker of radius 0.04 at an endpoint, using the same index
        /// convention and origin fallback as AddArrowToPlane. It returns null after logging on
        /// failure.
        /// </summary>
        public Entity AddSwitchJointToPlane(int index, T_PipeNode node)
        {
            try
            {
                Point3D point;
                if (index >= 0) point = node.out_position[index];
                else
                {
                    try { point = (node as T_SensorMachine).ex_position[(index * -1) - 1]; }
                    catch (Exception) { point = new Point3D(0, 0, 0); }
                }


                var entity = new Joint((Point3D)point, 0.04);
                entity.EntityData = node.ID;
                
                Joint joint = entity;
                Entities.Add(joint, Color.FromArgb(255, Color.Yellow));

                // Registered with direction none, so a click on the joint while adding a pipe
                // falls to the horizontal ADD_PIPE mode in OnMouseClick_Node.
                endPointList.Add(new U_EndPointItem(index, node, joint, PipeEnum.Directions.none));

                return joint;
            }
            catch (Exception ex) { logger.Error(ex.Message); }

            return null;
        }

        /// <summary>
        /// Only prepares a move: it sets currentAction and movedNode for the mouse handlers that
        /// perform the move. A node type with no case here leaves both values unchanged.
        /// </summary>
        public void MoveNode(T_PipeNode node)
        {
            if (node == null) return;

            try
            {
                switch (node.TYPE)
                {
                    case PipeEnum.NodeType.N_FITTING:
                    case PipeEnum.NodeType.N_FITTING_T:
                        currentAction = Actions.MOVE_T;
                        movedNode = node;
                        break;

                    case PipeEnum.NodeType.N_MANUAL_HOLE:
                        currentAction = Actions.MOVE_HOLE;
                        movedNode = node;
                        break;

                    case PipeEnum.NodeType.N_SENSOR:
                    case PipeEnum.NodeType.N_SENSOR_FA100:
                        movedNode = node;
                        // Sensors also resolve their global sensor record by the node ID into
                        // movedSensor, so the move can update both.
                        movedSensor = _RAM_GLOBALE.GET_Sensor_by_GUID(node.ID);
                        currentAction = Actions.MOVE_SENSOR;
                        break;

                    // Filters and traps are repositioned through their ADD_FILTER / ADD_TRAP
                    // action, not a dedicated move action.
                    case PipeEnum.NodeType.N_FILTER:
                    case PipeEnum.NodeType.N_TRAP:
                        currentAction = node.TYPE == PipeEnum.NodeType.N_FILTER ? Actions.ADD_FILTER : Actions.ADD_TRAP;
                        movedNode = node;
                        break;
                }
            }
            catch (Exception ex) { logger.Error(ex.Message); }
        }

        /// <summary>
        /// Sensors are copied in two steps: this sets COPY_SENSOR and movedNode for a later click
        /// to place the copy. Pipes are copied at once through CopyBranchFromPipe. Any other node
        /// type is ignored.
        /// </summary>
        public void CopyNode(T_PipeNode node)
        {
            if (node == null) return;

            try
            {
                switch (node.TYPE)
                {
                    case PipeEnum.NodeType.N_SENSOR:
                    case PipeEnum.NodeType.N_SENSOR_FA100:
                        movedNode = node;
                        currentAction = Actions.COPY_SENSOR;
                        break;
                    case PipeEnum.NodeType.N_PVC_PIPE:
                    case PipeEnum.NodeType.N_FLEX_PIPE:
                        CopyBranchFromPipe(node as T_Pipe);
                        break;
                }
            }
            catch (Exception ex) { logger.Error(ex.Message); }
        }

        /// <summary>
        /// Hover handler that sets selectedNode and _RAM_DESIGNER.current_tree as side effects and
        /// shows a tooltip built for the node type under the cursor.
        /// </summary>
        private void OnMouseHover_Node(MouseEventArgs e, devDept.Eyeshot.Entities.Entity entity)
        {
            try
            {
                //Punto attaccato
                if (endPointList.Exists(ent => ent.entity == entity))
                {
                    // Endpoint markers are checked first and return early, so hovering one leaves
                    // selectedNode as it was.
                    MostraTip(this, new EventArgs(), PipeFunction.GET_String("_Click per iniziare da qui"));
                    return;
                }

                // An empty spot or an entity with no data clears selectedNode, so later actions do
                // not act on the node that was hovered last.
                if (entity == null || entity.EntityData == null) { selectedNode = null; return; }

                var node_guid = (Guid)entity.EntityData;
                // The node is looked up on the floor currently shown in the designer, so it is not
                // found when the entity belongs to another floor.
                selectedNode = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Node_By_GUID(node_guid);
                if (selectedNode == null) return;
                var sens = _RAM_GLOBALE.GET_Sensor_by_GUID(node_guid);
                string output = "";
                T_PipeNode root;
                double dist = 0;
                double time = 0;
                // The tree holding the node becomes current_tree on every hover; distances and
                // times below are measured from this tree's root.
                _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(selectedNode.ID);
                switch (selectedNode.TYPE)
                {
                    case PipeEnum.NodeType.N_SENSOR:
                    case PipeEnum.NodeType.N_SENSOR_FA100:
                        var sensor = (T_SensorMachine)selectedNode;
                        // A sensor node without a linked physical sensor gets a hint to click and
                        // associate one instead of its label and coordinates.
                        if (sens != null)
                        {
                            output = PipeFunction.GET_String("_Sensore") + ": " + sens.s_label +
                            "\n" + PipeFunction.GET_String("_Coordinates") + ": " + selectedNode.position.X.ToString() + "," + selectedNode.position.Y.ToString() +
                            "\n" + PipeFunction.GET_String("_Quota") + ":" + selectedNode.position.Z.ToString();
                        }
                        else output = PipeFunction.GET_String("_Sensore fisico non associato (Click associare)");
                        break;

                    case PipeEnum.NodeType.N_ELBOW:
                    case PipeEnum.NodeType.N_ELBOW_90:
                        root = _RAM_DESIGNER.current_tree.root;
                        dist = _RAM_DESIGNER.current_tree.GET_Distance_Node_To_Node(root, selectedNode);
                        // Distances and lengths use two decimals, heights one, each followed by
                        // the configured length unit.
                        output = PipeFunction.GET_String("_Curva") + ":" + selectedNode.LABEL + "\n" + PipeFunction.GET_String("_Distanza dal sensore") + ":" + dist.ToString("N2") + PipeStatic.MeUnit.PLEN +
                        "\n" + PipeFunction.GET_String("_Lunghezza") + ":" + selectedNode.GET_NODE_LENGTH(0).ToString("N2") + PipeStatic.MeUnit.PLEN +
                        "\n" + PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;
                    case PipeEnum.NodeType.N_FITTING:
                    case PipeEnum.NodeType.N_FITTING_T:
                        root = _RAM_DESIGNER.current_tree.root;
                        dist = _RAM_DESIGNER.current_tree.GET_Distance_Node_To_Node(root, selectedNode);
                        output = PipeFunction.GET_String("_T") + ":" + selectedNode.LABEL + "\n" + PipeFunction.GET_String("_Distanza dal sensore") + ": " + dist.ToString("N2") + PipeStatic.MeUnit.PLEN +
                            "\n" + PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;

                    case PipeEnum.NodeType.N_FILTER:
                    case PipeEnum.NodeType.N_TRAP:
                        root = _RAM_DESIGNER.current_tree.root;
                        dist = _RAM_DESIGNER.current_tree.GET_Distance_Node_To_Node(root, selectedNode);
                        output = selectedNode.LABEL + "\n" + PipeFunction.GET_String("_Perdita di carico") + ": " + selectedNode.FIX_DP.ToString("N3") +
                            "\n" + PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;

                    case PipeEnum.NodeType.N_MANUAL_HOLE:
                    case PipeEnum.NodeType.N_END_CAP:
                    case PipeEnum.NodeType.N_FLEX_CAP:
                    case PipeEnum.NodeType.N_TEST_CAP:
                        root = _RAM_DESIGNER.current_tree.root;
                        dist = _RAM_DESIGNER.current_tree.GET_Distance_Node_To_Node(root, selectedNode);
                        // A stored r_time that is not zero is shown as it is; only a zero value
                        // makes it fall back to computing the transit time from this node to the
                        // tree root.
                        time = selectedNode.r_time != 0 ? selectedNode.r_time : _RAM_DESIGNER.current_tree.GET_Time_Node_To_Node(selectedNode, root);
                        // These four types are all read as T_Hole; if one of them is not, the
                        // access throws and the outer catch logs it, so no tooltip appears.
                        output = PipeFunction.GET_String("_HOLE") + ":" + selectedNode.LABEL +
                            "\n" + PipeFunction.GET_String("_DiametroTubo") + ": " + (selectedNode as T_Hole).r_dia.ToString("N1") + PipeStatic.MeUnit.HDIA +
                            "\n" + PipeFunction.GET_String("_Portata") + ": " + (selectedNode as T_Hole).r_flow.ToString("N3") + PipeStatic.MeUnit.FLOW +
                            "\n" + PipeFunction.GET_String("_Distanza dal sensore") + ": " + dist.ToString("N2") + PipeStatic.MeUnit.PLEN +
                            "\n" + PipeFunction.GET_String("_Tempo Transito") + ": " + time.ToString("N1") + "s" +
                            "\n" + PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;

                    case PipeEnum.NodeType.N_PVC_PIPE:
                    case PipeEnum.NodeType.N_FLEX_PIPE:
                        var pipe = (T_Pipe)selectedNode;
                        root = _RAM_DESIGNER.current_tree.root;
                        dist = _RAM_DESIGNER.current_tree.GET_Distance_Node_To_Node(root, selectedNode);
                        time = selectedNode.r_time != 0 ? selectedNode.r_time : _RAM_DESIGNER.current_tree.GET_Time_Node_To_Node(selectedNode, root);
                        // The flow is also turned into a speed using the pipe internal diameter
                        // and shown in brackets after the flow.
                        output = PipeFunction.GET_String("_Lunghezza") + ": " + pipe.GET_NODE_LENGTH(0).ToString("N2") + PipeStatic.MeUnit.PLEN +
                            "\n" + PipeFunction.GET_String("_Portata") + ": " + (selectedNode as T_Pipe).r_flow.ToString("N3") + PipeStatic.MeUnit.FLOW + "(" + PipeFunction.ConvertFlowToSpeed((selectedNode as T_Pipe).r_flow, (selectedNode as T_Pipe).PIPE_DIA_INT).ToString("N3") + PipeStatic.MeUnit.SPEED + ")" +
                            "\n" + PipeFunction.GET_String("_Distanza dal sensore") + ": " + dist.ToString("N2") + PipeStatic.MeUnit.PLEN +
                            "\n" + PipeFunction.GET_String("_Tempo Transito") + ": " + time.ToString("N1") + PipeStatic.MeUnit.FTIME +
                            "\n" + PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;
                }

                // Runs for every node type; a type with no case here shows an empty tooltip.
                MostraTip(this, new EventArgs(), output);
            }
            catch (Exception ex) { logger.Error(ex.Message); }
        }

        /// <summary>
        /// Opens the context menu for the right-clicked node at the cursor position, choosing the
        /// menu by node type. It ends with the current action cleared.
        /// </summary>
        private void OnMouseRightClick_Node(MouseEventArgs e, devDept.Eyeshot.Entities.Entity entity)
        {
            try
            {
                //Sono mappe o layer
                if (PipeStatic.IsMapLayer(entity.LayerName) || entity.LayerName == PipeStatic.LAYER_FRAME || entity.LayerName == PipeStatic.LAYER_2D_EDITOR) return;

                var node_guid = (Guid)entity.EntityData;
                // The extra true argument differs from the hover lookup; if no node comes back,
                // reading TYPE throws and the catch resets the action.
                selectedNode = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Node_By_GUID(node_guid, true);
                switch (selectedNode.TYPE)
                {
                    case PipeEnum.NodeType.N_SENSOR:
                    case PipeEnum.NodeType.N_SENSOR_FA100:
                        ApriCbmSensor(this, new EventArgs(), new Point(e.X, e.Y));
                        break;

                    case PipeEnum.NodeType.N_PVC_PIPE:
                    case PipeEnum.NodeType.N_FLEX_PIPE:
                        ApriCbmPipe(this, new EventArgs(), new Point(e.X, e.Y));
                        break;

                    case PipeEnum.NodeType.N_ELBOW:
                    case PipeEnum.NodeType.N_ELBOW_90:
                        ApriCbmElbow(this, new EventArgs(), new Point(e.X, e.Y));
                        break;

                    case PipeEnum.NodeType.N_MANUAL_HOLE:
                    case PipeEnum.NodeType.N_END_CAP:
                    case PipeEnum.NodeType.N_FLEX_CAP:
                    case PipeEnum.NodeType.N_TEST_CAP:
                        ApriCbmHole(this, new EventArgs(), new Point(e.X, e.Y));
                        break;

                    case PipeEnum.NodeType.N_FITTING:
                    case PipeEnum.NodeType.N_FITTING_T:
                    case PipeEnum.NodeType.N_FILTER:
                    case PipeEnum.NodeType.N_TRAP:
                        // Fittings, T fittings, filters and traps share one menu, which gets the
                        // node type to tell them apart.
                        ApriCbmFit(this, new EventArgs(), new Point(e.X, e.Y), selectedNode.TYPE);
                        break;
                    default:
                        currentAction = Actions.NONE;
                        ActionMode = devDept.Eyeshot.actionType.None;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                currentAction = PipeEnum.Actions.NONE;
                ActionMode = devDept.Eyeshot.actionType.None;
            }
            // Reached after every menu path and after the catch, so any pipe drawing or move in
            // progress ends once a context menu is opened.
            currentAction = Actions.NONE;
            ActionMode = devDept.Eyeshot.actionType.None;
        }

        /// <summary>
        /// Left click handler with three outcomes tried in order: pick an endpoint marker to start
        /// a pipe, edit the 2D layer, or pass a PVC pipe click to DoAction.
        /// </summary>
        public void OnMouseClick_Node(MouseEventArgs e, devDept.Eyeshot.Entities.Entity entity)
        {
            try
            {
                /////////////Gestiione Endpoint/////////////////////
                currentEndPoint = null;
                // A marker click only counts while ADD_PIPE or ADD_V_PIPE is active; otherwise it
                // falls through to the checks below with currentEndPoint left null.
                if (endPointList.Exists(ent => ent.entity == entity))
                {
                    try
                    {
                        var item = endPointList.Find(x => x.entity == entity);

                        var node = item.node;

                        Point3D point;
                        var index = item.index;
                        if (index >= 0)
                        {
                            point = node.out_position[index];
                        }
                        else
                        {
                            // No fallback here as in AddArrowToPlane: a bad sensor index throws
                            // and is swallowed by the empty catch, and the click then continues
                            // below.
                            point = (node as T_SensorMachine).ex_position[(index * -1) - 1];
                        }

                        if (currentAction == PipeEnum.Actions.ADD_V_PIPE || currentAction == PipeEnum.Actions.ADD_PIPE)
                        {
                            currentEndPoint = item;
                            // A copy of the endpoint becomes the start of the pipe and the origin
                            // of later drawing planes.
                            start = new Point3D(point.X, point.Y, point.Z);
                            // The arrow clicked decides the mode: a DOWN, NORTH or SOUTH arrow starts
                            // a vertical pipe, and any other arrow starts a horizontal one.
                            if (item.direction == PipeEnum.Directions.DOWN ||
                                item.direction == PipeEnum.Directions.NORTH || item.direction == PipeEnum.Directions.SOUTH)
                                currentAction = PipeEnum.Actions.ADD_V_PIPE;
                            else
                                currentAction = PipeEnum.Actions.ADD_PIPE;
                            // Redrawing marks the chosen endpoint: in ADD_V_PIPE mode a red NORTH
                            // arrow with a yellow EAST one, otherwise a red EAST arrow with a
                            // yellow NORTH one. So clicking the yellow arrow switches modes.
                            ShowEndPoint();
                            return;
                        }
                    }
                    catch (Exception) { }
                }

                // Only entities of the 2D editor layer reach these actions; for any other
                // currentAction the click falls through to the node handling.
                if (Entities.FindIndex(x => x.LayerName == PipeStatic.LAYER_2D_EDITOR && x == entity) != -1)
                {
                    switch (currentAction)
                    {
                        case Actions.ERASE:
                            Entities.Remove(entity);
                            // Erasing must remove the entity both from the scene and from the
                            // floor's i_2d_layer list, or the shape would stay in the design data.
                            _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_2d_layer.Remove(entity);
                            return;

                        case Actions.ADD_LINE:
                        case Actions.ADD_QUAD:
                        case Actions.ADD_CIRCLE:
                            // Lines, rectangles and circles are always drawn on the XY plane,
                            // whatever the node or the camera.
                            DoAction(e.Location, Plane.XY);
                            return;
                    }
                }

                // Markers are hidden before any node action; a click that started a pipe returned
                // earlier and kept them.
                HideEndPoint();

                try
                {
                    var entity_guid = (Guid)entity.EntityData;
                    selectedNode = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Node_By_GUID(entity_guid);

                    // The working plane goes through start, the last endpoint chosen, and is
                    // vertical only when the clicked node runs UP or DOWN.
                    var selectionPlane = GeneratePlanXY(start, (selectedNode.GET_NODE_DIRECTION() == PipeEnum.Directions.UP || selectedNode.GET_NODE_DIRECTION() == PipeEnum.Directions.DOWN));

                    // Only PVC pipes trigger DoAction and a billing update here; flex pipes and
                    // other nodes only become selectedNode.
                    if (selectedNode.TYPE == PipeEnum.NodeType.N_PVC_PIPE)
                    {
                        DoAction(e.Location, selectionPlane);
                        NotifyBillingUpdated();
                    }
                }
                catch (Exception)
                {
                    // Any failure while resolving the node, such as entity data that is not a Guid
                    // or a node not found, cancels the current action.
                    currentAction = PipeEnum.Actions.NONE;
                    ActionMode = devDept.Eyeshot.actionType.None;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds every endpoint marker on the current floor. HideEndPoint runs first so the
        /// markers never pile up across redraws.
        /// </summary>
        public void ShowEndPoint(bool showArrow = true)
        {
            HideEndPoint();

            foreach (T_PipeTree tree in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree)
            {
                T_PipeNode currentNode = null;
                var currentIndex = -1;
                // The current endpoint is read inside the tree loop, but the loop never changes
                // it, so every tree compares against the same node and index.
                if (currentEndPoint != null)
                {
                    currentNode = currentEndPoint.node;
                    currentIndex = currentEndPoint.index;
                }

                var endpoint_list = tree.GET_EndPoint_List();

                foreach (var endpoint in endpoint_list)
                {
                    // Endpoints of hidden nodes get no markers, so they cannot be hovered or
                    // clicked.
                    if (!endpoint.node.i_is_visible) continue;

                    // Only index -1, the first sensor extra position, takes this branch: it always
                    // gets a joint plus DOWN and EAST arrows, never a red one, and ignores
                    // showArrow.
                    if (endpoint.index == -1)
                    {
                        //Freccia inattiva
                        AddSwitchJointToPlane(endpoint.index, endpoint.node);
                        AddArrowToPlane(endpoint.index, endpoint.node, PipeEnum.Directions.DOWN);
                        AddArrowToPlane(endpoint.index, endpoint.node, PipeEnum.Directions.EAST);
                    }
                    else
                    {
                        AddSwitchJointToPlane(endpoint.index, endpoint.node);
                        // With showArrow false the other endpoints keep only their joints, which
                        // still start horizontal pipes when clicked.
                        if (showArrow)
                        {
                            if (endpoint.node == currentNode && endpoint.index == currentIndex)
                            {
                                // The red arrow shows the active mode and the yellow one the other
                                // mode; for example, ADD_V_PIPE gives a red NORTH arrow and a
                                // yellow EAST arrow.
                                PipeEnum.Directions primary_dir = (currentAction == PipeEnum.Actions.ADD_V_PIPE ? PipeEnum.Directions.NORTH : PipeEnum.Directions.EAST);
                                PipeEnum.Directions secondary_dir = (currentAction == PipeEnum.Actions.ADD_V_PIPE ? PipeEnum.Directions.EAST : PipeEnum.Directions.NORTH);
                                AddArrowToPlane(endpoint.index, endpoint.node, primary_dir, true);
                                AddArrowToPlane(endpoint.index, endpoint.node, secondary_dir);
                            }
                            else
                            {
                                //Freccia attiva
                                AddArrowToPlane(endpoint.index, endpoint.node, PipeEnum.Directions.UP);
                                // Endpoints that are not current offer UP and EAST; clicking UP
                                // starts a horizontal pipe, as UP is not one of the vertical
                                // triggers in OnMouseClick_Node.
                                AddArrowToPlane(endpoint.index, endpoint.node, PipeEnum.Directions.EAST);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every registered marker from the scene and empties endPointList, so old markers
        /// no longer match in the click and hover handlers.
        /// </summary>
        public void HideEndPoint()
        {
            try
            {
                endPointList.ForEach(ent => { Entities.Remove(ent.entity); });
                endPointList.Clear();
            }
            catch (Exception ex) { logger.Error(ex.Message); }
        }

        /// <summary>
        /// Returns the plane that mouse points are projected onto: the XY plane through
        /// current_point, or a vertical plane chosen from the camera. A null point, or any
        /// exception after logging, gives the default XY plane.
        /// </summary>
        public Plane GeneratePlanXY(Point3D current_point, bool isVertical)
        {
            try
            {
                if (current_point == null)
                    return Plane.XY;

                Plane plane = Plane.XY;
                if (isVertical)
                {
                    // Only the yaw of the first viewport's camera is used; roll and pitch are
                    // discarded.
                    base.Viewports[0].Camera.Rotation.ToEulerAngles(out _, out _, out double angleZ);
                    var angleZ_deg = Math.Round(Utility.RadToDeg(angleZ), 0);
                    // The yaw is rounded to whole degrees and compared exactly: 0 or 180 picks YZ,
                    // so 179.6 rounds to 180 and gives YZ. Every other value, including 90 or
                    // -180, picks XZ.
                    plane = (angleZ_deg == 0 || angleZ_deg == 180) ? Plane.YZ : Plane.XZ;
                }
                plane.Origin = current_point;
                return plane;
            }
            catch (Exception ex) { logger.Error(ex.Message); return Plane.XY; }
        }
    }
}
