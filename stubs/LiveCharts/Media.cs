// Stand-in for the WPF types that the chart code uses (System.Windows.Visibility and
// System.Windows.Media colours and brushes from PresentationCore), which Mono does not have.
namespace System.Windows
{
    public enum Visibility { Visible, Hidden, Collapsed }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public static Color FromRgb(byte r, byte g, byte b) => FromArgb(255, r, g, b);
    }

    public abstract class Brush
    {
        public double Opacity { get; set; } = 1;
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }

        internal Drawing.Color ToGdi() => Drawing.Color.FromArgb((int)(Color.A * Math.Max(0, Math.Min(1, Opacity))), Color.R, Color.G, Color.B);
    }

    public static class Colors
    {
        public static Color Black => Color.FromRgb(0, 0, 0);
        public static Color Blue => Color.FromRgb(0, 0, 255);
        public static Color Crimson => Color.FromRgb(220, 20, 60);
        public static Color DimGray => Color.FromRgb(105, 105, 105);
        public static Color Green => Color.FromRgb(0, 128, 0);
        public static Color LightGray => Color.FromRgb(211, 211, 211);
        public static Color Red => Color.FromRgb(255, 0, 0);
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
        public static Color Yellow => Color.FromRgb(255, 255, 0);
    }

    /// <summary>
    /// Each access returns a new, unfrozen SolidColorBrush, so changing its Opacity or Color
    /// affects only that copy. In WPF, each of these properties returns one shared frozen brush
    /// that cannot be changed.
    /// </summary>
    public static class Brushes
    {
        public static SolidColorBrush Black => new SolidColorBrush(Colors.Black);
        public static SolidColorBrush Blue => new SolidColorBrush(Colors.Blue);
        public static SolidColorBrush DimGray => new SolidColorBrush(Colors.DimGray);
        public static SolidColorBrush Green => new SolidColorBrush(Colors.Green);
        public static SolidColorBrush Red => new SolidColorBrush(Colors.Red);
        public static SolidColorBrush Transparent => new SolidColorBrush(Colors.Transparent);
        public static SolidColorBrush Yellow => new SolidColorBrush(Colors.Yellow);
    }
}
