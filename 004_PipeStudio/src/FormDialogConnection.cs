/*
 * Shows a borderless confirmation dialog with either one large picture and an optional caption, or
 * two pictures side by side with a caption under each. The constructor only stores the images and
 * messages, and the Load handler reads them to pick the layout. That works because Load fires
 * after construction. OK closes with DialogResult.OK, and an Escape key press goes to the cancel
 * path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class FormDialogConnection : Form
    {

        private readonly Bitmap img1;
        private readonly Bitmap img2;

        private readonly String msg1;
        private readonly String msg2;
        private readonly List<Bitmap> img_list = new List<Bitmap>();


        #region FormDialogMessage

        public FormDialogConnection(Bitmap i1, string m1, Bitmap i2 = null, string m2 = null)
        {

            InitializeComponent();

            this.ImpostaLingua();
            this.ImpostaGrafica();

            img1 = i1;
            img2 = i2;

            msg1 = m1;
            msg2 = m2;

        }
        #endregion

        public void ImpostaLingua()
        {
        }


        private void FormDialogConnection_Load(object sender, EventArgs e)
        {
            // The second image decides the layout: with i2 null only the wide imgDialogLogo shows,
            // otherwise the two narrow boxes and their labels show.
            imgDialogLogo.Visible = img2 == null;
            imgDialogLogo1.Visible = img2 != null;
            imgDialogLogo2.Visible = img2 != null;

            lblMsg1.Visible = img2 != null;
            lblMsg2.Visible = img2 != null;

            // The single caption appears only in one-picture mode with a non-empty msg1. It goes
            // through GET_String, while the paired captions show msg1 and msg2 as given.
            lblSingle.Visible = !String.IsNullOrEmpty(msg1) && !lblMsg1.Visible && !lblMsg2.Visible;

            lblSingle.Text = PipeFunction.GET_String(msg1);
            lblMsg1.Text = msg1;
            lblMsg2.Text = msg2;

            imgDialogLogo.BackgroundImage = img1;
            imgDialogLogo1.BackgroundImage = img1;
            imgDialogLogo2.BackgroundImage = img2;
        }

        public void ImpostaGrafica()
        {
            this.Refresh();
            this.Invalidate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FormDialogMessage_Shown(object sender, EventArgs e)
        {

        }

        private void FormDialogMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Escape is an enum, so GetHashCode yields its value 27, the Escape character
            // code.
            if (e.KeyChar == Keys.Escape.GetHashCode())
            {
                this.btnClose_Click(sender, e);
            }
        }
    }
}
