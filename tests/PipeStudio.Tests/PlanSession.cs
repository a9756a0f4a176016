using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PipeStudio;

namespace PipeStudio.Tests
{
    /// <summary>Plan files made for the tests, and the page's import as the user runs it.</summary>
    internal static class PlanSession
    {
        /// <summary>Layer WALLS: the 10 x 8 rectangle in lines; layer DOORS: two lines and a circle.</summary>
        public static string Dxf()
        {
            var w = new StringBuilder("0\nSECTION\n2\nENTITIES\n");
            Action<string, string> add = (layer, rest) => w.Append("0\n" + (rest.StartsWith("c") ? "CIRCLE" : "LINE") + "\n8\n" + layer + "\n" + rest.TrimStart('c'));
            foreach (string line in new[] { "0,0,10,0", "10,0,10,8", "10,8,0,8", "0,8,0,0" })
            {
                string[] v = line.Split(',');
                add("WALLS", $"10\n{v[0]}\n20\n{v[1]}\n11\n{v[2]}\n21\n{v[3]}\n");
            }
            add("DOORS", "10\n4\n20\n0\n11\n5\n21\n1\n");
            add("DOORS", "10\n0\n20\n3\n11\n1\n21\n4\n");
            add("DOORS", "c10\n5\n20\n4\n40\n1.5\n");
            return Write(".dxf", w.Append("0\nENDSEC\n0\nEOF\n").ToString());
        }

        /// <summary>One page with a 400 x 300 point rectangle in lines.</summary>
        public static string Pdf()
        {
            string path = Write(".pdf", "");
            var pdf = new PdfSharp.Pdf.PdfDocument();
            using (XGraphics g = XGraphics.FromPdfPage(pdf.AddPage()))
                g.DrawLines(XPens.Black, new[] { new XPoint(100, 100), new XPoint(500, 100), new XPoint(500, 400), new XPoint(100, 400), new XPoint(100, 100) });
            pdf.Save(path);
            return path;
        }

        public static string Write(string extension, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "plan" + Guid.NewGuid().ToString("N") + extension);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>"_IMPORT": the file dialog gets the path, the unit dialog its unit; waits for the plan's entities (or until).</summary>
        public static void Import(DesignerSession s, string path, string unit = "m", Func<bool> until = null)
        {
            using (new Dialogs(f => Dialogs.IsFileDialog(f) ? Dialogs.ChooseFile(f, path) : f is FormDialogScale && Pick(f, unit)))
            {
                s.Page.ExeCMD("_IMPORT");
                Dialogs.Pump(until ?? (() => s.Model.Entities.Any(e => PipeStatic.IsMapLayer(e.LayerName))));
            }
        }

        private static bool Pick(Form f, string unit)
        {
            Dialogs.Find<ComboBox>(f, "cmbUnit").SelectedItem = unit;
            return Dialogs.Click(f, "btnOk");
        }

        /// <summary>Leaves the floor without a plan, as "_RMDWG" does.</summary>
        public static void Clear(DesignerSession s)
        {
            s.Floor.i_dwg = "";
            s.Page.StructToForm();
        }
    }
}
