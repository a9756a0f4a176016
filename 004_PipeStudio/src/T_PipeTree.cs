/*
 * Holds a tree of pipe nodes for one sensor layout and offers the queries, edits and statistics
 * run on it. Every traversal goes through TreePreorder, which appends to the shared visitList
 * field; each public query resets that list first, so two traversals never mix. Edits such as
 * SET_Delete_Node, SET_Elbow_To_Fitting and SET_Fitting_To_Elbow find a node's parent by Guid,
 * relink `next` slots or a sensor's `exhaust`, then give the moved or removed subtree fresh Guids.
 * SET_Statistics copies results from a C_PipeCalcTree into per-detector arrays. Almost every
 * method logs any exception and returns a default value instead of rethrowing.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    /// <summary>
    /// Nodes link downward only, through `next` arrays, plus an `exhaust` branch on T_SensorMachine
    /// nodes. A parent is found by searching the whole tree, so each parent lookup costs one full
    /// traversal.
    /// </summary>
    public class T_PipeTree
    {
        /// <summary>
        /// Public field, so Json.NET writes it into the JSON produced by CloneMe and by any other
        /// serialization of the tree.
        /// </summary>
        public string i_json_version = "1.1";
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Top of the tree. Its `next[i]` slot is the start of the branch that detector slot i uses
        /// in SET_Statistics and i_num_hole.
        /// </summary>
        public T_PipeNode root;       
        /// <summary>
        /// Buffer that TreePreorder fills. Callers replace it with a new list before each
        /// traversal, so a list returned earlier is not changed by later calls.
        /// </summary>
        private List<T_PipeNode> visitList;
        public List<T_Accessory> accessoryList;

        // CALCOLATI
        public double[] i_squar_dev;
        /// <summary>
        /// This and the arrays below hold one entry per detector slot, indexed like root.next, and
        /// are sized PipeStatic.MAX_NUM_DETECTOR.
        /// </summary>
        public double[] i_c_variation;
        public double[] i_variance;
        public double[] i_c_closeness;
        public double[] i_total_deviation;
        public double[] i_total_flow;
        public double[] i_min_flow;
        public double[] i_average;
        /// <summary>
        /// Computed again on every read. It always has two entries, counting non-test sensing holes
        /// under root.next[0] and root.next[1], with 0 for a missing root or branch.
        /// </summary>
        public int[] i_num_hole
        {
            get
            {
                // Each entry runs a full traversal through GET_Hole_Preorder_List, which also
                // replaces visitList.
                return new int[2]
                {
                    root != null && root.next[0] != null ? GET_Hole_Preorder_List(root.next[0]).Count() : 0,
                    root != null && root.next[1] != null ? GET_Hole_Preorder_List(root.next[1]).Count() : 0
                };
            }
        }
        /// <summary>
        /// Filled by SET_Statistics with the array reference taken from the calculation tree, not
        /// with a copy.
        /// </summary>
        public double[] i_max_time;
        /// <summary>
        /// Starts at 200 for every slot in the constructor and is overwritten per branch by
        /// SET_Statistics.
        /// </summary>
        public int[] i_sens;
        public System.Collections.Generic.List<ClassWhy>[] i_why_list;
        public HW_DetClass[] i_class;
        public int[] i_num_hole_in_class;

        /// <summary>
        /// Per-node cache of time values keyed by node Guid. GET_Time_Node_To_Node returns a value
        /// from it instead of walking the tree when the key exists.
        /// </summary>
        private Dictionary<System.Guid, double> _stored_TEMP = new Dictionary<System.Guid, double>();

        /// <summary>
        /// Creates every per-detector array at full size, so code can index all slots before any
        /// statistics have been set.
        /// </summary>
        public T_PipeTree(T_PipeNode root = null)
        {
            this.root = root;
            i_squar_dev = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_c_variation = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_variance = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_c_closeness = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_total_deviation = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_total_flow = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_min_flow = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_average = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_max_time = new double[PipeStatic.MAX_NUM_DETECTOR];
            i_sens = new int[PipeStatic.MAX_NUM_DETECTOR];
            i_why_list = new System.Collections.Generic.List<ClassWhy>[PipeStatic.MAX_NUM_DETECTOR];
            i_class = new HW_DetClass[PipeStatic.MAX_NUM_DETECTOR];
            i_num_hole_in_class = new int[PipeStatic.MAX_NUM_DETECTOR];
            accessoryList = new List<T_Accessory>();
            for (int i = 0; i < PipeStatic.MAX_NUM_DETECTOR; i++)
            {
                // Why lists start empty, never null, so SET_Statistics can Union into them
                // straight away.
                i_why_list[i] = new System.Collections.Generic.List<ClassWhy>();
                i_sens[i] = 200;
            }
        }

        /// <summary>
        /// Deep-copies the tree by serializing it to JSON and reading it back. Returns null if
        /// either step throws.
        /// </summary>
        public T_PipeTree CloneMe()
        {
            try
            {
                // TypeNameHandling.All writes each object's concrete type, so derived node types
                // come back as the same classes and not as plain T_PipeNode. MaxDepth is raised
                // because each node nests one level deeper than its parent. With Json.NET's
                // default settings only public members are written, so the private _stored_TEMP
                // and visitList start fresh in the copy.
                string jsonString = JsonConvert.SerializeObject(this, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, MaxDepth = 2048 });
                                
                return JsonConvert.DeserializeObject<T_PipeTree>(jsonString, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, MaxDepth = 2048 });
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Copies calculation results for every detector slot that has a branch under root, then
        /// classifies each hole of that branch. Slots with no branch only get their why list
        /// cleared. Run it after the calculation tree is computed, because it reads hole r_flow
        /// values set by that step.
        /// </summary>
        public void SET_Statistics(C_PipeCalcTree tree, HW_DetClass[] s_class)
        {
            try
            {
                // These four assignments share the array objects of the calculation tree, so later
                // writes to either tree's arrays show up in both.
                i_total_flow = tree.i_total_flow;
                i_total_deviation = tree.i_deviation;
                i_c_closeness = tree.i_closeness;
                i_max_time = tree.i_max_time;

                // A new array, so slots without a branch read 0 for minimum flow.
                i_min_flow = new double[PipeStatic.MAX_NUM_DETECTOR];
                for (int i = 0; i < PipeStatic.MAX_NUM_DETECTOR; i++)
                {
                    if (root.next[i] == null)
                    {
                        i_why_list[i] = new System.Collections.Generic.List<ClassWhy>();
                        continue;
                    }

                    // Mean flow per counted hole, rounded to two decimals. For example, a total
                    // flow of 10 over 3 holes gives 3.33.
                    i_average[i] = System.Math.Round(tree.i_total_flow[i] / i_num_hole[i], 2);
                    // A calculated variance of -1 means none was supplied, so total deviation
                    // divided by hole count is used instead.
                    i_variance[i] = tree.i_varianza[i] == -1 ? i_total_deviation[i] / i_num_hole[i] : tree.i_varianza[i];
                    i_c_variation[i] = 100 - i_c_closeness[i];
                    i_num_hole_in_class[i] = 0;                                        
                    i_class[i] = s_class[i];
                    // Reset for each slot so reasons from an earlier run do not carry over.
                    i_why_list[i] = new System.Collections.Generic.List<ClassWhy>();

                    double max_flow = 0;
                    // Start value for the search. It stays 9999 if no hole has a flow that rounds
                    // above 0.00.
                    double min_flow = 9999;

                    foreach (T_Hole node in this.GET_Hole_Preorder_List(root.next[i]))
                    {
                        var my_class = PipeFunction.GetClass(this, node, i);

                        var my_why = PipeFunction.GetClassWhy(this, node, i, s_class[i]);
                        // Union drops repeated reasons, so each reason appears at most once per
                        // slot.
                        i_why_list[i] = i_why_list[i].Union(my_why).ToList();

                        // Counts holes whose class is no greater than the requested class.
                        if (s_class[i] >= my_class)
                            i_num_hole_in_class[i]++;

                        // i_class starts from the requested class and only rises to the worst
                        // class of the holes; holes with class none never lower or set it.
                        if (i_class[i] <= my_class && my_class != HW_DetClass.none)
                            i_class[i] = my_class;

                        if (max_flow < node.r_flow) max_flow = node.r_flow;
                        // Flows that round to 0.00 are skipped, so holes with no flow do not set
                        // the minimum.
                        if (min_flow > node.r_flow && System.Math.Round(node.r_flow, 2) > 0) min_flow = node.r_flow;
                    }

                    i_min_flow[i] = System.Math.Round(min_flow, 2);

                    // Sensitivity scales the SENS value of the requested class by the ratio of
                    // minimum to total flow. For example, SENS 100, minimum 0.5 and total 5 give
                    // 10. Convert.ToInt32 rounds to the nearest integer.
                    i_sens[i] = System.Convert.ToInt32((new U_TreeParams(s_class[i])).SENS * i_min_flow[i] / i_total_flow[i]);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }       

        /// <summary>
        /// Removes a node and relinks its neighbours, with handling chosen by node type. Nodes not
        /// found in this tree are ignored.
        /// </summary>
        public void SET_Delete_Node(T_PipeNode node)
        {
            if (node == null) return;
            if (!GET_Contains_Node(node.ID))
                return;

            // my_index is -1 when the node hangs from a sensor's `exhaust` and not from a `next`
            // slot. Several cases below use that to choose which link to clear.
            var parent = GET_Parent_Node(node.ID);
            var my_index = GET_Parent_Index_Node(node);
            var parent_index = GET_Parent_Index_Node(parent);
            try
            {
                switch (node.TYPE)
                {
                    case NodeType.N_SENSOR:
                    case NodeType.N_SENSOR_FA100:
                        {
                            // Deleting a sensor removes the designer's current tree from the
                            // current floor, not the node alone, and unlinks any sensor record
                            // whose i_tree_id matched that tree's root.
                            RAM_Globale.Instance.Solution.Design.r_Floor[ucDesigner.RAM_Designer.Instance.floor_index].r_Tree.Remove(ucDesigner.RAM_Designer.Instance.current_tree);
                            // R_SENSOR
                            R_Sensor my_sensor = RAM_Globale.Instance.Solution.Sensors.Find(x => x.i_tree_id == ucDesigner.RAM_Designer.Instance.current_tree.root.ID);
                            if (my_sensor != null)
                                my_sensor.i_tree_id = Guid.Empty;
                        }
                        break;
                    case NodeType.N_FITTING:
                    case NodeType.N_FITTING_T:
                    case NodeType.N_FILTER:
                    case NodeType.N_TRAP:
                        {
                            // For each connected output, if the parent pipe and that output pipe
                            // point the same way, the two are replaced in the grandparent by one
                            // new pipe running from the parent's start to the output's end, which
                            // takes over the output's continuation. Otherwise the parent pipe's
                            // outputs are cleared.
                            T_Pipe preT = (T_Pipe)parent;
                            for (int i = 0; i < node.next.Length; i++)
                            {
                                if (node.next[i] != null)
                                {
                                    var iNode = (T_Pipe)node.next[i];
                                    if (preT.GET_NODE_DIRECTION(0) == iNode.GET_NODE_DIRECTION(0))
                                    {
                                        var new_pipe = new T_Pipe(preT.position, iNode.out_position[i], preT.TYPE);
                                        new_pipe.next[i] = iNode.next[i];
                                        var gp = GET_Parent_Node(parent.ID);
                                        var prei = GET_Parent_Index_Node(parent);
                                        gp.next[prei] = new_pipe;
                                    }
                                    else
                                        preT.next = new T_PipeNode[preT.MAX_NUM_OUT];
                                }
                            }
                        }
                        break;
                    case NodeType.N_END_CAP:
                    case NodeType.N_TEST_CAP:
                        {
                            parent.next[my_index] = null;
                        }
                        break;
                    case NodeType.N_MANUAL_HOLE:
                        {
                            // Removing a manual hole joins the pipe before it and the pipe after
                            // it into one new straight pipe, placed in the grandparent's slot and
                            // continuing with the second pipe's next node.
                            var preT = (T_Pipe)parent;
                            var myN = (T_Pipe)node.next[0];
                            var new_pipe = new T_Pipe(preT.position, myN.out_position[0], preT.TYPE);
                            new_pipe.next[0] = myN.next[0];
                            var gp = GET_Parent_Node(parent.ID);
                            var prei = GET_Parent_Index_Node(parent);
                            gp.next[prei] = new_pipe;
                        }
                        break;
                    case NodeType.N_ELBOW:
                    case NodeType.N_ELBOW_90:
                        {
                            parent.next[my_index] = null;                            
                        }
                        break;
                    case NodeType.N_PVC_PIPE:
                        {
                            // If the pipe's parent is a hole or an elbow, that parent is detached
                            // as well. An elbow hanging from a sensor exhaust (parent_index -1) is
                            // removed by clearing `exhaust`.
                            if (parent is T_Hole) GET_Parent_Node(parent.ID).next[parent_index] = null;
                            else if (parent is T_Elbow)
                            {
                                var g_parent = GET_Parent_Node(parent.ID);
                                if (parent_index >= 0) g_parent.next[parent_index] = null;
                                else ((T_SensorMachine)g_parent).exhaust = null;
                            }
                            else if (my_index == -1) ((T_SensorMachine)parent).exhaust = null;
                            else parent.next[my_index] = null;
                        }
                        break;
                    case NodeType.N_FLEX_PIPE:
                        {
                            if (parent is T_Hole) GET_Parent_Node(parent.ID).next[parent_index] = null;
                            else if (parent is T_Elbow)
                            {
                                var g_parent = GET_Parent_Node(parent.ID);
                                if (parent_index >= 0) g_parent.next[parent_index] = null;
                                else ((T_SensorMachine)g_parent).exhaust = null;
                            }
                            else
                            {
                                // A flex pipe on a T fitting first tries to collapse the T: the
                                // pipe feeding the T and the T's first output are merged when they
                                // share a direction, as in the fitting case above. The flex pipe
                                // is then detached from the T.
                                if (parent is T_FittingT)
                                {
                                    var pipe = (T_Pipe)GET_Parent_Node(parent.ID);
                                    var next = (T_Pipe)parent.next[0];

                                    if (pipe.GET_NODE_DIRECTION(0) == next.GET_NODE_DIRECTION(0))
                                    {
                                        var new_pipe = new T_Pipe(pipe.position, next.out_position[0], pipe.TYPE);
                                        new_pipe.next[0] = next.next[0];

                                        var p_pipe = GET_Parent_Node(pipe.ID);
                                        var i_pipe = GET_Parent_Index_Node(pipe);
                                        p_pipe.next[i_pipe] = new_pipe;
                                    }
                                    else
                                        pipe.next = new T_PipeNode[pipe.MAX_NUM_OUT];
                                }

                                if (my_index == -1) ((T_SensorMachine)parent).exhaust = null;
                                else parent.next[my_index] = null;
                            }
                        }
                        break;
                }

                // The removed node and everything still linked below it get new Guids, so lookups
                // keyed by the old IDs no longer match them.
                var l_parent = GET_Node_Preorder_List(node);
                foreach (var parentNode in l_parent)
                {
                    parentNode.ID = System.Guid.NewGuid();
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Replaces an elbow with a T fitting at the same spot and keeps the elbow's first child.
        /// Other node types pass through without a change of links.
        /// </summary>
        public void SET_Elbow_To_Fitting(T_PipeNode node)
        {
            if (node == null) return;
            if (!GET_Contains_Node(node.ID))
                return;

            var parent = GET_Parent_Node(node.ID);
            var my_index = GET_Parent_Index_Node(node);

            try
            {
                switch (node.TYPE)
                {
                    case NodeType.N_ELBOW:
                    case NodeType.N_ELBOW_90:
                        {
                            T_Elbow preT = (T_Elbow)node;
                            var child = (T_Pipe)node.next[0];
                            // The T is placed at the elbow's position and takes the elbow's slot
                            // in the parent. The child is then moved onto the T's first output.
                            var new_T = new T_FittingT(preT.position, NodeType.N_FITTING_T);
                            if (my_index >= 0) parent.next[my_index] = new_T;
                            else ((T_SensorMachine)parent).exhaust = new_T;
                            new_T.next[0] = child;
                            // Moves the child's whole subtree by the offset between its current
                            // start and the T's first output, so the geometry stays joined.
                            SET_Node_Position_From(child, child.position, new_T.out_position[0]);
                            child.ID = System.Guid.NewGuid();
                        }
                        break;
                }

                // The old elbow still points to the child, so this renews the Guids of the elbow
                // and of the whole moved subtree.
                var l_parent = GET_Node_Preorder_List(node);
                foreach (var parentNode in l_parent)
                {
                    parentNode.ID = System.Guid.NewGuid();
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Moves every node under f_node, and a sensor's exhaust branch, by the vector to minus
        /// from. For example, from (0,0,0) to (10,0,5) adds 10 to X and 5 to Z of every position
        /// and output position. The points are changed in place.
        /// </summary>
        public void SET_Node_Position_From(T_PipeNode f_node, Point3D from, Point3D to)
        {
            try
            {
                visitList = new List<T_PipeNode>();
                // TreePreorder follows only `next`, so a sensor's exhaust branch has to be added
                // on its own.
                if (f_node is T_SensorMachine) TreePreorder(((T_SensorMachine)f_node).exhaust);
                TreePreorder(f_node);

                var xPrior = to.X - from.X;
                var yPrior = to.Y - from.Y;
                var zPrior = to.Z - from.Z;
                foreach (var node in visitList)
                {
                    node.position.X += xPrior;
                    node.position.Y += yPrior;
                    node.position.Z += zPrior;

                    // Keeps the sensor's exhaust start point the same object as its moved
                    // position.
                    if (f_node is T_SensorMachine)
                        ((T_SensorMachine)f_node).ex_position[0] = f_node.position;

                    for (int i = 0; i < node.MAX_NUM_OUT; i++)
                    {
                        try
                        {
                            // Empty output slots are skipped. An error on one slot is logged and
                            // the other slots still move.
                            if (node.out_position[i] == null) continue;

                            node.out_position[i].X += xPrior;
                            node.out_position[i].Y += yPrior;
                            node.out_position[i].Z += zPrior;
                        }
                        catch (System.Exception ex)
                        {
                            logger.Error(ex.Message);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Sets a sensor's direction and recomputes its output points. Child nodes are not moved,
        /// and calls on other node types do nothing.
        /// </summary>
        public void SET_Rotate_Sensor(T_PipeNode node, PipeEnum.Directions dir)
        {
            if (node == null) return;

            if (!(node is T_SensorMachine))
                return;
            try
            {
                T_SensorMachine t_Node = (T_SensorMachine)node;
                t_Node.s_direction = dir;
                t_Node.SET_OUT_POSITION();
                // A new ID marks the sensor as changed for anything keyed by node ID.
                t_Node.ID = System.Guid.NewGuid();
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Stores a time value for a node. When clear is true the whole cache is emptied first,
        /// even if the ID is Guid.Empty, which is then not stored.
        /// </summary>
        public void SET_stored_temp(Guid ID, double value, bool clear = false)
        {
            try
            {
                if (clear)
                    _stored_TEMP.Clear();

                if (ID == Guid.Empty)
                    return;

                // Removing first makes this an overwrite, so Add never fails on a duplicate key.
                if (_stored_TEMP.ContainsKey(ID))
                    _stored_TEMP.Remove(ID);

                _stored_TEMP.Add(ID, value);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Builds a calculation node for the straight line that runs from t_node up to the nearest
        /// stop found by GET_SingleLine_List. The line is split into nodeNum segments, one per hole
        /// plus one. Each segment holds the diameter, ID and sens flag of the node that starts it
        /// and the summed length of the non-hole nodes after it. Example: t_node, pipe of length 2,
        /// hole H, pipes of length 3 and 1 gives two segments, t_node with length 2 and H with
        /// length 4.
        /// </summary>
        public C_PipeCalcNode GET_C_NodeFromT_Node(T_PipeNode t_node)
        {
            var singleLine = GET_SingleLine_List(t_node);
            // The hole count must match the break points handled in the loop below, or the arrays
            // would be too short.
            int nodeNum = this.GET_SingleLine_Hole_Number(t_node) + 1;
            double[] arrDia = new double[nodeNum];
            System.Guid[] arrID = new System.Guid[nodeNum];
            double[] arrLen = new double[nodeNum];
            bool[] arrSens = new bool[nodeNum];
            double f_dp = 0;

            try
            {
                int myC_NODE_Index = 0;
                double myC_NODE_Length = 0;
                System.Guid myC_NODE_Guid = t_node.ID;
                bool my_sens = t_node is T_Hole ? ((T_Hole)t_node).i_is_sens : true;
                // Sensors and T fittings start the first segment with diameter 0. Other start
                // nodes are read as holes.
                double myC_NODE_Dia = ((t_node is T_FittingT) || (t_node is T_SensorMachine)) ? 0.0 : 1.0 * ((T_Hole)t_node).r_dia / 1000;
                // With i_flex_cheat set, the start diameter is read from the node as a hole unless
                // it is a sensor or a T fitting with no flex pipe among its outputs.
                if ((RAM_Globale.Instance.i_flex_cheat) && ((t_node is T_FittingT && t_node.next.ToList().Find(x => x?.TYPE == PipeEnum.NodeType.N_FLEX_PIPE) == null) || t_node is T_SensorMachine) == false)
                    myC_NODE_Dia = 1.0 * ((T_Hole)t_node).r_dia / 1000;

                // No parent means a single segment built from t_node alone, using its own FIX_DP.
                if (singleLine == null)
                {
                    arrDia[myC_NODE_Index] = myC_NODE_Dia;
                    arrLen[myC_NODE_Index] = myC_NODE_Length;
                    arrID[myC_NODE_Index] = myC_NODE_Guid;
                    arrSens[myC_NODE_Index] = my_sens;
                    return new C_PipeCalcNode(nodeNum, arrID, arrDia, arrLen, arrSens, t_node.FIX_DP, t_node.TYPE, t_node.ID);
                }

                foreach (var singleNode in singleLine)
                {
                    // Fixed pressure drops are summed over the nodes of the line above t_node.
                    f_dp = f_dp + singleNode.FIX_DP;
                    if (singleNode is T_Hole)
                    {
                        // A hole closes the open segment and starts the next one with its own
                        // diameter, sens flag and ID, at length 0.
                        arrDia[myC_NODE_Index] = myC_NODE_Dia;
                        arrLen[myC_NODE_Index] = myC_NODE_Length;
                        arrID[myC_NODE_Index] = myC_NODE_Guid;
                        arrSens[myC_NODE_Index] = my_sens;
                        myC_NODE_Dia = 1.0 * ((T_Hole)singleNode).r_dia / 1000;
                        my_sens = ((T_Hole)singleNode).i_is_sens;
                        myC_NODE_Guid = singleNode.ID;
                        myC_NODE_Length = 0;
                        myC_NODE_Index++;
                    }
                    else
                    {
                        //Patch
                        if (RAM_Globale.Instance.i_flex_cheat)
                        {                            
                            // With the flag set, a fitting with a flex pipe output also closes the
                            // segment. The new segment takes its data from the node after that
                            // flex pipe.
                            if (singleNode is T_Fitting && singleNode.next.ToList().Find(x => x?.TYPE == PipeEnum.NodeType.N_FLEX_PIPE) != null)
                            {
                                var flex = (T_Hole)singleNode.next.ToList().Find(x => x?.TYPE == PipeEnum.NodeType.N_FLEX_PIPE).next[0];
                                arrDia[myC_NODE_Index] = myC_NODE_Dia;
                                arrLen[myC_NODE_Index] = myC_NODE_Length;
                                arrID[myC_NODE_Index] = myC_NODE_Guid;
                                arrSens[myC_NODE_Index] = my_sens;
                                myC_NODE_Dia = 1.0 * flex.r_dia / 1000;
                                my_sens = flex.i_is_sens;
                                myC_NODE_Guid = flex.ID;
                                myC_NODE_Length = 0;
                                myC_NODE_Index++;
                                continue;
                            }
                        }
                        // Non-break nodes only add their first-output length to the open segment.
                        myC_NODE_Length += singleNode.GET_NODE_LENGTH(0);
                    }
                }

                // Writes the last segment, which the loop leaves open.
                arrID[myC_NODE_Index] = myC_NODE_Guid;
                arrDia[myC_NODE_Index] = myC_NODE_Dia;
                arrLen[myC_NODE_Index] = myC_NODE_Length;
                arrSens[myC_NODE_Index] = my_sens;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            // If an exception occurred, the arrays are returned as far as they were filled.
            return new C_PipeCalcNode(nodeNum, arrID, arrDia, arrLen, arrSens, f_dp, t_node.TYPE, t_node.ID);
        }

        /// <summary>
        /// Searches the main tree, and with ex set also the root sensor's exhaust branch, for the
        /// first node with this Guid. Returns null if none is found.
        /// </summary>
        public T_PipeNode GET_Node_By_GUID(System.Guid guid, bool ex = true)
        {
            try
            {
                var nodeList = GET_Node_Preorder_List(null);

                if (ex && root != null && root is T_SensorMachine && ((T_SensorMachine)root).exhaust != null)
                    nodeList.AddRange(GET_Node_Preorder_List(((T_SensorMachine)root).exhaust));

                foreach (var node in nodeList)
                {
                    if (node.ID == guid)
                        return node;
                }
            }
            catch (System.Exception exc)
            {
                logger.Error(exc.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns the first node, in preorder, whose `next` holds the Guid, or a sensor whose
        /// exhaust has it. The root and unknown Guids give null. The exhaust branch is searched
        /// only for the root sensor.
        /// </summary>
        public T_PipeNode GET_Parent_Node(Guid GID)
        {
            List<T_PipeNode> nodeList = GET_Node_Preorder_List(null);

            if (root != null && root is T_SensorMachine && ((T_SensorMachine)root).exhaust != null)
                nodeList.AddRange(GET_Node_Preorder_List(((T_SensorMachine)root).exhaust));

            foreach (var node in nodeList)
            {
                try
                {
                    if (node.next == null) continue;

                    if (node.next.ToList().Find(x => x != null && x.ID == GID) != null)
                        return node;
                    else if (node is T_SensorMachine)
                        if (((T_SensorMachine)node).exhaust != null && ((T_SensorMachine)node).exhaust.ID == GID) return node;
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Preorder list of the subtree from the given node, or from root when null. Exhaust
        /// branches are not included.
        /// </summary>
        public List<T_PipeNode> GET_Node_Preorder_List(T_PipeNode from = null)
        {
            try
            {
                if (from == null) from = root;
                visitList = new List<T_PipeNode>();
                TreePreorder(from);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return visitList;
        }

        /// <summary>
        /// Holes under the given node. By default only holes that are sensing and not test holes
        /// are kept. all=true returns every hole.
        /// </summary>
        public List<T_Hole> GET_Hole_Preorder_List(T_PipeNode from = null, bool all = false)
        {
            if (from == null) from = this.root;
            var myList = this.GET_Node_Preorder_List(from);
            var listHole = new List<T_Hole>();

            try
            {
                foreach (T_PipeNode node in myList)
                {
                    if (node is T_Hole)
                        if (all || ((((T_Hole)node).i_is_test == false)
                            && (((T_Hole)node).i_is_sens == true)
                            ))
                            listHole.Add(((T_Hole)node));
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return listHole;
        }

        /// <summary>
        /// Ancestors from the nearest parent up to the root. Null input or the root give an empty
        /// list. Each step runs three full parent searches.
        /// </summary>
        public List<T_PipeNode> GET_Parent_List(T_PipeNode to = null)
        {
            List<T_PipeNode> myList = new List<T_PipeNode>();

            try
            {
                if (to == null) return myList;
                while (GET_Parent_Node(to.ID) != null)
                {
                    myList.Add(GET_Parent_Node(to.ID));
                    to = GET_Parent_Node(to.ID);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return myList;
        }

        /// <summary>
        /// Also looks in the root sensor's exhaust branch, unlike the plain preorder list.
        /// </summary>
        public bool GET_Contains_Node(Guid GID)
        {
            try
            {
                var nodeList = GET_Node_Preorder_List(null);

                if (this.root is T_SensorMachine && ((T_SensorMachine)root).exhaust != null)
                    nodeList.AddRange(GET_Node_Preorder_List(((T_SensorMachine)root).exhaust));

                return nodeList.Find(x => x.ID == GID) != null;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Looks only at the main tree, not at the exhaust branch.
        /// </summary>
        public bool GET_Contains_TestNode()
        {
            try
            {
                return GET_Node_Preorder_List(null).FindAll(x =>
                    (x is T_Hole)
                    && (((T_Hole)x).i_is_test == true)).Count > 0;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Records each test hole's diameter in the global stored_DIA by ID, then sets it to 0.
        /// stored_DIA is cleared first, so it holds only what the latest call captured.
        /// </summary>
        public void SET_TestNodeToZero()
        {
            try
            {
                RAM_Calcolo.Instance.stored_DIA.Clear();
                var result = GET_Node_Preorder_List(null).FindAll(x =>
                (x is T_Hole)
                && (((T_Hole)x).i_is_test == true));
                foreach (T_Hole hole in result)
                {
                    RAM_Calcolo.Instance.stored_DIA.Add(hole.ID, hole.r_dia);
                    hole.r_dia = 0;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Returns the cached time rounded to two decimals, or -1 when the node has none.
        /// </summary>
        public double GET_stored_temp(Guid ID)
        {
            double value = -1;
            try
            {
                if (_stored_TEMP.ContainsKey(ID))
                    value = System.Math.Round(_stored_TEMP[ID], 2);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return value;
        }

        /// <summary>
        /// Position of the node in its parent's `next`. It is -1 for a null node, for the root, and
        /// for a node linked only through a sensor's exhaust.
        /// </summary>
        public int GET_Parent_Index_Node(T_PipeNode from)
        {
            try
            {
                if (from == null) return -1;
                var parent = GET_Parent_Node(from.ID);
                if (parent == null) return -1;
                return parent.next.ToList().IndexOf(from);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return -1;
        }

        /// <summary>
        /// Real mode counts every node. Compliance mode leaves out flex pipes and nodes on a test
        /// path. A node that throws during the check is counted.
        /// </summary>
        private bool ShouldIncludeNodeInMeasure(T_PipeNode node, TreeMeasureMode measureMode)
        {
            try
            {
                if (node == null)
                    return false;

                if (measureMode == TreeMeasureMode.Compliance)
                {
                    if (node.TYPE == NodeType.N_FLEX_PIPE)
                        return false;

                    if (node.i_is_test_path)
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Sums each node's first-output length over the subtree from the given node, or from root,
        /// with the measure mode's exclusions. The exhaust branch is not counted.
        /// </summary>
        public double GET_TotalNodesLenght(T_PipeNode from = null, TreeMeasureMode measureMode = TreeMeasureMode.Real)
        {
            if (from == null) from = this.root;

            double lenght = 0;
            var myList = GET_Node_Preorder_List(from);
            try
            {
                foreach (T_PipeNode node in myList)
                {
                    if (ShouldIncludeNodeInMeasure(node, measureMode))
                        lenght += node.GET_NODE_LENGTH(0);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return lenght;
        }

        /// <summary>
        /// Counts nodes of the given type in the main tree, exhaust branch excluded.
        /// </summary>
        public int GET_Number_of(PipeEnum.NodeType type)
        {
            int number = 0;
            var myList = this.GET_Node_Preorder_List(null);
            try
            {
                foreach (T_PipeNode node in myList)
                {
                    if (node.TYPE == type)
                        number++;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return number;
        }

        public int GET_Sensor_Number()
        {
            int number = 0;
            var myList = this.GET_Node_Preorder_List(null);
            try
            {
                foreach (T_PipeNode node in myList)
                {
                    if (node is T_SensorMachine)
                        number++;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return number;
        }

        /// <summary>
        /// Walks up from `to`, adding each visited node's length but not the length of `from`. The
        /// loop ends normally only when it stands on `from` and `from` has no parent. Reaching a
        /// node with no parent in any other way returns 0.
        /// </summary>
        public double GET_Distance_Node_To_Node(T_PipeNode from, T_PipeNode to, TreeMeasureMode measureMode = TreeMeasureMode.Real)
        {
            double distance = 0;

            try
            {
                T_PipeNode my_parent = to;
                if (my_parent == null)
                    return 0;

                while (GET_Parent_Node(my_parent.ID) != null || my_parent != from)
                {
                    if (ShouldIncludeNodeInMeasure(my_parent, measureMode))
                        distance += my_parent.GET_NODE_LENGTH(0);
                    my_parent = GET_Parent_Node(my_parent.ID);

                    if (my_parent == null)
                        return 0;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return distance;
        }

        /// <summary>
        /// Travel time from `to` up the tree: the sum of length divided by velocity for each node
        /// with positive length and velocity. A cached value for `to` is returned as is, without
        /// rounding. Example: a pipe of length 4 at velocity 2 adds 2.
        /// </summary>
        public double GET_Time_Node_To_Node(T_PipeNode to, T_PipeNode from = null)
        {
            double time = 0;
            try
            {
                if (to == null) to = root;

                if (_stored_TEMP.ContainsKey(to.ID))
                    return _stored_TEMP[to.ID];

                T_PipeNode my_parent = to;

                // With `from` left null, the walk goes up to the root and includes it, then stops
                // when no parent is left.
                while (GET_Parent_Node(my_parent.ID) != null || my_parent != from)
                {
                    double distance = my_parent.GET_NODE_LENGTH(0);
                    if (my_parent.r_velocita != -1 && distance > 0 && my_parent.r_velocita > 0)
                    {
                        //Patch
                        if (!(my_parent.TYPE == NodeType.N_FLEX_PIPE && RAM_Globale.Instance.i_flex_cheat == true))
                            time += distance / my_parent.r_velocita;                        
                    }

                    my_parent = GET_Parent_Node(my_parent.ID);
                    if (my_parent == null) break;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return time;
        }

        /// <summary>
        /// Sums r_flow over sensing holes, test holes included, in the subtree from the given node
        /// or from root.
        /// </summary>
        public double GET_TotalFlow(T_PipeNode from = null)
        {
            double flow = 0;
            try
            {
                var nodeList = GET_Node_Preorder_List(from);
                foreach (T_PipeNode node in nodeList)
                {
                    if (node is T_Hole && ((T_Hole)node).i_is_sens)
                        flow += ((T_Hole)node).r_flow;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return flow;
        }

        /// <summary>
        /// Numbers every hole 1, 2, 3 and so on in preorder. Test and non-sensing holes are
        /// numbered too.
        /// </summary>
        public void SET_Order()
        {
            try
            {
                var nodeList = GET_Node_Preorder_List(null);

                int i_hole = 1;
                foreach (T_PipeNode node in nodeList)
                {
                    if (node is T_Hole)
                    {
                        node.INDEX = i_hole;
                        i_hole = i_hole + 1;
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Lists every empty output slot in the subtree, exhaust branch included. An FA100 sensor
        /// with no exhaust adds an entry with index -1.
        /// </summary>
        public List<U_EndPointItem> GET_EndPoint_List(T_PipeNode from = null)
        {
            if (from == null)
                from = this.root;

            visitList = new List<T_PipeNode>();
            List<U_EndPointItem> res = new List<U_EndPointItem>();

            try
            {
                if (from is T_SensorMachine) TreePreorder(((T_SensorMachine)from).exhaust);
                TreePreorder(from);

                foreach (T_PipeNode node in visitList)
                {
                    for (int i = 0; i < node.MAX_NUM_OUT; i++)
                    {
                        if (node.next[i] == null)
                        {
                            try
                            {
                                res.Add(new U_EndPointItem(i, node, null, PipeEnum.Directions.none));
                            }
                            catch (System.Exception ex)
                            {
                                logger.Error(ex.Message);
                            }
                        }
                    }
                    if (node.TYPE == NodeType.N_SENSOR_FA100 && (node as T_SensorMachine).exhaust == null)
                        res.Add(new U_EndPointItem(-1, node, null, PipeEnum.Directions.none));
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return res;
        }

        /// <summary>
        /// Collects nodes that end a line: end caps, test caps and fittings. With i_flex_cheat set,
        /// only fittings without a flex output count, and flex caps are left out. A sensor with
        /// both first outputs connected is also added.
        /// </summary>
        public List<T_PipeNode> GET_EndLine_List(T_PipeNode from = null)
        {
            if (from == null)
                from = this.root;

            visitList = new List<T_PipeNode>();
            List<T_PipeNode> res = new List<T_PipeNode>();

            try
            {
                TreePreorder(from);
                foreach (T_PipeNode node in visitList)
                {
                    if (RAM_Globale.Instance.i_flex_cheat)
                    {
                        if (node.TYPE == PipeEnum.NodeType.N_END_CAP || node.TYPE == PipeEnum.NodeType.N_TEST_CAP || (node is T_Fitting && node.next.ToList().Find(x => x?.TYPE == PipeEnum.NodeType.N_FLEX_PIPE) == null))
                            res.Add(node);
                    }
                    else if (node.TYPE == PipeEnum.NodeType.N_END_CAP || node.TYPE == PipeEnum.NodeType.N_TEST_CAP || node.TYPE == PipeEnum.NodeType.N_FLEX_CAP || node is T_Fitting)
                        res.Add(node);
                    if (node is T_SensorMachine && node.next[0] != null && node.next[1] != null)
                        res.Add(node);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return res;
        }

        /// <summary>
        /// Returns the ancestors of `from`, nearest first, up to but not including the first main
        /// pipe, FA100 sensor or line stop. It returns null when `from` is null or has no parent,
        /// and an empty list when the parent is itself a stop.
        /// </summary>
        public List<T_PipeNode> GET_SingleLine_List(T_PipeNode from)
        {
            if (from == null)
                return null;

            List<T_PipeNode> myList = new List<T_PipeNode>();
            try
            {
                var parent = GET_Parent_Node(from.ID);
                if (parent == null) return null;
                if (RAM_Globale.Instance.i_flex_cheat)
                {
                    while (parent != null && parent.TYPE != PipeEnum.NodeType.N_MAIN_PIPE && parent.TYPE != NodeType.N_SENSOR_FA100)
                    {
                        // With the flag set, the stop is a fitting without a flex pipe output. A
                        // fitting with one is kept as part of the line.
                        if (parent is T_Fitting && parent.next.ToList().Find(x => x?.TYPE == PipeEnum.NodeType.N_FLEX_PIPE) == null) break;
                        myList.Add(parent);
                        parent = GET_Parent_Node(parent.ID);
                    }
                }
                else
                {
                    // Without the flag, any T fitting ends the line.
                    while (parent != null && parent.TYPE != PipeEnum.NodeType.N_MAIN_PIPE && parent.TYPE != NodeType.N_SENSOR_FA100 && parent.TYPE != NodeType.N_FITTING_T)
                    {
                        myList.Add(parent);
                        parent = GET_Parent_Node(parent.ID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return myList;
        }

        /// <summary>
        /// Counts 90-degree elbows on the line from GET_SingleLine_List. It returns -1 for null
        /// input and 0 when there is no parent.
        /// </summary>
        public int GET_SingleLine_Curve_Number(T_PipeNode from)
        {
            if (from == null)
                return -1;

            int curveN = 0;
            try
            {
                var singleLine = this.GET_SingleLine_List(from);
                if (singleLine == null)
                    return 0;

                foreach (T_PipeNode node in singleLine)
                {
                    if (node is T_Elbow90)
                        curveN++;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return curveN;
        }

        /// <summary>
        /// Counts the segment breaks on the line, matching what GET_C_NodeFromT_Node splits on. It
        /// returns -1 for null input and 0 when there is no parent.
        /// </summary>
        public int GET_SingleLine_Hole_Number(T_PipeNode from)
        {
            if (from == null)
                return -1;

            int holeN = 0;
            try
            {
                var singleLine = GET_SingleLine_List(from);
                if (singleLine == null)
                    return 0;
                
                foreach (T_PipeNode node in singleLine)
                {
                    //Patch
                    if (RAM_Globale.Instance.i_flex_cheat)
                    {
                        // With the flag set, a fitting with a flex pipe output counts as a hole.
                        // Other non-hole nodes are skipped.
                        if (!(node is T_Hole))
                        {
                            if (node is T_Fitting)
                            {
                                if (node.next.ToList().Find(x => x?.TYPE == PipeEnum.NodeType.N_FLEX_PIPE) == null) continue;
                            }
                            else continue;
                        }
                        
                        holeN++;
                    }
                    else
                    {
                        if (node is T_Hole) holeN++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return holeN;
        }

        /// <summary>
        /// Counts sensing holes, test holes included, unlike GET_Hole_Preorder_List's default
        /// filter.
        /// </summary>
        public int GET_Hole_Number(T_PipeNode from = null)
        {
            int holeN = 0;
            try
            {
                var nodeList = GET_Node_Preorder_List(from);
                foreach (T_PipeNode node in nodeList)
                {
                    if (node is T_Hole && ((T_Hole)node).i_is_sens == true)
                        holeN++;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return holeN;
        }

        /// <summary>
        /// Returns the node's velocity, with the -1 value mapped to 0. A null node throws inside
        /// the try and also gives 0, so the default argument always returns 0.
        /// </summary>
        public double GET_Nominal_Flow(T_PipeNode from = null)
        {
            try
            {
                return from.r_velocita == -1 ? 0 : from.r_velocita;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return 0;
        }
        /// <summary>
        /// PVC pipes in the main tree with nothing after their first output.
        /// </summary>
        public List<T_PipeNode> GET_EmptyEndCap()
        {
            List<T_PipeNode> nodeList = GET_Node_Preorder_List(null);
            List<T_PipeNode> retList = new List<T_PipeNode>();

            try
            {                
                foreach (T_PipeNode pipe in nodeList)
                {
                    if (pipe.TYPE == NodeType.N_PVC_PIPE && pipe.next[0] == null)
                        retList.Add(pipe);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return retList;
        }
        /// <summary>
        /// T fittings in the main tree with at least one empty output.
        /// </summary>
        public List<T_PipeNode> GET_EmptyT()
        {
            List<T_PipeNode> nodeList = GET_Node_Preorder_List(null);
            List<T_PipeNode> retList = new List<T_PipeNode>();

            try
            {
                foreach (T_PipeNode fit in nodeList)
                {
                    if (fit.TYPE == NodeType.N_FITTING_T && fit.next.ToList().FindAll(x => x == null).Count > 0)
                        retList.Add(fit);
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
            }

            return retList;
        }

        /// <summary>
        /// True only for a T fitting in this tree whose parent is a pipe and that has exactly one
        /// connected output, itself a pipe, bending away from the parent. Example: parent up and
        /// child right gives true. Up and up, or up and down, give false.
        /// </summary>
        public bool CAN_Fitting_To_Elbow(T_PipeNode node)
        {
            try
            {
                if (node == null)
                    return false;
                if (!GET_Contains_Node(node.ID))
                    return false;

                var fittingT = node as T_FittingT;
                if (fittingT == null)
                    return false;

                var parent = GET_Parent_Node(node.ID) as T_Pipe;
                if (parent == null)
                    return false;

                var children = fittingT.next.Where(x => x != null).ToList();
                if (children.Count != 1)
                    return false;

                var child = children[0] as T_Pipe;
                if (child == null)
                    return false;

                Directions parentDir = parent.GET_NODE_DIRECTION(0);
                Directions childDir = child.GET_NODE_DIRECTION(0);
                if (parentDir == childDir)
                    return false;

                if (PipeFunction.GET_isOpposite(parentDir, childDir))
                    return false;

                return true;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
        }

        public bool SET_Fitting_To_Elbow(T_PipeNode node)
        {
            try
            {
                if (!CAN_Fitting_To_Elbow(node))
                    return false;

                var fittingT = (T_FittingT)node;
                var parent = (T_Pipe)GET_Parent_Node(node.ID);
                int parentIndex = GET_Parent_Index_Node(node);

                // The single connected output can be in any slot, so its index is searched rather
                // than assumed to be 0.
                int childIndex = System.Array.FindIndex(fittingT.next, x => x != null);
                if (childIndex < 0)
                    return false;

                var child = fittingT.next[childIndex] as T_Pipe;
                if (child == null)
                    return false;

                var parentDir = parent.GET_NODE_DIRECTION(0);
                var childDir = child.GET_NODE_DIRECTION(0);

                // The elbow takes the fitting's position and the parent's slot, with the parent's
                // direction in and the child's direction out.
                var new_elbow = new T_Elbow90(fittingT.position, parentDir, childDir, NodeType.N_ELBOW_90);
                parent.next[parentIndex] = new_elbow;
                new_elbow.next[0] = child;

                // Moves the child's subtree so its start meets the elbow's output.
                SET_Node_Position_From(child, child.position, new_elbow.out_position[0]);
                new_elbow.ID = System.Guid.NewGuid();

                // The elbow and every node under the child get new Guids. The removed T keeps its
                // Guid but is no longer linked.
                var subTree = GET_Node_Preorder_List(child);
                foreach (var treeNode in subTree)
                {
                    treeNode.ID = System.Guid.NewGuid();
                }

                return true;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Depth-first preorder: a node, then each `next` child in slot order, appended to the
        /// current visitList. Callers must set visitList first. Exhaust branches are not followed,
        /// and recursion depth grows with path length.
        /// </summary>
        private void TreePreorder(T_PipeNode node)
        {

            try
            {
                if (node == null)
                    return;

                visitList.Add(node);

                foreach (var childNode in node.next)
                {
                    TreePreorder(childNode);
                }
            }
            catch (System.Exception ex)
            {
                // A failure inside one child's call is logged there, so its sibling subtrees are
                // still visited.
                logger.Error(ex.Message);
            }
        }
    }
}
