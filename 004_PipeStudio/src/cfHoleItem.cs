/*
 * Editor tile for one hole of the current pipe tree on a given branch, showing its label,
 * diameter, flow, distance, transport time, sensitivity and a logo comparing the hole's detection
 * class with the sensor's class for that branch. StructToForm reads the hole and the shared
 * calculation singletons into the controls. Edits go back through FormToStruct, which writes the
 * hole and raises RefreshCalc so the owner can recalculate. The combo must be filled before the
 * first StructToForm.
 */
using NLog;
using System;
using System.Drawing;
using System.Linq;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class cfHoleItem : PipeUserControl
    {

        public delegate void EventHandlerRefreshCalc(EventArgs args);
        /// <summary>
        /// Starting with an empty delegate lets RefreshCalc be raised with no null check when
        /// nobody subscribed.
        /// </summary>
        public event EventHandlerRefreshCalc RefreshCalc = delegate { };

        /// <summary>
        /// Stays false while the constructor fills the controls, so the change events fired there
        /// neither write back into the hole nor raise RefreshCalc.
        /// </summary>
        readonly bool refresh_struct;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        readonly RAM_Calcolo _RAM_CALCOLO = RAM_Calcolo.Instance;

        readonly T_Hole hole;
        readonly int branch;

        public cfHoleItem(ref T_Hole hole, int branch)
        {
            InitializeComponent();
            this.hole = hole;
            this.branch = branch;
            this.RiempiDim();
            this.StructToForm();
            refresh_struct = true;
        }

        public void RiempiDim()
        {
            try
            {
                foreach (var hDim in _RAM_GLOBALE.i_hole_sizes)
                {
                    // Flex caps get only sizes up to 8, and every other hole type gets the whole
                    // list, each with the diameter unit.
                    if (!(this.hole.TYPE == NodeType.N_FLEX_CAP && hDim > 8))
                        cbDim.Items.Add(hDim.ToString() + PipeStatic.MeUnit.HDIA);
                }
            }
            catch (Exception f)
            {
                logger.Error(f.Message);
            }
        }

        public override void StructToForm()
        {

            try
            {
                // A diameter that isn't in the combo gives -1, which clears the selection.
                int dimIndex = _RAM_GLOBALE.i_hole_sizes.ToList().IndexOf(hole.r_dia);
                // The list index doubles as the combo position; with 10 sizes but 6 flex-cap
                // items, index 7 clears the selection.
                cbDim.SelectedIndex = dimIndex < cbDim.Items.Count ? dimIndex : -1;

                // A nonzero r_time is used as is, while 0 falls back to the time the tree computes
                // for this hole.
                double totalTime = hole.r_time != 0 ? hole.r_time : _RAM_CALCOLO.current_Tree.GET_Time_Node_To_Node(hole);
                double ndist = _RAM_CALCOLO.current_Tree.GET_Distance_Node_To_Node(_RAM_CALCOLO.current_Tree.root, hole, TreeMeasureMode.Real);
                double totalFlow = _RAM_CALCOLO.current_Tree.GET_TotalFlow();
                int holeNumber = _RAM_CALCOLO.current_Tree.GET_Hole_Number();
                double nsens = hole.r_flow > 0.0 ? hole.r_sens : 0.0;
                Bitmap bitmap = Properties.Resources.calc_hole;
                HW_DetClass cl = PipeFunction.GetClass(_RAM_CALCOLO.current_Tree, hole, branch);
                // Within the sensor's class the default is green A; otherwise the smallest reason
                // from GetClassWhy picks the bitmap, and no reasons keep the plain hole.
                if (cl <= _RAM_CALCOLO.current_Sensor.Get_Class(branch))
                    bitmap = Properties.Resources.calc_hole_dust_green_A;
                else
                {
                    var why = PipeFunction.GetClassWhy(_RAM_CALCOLO.current_Tree, hole, branch, _RAM_CALCOLO.current_Sensor.Get_Class(branch));
                    if (why.Count == 0)
                        bitmap = Properties.Resources.calc_hole;
                    else
                    {

                        var whymin = why.Min();
                        bitmap = PipeStatic.WhyBitmap[whymin];
                    }
                }
                // For none, A, B and C this switch replaces the bitmap chosen above, so a reason
                // bitmap survives only for other class values.
                switch (cl)
                {
                    case HW_DetClass.none:
                        if (hole.r_flow == 0)
                            bitmap = Properties.Resources.calc_hole_dust_red;
                        else
                            bitmap = Properties.Resources.calc_hole_dust_yellow_A;
                        break;

                    case HW_DetClass.A:

                        // Green when the sensor's class is at least the hole's, yellow otherwise,
                        // which relies on the enum order of the classes.
                        if (_RAM_CALCOLO.current_Sensor.Get_Class(branch) >= cl)
                            bitmap = Properties.Resources.calc_hole_dust_green_A;
                        else
                            bitmap = Properties.Resources.calc_hole_dust_yellow_A;
                        break;

                    case HW_DetClass.B:

                        if (_RAM_CALCOLO.current_Sensor.Get_Class(branch) >= cl)
                            bitmap = Properties.Resources.calc_hole_dust_green_B;
                        else
                            bitmap = Properties.Resources.calc_hole_dust_yellow_B;
                        break;

                    case HW_DetClass.C:

                        if (_RAM_CALCOLO.current_Sensor.Get_Class(branch) >= cl)
                            bitmap = Properties.Resources.calc_hole_dust_green_C;
                        else
                            bitmap = Properties.Resources.calc_hole_dust_yellow_C;
                        break;

                }
                pnlLogo.BackgroundImage = this.hole.r_dia > 0 && !hole.i_is_test ? bitmap : Properties.Resources.calc_hole;
                lblLabel.Text = hole.LABEL;
                // Figures appear for a sized normal hole or a test hole with nonzero time;
                // distance and index are set in every case.
                if ((this.hole.r_dia > 0 && !hole.i_is_test) || (hole.i_is_test && totalTime != 0))
                {
                    // Flow is blank unless it rounds above 0, so 0.4 is hidden while 0.6 shows as
                    // 0.600, and default banker's rounding takes 0.5 to 0.
                    lblInfo0.Text = Math.Round(hole.r_flow, 0) > 0 ? hole.r_flow.ToString("N3") + PipeStatic.MeUnit.FLOW : "";
                    lblInfo2.Text = totalTime.ToString("N1") + PipeStatic.MeUnit.FTIME;
                    lblInfo3.Text = PipeFunction.FormatHoleSensitivity(nsens, true);
                }
                else
                {
                    lblInfo0.Text = "";
                    lblInfo2.Text = "";
                    lblInfo3.Text = "";
                }
                lblInfo1.Text = ndist.ToString("N2") + PipeStatic.MeUnit.PLEN;
                lblIndex.Text = hole.i_is_test ? "T" : hole.INDEX.ToString();
            }
            catch (Exception f)
            {
                logger.Error(f.Message);
            }

        }

        public override void FormToStruct()
        {
            try
            {
                if (!refresh_struct)
                    return;

                this.hole.LABEL = this.lblLabel.Text;
                this.hole.r_dia = _RAM_GLOBALE.i_hole_sizes[cbDim.SelectedIndex];
                // Raised only after both fields are written, so the owner recalculates from the
                // updated hole.
                RefreshCalc(new EventArgs());
            }
            catch (Exception f)
            {
                logger.Error(f.Message);
            }

        }

        private void lblLabel_TextChanged(object sender, EventArgs e)
        {
            try
            {
                FormToStruct();
            }
            catch (Exception f)
            {
                logger.Error(f.Message);
            }

        }

        private void cbDim_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                FormToStruct();
                // Runs after RefreshCalc, so the logo stays plain until StructToForm sets the
                // class image again.
                pnlLogo.BackgroundImage = Properties.Resources.calc_hole;
            }
            catch (Exception f)
            {
                logger.Error(f.Message);
            }

        }
    }
}
