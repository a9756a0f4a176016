// Stand-in for LiveCharts.WinForms.CartesianChart (classic LiveCharts): a GDI+ control that draws
// each visible series as a polyline over DateTime ticks (or the X of ObservablePoints), the first Y axis' sections as bands or
// lines, the separators, the tick labels and a one-line legend. No tooltips, zoom or animation.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Media = System.Windows.Media;

namespace LiveCharts.WinForms
{
    public class CartesianChart : Control
    {
        const int Ticks = 5;
        int pending;

        public CartesianChart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Series.CollectionChanged += (s, e) => Redraw();
            AxisX.CollectionChanged += (s, e) => Redraw();
            AxisY.CollectionChanged += (s, e) => Redraw();
            ChartChanges.Any += OnChartChanged;
        }

        public SeriesCollection Series { get; } = new SeriesCollection();
        public AxesCollection AxisX { get; } = new AxesCollection();
        public AxesCollection AxisY { get; } = new AxesCollection();
        /// <summary>
        /// DisableAnimations is stored but never read, because this control has no animation for it
        /// to turn off.
        /// </summary>
        public bool DisableAnimations { get; set; }
        public LegendLocation LegendLocation { get; set; }

        void OnChartChanged(object sender, EventArgs e) => Redraw();

        // Values are written by pool threads: the repaint is queued on the control's thread, once.
        void Redraw()
        {
            if (!IsHandleCreated || Interlocked.Exchange(ref pending, 1) == 1)
                return;
            try { BeginInvoke((MethodInvoker)(() => { pending = 0; Invalidate(); })); }
            catch (InvalidOperationException) { pending = 0; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ChartChanges.Any -= OnChartChanged;
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Only the first X axis and the first Y axis are used, and every series is plotted
            // against them. Classic LiveCharts lets a series choose its axes with ScalesXAt and
            // ScalesYAt, but those settings have no effect here.
            Axis ax = AxisX.FirstOrDefault(), ay = AxisY.FirstOrDefault();
            var lines = Series.Where(s => s.Visibility == Visibility.Visible && s.Values != null)
                .Select(s => (series: s, points: s.Values.OfType<DateTimePoint>().Select(p => (x: (double)p.DateTime.Ticks, y: p.Value))
                    .Concat(s.Values.OfType<ObservablePoint>().Select(p => (x: p.X, y: p.Y))).ToList()))
                .ToList();
            var (xlo, xhi) = Range(ax, lines.SelectMany(l => l.points).Select(p => p.x));
            var (ylo, yhi) = Range(ay, lines.SelectMany(l => l.points).Select(p => p.y));
            shown = (xlo, xhi, ylo, yhi);

            var r = Plot;
            float X(double v) => Clamp(r.Left + (v - xlo) / (xhi - xlo) * r.Width);
            float Y(double v) => Clamp(r.Bottom - (v - ylo) / (yhi - ylo) * r.Height);

            using (var text = new SolidBrush(ToGdi(ay?.Foreground, Color.DimGray)))
            using (var grid = new Pen(ToGdi(ay?.Separator?.Stroke, Color.LightGray)))
            using (var xgrid = new Pen(ToGdi(ax?.Separator?.Stroke, Color.LightGray)))
            {
                var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
                var center = new StringFormat { Alignment = StringAlignment.Center };
                for (int i = 0; i <= Ticks; i++)
                {
                    double yv = ylo + (yhi - ylo) * i / Ticks, xv = xlo + (xhi - xlo) * i / Ticks;
                    g.DrawLine(grid, r.Left, Y(yv), r.Right, Y(yv));
                    g.DrawLine(xgrid, X(xv), r.Top, X(xv), r.Bottom);
                    g.DrawString(Label(ay, yv), Font, text, r.Left - 3, Y(yv), right);
                    g.DrawString(Label(ax, xv), Font, text, X(xv), r.Bottom + 3, center);
                }

                g.SetClip(r);
                foreach (AxisSection s in ay?.Sections?.Where(s => s.Visibility == Visibility.Visible) ?? Enumerable.Empty<AxisSection>())
                {
                    float y1 = Y(s.Value), y2 = Y(s.Value + s.SectionWidth);
                    if (s.SectionWidth == 0)
                        using (var pen = new Pen(ToGdi(s.Stroke ?? s.Fill, Color.Gray), 2))
                            g.DrawLine(pen, r.Left, y1, r.Right, y1);
                    else
                        using (var fill = new SolidBrush(ToGdi(s.Fill, Color.Transparent)))
                            g.FillRectangle(fill, r.Left, Math.Min(y1, y2), r.Width, Math.Abs(y2 - y1));
                    if (!string.IsNullOrEmpty(s.Label))
                        g.DrawString(s.Label, Font, text, r.Left + 2, Math.Min(y1, y2));
                }

                foreach (var (series, points) in lines.Where(l => l.points.Count > 1))
                    using (var pen = new Pen(ToGdi(series.Stroke, Color.SteelBlue), 2))
                        g.DrawLines(pen, points.Select(p => new PointF(X(p.x), Y(p.y))).ToArray());
                g.ResetClip();
                g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
                // The legend (any location but None): the series' titles in their colours, on top.
                float lx = r.Left + 4;
                foreach (var (series, _) in lines.Where(l => LegendLocation != LegendLocation.None && !string.IsNullOrEmpty(l.series.Title)))
                    using (var brush = new SolidBrush(ToGdi(series.Stroke, Color.SteelBlue)))
                    {
                        g.DrawString(series.Title, Font, brush, lx, r.Top + 2);
                        lx += g.MeasureString(series.Title, Font).Width + 12;
                    }
            }
        }

        RectangleF Plot => new RectangleF(50, 8, Math.Max(1, Width - 80), Math.Max(1, Height - 32));

        (double xlo, double xhi, double ylo, double yhi) shown = (0, 1, 0, 1);

        /// <summary>The chart values (x, y) under a point of the control, as last drawn.</summary>
        public PointF ConvertToChartValues(Point screen)
        {
            RectangleF r = Plot;
            return new PointF((float)(shown.xlo + (screen.X - r.Left) / r.Width * (shown.xhi - shown.xlo)),
                (float)(shown.ylo + (r.Bottom - screen.Y) / r.Height * (shown.yhi - shown.ylo)));
        }

        // MinValue/MaxValue of the axis, NaN meaning the extent of the data.
        static (double, double) Range(Axis axis, IEnumerable<double> values)
        {
            var list = values.ToList();
            double lo = axis != null && !double.IsNaN(axis.MinValue) ? axis.MinValue : list.DefaultIfEmpty(0).Min();
            double hi = axis != null && !double.IsNaN(axis.MaxValue) ? axis.MaxValue : list.DefaultIfEmpty(lo + 1).Max();
            return hi > lo ? (lo, hi) : (lo, lo + 1);
        }

        static string Label(Axis axis, double v) => axis?.LabelFormatter != null ? axis.LabelFormatter(v) : v.ToString("0.##");

        static float Clamp(double v) => (float)Math.Max(-1e6, Math.Min(1e6, v));

        internal static Color ToGdi(Media.Brush brush, Color fallback) => brush is Media.SolidColorBrush s ? s.ToGdi() : fallback;
    }
}
