/*
 * Checks faults of the flow calculation on the CalcPlant plant. The first test fills
 * RAM_Calcolo.Instance with the sensor, its tree and the tree's end lines, and then calls
 * GET_FlowManual with no arguments. The form tests open FormCalcolo through Open, click buttons,
 * and pump messages until the background worker is idle and the main panel is enabled again. Each
 * form test ends by closing inside CalcPlant.Answer("btn2"), which answers the closing question.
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
    /// <summary>Faults of the flow calculation.</summary>
    public class FlowCalculatorFaultTests
    {
        static FlowCalculatorFaultTests() => TestHost.Prepare();

        [Fact]
        public void Calculator_DuctDiameterInMillimetres_GivesFiniteConvergedFlows()
        {
            PipeFunction.CreateWorkingFolders();
            R_Sensor sensor = CalcPlant.Build();
            RAM_Calcolo calc = RAM_Calcolo.Instance;
            calc.current_Sensor = sensor;
            // The tree is looked up in the global solution by the sensor's tree id.
            calc.current_Tree = RAM_Globale.Instance.Solution.Design.GET_Tree_By_ID(sensor.i_tree_id);
            calc.epl = calc.current_Tree.GET_EndLine_List(null);

            C_PipeCalcTree result = new PipeCalculator().GET_FlowManual();

            Assert.NotNull(result);
            // The run must leave the sensor with calculation status exactly 1.
            Assert.Equal(1, sensor.i_calc_status);
            // Every segment velocity of every node must lie strictly between 0 and 20. NaN fails
            // too, because both comparisons are false. The message argument prints the offending
            // value.
            Assert.All(result.GET_Node_Preorder_List().SelectMany(n => n.vt_velocita_tratto), v => Assert.True(v > 0 && v < 20, v.ToString()));
        }

        [Fact]
        public void CalcTree_CatchLogsInsteadOfThrowing_AlsoOnAClone()
        {
            var tree = new C_PipeCalcTree();
            // An empty tree totals 0 instead of throwing, and its clone behaves the same way.
            Assert.Equal(0, tree.GET_Total(null));
            Assert.Equal(0, tree.CloneMe().GET_Total(null));
        }

        private static FormCalcolo Open(out R_Sensor sensor)
        {
            PipeFunction.CreateWorkingFolders();
            sensor = CalcPlant.Build();
            var form = new FormCalcolo(sensor);
            form.Show();
            // Pumps until the form can update and the first hole list has been filled.
            CalcPlant.Pump(() => form.canUpdate && CalcPlant.Find<FlowLayoutPanel>(form, "flpHoleList1").Controls.Count > 0, 20);
            return form;
        }

        [Fact]
        public void RepeatedRuns_KeepOneProgressHandler()
        {
            FormCalcolo form = Open(out _);
            // Three runs, so a handler added on each run would show up as more than two entries.
            for (int i = 0; i < 3; i++)
            {
                CalcPlant.Find<Button>(form, "btnCalc").PerformClick();
                CalcPlant.Pump(() => !form.m_oWorker.IsBusy && CalcPlant.Find<Panel>(form, "pnlMain").Enabled);
            }
            // The calculator and its Aggiorna delegate are private, so reflection reads them;
            // GetInvocationList counts the delegate's subscribers.
            var calculator = (PipeCalculator)typeof(FormCalcolo).GetField("calculator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var handlers = (Delegate)typeof(PipeCalculator).GetField("Aggiorna", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(calculator);
            // the calculator's own empty handler plus the form's one
            Assert.Equal(2, handlers.GetInvocationList().Length);
            using (CalcPlant.Answer("btn2")) form.Close();
        }

        [Fact]
        public void ShownClass_StartsFromTheDetectorsClass_NotFromTheTreesDefault()
        {
            // a first run with no option touched: the holes meet class A's limits, the detectors are set to C
            FormCalcolo form = Open(out R_Sensor sensor);
            CalcPlant.Find<Button>(form, "btnCalc").PerformClick();
            CalcPlant.Pump(() => !form.m_oWorker.IsBusy && CalcPlant.Find<Panel>(form, "pnlMain").Enabled);

            // With no option touched, the sensor's first detector and both class labels show C.
            Assert.Equal(HW_DetClass.C, sensor.Get_Class(0));
            Assert.Equal("C", CalcPlant.Find<Label>(form, "lblCalcClass1").Text);
            Assert.Equal("C", CalcPlant.Find<Label>(form, "lblCalcClass2").Text);
            using (CalcPlant.Answer("btn2")) form.Close();
        }

        [Fact]
        public void StopButton_CancelsTheRun()
        {
            FormCalcolo form = Open(out R_Sensor sensor);
            CalcPlant.Find<ComboBox>(form, "cbAction").SelectedValue = CalcType.Speed.ToString();
            CalcPlant.Find<Button>(form, "btnCalc").PerformClick();
            // "button1" is clicked right after the calculation starts, to cancel the Speed run.
            CalcPlant.Find<Button>(form, "button1").PerformClick();
            CalcPlant.Pump(() => !form.m_oWorker.IsBusy && CalcPlant.Find<Panel>(form, "pnlMain").Enabled);

            Assert.Equal(PipeFunction.GET_String("_Calcolo interrotto"), CalcPlant.Find<Label>(form, "lblCurrentStatus").Text);
            // After the cancel, continueRun is true again, so the next run is not blocked.
            Assert.True(RAM_Calcolo.Instance.continueRun);
            using (CalcPlant.Answer("btn2")) form.Close();
        }
    }
}
