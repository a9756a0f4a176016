/*
 * Borderless, screen-centred dialog with a single OK button that is built with one required and
 * one optional image–message pair. OK closes it with DialogResult.OK and the close path uses
 * DialogResult.Cancel, so a ShowDialog caller can tell them apart.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class FormDialogHTML : Form
    {
        readonly Bitmap img1;
        readonly Bitmap img2;
        readonly string msg1;
        readonly string msg2;

        readonly List<Bitmap> img_list = new List<Bitmap>();

        public FormDialogHTML(Bitmap i1, string m1, Bitmap i2 = null, string m2 = null)
        {
            InitializeComponent();
            this.ImpostaLingua();
            this.ImpostaGrafica();
            img1 = i1;
            img2 = i2;
            msg1 = m1;
            msg2 = m2;
        }

        public void ImpostaLingua()
        {

        }

        private void FormDialogConnection_Load(object sender, System.EventArgs e)
        {

        }

        public void ImpostaGrafica()
        {
            // Refresh repaints at once, and Invalidate then queues one more repaint for the next
            // paint cycle.
            Refresh();
            Invalidate();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FormDialogMessage_Shown(object sender, System.EventArgs e)
        {

        }

        private void FormDialogMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Escape and the Escape character share the code 27, so the enum's underlying
            // value can be compared with KeyChar.
            if (e.KeyChar == Keys.Escape.GetHashCode())
                btnClose_Click(sender, e);

        }
    }
}
