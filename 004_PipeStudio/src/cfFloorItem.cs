/*
 * A user control that shows one floor of the design held in RAM_Globale.Instance, tied to that
 * floor by the index passed at construction. StructToForm copies the floor's label into the text
 * box and sets which buttons are visible, and every edit of the text box writes the label back
 * through FormToStruct. Clicks on the panel or on the move and remove buttons change the design
 * and the floor_index of ucDesigner.RAM_Designer.Instance. They then raise one of three events so
 * the owner can save, switch or rebuild its floor list.
 */
using System;
using System.Windows.Forms;
using NLog;

namespace PipeStudio {
    public partial class cfFloorItem : PipeUserControl {

        /// <summary>
        /// This is fixed at construction, so the item keeps pointing at the same r_Floor slot even
        /// after a move or a delete changes which floor sits there.
        /// </summary>
        private readonly int FLOOR_INDEX;
        public delegate void EventHandlerUpdateFloor(Object sender, EventArgs args);
        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check even
        /// when nothing has subscribed.
        /// </summary>
        public event EventHandlerUpdateFloor AggiornaListaFloor = delegate { };
        public event EventHandlerUpdateFloor AggiornaCurrentFloor = delegate { };
        public event EventHandlerUpdateFloor SalvaCurrentFloor = delegate { };
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        private readonly ucDesigner.RAM_Designer _RAM_DESIGNER = ucDesigner.RAM_Designer.Instance;

        /// <summary>
        /// Floor 0 gets the ground image (gnd, or gnd_selected when it is the current floor). Any
        /// other index replaces that with plan or plan_selected. For example, index 2 with
        /// is_current true ends up with plan_selected.
        /// </summary>
        public cfFloorItem(int floor_index, bool is_current = false) {
            InitializeComponent();
            FLOOR_INDEX = floor_index;
            if(is_current){
                pnlMain.BackgroundImage = Properties.Resources.gnd_selected;
            }
            if (floor_index!=0) {
                pnlMain.BackgroundImage = is_current ? Properties.Resources.plan_selected : Properties.Resources.plan;
            }

            StructToForm();
        }

        public override void StructToForm() {
            try {
                btnRemoveFloor.Visible = FLOOR_INDEX!=0;
                btnMoveDown.Visible = FLOOR_INDEX!=0;
                // Floor 0 can be neither removed nor moved down. Up is hidden only on the floor
                // just below GET_Free_Floor_Index. For example, if that returns 3, floor 2 has no
                // Up button but floors 0 and 1 do.
                btnMoveUp.Visible = FLOOR_INDEX!=(_RAM_GLOBALE.Solution.Design.GET_Free_Floor_Index()-1);
                // Setting Text here fires txtLabel_TextChanged, which writes the same label
                // straight back. A bad index is caught and logged, and the text box keeps its
                // earlier text.
                txtLabel.Text = _RAM_GLOBALE.Solution.Design.r_Floor[FLOOR_INDEX].i_label;
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        public override void FormToStruct() {
            try {
                _RAM_GLOBALE.Solution.Design.r_Floor[FLOOR_INDEX].i_label = txtLabel.Text;
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// The order matters here. SalvaCurrentFloor is raised while floor_index still names the
        /// old floor, and AggiornaCurrentFloor is raised only after it names this one.
        /// </summary>
        private void switchToFloor_Click(object sender, EventArgs e) {
            try {
                _RAM_GLOBALE.Solution.Design.SET_Tree_Visibility(true, true, null);
                SalvaCurrentFloor(this, new EventArgs());
                _RAM_DESIGNER.floor_index = FLOOR_INDEX;
                AggiornaCurrentFloor(this, new EventArgs());
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        private void txtLabel_TextChanged(object sender, EventArgs e) {
            try {
                FormToStruct();
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// After the delete, if GET_Free_Floor_Index still returns at least this index, the
        /// designer steps to the floor below. For example, deleting floor 2 when it then returns 2
        /// or more sets floor_index to 1.
        /// </summary>
        private void btnRemoveFloorClick(object sender, EventArgs e) {
            try{
                _RAM_GLOBALE.Solution.Design.SET_Delete_Floor(this.FLOOR_INDEX);
                if (_RAM_GLOBALE.Solution.Design.GET_Free_Floor_Index() >= this.FLOOR_INDEX) {
                    _RAM_DESIGNER.floor_index = this.FLOOR_INDEX-1;
                }
                AggiornaListaFloor(this, new EventArgs());
            }catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// The direction comes from the button's Tag, UP or DOWN. The floor swaps places with its
        /// neighbour and the designer follows it to the new index: Up on floor 1 swaps floors 1 and
        /// 2 and selects 2. Any other tag skips the swap but still raises AggiornaListaFloor.
        /// </summary>
        private void btnMove_Click(object sender, EventArgs e) {
            try{
                string direction = ((Button)sender).Tag.ToString();
                switch (direction){
                    case "UP":
                        _RAM_GLOBALE.Solution.Design.SET_Switch_Floor(this.FLOOR_INDEX, this.FLOOR_INDEX + 1);
                        _RAM_DESIGNER.floor_index = this.FLOOR_INDEX + 1;
                        break;
                    case "DOWN":
                        _RAM_GLOBALE.Solution.Design.SET_Switch_Floor(this.FLOOR_INDEX, this.FLOOR_INDEX - 1);
                        _RAM_DESIGNER.floor_index = this.FLOOR_INDEX - 1;
                        break;
                }
                AggiornaListaFloor(this, new EventArgs());
            }catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }
    }
}
