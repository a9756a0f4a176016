/*
 * Holds a shared palette and fonts in public static fields, plus static helpers that apply them to
 * WinForms controls. Panels and text get background, foreground and font; buttons get a hand
 * cursor and a background chosen from Enabled at call time; DataGridView tables get row, header
 * and selection styles. The primary, cloud and selected button styles also subscribe to
 * EnabledChanged, so the background follows later enable changes. The primary style does this
 * through a shared handler that logs through NLog when the sender is neither a Button nor a
 * RadioButton. Color is a struct copied into each control, so reassigning a field affects later
 * calls and those handlers but not colours already set.
 */
using NLog;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio {
    public class PipeGraphics {
        public static Color sydatro_color_primary = Color.FromArgb(255, 37, 72, 120);
        /// <summary>
        /// Several fields carry this same ARGB value (255, 207, 21, 45): the secondary colour, the
        /// primary and cancel button colours, and the title font colour.
        /// </summary>
        public static Color sydatro_color_secondary = Color.FromArgb(255, 207, 21, 45);
        public static Color sydatro_bk_color_light = Color.FromArgb(255, 242, 242, 242);
        public static Color sydatro_bk_color_light_secondary = Color.White;
        public static Color sydatro_empty_slot = Color.FromArgb(255, 237, 237, 238);
        public static Color sydatro_btn_color_primary = Color.FromArgb(255, 207, 21, 45);
        public static Color sydatro_btn_color_cloud = Color.FromArgb(255, 1, 181, 224);
        public static Color sydatro_btn_color_selected = Color.FromArgb(255, 243, 133, 155);
        public static Color sydatro_btn_color_OK = Color.Green;
        public static Color sydatro_btn_color_CANCEL = Color.FromArgb(255, 207, 21, 45);
        public static Color sydatro_btn_color_secondary = Color.DimGray;
        public static Color sydatro_btn_menu_color = Color.FromArgb(255, 242, 242, 242);
        public static Color sydatro_btn_menu_color_hover = Color.LightGray;
        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so this colour is opaque like the others.
        /// </summary>
        public static Color sydatro_btn_display_color = Color.FromArgb(40, 40, 56);
        public static Color sydatro_cell_not_read = Color.PaleGoldenrod;
        public static Color sydatro_cell_read = Color.White;
        public static Color sydatro_tab_header_color = Color.LightGray;
        public static Color sydatro_font_color_light = Color.WhiteSmoke;
        public static Color sydatro_font_color_dark = Color.DimGray;
        public static Color sydatro_font_color_title = Color.FromArgb(255, 207, 21, 45);
        /// <summary>
        /// Each Font is created once, and the same object is handed to every control that receives
        /// it, so a caller that disposes one affects all of them.
        /// </summary>
        public static Font sydatro_font_style_m = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        public static Font sydatro_font_style_l = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        public static Font sydatro_font_style_xl = new Font("Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        public static Font sydatro_font_style_m_b = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        public static Font sydatro_font_style_l_b = new Font("Arial", 11.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        public static Font sydatro_font_style_xl_b = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));






        public static void SetDefaultColor(Control control) {

            control.BackColor = sydatro_bk_color_light;
            control.ForeColor = sydatro_font_color_dark;

        }

        public static void SetDefaultPanelColor(Control control) {

            control.BackColor = sydatro_bk_color_light_secondary;
            control.ForeColor = sydatro_font_color_dark;
           

        }


        /// <summary>
        /// The foreground is the light font colour whether or not the control is enabled; only the
        /// background switches between the primary button colour and the grey secondary colour.
        /// </summary>
        public static void SetDefaultPrimaryButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = control.Enabled ? sydatro_btn_color_primary : sydatro_btn_color_secondary;
            control.ForeColor = control.Enabled ? sydatro_font_color_light : sydatro_font_color_light;
            // Each call adds another subscription to the shared Btn_EnabledChanged handler.
            // Calling this twice on one control runs the handler twice per change, with the same
            // result.
            control.EnabledChanged += Btn_EnabledChanged;

        }

        /// <summary>
        /// When the enabled state changes, the control is repainted in the cloud colour or the
        /// secondary colour.
        /// </summary>
        public static void SetDefaultCloudButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = control.Enabled ? sydatro_btn_color_cloud : sydatro_btn_color_secondary;
            control.ForeColor = control.Enabled ? sydatro_font_color_light : sydatro_font_color_light;
            // The lambda captures control and reads the static fields when the event fires, so it
            // needs no cast and works for any Control type.
            control.EnabledChanged += (s, e) => {
                control.ForeColor = sydatro_font_color_light;
                control.BackColor = control.Enabled ? sydatro_btn_color_cloud : sydatro_btn_color_secondary;
            };

        }


        /// <summary>
        /// The selected colour is likewise restored when Enabled changes back to true.
        /// </summary>
        public static void SetDefaultSelectedButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = control.Enabled ? sydatro_btn_color_selected : sydatro_btn_color_secondary;
            control.ForeColor = control.Enabled ? sydatro_font_color_light : sydatro_font_color_light;
            control.EnabledChanged += (s, e) => {
                control.ForeColor = sydatro_font_color_light;
                control.BackColor = control.Enabled ? sydatro_btn_color_selected : sydatro_btn_color_secondary;
            };

        }


        /// <summary>
        /// The confirm and cancel styles set colours once without subscribing to EnabledChanged, so
        /// a later enable or disable leaves the background as it was at call time.
        /// </summary>
        public static void SetDefaultConfirmButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = control.Enabled ? sydatro_btn_color_OK : sydatro_btn_color_secondary;
            control.ForeColor = control.Enabled ? sydatro_font_color_light : sydatro_font_color_light;

        }

        public static void SetDefaultCancelButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = control.Enabled ? sydatro_btn_color_CANCEL : sydatro_btn_color_secondary;
            control.ForeColor = control.Enabled ? sydatro_font_color_light : sydatro_font_color_light;

        }


        /// <summary>
        /// The logger is fetched on each event. The sender is first cast to Button. If that cast
        /// throws, the error is logged as a warning and a RadioButton cast is tried instead. If
        /// that also fails, a second warning is logged and the colours stay unchanged, so no
        /// exception leaves the handler.
        /// </summary>
        private static void Btn_EnabledChanged(object sender, EventArgs e) {
            Logger _logger = LogManager.GetCurrentClassLogger();
            try {
                Button btn_main = (Button)sender;
                btn_main.ForeColor = sydatro_font_color_light;
                // Only the primary style installs this handler; the cloud and selected styles
                // restore their own colours.
                btn_main.BackColor = btn_main.Enabled ? sydatro_btn_color_primary:sydatro_btn_color_secondary;
                
            } catch (Exception ex) {
                _logger.Warn(ex.Message);
                try {
                    // RadioButton does not derive from Button (both derive from ButtonBase), so it
                    // needs its own cast.
                    RadioButton btn_sub = (RadioButton)sender;
                    btn_sub.ForeColor = sydatro_font_color_light;
                    btn_sub.BackColor = btn_sub.Enabled ? sydatro_btn_color_primary : sydatro_btn_color_secondary;
                    
                }
                catch (Exception ex2) {
                    _logger.Warn(ex2.Message);
                }
            }
            
        }

        /// <summary>
        /// Uses the palette's primary colour rather than the primary button colour, and does not
        /// follow later Enabled changes.
        /// </summary>
        public static void SetDefaultCPUButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = control.Enabled ? sydatro_color_primary : sydatro_btn_color_secondary;
            control.ForeColor = control.Enabled ? sydatro_font_color_light : sydatro_font_color_light;

        }



        /// <summary>
        /// Ignores Enabled: the background is always the grey secondary colour and the text is
        /// light.
        /// </summary>
        public static void SetDefaultSecondaryButtonStyle(Control control) {

            control.Cursor = Cursors.Hand;
            control.BackColor = sydatro_btn_color_secondary;
            control.ForeColor = sydatro_font_color_light;

        }

        /// <summary>
        /// The background is light, so the text takes the dark font colour.
        /// </summary>
        public static void SetDefaultMenuButtonStyle(Button control) {

            // WinForms uses FlatAppearance.MouseOverBackColor only when FlatStyle is Flat. This
            // method does not set FlatStyle, so whether the hover colour shows depends on how the
            // button was configured.
            control.Cursor = Cursors.Hand;
            control.BackColor = sydatro_btn_menu_color;
            control.FlatAppearance.MouseOverBackColor = sydatro_btn_menu_color_hover;
            control.ForeColor = sydatro_font_color_dark;

        }


        public static void SetDefaultTextStyle(Control control) {

            control.Font = sydatro_font_style_m;
            control.ForeColor = sydatro_font_color_dark;

        }

        public static void SetLoginTextBoxStyle(Control control) {

            control.Font = sydatro_font_style_l_b;
            control.ForeColor = sydatro_font_color_dark;
            control.BackColor = sydatro_bk_color_light;

        }

        public static void SetDefaultTextBoxStyle(Control control) {

            control.Font = sydatro_font_style_m_b;
            control.ForeColor = sydatro_font_color_dark;
            control.BackColor = sydatro_bk_color_light;

        }

        /// <summary>
        /// RowTemplate styles apply only to rows added after the call, so rows already in the grid
        /// keep their look. light_frame picks the white background instead of the light grey one.
        /// The grid lines always use the light grey, so they blend in on the default background.
        /// </summary>
        public static void SetDefaultTable(DataGridView tab, bool transparent_selection = false, bool light_frame = false) {

            tab.RowTemplate.DefaultCellStyle.BackColor = sydatro_bk_color_light_secondary;
            tab.RowTemplate.DefaultCellStyle.ForeColor = sydatro_font_color_dark;
            tab.RowTemplate.DefaultCellStyle.Font = sydatro_font_style_m;
            tab.RowTemplate.DefaultCellStyle.SelectionBackColor = sydatro_color_secondary;
            tab.BackgroundColor = light_frame ? sydatro_bk_color_light_secondary : sydatro_bk_color_light;
            tab.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tab.GridColor = sydatro_bk_color_light;
            tab.ColumnHeadersDefaultCellStyle.BackColor = PipeGraphics.sydatro_tab_header_color;
            tab.ColumnHeadersDefaultCellStyle.ForeColor = sydatro_font_color_dark;
            tab.ColumnHeadersDefaultCellStyle.Font = sydatro_font_style_m;
            // The header selection colour equals the header background, so selecting a column
            // leaves its header looking the same.
            tab.ColumnHeadersDefaultCellStyle.SelectionBackColor = PipeGraphics.sydatro_tab_header_color;
            // This runs after the default selection colour was set and overrides it, so selected
            // rows look like unselected ones, with a white background and dark text.
            if (transparent_selection) {
                tab.RowTemplate.DefaultCellStyle.SelectionBackColor = sydatro_bk_color_light_secondary;
                tab.RowTemplate.DefaultCellStyle.SelectionForeColor = sydatro_font_color_dark;
            }
        }

        /// <summary>
        /// Applies the same styling as SetDefaultTable with its default options, except that
        /// selected rows take the cloud button colour.
        /// </summary>
        public static void SetDefaultTableCloud(DataGridView tab) {

            tab.RowTemplate.DefaultCellStyle.BackColor = sydatro_bk_color_light_secondary;
            tab.RowTemplate.DefaultCellStyle.ForeColor = sydatro_font_color_dark;
            tab.RowTemplate.DefaultCellStyle.Font = sydatro_font_style_m;
            tab.RowTemplate.DefaultCellStyle.SelectionBackColor = sydatro_btn_color_cloud;
            tab.BackgroundColor = sydatro_bk_color_light;
            tab.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tab.GridColor = sydatro_bk_color_light;
            tab.ColumnHeadersDefaultCellStyle.BackColor = PipeGraphics.sydatro_tab_header_color;
            tab.ColumnHeadersDefaultCellStyle.ForeColor = sydatro_font_color_dark;
            tab.ColumnHeadersDefaultCellStyle.Font = sydatro_font_style_m;
            tab.ColumnHeadersDefaultCellStyle.SelectionBackColor = PipeGraphics.sydatro_tab_header_color;

        }
    }
}
