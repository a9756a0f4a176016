/*
 * Shows live readings for the two detectors of one sensor: each detector gets five gauges in its
 * own flow panel and can get line series on a chart, and both are bound to the same value
 * collections of one PipeRealTime model, so each new sample reaches the gauge and the series
 * alike. The constructor builds the gauges and subscribes to the model's update and disconnect
 * events, handing both to the UI thread. StructToForm mirrors which detectors are enabled,
 * rebuilds the threshold bands and then calls SetGraph. FormToStruct stops the model and the run
 * state while isRun is set. Two helpers add Y axes with band sections and series to a chart, with
 * series chosen by the same enum that keys the gauges and bands.
 */
using LiveCharts.Geared;
using LiveCharts.Wpf;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;

namespace PipeStudio
{
    public partial class ucRealTime : UserControl
    {
        #region Constant

        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Has no initializer and is not assigned in the constructor, so it holds 0.
        /// </summary>
        readonly int MIN_OPTICS;
        readonly int MAX_TEMP = 65;
        readonly int MAX_FLOW = 135;
        readonly int MAX_OPTICS = 260;
        readonly int MIN_TEMP = -20;

        /// <summary>
        /// The single data source for this control; the gauges, the chart series and both event
        /// subscriptions all use this instance.
        /// </summary>
        readonly PipeRealTime _d_model = new PipeRealTime();

        /// <summary>
        /// Filled in the constructor in the order IR, Blue, Contam, Temp, Flow.
        /// </summary>
        readonly List<MetroCheckBox> cb = new List<MetroCheckBox>();
        /// <summary>
        /// One dictionary per detector, index 0 and 1, filled by RiempiDashes in the constructor.
        /// </summary>
        readonly Dictionary<PipeEnum.RT_Series, cfDashboard>[] dashes = new Dictionary<PipeEnum.RT_Series, cfDashboard>[2];
        /// <summary>
        /// One dictionary per detector; both entries stay null until RiempiThresholds runs.
        /// </summary>
        readonly Dictionary<PipeEnum.RT_Series, AxisSection>[] thresholds = new Dictionary<PipeEnum.RT_Series, AxisSection>[2];

        public bool isRun;
        bool viewRight;
        /// <summary>
        /// Set once in the constructor; the gauge ranges, threshold values and enabled flags are
        /// read from its detectors.
        /// </summary>
        readonly R_Sensor current_Sensor;
        readonly bool canUpdate;
        #endregion Constant

        private IContainer components;
        private Panel panel1;
        private Panel pnlLeft;
        private Panel panel4;
        private Label label2;
        private Panel panel3;
        private Label lblInput;
        public Button btnClean;
        public Button btnStart;
        private MetroCheckBox cbTemp;
        private MetroCheckBox cbContam;
        private MetroCheckBox cbBlue;
        private MetroCheckBox cbIR;
        private Panel pnlMain;
        private Panel pnlLow;
        private LiveCharts.WinForms.CartesianChart ccDetector1;
        private Button btnLeft;
        private Button btnRight;
        private Panel panel5;
        private MetroCheckBox cbInDA;
        private MetroCheckBox cbInD2;
        private MetroCheckBox cbInD1;
        private TableLayoutPanel tlpPlot;
        private LiveCharts.WinForms.CartesianChart ccDetector2;
        private FlowLayoutPanel flpDet2;
        private Panel splitterDet2;
        private Label label1;
        private FlowLayoutPanel flpDet1;
        private Panel splitterDet;
        private Label lblDet;
        private Panel pnlAlert4;
        private Panel pnlAlert5;
        private Panel pnlAlert6;
        private Panel pnlAlert7;
        private Panel pnlAlert8;
        private Panel pnlAlert9;
        private Panel pnlAlert10;
        private Panel pnlAlert11;
        private Panel pnlAlert12;
        private Panel pnlAlert13;
        private Panel pnlAlert14;
        private ToolTip toolTip1;
        private FlowLayoutPanel flowLayoutPanel1;
        public Button button1;
        public Button button3;
        public Button button2;
        private Panel pnlWarning2;
        public Button button4;
        public Button button5;
        public Button button6;
        private Label label5;
        private Label label4;
        private Label lblWarning1;
        private Label label6;
        private Label label7;
        private Label label8;
        private Panel panel7;
        private Label label9;
        private MetroCheckBox cbZoomY;
        private MetroCheckBox cbZoomX;
        private MetroCheckBox cbFlow;
        private MetroCheckBox cbThreshold;
        private LiveCharts.WinForms.CartesianChart ccDetector3;
        private LiveCharts.WinForms.CartesianChart ccDetector4;
        private MetroCheckBox cbOverlap;
        private Label label3;
        private Panel panel6;
        private Label label10;
        private Panel panel8;
        private Label label11;
        private Panel panel9;
        private Label label12;
        private Panel panel10;
        private Label label13;
        private Panel panel22;
        private Label label14;
        private Panel panel23;
        private Label label15;
        private Panel panel24;
        private Label label16;
        private Panel panel25;
        private Label label17;
        private Panel panel26;
        private Label label18;
        private Panel panel27;
        private Label label19;
        private Panel panel28;
        private Panel panel29;
        private Label label20;
        private Panel panel30;
        private Panel panel31;
        private Label label21;
        private Panel panel32;
        private Panel panel33;
        private Label label22;
        private Panel panel34;
        private Panel panel11;
        private Label label23;
        private Panel panel12;
        private Panel panel13;
        private Label label24;
        private Panel panel14;
        private Panel panel15;
        private Label label25;
        private Panel panel16;
        private Panel panel17;
        private Label label26;
        private Panel panel18;
        private Panel panel19;
        private Label label27;
        private Panel panel20;
        private Panel panel21;
        private Label label28;
        private Panel panel35;
        private Panel panel36;
        private Label label29;
        private Panel panel37;
        private Panel panel38;
        private Label label30;
        private Panel panel39;
        private Panel panel40;
        private Label label31;
        private Panel panel41;
        public Panel pnlWarning1;

