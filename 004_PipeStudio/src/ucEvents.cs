/*
 * Reads the device's event log in the background and lists it. Both buttons share
 * btnCommand_Click, which picks the action from the Tag strings set in InitializeComponent. Start
 * checks the PIN, empties the model and the list, swaps the buttons and calls Read. Finish and
 * Disconnect come back on the UI thread through BeginInvoke, and only their handlers re-enable
 * Start.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's events page, on PipeEvents: reads the device's event blocks and lists the
    /// events (time, who, class, event text from EventsLog.msg, detail, active).
    /// </summary>
    public partial class ucEvents : UserControl
    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly R_Sensor current_sensor;
        private readonly PipeEvents _d_model = new PipeEvents();

        public ucEvents(R_Sensor sensor)
        {
            InitializeComponent();
            current_sensor = sensor;
            // PipeEvents raises both from its pool thread.
            _d_model.Finish += (s, e) => BeginInvoke((MethodInvoker)Model_Finish);
            _d_model.Disconnect += (s, e) => BeginInvoke((MethodInvoker)Model_Disconnect);
            ucLoggerNew.Translate(pnlTop, lvEvents);
        }

        private void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                switch ((string)((Button)sender).Tag)
                {
                    case "_START":
                        // A failed PIN check returns before anything is cleared, so the previous
                        // list stays.
                        if (!ucLoggerNew.CheckPin(current_sensor))
                            return;
                        _d_model.Clear();
                        lvEvents.Items.Clear();
                        lblStatus.Text = PipeFunction.GET_String("LETTURA EVENTI...");
                        btnStart.Enabled = false;
                        btnStop.Enabled = true;
                        _d_model.Read();
                        break;
                    case "_STOP":
                        // Stop leaves the buttons as they are; they are reset when Model_Finish or
                        // Model_Disconnect runs.
                        _d_model.Stop();
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void Model_Finish()
        {
            SerialCommunication.ClosePort();
            btnStart.Enabled = true;
            btnStop.Enabled = false;
            lblStatus.Text = PipeFunction.GET_String("LETTURA EVENTI COMPLETATA") + "  " + PipeFunction.GET_String("Eventi:") + " " + _d_model.values.Count;

            lvEvents.BeginUpdate();
            lvEvents.Items.Clear();
            // The list is rebuilt from scratch, oldest event first.
            foreach (EventsLog ev in _d_model.values.OrderBy(x => x.timestamp))
            {
                string who;
                // TryGetValue leaves who null for an unknown code, and the next line then shows
                // the numeric code instead.
                PipeStatic.EventWho.TryGetValue(ev.who, out who);
                // NO_DETAILS shows as an empty cell, and the bool type fills the Active column
                // with Yes or No.
                lvEvents.Items.Add(new ListViewItem(new[] { ev.timestamp.ToString("dd-MMM-yyyy HH:mm:ss"), who ?? ev.who.ToString(), ev.cls.ToString(), ev.msg,
                    ev.detail == PipeEnum.RT_EVENTS_DETAIL.NO_DETAILS ? "" : ev.detail.ToString(), PipeFunction.GET_String(ev.type ? "_Yes" : "_No") }));
            }
            lvEvents.EndUpdate();
        }

        private void Model_Disconnect()
        {
            btnStart.Enabled = true;
            btnStop.Enabled = false;
            lblStatus.Text = "";
            new FormDialogMessage(PipeFunction.GET_String("_Impossible to communicate with the device!"), PipeEnum.AlertDialogType.ERROR).ShowDialog();
        }
    }
}
