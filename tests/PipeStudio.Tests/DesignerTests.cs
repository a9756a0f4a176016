/*
 * Runs each designer job through DesignerSession on the shared main window. Commands are armed
 * with ExeCMD, world points are clicked after the session turns them into pixels, and private
 * handlers and fields are reached by reflection. Results are read back from the floor's tree in
 * preorder, the model's entities and layers, the settings ini, the history file and the shared
 * RAM_Globale and RAM_Designer state. Because those singletons outlive a single test, tests first
 * set what they rely on, such as the current tree, the selected node or sensor links.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    /// <summary>The designer page's jobs, each run from the designer tab with the page's own events.</summary>
    public class DesignerTests
    {
        [Fact]
        public void ShowFloor_TagsEveryEntityWithItsNode()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            var len = s.Field<CheckBox>("cbLen");
            len.Checked = false;
            // Unticking and then ticking makes the change handler run even if the box was already
            // ticked.
            len.Checked = true;
            s.Page.StructToForm();

            var nodeIds = s.Nodes.Select(n => n.ID).ToList();
            // The distinct node IDs found in the entities' EntityData.
            var tagged = s.Model.Entities.Where(e => e.EntityData is Guid).Select(e => (Guid)e.EntityData).Distinct().ToList();
            // Checked both ways: each tag names an existing node, and each pipe and sensor node is
            // drawn with its tag.
            Assert.All(tagged, id => Assert.Contains(id, nodeIds));
            Assert.All(s.Nodes.Where(n => n is T_Pipe || n is T_SensorMachine), n => Assert.Contains(n.ID, tagged));
            // Pipe length labels ("_LEN" is on in the settings).
            Assert.Equal(3, s.Model.Viewports[0].Labels.Count(l => l.Text.Contains(" m")));
        }

        [Fact]
        public void Floors_AddSwitchRenameDelete()
        {
            var s = DesignerSession.Open();
            // The free index is where btnRoof's new floor lands, so the list grows to before + 1
            // items and the new floor is r_Floor[before].
            int before = RAM_Globale.Instance.Solution.Design.GET_Free_Floor_Index();
            s.Field<Button>("btnRoof").PerformClick();
            var items = s.Field<FlowLayoutPanel>("flpFloorList").Controls.OfType<cfFloorItem>().ToList();
            Assert.Equal(before + 1, items.Count);

            // The top item is the new floor; a click on it switches the page to it.
            typeof(cfFloorItem).GetMethod("switchToFloor_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(s.Field<FlowLayoutPanel>("flpFloorList").Controls.OfType<cfFloorItem>().First(), new object[] { null, EventArgs.Empty });
            Assert.Equal(before, ucDesigner.RAM_Designer.Instance.floor_index);
            s.Page.ExeCMD("_ADDSENSOR");
            s.Click(new Point3D(1, 1, 0));
            // The sensor lands on the new floor, as its only tree.
            Assert.Single(RAM_Globale.Instance.Solution.Design.r_Floor[before].r_Tree);

            var top = s.Field<FlowLayoutPanel>("flpFloorList").Controls.OfType<cfFloorItem>().First();
            // Setting the text alone renames the floor in the solution.
            PipeFunction.GET_AllControls(top).OfType<TextBox>().First().Text = "Roof";
            Assert.Equal("Roof", RAM_Globale.Instance.Solution.Design.r_Floor[before].i_label);

            PipeFunction.GET_AllControls(top).OfType<Button>().First(b => b.Name == "btnRemoveFloor").PerformClick();
            // The slot is left null rather than removed, and the list drops back to before items.
            Assert.Null(RAM_Globale.Instance.Solution.Design.r_Floor[before]);
            Assert.Equal(before, s.Field<FlowLayoutPanel>("flpFloorList").Controls.OfType<cfFloorItem>().Count());
        }

        [Fact]
        public void AddSensor_NewTreeLinkedToFreeRecord()
        {
            var s = DesignerSession.Open();
            // With every link cleared, the first sensor record is the free one the new tree must
            // take.
            foreach (R_Sensor r in RAM_Globale.Instance.Solution.Sensors) r.i_tree_id = Guid.Empty;
            s.Page.ExeCMD("_ADDSENSOR");
            s.Click(new Point3D(2, 1, 0));

            var sensor = Assert.IsType<T_SensorMachine>(Assert.Single(s.Floor.r_Tree).root);
            // The third argument is a number of decimal places, so X must round to 2.000.
            Assert.Equal(2, sensor.position.X, 3);
            Assert.Equal(sensor.ID, RAM_Globale.Instance.Solution.Sensors[0].i_tree_id);
            // The command disarms after one placement.
            Assert.Equal(PipeEnum.Actions.NONE, s.Model.currentAction);
        }

        [Fact]
        public void DrawPipes_ClicksMakeElbowChainAndTypedLengthSetsSegment()
        {
            var s = DesignerSession.Open();
            T_SensorMachine sensor = s.DrawRun();
            Assert.Equal(3, s.Pipes.Count);
            // The drawn run is 1 + 0.8 + 0.7 = 2.5 m. The sum is checked within 2.2 to 2.6, and
            // the run's two turns give at least two elbows.
            Assert.InRange(s.Pipes.Sum(p => p.GET_NODE_LENGTH(0)), 2.2, 2.6);
            Assert.True(s.Nodes.OfType<T_Elbow90>().Count() >= 2);

            // Go on from the run's end: a typed 150 (cm) and Enter make a 1.5 m segment.
            s.Page.ExeCMD("_ADDPIPE");
            // Taken before the click, so its end point is the one the run continues from.
            T_Pipe last = s.Pipes.Last();
            s.Click(last.out_position[0]);
            // East past the end's 0.6 m arrow: a move onto a newly hovered entity only shows its tip.
            s.Move(new Point3D(last.out_position[0].X + 0.8, last.out_position[0].Y, 0));
            // Each key goes through the private numInput_KeyPress handler, building the text 150.
            s.Key(Keys.D1); s.Key(Keys.D5); s.Key(Keys.D0);
            Assert.Equal("150", s.Page.inputDim.Text);
            // The length of the last pipe before Enter, to compare with the last pipe after it.
            double before = last.GET_NODE_LENGTH(0);
            s.Key(Keys.Enter);
            // Same direction: the last pipe is lengthened by the typed 1.5 m.
            Assert.Equal(before + 1.5, s.Pipes.Last().GET_NODE_LENGTH(0), 3);

            // Text in the box is no length: the run follows the mouse (0.9 m further).
            s.Page.inputDim.Text = "abc";
            T_Pipe end = s.Pipes.Last();
            before = end.GET_NODE_LENGTH(0);
            // A click 0.9 m east of the current end while the box holds text that is not a number.
            s.Click(new Point3D(end.out_position[0].X + 0.9, end.out_position[0].Y, 0));
            // Within a pixel (1 cm at this zoom): the click is a whole pixel.
            Assert.Equal(before + 0.9, s.Pipes.Last().GET_NODE_LENGTH(0), 0.01);
        }

        [Fact]
        public void InsertOnPipe_TeeHoleCapillaryFilterTrapCap()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            // A tee at 0.3 of the first pipe's length.
            s.InsertOn("_ADDT", s.Pipes[0], 0.3);
            // Each later insert goes on the pipe that is longest at that moment; the list is
            // re-read because an insert can split a pipe.
            s.InsertOn("_ADDFLEX", s.Pipes.OrderByDescending(p => p.GET_NODE_LENGTH(0)).First());
            s.InsertOn("_ADDHOLE", s.Pipes.OrderByDescending(p => p.GET_NODE_LENGTH(0)).First());
            s.InsertOn("_ADDFILTER", s.Pipes.OrderByDescending(p => p.GET_NODE_LENGTH(0)).First());
            s.InsertOn("_ADDTRAP", s.Pipes.OrderByDescending(p => p.GET_NODE_LENGTH(0)).First());
            // The cap goes on the last pipe with no next node, which is an open end.
            s.InsertOn("_ADDCAP", s.Pipes.Last(p => p.next[0] == null));

            var types = s.Nodes.Select(n => n.TYPE).ToList();
            // The flex insert is expected to yield both N_FLEX_PIPE and N_FLEX_CAP.
            foreach (var t in new[] { PipeEnum.NodeType.N_FITTING_T, PipeEnum.NodeType.N_MANUAL_HOLE, PipeEnum.NodeType.N_FILTER,
                                      PipeEnum.NodeType.N_TRAP, PipeEnum.NodeType.N_FLEX_PIPE, PipeEnum.NodeType.N_FLEX_CAP, PipeEnum.NodeType.N_END_CAP })
                Assert.Contains(t, types);
        }

        [Fact]
        public void AutoHoles_ByCountByDistanceAndCoverArea()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            T_Pipe first = s.Pipes[0];
            // No holes exist before this, so exactly three equally spaced holes are expected on
            // the first pipe.
            Assert.True(s.Model.AddHolesByCount(first, 3, HoleNumberLayout.EquallySpaced, HoleInsertType.Hole));
            Assert.Equal(3, s.Nodes.Count(n => n.TYPE == PipeEnum.NodeType.N_MANUAL_HOLE));
            // Holes every 0.3 m from the start of the last pipe add to the first three.
            Assert.True(s.Model.AddHolesByDistance(s.Pipes.Last(), 0.3, HoleDistanceAlign.Start, HoleInsertType.Hole));
            int holes = s.Nodes.Count(n => n.TYPE == PipeEnum.NodeType.N_MANUAL_HOLE);
            Assert.True(holes > 3);

            // Cover area from the pipe menu's submenu on the middle pipe: holes, then end caps on open ends.
            s.Model.selectedNode = s.Pipes[s.Pipes.Count / 2];
            var cover = s.Field<ToolStripMenuItem>("tsmiCoverArea");
            // Invoking OnDropDownItemClicked raises the item's DropDownItemClicked with the holes
            // entry, as choosing it in the submenu would.
            typeof(ToolStripMenuItem).GetMethod("OnDropDownItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(cover, new object[] { new ToolStripItemClickedEventArgs(s.Field<ToolStripMenuItem>("tsmiCoverAreaHoles")) });
            Assert.Contains(s.Nodes, n => n.TYPE == PipeEnum.NodeType.N_END_CAP);
        }

        [Fact]
        public void NodeMenus_DeleteMakeTeeInfoOrderRotate()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            // The last elbow in preorder, the one further along the run.
            T_Elbow90 elbow = s.Nodes.OfType<T_Elbow90>().Last();
            s.Model.selectedNode = elbow;
            ucDesigner.RAM_Designer.Instance.current_tree = s.Tree;
            // The menu command reads the selected node and the current tree set just above.
            s.Menu("cmbElbow", "_MAKET");
            Assert.Contains(s.Nodes, n => n.TYPE == PipeEnum.NodeType.N_FITTING_T);

            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            T_Hole hole = s.Nodes.OfType<T_Hole>().First();
            // Clears the armed hole command before the hole is selected for its menu.
            s.Model.NoAction();
            s.Model.selectedNode = hole;
            s.Menu("cmbHole", "_DELETE");
            Assert.DoesNotContain(s.Nodes, n => n.ID == hole.ID);

            T_SensorMachine sensor = (T_SensorMachine)s.Tree.root;
            s.Model.selectedNode = sensor;
            // The sensor is detached from its run before the rotate item is clicked; after one
            // rotation it must face WEST.
            sensor.next[0] = null; sensor.next[1] = null;
            var rotate = s.Field<ToolStripMenuItem>("toolStripMenuItem19");
            rotate.PerformClick();
            Assert.Equal(PipeEnum.Directions.WEST, sensor.s_direction);
        }

        [Fact]
        public void DisplayToggles_LayersFontAndSettings()
        {
            var s = DesignerSession.Open();
            var cbHole = s.Field<CheckBox>("cbHole");
            // Ticked and then unticked so the handler runs; unticking hides LAYER_HOLE and saves
            // HOLE as 0 in the settings ini.
            cbHole.Checked = true;
            cbHole.Checked = false;
            Assert.False(s.Model.Layers[PipeStatic.LAYER_HOLE].Visible);
            Assert.Equal("0", new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true).GetSetting("SETTINGS", "HOLE"));
            cbHole.Checked = true;
            Assert.True(s.Model.Layers[PipeStatic.LAYER_HOLE].Visible);

            var free = s.Field<CheckBox>("checkBox1");
            // This box works inverted: unticking it turns free_move on.
            free.Checked = false;
            Assert.True(s.Model.free_move);
            free.Checked = true;
            Assert.False(s.Model.free_move);

            var font = s.Field<MetroFramework.Controls.MetroTrackBar>("tbFontSize");
            font.Value = 14;
            // The Scroll handler is called directly after setting Value; it copies the value into
            // the shared font_size.
            s.Call("tbFontSize_Scroll", font, EventArgs.Empty);
            Assert.Equal(14, ucDesigner.RAM_Designer.Instance.font_size);
        }

        [Fact]
        public void UndoRedo_TakesLastEditBackAndBringsItAgain()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDT", s.Pipes[0]);
            Assert.Contains(s.Nodes, n => n.TYPE == PipeEnum.NodeType.N_FITTING_T);
            // After the edit, the history index equals the number of lines in the history file.
            int lines = File.ReadAllLines(PipeStatic.FILE_LOCAL_HISTORY).Length;
            Assert.Equal(lines, ucDesigner.RAM_Designer.Instance.h_index);

            // Back removes the tee and the pipe split it made, leaving the three pipes of the run.
            s.Page.Back();
            Assert.DoesNotContain(s.Nodes, n => n.TYPE == PipeEnum.NodeType.N_FITTING_T);
            Assert.Equal(3, s.Pipes.Count);
            s.Page.Forw();
            Assert.Contains(s.Nodes, n => n.TYPE == PipeEnum.NodeType.N_FITTING_T);
        }

        [Fact]
        public void Sketch_LineQuadCircleAndErase()
        {
            var s = DesignerSession.Open();
            // A line from (1,1) to (3,1), a quad from two corners and a circle placed with one
            // click.
            s.Page.ExeCMD("_ADDLINE");
            s.Click(new Point3D(1, 1, 0));
            s.Click(new Point3D(3, 1, 0));
            s.Page.ExeCMD("_ADDQUAD");
            s.Click(new Point3D(1, -1, 0));
            s.Click(new Point3D(2, -2, 0));
            s.Page.ExeCMD("_ADDCIRCLE");
            s.Click(new Point3D(-2, 0, 0));
            int shapes = s.Floor.i_2d_layer.Count;
            Assert.Contains(s.Floor.i_2d_layer, e => e is Line && ((Line)e).StartPoint.X == 1 && ((Line)e).EndPoint.X == 3);
            Assert.Contains(s.Floor.i_2d_layer, e => e is Circle);

            s.Page.ExeCMD("_ERASE");
            // (2,1) is the midpoint of that line, so the eraser click removes it.
            s.Click(new Point3D(2, 1, 0));
            Assert.True(s.Floor.i_2d_layer.Count < shapes);
            Assert.DoesNotContain(s.Floor.i_2d_layer, e => e is Line && ((Line)e).StartPoint.X == 1 && ((Line)e).EndPoint.X == 3);
        }

        [Fact]
        public void HoverTip_ShowsPipeLength()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            T_Pipe pipe = s.Pipes[0];
            // A move far from the run comes first, so the next move is a fresh hover onto the
            // pipe, which shows its tip.
            s.Move(new Point3D(-5, -5, 0));
            s.Move(DesignerSession.On(pipe));
            string tip = s.Field<ToolTip>("tip").GetToolTip(s.Model);
            // The length is formatted with N2, two decimals in the current culture, after the
            // localized _Lunghezza label.
            Assert.Contains(PipeFunction.GET_String("_Lunghezza") + ": " + pipe.GET_NODE_LENGTH(0).ToString("N2"), tip);
        }

        [Fact]
        public void BillingTreeAndWarnings_FollowTheDrawing()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            var tree = s.Field<TreeView>("billingTree");
            Assert.Equal(s.Tree.root.LABEL, tree.Nodes[0].Text);
            // Every tree node, nested ones included, stands for one node of the drawing.
            Assert.Equal(s.Nodes.Count, CountNodes(tree.Nodes));

            // A run longer than any class allows, with holes on it, raises warnings in the panel.
            s.Page.ExeCMD("_ADDPIPE");
            T_Pipe last = s.Pipes.Last();
            s.Click(last.out_position[0]);
            s.Move(new Point3D(last.out_position[0].X + 1, last.out_position[0].Y, 0));
            // 99900 typed in centimetres is 999 m of pipe.
            s.Page.inputDim.Text = "99900";
            s.Key(Keys.Enter);
            s.Model.AddHolesByCount(s.Pipes.Last(), 2, HoleNumberLayout.EquallySpaced, HoleInsertType.Hole);
            Assert.NotEmpty(s.Model.DesignerWarnings);
            // One panel control per warning.
            Assert.Equal(s.Model.DesignerWarnings.Count, s.Field<FlowLayoutPanel>("flpWarning").Controls.Count);
        }

        /// <summary>
        /// Each node counts itself plus all its descendants.
        /// </summary>
        static int CountNodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().Sum(n => 1 + CountNodes(n.Nodes));
    }
}
