using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PipeStudio;

namespace PipeStudio.Tests
{
    /// <summary>
    /// Opens the sensor page as a click on the plant page's sensor tile does, and reaches the
    /// pages' controls (private fields, as the designer declares them) by name.
    /// </summary>
    internal static class SensorPage
    {
        public static ucSensor Open()
        {
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();
            FormMain form = FormMain.Instance;
            form.Show();
            Wait(() => PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Any() || PipeFunction.GET_AllControls(form).OfType<ucSensor>().Any());
            form.AggiungiControl(PipeEnum.UserControl.ucImpianto);
            Wait(() => PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Any());
            cfSensorItem tile = PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().First();
            Call(tile, "btnEditSensor_Click", null, EventArgs.Empty);
            Pump();
            return PipeFunction.GET_AllControls(form).OfType<ucSensor>().Single();
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Runs the action on the next modal dialog of type T once it shows (a button press on it).
        /// </summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null)
                    return;
                timer.Stop();
                act(f);
            };
            timer.Start();
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
        }

        public static void Wait(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(20))
                Application.DoEvents();
        }
    }
}
