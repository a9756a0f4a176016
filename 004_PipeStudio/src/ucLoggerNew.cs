using LiveCharts.Defaults;
using LiveCharts.Geared;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Brushes = System.Windows.Media.Brushes;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's logger page, on PipeLoggerNew: downloads the logs of the enabled detectors and
    /// the events (over the sensor's channel, the cloud included), draws each detector's samples
    /// thinned by FilterLogByIndex, shows the sample under the cursor and the events in time, and
    /// saves or opens the whole as an .ffl snapshot.
    /// </summary>
    public partial class ucLoggerNew : UserControl
    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly R_Sensor current_sensor;
        /// <summary>
        /// Made on the UI thread, so its Finish and Disconnect come back to it.
        /// </summary>
        private readonly PipeLoggerNew _d_model;
        public bool isRun;

        public ucLoggerNew(R_Sensor sensor)
        {
            InitializeComponent();
            current_sensor = sensor;
            _d_model = new PipeLoggerNew();
            _d_model.Finish += new EventHandler(this.Model_Finish);
            _d_model.Disconnect += new EventHandler(this.Model_Disconnect);
            Translate(pnlTop, lvEvents);
        }

        /// <summary>
        /// The buttons' and the columns' texts are language keys (the logger and events pages).
        /// </summary>
        internal static void Translate(Control buttons, ListView list)
        {
            foreach (Button b in buttons.Controls.OfType<Button>())
                b.Text = PipeFunction.GET_String(b.Text);
            foreach (ColumnHeader c in list.Columns)
                c.Text = PipeFunction.GET_String(c.Text);
        }

        private void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                switch ((string)((Button)sender).Tag)
                {
                    case "_START": Download(); break;
                    // The model's loops stop between blocks; the page's flag skips the reads left.
                    case "_STOP": isRun = false; _d_model.Stop(); break;
                    case "_CLEAN": _d_model.Clear(); RefreshGraph(); break;
                    case "_SAVE":
                        using (var fd = new SaveFileDialog { Filter = "FFL file (*.ffl)|*.ffl", DefaultExt = "ffl" })
                            if (fd.ShowDialog() == DialogResult.OK)
                                lblStatus.Text = _d_model.ExportSnapshotFfl(fd.FileName).ToString();
                        break;
                    case "_OPEN":
                        using (var fd = new OpenFileDialog { Filter = "FFL file (*.ffl)|*.ffl" })
                            if (fd.ShowDialog() == DialogResult.OK)
                                OpenSnapshot(fd.FileName);
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// A file the import refuses leaves the data as it was and shows the import's message.
        /// </summary>
        private void OpenSnapshot(string path)
        {
            try
            {
                lblStatus.Text = _d_model.ImportSnapshotFfl(path).ToString();
            }
            catch (Exception ex)
            {
                new FormDialogMessage(ex.Message, PipeEnum.AlertDialogType.ERROR).ShowDialog();
            }
            RefreshGraph();
        }

        /// <summary>
        /// As on the real-time page (the logger and events pages use it): the cached PIN is tried
        /// first, then one asked for and kept when the device takes it.
        /// </summary>
        internal static bool CheckPin(R_Sensor sensor)
        {
            if (sensor.GET_PIN_VALIDATION(RAM_Globale.Instance.i_pin))
                return true;
            var dialog = new FormDialogPin("_Inserisci Pin");
            dialog.ShowDialog();
            var k_pin = "1" + dialog.return_pin;
            if (!sensor.GET_PIN_VALIDATION(k_pin))
            {
                new FormDialogMessage(PipeFunction.GET_String("_Impossible to communicate with the device!"), PipeEnum.AlertDialogType.ERROR).ShowDialog();
                return false;
            }
            RAM_Globale.Instance.i_pin = k_pin;
            return true;
        }

        /// <summary>
        /// The reads run on a pool thread: each enabled detector's log, then the events.
        /// </summary>
        private void Download()
        {
            if (isRun || !CheckPin(current_sensor))
                return;

            _d_model.Clear();
            RefreshGraph();
            RunLogger(true);
            Task.Factory.StartNew(() =>
            {
                for (int d = 0; d < 2 && isRun; d++)
                    if (current_sensor.i_detectors[d].s_enabled)
                        _d_model.ReadSyncLogNew(d, lblStatus);
                if (isRun)
                    _d_model.ReadSyncEvents();
                SerialCommunication.ClosePort();
                BeginInvoke((MethodInvoker)(() =>
                {
                    RunLogger(false);
                    lblStatus.Text = PipeFunction.GET_String("Campioni:") + string.Format(" D1 {0}  D2 {1}   ", _d_model.D1Samples.Count, _d_model.D2Samples.Count)
                        + PipeFunction.GET_String("Eventi:") + " " + _d_model.Events.Count;
                }));
            });
        }

        private void RunLogger(bool run)
        {
            isRun = run;
            btnStart.Enabled = !run;
            btnStop.Enabled = run;
            btnClean.Enabled = !run;
            btnSave.Enabled = !run;
            btnOpen.Enabled = !run;
        }

        private void Model_Finish(object sender, EventArgs e)
        {
            RefreshGraph();
        }

        private void Model_Disconnect(object sender, EventArgs e)
        {
            if (!isRun)
                return;
            isRun = false;
            new FormDialogMessage(PipeFunction.GET_String("_Impossible to communicate with the device!"), PipeEnum.AlertDialogType.ERROR).ShowDialog();
        }

        /// <summary>
        /// Redraws both charts from the thinned samples (x = the sample's position, as
        /// GetSampleAtX takes it) and lists the events in time.
        /// </summary>
        private void RefreshGraph()
        {
            try
            {
                LiveCharts.WinForms.CartesianChart[] charts = { ccDetector1, ccDetector2 };
                for (int d = 0; d < 2; d++)
                {
                    List<LogSample> samples = d == 0 ? _d_model.D1Samples : _d_model.D2Samples;
                    _d_model.FilterLogByIndex(d, 0, samples.Count - 1);
                    List<LogSample> filtered = (d == 0 ? _d_model.D1Filtered : _d_model.D2Filtered).ToList();
                    int detector = d;

                    charts[d].Series.Clear();
                    charts[d].AxisX.Clear();
                    charts[d].AxisX.Add(new Axis { LabelFormatter = x => _d_model.GetSampleAtX(detector, x)?.TimestampLabel ?? "" });
                    SetSerie(charts[d], "_Smoke Level (%)", Brushes.Red, filtered.Select(s => new ObservablePoint(s.RawIndex, s.Ir)));
                    SetSerie(charts[d], "_Blue ratio", Brushes.Blue, filtered.Select(s => new ObservablePoint(s.RawIndex, s.Blue)));
                    SetSerie(charts[d], "_Contamination (%)", Brushes.DimGray, filtered.Select(s => new ObservablePoint(s.RawIndex, s.Contam)));
                    SetSerie(charts[d], "_Flow(l/min)", Brushes.Green, filtered.Select(s => new ObservablePoint(s.RawIndex, s.Flow)));
                    SetSerie(charts[d], "_Temperature (°C)", Brushes.Black, filtered.Select(s => new ObservablePoint(s.RawIndex, s.Temp)));
                }

                lvEvents.BeginUpdate();
                lvEvents.Items.Clear();
                foreach (EventsLog ev in _d_model.Events.OrderBy(x => x.timestamp))
                {
                    string who;
                    PipeStatic.EventWho.TryGetValue(ev.who, out who);
                    lvEvents.Items.Add(new ListViewItem(new[] { ev.timestamp.ToString("dd-MMM HH:mm:ss"), who ?? ev.who.ToString(), ev.msg,
                        ev.detail == PipeEnum.RT_EVENTS_DETAIL.NO_DETAILS ? "" : ev.detail.ToString() }));
                }
                lvEvents.EndUpdate();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private static void SetSerie(LiveCharts.WinForms.CartesianChart chart, string title, System.Windows.Media.Brush stroke, IEnumerable<ObservablePoint> points)
        {
            var values = new GearedValues<ObservablePoint>().WithQuality(Quality.Low);
            foreach (ObservablePoint p in points)
                values.Add(p);
            chart.Series.Add(new GLineSeries { Title = PipeFunction.GET_String(title), Values = values, Stroke = stroke });
        }

        /// <summary>
        /// The sample under the cursor, through GetSampleAtX.
        /// </summary>
        private void ccDetector_MouseMove(object sender, MouseEventArgs e)
        {
            var chart = (LiveCharts.WinForms.CartesianChart)sender;
            int detector = Convert.ToInt32(chart.Tag);
            LogSample s = _d_model.GetSampleAtX(detector, chart.ConvertToChartValues(e.Location).X);
            lblValue.Text = s == null ? "" : string.Format("{0} {1}   {2}   {3}: {4}   {5}: {6}   {7}: {8}   {9}: {10}   {11}: {12}",
                PipeFunction.GET_String("_Detector"), detector + 1, s.TimestampLabel,
                PipeFunction.GET_String("_Smoke Level (%)"), s.Ir, PipeFunction.GET_String("_Blue ratio"), s.Blue,
                PipeFunction.GET_String("_Contamination (%)"), s.Contam, PipeFunction.GET_String("_Flow(l/min)"), s.Flow,
                PipeFunction.GET_String("_Temperature (°C)"), s.Temp);
        }
    }
}
