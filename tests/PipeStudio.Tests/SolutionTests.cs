/*
 * Drives the program's solution lifecycle through its real forms: saving to the working database,
 * save-as-new, opening, starting a new solution, import and export of .ips files, import at
 * startup, closing with unsaved changes, and editing the sensor list. Each test sets the shared
 * RAM_Globale singleton's Solution, usually from Dialogs.Plant, and then clicks buttons. Modal
 * dialogs raised meanwhile go to the callback given to a Dialogs scope, which picks a button by
 * the dialog's type. Tests that use the main window get it through ShowMain, so Dispose knows to
 * reset that singleton window afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    public class SolutionTests : IDisposable
    {
        /// <summary>
        /// Runs before any test here touches PipeStatic, because the install paths are built from
        /// the AppDomain base directory, which must end in a separator.
        /// </summary>
        static SolutionTests() => TestHost.Prepare();

        /// <summary>
        /// Set only by ShowMain. xUnit makes a new instance for each test, so the flag covers one
        /// test, and tests that never showed the main window leave it false.
        /// </summary>
        private bool usedMain;

        /// <summary>
        /// Shows the main window through Dialogs.ShowMain and records that this test used it, so
        /// cleanup runs.
        /// </summary>
        private FormMain ShowMain()
        {
            usedMain = true;
            return Dialogs.ShowMain();
        }

        /// <summary>Leaves the main window as the program starts: a new solution on the plant page, hidden.</summary>
        public void Dispose()
        {
            // Without this early return, cleanup for a database-only test would touch
            // FormMain.Instance even though the test never showed it.
            if (!usedMain)
                return;
            // Replaces whatever solution the test left in the shared window, so the next test does
            // not inherit its sensors or unsaved changes.
            FormMain.Instance.CreateNewSolution();
            FormMain.Instance.Hide();
        }

        /// <summary>
        /// Every test reads and replaces the current solution and sensor through this one shared
        /// instance.
        /// </summary>
        private static RAM_Globale RAM => RAM_Globale.Instance;

        /// <summary>
        /// Gives a new .ips path in the temp folder on each call; the "N" Guid format is 32 hex
        /// digits without hyphens, so two paths made in one test never collide.
        /// </summary>
        private static string TempIps() => Path.Combine(Path.GetTempPath(), "ps_" + Guid.NewGuid().ToString("N") + ".ips");

        /// <summary>
        /// The action is the form's mode key ("_save", "_savenew" or "_open"); fill sets the form's
        /// fields before OK, so the save or open runs with those values.
        /// </summary>
        private static void RunFormSolution(string action, Action<FormSolution> fill)
        {
            var form = new FormSolution(action);
            form.Show();
            fill(form);
            Dialogs.Click(form, "btnOk");
        }

        /// <summary>
        /// One button leads to both import and export: answer chooses the branch on
        /// FormDialogImport and then handles the file dialog and the closing message. The scope
        /// ends once PerformClick returns, so answer sees only dialogs raised by this click.
        /// </summary>
        private static void ImportExport(FormMain form, Func<Form, bool> answer)
        {
            using (new Dialogs(answer))
                Dialogs.Find<Button>(form, "btnImport").PerformClick();
        }

        /// <summary>
        /// Selects every listed solution whose label contains tag and deselects the rest, so rows
        /// that other tests left in the shared database stay out. It returns the click result so it
        /// can serve directly as a dialog answer.
        /// </summary>
        private static bool SelectAndOk(Form f, string tag)
        {
            var list = Dialogs.Find<ListBox>(f, "lstSolutions");
            for (int i = 0; i < list.Items.Count; i++)
                list.SetSelected(i, ((R_Solution)list.Items[i]).i_label.Contains(tag));
            return Dialogs.Click(f, "btnOk");
        }

        [Fact]
        public void SaveThenSaveAsNewThenOpenFirst_DbHoldsBothAndOpenedShowsItsOwn()
        {
            // FormSolution saves into these folders and tables, so they must exist before the
            // first save.
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();
            // The unique tag in the label lets the opened solution's label prove that it is the
            // first one and not a leftover row.
            string tag = Guid.NewGuid().ToString("N");
            RAM.Solution = Dialogs.Plant("A " + tag);

            // Stores the plant under its current id, with the owner typed into the form.
            RunFormSolution("_save", f => Dialogs.Find<TextBox>(f, "txt_owner").Text = "Alice");
            Guid first = RAM.Solution.i_id;
            // Save-as-new leaves the first row in place and stores the solution again under a new
            // id, with the new label and owner, as the NotEqual below confirms.
            RunFormSolution("_savenew", f => { Dialogs.Find<TextBox>(f, "txt_label").Text = "B " + tag; Dialogs.Find<TextBox>(f, "txt_owner").Text = "Bob"; });
            Guid second = RAM.Solution.i_id;
            // The list's values are solution ids as strings, so setting SelectedValue picks the
            // first solution; OK then loads it into RAM in place of the second.
            RunFormSolution("_open", f => Dialogs.Find<ListBox>(f, "lstSolutions").SelectedValue = first.ToString());

            Assert.NotEqual(first, second);
            // The owner stored for the second id is the one typed during save-as-new, so that save
            // wrote its own row.
            Assert.Equal(new[] { "Bob" }, Dialogs.Query("SELECT owner FROM solutions WHERE id = @id", second));
            Assert.Equal(first, RAM.Solution.i_id);
            Assert.Equal("A " + tag, RAM.Solution.i_label);
            Assert.Equal("Alice", RAM.Solution.i_owner);
            // Sensors come back in their saved order, and the first sensor still points at the
            // root of the first floor's first tree, so tree ids survive the round trip.
            Assert.Equal(new[] { "North", "South" }, RAM.Solution.Sensors.Select(s => s.s_label));
            Assert.Equal(RAM.Solution.Sensors[0].i_tree_id, RAM.Solution.Design.r_Floor[0].r_Tree[0].root.ID);
            // A freshly opened solution counts as unchanged.
            Assert.False(PipeFunction.NeedToBeSaved());

            // Saving again updates the stored rows and drops the sensor no longer in the plant.
            RAM.Solution.Sensors.RemoveAt(1);
            RunFormSolution("_save", f => { });
            // Only the remaining sensor's row is left for the first solution's id after the second
            // save.
            Assert.Equal(new[] { "North" }, Dialogs.Query("SELECT label FROM sensors WHERE solution = @id", first));
        }

        [Fact]
        public void NewFromMainWindow_AsksToSaveChangesAndNoStartsFresh()
        {
            FormMain form = ShowMain();
            RAM.Solution = Dialogs.Plant("Old");
            // Takes the current state as the unchanged baseline, so the label edit on the next
            // line makes the solution need saving and the main window asks before discarding it.
            PipeFunction.CalculateJSONStart(true);
            RAM.Solution.Sensors[1].s_label = "Changed";

            bool asked = false;
            // The answer picks "new" in the solution dialog and then clicks btn2 on the save
            // question, which is the "no" case in the test name. The && clicks only when the
            // dialog is a FormDialogQuestion and records that the question appeared; any other
            // dialog gets false.
            using (new Dialogs(f => f is FormDialogSolution ? Dialogs.Click(f, "btn_new") : f is FormDialogQuestion && (asked = Dialogs.Click(f, "btn2"))))
                Dialogs.Find<Button>(form, "btnSolution").PerformClick();

            Assert.True(asked);
            // A fresh solution carries the translated "_Nuova_Soluzione" label and a single
            // sensor.
            Assert.Equal(PipeFunction.GET_String("_Nuova_Soluzione"), RAM.Solution.i_label);
            Assert.Single(RAM.Solution.Sensors);
            Assert.False(PipeFunction.NeedToBeSaved());
        }

        [Fact]
        public void ExportThenImportFromMainWindow_BringsTheSolutionBackSaved()
        {
            FormMain form = ShowMain();
            string path = TempIps();
            RAM.Solution = Dialogs.Plant("Exported");
            Guid id = RAM.Solution.i_id;
            // Shows the plant page, so the import has a page on which to rebuild sensor items; the
            // cfSensorItem count at the end relies on this.
            form.AggiungiControl(PipeEnum.UserControl.ucImpianto);

            // Export path: the export button, then path entered in the save dialog, then btn1 to
            // close the message.
            ImportExport(form, f => f is FormDialogImport ? Dialogs.Click(f, "btnExportSol") : Dialogs.IsFileDialog(f) ? Dialogs.ChooseFile(f, path) : f is FormDialogQuestion && Dialogs.Click(f, "btn1"));
            // Replaces the solution, so the id and sensors seen after import can only come from
            // the file.
            form.CreateNewSolution();
            ImportExport(form, f => f is FormDialogImport ? Dialogs.Click(f, "btnImportSol") : Dialogs.IsFileDialog(f) ? Dialogs.ChooseFile(f, path) : f is FormDialogQuestion && Dialogs.Click(f, "btn1"));

            Assert.Equal(id, RAM.Solution.i_id);
            Assert.Equal(new[] { "North", "South" }, RAM.Solution.Sensors.Select(s => s.s_label));
            Assert.Equal(RAM.Solution.Sensors[0].i_tree_id, RAM.Solution.Design.r_Floor[0].r_Tree[0].root.ID);
            // Two sensor item controls show that the imported solution was drawn on the plant
            // page, not only loaded into RAM.
            Assert.Equal(2, PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Count());
            Assert.False(PipeFunction.NeedToBeSaved());
        }

        [Fact]
        public void ImportFromMainWindow_ClosesTheChosenFile()
        {
            FormMain form = ShowMain();
            string path = TempIps();
            RAM.Solution = Dialogs.Plant("Closed after import");
            // Writes the current RAM solution to path, so the import below has a file to read.
            PipeFunction.ExportSolution(path, true, null);

            bool closed = false;
            ImportExport(form, f =>
            {
                if (f is FormDialogImport) return Dialogs.Click(f, "btnImportSol");
                if (Dialogs.IsFileDialog(f)) return Dialogs.ChooseFile(f, path);
                // Dialogs other than the import choice, the file dialog and the message are left
                // unanswered.
                if (!(f is FormDialogQuestion)) return false;
                // While the program says the import went well, nothing may hold the file open.
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    closed = true;
                return Dialogs.Click(f, "btn1");
            });

            // closed is set only after File.Open with FileShare.None succeeds; if any handle were
            // still open, File.Open would throw and closed would stay false.
            Assert.True(closed);
        }

        [Fact]
        public void ImportTwoIntoDbThenExportThemFromDbIntoOneFile()
        {
            FormMain form = ShowMain();
            string tag = Guid.NewGuid().ToString("N");
            // Both plants share the tag, so SelectAndOk picks exactly these two.
            R_Solution a = Dialogs.Plant("A " + tag), b = Dialogs.Plant("B " + tag);
            string two = TempIps(), back = TempIps();
            // With false and a list, the given solutions go into one file instead of the current
            // one.
            PipeFunction.ExportSolution(two, false, new List<R_Solution> { a, b });

            // Import into the database: the file is chosen first, then the selection form lists
            // the solutions in it.
            ImportExport(form, f => f is FormDialogImport ? Dialogs.Click(f, "btnImportDB") : Dialogs.IsFileDialog(f) ? Dialogs.ChooseFile(f, two)
                : f is FormSelectSolutions ? SelectAndOk(f, tag) : f is FormDialogQuestion && Dialogs.Click(f, "btn1"));
            Assert.Equal(new[] { "A " + tag }, Dialogs.Query("SELECT label FROM solutions WHERE id = @id", a.i_id));
            // Sensor rows come back in no fixed order, so they are sorted before the comparison.
            Assert.Equal(new[] { "North", "South" }, Dialogs.Query("SELECT label FROM sensors WHERE solution = @id", b.i_id).OrderBy(l => l));

            ImportExport(form, f => f is FormDialogImport ? Dialogs.Click(f, "btnExportDB") : f is FormSelectSolutions ? SelectAndOk(f, tag)
                : Dialogs.IsFileDialog(f) ? Dialogs.ChooseFile(f, back) : f is FormDialogQuestion && Dialogs.Click(f, "btn1"));
            // The export file is a zip with one entry per solution, named "<id>/<id>.ips"; both
            // sides are sorted, so entry order does not matter.
            using (ZipArchive zip = ZipFile.OpenRead(back))
                Assert.Equal(new[] { a.i_id, b.i_id }.Select(id => id + "/" + id + ".ips").OrderBy(n => n), zip.Entries.Select(e => e.FullName).OrderBy(n => n));
        }

        [Fact]
        public void StartupImport_ShowsTheFileSolutionMarkedSaved()
        {
            PipeFunction.CreateWorkingFolders();
            string path = TempIps();
            RAM.Solution = Dialogs.Plant("From the command line");
            Guid id = RAM.Solution.i_id;
            PipeFunction.ExportSolution(path, true, null);
            // Clears RAM and sets a new baseline, so the id, the current sensor and the saved
            // state checked below can only come from the import.
            RAM.SET_CleanSolution();
            PipeFunction.CalculateJSONStart(true);

            // What Startup runs for an .ips given on the command line.
            Assert.True(PipeFunction.ImportSolution(path, true, true));

            Assert.Equal(id, RAM.Solution.i_id);
            // Import makes the first sensor current, the same object as in the sensor list.
            Assert.Same(RAM.Solution.Sensors[0], RAM.CurrentSensor);
            Assert.False(PipeFunction.NeedToBeSaved());
        }

        [Fact]
        public void ClosingWithChanges_CancelKeepsTheWindowAndNoCloses()
        {
            FormMain form = ShowMain();
            PipeFunction.CalculateJSONStart(true);
            RAM.Solution.i_note = "changed " + Guid.NewGuid();
            // The closing handler is private, so it is found by name and invoked directly; the
            // window itself never closes.
            MethodInfo closing = typeof(FormMain).GetMethod("FormMain_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance);

            // Each call gets its own args with Cancel false, so each result reflects only the
            // answer given in that call.
            var cancel = new FormClosingEventArgs(CloseReason.UserClosing, false);
            // btnClose on the question cancels the close and btn2 lets it proceed, as the asserts
            // below show.
            using (new Dialogs(f => f is FormDialogQuestion && Dialogs.Click(f, "btnClose")))
                closing.Invoke(form, new object[] { form, cancel });
            var no = new FormClosingEventArgs(CloseReason.UserClosing, false);
            using (new Dialogs(f => f is FormDialogQuestion && Dialogs.Click(f, "btn2")))
                closing.Invoke(form, new object[] { form, no });

            Assert.True(cancel.Cancel);
            Assert.False(no.Cancel);
        }

        [Fact]
        public void SensorList_AddRenameOpenGoBackAndRemove()
        {
            FormMain form = ShowMain();
            // Starts from a new solution with one sensor, so the added item is the second.
            form.CreateNewSolution();

            Dialogs.Click(form, "btnAddNew");
            cfSensorItem second = PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Last();
            // Renaming through the item's text box changes the sensor's label, which the final
            // assert sees.
            Dialogs.Find<TextBox>(second, "txtLabel").Text = "Corridor";
            // Opening the item shows a single sensor page, makes that sensor current, and shows
            // its new label in the link.
            Dialogs.Click(second, "btnEditSensor");
            Assert.Single(PipeFunction.GET_AllControls(form).OfType<ucSensor>());
            Assert.Same(RAM.Solution.Sensors[1], RAM.CurrentSensor);
            Assert.Equal("Corridor", Dialogs.Find<LinkLabel>(form, "linkSensore").Text);

            Dialogs.Click(form, "btnIndietro");
            // Back on the plant page, removing the first item drops the original sensor and leaves
            // only the renamed one.
            Dialogs.Click(PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().First(), "btnRemoveSensor");

            Assert.Equal(new[] { "Corridor" }, RAM.Solution.Sensors.Select(s => s.s_label));
            Assert.Single(PipeFunction.GET_AllControls(form).OfType<cfSensorItem>());
        }

        [Fact]
        public void SavedThenOpened_FloorKeepsItsStoredId()
        {
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();
            RAM.Solution = Dialogs.Plant("Floor id");
            // The floor id is taken before saving, so the assert shows that the open reads the
            // stored id rather than making a new one.
            Guid id = RAM.Solution.i_id, floor = RAM.Solution.Design.r_Floor[0].i_id;
            RunFormSolution("_save", f => { });
            RunFormSolution("_open", f => Dialogs.Find<ListBox>(f, "lstSolutions").SelectedValue = id.ToString());

            Assert.Equal(floor, RAM.Solution.Design.r_Floor[0].i_id);
        }

        [Fact]
        public void CreateWorkingDB_DeletesOnlyDrawingsNoFloorUses()
        {
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();
            // Unique file names keep leftovers from earlier runs in the shared folders out of the
            // checks.
            string used = Guid.NewGuid() + ".dwg", unused = Guid.NewGuid() + ".pdf";
            RAM.Solution = Dialogs.Plant("Drawings");
            RAM.Solution.Design.r_Floor[0].i_dwg = used;
            // The floor refers to this drawing in the designer folder; saving puts it into the
            // database drawings folder, where the first assert finds it.
            File.WriteAllText(PipeStatic.FOLDER_DESIGNER_DWGS + used, "plan");
            RunFormSolution("_save", f => { });
            // This drawing is placed straight into the database folder, and no floor refers to it.
            File.WriteAllText(PipeStatic.FOLDER_DB_DWGS + unused, "plan");

            // Running the database setup again removes the drawing no floor uses and keeps the one
            // in use.
            PipeFunction.CreateWorkingDB();

            Assert.True(File.Exists(PipeStatic.FOLDER_DB_DWGS + used));
            Assert.False(File.Exists(PipeStatic.FOLDER_DB_DWGS + unused));
        }

        [Fact]
        public void ImportSolution_WithoutSensorsLoadsIt_BrokenFileReportsFailure()
        {
            PipeFunction.CreateWorkingFolders();
            string path = TempIps(), broken = TempIps();
            // A solution built with no sensors, so the import leaves no current sensor.
            var empty = new R_Solution { i_label = "No sensors" };
            RAM.Solution = empty;
            PipeFunction.ExportSolution(path, true, null);
            // Plain text that the import cannot read as a solution, so it returns false instead of
            // loading it.
            File.WriteAllText(broken, "not a solution");
            RAM.SET_CleanSolution();

            Assert.True(PipeFunction.ImportSolution(path, true));
            Assert.Equal(empty.i_id, RAM.Solution.i_id);
            Assert.Null(RAM.CurrentSensor);
            Assert.False(PipeFunction.ImportSolution(broken, true));
        }
    }
}
