// Stand-in for devDept Eyeshot's file translators (devDept.Eyeshot.Translators): reads ASCII DXF
// (layers, LINE, LWPOLYLINE, POLYLINE, CIRCLE, ARC, TEXT), reads the vector paths of PDF pages as
// lines through PdfPig, and writes ASCII DXF. DWG is a closed format no served package reads or
// writes, so a DWG job fails with a message saying so.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;

namespace devDept.Eyeshot.Translators
{
    /// <summary>A job run by Environment.StartWork.</summary>
    public abstract class WorkUnit
    {
        protected internal abstract void DoWork();
    }

    public abstract class ReadFileAsync : WorkUnit
    {
        public string FileName { get; }
        public Entity[] Entities { get; protected set; } = new Entity[0];
        protected ReadFileAsync(string fileName) { FileName = fileName; }

        public virtual void AddToScene(Environment model) => model.Entities.AddRange(Entities);
    }

    public abstract class WriteFileAsync : WorkUnit { }

    public class ReadAutodesk : ReadFileAsync
    {
        public Layer[] Layers { get; private set; } = new Layer[0];
        /// <summary>When set, AddToScene adds only the entities on these layers.</summary>
        public IList<string> LayersToLoad { get; set; }

        public ReadAutodesk(string fileName) : base(fileName) { }

        /// <summary>
        /// Only the entities reach the model, filtered by layer name, and the layers gathered into
        /// Layers are never added, whereas Eyeshot's AddToScene also brings the file's layers into
        /// the scene.
        /// </summary>
        public override void AddToScene(Environment model) =>
            model.Entities.AddRange(Entities.Where(e => LayersToLoad == null || LayersToLoad.Contains(e.LayerName, StringComparer.OrdinalIgnoreCase)));

        protected internal override void DoWork()
        {
            using (var stream = File.OpenRead(FileName))
            {
                var head = new byte[6];
                stream.Read(head, 0, 6);
                // The file is taken as DWG from its opening bytes as well as from its extension,
                // so a DWG drawing saved under a .dxf name is refused too, while Eyeshot's
                // ReadAutodesk opens DWG drawings.
                if (Encoding.ASCII.GetString(head).StartsWith("AC10") || Path.GetExtension(FileName).Equals(".dwg", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("DWG drawings cannot be read here: save the drawing as ASCII DXF and import that file.");
            }
            var records = Dxf.Records(File.ReadAllLines(FileName));
            var layers = new List<Layer>();
            var entities = new List<Entity>();
            string section = null;
            for (int i = 0; i < records.Count; i++)
            {
                Dxf.Record r = records[i];
                if (r.Type == "SECTION") { section = r.S(2); continue; }
                if (r.Type == "ENDSEC") { section = null; continue; }
                if (section == "TABLES" && r.Type == "LAYER")
                {
                    int aci = (int)r.D(62, 7);
                    layers.Add(new Layer(r.S(2), Dxf.AciColor(Math.Abs(aci))) { Visible = aci >= 0 && ((int)r.D(70) & 1) == 0 });
                    continue;
                }
                if (section != "ENTITIES") continue;
                Entity e = null;
                // Any entity type without a case here, such as INSERT block references, MTEXT,
                // ELLIPSE or SPLINE, is dropped without notice, while Eyeshot's reader turns such
                // entities into entities of its own.
                switch (r.Type)
                {
                    case "LINE":
                        e = new Line(r.P(10), r.P(11));
                        break;
                    case "CIRCLE":
                        e = new Circle(r.P(10), r.D(40));
                        break;
                    case "ARC":
                        double start = Utility.DegToRad(r.D(50)), end = Utility.DegToRad(r.D(51));
                        if (end <= start) end += 2 * Math.PI;
                        e = new Arc(Plane.XY, r.P(10), r.D(40), start, end);
                        break;
                    case "TEXT":
                        e = new Text(r.P(10), r.S(1), r.D(40, 1));
                        break;
                    case "LWPOLYLINE":
                        var xs = r.All(10).ToList();
                        var ys = r.All(20).ToList();
                        var pts = xs.Select((x, k) => new Point3D(x, ys[k], r.D(38))).ToList();
                        e = Dxf.Path(pts, ((int)r.D(70) & 1) != 0);
                        break;
                    case "POLYLINE":
                        var verts = new List<Point3D>();
                        for (; i + 1 < records.Count && records[i + 1].Type == "VERTEX"; i++)
                            verts.Add(records[i + 1].P(10));
                        e = Dxf.Path(verts, ((int)r.D(70) & 1) != 0);
                        break;
                }
                if (e == null) continue;
                e.LayerName = r.S(8) ?? "0";
                entities.Add(e);
            }
            foreach (string name in entities.Select(x => x.LayerName).Distinct(StringComparer.OrdinalIgnoreCase).ToList())
                if (!layers.Any(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)))
                    layers.Add(new Layer(name, Color.Black));
            Layers = layers.ToArray();
            Entities = entities.ToArray();
        }
    }

