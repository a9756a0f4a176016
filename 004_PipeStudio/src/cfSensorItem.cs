/*
 * A user control that shows one R_Sensor from the shared solution and lets the user edit its
 * label, open its editor or designer, or remove it. Label edits go straight into current_sensor
 * through FormToStruct on each text change. The two open actions first store the sensor in
 * RAM_Globale.Instance.CurrentSensor and then ask FormMain.Instance to show a control. Remove
 * takes the sensor out of the solution's list and reloads the view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PipeStudio {
    public partial class cfSensorItem : PipeUserControl {
        private readonly R_Sensor current_sensor;
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        public cfSensorItem(R_Sensor sensor) {
            InitializeComponent();
            current_sensor = sensor;
            StructToForm();
        }
        public override void StructToForm() {
            try {
                txtLabel.Text = current_sensor.s_label;
                // The designer button appears only when the sensor has a non-empty i_tree_id.
                bool visibilita = current_sensor.i_tree_id != Guid.Empty;
                btnOpenDesigner.Visible = visibilita ;
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        public override void FormToStruct() {
            try {
                current_sensor.s_label = txtLabel.Text;
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// This handler is also wired to the two image panels. CurrentSensor is set and the label
        /// saved before AggiungiControl runs, so both are in place when ucFA100 is added.
        /// </summary>
        private void btnEditSensor_Click(object sender, EventArgs e) {
            try {
                FormMain form = FormMain.Instance;
                _RAM_GLOBALE.CurrentSensor = current_sensor;
                FormToStruct();
                form.AggiungiControl(PipeEnum.UserControl.ucFA100);
            } catch(Exception ex){
                logger.Error(ex.Message);
            }
        }

        private void btnRemoveSensor_Click(object sender, EventArgs e) {
            try {
                _RAM_GLOBALE.Solution.Sensors.Remove(current_sensor);
                FormMain.Instance.ReloadControl();
            }catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// This does not call FormToStruct first, because txtLabel_TextChanged already keeps the
        /// label current.
        /// </summary>
        private void btnOpenDesigner_Click(object sender, EventArgs e) {
            try{
                FormMain form = FormMain.Instance;
                _RAM_GLOBALE.CurrentSensor = current_sensor;
                form.AggiungiControl(PipeEnum.UserControl.ucDesigner);
            }catch(Exception ex){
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
    }
}
