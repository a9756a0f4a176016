using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using PipeStudio;

namespace PipeStudio.Tests
{
    /// <summary>
    /// Opens the designer page the way the program does (main window, plant page, designer tab)
    /// and drives its model with the mouse and key events the page receives.
    /// </summary>
    internal sealed class DesignerSession
    {
        public ucDesigner Page;
        public PipeModel Model => Page.model1;

        public static DesignerSession Open()
        {
            TestHost.Prepare();
            PipeFunction.CreateWorkingFolders();
            PipeFunction.CreateWorkingDB();
            FormMain form = FormMain.Instance;
            form.Size = new Size(1600, 1000);
            if (!form.Visible)
            {
                form.Show();
                Pump(() => PipeFunction.GET_AllControls(form).OfType<cfSensorItem>().Any());
            }
            form.AggiungiControl(PipeEnum.UserControl.ucDesigner);
            Pump(() => PipeFunction.GET_AllControls(form).OfType<ucDesigner>().Any(d => d.model1.IsHandleCreated));
            var s = new DesignerSession { Page = PipeFunction.GET_AllControls(form).OfType<ucDesigner>().First() };
            ucDesigner.RAM_Designer.Instance.floor_index = 0;
            s.Floor.r_Tree.Clear();
            s.Floor.i_2d_layer.Clear();
            s.Page.StructToForm();
            // The typed length lives in the shared designer state; the page starts from 0.
            s.Page.inputDim.Text = "";
            s.Page.SetInputDim();
            s.Model.Viewports[0].Camera.Target = new Point3D(0, 0, 0);
            s.Model.Viewports[0].Camera.ZoomFactor = 200;
            return s;
        }

        public static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(20))
                Application.DoEvents();
        }

        public R_Floor Floor => RAM_Globale.Instance.Solution.Design.r_Floor[ucDesigner.RAM_Designer.Instance.floor_index];
        public T_PipeTree Tree => Floor.r_Tree.Last();
        public List<T_PipeNode> Nodes => Tree.GET_Node_Preorder_List();
        public List<T_Pipe> Pipes => Nodes.OfType<T_Pipe>().Where(p => p.TYPE == PipeEnum.NodeType.N_PVC_PIPE).ToList();

        public Point Pixel(Point3D world)
        {
            Point3D s = Model.WorldToScreen(world);
            return new Point((int)Math.Round(s.X), (int)Math.Round(Model.Height - s.Y));
        }

        void Mouse(string handler, MouseButtons button, Point at) =>
            typeof(PipeModel).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(Model, new object[] { new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, at.X, at.Y, 0) });

        public void Move(Point3D world) => Mouse("OnMouseMove", MouseButtons.None, Pixel(world));

        public void Click(Point3D world, MouseButtons button = MouseButtons.Left)
        {
            Point at = Pixel(world);
            Mouse("OnMouseMove", MouseButtons.None, at);
            Mouse("OnMouseDown", button, at);
            Mouse("OnMouseUp", button, at);
        }

        public void Key(Keys key) => Call("numInput_KeyPress", null, new KeyEventArgs(key));

        public object Call(string method, params object[] args) =>
            typeof(ucDesigner).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Page, args);

        public T Field<T>(string name) => (T)typeof(ucDesigner).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Page);

        /// <summary>Runs a node menu command as the menu's ItemClicked does.</summary>
        public void Menu(string menu, string tag)
        {
            var strip = Field<ContextMenuStrip>(menu);
            ToolStripItem item = strip.Items.Cast<ToolStripItem>().First(i => (i.Tag as string) == tag);
            Call("cmbNode_ItemClicked", strip, new ToolStripItemClickedEventArgs(item));
        }

        /// <summary>A sensor at the origin, then a run from its first outlet: east 1 m, north 0.8 m, east 0.7 m.</summary>
        public T_SensorMachine DrawRun()
        {
            Page.ExeCMD("_ADDSENSOR");
            Click(new Point3D(0, 0, 0));
            var sensor = (T_SensorMachine)Tree.root;
            Page.ExeCMD("_ADDPIPE");
            Point3D o = sensor.out_position[0];
            Click(o);
            Click(new Point3D(o.X + 1, o.Y, 0));
            Click(new Point3D(o.X + 1, o.Y + 0.8, 0));
            Click(new Point3D(o.X + 1.7, o.Y + 0.8, 0));
            Model.NoAction();
            return sensor;
        }

        /// <summary>The point of a pipe at the given fraction of its length.</summary>
        public static Point3D On(T_Pipe pipe, double at = 0.5)
        {
            Point3D a = pipe.position, b = pipe.out_position[0];
            return new Point3D(a.X + (b.X - a.X) * at, a.Y + (b.Y - a.Y) * at, a.Z);
        }

        /// <summary>Arms a command on a pipe and clicks the pipe at the given fraction of its length.</summary>
        public void InsertOn(string cmd, T_Pipe pipe, double at = 0.5)
        {
            Page.ExeCMD(cmd);
            Click(On(pipe, at));
        }
    }
}