        public ucRealTime(R_Sensor current)
        {
            // Must run first: it creates the checkboxes and flow panels, so adding them to cb or
            // filling the panels before it would add nulls.
            InitializeComponent();

            current_Sensor = current;

            cb.Add(cbIR);
            cb.Add(cbBlue);
            cb.Add(cbContam);
            cb.Add(cbTemp);
            cb.Add(cbFlow);
            // Detector 0 goes to the first panel and detector 1 to the second; the sensor must
            // have at least two detectors or the indexing throws.
            RiempiDashes(flpDet1, 0);
            RiempiDashes(flpDet2, 1);

            // Both events are raised on the polling task's thread; the flags (shown there for the
            // first time), the dialog and the button belong to the UI thread.
            _d_model.AggiornaDati += new PipeRealTime.EventHandlerUpdateData((s, args) =>
            {
                // BeginInvoke queues RefreshGraph on the UI thread without blocking the polling
                // task; it throws if the control's window handle has not been created yet.
                BeginInvoke(new MethodInvoker(RefreshGraph));
            });

            _d_model.Disconnect += new PipeRealTime.EventHandlerDisconnect((s, args) =>
            {
                BeginInvoke(new MethodInvoker(DisconnectError));
            });

            // Only the first chart has animations turned off here.
            ccDetector1.DisableAnimations = true;
        }

        [Obsolete]
        public void StructToForm()
        {
            try
            {
                // Checked and Enabled both follow s_enabled, so a disabled detector shows
                // unchecked and cannot be ticked.
                cbInD1.Checked = current_Sensor.i_detectors[0].s_enabled;
                cbInD1.Enabled = current_Sensor.i_detectors[0].s_enabled;

                cbInD2.Checked = current_Sensor.i_detectors[1].s_enabled;
                cbInD2.Enabled = current_Sensor.i_detectors[1].s_enabled;

                // The combined option is usable only when both detectors are enabled.
                cbInDA.Enabled = (current_Sensor.i_detectors[0].s_enabled && current_Sensor.i_detectors[1].s_enabled);

                // Thresholds are rebuilt before SetGraph is called; an exception in either is
                // caught below.
                RiempiThresholds();
                SetGraph();
            }
            catch (Exception ex)
            {
                // Only the message is logged, and any step after the failing one in the try block
                // is skipped.
                logger.Error(ex.Message);
            }
        }

