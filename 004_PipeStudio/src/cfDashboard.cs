/*
 * Gauge tile that shows the newest point of a time series it shares with its creator, drawn in one
 * fixed colour on a fixed min–max scale. The constructor only stores the series and limits. The
 * reading changes only when StructToForm copies the last point onto the gauge through the UI
 * thread.
 */
using LiveCharts.Defaults;
using LiveCharts.Geared;
using NLog;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class cfDashboard : PipeUserControl
    {
        public LiveCharts.Geared.GearedValues<LiveCharts.Defaults.DateTimePoint> values;
        private readonly double MAX_VALUE;
        private readonly double MIN_VALUE;
        private readonly Color COLOR;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        public cfDashboard(string text, GearedValues<DateTimePoint> val, double min, double max, Color color)
        {
            InitializeComponent();
            lblText.Text = text;
            this.COLOR = color;
            sgGraph.FromColor = this.COLOR;
            sgGraph.ToColor = this.COLOR;
            this.values = val;
            this.MAX_VALUE = max;
            this.MIN_VALUE = min;
        }

        public override void StructToForm()
        {
            try
            {
                // Invoke runs the update on the gauge's UI thread and blocks until it finishes; if
                // it throws, only the message is logged.
                this.sgGraph.Invoke(new MethodInvoker(() =>
                {

                    // An empty series yields null, which leaves the gauge as it was.
                    if (this.values.LastOrDefault() != null)
                    {
                        this.sgGraph.Value = this.values.LastOrDefault().Value;
                        this.sgGraph.From = MIN_VALUE;
                        this.sgGraph.To = MAX_VALUE;
                    }
                }));

            }
            catch (Exception f)
            {
                logger.Error(f.Message);
            }

        }


    }
}