    public class PdfPage
    {
        public Entity[] Entities { get; internal set; }
    }

    /// <summary>Reads each page's drawn paths (lines, curves as short lines) in PDF points; pages side by side.</summary>
    public class ReadPDF : ReadFileAsync
    {
        public PdfPage[] Pages { get; private set; } = new PdfPage[0];

        public ReadPDF(string fileName) : base(fileName) { }

        protected internal override void DoWork()
        {
            var pages = new List<PdfPage>();
            double dx = 0;
            using (PdfDocument document = PdfDocument.Open(FileName))
            {
                foreach (UglyToad.PdfPig.Content.Page page in document.GetPages())
                {
                    var lines = new List<Entity>();
                    Func<PdfPoint, Point3D> at = p => new Point3D(p.X + dx, p.Y, 0);
                    foreach (var path in page.Paths)
                    {
                        if (path.IsClipping) continue;
                        foreach (PdfSubpath sub in path)
                        {
                            PdfPoint first = default(PdfPoint), current = default(PdfPoint);
                            foreach (PdfSubpath.IPathCommand command in sub.Commands)
                            {
                                if (command is PdfSubpath.Move move)
                                    first = current = move.Location;
                                else if (command is PdfSubpath.Line line)
                                {
                                    lines.Add(new Line(at(line.From), at(line.To)));
                                    current = line.To;
                                }
                                else if (command is PdfSubpath.BezierCurve curve)
                                {
                                    foreach (PdfSubpath.Line piece in curve.ToLines(8))
                                        lines.Add(new Line(at(piece.From), at(piece.To)));
                                    current = curve.EndPoint;
                                }
                                else if (command is PdfSubpath.Close && !current.Equals(first))
                                {
                                    lines.Add(new Line(at(current), at(first)));
                                    current = first;
                                }
                            }
                        }
                    }
                    pages.Add(new PdfPage { Entities = lines.ToArray() });
                    dx += page.Width * 1.1;
                }
            }
            Pages = pages.ToArray();
            Entities = pages.SelectMany(p => p.Entities).ToArray();
        }
    }

    /// <summary>What to write: the entities and layers visible when the parameters were made.</summary>
    public class WriteAutodeskParams
    {
        internal readonly Layer[] Layers;
        internal readonly Entity[] Entities;

        public WriteAutodeskParams(Environment model)
        {
            Layers = model.Layers.ToArray();
            Entities = model.Entities.Where(e => e.Visible && (!model.Layers.Contains(e.LayerName ?? "0") || model.Layers[e.LayerName ?? "0"].Visible)).ToArray();
        }
    }

    /// <summary>
    /// Writes an ASCII DXF of lines, circles, arcs, paths and texts with their layers; a bar as a line from
    /// end to end, a joint as a circle, a mesh, solid, surface or quad as its closed top-view outline.
    /// </summary>
    public class WriteAutodesk : WriteFileAsync
    {
        readonly WriteAutodeskParams data;
        readonly string fileName;

        public WriteAutodesk(WriteAutodeskParams data, string fileName) { this.data = data; this.fileName = fileName; }

