using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PipeStudio;
using Xunit;
using static PipeStudio.Tests.SensorPage;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The remote screen of the sensor page: the stand-in FA100's LCD, chosen in the connection
    /// window (Wi-Fi), and its keys. (Mono's clipboard gives no image back, so the copy to the
    /// clipboard is not read here.)
    /// </summary>
    public class RemoteScreenTests
    {
        static RemoteScreenTests() => TestHost.Prepare();

        /// <summary>The 192x64 LCD as drawn on the page (3x3 pixels per dot), one char per dot.</summary>
        static string Lcd(ucDisplay display)
        {
            var bmp = (Bitmap)Get<PictureBox>(display, "picture").Image;
            var dots = new StringBuilder();
            for (int y = 0; y < 64; y++)
                for (int x = 0; x < 192; x++)
                    dots.Append(bmp.GetPixel(x * 3 + 1, y * 3 + 1).ToArgb() == Color.Black.ToArgb() ? '#' : '.');
            return dots.ToString();
        }

        /// <summary>A click on the keypad drawn under the LCD (its four key zones).</summary>
        static void Pad(ucDisplay display, int x, int y)
        {
            PictureBox pad = Get<PictureBox>(display, "pictureBox1");
            Call(display, "pictureBox1_MouseMove", pad, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            Call(display, "pictureBox1_Click", pad, EventArgs.Empty);
        }

        static void Key(ucDisplay display, Keys key) => Call(display, "ProcessCmdKey", new Message(), key);

        [Fact]
        public void TheLcdIsShown_KeysMoveTheMenu()
        {
            using (var device = new CloudFixture())
            {
                ucSensor page = Open();
                Call(page, "btnCheckConnection_Click", null, EventArgs.Empty);
                FormConnect connect = Application.OpenForms.OfType<FormConnect>().Single();
                Get<RadioButton>(connect, "rbWifi").Checked = true;
                Get<TextBox>(connect, "tbIp").Text = "127.0.0.1";
                Get<NumericUpDown>(connect, "nudPort").Value = device.DevicePort;
                Get<Button>(connect, "btnOk").PerformClick();

                page.SwitchToPanel("_SCREEN");
                ucDisplay display = Get<ucDisplay>(page, "uclDisplay");
                Wait(() => Get<PictureBox>(display, "picture").Image != null && Lcd(display).Contains('#'));
                string home = Lcd(display);
                Assert.Contains('#', home);

                Pad(display, 550, 370);             // OK: the menu
                string menu = Lcd(display);
                Assert.NotEqual(home, menu);
                Key(display, Keys.Down);            // the cursor moves down
                Assert.NotEqual(menu, Lcd(display));
                Key(display, Keys.D1);              // and up again
                Assert.Equal(menu, Lcd(display));
                Pad(display, 100, 370);             // back to the home screen
                Assert.NotEqual(menu, Lcd(display));
            }
        }

        [Fact]
        public void ScreenshotZone_OnTheCloudBeforeAnyImage_CopiesNothing()
        {
            Open();
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            var kind = s.i_connectionKind;
            s.i_connectionKind = PipeEnum.ConnectionKind.Cloud;
            try
            {
                var display = new ucDisplay();
                Pad(display, 450, 515);             // the screenshot zone
                Assert.Null(Get<PictureBox>(display, "picture").Image);
            }
            finally
            {
                s.i_connectionKind = kind;
            }
        }
    }
}
