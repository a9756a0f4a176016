/*
 * Each test opens a DesignerSession in a field initializer, and Dispose clears the floor's plan so
 * the next test starts without one. The tests import plan files made by PlanSession through the
 * page's "_IMPORT" command, then run the page's commands, export, shots and print. Dialogs that
 * open along the way are answered by Dialogs handlers set up around each command. Checks count
 * model entities by layer name, where imported layers carry a "dwg|" prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using NPOI.XWPF.UserModel;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    /// <summary>The designer page's plan jobs and the files that leave the page, run from the page's own commands; plus the import fault.</summary>
    public class PlanTests : IDisposable
    {
        private readonly DesignerSession s = DesignerSession.Open();

        public void Dispose() => PlanSession.Clear(s);

        /// <summary>
        /// Counts entities on exactly this layer name.
        /// </summary>
        private int On(string layer) => s.Model.Entities.Count(e => e.LayerName == layer);

        [Fact]
        public void Import_DxfLayersScaledByUnit_ThenPdfOntoTheMap()
        {
            PlanSession.Import(s, PlanSession.Dxf(), "cm");
            // Named as the solutions code reads drawing files back: "<guid>.<ext>".
            Assert.True(File.Exists(PipeStatic.FOLDER_DESIGNER_DWGS + s.Floor.i_dwg));
            // Guid.Parse throws, and so fails the test, if the stored name is not a GUID.
            Guid.Parse(Path.GetFileNameWithoutExtension(s.Floor.i_dwg));
            Assert.Equal(new[] { "DOORS", "WALLS" }, s.Floor.i_imported_layers.OrderBy(n => n));
            Assert.Equal(4, On("dwg|WALLS"));
            Assert.Equal(3, On("dwg|DOORS"));
            // With the unit "cm", the 10-unit wall becomes 0.1.
            Assert.Equal(0.1, s.Model.Entities.OfType<Line>().Where(l => l.LayerName == "dwg|WALLS").Max(l => l.EndPoint.X), 9);

            // A PDF import replaces the DXF plan. The rectangle's five points give 4 map entities,
            // and the DXF layers are gone.
            PlanSession.Import(s, PlanSession.Pdf());
            Assert.Equal(".pdf", Path.GetExtension(s.Floor.i_dwg));
            Assert.Equal(4, On(PipeStatic.LAYER_MAP));
            Assert.Equal(0, On("dwg|WALLS"));
        }

        // On the import path, close handlers were added on every import.
        [Fact]
        public void ImportTwice_DoesNotAddMoreCloseHandlers()
        {
            PlanSession.Import(s, PlanSession.Dxf());
            int first = DisposedHandlers();
            PlanSession.Import(s, PlanSession.Dxf());
            // A second import must leave the page's number of Disposed subscribers unchanged.
            Assert.Equal(first, DisposedHandlers());
        }

        private int DisposedHandlers()
        {
            // Component keeps its handlers in a private EventHandlerList keyed by a private static
            // field, so both are read through reflection. The count is 0 when nobody is
            // subscribed.
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s.Page);
            object key = typeof(Component).GetField("EventDisposed", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return events[key]?.GetInvocationList().Length ?? 0;
        }

        [Fact]
        public void ImportDwg_TellsTheUserWhyItFailed()
        {
            string message = null;
            // The failure arrives from the background read; its dialog is answered by a timer.
            using (var timer = new Timer { Interval = 200, Enabled = true })
            {
                // Every open message dialog is read and confirmed; capturing the message ends the
                // import's wait.
                timer.Tick += (o, e) =>
                {
                    foreach (FormDialogMessage f in Application.OpenForms.OfType<FormDialogMessage>().ToList())
                    {
                        message = Dialogs.Find<Label>(f, "lblMsg").Text;
                        Dialogs.Click(f, "btnOk");
                    }
                };
                // The file is only a short header string, so reading it fails.
                PlanSession.Import(s, PlanSession.Write(".dwg", "AC1032"), until: () => message != null);
            }
            Assert.Contains("DWG", message);
            // After the failure, no plan entities remain in the model.
            Assert.DoesNotContain(s.Model.Entities, e => PipeStatic.IsMapLayer(e.LayerName));
        }

        [Fact]
        public void RemovePlan_ClearsTheDrawingAndTheFloorsLayers()
        {
            PlanSession.Import(s, PlanSession.Dxf());
            // btn1 answers the confirmation question.
            using (new Dialogs(f => f is FormDialogQuestion && Dialogs.Click(f, "btn1")))
                s.Page.ExeCMD("_RMDWG");
            Assert.Equal("", s.Floor.i_dwg);
            Assert.Empty(s.Floor.i_imported_layers);
            Assert.DoesNotContain(s.Model.Entities, e => PipeStatic.IsMapLayer(e.LayerName));
        }

        [Fact]
        public void Layers_UncheckedLayerIsHiddenLiveAndKeptWithTheFloor()
        {
            PlanSession.Import(s, PlanSession.Dxf());
            s.Page.ExeCMD("_LAYERS");
            var dialog = s.Field<FormDialogLayers>("layerDialog");
            // Waits until the dialog's private previewEnabled is true, so that unchecking takes
            // effect immediately.
            Dialogs.Pump(() => (bool)typeof(FormDialogLayers).GetField("previewEnabled", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
            Dialogs.Find<ListView>(dialog, "lvLayers").Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "DOORS").Checked = false;

            Assert.False(s.Model.Layers["dwg|DOORS"].Visible);
            Assert.True(s.Model.Layers["dwg|WALLS"].Visible);
            // The hidden layer is recorded on the floor before OK is clicked.
            Assert.False(s.Floor.IS_ImportedLayerVisible("DOORS"));
            Dialogs.Click(dialog, "btnOk");
        }

        [Fact]
        public void Calibrate_ZeroIsRefused_RealDistanceScalesThePlan()
        {
            PlanSession.Import(s, PlanSession.Dxf());
            s.Model.Viewports[0].Camera.ZoomFactor = 20;
            var typed = new Queue<decimal>(new[] { 0m, 16m });
            int refused = 0;
            // The first typed distance is 0, which is refused with a message; ++refused > 0 is
            // always true, so that dialog is counted and confirmed.
            using (new Dialogs(f => f is FormDialogDistance ? Distance(f, typed.Dequeue()) : f is FormDialogMessage && ++refused > 0 && Dialogs.Click(f, "btnOk")))
            {
                s.Page.ExeCMD("_CALIBRATESCALE");
                s.Click(new Point3D(0, 0, 0));
                s.Click(new Point3D(0, 8, 0));
                Assert.Equal(1, refused);
                // After the refusal, the plan is unchanged: the walls still end at X 10, and the
                // calibrate action stays active for a second pair of clicks.
                Assert.Equal(10, s.Model.Entities.OfType<Line>().Where(l => l.LayerName == "dwg|WALLS").Max(l => l.EndPoint.X), 9);
                Assert.Equal(PipeEnum.Actions.CALIBRATE_SCALE, s.Model.currentAction);
                s.Click(new Point3D(0, 0, 0));
                s.Click(new Point3D(0, 8, 0));
            }
            // 16 typed for points 8 apart gives a factor of 2, so the 10-long wall ends at 20 and
            // i_udm becomes 2.
            Assert.Equal(20, s.Model.Entities.OfType<Line>().Where(l => l.LayerName == "dwg|WALLS").Max(l => l.EndPoint.X), 2);
            Assert.Equal(2, s.Floor.i_udm, 2);
        }

        private static bool Distance(Form f, decimal value)
        {
            Dialogs.Find<NumericUpDown>(f, "nudValue").Value = value;
            return Dialogs.Click(f, "btnOk");
        }

        [Fact]
        public void Shot_WritesAPngNamedByItsLabel_CounterFollows()
        {
            PlanSession.Import(s, PlanSession.Dxf());
            ucImpianto plant = Plant(out string dir);
            Shot(plant, "first");
            // The file's first four bytes must match the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Path.Combine(dir, "first.png")).Take(4));
            // After one shot, the counter on btnDelete reads "1".
            Assert.Equal("1", plant.btnDelete.Text);
        }

        /// <summary>
        /// Finds the single plant page on the main form and switches it to the designer panel. It
        /// deletes the solution's shot folder first, so counts start from none.
        /// </summary>
        private static ucImpianto Plant(out string shots)
        {
            ucImpianto plant = PipeFunction.GET_AllControls(FormMain.Instance).OfType<ucImpianto>().Single();
            plant.SwitchToPanel(PipeEnum.UserControl.ucDesigner);
            shots = PipeStatic.FOLDER_SHOTS + RAM_Globale.Instance.Solution.i_id;
            if (Directory.Exists(shots))
                Directory.Delete(shots, true);
            return plant;
        }

        private static void Shot(ucImpianto plant, string label)
        {
            // The assignment inside the condition fills the label before OK is clicked.
            using (new Dialogs(f => f is FormDialogStringa && (Dialogs.Find<TextBox>(f, "txtValue").Text = label) != null && Dialogs.Click(f, "btnOk")))
                plant.btnShot.PerformClick();
        }

        [Fact]
        public void Export_DxfIsReadBackByTheImport()
        {
            PlanSession.Import(s, PlanSession.Dxf());
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            using (new Dialogs(f => Dialogs.IsFileDialog(f) && Dialogs.ChooseFile(f, path)))
                s.Field<Button>("btnExport").PerformClick();
            // Export is waited for until "EOF" appears, so the file is complete before it is read
            // back.
            Dialogs.Pump(() => File.Exists(path) && File.ReadAllText(path).Contains("EOF"));

            PlanSession.Import(s, path);
            // Re-imported layers get a second "dwg|" prefix.
            Assert.Equal(4, On("dwg|dwg|WALLS"));
            Assert.Equal(3, On("dwg|dwg|DOORS"));
        }

        [Fact]
        public void ExportPlant_PipesAsLinesOfTheirLengths_HoleAndSensorReadBack()
        {
            s.DrawRun();
            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            s.Model.NoAction();
            // Lengths are rounded to 6 decimals and sorted, so they can be compared with the
            // re-imported lines regardless of order.
            var lengths = s.Pipes.Select(p => Math.Round(p.GET_NODE_LENGTH(0), 6)).OrderBy(l => l).ToList();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            using (new Dialogs(f => Dialogs.IsFileDialog(f) && Dialogs.ChooseFile(f, path)))
                s.Field<Button>("btnExport").PerformClick();
            Dialogs.Pump(() => File.Exists(path) && File.ReadAllText(path).Contains("EOF"));

            // The floor's tree is emptied before the exported file is imported.
            s.Floor.r_Tree.Clear();
            PlanSession.Import(s, path);
            Assert.Equal(lengths, s.Model.Entities.OfType<Line>().Where(l => l.LayerName == "dwg|" + PipeStatic.LAYER_STRUCT)
                .Select(l => Math.Round(l.StartPoint.DistanceTo(l.EndPoint), 6)).OrderBy(l => l));
            Assert.Single(s.Model.Entities, e => e is Circle && e.LayerName == "dwg|" + PipeStatic.LAYER_HOLE);
            Assert.Contains(s.Model.Entities, e => e is LinearPath && e.LayerName == "dwg|" + PipeStatic.LAYER_SENSOR);
        }

        [Fact]
        public void Print_ReportHasTheSensorHoleTableAndBothShots()
        {
            // Every sensor is unlinked from its tree before the run is drawn.
            foreach (R_Sensor r in RAM_Globale.Instance.Solution.Sensors) r.i_tree_id = Guid.Empty;
            s.DrawRun();
            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            s.Model.NoAction();
            ucImpianto plant = Plant(out _);
            Shot(plant, "first");
            Shot(plant, "second");
            plant.btnPrint.PerformClick();

            // The report is written to the doc folder as the solution id with ".doc", and NPOI's
            // XWPFDocument reads it.
            using (var report = File.OpenRead(PipeStatic.FOLDER_DOC_DIR + RAM_Globale.Instance.Solution.i_id + ".doc"))
            {
                var word = new XWPFDocument(report);
                string text = string.Join("\n", word.Paragraphs.Select(p => p.Text));
                Assert.Contains(RAM_Globale.Instance.GET_Sensor_by_GUID(s.Tree.root.ID).s_label, text);
                Assert.Contains("first:", text);
                Assert.Contains("second:", text);
                // The report must hold exactly one table with 2 rows, and two embedded pictures,
                // one for each shot.
                Assert.Equal(2, Assert.Single(word.Tables).Rows.Count);
                Assert.Equal(2, word.Paragraphs.SelectMany(p => p.Runs).Sum(r => r.GetEmbeddedPictures().Count));
            }
        }
    }
}