        protected internal override void DoWork()
        {
            if (Path.GetExtension(fileName).Equals(".dwg", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("DWG drawings cannot be written here: export as DXF.");
            var w = new StringBuilder();
            Action<int, object> pair = (code, value) => w.Append(code).Append("\r\n").Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append("\r\n");
            Action<Point3D, int> point = (p, code) => { pair(code, p.X); pair(code + 10, p.Y); pair(code + 20, p.Z); };

            pair(0, "SECTION"); pair(2, "TABLES"); pair(0, "TABLE"); pair(2, "LAYER"); pair(70, data.Layers.Length);
            foreach (Layer l in data.Layers)
            {
                pair(0, "LAYER"); pair(2, l.Name); pair(70, 0); pair(62, Dxf.Aci(l.Color) * (l.Visible ? 1 : -1)); pair(6, "CONTINUOUS");
            }
            pair(0, "ENDTAB"); pair(0, "ENDSEC");
            pair(0, "SECTION"); pair(2, "ENTITIES");
            foreach (Entity e in data.Entities)
            {
                string layer = e.LayerName ?? "0";
                Point3D[] area = null;
                var circle = e as Circle;
                bool flat = circle != null && Math.Abs(circle.plane.AxisZ.Z - 1) < 1e-9;
                if (e is Line line)
                {
                    pair(0, "LINE"); pair(8, layer); point(line.StartPoint, 10); point(line.EndPoint, 11);
                }
                else if (e is Bar bar)
                {
                    pair(0, "LINE"); pair(8, layer); point(bar.Start, 10); point(bar.End, 11);
                }
                else if (e is Joint joint)
                {
                    pair(0, "CIRCLE"); pair(8, layer); point(joint.Center, 10); pair(40, joint.Radius);
                }
                else if (e is Text text)
                {
                    pair(0, "TEXT"); pair(8, layer); point(text.InsertionPoint, 10); pair(40, text.Height); pair(1, text.TextString);
                }
                else if (flat)
                {
                    double turn = Utility.RadToDeg(Math.Atan2(circle.plane.AxisX.Y, circle.plane.AxisX.X));
                    pair(0, e is Arc ? "ARC" : "CIRCLE"); pair(8, layer); point(circle.Center, 10); pair(40, circle.Radius);
                    if (e is Arc arc)
                    {
                        pair(50, Utility.RadToDeg(arc.startAngle) + turn); pair(51, Utility.RadToDeg(arc.endAngle) + turn);
                    }
                }
                else if (e is LinearPath || circle != null || (area = e.Area()) != null)
                {
                    pair(0, "POLYLINE"); pair(8, layer); pair(66, 1); pair(70, 8); point(new Point3D(), 10);
                    foreach (Point3D p in e.Strokes().FirstOrDefault() ?? area.Concat(area.Take(1)))
                    {
                        pair(0, "VERTEX"); pair(8, layer); point(p, 10); pair(70, 32);
                    }
                    pair(0, "SEQEND"); pair(8, layer);
                }
            }
            pair(0, "ENDSEC"); pair(0, "EOF");
            File.WriteAllText(fileName, w.ToString(), Encoding.ASCII);
        }
    }

    /// <summary>DXF group-code reading helpers.</summary>
    static class Dxf
    {
        internal class Record
        {
            public string Type;
            public List<KeyValuePair<int, string>> Pairs = new List<KeyValuePair<int, string>>();

            public string S(int code) => Pairs.Where(p => p.Key == code).Select(p => p.Value).FirstOrDefault();
            public IEnumerable<double> All(int code) => Pairs.Where(p => p.Key == code).Select(p => double.Parse(p.Value, CultureInfo.InvariantCulture));
            public double D(int code, double missing = 0) => All(code).DefaultIfEmpty(missing).First();
            public Point3D P(int code) => new Point3D(D(code), D(code + 10), D(code + 20));
        }

        /// <summary>Splits the code/value line pairs into records, one per code-0 item.</summary>
        internal static List<Record> Records(string[] lines)
        {
            var records = new List<Record>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
                string value = code == 1 ? lines[i + 1] : lines[i + 1].Trim();
                if (code == 0) records.Add(new Record { Type = value });
                else if (records.Count > 0) records[records.Count - 1].Pairs.Add(new KeyValuePair<int, string>(code, value));
            }
            return records;
        }

        internal static LinearPath Path(List<Point3D> points, bool closed)
        {
            if (closed && points.Count > 0) points.Add(points[0]);
            return new LinearPath(points);
        }

        // The first DXF colour indexes (7 = black on the white background used here).
        static readonly Color[] palette = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.Black, Color.Gray, Color.LightGray };

        internal static Color AciColor(int aci) => aci > 0 && aci < palette.Length ? palette[aci] : System.Drawing.Color.DimGray;

        internal static int Aci(Color c)
        {
            int best = 7;
            double bestDistance = double.MaxValue;
            for (int i = 1; i < palette.Length; i++)
            {
                double d = Math.Pow(c.R - palette[i].R, 2) + Math.Pow(c.G - palette[i].G, 2) + Math.Pow(c.B - palette[i].B, 2);
                if (d < bestDistance) { best = i; bestDistance = d; }
            }
            return best;
        }
    }
}
