/*
 * Shows a small borderless dialog describing one node of a pipe tree. The constructor stores the
 * tree and the node. Only when the form is first shown does the Shown handler build a multi-line
 * text from the node's type and measurements and put it in the label. Distances are measured from
 * the tree root in Real mode, and values carry the unit suffixes from PipeStatic.MeUnit. OK closes
 * the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class FormDialogInfo : Form
    {
        /// <summary>
        /// Node whose details are listed; it must be non-null, since the Shown handler switches on
        /// its TYPE.
        /// </summary>
        private readonly T_PipeNode selectedNode;
        public T_PipeTree current_tree;
        #region FormDialogMessage

        /// <summary>
        /// ct supplies the root, distances, times and detector data, and sn is the node to
        /// describe. Both are read only later in Shown, so storing them after InitializeComponent
        /// is enough.
        /// </summary>
        public FormDialogInfo(T_PipeTree ct, T_PipeNode sn)
        {

            InitializeComponent();

            this.ImpostaLingua();
            this.ImpostaGrafica();

            selectedNode = sn;

            this.current_tree = ct;
        }
        #endregion

        public void ImpostaLingua()
        {
        }


        private void FormDialogMessage_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs from the constructor before any text is set: Refresh repaints at once and
        /// Invalidate queues a further paint.
        /// </summary>
        public void ImpostaGrafica()
        {
            this.Refresh();
            this.Invalidate();
        }
        private void btnOk_Click(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FormDialogMessage_Shown(object sender, EventArgs e)
        {

            // Each branch builds str from scratch, and a node type with no case leaves it empty.
            string str = "";
            T_PipeNode root = null;
            double v_distance = 0;
            double v_tempo_transit = 0;
            #region COMMON

            // Numbers use the N format: N2 turns 12.345 into 12.35, N1 keeps one decimal and N3
            // three, with group and decimal separators taken from the current culture.
            switch (selectedNode.TYPE)
            {
                case PipeEnum.NodeType.N_ELBOW:
                case PipeEnum.NodeType.N_ELBOW_90:
                    {
                        root = current_tree.root;
                        // Distance runs from the root to the selected node along the tree in Real
                        // mode.
                        v_distance = current_tree.GET_Distance_Node_To_Node(root, selectedNode, PipeEnum.TreeMeasureMode.Real);


                        str = PipeFunction.GET_String("_Curva") + ":" + selectedNode.LABEL + "\n";
                        str += PipeFunction.GET_String("_Distanza dal sensore") + ":" + v_distance.ToString("N2") + PipeStatic.MeUnit.PLEN + "\n";
                        // Elbows also report their own length; fittings below omit it.
                        str += PipeFunction.GET_String("_Lunghezza") + ":" + selectedNode.GET_NODE_LENGTH(0).ToString("N2") + PipeStatic.MeUnit.PLEN + "\n";
                        str += PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;

                        break;
                    }
                case PipeEnum.NodeType.N_FITTING:
                case PipeEnum.NodeType.N_FITTING_T:
                    {
                        root = current_tree.root;
                        v_distance = current_tree.GET_Distance_Node_To_Node(root, selectedNode, PipeEnum.TreeMeasureMode.Real);


                        str = PipeFunction.GET_String("_T") + ":" + selectedNode.LABEL + "\n";
                        str += PipeFunction.GET_String("_Distanza dal sensore") + ": " + v_distance.ToString("N2") + PipeStatic.MeUnit.PLEN + "\n";
                        str += PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;
                    }
                case PipeEnum.NodeType.N_FILTER:
                case PipeEnum.NodeType.N_TRAP:
                    {
                        root = current_tree.root;
                        v_distance = current_tree.GET_Distance_Node_To_Node(root, selectedNode, PipeEnum.TreeMeasureMode.Real);


                        // Filters and traps show their label passed through GET_String rather than
                        // after a prefix, then FIX_DP with three decimals and no unit suffix.
                        str = PipeFunction.GET_String(selectedNode.LABEL) + "\n";
                        str += PipeFunction.GET_String("_Perdita di carico") + ": " + selectedNode.FIX_DP.ToString("N3") + "\n";
                        str += PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;

                        break;
                    }
                case PipeEnum.NodeType.N_MANUAL_HOLE:
                case PipeEnum.NodeType.N_END_CAP:
                case PipeEnum.NodeType.N_FLEX_CAP:
                case PipeEnum.NodeType.N_TEST_CAP:
                    {
                        root = current_tree.root;
                        v_distance = current_tree.GET_Distance_Node_To_Node(root, selectedNode, PipeEnum.TreeMeasureMode.Real);
                        // A nonzero cached r_time is used as is. Only when it is 0 is the time
                        // computed, here from the selected node to the root, the reverse order of
                        // the distance call.
                        v_tempo_transit = selectedNode.r_time != 0 ? selectedNode.r_time : current_tree.GET_Time_Node_To_Node(selectedNode, root);

                        str = PipeFunction.GET_String("_HOLE") + ":" + selectedNode.LABEL + "\n";
                        // These four types are cast to T_Hole, so each such node must be a T_Hole
                        // instance or the cast throws InvalidCastException.
                        str += PipeFunction.GET_String("_DiametroTubo") + ": " + ((T_Hole)selectedNode).r_dia.ToString("N1") + PipeStatic.MeUnit.HDIA + "\n";
                        // A hole with r_dia of 0 or less shows N/D for flow and transit time
                        // instead of numbers; for example r_dia 0 prints N/D even if r_flow holds
                        // a value.
                        str += PipeFunction.GET_String("_Portata") + ": " + (((T_Hole)selectedNode).r_dia > 0 ? ((T_Hole)selectedNode).r_flow.ToString("N3") + PipeStatic.MeUnit.FLOW : "N/D") + "\n";
                        str += PipeFunction.GET_String("_Distanza dal sensore") + ": " + v_distance.ToString("N2") + PipeStatic.MeUnit.PLEN + "\n";
                        // Hole transit time carries a literal s suffix, while the pipe branch
                        // below uses MeUnit.FTIME.
                        str += PipeFunction.GET_String("_Tempo Transito") + ": " + (((T_Hole)selectedNode).r_dia > 0 ? v_tempo_transit.ToString("N1") + "s" : "N/D") + "\n";
                        str += PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;

                        break;
                    }
                case PipeEnum.NodeType.N_PVC_PIPE:
                case PipeEnum.NodeType.N_FLEX_PIPE:
                    {
                        // Pipe nodes must be T_Pipe instances. The speed in brackets comes from
                        // ConvertFlowToSpeed applied to the flow and PIPE_DIA_INT.
                        T_Pipe temp2 = (T_Pipe)selectedNode;
                        root = current_tree.root;
                        v_distance = current_tree.GET_Distance_Node_To_Node(root, selectedNode, PipeEnum.TreeMeasureMode.Real);
                        v_tempo_transit = selectedNode.r_time != 0 ? selectedNode.r_time : current_tree.GET_Time_Node_To_Node(selectedNode, root);


                        str = PipeFunction.GET_String("_Tubo") + " " + PipeFunction.GET_String("_Lunghezza") + ": " + temp2.GET_NODE_LENGTH(0).ToString("N2") + PipeStatic.MeUnit.PLEN + "\n";
                        str += PipeFunction.GET_String("_Portata") + ": " + ((T_Pipe)selectedNode).r_flow.ToString("N3") + PipeStatic.MeUnit.FLOW + "(" + PipeFunction.ConvertFlowToSpeed(((T_Pipe)selectedNode).r_flow, ((T_Pipe)selectedNode).PIPE_DIA_INT).ToString("N3") + PipeStatic.MeUnit.SPEED + ")" + "\n";
                        str += PipeFunction.GET_String("_Distanza dal sensore") + ": " + v_distance.ToString("N2") + PipeStatic.MeUnit.PLEN + "\n";
                        str += PipeFunction.GET_String("_Tempo Transito") + ": " + v_tempo_transit.ToString("N1") + PipeStatic.MeUnit.FTIME + "\n";
                        str += PipeFunction.GET_String("_Altezza") + ": " + selectedNode.position.Z.ToString("N1") + PipeStatic.MeUnit.PLEN;
                        break;
                    }
                case PipeEnum.NodeType.N_SENSOR:
                case PipeEnum.NodeType.N_SENSOR_FA100:
                    {
                        T_SensorMachine temp3 = (T_SensorMachine)selectedNode;
                        // The total length is taken from this sensor in Real mode and printed with
                        // plain ToString, so unlike the other lengths it is not rounded and
                        // carries no unit.
                        double v_tot_leng = current_tree.GET_TotalNodesLenght(temp3, PipeEnum.TreeMeasureMode.Real);
                        str = PipeFunction.GET_String("_Macchina:") + " " + temp3.LABEL.ToString() + "\n";
                        str += PipeFunction.GET_String("_Lunghezza") + ": " + v_tot_leng.ToString() + "\n";
                        // Detector data comes from the tree rather than the node: index 0 is the
                        // first detector and 1 the second, so i_class and i_num_hole need at least
                        // two entries.
                        str += PipeFunction.GET_String("_detector1") + ": " + PipeFunction.GET_String("_Classe") + " " + current_tree.i_class[0].ToString() + "\n" + PipeFunction.GET_String("_detector1") + ": " + PipeFunction.GET_String("_Numero Fori:") + " " + current_tree.i_num_hole[0].ToString() + "\n";
                        str += PipeFunction.GET_String("_detector2") + ": " + PipeFunction.GET_String("_Classe") + " " + current_tree.i_class[1].ToString() + "\n" + PipeFunction.GET_String("_detector2") + ": " + PipeFunction.GET_String("_Numero Fori:") + " " + current_tree.i_num_hole[1].ToString();

                        break;
                    }
            }

            #endregion

            // Set once after the switch; an unlisted node type leaves the label empty.
            lblMsg.Text = str;
        }
    }



}
