// Stand-in for MetroFramework (MetroModernUI WinForms controls): the plain WinForms controls they
// extend, keeping the extra style properties that the designers set.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroColorStyle { Default, Black, White, Silver, Blue, Green, Lime, Teal, Orange, Brown, Pink, Magenta, Purple, Red, Yellow, Custom }

    public enum MetroThemeStyle { Default, Light, Dark, Custom }
}

namespace MetroFramework.Components
{
    /// <summary>
    /// The style properties here are only stored and nothing paints with them, so these controls
    /// look like plain WinForms ones, unlike MetroFramework's, which draw themselves in the chosen
    /// colours.
    /// </summary>
    public class MetroStyleManager : Component
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }

    public class MetroToolTip : ToolTip
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public MetroStyleManager StyleManager { get; set; }
    }
}

namespace MetroFramework.Controls
{
    public class MetroCheckBox : CheckBox
    {
        public MetroColorStyle Style { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseSelectable { get; set; }
    }

    public class MetroTabControl : TabControl
    {
        public bool UseSelectable { get; set; }
        public ContentAlignment TextAlign { get; set; }
    }

    public class MetroTabPage : TabPage
    {
        public MetroColorStyle Style { get; set; }
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }
    }

    public class MetroTrackBar : TrackBar
    {
    }
}
