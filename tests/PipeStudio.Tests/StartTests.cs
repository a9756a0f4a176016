using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PipeStudio;
using Xunit;

// The program keeps its state in singletons (RAM_Globale, FormMain), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("PipeStudio.Tests.FixedOrder", "PipeStudio.Tests")]

namespace PipeStudio.Tests
{
    public class StartTests
    {
        static StartTests() => TestHost.Prepare();

        [Fact]
        public void Start_CreatesWorkingFoldersAndDatabaseTables()
        {
            // The same steps as Program.Main before the main window.
            PipeFunction.CreateWorkingFolders();
            PipeFunction.ClearWorkingFolders();
            PipeFunction.CreateWorkingDB();

            Assert.True(Directory.Exists(PipeStatic.FOLDER_TEMP_IMPORT));
            Assert.True(Directory.Exists(PipeStatic.FOLDER_SHOTS));
            var tables = new List<string>();
            using (var con = new SQLiteConnection("Data Source=" + PipeStatic.FILE_DB + ";Version=3;"))
            {
                con.Open();
                using (var cmd = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type='table' ORDER BY name", con))
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) tables.Add(reader.GetString(0));
            }
            // sqlite_sequence is SQLite's own table for AUTOINCREMENT keys.
            tables.Remove("sqlite_sequence");
            Assert.Equal(new[] { "detectors", "floors", "info", "nacs", "rele", "sensors", "solutions" }, tables);
        }

        [Fact]
        public void MainWindow_OpensOnPlantPageWithOneSensor()
        {
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();

            FormMain form = FormMain.Instance;
            bool shownBefore = form.IsHandleCreated;
            form.Show();
            // Another test may have shown the window already; then its Shown step is run again.
            if (shownBefore)
                typeof(FormMain).GetMethod("FormMain_Shown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            // Load translates and sets the title; Shown builds the new solution and the plant page.
            var watch = Stopwatch.StartNew();
            while (!PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Any() && watch.Elapsed < TimeSpan.FromSeconds(20))
                Application.DoEvents();

            var controls = PipeFunction.GET_AllControls(form);
            Assert.Equal("FA Studio " + PipeStatic.SW_VERSION, form.Text);
            Assert.Single(controls.OfType<ucImpianto>());
            Assert.Single(controls.OfType<cfSensorItem>());
            Assert.Single(RAM_Globale.Instance.Solution.Sensors);
            form.Hide();
        }
    }
}
