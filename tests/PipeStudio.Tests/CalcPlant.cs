using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using devDept.Geometry;
using PipeStudio;
using static PipeStudio.PipeEnum;

namespace PipeStudio.Tests
{
    /// <summary>
    /// Builds a two-detector plant the way the designer's actions do (PipeModel.Actions.cs: ADD_SENSOR, ADD_PIPE
    /// with an elbow, ADD_HOLE, ADD_FILTER, ADD_CAP): one FA100 with detector 1 = 3 holes and an end cap
    /// behind an elbow, detector 2 = a filter, 5 holes and an end cap.
    /// </summary>
    internal static class CalcPlant
    {
        public static R_Sensor Build()
        {
            RAM_Globale g = RAM_Globale.Instance;
            g.SET_CleanSolution();
            g.Solution.Sensors.Add(new R_Sensor(NodeType.N_SENSOR_FA100));
            var sensor = new T_SensorMachine(new Point3D(0, 0, 0), NodeType.N_SENSOR_FA100);
            g.Solution.Design.r_Floor[0].r_Tree.Add(new T_PipeTree(sensor));
            g.GET_Sensor_Free().i_tree_id = sensor.ID;

            // detector 1: up 1 m, elbow to the east, holes every 4 m, end cap
            var up = new T_Pipe(sensor.out_position[0], sensor.out_position[0] + new Point3D(0, 0, 1));
            sensor.next[0] = up;
            var elbow = new T_Elbow90(up.out_position[0], up.GET_NODE_DIRECTION(0), Directions.EAST, NodeType.N_ELBOW_90);
            up.next[0] = elbow;
            T_PipeNode last = Line(elbow, elbow.out_position[0], new Point3D(4, 0, 0), 3);
            // detector 2: a filter 1 m up, then to the west with holes every 3 m, end cap
            var p1 = new T_Pipe(sensor.out_position[1], sensor.out_position[1] + new Point3D(0, 0, 1));
            sensor.next[1] = p1;
            var filter = new T_HeadLosses(p1.out_position[0], NodeType.N_FILTER);
            p1.next[0] = filter;
            var p2 = new T_Pipe(filter.out_position[0], filter.out_position[0] + new Point3D(0, 0, 0.5));
            filter.next[0] = p2;
            var elbow2 = new T_Elbow90(p2.out_position[0], p2.GET_NODE_DIRECTION(0), Directions.WEST, NodeType.N_ELBOW_90);
            p2.next[0] = elbow2;
            Line(elbow2, elbow2.out_position[0], new Point3D(-3, 0, 0), 5);
            return g.Solution.Sensors[0];
        }

        /// <summary>Pipes of length step, a hole after each of the first n, and an end cap on the last.</summary>
        private static T_PipeNode Line(T_PipeNode from, Point3D start, Point3D step, int n)
        {
            for (int i = 0; i <= n; i++)
            {
                var pipe = new T_Pipe(start, start + step);
                from.next[0] = pipe;
                var hole = new T_Hole(pipe.out_position[0], pipe.GET_NODE_DIRECTION(0), i < n ? NodeType.N_MANUAL_HOLE : NodeType.N_END_CAP, 3);
                pipe.next[0] = hole;
                from = hole;
                start = pipe.out_position[0];
            }
            return from;
        }

        public static T Find<T>(Control root, string name) where T : Control
            => PipeFunction.GET_AllControls(root).OfType<T>().First(c => c.Name == name);

        /// <summary>Answers the program's modal dialogs (FormDialogMessage / FormDialogQuestion) by clicking the named button.</summary>
        public static IDisposable Answer(string button)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is FormDialogMessage || f is FormDialogQuestion)
                        PipeFunction.GET_AllControls(f).OfType<Button>().FirstOrDefault(b => b.Name == button || b.Name == "btnOk")?.PerformClick();
            };
            timer.Start();
            return timer;
        }

        public static void Pump(Func<bool> done, int seconds = 120)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
                Application.DoEvents();
        }
    }
}
