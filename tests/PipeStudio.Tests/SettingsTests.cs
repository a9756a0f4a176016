/*
 * Tests the settings window and the update check. The constructor saves settings.ini, the update
 * source paths and three RAM_Globale values, and Dispose writes them all back and sets the
 * language to English. Dialogs shown by the main window are driven by a timer-based OnDialog, and
 * private controls and handlers are reached through reflection. The update tests serve a version
 * file and a zip from an HttpListener on a free loopback port. Results are checked by reading
 * settings.ini with IniParser or by building a new RAM_Globale that reads it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PipeStudio.PipeEnum;

namespace PipeStudio.Tests
{
    /// <summary>
    /// FormSettings (general settings, templates, software update, the egg) and the Help button of
    /// the main window. settings.ini is put back as it was after each test.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        static SettingsTests() => TestHost.Prepare();

        /// <summary>
        /// The settings singleton and the values saved from it. xUnit builds a new instance for
        /// each test, so each test restores its own snapshot.
        /// </summary>
        RAM_Globale g;
        string savedIni, updateFile, updateFolder;
        double dia;
        int accuracy;
        bool readLayout;

        // Mono runs PipeStatic's initializers when it compiles a method that reads it, so that
        // method must come after TestHost.Prepare.
        public SettingsTests() => Save();

        void Save()
        {
            g = RAM_Globale.Instance;
            (updateFile, updateFolder) = (PipeStatic.FILE_UPDATE_SOURCE, PipeStatic.FOLDER_UPDATE_SOURCE);
            PipeFunction.CreateWorkingFolders();
            // settings.ini is read whole as text, so Dispose can write back exactly what was
            // there, whatever a test adds or removes.
            savedIni = File.ReadAllText(PipeStatic.FILE_LOCAL_SETTINGS_DIR);
            (dia, accuracy, readLayout) = (g.i_zone_dia, g.i_accuracy, g.i_read_layout);
        }

        public void Dispose()
        {
            // Restoring the file does not undo in-memory state, so the update paths and the three
            // globals are put back too. The language is set to EN and the translations refilled,
            // whatever the language was before the test.
            File.WriteAllText(PipeStatic.FILE_LOCAL_SETTINGS_DIR, savedIni);
            (PipeStatic.FILE_UPDATE_SOURCE, PipeStatic.FOLDER_UPDATE_SOURCE) = (updateFile, updateFolder);
            (g.i_zone_dia, g.i_accuracy, g.i_read_layout) = (dia, accuracy, readLayout);
            g.i_language = SW_LANGUAGE.EN;
            g.RiempiTraduction();
        }

        /// <summary>
        /// Finds only non-public instance fields, unlike SensorPage.Get, which also finds public
        /// ones.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// The named button is passed as sender, as a real click would pass it, so a handler shared
        /// by several buttons such as btnReset_Click gets the one meant.
        /// </summary>
        static void Click(object form, string handler, string button) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Field<Button>(form, button), EventArgs.Empty });

        /// <summary>Runs act on the first open form of type T while the program holds a modal dialog.</summary>
        static void OnDialog<T>(Action<T> act) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Unlike SensorPage.OnDialog, this takes the first open form of T whether or not
                // it is visible yet.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (f == null) return;
                timer.Stop();
                act(f);
            };
            timer.Start();
        }

        [Fact]
        public void GeneralSettings_AreSavedOnCloseAndTheLanguageAppliesAtOnce()
        {
            g.i_language = SW_LANGUAGE.EN;
            g.RiempiTraduction();
            // The watcher is armed before btnSettings_Click, which holds the settings window open.
            // Closing it from the tick is what saves the values.
            OnDialog<FormSettings>(f =>
            {
                Field<ComboBox>(f, "cbLenguage").SelectedValue = SW_LANGUAGE.IT;
                Field<NumericUpDown>(f, "nudDia").Value = 7.5m;
                Field<TrackBar>(f, "tbAccuracy").Value = 5;
                Field<CheckBox>(f, "cbReadLayout").Checked = false;
                f.Close();
            });
            typeof(FormMain).GetMethod("btnSettings_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(FormMain.Instance, new object[] { null, EventArgs.Empty });

            var ini = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
            // The expected strings show the file's format: the language as a number (IT as 1), the
            // diameter with a dot and the unchecked box as 0.
            Assert.Equal(new[] { "1", "7.5", "5", "0" }, new[] { "LANG", "DIA", "ACCURACY", "READ_LAYOUT" }.Select(k => ini.GetSetting("SETTINGS", k)));
            Assert.Equal(SW_LANGUAGE.IT, g.i_language);
            // A translated string that differs from the English text shows that the Italian table
            // was loaded while the dialog was open.
            Assert.NotEqual("Check for update", PipeFunction.GET_String("_Check for update"));
        }

        [Fact]
        public void ResetTemplate_PutsBackTheShippedBillingList()
        {
            // The working copy is overwritten, so equality afterwards can only come from the reset
            // copying FILE_BILLING_DIR back.
            File.WriteAllText(PipeStatic.FILE_CURRENT_BILLING_DIR, "edited");
            using (var f = new FormSettings())
                Click(f, "btnReset_Click", "btnResetBilling");

            Assert.Equal(File.ReadAllBytes(PipeStatic.FILE_BILLING_DIR), File.ReadAllBytes(PipeStatic.FILE_CURRENT_BILLING_DIR));
        }

        /// <summary>
        /// A static HTTP server on 127.0.0.1 holding update_1_0_0_1.ini ([VERSION] LAST=9.9.9.9) and
        /// FA_UP_9_9_9_9.zip; settings.ini's UPDATE points the program at it.
        /// </summary>
        static HttpListener UpdateServer()
        {
            var zip = new MemoryStream();
            using (var a = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var w = new StreamWriter(a.CreateEntry("FA_UP_9_9_9_9.exe").Open()))
                w.Write("installer");
            var files = new Dictionary<string, byte[]>
            {
                ["/update_1_0_0_1.ini"] = System.Text.Encoding.ASCII.GetBytes("[VERSION]\nLAST=9.9.9.9\n"),
                ["/FA_UP_9_9_9_9.zip"] = zip.ToArray()
            };
            // Binding a TcpListener to port 0 gets a free port from the system. It is then stopped
            // so HttpListener can use the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // The background thread answers each request from the dictionary by path, and with 404
            // otherwise. Stopping the listener makes GetContext throw, and the catch ends the
            // thread.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = server.GetContext();
                        if (files.TryGetValue(c.Request.Url.AbsolutePath, out byte[] body))
                            c.Response.OutputStream.Write(body, 0, body.Length);
                        else
                            c.Response.StatusCode = 404;
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();

            var ini = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
            // UPDATE points the program at the server. The new RAM_Globale is created only so that
            // it reads the file again; the instance is not kept.
            ini.AddSetting("SETTINGS", "UPDATE", "http://127.0.0.1:" + port + "/");
            ini.SaveSettings();
            new RAM_Globale();
            // Any zip already in the update folder is deleted, so the download test cannot pass on
            // a leftover file.
            File.Delete(PipeStatic.FOLDER_UPDATE + "FA_UP_9_9_9_9.zip");
            return server;
        }

        [Fact]
        public void Update_NewerVersionIsOfferedDownloadedAndUnpacked()
        {
            HttpListener server = UpdateServer();
            try
            {
                using (var f = new FormSettings())
                {
                    // The first click only checks: the Tag becomes DOWNLOAD and the label ends
                    // with the served version. The second click downloads and unpacks, and the Tag
                    // becomes INSTALL.
                    Click(f, "btnCheckForUpdate_Click", "btnCheckForUpdate");
                    Assert.Equal("DOWNLOAD", Field<Button>(f, "btnCheckForUpdate").Tag);
                    Assert.EndsWith("9.9.9.9", Field<Label>(f, "txtUpdateResult").Text);

                    Click(f, "btnCheckForUpdate_Click", "btnCheckForUpdate");
                    Assert.Equal("INSTALL", Field<Button>(f, "btnCheckForUpdate").Tag);
                    // The zip is unpacked into a folder named after it, and the entry's text is
                    // read back from there.
                    Assert.Equal("installer", File.ReadAllText(PipeStatic.FOLDER_UPDATE + @"FA_UP_9_9_9_9\FA_UP_9_9_9_9.exe"));
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Update_ServerDownAfterANewerVersionWasSeen_SaysTryAgain()
        {
            HttpListener server = UpdateServer();
            using (var f = new FormSettings())
            {
                Click(f, "btnCheckForUpdate_Click", "btnCheckForUpdate");
                // After a newer version has been seen, the server is stopped and the Tag is set
                // back to CHECK, so the next click checks again and must fail. The Tag then stays
                // CHECK and the label shows the translated try-again string.
                server.Stop();
                Field<Button>(f, "btnCheckForUpdate").Tag = "CHECK";

                Click(f, "btnCheckForUpdate_Click", "btnCheckForUpdate");
                Assert.Equal("CHECK", Field<Button>(f, "btnCheckForUpdate").Tag);
                Assert.Equal(PipeFunction.GET_String("_try again"), Field<Label>(f, "txtUpdateResult").Text);
            }
        }

        [Fact]
        public void Help_EveryLanguageHasItsManual()
        {
            // Distinct keeps languages that share one manual from being checked twice, and the
            // path is the failure message.
            Assert.All(PipeStatic.Help_file.Values.Distinct(), p => Assert.True(File.Exists(p), p));
        }

        [Fact]
        public void MissingAccuracy_KeepsThreeAndTheFormShowsTheRest()
        {
            var ini = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
            ini.AddSetting("SETTINGS", "DIA", "7.5");
            ini.SaveSettings();
            // ACCURACY lines are removed after the save, so the new RAM_Globale reads a file with
            // DIA but no accuracy, and the form is then expected to show 3.
            File.WriteAllLines(PipeStatic.FILE_LOCAL_SETTINGS_DIR, File.ReadAllLines(PipeStatic.FILE_LOCAL_SETTINGS_DIR).Where(l => !l.StartsWith("ACCURACY=")));
            RAM_Globale read = new RAM_Globale();
            // The values just read are copied into the global instance before StructToForm fills
            // the form.
            g.i_accuracy = read.i_accuracy;
            g.i_zone_dia = read.i_zone_dia;

            using (var f = new FormSettings())
            {
                f.StructToForm();
                Assert.Equal(3, Field<TrackBar>(f, "tbAccuracy").Value);
                Assert.Equal(PipeStatic.SW_VERSION, Field<TextBox>(f, "txtVersion").Text);
                Assert.Equal(7.5m, Field<NumericUpDown>(f, "nudDia").Value);
            }
        }
    }
}
