/*
 * A tile whose button adds a new N_SENSOR_FA100 sensor through RAM_Globale.Instance.SET_NewSensor
 * and then asks FormMain to reload its control. The button shows button_add_new while the mouse
 * moves over it and clears that image when the mouse leaves, which gives a hover effect over the
 * fixed background.
 */
using System;
using System.Windows.Forms;
using PipeStudio.Properties;
using NLog;
using System.Drawing;

namespace PipeStudio {
    public partial class cfSensorNewItem : UserControl {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        public cfSensorNewItem() {
            InitializeComponent();
        }

        private void btnAddNew_Click(object sender, EventArgs e) {
            try {
                FormMain form = FormMain.Instance;
                RAM_Globale.Instance.SET_NewSensor(PipeEnum.NodeType.N_SENSOR_FA100);
                form.ReloadControl();
            } catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        private void new_MouseLeave(object sender, EventArgs e) {
            try{
                btnAddNew.Image = null;
            }catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// The image is reassigned on every mouse move, not only when the mouse enters.
        /// </summary>
        private void btnAddNew_MouseMove(object sender, MouseEventArgs e) {
            try{
                btnAddNew.Image = Resources.button_add_new;
            }catch(Exception ex) {
                logger.Error(ex.Message);
            }
        }
    }
}
