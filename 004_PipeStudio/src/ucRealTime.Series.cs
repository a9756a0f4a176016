/*
 * Builds and updates the real-time detector charts of this user control. GenerateSeries clears the
 * axes of the four charts ccDetector1 to ccDetector4 and picks a layout by mode. It adds the
 * series and threshold sections of detector index 0 and/or 1 through AddSeriesToGraph and
 * AddSectionToGraph, then gives every chart a time-formatted X axis. HideSerie later shows or
 * hides one RT_Series kind on all four charts, and for non-threshold kinds also in dashes and in
 * the tagged controls of flpDet1 and flpDet2. Both methods read the shared thresholds array by
 * detector index, and modes other than 2 and 3 index it without a null check, so those entries
 * need to be set before such a layout is generated.
 */
using LiveCharts.Geared;
using LiveCharts.Wpf;
using NLog;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class ucRealTime : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Rebuilds the chart layout for one mode. Mode 0 puts detector 0 on ccDetector1 and
        /// detector 1 on ccDetector2, mode 1 overlays both on ccDetector1, and modes 2 and 3 show
        /// only detector 0 or 1 on ccDetector1. Modes 4 to 7 repeat those choices but move FLOW and
        /// TEMP onto their own chart (ccDetector3, plus ccDetector4 in mode 4), whose sections are
        /// scaled by min2Y/max2Y. Any other mode value adds no series or sections and only rebuilds
        /// the X axes.
        /// </summary>
        private void GenerateSeries(int mode, double maxX,
            double minY, double maxY,
            double min2Y = 0, double max2Y = 0
            )
        {
            try
            {
                // All four charts are cleared even when the mode uses only one or two, so axes
                // from a previous layout do not remain on charts the new mode leaves unused; Y
                // axes are not re-added in this method, their ranges are only passed on to
                // AddSectionToGraph.
                ccDetector1.AxisX.Clear();
                ccDetector2.AxisX.Clear();
                ccDetector3.AxisX.Clear();
                ccDetector4.AxisX.Clear();
                ccDetector1.AxisY.Clear();
                ccDetector2.AxisY.Clear();
                ccDetector3.AxisY.Clear();
                ccDetector4.AxisY.Clear();
                switch (mode)
                {
                    case 0:
                        // Each call pairs a chart with a detector index, the same 0 or 1 used to
                        // index thresholds, and one RT_Series kind; here detector 0 fills
                        // ccDetector1 and below detector 1 fills ccDetector2 with the same five
                        // kinds.
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_TEMP);

                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_TEMP);

                        // Each detector's five threshold sections go onto the same chart as its
                        // series, all on the one minY..maxY range because FLOW and TEMP share that
                        // chart in this mode; AddSectionToGraph takes the maximum before the
                        // minimum.
                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_ALLARM], thresholds[0][RT_Series.S_TH_CUSTOM],
                                thresholds[0][RT_Series.S_TH_WARNING], thresholds[0][RT_Series.S_TH_FLOW],
                                thresholds[0][RT_Series.S_TH_TEMP]
                            }, maxY, minY);

                        AddSectionToGraph(
                            ccDetector2,
                            new SectionsCollection() {
                                thresholds[1][RT_Series.S_TH_ALLARM], thresholds[1][RT_Series.S_TH_CUSTOM],
                                thresholds[1][RT_Series.S_TH_WARNING], thresholds[1][RT_Series.S_TH_FLOW],
                                thresholds[1][RT_Series.S_TH_TEMP]
                            },
                            maxY, minY);
                        break;
                    // Overlay layout: both detectors' ten series share ccDetector1, and
                    // ccDetector2 to ccDetector4 receive nothing from this mode.
                    case 1:
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_TEMP);

                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_TEMP);

                        // All ten threshold sections, five per detector, go into one collection
                        // for ccDetector1.
                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_ALLARM], thresholds[0][RT_Series.S_TH_CUSTOM],
                                thresholds[0][RT_Series.S_TH_WARNING], thresholds[0][RT_Series.S_TH_FLOW],
                                thresholds[0][RT_Series.S_TH_TEMP],
                                thresholds[1][RT_Series.S_TH_ALLARM], thresholds[1][RT_Series.S_TH_CUSTOM],
                                thresholds[1][RT_Series.S_TH_WARNING], thresholds[1][RT_Series.S_TH_FLOW],
                                thresholds[1][RT_Series.S_TH_TEMP]
                            }, maxY, minY);
                        break;
                    case 2:
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_TEMP);

                        // Unlike the other modes, the single-detector modes skip the sections when
                        // that detector's thresholds entry is null, so the series are still added
                        // without them.
                        if (thresholds[0] != null)
                            AddSectionToGraph(
                                    ccDetector1,
                                    new SectionsCollection() {
                                        thresholds[0][RT_Series.S_TH_ALLARM], thresholds[0][RT_Series.S_TH_CUSTOM],
                                        thresholds[0][RT_Series.S_TH_WARNING], thresholds[0][RT_Series.S_TH_FLOW],
                                        thresholds[0][RT_Series.S_TH_TEMP]
                                    }, maxY, minY);
                        break;
                    case 3:
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_TEMP);

                        // Same as mode 2 but for detector index 1, which is drawn on ccDetector1
                        // rather than ccDetector2.
                        if (thresholds[1] != null)
                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[1][RT_Series.S_TH_ALLARM], thresholds[1][RT_Series.S_TH_CUSTOM],
                                thresholds[1][RT_Series.S_TH_WARNING], thresholds[1][RT_Series.S_TH_FLOW],
                                thresholds[1][RT_Series.S_TH_TEMP]
                            }, maxY, minY);
                        break;
                    // Split layout per detector: IR, BLUE and CONTAM go to ccDetector1 and
                    // ccDetector2 on the minY..maxY range, while FLOW and TEMP go to ccDetector3
                    // and ccDetector4, whose sections use min2Y..max2Y. min2Y and max2Y default to
                    // 0, and only modes 4 to 7 read them.
                    case 4:
                        //DetectorI
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector3, 0, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector3, 0, RT_Series.S_TEMP);
                        //DetectorII
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector2, 1, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector4, 1, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector4, 1, RT_Series.S_TEMP);
                        
                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_ALLARM], thresholds[0][RT_Series.S_TH_CUSTOM],
                                thresholds[0][RT_Series.S_TH_WARNING]
                            }, maxY, minY);
                        // Only the flow and temperature thresholds go with ccDetector3, matching
                        // the series moved there above.
                        AddSectionToGraph(
                            ccDetector3,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_FLOW], thresholds[0][RT_Series.S_TH_TEMP]
                            }, max2Y, min2Y);
                        AddSectionToGraph(
                            ccDetector2,
                            new SectionsCollection() {
                                thresholds[1][RT_Series.S_TH_ALLARM], thresholds[1][RT_Series.S_TH_CUSTOM],
                                thresholds[1][RT_Series.S_TH_WARNING]
                            }, maxY, minY);
                        AddSectionToGraph(
                            ccDetector4,
                            new SectionsCollection() {
                                thresholds[1][RT_Series.S_TH_FLOW], thresholds[1][RT_Series.S_TH_TEMP]
                            }, max2Y, min2Y);
                        break;
                    // Mode 5 overlays both detectors as in mode 1 but still splits by kind: six
                    // IR/BLUE/CONTAM series on ccDetector1 and four FLOW/TEMP series on
                    // ccDetector3.
                    case 5:
                        //DetectorI
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector3, 0, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector3, 0, RT_Series.S_TEMP);
                        //DetectorII
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector3, 1, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector3, 1, RT_Series.S_TEMP);

                        // The alarm, custom and warning sections of both detectors, three each,
                        // share the main minY..maxY range.
                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_ALLARM], thresholds[0][RT_Series.S_TH_CUSTOM],
                                thresholds[0][RT_Series.S_TH_WARNING],
                                thresholds[1][RT_Series.S_TH_ALLARM], thresholds[1][RT_Series.S_TH_CUSTOM],
                                thresholds[1][RT_Series.S_TH_WARNING]
                            }, maxY, minY);

                        AddSectionToGraph(
                            ccDetector3,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_FLOW], thresholds[0][RT_Series.S_TH_TEMP],
                                thresholds[1][RT_Series.S_TH_FLOW], thresholds[1][RT_Series.S_TH_TEMP]
                            }, max2Y, min2Y);
                        break;
                    // Modes 6 and 7 show a single detector (index 0, then index 1) split the same
                    // way as mode 4, but using ccDetector1 and ccDetector3 only.
                    case 6:
                        //DetectorI
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 0, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector3, 0, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector3, 0, RT_Series.S_TEMP);

                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_ALLARM], thresholds[0][RT_Series.S_TH_CUSTOM],
                                thresholds[0][RT_Series.S_TH_WARNING]
                            }, maxY, minY);

                        AddSectionToGraph(
                            ccDetector3,
                            new SectionsCollection() {
                                thresholds[0][RT_Series.S_TH_FLOW], thresholds[0][RT_Series.S_TH_TEMP]
                            }, max2Y, min2Y);
                        break;
                    case 7:
                        //DetectorII
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_IR);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_BLUE);
                        AddSeriesToGraph(ccDetector1, 1, RT_Series.S_CONTAM);
                        AddSeriesToGraph(ccDetector3, 1, RT_Series.S_FLOW);
                        AddSeriesToGraph(ccDetector3, 1, RT_Series.S_TEMP);

                        AddSectionToGraph(
                            ccDetector1,
                            new SectionsCollection() {
                                thresholds[1][RT_Series.S_TH_ALLARM], thresholds[1][RT_Series.S_TH_CUSTOM],
                                thresholds[1][RT_Series.S_TH_WARNING]
                            }, maxY, minY);

                        AddSectionToGraph(
                            ccDetector3,
                            new SectionsCollection() {
                                thresholds[1][RT_Series.S_TH_FLOW], thresholds[1][RT_Series.S_TH_TEMP]
                            }, max2Y, min2Y);
                        break;
                }

                //Format UI realtime
                ccDetector1.AxisX.Add(new Axis
                {
                    Foreground = Brushes.DimGray,
                    MaxValue = maxX,
                    LabelFormatter = val => new DateTime((long)(val < 0 ? 0 : val)).ToString("HH:mm:ss"),
                    Separator = new Separator
                    {
                        Stroke = new SolidColorBrush(Colors.LightGray)
                    }
                });

                // As for ccDetector1 above, the axis value is read as DateTime ticks (100 ns
                // units) and shown as time of day: 36,000,000,000 becomes 01:00:00. Negative
                // values are clamped to 0 because DateTime rejects negative ticks, so they show
                // 00:00:00, and the cast to long drops any fraction. Every chart gets this axis
                // whether or not the mode placed series on it.
                ccDetector2.AxisX.Add(new Axis
                {
                    Foreground = Brushes.DimGray,
                    MaxValue = maxX,
                    LabelFormatter = val => new DateTime((long)(val < 0 ? 0 : val)).ToString("HH:mm:ss"),
                    Separator = new Separator
                    {
                        Stroke = new SolidColorBrush(Colors.LightGray)
                    }
                });

                ccDetector3.AxisX.Add(new Axis
                {
                    Foreground = Brushes.DimGray,
                    MaxValue = maxX,
                    LabelFormatter = val => new DateTime((long)(val < 0 ? 0 : val)).ToString("HH:mm:ss"),
                    Separator = new Separator
                    {
                        Stroke = new SolidColorBrush(Colors.LightGray)
                    }
                });
                ccDetector4.AxisX.Add(new Axis
                {
                    Foreground = Brushes.DimGray,
                    MaxValue = maxX,
                    LabelFormatter = val => new DateTime((long)(val < 0 ? 0 : val)).ToString("HH:mm:ss"),
                    Separator = new Separator
                    {
                        Stroke = new SolidColorBrush(Colors.LightGray)
                    }
                });
            }
            catch (Exception ex)
            {
                // Only the message is logged. Anything thrown, for example by a null thresholds
                // entry in modes 0, 1 or 4 to 7, ends the method, so the steps after the failing
                // call, including the X axes, do not run.
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Shows or hides everything tagged with one RT_Series kind: a true view sets Visible, a
        /// false one sets Hidden. Series on all four charts are matched by the integer value of
        /// their Tag, so both detectors' series of that kind change together. Threshold kinds are
        /// then applied to the thresholds entries, and every other kind also to dashes and to the
        /// matching controls of flpDet1 and flpDet2.
        /// </summary>
        private void HideSerie(RT_Series tag, bool view)
        {
            try
            {
                // Cast<GLineSeries> throws if a chart holds a series of another type; the outer
                // catch then logs it, and the remaining charts and controls are not updated.
                foreach (GLineSeries serie in ccDetector1.Series.Cast<GLineSeries>())
                {
                    // Convert.ToInt32 accepts the Tag whether it holds the boxed enum or a plain
                    // number, so the comparison is made on integer values.
                    if (Convert.ToInt32(serie.Tag) == (int)tag)
                    {
                        serie.Visibility = view ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                foreach (GLineSeries serie in ccDetector2.Series.Cast<GLineSeries>())
                {
                    if (Convert.ToInt32(serie.Tag) == (int)tag)
                    {
                        serie.Visibility = view ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                foreach (GLineSeries serie in ccDetector3.Series.Cast<GLineSeries>())
                {
                    if (Convert.ToInt32(serie.Tag) == (int)tag)
                    {
                        serie.Visibility = view ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                foreach (GLineSeries serie in ccDetector4.Series.Cast<GLineSeries>())
                {
                    if (Convert.ToInt32(serie.Tag) == (int)tag)
                    {
                        serie.Visibility = view ? Visibility.Visible : Visibility.Hidden;
                    }
                }

                // The five threshold kinds are handled as section objects in the else branch;
                // every other kind updates dashes and both panels.
                if (tag != RT_Series.S_TH_ALLARM && tag != RT_Series.S_TH_CUSTOM && tag != RT_Series.S_TH_WARNING
                    && tag != RT_Series.S_TH_TEMP && tag != RT_Series.S_TH_FLOW)
                {
                    // Both detector indexes are tried, each in its own try, so a failing dashes
                    // lookup for one index is logged at Debug level and stops neither the other
                    // index nor the panel updates.
                    for (int i = 0; i < 2; i++)
                    {
                        try
                        {
                            dashes[i][tag].Visible = view;
                        }
                        catch (Exception ex)
                        {
                            logger.Debug(ex.Message);
                        }
                    }
                    foreach (Control control in flpDet1.Controls)
                    {
                        try
                        {
                            // Only controls whose Tag holds an RT_Series value take part; untagged
                            // controls, or controls tagged with anything else, keep their
                            // visibility.
                            if (control.Tag == null)
                                continue;
                            if (!(control.Tag is RT_Series))
                                continue;
                            if (Convert.ToInt32(control.Tag) == (int)tag)
                            {
                                control.Visible = view;
                            }
                        }
                        catch (Exception) { }
                    }
                    // Same filter for the second panel; here a failure on one control is logged at
                    // Debug level and the loop moves on to the next control.
                    foreach (Control control in flpDet2.Controls)
                    {
                        try
                        {
                            if (control.Tag == null)
                                continue;
                            if (!(control.Tag is RT_Series))
                                continue;
                            if (Convert.ToInt32(control.Tag) == (int)tag)
                            {
                                control.Visible = view;
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Debug(ex.Message);
                        }
                    }
                }
                else
                {
                    // These entries are the objects GenerateSeries placed into the
                    // SectionsCollections, so setting their Visibility affects whichever chart
                    // received them; a null detector entry is skipped.
                    if (thresholds[0] != null)
                        thresholds[0][tag].Visibility = view ? Visibility.Visible : Visibility.Hidden;
                    if (thresholds[1] != null)
                        thresholds[1][tag].Visibility = view ? Visibility.Visible : Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                // Errors outside the inner try blocks, such as a failed cast or a failing
                // thresholds lookup, end the method and are logged at Error level.
                logger.Error(ex.Message);
            }

        }
    }
}
