using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using devDept.Geometry;
using PipeStudio;

namespace PipeStudio.Tests
{
    /// <summary>
    /// Answers the program's modal dialogs as a user would: while a driver is alive, each dialog
    /// that shows is handed once to the given answer, which clicks or types in it.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Func<Form, bool> answer;
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public Dialogs(Func<Form, bool> answer)
        {
            this.answer = answer;
            Application.Idle += OnIdle;
        }

        public void Dispose() => Application.Idle -= OnIdle;

        private void OnIdle(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                // Marked first: an answer may open a nested dialog, whose loop comes back here.
                if (f.Visible && !(f is FormMain) && answered.Add(f) && !answer(f))
                    answered.Remove(f);
        }

        public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];

        public static bool Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
            return true;
        }

        /// <summary>Types a path into the file dialog and presses its Open/Save button.</summary>
        public static bool ChooseFile(Form dialog, string path)
        {
            List<Control> all = PipeFunction.GET_AllControls(dialog);
            all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
            return true;
        }

        public static bool IsFileDialog(Form f) => f.GetType().Name == "DialogForm";

        /// <summary>The main window shown on the plant page, as after the program's start.</summary>
        public static FormMain ShowMain()
        {
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();
            FormMain form = FormMain.Instance;
            form.Show();
            Pump(() => PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Any());
            return form;
        }

        public static void Pump(Func<bool> until)
        {
            var watch = Stopwatch.StartNew();
            while (!until() && watch.Elapsed < TimeSpan.FromSeconds(20))
                Application.DoEvents();
        }

        /// <summary>The first column of a query on the program's DB, for one @id.</summary>
        public static List<string> Query(string sql, Guid id)
        {
            var values = new List<string>();
            using (var con = new SQLiteConnection("Data Source=" + PipeStatic.FILE_DB + ";Version=3;"))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@id", id.ToString());
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read()) values.Add(reader.GetValue(0).ToString());
                }
            }
            return values;
        }

        /// <summary>Two sensors and a floor whose tree is sensor → pipe → hole, made through the model.</summary>
        public static R_Solution Plant(string label)
        {
            var sol = new R_Solution { i_label = label, i_owner = "Owner of " + label };
            sol.Sensors.Add(new R_Sensor(PipeEnum.NodeType.N_SENSOR_FA100) { s_label = "North" });
            sol.Sensors.Add(new R_Sensor(PipeEnum.NodeType.N_SENSOR_FA100) { s_label = "South" });
            var root = new T_SensorMachine(new Point3D(0, 0, 0), PipeEnum.NodeType.N_SENSOR_FA100);
            var pipe = new T_Pipe(root.out_position[0], root.out_position[0] + new Point3D(2, 0, 0));
            root.next[0] = pipe;
            pipe.next[0] = new T_Hole(pipe.out_position[0], PipeEnum.Directions.EAST);
            sol.Design.r_Floor[0].r_Tree.Add(new T_PipeTree(root));
            sol.Sensors[0].i_tree_id = root.ID;
            return sol;
        }
    }
}
