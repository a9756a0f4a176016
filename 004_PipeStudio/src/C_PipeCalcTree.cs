/*
 * Models a pipe network as a tree of calculation nodes and provides traversal, bulk updates and
 * flow statistics over it. C_PipeCalcNode holds one entry per hole in parallel arrays, with its
 * children in next. C_PipeCalcTree walks the nodes in preorder through the shared visitList field,
 * which most methods rebuild before they iterate. Several methods also read and write
 * RAM_Calcolo.Instance, using stored_DIA diameters and stored temperatures from current_Tree to
 * zero or restore hole sizes and transport times. GET_Node_Info computes cumulative transport
 * times and flow statistics into the per-detector arrays at a given index. Exceptions are caught
 * and logged, and the method then returns a default value.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public class C_PipeCalcTree
    {
        /// <summary>
        /// Excluded from JSON so that CloneMe's serialization round trip does not include the
        /// logger.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public C_PipeCalcNode root;
        /// <summary>
        /// Filled by TreePreorder. GET_Node_Preorder_List assigns a new list on each call, so a
        /// list returned earlier is not changed by later traversals.
        /// </summary>
        List<C_PipeCalcNode> visitList;

        //valori testati per ottimizzare il flusso nell'albero
        public double[] i_deviation;
        /// <summary>
        /// Each array is indexed by the detector slot passed to GET_Node_Info and is sized
        /// MAX_NUM_DETECTOR in the constructor, so that index must stay below MAX_NUM_DETECTOR.
        /// </summary>
        public double[] i_varianza;
        public double[] i_closeness;
        public double[] i_max_time;
        public double[] i_total_flow;
        public double[] t_deviation;
        public int[] i_n_hole;

        //validazione calcoli
        public bool is_valid;
        public C_PipeCalcTree()
        {
            this.i_deviation = new double[PipeStatic.MAX_NUM_DETECTOR];
            this.i_varianza = new double[PipeStatic.MAX_NUM_DETECTOR];
            this.i_closeness = new double[PipeStatic.MAX_NUM_DETECTOR];
            this.i_max_time = new double[PipeStatic.MAX_NUM_DETECTOR];
            this.i_total_flow = new double[PipeStatic.MAX_NUM_DETECTOR];
            this.t_deviation = new double[PipeStatic.MAX_NUM_DETECTOR];
            this.i_n_hole = new int[PipeStatic.MAX_NUM_DETECTOR];
        }

        /// <summary>
        /// Metodo utilizzato per clonare l'albero
        /// </summary>
        /// <returns></returns>
        public C_PipeCalcTree CloneMe()
        {
            try
            {
                // Deep copy by JSON round trip: TypeNameHandling.All embeds type names so the
                // objects are rebuilt with their types, and MaxDepth is raised because each tree
                // level nests one level deeper in the JSON.
                var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(this, new Newtonsoft.Json.JsonSerializerSettings
                {
                    TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All,
                    MaxDepth = 2048
                });
                return Newtonsoft.Json.JsonConvert.DeserializeObject<C_PipeCalcTree>(serialized, new Newtonsoft.Json.JsonSerializerSettings
                {
                    TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All,
                    MaxDepth = 2048
                });
            }
            catch (Exception e) { this.logger.Error(e.Message); }
            // Reached only when serialization or deserialization throws, so callers must handle a
            // null clone.
            return null;
        }

        /// <summary>
        /// Metodo utilizzato per calcolare il totale della portata o del tempo 
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public double GET_Total(double[] array)
        {
            // An empty array gives 0. A null array throws inside the try, which is logged, and 0
            // is returned.
            double sum = 0;
            try
            {
                foreach (var x in array)
                {
                    sum += x;
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
            return sum;
        }

        /// <summary>
        /// Metodo utilizzato per calcolare il valore medio della portata o del tempo
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public double GET_AVG(double[] array)
        {
            double sum = 0;
            try
            {
                foreach (var x in array)
                {
                    sum += x;
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
            // Double division, so an empty array gives 0/0, which is NaN, rather than throwing.
            return sum / array.Length;
        }

        /// <summary>
        /// Metodo utilizzato per calcolare il valore massimo della portata o del tempo
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public double GET_Max(double[] array)
        {
            // array[0] is read before the try, so an empty or null array throws to the caller. The
            // array must have at least one element.
            double max = array[0];
            try
            {
                foreach (var x in array)
                {
                    if (x > max)
                    {
                        max = x;
                    }
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
            return max;
        }

        /// <summary>
        /// Metodo utilizzato per calcolare il valore minimo della portata o del tempo
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public double GET_Min(double[] array)
        {
            // Same precondition as GET_Max: the first element is read outside the try block.
            double min = array[0];
            try
            {
                foreach (var x in array)
                {
                    if (x < min)
                    {
                        min = x;
                    }
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
            return min;
        }

        /// <summary>
        /// Metodo ricorsivo utilizzato per visitare i nodi
        /// </summary>
        /// <param name="node"></param>
        private void TreePreorder(C_PipeCalcNode node)
        {
            try
            {
                // Null nodes end the recursion, which also covers null entries in a parent's next
                // list.
                if (node == null)
                {
                    return;
                }
                // The node is added before its children, which gives preorder, and children are
                // visited in the order of next. A node listed under two parents would appear
                // twice, and recursion depth equals tree depth.
                visitList.Add(node);
                foreach (var child in node.next)
                {
                    if (node == null)
                    {
                        return;
                    }
                    TreePreorder(child);
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
        }

        /// <summary>
        /// Metodo utilizzato per ottenere una lista di nodi in base alla tecnica Preorder
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public List<C_PipeCalcNode> GET_Node_Preorder_List(C_PipeCalcNode from = null)
        {
            try
            {
                // With no argument the walk starts at root. If root is null the result is an empty
                // list.
                if (from == null)
                {
                    from = root;
                }
                visitList = new List<C_PipeCalcNode>();
                TreePreorder(from);
            }
            catch (Exception e) { logger.Error(e.Message); }
            return visitList;
        }

        /// <summary>
        /// Metodo utilizzato per indicare la temperatura del test
        /// </summary>
        /// <param name="temp"></param>
        public void SET_TempNodeToTest(double temp = -1)
        {
            try
            {
                // Called first with true as the third argument, before the per-hole calls below,
                // which all pass false.
                RAM_Calcolo.Instance.current_Tree.SET_stored_temp(Guid.Empty, 0, true);
                foreach (var item_node in this.GET_Node_Preorder_List())
                {
                    foreach (var gid_dia in item_node.id_fori)
                    {
                        if (RAM_Calcolo.Instance.stored_DIA.ContainsKey(gid_dia))
                        {
                            // The default temp of -1 means each hole keeps its own computed
                            // transport time, found by the hole's position in id_fori. Example:
                            // id_fori = [a, b] gives tt_tempo_trasporto[1] for b. Any other temp
                            // is applied to every hole that is present in stored_DIA. IndexOf
                            // returns the first match, so a duplicated id uses its first slot.
                            var t = temp == -1 ? item_node.tt_tempo_trasporto[item_node.id_fori.ToList().IndexOf(gid_dia)] : temp;
                            RAM_Calcolo.Instance.current_Tree.SET_stored_temp(gid_dia, t, false);
                        }
                    }
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
        }

        /// <summary>
        /// Metodo utilizzato per ripristinare la configurazione dell'albero e calcolato in precedenza
        /// </summary>
        public void RESET_Hole()
        {
            try
            {
                // First pass: every node that has a stored hole id gets that diameter divided by
                // 1000, so a stored 3 becomes 0.003. The preorder list is rebuilt once for each
                // stored entry.
                foreach (var item_dia in RAM_Calcolo.Instance.stored_DIA)
                {
                    foreach (var item_node in this.GET_Node_Preorder_List())
                    {
                        var index = item_node.id_fori.ToList().IndexOf(item_dia.Key);
                        if (index > -1)
                        {
                            item_node.df_fori[index] = item_dia.Value / 1000;
                        }
                    }
                }
                foreach (var item_node in this.GET_Node_Preorder_List())
                {
                    foreach (var gid_dia in item_node.id_fori)
                    {
                        var index = item_node.id_fori.ToList().IndexOf(gid_dia);
                        // Second pass: transport times are restored only where the stored
                        // temperature is above -1. Other holes keep their current value.
                        var temp = RAM_Calcolo.Instance.current_Tree.GET_stored_temp(gid_dia);
                        if (temp>-1)
                        {
                            item_node.tt_tempo_trasporto[index] = temp;
                        }
                    }
                }
            }
            catch (Exception e) {logger.Error(e.Message); }
        }

        /// <summary>
        /// Metodo utilizzato per ripristinare il diametro dei fori a 0
        /// </summary>
        public void SET_HoleSizeToZero()
        {
            try
            {
                // Zeroes only holes whose id is a key in stored_DIA. Holes without a stored
                // diameter keep df_fori unchanged.
                foreach (var item_dia in RAM_Calcolo.Instance.stored_DIA)
                {
                    foreach (var item_node in this.GET_Node_Preorder_List())
                    {
                        var index = item_node.id_fori.ToList().IndexOf(item_dia.Key);
                        if (index > -1)
                        {
                            item_node.df_fori[index] = 0;
                        }
                    }
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
        }

        /// <summary>
        /// Metodo utilizzato per ottenere il nodo genitore
        /// </summary>
        /// <param name="GID"></param>
        /// <returns></returns>
        public C_PipeCalcNode GET_Parent_Node(Guid GID)
        {
            try
            {
                // Linear scan of the whole tree from root, returning the first node whose next
                // list contains the ID. The root or an unknown ID gives null.
                foreach (var childrens in GET_Node_Preorder_List())
                {
                    try
                    {
                        if (childrens.next == null)
                        {
                            continue;
                        }
                        if (childrens.next.ToList().Find(x => x == null ? false : x.ID_node == GID) != null)
                        {
                            return childrens;
                        }
                    }
                    catch (Exception e) {logger.Error(e.Message); }
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
            return null;
        }

        /// <summary>
        /// Metodo per la creazione della lista dei diametri dei fori per la tabella
        /// </summary>
        /// <returns></returns>
        public List<C_PipeDia> GET_Dia_List()
        {
            List<C_PipeDia> dia_list = new List<C_PipeDia>();
            try
            {
                // One C_PipeDia per node in preorder, built from that node's df_fori array and ID.
                foreach (var x in GET_Node_Preorder_List())
                {
                    C_PipeDia new_dia = new C_PipeDia(x.df_fori, x.ID_node);
                    dia_list.Add(new_dia);
                }
            }
            catch (Exception e) { logger.Error(e.Message); }
            return dia_list;
        }

        /// <summary>
        /// Metodi di ottenere nodi dalle estremità di un albero
        /// </summary>
        /// <returns></returns>
        public List<C_PipeCalcNode> GET_Node_EndPoint_List()
        {
            try
            {
                // Endpoints are nodes of the three cap types (end, flex and test). The result is
                // null only when the traversal throws.
                return GET_Node_Preorder_List().FindAll(x => x.TYPE == NodeType.N_END_CAP || x.TYPE == NodeType.N_FLEX_CAP || x.TYPE == NodeType.N_TEST_CAP);
            }
            catch (Exception e) { logger.Error(e.Message); }
            return null;
        }

        /// <summary>
        /// Metodo utilizzato per ottenere informazioni dai nodi per l'ottimizzazione dei calcoli tramite i parametri
        /// </summary>
        /// <param name="class_sens"></param>
        /// <param name="first_node"></param>
        /// <param name="index"></param>
        public void GET_Node_Info(HW_DetClass class_sens, C_PipeCalcNode first_node, int index)
        {
            try
            {
                // Works on the subtree starting at first_node, or on the whole tree when it is
                // null. The totals for this detector index are reset first, so repeated calls do
                // not accumulate.
                List<C_PipeCalcNode> node_list = GET_Node_Preorder_List(first_node);
                i_total_flow[index] = 0;
                i_n_hole[index] = 0;
                i_max_time[index] = 0;
                U_TreeParams treeparams = new U_TreeParams(class_sens);
                double max_q = 0;
                // Starts high so that the first positive flow replaces it. If no hole has positive
                // flow, min_q stays 9999 and max_q stays 0.
                double min_q = 9999;
                foreach (var node in node_list)
                {
                    // Time starts from the parent's tt_tempo_trasporto[0], or 0 at the root.
                    // GET_Parent_Node searches from root, so a subtree start still inherits its
                    // parent's time. Preorder puts a parent before its children, so a parent
                    // inside the subtree has already been updated in this call.
                    var pt = GET_Parent_Node(node.ID_node) == null ? 0 : GET_Parent_Node(node.ID_node).tt_tempo_trasporto[0];
                    // Walks the holes from last to first. Each time is pt plus its own segment
                    // time, but pt only grows at sensor holes. Example: pt = 0, ls = [2, 4], vt =
                    // [1, 2], both sensors: tt[1] = 2 and pt = 2, then tt[0] = 4 and pt = 4, which
                    // is what children read.
                    for (int i = node.ns_numero_sensori - 1; i >= 0; i--)
                    {
                        node.tt_tempo_trasporto[i] = pt + node.ls_distanze[i] / Math.Round(node.vt_velocita_tratto[i],3);
                        if (node.is_is_sens[i])
                        {
                            // A velocity that rounds to 0 adds no time to the running total.
                            pt += Math.Round(node.vt_velocita_tratto[i], 3) == 0 ? 0 : node.ls_distanze[i] / Math.Round(node.vt_velocita_tratto[i], 3);
                            if (node.mf_portata_foro[i] != 0)
                            {
                                // Only non-zero sensor flows are counted in the total and the hole
                                // count. Only positive ones update max_q and min_q.
                                i_total_flow[index] += node.mf_portata_foro[i];
                                i_n_hole[index]++;
                            }
                            if (node.mf_portata_foro[i] > 0)
                            {
                                if (max_q < node.mf_portata_foro[i]) max_q = node.mf_portata_foro[i];
                                if (min_q > node.mf_portata_foro[i]) min_q = node.mf_portata_foro[i];
                            }
                        }
                    }
                    // The tree's maximum time is the largest running total reached at the end of
                    // any node.
                    i_max_time[index] = Math.Max(i_max_time[index], pt);
                }
                i_deviation[index] = 0;
                t_deviation[index] = 0;
                // OPSENS is SENS percent of the smallest hole flow. With SENS 10 and min_q 2 it is
                // 0.2.
                var OPSENS = treeparams.SENS / 100 * min_q;
                i_total_flow[index] = Math.Round(i_total_flow[index], 2);
                // Mean flow per counted hole, rounded to 2 decimals. If no hole was counted, 0/0
                // gives NaN.
                var TOPQ = Math.Round(i_total_flow[index] / i_n_hole[index], 2);
                foreach (var node in node_list)
                {
                    // The loop bound is the length of mt_portata_tratto, which the constructor
                    // allocates with ns_numero_sensori, the same length as the other computed
                    // arrays.
                    for (int i = 0; i < node.mt_portata_tratto.Count(); i++)
                    {
                        if (node.is_is_sens[i] && node.mf_portata_foro[i] != 0)
                        {
                            // i_deviation sums squared differences from the mean, and t_deviation
                            // sums absolute differences. Flows 2 and 4 give mean 3, i_deviation 2
                            // and t_deviation 2.
                            i_deviation[index] += Math.Pow(TOPQ - node.mf_portata_foro[i], 2);
                            t_deviation[index] += Math.Max(TOPQ - node.mf_portata_foro[i], node.mf_portata_foro[i] - TOPQ);
                            // Sensitivity is OPSENS divided by the hole flow. With OPSENS 0.2,
                            // flows 2 and 4 give 0.1 and 0.05. A flow that rounds to 0 gets 0.
                            node.se_sensibilità[i] = Math.Round(node.mf_portata_foro[i], 3) == 0 ? 0 : OPSENS / node.mf_portata_foro[i];
                        }
                    }
                }
                // Closeness is the smallest flow as a percentage of the largest: flows 2 and 4
                // give 50.0. Varianza is the squared deviation per hole, so the same flows give
                // 1.0.
                i_closeness[index] = Math.Round(100 / max_q * min_q, 1);
                i_varianza[index] = Math.Round(i_deviation[index] / i_n_hole[index], 1);
            }
            catch (Exception e) { logger.Error(e.Message); }
        }

        /// <summary>
        /// Metodo utilizzato per ottenere il numero di connessioni T dell'albero
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public int GET_T_Number(C_PipeCalcNode from = null)
        {
            try
            {
                int output = 0;
                // Counts N_FITTING_T nodes in the subtree starting at from, or in the whole tree
                // when from is null.
                visitList = GET_Node_Preorder_List(from);
                foreach (var node in visitList)
                {
                    if (node.TYPE == NodeType.N_FITTING_T)
                    {
                        output++;
                    }
                }
                return output;
            }
            catch (Exception e) {logger.Error(e.Message); }
            return 0;
        }

        /// <summary>
        /// Metodo utilizzato per impostare tutti i nodi in fase di calcolo
        /// </summary>
        /// <param name="value"></param>
        public void SET_All_Is_Calc(bool value = false)
        {
            try
            {
                // Sets isCalc to value, false by default, on every node reachable from root.
                visitList = GET_Node_Preorder_List();
                foreach (var node in visitList)
                {
                    node.isCalc = value;
                }
            }
            catch (Exception e) {logger.Error(e.Message); }
        }
    }

    /// <summary>
    /// Calculation node. The caller's arrays (id_fori, df_fori, ls_distanze, is_sens) are stored as
    /// references, and the computed arrays are allocated with length ns_numero_sensori. Code that
    /// indexes them together assumes all of them share that length.
    /// </summary>
    public class C_PipeCalcNode
    {
        //T_numero_sensori
        public int ns_numero_sensori;
        public NodeType TYPE;
        public Guid[] id_fori;
        public double[] df_fori;
        //T_Lunghezza_tratto N;
        public double[] ls_distanze;
        //T_perdita_carico
        public double[] dp_curva;
        //T_portata_foro N;
        public double[] mf_portata_foro;
        //T_velocita Foro
        public double[] vf_velocita_foro;
        //T_portata_tratto
        public double[] mt_portata_tratto;
        //T_velocita_tratto
        public double[] vt_velocita_tratto;
        //tt_tempo_ritardo
        public double[] tt_tempo_trasporto;
        //se_sensibilità
        public double[] se_sensibilità;
        //Sensori OP STRUM
        public bool[] is_is_sens;
        //T_Perdita_tratto
        public double fix_dp;
        // T_Portata
        public double m_portata_tratto;
        //T_perdita_nodo
        public double dpf_perdita_carico;
        /// <summary>
        /// Set on every node by SET_All_Is_Calc and initialized to false in the constructor.
        /// </summary>
        public bool isCalc;
        public Guid ID_node;
        /// <summary>
        /// Children of this node, visited in list order by the preorder traversal. The constructor
        /// starts it as an empty list.
        /// </summary>
        public List<C_PipeCalcNode> next;
        /// <summary>
        /// Istanziatore di un nuovo nodo dell'albero calcolato
        /// </summary>
        /// <param name="ns_numero_sensori"></param>
        /// <param name="id_fori"></param>
        /// <param name="df_fori"></param>
        /// <param name="ls_distanze"></param>
        /// <param name="is_sens"></param>
        /// <param name="dp"></param>
        /// <param name="type"></param>
        /// <param name="ID"></param>
        public C_PipeCalcNode(int ns_numero_sensori, Guid[] id_fori, double[] df_fori, double[] ls_distanze, bool[] is_sens, double dp, NodeType type, Guid ID)
        {
            this.ns_numero_sensori = ns_numero_sensori;
            this.df_fori = df_fori;
            this.id_fori = id_fori;
            this.ls_distanze = ls_distanze;
            this.m_portata_tratto = 0;
            this.TYPE = type;
            mf_portata_foro = new double[ns_numero_sensori];
            vf_velocita_foro = new double[ns_numero_sensori];
            mt_portata_tratto = new double[ns_numero_sensori];
            vt_velocita_tratto = new double[ns_numero_sensori];
            tt_tempo_trasporto = new double[ns_numero_sensori];
            se_sensibilità = new double[ns_numero_sensori];
            this.fix_dp = dp;
            dpf_perdita_carico = 0;
            next = new List<C_PipeCalcNode>();
            ID_node = ID;
            isCalc = false;
            is_is_sens = is_sens;
        }
    }
}