        public void FormToStruct()
        {
            try
            {
                // The model is stopped before the run state is switched off, so no new update
                // event arrives for a run already marked stopped.
                if (isRun) 
                {
                    _d_model.Stop();
                    RunRealTime(false);
                }

                if (!canUpdate) return;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void RiempiDashes(FlowLayoutPanel flp, int i)
        {
            // i must be 0 or 1: it indexes both the sensor's detectors and the two-slot dashes
            // array.
            R_Detector current = current_Sensor.i_detectors[i];
            // Each gauge is bound to the model's collection for this series and detector. Smoke,
            // reliability and contamination all take the IR min and max as their range; flow runs
            // from 0 to the flow converted from MAX_SPEED_REAL; temperature uses the detector's
            // temperature limits.
            dashes[i] = new Dictionary<PipeEnum.RT_Series, cfDashboard>
            {
                { PipeEnum.RT_Series.S_IR, new cfDashboard(PipeFunction.GET_String("_Smoke Level (%)"), _d_model.V_IR[i], current.MIN_IR, current.MAX_IR, Color.FromRgb(207, 21, 45))},
                { PipeEnum.RT_Series.S_BLUE, new cfDashboard(PipeFunction.GET_String("_Reliability (%)"), _d_model.V_BLUE[i], current.MIN_IR, current.MAX_IR, Color.FromRgb(0,174, 219)) },
                { PipeEnum.RT_Series.S_CONTAM, new cfDashboard(PipeFunction.GET_String("_Contamination (%)"), _d_model.V_CONTAM[i], current.MIN_IR, current.MAX_IR, Color.FromRgb(69,69,69)) },
                { PipeEnum.RT_Series.S_FLOW, new cfDashboard(PipeFunction.GET_String("_Flow(l/min)"), _d_model.V_FLOW[i], 0, PipeFunction.ConvertSpeedToFlow(current.MAX_SPEED_REAL, 0.021), Color.FromRgb(255, 193, 7)) },
                { PipeEnum.RT_Series.S_TEMP, new cfDashboard(PipeFunction.GET_String("_Temperature (°C)"), _d_model.V_TEMP[i], current.MIN_TEMPERATURE, current.MAX_TEMPERATURE, Color.FromRgb(38, 127, 0))}

            };

            // Each dashboard is added to the panel as a Control; calling this again for the same
            // index replaces the dictionary, but the earlier gauges stay in the panel.
            foreach (Control c in dashes[i].Values)
                flp.Controls.Add(c);

        }

        [Obsolete]
        private void RiempiThresholds()
        {
            // Each call creates new dictionaries for both detectors, dropping any sections built
            // before.
            for (int i = 0; i < 2; i++)
            {
                thresholds[i] = new Dictionary<PipeEnum.RT_Series, AxisSection>();
                R_Detector current = current_Sensor.i_detectors[i];

                // Only a value and a stroke are set here, with no width or fill, marking the
                // custom threshold at s_customThr.
                thresholds[i].Add(PipeEnum.RT_Series.S_TH_CUSTOM, new AxisSection
                {
                    Value = current.s_customThr,
                    Stroke = new SolidColorBrush(Color.FromRgb(248, 213, 72)),
                });

                // A band from 100 up to 255 (100 + 155), tinted crimson.
                thresholds[i].Add(PipeEnum.RT_Series.S_TH_ALLARM, new AxisSection
                {
                    Label = PipeFunction.GET_String("_Allarm"),
                    Value = 100,
                    SectionWidth = 155,
                    Fill = new SolidColorBrush
                    {
                        Color = Colors.Crimson,
                        Opacity = 0.1
                    }
                });

                // Runs from the warning threshold up to 100, so it ends where the alarm band
                // starts; with s_warningThr = 70 the width is 30, covering 70 to 100.
                thresholds[i].Add(PipeEnum.RT_Series.S_TH_WARNING, new AxisSection
                {
                    Label = PipeFunction.GET_String("_Warning"),
                    Value = current.s_warningThr,
                    SectionWidth = 100 - current.s_warningThr,
                    Fill = new SolidColorBrush
                    {
                        Color = Colors.Yellow,
                        Opacity = 0.1
                    }
                });

                // Starts at -127 and reaches the temperature threshold; with s_temperatureThr = 50
                // the width is 127 + 50 = 177, covering -127 to 50.
                thresholds[i].Add(PipeEnum.RT_Series.S_TH_TEMP, new AxisSection
                {
                    Label = PipeFunction.GET_String("_Temperature"),
                    Value = -127,
                    SectionWidth = 127 + current.s_temperatureThr,
                    Visibility = Visibility.Visible,
                    Fill = new SolidColorBrush
                    {
                        Color = Colors.Green,
                        Opacity = 0.1
                    }
                });

                // Spans the detector's allowed flow range, from GET_MinFlow to GET_MaxFlow.
                thresholds[i].Add(PipeEnum.RT_Series.S_TH_FLOW, new AxisSection
                {
                    Label = PipeFunction.GET_String("_FLOW"),
                    Value = current.GET_MinFlow(),
                    SectionWidth = current.GET_MaxFlow() - current.GET_MinFlow(),
                    Visibility = Visibility.Visible,
                    Fill = new SolidColorBrush
                    {
                        Color = Colors.Yellow,
                        Opacity = 0.1
                    }
                });
            }
        }

        private void AddSectionToGraph(LiveCharts.WinForms.CartesianChart ccDetector, SectionsCollection sections, double max, double min)
        {
            // Each call appends another Y axis rather than replacing one; note the parameter order
            // is max before min.
            ccDetector.AxisY.Add(new Axis
            {
                Foreground = System.Windows.Media.Brushes.DimGray,
                MaxValue = max,
                MinValue = min,
                Separator = new LiveCharts.Wpf.Separator { Stroke = new SolidColorBrush(Colors.LightGray) },
                Sections = sections
            });
        }

        private void AddSeriesToGraph(LiveCharts.WinForms.CartesianChart ccDetector, int index, PipeEnum.RT_Series tag)
        {
            // Only the five measurement series add anything; any other tag, including the
            // threshold tags, falls to default and leaves the chart unchanged.
            switch (tag)
            {
                case PipeEnum.RT_Series.S_IR:
                    // The series shares the model's collection with the matching gauge, so both
                    // show the same samples. The title's detector label is read from
                    // RAM_Globale.Instance.CurrentSensor, not from current_Sensor.
                    ccDetector.Series.Add(new GLineSeries
                    {
                        Values = _d_model.V_IR[index],
                        Title = RAM_Globale.Instance.CurrentSensor.i_detectors[index].s_label + " " + PipeFunction.GET_String("_Smoke Level (%)"),
                        Tag = tag,
                        Stroke = System.Windows.Media.Brushes.Red,
                        Fill = System.Windows.Media.Brushes.Transparent
                    });
                    break;
                case PipeEnum.RT_Series.S_BLUE:
                    // Blue stroke on a transparent fill, bound to the reliability values of the
                    // same detector index.
                    ccDetector.Series.Add(new GLineSeries
                    {
                        Values = _d_model.V_BLUE[index],
                        Title = RAM_Globale.Instance.CurrentSensor.i_detectors[index].s_label + " " + PipeFunction.GET_String("_Reliability (%)"),
                        Tag = tag,
                        Stroke = System.Windows.Media.Brushes.Blue,
                        Fill = System.Windows.Media.Brushes.Transparent
                    });
                    break;
                case PipeEnum.RT_Series.S_CONTAM:
                    // The title uses the text key "_Contaminazione(%)", which differs from the key
                    // the contamination gauge uses.
                    ccDetector.Series.Add(new GLineSeries
                    {
                        Values = _d_model.V_CONTAM[index],
                        Title = RAM_Globale.Instance.CurrentSensor.i_detectors[index].s_label + " " + PipeFunction.GET_String("_Contaminazione(%)"),
                        Tag = tag,
                        Stroke = System.Windows.Media.Brushes.Black,
                        Fill = System.Windows.Media.Brushes.Transparent
                    });
                    break;
                case PipeEnum.RT_Series.S_FLOW:
                    // The title uses the text key "_ Flow(l/min)", which differs from the key the
                    // flow gauge uses.
                    ccDetector.Series.Add(new GLineSeries
                    {
                        Values = _d_model.V_FLOW[index],
                        Title = RAM_Globale.Instance.CurrentSensor.i_detectors[index].s_label + " " + PipeFunction.GET_String("_ Flow(l/min)"),
                        Tag = tag,
                        Stroke = System.Windows.Media.Brushes.Yellow,
                        Fill = System.Windows.Media.Brushes.Transparent
                    });
                    break;
                case PipeEnum.RT_Series.S_TEMP:
                    // Green stroke, bound to the temperature values; the matching band in
                    // thresholds is also green.
                    ccDetector.Series.Add(new GLineSeries
                    {
                        Values = _d_model.V_TEMP[index],
                        Title = RAM_Globale.Instance.CurrentSensor.i_detectors[index].s_label + " " + PipeFunction.GET_String("_Temperature (°C)"),
                        Tag = tag,
                        Stroke = System.Windows.Media.Brushes.Green,
                        Fill = System.Windows.Media.Brushes.Transparent
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
