/*
 * Shows the results of a finite-element mesh as a table, one row per vertex in node mode or one
 * row per element corner in element mode. The constructor classifies the mesh once by its first
 * element, and that type picks which result fields are read and how the stored result objects are
 * cast. FillListView walks vertices or element connections and passes each one to FillVertexValue,
 * which appends cells through AddItem; AddItem creates each column the first time its caption is
 * used. The checkboxes and radio buttons only take effect when the Update button rebuilds the
 * table, and the CSV export writes whatever the table holds at that moment.
 */
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Fem;
using devDept.Geometry;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace devDept.CustomControls
{
    public partial class NumericResultsForm : Form
    {
        /// <summary>
        /// Mesh passed to the constructor; every rebuild reads its vertices and elements again.
        /// </summary>
        FemMesh _femMesh;
        /// <summary>
        /// Rows are collected here and added to the list view in one AddRange call at the end of
        /// each fill.
        /// </summary>
        List<ListViewItem> _items;
        /// <summary>
        /// Fixed at construction; every later switch in FillVertexValue branches on this value, not
        /// on the type of each object.
        /// </summary>
        FemElementsType _elementsType;

        ListView itemsListView;
        TableLayoutPanel mainTableLayoutPanel;
        Panel topPanel;
        RadioButton nodeRadioBtn;
        RadioButton elementRadioBtn;
        Button updateButton;

        CheckBox nodeCoordCheckBox;
        Panel viewTypePanel;
        CheckBox materialCheckBox;
        Panel bottomPanel;
        Button closeButton;
        Button csvButton;
        Label totalRowLabel;
        CheckBox nodeReactionsCheckBox;

        /// <summary>
        /// Defines FEM elements type
        /// </summary>
        public enum FemElementsType
        {
            /// <summary>
            /// Used when the mesh is null or its first element matches none of the tested types;
            /// the constructor then leaves the table empty.
            /// </summary>
            None,
            Beam2D,
            Beam3D,
            Element2D,
            Element3D,
        }

        /// <summary>
        /// Creates the form for the given mesh
        /// </summary>
        public NumericResultsForm(FemMesh femMesh)
        {
            // The controls must exist before the list view is configured or filled below.
            InitializeComponent();

            _femMesh = femMesh;
            _elementsType = GetFemElementsType(_femMesh);

            // With a null mesh or an unrecognised element type the form still opens, but with no
            // columns or rows.
            if (_femMesh != null && _elementsType != FemElementsType.None)
            {
                InitializeListView();
                FillListView();
            }
        }

        /// <summary>
        /// Gets results type acording to results in mesh.
        /// </summary>
        /// <param name="femMesh">FemMesh which results are possessed</param>
        /// <returns>Results type contained in analysis</returns>
        internal static FemElementsType GetFemElementsType(FemMesh femMesh)
        {
            // Only the first element is inspected, so the whole mesh is treated as having that one
            // type.
            if (femMesh == null)
                return FemElementsType.None;
            // The tests run in order and the first match wins, so an element that passes more than
            // one test gets the earliest matching type.
            if (femMesh.Elements[0] is Beam2D)
                return FemElementsType.Beam2D;
            if (femMesh.Elements[0] is Beam)
                return FemElementsType.Beam3D;
            if (femMesh.Elements[0] is Element2D)
                return FemElementsType.Element2D;
            if (femMesh.Elements[0] is Element3D)
                return FemElementsType.Element3D;
            return FemElementsType.None;
        }

        /// <summary>
        /// Initializes ListView by setting some properties and listWiewSorter.
        /// </summary>
        void InitializeListView()
        {
            itemsListView.View = View.Details;
            itemsListView.AllowColumnReorder = true;
            itemsListView.FullRowSelect = true;
            itemsListView.GridLines = true;
            // The sorter is attached once here; every rebuild reuses it.
            itemsListView.ListViewItemSorter = new ListViewColumnSorter();
            itemsListView.Sorting = SortOrder.Ascending;
        }

        /// <summary>
        /// Cleans and fills ListView with results requests
        /// </summary>
        void FillListView()
        {
            // Columns are cleared as well as rows, because each mode and checkbox setting produces
            // its own set of columns.
            itemsListView.Items.Clear();
            itemsListView.Columns.Clear();
            _items = new List<ListViewItem>();

            if (nodeRadioBtn.Checked)
            {
                // In node mode the vertex itself is passed as the object holding the results, so
                // it is later cast to NodeBeam or Node according to the element type.
                for (int i = 0; i < _femMesh.Vertices.Length; i++)
                {
                    var vertex = _femMesh.Vertices[i];
                    FillVertexValue(vertex, i, 0, vertex);
                }
            }
            else
            {
                // Element mode yields one row per element per connected node; for example, 3
                // elements with 4 connections each give 12 rows.
                for (int i = 0; i < _femMesh.Elements.Length; i++)
                {
                    var element = _femMesh.Elements[i];
                    for (int j = 0; j < element.Connection.Length; j++)
                    {
                        var vertexIndex = element.Connection[j];
                        var vertex = _femMesh.Vertices[vertexIndex];

                        // Every later cell for this element corner is appended to this item as a
                        // subitem.
                        ListViewItem element_mainItem;

                        // When Material is checked its description becomes the row's first cell,
                        // so the Material column comes first and the element index moves to the
                        // second column.
                        if (materialCheckBox.Checked)
                        {
                            element_mainItem = AddItem("Material", element.Material.Description);
                            AddItem("Element", i.ToString(CultureInfo.InvariantCulture), element_mainItem);
                        }
                        else
                        {
                            element_mainItem = AddItem("Element", i.ToString(CultureInfo.InvariantCulture));
                        }

                        // The position within the element's connection array; FillVertexValue
                        // receives it as localIndex and uses it to index the per-node result
                        // arrays.
                        AddItem("LocalNode", j.ToString(CultureInfo.InvariantCulture), element_mainItem);

                        // Here the element, not the vertex, is passed as the result holder, and
                        // the global vertex index is shown in the Node column.
                        FillVertexValue(vertex, vertexIndex, j, element, element_mainItem);
                    }
                }
            }

            itemsListView.Items.AddRange(_items.ToArray());
            // A width of -2 sizes the last column to its header or to the remaining space. With
            // no rows there may be no column at all.
            if (itemsListView.Columns.Count > 0)
                itemsListView.Columns[itemsListView.Columns.Count - 1].Width = -2;

            // Counts rows actually added, which can be fewer than vertices when the reactions
            // filter skips nodes.
            totalRowLabel.Text = "Total rows: " + itemsListView.Items.Count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Add to list view requested vertex values.
        /// </summary>
        /// <param name="vertex">Current vertex</param>
        /// <param name="vertexIndex">Vertex index</param>
        /// <param name="localIndex">Local index</param>
        /// <param name="baseObject">Object that hold result in Element, NodeBeam or Node</param>
        /// <param name="mainItem">Main ListView item</param>
        void FillVertexValue(Point3D vertex, int vertexIndex, int localIndex, object baseObject, ListViewItem mainItem = null)
        {
            // With reactions requested, a node whose Reactions array is null is skipped entirely:
            // the return comes before any item is created, so no empty row appears. The default
            // case also returns, so nothing is shown for an unknown type.
            if (nodeReactionsCheckBox.Checked)
            {
                switch (_elementsType)
                {
                    case FemElementsType.Beam2D:
                    case FemElementsType.Beam3D:
                        NodeBeam nBeam = (NodeBeam)baseObject;
                        if (nBeam.Reactions == null)
                            return;
                        break;

                    case FemElementsType.Element2D:
                    case FemElementsType.Element3D:
                        Node n = (Node)baseObject;
                        if (n.Reactions == null)
                            return;
                        break;

                    default:
                        return;
                }
            }

            // A null mainItem means node mode, where the Node value starts a new row; in element
            // mode the row already exists and the Node value is appended to it.
            var vertex_mainItem = mainItem;

            if (vertex_mainItem == null)
                vertex_mainItem = AddItem("Node", vertexIndex.ToString(CultureInfo.InvariantCulture));
            else
                AddItem("Node", vertexIndex.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

            if (nodeCoordCheckBox.Checked)
            {
                // Invariant culture always writes a period as the decimal separator, so numbers
                // never contain commas that would split cells in the CSV export.
                AddItem("X", vertex.X.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                AddItem("Y", vertex.Y.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                AddItem("Z", vertex.Z.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
            }

            if (nodeRadioBtn.Checked)
            {
                switch (_elementsType)
                {
                    case FemElementsType.Beam2D:
                    case FemElementsType.Beam3D:
                        NodeBeam nodeBeam1 = (NodeBeam)baseObject;
                        AddItem("Ux", nodeBeam1.Ux.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Uy", nodeBeam1.Uy.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        if (_elementsType == FemElementsType.Beam3D)
                            AddItem("Uz", nodeBeam1.Uz.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        // Reactions replace the displacement-magnitude and rotation columns rather
                        // than adding to them, so the two checkbox states produce different column
                        // sets.
                        if (nodeReactionsCheckBox.Checked)
                        {
                            AddItem("Reaction X", nodeBeam1.Reactions[0].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("Reaction Y", nodeBeam1.Reactions[1].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            // A 2D beam stores three reaction values, the third being the moment
                            // about Z; a 3D beam stores six, three forces followed by three
                            // moments.
                            if (_elementsType == FemElementsType.Beam2D)
                            {
                                AddItem("Moment about Z", nodeBeam1.Reactions[2].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            }
                            else
                            {
                                AddItem("Reaction Z", nodeBeam1.Reactions[2].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                                AddItem("Moment about X", nodeBeam1.Reactions[3].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                                AddItem("Moment about Y", nodeBeam1.Reactions[4].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                                AddItem("Moment about Z", nodeBeam1.Reactions[5].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            }
                        }
                        else
                        {
                            // Without reactions, 2D beams show only Rz, while 3D beams show Rx, Ry
                            // and Rz.
                            AddItem("U", nodeBeam1.U.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            if (_elementsType == FemElementsType.Beam3D)
                            {
                                AddItem("Rx", nodeBeam1.Rx.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                                AddItem("Ry", nodeBeam1.Ry.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            }

                            AddItem("Rz", nodeBeam1.Rz.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        }
                        break;

                    case FemElementsType.Element2D:
                    case FemElementsType.Element3D:
                        Node node = (Node)baseObject;
                        AddItem("Ux", node.Ux.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Uy", node.Uy.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        if (_elementsType == FemElementsType.Element3D)
                            AddItem("Uz", node.Uz.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        // Solid and planar element nodes report forces only, two in 2D and three
                        // in 3D, with no moments.
                        if (nodeReactionsCheckBox.Checked)
                        {
                            AddItem("Reaction X", node.Reactions[0].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("Reaction Y", node.Reactions[1].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            if (_elementsType == FemElementsType.Element3D)
                                AddItem("Reaction Z", node.Reactions[2].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        }
                        else
                        {
                            // Columns are skipped for 2D, so the same caption can sit at a
                            // different column position depending on the element type.
                            AddItem("U", node.U.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("X stress", node.Sx.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("Y stress", node.Sy.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            if (_elementsType == FemElementsType.Element3D)
                                AddItem("Z stress", node.Sz.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            AddItem("XY shear", node.Txy.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            if (_elementsType == FemElementsType.Element3D)
                            {
                                AddItem("YZ shear", node.Tyz.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                                AddItem("XZ shear", node.Txz.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            }

                            AddItem("Maximum Principal", node.P1.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("Intermediate Principal", node.P2.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            if (_elementsType == FemElementsType.Element3D)
                                AddItem("Minimum Principal", node.P3.ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                            AddItem("Von mises", node.VonMises.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("Tresca", node.Tresca.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        }
                        break;
                }
            }
            else
            {
                // Element mode reads per-corner arrays indexed by localIndex, the node's position
                // in the element's connection array.
                switch (_elementsType)
                {
                    case FemElementsType.Beam2D:
                        Beam2D beam2D = (Beam2D)baseObject;
                        AddItem("Axial Force", beam2D.AxialForce[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Shear Force V", beam2D.ShearForce[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Bending Moment W", beam2D.BendingMoment[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        break;

                    case FemElementsType.Beam3D:
                        Beam beam3d = (Beam)baseObject;
                        AddItem("Axial Force", beam3d.AxialForce[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Shear Force V", beam3d.ShearForceV[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Shear Force W", beam3d.ShearForceW[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        // TorsionMoment is formatted as a whole, without localIndex, unlike the
                        // other beam quantities here.
                        AddItem("Torsion Moment", beam3d.TorsionMoment.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Bending Moment V", beam3d.BendingMomentV[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Bending Moment W", beam3d.BendingMomentW[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Twist Angle", beam3d.TwistAngle[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        break;

                    case FemElementsType.Element2D:
                    case FemElementsType.Element3D:
                        Element element = (Element)baseObject;
                        // The stress array's second index runs 0 to 5 as X, Y, Z, XY, YZ, XZ; for
                        // 2D elements indices 2, 4 and 5 are not read.
                        AddItem("X stress", element.Stress[localIndex, 0].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Y stress", element.Stress[localIndex, 1].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        if (_elementsType == FemElementsType.Element3D)
                            AddItem("Z stress", element.Stress[localIndex, 2].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        AddItem("XY shear", element.Stress[localIndex, 3].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        if (_elementsType == FemElementsType.Element3D)
                        {
                            AddItem("YZ shear", element.Stress[localIndex, 4].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                            AddItem("XZ shear", element.Stress[localIndex, 5].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        }

                        AddItem("Maximum Principal", element.Principals[localIndex, 0].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        AddItem("Intermediate Principal", element.Principals[localIndex, 1].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        if (_elementsType == FemElementsType.Element3D)
                            AddItem("Minimum Principal", element.Principals[localIndex, 2].ToString(CultureInfo.InvariantCulture), vertex_mainItem);

                        AddItem("Von mises", element.VonMises[localIndex].ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        // Tresca is computed here as the first principal minus the one at index 2,
                        // the same formula for 2D and 3D elements, whereas node mode reads a
                        // stored Tresca value.
                        double tresca = element.Principals[localIndex, 0] - element.Principals[localIndex, 2];
                        AddItem("Tresca", tresca.ToString(CultureInfo.InvariantCulture), vertex_mainItem);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds new column to listView if it isn't already added.
        /// </summary>
        /// <param name="caption">The column's header text</param>
        void AddColumn(string caption)
        {
            // The caption doubles as the column key, so a repeated caption reuses the existing
            // column instead of adding a second one.
            if (!itemsListView.Columns.ContainsKey(caption))
                itemsListView.Columns.Add(caption, caption, 100, HorizontalAlignment.Left, 0);
        }

        /// <summary>
        /// Integrates added item to ListView
        /// </summary>
        /// <param name="columnCaption">Column caption</param>
        /// <param name="value">Row item value</param>
        /// <param name="mainItem">Item that hold value if present</param>
        /// <returns>Added or holding item</returns>
        ListViewItem AddItem(string columnCaption, string value, ListViewItem mainItem = null)
        {
            // Columns appear in the order their captions are first used, and subitems fill columns
            // by position, so every row must add its cells in the same order for the values to
            // line up under the right headers.
            AddColumn(columnCaption);

            if (mainItem == null)
            {
                // A new row's text fills the first column, which is why the first AddItem call for
                // each row must pass a null mainItem.
                mainItem = new ListViewItem(value, 0);
                _items.Add(mainItem);
            }
            else
            {
                mainItem.SubItems.Add(value);
            }

            return mainItem;
        }

        /// <summary>
        /// Updates CheckBoxes states when if Node/Element RadioButton is switched
        /// </summary>
        void viewType_CheckedChanged(object sender, EventArgs e)
        {
            // This handler is attached only to the node button, but it runs on both switches
            // because checking one radio button in the panel unchecks the other.
            bool temp = !nodeRadioBtn.Checked;

            // Material is available only in element mode and reactions only in node mode; a
            // disabled box is also unchecked so that a hidden setting cannot affect the next fill.
            materialCheckBox.Enabled = temp;

            if (!temp)
                materialCheckBox.Checked = false;

            nodeReactionsCheckBox.Enabled = nodeRadioBtn.Checked;

            if (!nodeReactionsCheckBox.Enabled)
                nodeReactionsCheckBox.Checked = false;
        }

        /// <summary>
        /// Refresh listView
        /// </summary>
        void updateButton_Click(object sender, EventArgs e)
        {
            // Changes to the checkboxes or radio buttons take effect only here; nothing refills
            // the table when they change.
            FillListView();
        }

        /// <summary>
        /// Close form
        /// </summary>
        void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Export displayed information to csv file
        /// </summary>
        void csvButton_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            {
                saveFileDialog.Title = "Choose file to save to";
                saveFileDialog.FileName = "";
                saveFileDialog.Filter = "CSV (*.csv)|*.csv";
                saveFileDialog.FilterIndex = 0;
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Headers come from the Columns collection, whose order is not changed when the
                // user drags columns, so the file keeps the order in which the columns were
                // created.
                var headers = itemsListView.Columns.OfType<ColumnHeader>().Select(header => header.Text.Trim()).ToArray();
                // A row's first subitem is the item's own text, so each line starts with the value
                // in the first column.
                var rows = itemsListView.Items.OfType<ListViewItem>()
                    .Select(lvi => lvi.SubItems.OfType<ListViewItem.ListViewSubItem>().Select(si => si.Text).ToArray()).ToArray();

                using (var stream = File.Open(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                {
                    TextWriter tw = new StreamWriter(stream, Encoding.ASCII);

                    tw.WriteLine(String.Join(",", headers));
                    foreach (string[] line in rows)
                    {
                        tw.WriteLine(String.Join(",", line));
                    }

                    // Closing the writer flushes its buffered text before the using block disposes
                    // the stream.
                    tw.Close();
                }

                MessageBox.Show("Export Complete!");
            }
        }
    }
}
