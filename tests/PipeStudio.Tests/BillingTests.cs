/*
 * Tests the billing page ucBillingList against a plant built in the shared RAM_Globale singleton.
 * BuildPlant clears the solution and lays out the two floors through Sensor, Pipe and Chain. Each
 * test then hosts the page in a form and reads its cfBillingItem rows as product name to quantity.
 * Modal steps such as adding an accessory or choosing an export format are driven by WithDialog,
 * whose timer acts once on the visible dialog. Printing is checked by Preview, which draws the
 * document's pages onto bitmaps. Because the state is global, every test rebuilds the plant before
 * showing the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using Spire.Xls.Core.Spreadsheet;
using Xunit;
using static PipeStudio.PipeEnum;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The billing page (ucBillingList) on a plant built the way the designer builds it: two floors,
    /// one FA100 each. Ground floor: 10 m, hole 3 mm, 10 m, hole 4 mm, 5 m, end cap 4 mm. First floor:
    /// 8 m to a T; outlet 0: 6 m, hole 3, 4 m, end cap 3; outlet 1: 5 m, hole 4, 2 m, end cap 4.
    /// </summary>
    public class BillingTests
    {
        /// <summary>
        /// A static constructor, so TestHost.Prepare runs once, before the first use of this class.
        /// </summary>
        static BillingTests() => TestHost.Prepare();

        static List<T_PipeTree> BuildPlant()
        {
            PipeFunction.CreateWorkingFolders();
            RAM_Globale g = RAM_Globale.Instance;
            g.RiempiTraduction();
            g.SET_CleanSolution();
            // Clearing CurrentSensor makes the page start on the whole design. The first test
            // later sets it to see the page follow one sensor.
            g.CurrentSensor = null;
            g.Solution.i_label = "Warehouse";
            g.Solution.Design.r_Floor[0].i_label = "Ground floor";
            // The first floor is replaced with a new, empty R_Floor before its sensor is added.
            g.Solution.Design.r_Floor[1] = new R_Floor { i_label = "First floor" };
            T_SensorMachine s1 = Sensor(0, "S-North");
            Chain(s1, 0, false, 10, 3, 10, 4, 5, 4);
            T_SensorMachine s2 = Sensor(1, "S-South");
            T_Pipe p = Pipe(s2, 0, 8, false);
            // The T sits at the end of the 8 m pipe. Its outlet 0 continues along X and outlet 1
            // along Y, as the two Chain calls choose.
            var t = new T_FittingT(p.out_position[0], NodeType.N_FITTING_T);
            p.next[0] = t;
            Chain(t, 0, false, 6, 3, 4, 3);
            Chain(t, 1, true, 5, 4, 2, 4);
            // Returns the first tree of each floor: index 0 is the ground floor and index 1 the
            // first floor, which the accessory test uses.
            return new List<T_PipeTree> { g.Solution.Design.r_Floor[0].r_Tree[0], g.Solution.Design.r_Floor[1].r_Tree[0] };
        }

        static T_SensorMachine Sensor(int floor, string label)
        {
            var sensor = new T_SensorMachine(new Point3D(0, 0, 0), NodeType.N_SENSOR_FA100);
            RAM_Globale.Instance.Solution.Design.r_Floor[floor].r_Tree.Add(new T_PipeTree(sensor));
            // i_tree_id links the sensor record to its tree, and s_label is the text the sensor
            // combo shows.
            RAM_Globale.Instance.Solution.Sensors.Add(new R_Sensor(NodeType.N_SENSOR_FA100) { s_label = label, i_tree_id = sensor.ID });
            return sensor;
        }

        static T_Pipe Pipe(T_PipeNode from, int outlet, double length, bool alongY)
        {
            Point3D s = from.out_position[outlet];
            // Pipes run from the outlet position along +X or +Y by the given length.
            var pipe = new T_Pipe(s, alongY ? new Point3D(s.X, s.Y + length, s.Z) : new Point3D(s.X + length, s.Y, s.Z));
            from.next[outlet] = pipe;
            return pipe;
        }

        // length, hole diameter, length, hole diameter, ...: the last hole is an end cap.
        static void Chain(T_PipeNode from, int outlet, bool alongY, params int[] v)
        {
            // Values are taken in pairs. For 10, 3, 10, 4, 5, 4 this gives a 10 m pipe with a 3 mm
            // hole, a 10 m pipe with a 4 mm hole, then a 5 m pipe with a 4 mm end cap, because at
            // i = 4, i + 2 = 6 is not below 6.
            for (int i = 0; i < v.Length; i += 2)
            {
                T_Pipe pipe = Pipe(from, outlet, v[i], alongY);
                var hole = new T_Hole(pipe.out_position[0], pipe.GET_NODE_DIRECTION(0), i + 2 < v.Length ? NodeType.N_MANUAL_HOLE : NodeType.N_END_CAP, v[i + 1]);
                // The hole's outlet is set to the pipe end, so the next pipe in the chain starts
                // where this one ended.
                hole.out_position[0] = pipe.out_position[0];
                pipe.next[0] = hole;
                // The next pipe hangs off the hole's outlet 0, whatever outlet the chain started
                // on.
                from = hole;
                outlet = 0;
            }
        }

        static ucBillingList ShowPage(out Form host)
        {
            host = new Form { Width = 1200, Height = 700 };
            var page = new ucBillingList { Dock = DockStyle.Fill };
            host.Controls.Add(page);
            host.Show();
            // Processes pending window messages so the page has filled itself before it is read.
            Application.DoEvents();
            return page;
        }

        /// <summary>
        /// This is the translated product name, the same text Shown uses as its key.
        /// </summary>
        static string Name(NodeType type) => PipeFunction.GET_String(PipeStatic.DicSt_Prodotti[type]);

        /// <summary>Product name → quantity text, as the page shows them.</summary>
        static Dictionary<string, string> Shown(Control page) =>
            PipeFunction.GET_AllControls(page).OfType<cfBillingItem>()
                .ToDictionary(i => i.Controls.Find("lblName", false)[0].Text, i => i.Controls.Find("lblQuantity", false)[0].Text);

        static string Label(Control page, string name) => PipeFunction.GET_AllControls(page).First(c => c.Name == name).Text;

        static ComboBox Combo(ucBillingList page, string name) =>
            (ComboBox)typeof(ucBillingList).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

        /// <summary>
        /// N2 formats in the current culture, so 55 becomes "55.00" followed by the length unit.
        /// </summary>
        static string Metres(double m) => m.ToString("N2") + PipeStatic.MeUnit.PLEN;

        /// <summary>Runs a modal step; while it is open, act is called once on the first form of type T.</summary>
        static void WithDialog<T>(Action open, Action<T> act) where T : Form
        {
            // The timer ticks inside open's modal loop. done makes act run once, and invisible
            // dialogs are skipped until they appear.
            bool done = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null || done || !form.Visible) return;
                done = true;
                timer.Stop();
                act(form);
            };
            timer.Start();
            open();
            // Stops the timer if the dialog never opened, and the assert below then reports which
            // dialog was missing.
            timer.Stop();
            Assert.True(done, typeof(T).Name + " was not shown");
        }

        static void Click(Control form, Func<Button, bool> which) =>
            PipeFunction.GET_AllControls(form).OfType<Button>().First(which).PerformClick();

        /// <summary>
        /// Mono's print controllers (the preview one too) want an installed printer, so the pages are
        /// drawn on bitmaps here the way a preview controller does: begin, then pages while HasMorePages.
        /// </summary>
        static List<System.Drawing.Bitmap> Preview(PrintDocument document)
        {
            // OnBeginPrint and OnPrintPage are protected, so they are invoked by reflection to run
            // the document's own handlers.
            object Call(string name, object args) => typeof(PrintDocument).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new[] { args });
            Call("OnBeginPrint", new PrintEventArgs());
            var pages = new List<System.Drawing.Bitmap>();
            PrintPageEventArgs e;
            do
            {
                // At 100 units per inch, 850 by 1100 is a letter page, and 50 is the half-inch
                // margin.
                var page = new System.Drawing.Bitmap(850, 1100);
                pages.Add(page);
                e = new PrintPageEventArgs(System.Drawing.Graphics.FromImage(page), new System.Drawing.Rectangle(50, 50, 750, 1000), new System.Drawing.Rectangle(0, 0, 850, 1100), null);
                Call("OnPrintPage", e);
            } while (e.HasMorePages);
            return pages;
        }

        [Fact]
        public void BillOfMaterials_CountsTheDesignUnderEachFilter()
        {
            BuildPlant();
            ucBillingList page = ShowPage(out Form host);
            try
            {
                // all: 50 m of pipe + 10%, joints 25/3 = 8 per tree, two clips a joint, one label a hole
                var all = Shown(page);
                Assert.Equal(Metres(55), all[Name(NodeType.N_PVC_PIPE)]);
                Assert.Equal("2", all[Name(NodeType.N_SENSOR_FA100)]);
                Assert.Equal("3", all[Name(NodeType.N_END_CAP)]);
                Assert.Equal("1", all[Name(NodeType.N_FITTING_T)]);
                Assert.Equal("16", all[Name(NodeType.A_JOINT)]);
                Assert.Equal("32", all[Name(NodeType.A_CLIP)]);
                Assert.Equal("1", all[Name(NodeType.A_GLUE250)]);
                Assert.Equal("7", all[Name(NodeType.A_LABELS)]);
                Assert.Equal("#7", Label(page, "lblInfoNFori"));
                Assert.Equal("3 mm 4 mm ", Label(page, "lblInfoDimFori"));

                // Index 0 of the floor combo precedes the floors, so index 2 is the second floor.
                // 25 m plus 10% gives 27.5 m, and it has 2 holes and 2 end caps.
                Combo(page, "cmbFloor").SelectedIndex = 2; // First floor
                var floor = Shown(page);
                Assert.Equal(Metres(27.5), floor[Name(NodeType.N_PVC_PIPE)]);
                Assert.Equal("1", floor[Name(NodeType.N_SENSOR_FA100)]);
                Assert.Equal("2", floor[Name(NodeType.N_END_CAP)]);
                Assert.Equal("#4", Label(page, "lblInfoNFori"));

                // S-North's tree is the ground-floor line: 25 m, two holes and one end cap, with
                // no T.
                Combo(page, "cmbSensor").SelectedIndex = 1; // S-North, on the ground floor
                var sensor = Shown(page);
                Assert.Equal(Metres(27.5), sensor[Name(NodeType.N_PVC_PIPE)]);
                Assert.Equal("1", sensor[Name(NodeType.N_END_CAP)]);
                Assert.False(sensor.ContainsKey(Name(NodeType.N_FITTING_T)));
                Assert.Equal("#3", Label(page, "lblInfoNFori"));

                // opened from a sensor (CurrentSensor): that sensor's trees
                RAM_Globale.Instance.CurrentSensor = RAM_Globale.Instance.Solution.Sensors[1];
                // StructToForm reloads the page from CurrentSensor. S-South's tree has 4 hole
                // nodes, which the label shows as #4.
                page.StructToForm();
                Assert.Equal("S-South", Combo(page, "cmbSensor").Text);
                Assert.Equal("#4", Label(page, "lblInfoNFori"));
            }
            finally { host.Close(); }
        }

        [Fact]
        public void Accessory_AddedToATree_IsListedAndRemoved()
        {
            List<T_PipeTree> trees = BuildPlant();
            ucBillingList page = ShowPage(out Form host);
            try
            {
                WithDialog<FormDialogModule>(page.addForm, dialog =>
                {
                    var controls = PipeFunction.GET_AllControls(dialog);
                    // Five 45° elbows are added to the first-floor tree. The combo index is the
                    // accessory's position in PipeStatic.AccessoryList.
                    controls.OfType<ComboBox>().First(c => c.Name == "cmbAccessory").SelectedIndex = PipeStatic.AccessoryList.IndexOf(NodeType.A_ELBOW_45);
                    controls.OfType<NumericUpDown>().Single().Value = 5;
                    controls.OfType<ComboBox>().First(c => c.Name == "cmbTree").SelectedIndex = 1; // First floor TREE #0
                    Click(dialog, b => b.Name == "btnOk");
                });
                Assert.Equal(5, trees[1].accessoryList.Single().number);
                Assert.Equal("5", Shown(page)[Name(NodeType.A_ELBOW_45)]);

                // Finds the list row for the elbow, whose own remove button should drop the
                // accessory from the tree and from the list.
                cfBillingItem item = PipeFunction.GET_AllControls(page).OfType<cfBillingItem>().First(i => i.Controls.Find("lblName", false)[0].Text == Name(NodeType.A_ELBOW_45));
                Click(item, b => b.Name == "btnRemove");
                Assert.Empty(trees[1].accessoryList);
                Assert.False(Shown(page).ContainsKey(Name(NodeType.A_ELBOW_45)));
            }
            finally { host.Close(); }
        }

        [Fact]
        public void Accessory_WithNoTreeToAddItTo_IsRefused()
        {
            BuildPlant();
            // With both floors emptied, there is no tree to attach an accessory to.
            RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Clear();
            RAM_Globale.Instance.Solution.Design.r_Floor[1].r_Tree.Clear();
            ucBillingList page = ShowPage(out Form host);
            try
            {
                WithDialog<FormDialogModule>(page.addForm, dialog =>
                {
                    Click(dialog, b => b.Name == "btnOk"); // disabled: does nothing
                    Assert.True(dialog.Visible);
                    Click(dialog, b => b.Name == "btnCancel");
                });
                // No trees means nothing to bill, so no item rows at all.
                Assert.Empty(Shown(page));
            }
            finally { host.Close(); }
        }

        [Fact]
        public void Export_WritesTheRowsToXlsAndPdf_AndPrintsThemFromTheSheet()
        {
            BuildPlant();
            ucBillingList page = ShowPage(out Form host);
            try
            {
                string Export(string action)
                {
                    // Earlier exports are deleted first so that Single sees only the file this
                    // export writes.
                    var before = Directory.GetFiles(PipeStatic.FOLDER_DOC_DIR, "billing_list_*").ToList();
                    before.ForEach(File.Delete);
                    // Print opens the format dialog, and the button whose Tag equals the action is
                    // clicked.
                    WithDialog<FormDialogFile>(page.Print, dialog => Click(dialog, b => (string)b.Tag == action));
                    return Directory.GetFiles(PipeStatic.FOLDER_DOC_DIR, "billing_list_*").Single();
                }

                string xls = Export("_XLS");
                Assert.EndsWith(".xls", xls);
                var book = new Spire.Xls.Workbook();
                book.LoadFromFile(xls);
                XlsRange sheet = book.Worksheets[0].Range;
                Assert.Equal("Warehouse", sheet["A14"].Value);
                // item rows from row 18: name, code, description, quantity, packs (catalog.ini)
                var rows = Enumerable.Range(18, 12).Select(r => sheet[r, 1].Value).TakeWhile(v => v != "").ToList();
                Assert.Contains(Name(NodeType.N_PVC_PIPE), rows);
                int pipeRow = 18 + rows.IndexOf(Name(NodeType.N_PVC_PIPE));
                Assert.Equal("TUBOABS0250M", sheet[pipeRow, 3].Value);
                // 55 / 3 is 18.3, which is rounded up to 19 bars.
                Assert.Equal("19(55m)", sheet[pipeRow, 7].Value); // 55 m of 3 m bars
                Assert.Equal("19", sheet[pipeRow, 8].Value);
                // the note carries the number of holes
                Assert.Equal(PipeFunction.GET_String("_TotaleFori:") + " 7", sheet["A34"].Value);

                // print: the sheet's PrintDocument, through a preview controller (no printer here)
                var pages = Preview(book.PrintDocument);
                Assert.Single(pages);
                // The bitmap starts fully transparent, so a non-zero alpha here shows that the
                // sheet drew its first cell border.
                Assert.NotEqual(0, pages[0].GetPixel(70, 50).A); // the top line of the first cell, at the 1/2 inch margin

                // a sensor with no tree yet is not in the sensor combo; the header names the chosen one
                RAM_Globale.Instance.Solution.Sensors.Insert(0, new R_Sensor(NodeType.N_SENSOR_FA100) { s_label = "Spare" });
                page.RiempiCombo();
                // Spare has no tree, so it is left out of the combo. Index 2 therefore still
                // selects S-South, after the first entry and S-North.
                Combo(page, "cmbSensor").SelectedIndex = 2;
                book.LoadFromFile(Export("_XLS"));
                Assert.Equal("S-South", book.Worksheets[0].Range["E14"].Value);

                string pdf = Export("_PDF");
                Assert.EndsWith(".pdf", pdf); // the .xls is removed once the PDF is written
                // A PDF file starts with the "%PDF" header.
                Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 8));
            }
            finally { host.Close(); }
        }
    }
}
