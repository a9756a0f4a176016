/*
 * Tests NumericResultsForm, a dialog that lists finite-element results in a ListView. The tests
 * build tiny meshes by hand, open the form, set its private radio buttons and check boxes through
 * reflection, click Update, and read the list back as one header-to-text dictionary per row. The
 * solid mesh is one four-node element in which only node 0 carries nodal results, and optionally
 * reactions. The beam mesh is one two-node beam. The checks cover headers, cell values, the
 * row-count label and the CSV export, whose save and message dialogs are answered by a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.CustomControls;
using devDept.Eyeshot.Fem;
using devDept.Geometry;
using Xunit;

namespace CustomControls.Tests
{
    // The dialog's controls are private fields; the tests reach them by name and work the dialog
    // as a user would (radio buttons, check boxes, Update, Export to CSV).
    public class NumericResultsFormTests
    {
        /// <summary>
        /// Only node 0 gets displacements, stresses and, when withReactions is true, reactions.
        /// Passing false leaves no node with reactions, which the empty-reactions test needs.
        /// </summary>
        static FemMesh SolidMesh(bool withReactions = true)
        {
            var nodes = new Point3D[]
            {
                new Node(0, 0, 0) { Ux = 0.5, Uz = -1, U = 2, Sx = 10, Sy = 20, Sz = 30, Txy = 4, Tyz = 5, Txz = 6, P1 = 31, P2 = 19, P3 = 9, VonMises = 25, Tresca = 22,
                                    Reactions = withReactions ? new double[] { 7, 8, 9 } : null },
                new Node(1, 0, 0), new Node(0, 1, 0), new Node(0, 0, 1),
            };
            // Per local node k, Stress[k, c] = 100k + c, Principals[k] = (50 + k, 0, -k) and
            // VonMises[k] = k + 1.
            var element = new Element3D(new[] { 0, 1, 2, 3 })
            {
                Material = new Material("Steel"),
                Stress = new double[4, 6],
                Principals = new double[4, 3],
                VonMises = new double[] { 1, 2, 3, 4 },
            };
            // For example, k = 2 gives stresses 200 to 205 and principals 52, 0 and -2. The
            // element view expects Tresca 54, which is 52 - (-2).
            for (int k = 0; k < 4; k++)
            {
                for (int c = 0; c < 6; c++) element.Stress[k, c] = 100 * k + c;
                element.Principals[k, 0] = 50 + k;
                element.Principals[k, 2] = -k;
            }
            return new FemMesh(nodes, new Element[] { element });
        }

        /// <summary>
        /// Node 0 carries the rotations 1, 2, 3, and node 1 sits at x = 2 with Uz = -0.5. Per-end
        /// arrays give one value per beam node, while TorsionMoment is a single value.
        /// </summary>
        static FemMesh BeamMesh() => new FemMesh(
            new Point3D[] { new NodeBeam(0, 0, 0) { Uz = 0, Rx = 1, Ry = 2, Rz = 3 }, new NodeBeam(2, 0, 0) { Uz = -0.5, U = 0.5 } },
            new Element[]
            {
                new Beam(new[] { 0, 1 })
                {
                    Material = new Material("Alu"),
                    AxialForce = new double[] { 1, 2 }, ShearForceV = new double[] { 3, 4 }, ShearForceW = new double[] { 5, 6 },
                    BendingMomentV = new double[] { 7, 8 }, BendingMomentW = new double[] { 9, 10 }, TwistAngle = new double[] { 11, 12 },
                    TorsionMoment = 13,
                },
            });

        /// <summary>
        /// An unknown name makes GetField return null and the cast fail, so field names must match
        /// the dialog's private fields exactly.
        /// </summary>
        static T Field<T>(NumericResultsForm form, string name) =>
            (T)typeof(NumericResultsForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Showing the form fills the list in node view, so a test can read rows without calling
        /// Update first.
        /// </summary>
        static NumericResultsForm Open(FemMesh mesh)
        {
            var form = new NumericResultsForm(mesh);
            form.Show();
            return form;
        }

        /// <summary>
        /// Both check boxes are always assigned, so each call sets every option explicitly instead
        /// of inheriting the previous state. The radio button is chosen before the button is
        /// clicked.
        /// </summary>
        static void Update(NumericResultsForm form, bool elementView = false, bool material = false, bool reactions = false)
        {
            (elementView ? Field<RadioButton>(form, "elementRadioBtn") : Field<RadioButton>(form, "nodeRadioBtn")).Checked = true;
            Field<CheckBox>(form, "materialCheckBox").Checked = material;
            Field<CheckBox>(form, "nodeReactionsCheckBox").Checked = reactions;
            Field<Button>(form, "updateButton").PerformClick();
        }

        /// <summary>
        /// Column order here is also the SubItems order that Rows relies on.
        /// </summary>
        static string[] Headers(NumericResultsForm form) =>
            Field<ListView>(form, "itemsListView").Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();

        /// <summary>
        /// Each row is zipped with the headers by index, so a dictionary maps column title to shown
        /// text. Duplicate column titles would make ToDictionary throw.
        /// </summary>
        static List<Dictionary<string, string>> Rows(NumericResultsForm form)
        {
            string[] headers = Headers(form);
            return Field<ListView>(form, "itemsListView").Items.Cast<ListViewItem>()
                .Select(item => headers.Select((h, i) => new { h, v = item.SubItems[i].Text }).ToDictionary(x => x.h, x => x.v))
                .ToList();
        }

        [Fact]
        public void NodeView_OfSolidMesh_ListsEachVertexWithItsResults()
        {
            using (var form = Open(SolidMesh()))
            {
                var rows = Rows(form);

                Assert.Equal(new[] { "Node", "X", "Y", "Z", "Ux", "Uy", "Uz", "U", "X stress", "Y stress", "Z stress", "XY shear", "YZ shear", "XZ shear",
                                     "Maximum Principal", "Intermediate Principal", "Minimum Principal", "Von mises", "Tresca" }, Headers(form));
                Assert.Equal(new[] { "0", "1", "2", "3" }, rows.Select(r => r["Node"]));
                // rows[1] is the node at (1, 0, 0).
                Assert.Equal("1", rows[1]["X"]);
                Assert.Equal("0.5", rows[0]["Ux"]);
                Assert.Equal("30", rows[0]["Z stress"]);
                Assert.Equal("6", rows[0]["XZ shear"]);
                Assert.Equal("22", rows[0]["Tresca"]);
                Assert.Equal("Total rows: 4", Field<Label>(form, "totalRowLabel").Text);
            }
        }

        [Fact]
        public void ElementView_WithMaterial_ListsEachLocalNodeOfEachElement()
        {
            using (var form = Open(SolidMesh()))
            {
                Update(form, elementView: true, material: true);
                var rows = Rows(form);

                // The Material column appears only because the material check box was set.
                Assert.Equal(new[] { "Material", "Element", "LocalNode", "Node" }, Headers(form).Take(4));
                Assert.Equal(4, rows.Count);
                Assert.All(rows, r => Assert.Equal("Steel", r["Material"]));
                Assert.Equal(new[] { "0", "1", "2", "3" }, rows.Select(r => r["LocalNode"]));
                // Local node 2: Stress[2, c] = 200 + c, Principals[2] = (52, 0, -2), VonMises[2] = 3.
                Assert.Equal("200", rows[2]["X stress"]);
                // XZ shear is stress component 5, so local node 2 gives 200 + 5.
                Assert.Equal("205", rows[2]["XZ shear"]);
                Assert.Equal("3", rows[2]["Von mises"]);
                Assert.Equal("54", rows[2]["Tresca"]);
            }
        }

        [Fact]
        public void BeamMesh_NodeAndElementViews_ListBeamResults()
        {
            using (var form = Open(BeamMesh()))
            {
                var nodes = Rows(form);
                Assert.Equal(new[] { "Node", "X", "Y", "Z", "Ux", "Uy", "Uz", "U", "Rx", "Ry", "Rz" }, Headers(form));
                Assert.Equal("-0.5", nodes[1]["Uz"]);
                Assert.Equal("2", nodes[0]["Ry"]);

                Update(form, elementView: true);
                var rows = Rows(form);
                Assert.Equal(2, rows.Count);
                // The beam lists one row per end node, with AxialForce[0] and AxialForce[1].
                Assert.Equal(new[] { "1", "2" }, rows.Select(r => r["Axial Force"]));
                Assert.Equal("12", rows[1]["Twist Angle"]);
                // The single TorsionMoment value is repeated on both rows.
                Assert.Equal(new[] { "13", "13" }, rows.Select(r => r["Torsion Moment"]));
            }
        }

        [Fact]
        public void NodeReactions_ListsOnlyConstrainedNodes()
        {
            using (var form = Open(SolidMesh()))
            {
                Update(form, reactions: true);
                var rows = Rows(form);

                // Only node 0 has a reactions array, so only it is listed.
                Assert.Single(rows);
                Assert.Equal("0", rows[0]["Node"]);
                Assert.Equal(new[] { "7", "8", "9" }, new[] { rows[0]["Reaction X"], rows[0]["Reaction Y"], rows[0]["Reaction Z"] });
            }
        }

        [Fact]
        public void NodeReactions_WithNoConstrainedNode_ShowsNoRows()
        {
            using (var form = Open(SolidMesh(withReactions: false)))
            {
                Update(form, reactions: true);

                Assert.Empty(Field<ListView>(form, "itemsListView").Items);
                Assert.Equal("Total rows: 0", Field<Label>(form, "totalRowLabel").Text);
            }
        }

        [Fact]
        public void ExportToCsv_WritesHeadersAndShownRows()
        {
            // The GUID keeps this file from colliding with one left behind by another run.
            string path = Path.Combine(Path.GetTempPath(), "numeric-results-" + Guid.NewGuid().ToString("N") + ".csv");
            using (var form = Open(BeamMesh()))
            using (var answerDialogs = new Timer { Interval = 300 })
            {
                Update(form, elementView: true, material: true);
                // Answers the save dialog with the path, then closes the "Export Complete!" box;
                // after about 15 s any dialog still open is closed so the test fails, not hangs.
                int ticks = 0;
                // The tick runs inside the modal loops of the save dialog and the message box.
                // ticks counts dialogs seen across all ticks, not timer ticks.
                answerDialogs.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        if (++ticks > 50)
                        {
                            dialog.Close();
                            continue;
                        }
                        var controls = AllControls(dialog).ToList();
                        var save = controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                        // The dialog's editable (DropDown-style) combo box is taken as its
                        // file-name field.
                        var name = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (save != null && name != null)
                        {
                            name.Text = path;
                            save.PerformClick();
                        }
                        else
                            controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK")?.PerformClick();
                    }
                };
                answerDialogs.Start();
                Field<Button>(form, "csvButton").PerformClick();
            }

            // The file is read only after the using block has disposed the form and the timer.
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            // Each beam end is one row, in column order: the end's coordinates, its per-end
            // forces, the shared torsion moment of 13, then moments and twist.
            Assert.Equal(new[]
            {
                "Material,Element,LocalNode,Node,X,Y,Z,Axial Force,Shear Force V,Shear Force W,Torsion Moment,Bending Moment V,Bending Moment W,Twist Angle",
                "Alu,0,0,0,0,0,0,1,3,5,13,7,9,11",
                "Alu,0,1,1,2,0,0,2,4,6,13,8,10,12",
            }, lines);
        }

        /// <summary>
        /// Lists each control followed by all of its descendants, depth first.
        /// </summary>
        static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
    }
}
