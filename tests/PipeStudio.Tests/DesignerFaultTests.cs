/*
 * Checks designer behaviours through DesignerSession on the shared main window. Most tests draw
 * the standard run from a sensor, arm an insert command on one of its pipes, and then check the
 * drawn entities, which context menu opens and where, the model's armed action and moved node, or
 * a tree computation. Menus and handlers are driven as the page would fire them, partly through
 * reflection on private members. Shared singletons such as RAM_Globale and RAM_Designer are set
 * directly where a test depends on them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    /// <summary>Designer faults, each on the path where it showed.</summary>
    public class DesignerFaultTests
    {
        [Fact]
        public void HoleJoint_IsDrawnOnTheHoleLayer()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            T_Hole hole = s.Nodes.OfType<T_Hole>().Single();
            // The hole is matched to its joint through EntityData, which carries the node's ID.
            Assert.Contains(s.Model.Entities, e => e is Joint && e.LayerName == PipeStatic.LAYER_HOLE && (Guid)e.EntityData == hole.ID);
        }

        [Fact]
        public void RightClickOnHole_OpensOnlyTheHoleMenu()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            s.Model.NoAction();
            T_Hole hole = s.Nodes.OfType<T_Hole>().Single();
            s.Click(hole.position, MouseButtons.Right);
            Assert.True(s.Page.cmbHole.Visible);
            Assert.False(s.Page.cbmSensor.Visible);
            // Closed so the menu does not stay open on the shared form into the next test.
            s.Page.cmbHole.Close();
        }

        [Fact]
        public void FirstStart_LayoutUnticked_PipeMenuOpens()
        {
            var s = DesignerSession.Open();
            Assert.False(s.Field<CheckBox>("cbLayout").Checked);
            s.DrawRun();
            s.Click(DesignerSession.On(s.Pipes[0]), MouseButtons.Right);
            Assert.True(s.Page.cmbPipe.Visible);
            s.Page.cmbPipe.Close();
        }

        [Fact]
        public void NodeAndEmptyMenus_OpenAtTheClick_LeftPanelShownOrHidden()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            s.Model.NoAction();
            Point3D hole = s.Nodes.OfType<T_Hole>().Single().position;
            s.Click(hole, MouseButtons.Right);
            // The menu's top-left corner must equal the clicked pixel in screen coordinates; Pixel
            // already flips Y against the model height.
            Assert.Equal(s.Model.PointToScreen(s.Pixel(hole)), s.Page.cmbHole.Bounds.Location);
            s.Page.cmbHole.Close();

            var menu = s.Field<Button>("btnMenu");
            // Toggles the left panel; the second click at the end toggles it back.
            menu.PerformClick();
            // South-east of the origin and away from the run, which goes east and north.
            var empty = new Point3D(2, -2, 0);
            s.Click(empty, MouseButtons.Right);
            Assert.Equal(s.Model.PointToScreen(s.Pixel(empty)), s.Page.cmbEmpty.Bounds.Location);
            s.Page.cmbEmpty.Close();
            menu.PerformClick();
        }

        [Fact]
        public void MenuItemOpeningADialog_ClosesTheMenuFirst()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDHOLE", s.Pipes[0]);
            s.Model.NoAction();
            s.Click(s.Nodes.OfType<T_Hole>().Single().position, MouseButtons.Right);
            ContextMenuStrip menu = s.Page.cmbHole;
            Rectangle info = menu.Items.Cast<ToolStripItem>().First(i => (i.Tag as string) == "_INFO").Bounds;
            var at = new MouseEventArgs(MouseButtons.Left, 1, info.X + 5, info.Y + 5, 0);
            // Set from menu.Visible when FormDialogInfo shows. The non-short-circuit | makes sure
            // btnOk is pressed even if the menu was already hidden. Because Click returns true,
            // that form counts as answered, while other forms are offered again.
            bool shownOverTheDialog = true;
            // The item is chosen as the menu gets it: the pointer moves onto it, the button is released.
            using (new Dialogs(f => f is FormDialogInfo && (shownOverTheDialog = menu.Visible) | Dialogs.Click(f, "btnOk")))
                foreach (string handler in new[] { "OnMouseMove", "OnMouseUp" })
                    typeof(ToolStrip).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { at });
            Assert.False(shownOverTheDialog);
            Assert.False(menu.Visible);
        }

        [Fact]
        public void MoveFilter_IsArmedAndPlacesTheFilterAgain()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDFILTER", s.Pipes[0]);
            s.Model.NoAction();
            T_PipeNode filter = s.Nodes.Single(n => n.TYPE == PipeEnum.NodeType.N_FILTER);
            // Set by hand before the menu command, which acts on the selected node in the current
            // tree.
            s.Model.selectedNode = filter;
            ucDesigner.RAM_Designer.Instance.current_tree = s.Tree;
            s.Menu("cmbFilter", "_MOVE");
            Assert.Equal(PipeEnum.Actions.ADD_FILTER, s.Model.currentAction);
            Assert.Same(filter, s.Model.movedNode);

            T_Pipe target = s.Pipes.Last();
            s.Move(target.out_position[0]);
            s.InsertOn("_ADDFILTER", target);
            T_PipeNode moved = s.Nodes.Single(n => n.TYPE == PipeEnum.NodeType.N_FILTER);
            // Single() holds, so the filter was moved rather than copied, and the re-placed node
            // carries a new ID.
            Assert.NotEqual(filter.ID, moved.ID);
            Assert.Equal(PipeEnum.Actions.NONE, s.Model.currentAction);
        }

        [Fact]
        public void CalcNodeOfTeeWithAnEmptyBranch_CountsTheLineAbove()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            s.InsertOn("_ADDT", s.Pipes[1]);
            T_FittingT tee = s.Nodes.OfType<T_FittingT>().Single();
            Assert.Contains(null, tee.next);
            // A global flag set before the calculation; it is not reset here.
            RAM_Globale.Instance.i_flex_cheat = true;
            C_PipeCalcNode calc = s.Tree.GET_C_NodeFromT_Node(tee);
            // The tee sits midway along the 0.8 m north pipe, so the line above it is about 1 m
            // plus 0.4 m, more than the first pipe alone.
            Assert.True(calc.ls_distanze.Sum() > 1.0);
        }

        [Fact]
        public void TeeNearAPipeEnd_KeepsTheRunBeyondIt()
        {
            var s = DesignerSession.Open();
            s.DrawRun();
            int pipes = s.Pipes.Count;
            // At 0.95 of the first pipe, the tee lands on that pipe's end point and no short
            // remainder pipe is added.
            s.InsertOn("_ADDT", s.Pipes[0], 0.95);
            Assert.Equal(s.Pipes[0].out_position[0], s.Nodes.OfType<T_FittingT>().Single().position);
            Assert.Equal(pipes, s.Pipes.Count);
        }

        [Fact]
        public void DesignerTabShownTwice_AddsOneUpdateHandler()
        {
            var s = DesignerSession.Open();
            ucImpianto plant = PipeFunction.GET_AllControls(FormMain.Instance).OfType<ucImpianto>().Single();
            plant.SwitchToPanel(PipeEnum.UserControl.ucImpianto);
            plant.SwitchToPanel(PipeEnum.UserControl.ucDesigner);
            plant.SwitchToPanel(PipeEnum.UserControl.ucDesigner);
            // The private delegate field, read by reflection; its invocation list counts the
            // subscribers.
            var handlers = (Delegate)typeof(ucDesigner).GetField("AggiornaInterfacciaDesigner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s.Page);
            // The empty default delegate and the plant page's one handler.
            Assert.Equal(2, handlers.GetInvocationList().Length);
        }
    }
}
