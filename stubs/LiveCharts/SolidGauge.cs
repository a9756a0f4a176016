// Stand-in for LiveCharts.WinForms.SolidGauge (classic LiveCharts): a GDI+ half-circle arc from
// From to To, filled up to Value in a colour between FromColor and ToColor, with the value as text.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Media = System.Windows.Media;

namespace LiveCharts.WinForms
{
    public class SolidGauge : Control
    {
        double value, from, to = 100;

        public SolidGauge()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public double Value { get => value; set { this.value = value; Invalidate(); } }
        public double From { get => from; set { from = value; Invalidate(); } }
        public double To { get => to; set { to = value; Invalidate(); } }
        /// <summary>
        /// Setting FromColor or ToColor does not call Invalidate, unlike Value, From and To, so a
        /// new colour shows only at the next repaint. The alpha of both colours is ignored when the
        /// arc colour is mixed.
        /// </summary>
        public Media.Color FromColor { get; set; } = Media.Colors.Green;
        public Media.Color ToColor { get; set; } = Media.Colors.Red;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            double share = To > From ? Math.Max(0, Math.Min(1, (Value - From) / (To - From))) : 0;
            if (double.IsNaN(share)) share = 0;

            float bottom = Height - Font.Height - 2, thick = Math.Max(4, Math.Min(Width, Height) / 6f);
            float radius = Math.Max(1, Math.Min(Width / 2f, bottom) - thick / 2 - 2);
            var box = new RectangleF(Width / 2f - radius, bottom - radius, 2 * radius, 2 * radius);
            Color c = Color.FromArgb(Mix(FromColor.R, ToColor.R, share), Mix(FromColor.G, ToColor.G, share), Mix(FromColor.B, ToColor.B, share));
            using (var back = new Pen(Color.FromArgb(230, 230, 230), thick))
            using (var fill = new Pen(c, thick))
            using (var text = new SolidBrush(ForeColor))
            using (var big = new Font(Font.FontFamily, Math.Max(6, radius / 3), FontStyle.Bold))
            {
                g.DrawArc(back, box, 180, 180);
                if (share > 0)
                    g.DrawArc(fill, box, 180, (float)(180 * share));
                var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };
                g.DrawString(Value.ToString("0.##"), big, text, Width / 2f, bottom, center);
                center.LineAlignment = StringAlignment.Near;
                g.DrawString(From.ToString("0.##"), Font, text, box.Left, bottom, center);
                g.DrawString(To.ToString("0.##"), Font, text, box.Right, bottom, center);
            }
        }

        static int Mix(byte a, byte b, double t) => (int)Math.Round(a + (b - a) * t);
    }
}
