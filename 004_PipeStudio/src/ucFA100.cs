using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's front page (panel settings). Its controls and their transfer to and from the sensor are still to
    /// be written by the sensor-pages issue; until then the page is empty.
    /// </summary>
    public class ucFA100 : UserControl
    {
        private readonly R_Sensor current_sensor;

        public ucFA100(R_Sensor sensor)
        {
            current_sensor = sensor;
        }

        public void StructToForm()
        {
        }

        public void FormToStruct()
        {
        }
    }
}
