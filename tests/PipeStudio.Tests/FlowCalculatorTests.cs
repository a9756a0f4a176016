/*
 * Drives FormCalcolo on the CalcPlant plant the way a user would. Open builds the plant, shows the
 * form and pumps until the hole list is filled. Calc selects a mode by its enum name, clicks
 * btnCalc and pumps until the worker is idle and the main panel is enabled. Results are read
 * through RAM_Calcolo.Instance.current_Tree, so Tree always returns what the latest run left
 * there. The tests cover the rpm effect and both result views, table edits feeding the next run,
 * save and restore on the sensor, and the plant page's temperature button.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PipeStudio;
using Xunit;
using static PipeStudio.PipeEnum;

namespace PipeStudio.Tests
{
    /// <summary>The flow calculator (FormCalcolo over PipeCalculator) on the plant of CalcPlant, opened as the sensor page opens it.</summary>
    public class FlowCalculatorTests
    {
        static FlowCalculatorTests() => TestHost.Prepare();

        private static FormCalcolo Open(out R_Sensor sensor)
        {
            PipeFunction.CreateWorkingFolders();
            sensor = CalcPlant.Build();
            var form = new FormCalcolo(sensor);
            form.Show();
            CalcPlant.Pump(() => form.canUpdate && CalcPlant.Find<FlowLayoutPanel>(form, "flpHoleList1").Controls.Count > 0, 20);
            return form;
        }

        /// <summary>
        /// Re-read on each access, so it follows whatever tree the last run set.
        /// </summary>
        private static T_PipeTree Tree => RAM_Calcolo.Instance.current_Tree;

        /// <summary>
        /// cbAction's values are the CalcType names as strings, so the mode is selected by
        /// mode.ToString().
        /// </summary>
        private static void Calc(FormCalcolo form, CalcType mode)
        {
            CalcPlant.Find<ComboBox>(form, "cbAction").SelectedValue = mode.ToString();
            CalcPlant.Find<Button>(form, "btnCalc").PerformClick();
            CalcPlant.Pump(() => !form.m_oWorker.IsBusy && CalcPlant.Find<Panel>(form, "pnlMain").Enabled);
        }

        /// <summary>
        /// The curve values are rpm numbers as strings; assertion 260 reads "3500" back.
        /// </summary>
        private static void Rpm(FormCalcolo form, int rpm) => CalcPlant.Find<ComboBox>(form, "cbCurve").SelectedValue = rpm.ToString();

        [Fact]
        public void EachMode_GivesFiniteResultsInBothViews_AndMoreRpmMoreFlow()
        {
            FormCalcolo form = Open(out R_Sensor sensor);
            Rpm(form, 2500);
            Calc(form, CalcType.Standard);
            double low = Tree.i_total_flow.Sum();
            Rpm(form, 3500);
            Calc(form, CalcType.Standard);
            Assert.Equal(1, sensor.i_calc_status);
            // Raising the rpm from 2500 to 3500 must raise the summed flow by more than 20%. For
            // example, a low of 10 needs a new sum above 12.
            Assert.True(Tree.i_total_flow.Sum() > low * 1.2, low + " -> " + Tree.i_total_flow.Sum());
            Assert.Equal("3500", CalcPlant.Find<ComboBox>(form, "cbCurve").SelectedValue);

            foreach (CalcType mode in new[] { CalcType.Flow, CalcType.Speed })
            {
                Calc(form, mode);
                // Flow and Speed runs may finish with status 1 or 2.
                Assert.True(sensor.i_calc_status == 1 || sensor.i_calc_status == 2);
                Assert.All(Tree.GET_Hole_Preorder_List(), h => Assert.True(h.r_flow > 0 && h.r_time > 0 && !double.IsInfinity(h.r_velocita)));
                // Every hole must have positive flow and time and a finite velocity, and the
                // largest tree time must stay under 120.
                Assert.True(Tree.i_max_time.Max() < 120);
            }
            // icon view: one item per hole; table view: one row per hole
            Assert.Equal(4, CalcPlant.Find<FlowLayoutPanel>(form, "flpHoleList1").Controls.OfType<cfHoleItem>().Count());
            Assert.Equal(6, CalcPlant.Find<FlowLayoutPanel>(form, "flpHoleList2").Controls.OfType<cfHoleItem>().Count());
            // btnView toggles between the icon and the table views; the second click at 275
            // switches back.
            CalcPlant.Find<Button>(form, "btnView").PerformClick();
            Assert.Equal(4, CalcPlant.Find<DataGridView>(form, "dgResults1").Rows.Count);
            Assert.Equal(6, CalcPlant.Find<DataGridView>(form, "dgResults2").Rows.Count);
            CalcPlant.Find<Button>(form, "btnView").PerformClick();
            using (CalcPlant.Answer("btn2")) form.Close();
        }

        [Fact]
        public void EditedHoleInTable_IsUsedByTheNextRun_AndSizeOffTheListIsRefused()
        {
            FormCalcolo form = Open(out R_Sensor sensor);
            Calc(form, CalcType.Standard);
            // The first hole in preorder under the root's first branch.
            T_Hole first = Tree.GET_Hole_Preorder_List(Tree.root.next[0], true).First();
            double before = first.r_flow;
            CalcPlant.Find<Button>(form, "btnView").PerformClick();
            DataGridView grid = CalcPlant.Find<DataGridView>(form, "dgResults1");
            Edit(grid, "LABEL", "H1");
            Edit(grid, "DIA", "5.2");
            // 5.2 is not one of the offered sizes, so the edit is refused and r_dia stays 3.
            Assert.Equal(3, first.r_dia);
            Edit(grid, "DIA", "5");
            Calc(form, CalcType.Standard);
            Assert.Equal("H1", first.LABEL);
            Assert.Equal(5, first.r_dia);
            // Growing the hole from 3 to 5 must raise its flow by more than half. For example, a
            // before of 2 needs more than 3.
            Assert.True(first.r_flow > before * 1.5, before + " -> " + first.r_flow);
            using (CalcPlant.Answer("btn2")) form.Close();
        }

        private static void Edit(DataGridView grid, string column, string value)
        {
            // Selects the cell and commits the typed text through the grid's normal edit path, as
            // the user's typing would.
            grid.CurrentCell = grid[column, 0];
            grid.BeginEdit(true);
            grid.EditingControl.Text = value;
            grid.EndEdit();
        }

        [Fact]
        public void Save_PutsResultsIntoSensor_AndNoOnCloseRestoresThem()
        {
            FormCalcolo form = Open(out R_Sensor sensor);
            var dia = CalcPlant.Find<NumericUpDown>(form, "nudDia");
            dia.Value = 40;
            // After the 40, the sensor still holds 30.
            Assert.Equal(30, sensor.i_current_DIA);
            dia.Value = 25;
            Rpm(form, 3000);
            Calc(form, CalcType.Standard);
            // btn1 answers the save question, which writes the results into the sensor.
            using (CalcPlant.Answer("btn1")) CalcPlant.Find<Button>(form, "btnSave").PerformClick();

            Assert.Equal(3000, sensor.s_currentRPM);
            Assert.Equal(25, sensor.i_current_DIA);
            Assert.Equal(1, sensor.i_calc_status);
            for (int d = 0; d < 2; d++)
            {
                // The nominal flow is stored as the total flow times 100, converted by
                // Convert.ToInt32. For example, 2.5 becomes 250.
                Assert.Equal(Convert.ToInt32(Tree.i_total_flow[d] * 100), sensor.i_detectors[d].s_nomFlow);
                Assert.Equal(Tree.i_sens[d], sensor.i_detectors[d].s_mdetector);
                Assert.True(sensor.i_detectors[d].s_enabled);
            }
            // a later change not saved is undone when the closing question is answered No
            Rpm(form, 4000);
            // An rpm change reaches the sensor at once, before any save.
            Assert.Equal(4000, sensor.s_currentRPM);
            using (CalcPlant.Answer("btn2")) form.Close();
            Assert.Equal(3000, sensor.s_currentRPM);
        }

        [Fact]
        public void PlantPage_TempButton_OpensPassiveHeater()
        {
            PipeFunction.CreateWorkingFolders();
            CalcPlant.Build();
            var page = new ucImpianto();
            // The temperature button is the one whose Tag is "_TEMP".
            Button temp = PipeFunction.GET_AllControls(page).OfType<Button>().First(b => (b.Tag as string) == "_TEMP");
            Form shown = null;
            var timer = new Timer { Interval = 200 };
            // The click handler blocks while the dialog is modal, so a timer, which still ticks
            // inside the modal loop, finds the dialog and clicks its first button. The new Form()
            // keeps the lookup from failing while no dialog is open yet.
            timer.Tick += (s, e) =>
            {
                shown = Application.OpenForms.OfType<FormPassiveHeater>().FirstOrDefault();
                PipeFunction.GET_AllControls(shown ?? new Form()).OfType<Button>().FirstOrDefault()?.PerformClick();
            };
            timer.Start();
            // The handler is private, so it is invoked through reflection with the button as the
            // sender.
            typeof(ucImpianto).GetMethod("btnComand_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { temp, EventArgs.Empty });
            timer.Dispose();
            Assert.NotNull(shown);
            // The dialog must close with OK.
            Assert.Equal(DialogResult.OK, shown.DialogResult);
        }
    }
}
