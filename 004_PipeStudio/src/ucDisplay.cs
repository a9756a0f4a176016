/*
 * Mirrors a remote 192×64 monochrome display inside a WinForms control. It reads 1536 bytes of
 * controller memory over the serial link, draws each set bit as a 3×3 black square on a PowderBlue
 * bitmap, and shows the result in the picture box. Buttons, keyboard keys and clicks on regions of
 * a background image send key codes 15 to 18 to the controller, and each successful send is
 * followed by a fresh read. A mutex with a 300 ms wait guards each refresh and key send. A timer
 * refreshes only while `enabled` is true, and mouse moves store the hovered region in Tag for the
 * click handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Linq;

namespace PipeStudio
{
    public partial class ucDisplay : UserControl
    {
        /// <summary>
        /// Any refresh or key send that cannot take this mutex within 300 ms is silently skipped.
        /// </summary>
        readonly Mutex mutex = new Mutex();
        /// <summary>
        /// Only the timer checks this flag, while load, key sends and screenshots ignore it.
        /// </summary>
        public bool enabled;
        public ucDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The clipboard copy runs even when the refresh was skipped or failed, so it copies
        /// whatever image is currently shown.
        /// </summary>
        void Screenshot()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            if (mutex.WaitOne(300))
            {
                GetScreenshot();
                mutex.ReleaseMutex();
            }

            if (picture.Image != null)
                Clipboard.SetDataObject(picture.Image, true);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        private void btnScreenshot_Click(object sender, EventArgs e)
        {
            Screenshot();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            SendKey(15);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            SendKey(16);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            SendKey(17);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SendKey(18);
        }

        /// <summary>
        /// A result of 0 means the controller accepted the key, and the 100 ms pause comes before
        /// the display memory is read back. Any other result gives a 500 Hz, 200 ms beep and leaves
        /// the image unchanged.
        /// </summary>
        private void SendKey(byte key)
        {
            if (mutex.WaitOne(300))
            {
                if (SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, key, SerialCommunication.debugInstallerPIN)== 0)
                {
                    System.Threading.Thread.Sleep(100);
                    GetScreenshot();
                }
                else
                {
                    Console.Beep(500, 200);

                }

                mutex.ReleaseMutex();
            }
        }

        private void GetScreenshot()
        {
            // Over a cloud connection there is no serial memory to read, so the current image
            // stays as it is.
            if (RAM_Globale.Instance.CurrentSensor.i_connectionKind == PipeEnum.ConnectionKind.Cloud)
                return;


            // 1536 bytes is 192 columns × 64 rows at 8 pixels per byte.
            byte[] RamBuffer = new byte[1536];
            int bytesRead;
            int blockSize = 1024;
            int remaining = 1536;
            bool ok = true;
            Bitmap bitmap;
            Graphics graphics;
            Brush brush = Brushes.PowderBlue;

            int pixelSize = 3;

            bitmap = new Bitmap(pixelSize * (192), pixelSize * (64));
            graphics = Graphics.FromImage(bitmap);
            // Filling first makes every unset pixel show as background colour.
            graphics.FillRectangle(brush, 0, 0, pixelSize * (192), pixelSize * (192));

            bytesRead = 0;
            // With a 1024-byte block size this makes two reads: 1024 bytes from 0x1FFF0000 into
            // offset 0, then 512 bytes from 0x1FFF0400 into offset 1024. A short read closes the
            // port and stops the loop.
            while (remaining > 0)
            {
                if (blockSize > remaining) { blockSize = remaining; }

                if (SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref RamBuffer, (uint)bytesRead, (uint)(0x1FFF0000 + bytesRead), (ushort)blockSize) != blockSize)
                {
                    ok = false;
                    SerialCommunication.ClosePort();
                    break;
                }

                remaining -= blockSize;
                bytesRead += blockSize;
            }

            // On failure the plain blue bitmap still replaces the shown image, so the display goes
            // blank.
            if (ok)
            {
                // Each byte is a vertical strip of 8 pixels, with bit k at row y+k. Bytes run
                // across 192 columns before moving down one 8-row page. For example, byte 193 maps
                // to x=1, y=8, and a value of 0x05 there lights rows 8 and 10, drawn at (3,24) and
                // (3,30).
                int x = 0, y = 0;
                for (int i = 0; i < 1536; i++)
                {
                    for (int k = 0; k < 8; k++)
                    {
                        if ((RamBuffer[i] & (1 << k)) != 0)
                        {
                            graphics.FillRectangle(Brushes.Black, x * pixelSize, (y + k) * pixelSize, pixelSize, pixelSize);
                        }
                    }
                    x++;

                    if (x == 192)
                    {
                        x = 0;
                        y += 8;
                    }
                }
            }

            graphics.Dispose();
            // The new image is assigned before the old one is disposed, so the picture box never
            // points at a disposed image.
            Image oldImage = picture.Image;
            picture.Image = bitmap;
            if (oldImage != null) oldImage.Dispose();
        }

        private void FrmScreenshot_Load(object sender, EventArgs e)
        {
            if (mutex.WaitOne(300))
            {
                GetScreenshot();
                mutex.ReleaseMutex();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Ticks that arrive while another operation holds the mutex are dropped rather than
            // queued.
            if (enabled==false) return;

            if (mutex.WaitOne(300))
            {
                GetScreenshot();
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Each handled key returns true, so it is consumed here and does not reach a focused child
        /// control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys e)
        {


            switch (e)
            {
                case Keys.Escape:    // 27, left-arrow, 0, NumPad0 => tasto ESC
                case Keys.Left:      // 37
                case Keys.D0:        // 48
                case Keys.NumPad0:   // 96
                    SendKey(15);
                    return true;

                case Keys.Up:        // 38
                case Keys.D1:        // 49
                case Keys.NumPad1:   // 97
                    SendKey(16);
                    return true;

                case Keys.Down:      // 40
                case Keys.D2:        // 50
                case Keys.NumPad2:   // 98
                    SendKey(17);
                    return true;

                case Keys.Return:    // 13
                case Keys.Right:     // 39, right-arrow, 3, NumPad3 => tasto ENTER
                case Keys.D3:        // 51
                case Keys.NumPad3:   // 99
                    SendKey(18);
                    return true;

            }
            return base.ProcessCmdKey(ref msg, e);
        }

        /// <summary>
        /// These handlers only resize the picture box, while the bitmap drawn by GetScreenshot is
        /// always at 3× scale (576×192).
        /// </summary>
        private void radScale1_CheckedChanged(object sender, EventArgs e)
        {
            picture.Width = 192;
            picture.Height = 64;
        }

        private void radScale3_CheckedChanged(object sender, EventArgs e)
        {
            picture.Width = 192 * 3;
            picture.Height = 64 * 3;
        }

        private void radScale4_CheckedChanged(object sender, EventArgs e)
        {
            picture.Width = 192 * 4;
            picture.Height = 64 * 4;
        }

        /// <summary>
        /// The action comes from the region recorded in Tag by the last mouse move. Tag holds a
        /// boxed int, which is why it is compared through ToString.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (this.Tag.ToString() == "0")
            {
                SendKey(15);
                return;
            }

            if (this.Tag.ToString() == "1")
            {
                SendKey(16);
                return;
            }

            if (this.Tag.ToString() == "2")
            {
                SendKey(17);
                return;
            }

            if (this.Tag.ToString() == "3")
            {
                SendKey(18);
                return;
            }

            if (this.Tag.ToString() == "4")
            {
                Screenshot();
                return;
            }
        }

        /// <summary>
        /// Each region is an open rectangle in pictureBox1 client coordinates. The four key regions
        /// sit side by side in rows 330–416, and region 4 lies below them in rows 481–549. The
        /// regions do not overlap, and 999 marks a point outside all of them.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            this.Tag = 999;
            if (e.X > 60 && e.X < 147 && e.Y > 329 && e.Y < 417)
            {
                this.Tag = 0;
            }

            if (e.X > 209 && e.X < 297 && e.Y > 329 && e.Y < 417)
            {
                this.Tag = 1;
            }

            if (e.X > 358 && e.X < 447 && e.Y > 329 && e.Y < 417)
            {
                this.Tag = 2;
            }

            if (e.X > 507 && e.X < 596 && e.Y > 329 && e.Y < 417)
            {
                this.Tag = 3;
            }

            if (e.X > 395 && e.X < 505 && e.Y > 480 && e.Y < 550)
            {
                this.Tag = 4;
            }

            if (this.Tag.ToString() == "999")
            {
                this.Cursor = Cursors.Default;
                return;
            }
            else
            {
                this.Cursor = Cursors.Hand;
                return;
            }

        }

        /// <summary>
        /// This uses the same key mapping as Click, but the screenshot region is left out.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            if (this.Tag.ToString() == "0")
            {
                SendKey(15);
                return;
            }

            if (this.Tag.ToString() == "1")
            {
                SendKey(16);
                return;
            }

            if (this.Tag.ToString() == "2")
            {
                SendKey(17);
                return;
            }

            if (this.Tag.ToString() == "3")
            {
                SendKey(18);
                return;
            }
        }
    }
}
