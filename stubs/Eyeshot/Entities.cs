// Stand-in for devDept Eyeshot's devDept.Eyeshot.Entities: data holders that keep their geometry,
// transform it for real, and hand the stand-in view a top-view outline to paint and pick.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public abstract class Entity
    {
        public string LayerName { get; set; }
        public object EntityData { get; set; }
        public bool Visible { get; set; } = true;
        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public string MaterialName { get; set; }

        public virtual void TransformBy(Transformation transformation)
        {
            foreach (Point3D p in Points())
                transformation.TransformPoint(p);
        }

        /// <summary>Uniform scale about the origin.</summary>
        public void Scale(double factor) => TransformBy(Transformation.Scaling(factor));

        /// <summary>The stored points, transformed in place.</summary>
        internal abstract IEnumerable<Point3D> Points();
        /// <summary>Polylines to draw (world coordinates).</summary>
        internal virtual IEnumerable<Point3D[]> Strokes() => Enumerable.Empty<Point3D[]>();
        /// <summary>Filled outline seen from the top, or null.</summary>
        internal virtual Point3D[] Area() => null;
        /// <summary>Stroke width in world units (0 = thin).</summary>
        internal virtual double Width => 0;

        internal static double ScaleOf(Transformation t)
        {
            var v = new Point3D(1, 0, 0);
            t.TransformVector(v);
            return v.Length;
        }

        internal static Point3D[] Ring(Point3D c, Point3D ax, Point3D ay, double r, double start, double sweep, int n)
        {
            var pts = new Point3D[n + 1];
            for (int i = 0; i <= n; i++)
            {
                double a = start + sweep * i / n, cs = Math.Cos(a) * r, sn = Math.Sin(a) * r;
                pts[i] = new Point3D(c.X + cs * ax.X + sn * ay.X, c.Y + cs * ax.Y + sn * ay.Y, c.Z + cs * ax.Z + sn * ay.Z);
            }
            return pts;
        }

        /// <summary>Convex hull of the points projected on XY (monotone chain).</summary>
        internal static Point3D[] Hull(IEnumerable<Point3D> points)
        {
            var p = points.OrderBy(q => q.X).ThenBy(q => q.Y).ToArray();
            if (p.Length < 3) return p;
            var h = new Point3D[2 * p.Length];
            int k = 0;
            for (int i = 0; i < p.Length; i++)
            {
                while (k >= 2 && Cross(h[k - 2], h[k - 1], p[i]) <= 0) k--;
                h[k++] = p[i];
            }
            for (int i = p.Length - 2, t = k + 1; i >= 0; i--)
            {
                while (k >= t && Cross(h[k - 2], h[k - 1], p[i]) <= 0) k--;
                h[k++] = p[i];
            }
            return h.Take(k - 1).ToArray();
        }

        static double Cross(Point3D o, Point3D a, Point3D b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
    }

    public class Line : Entity
    {
        public Point3D StartPoint { get; set; }
        public Point3D EndPoint { get; set; }

        public Line(Point3D start, Point3D end) { StartPoint = start.Clone(); EndPoint = end.Clone(); }
        public Line(Segment2D segment) : this(segment.P0, segment.P1) { }

        internal override IEnumerable<Point3D> Points() => new[] { StartPoint, EndPoint };
        internal override IEnumerable<Point3D[]> Strokes() => new[] { new[] { StartPoint, EndPoint } };
    }

    public class Circle : Entity
    {
        internal Plane plane;
        public Point3D Center => plane.Origin;
        public double Radius { get; set; }
        public Interval Domain => new Interval(0, 2 * Math.PI);

        public Circle(Plane plane, Point3D center, double radius) { this.plane = plane.Clone(); this.plane.Origin = center.Clone(); Radius = radius; }
        public Circle(Plane plane, double radius) : this(plane, plane.Origin, radius) { }
        public Circle(Point3D center, double radius) : this(Plane.XY, center, radius) { }

        public Point3D PointAt(double t) => Ring(Center, plane.AxisX, plane.AxisY, Radius, t, 0, 1)[0];

        /// <summary>Sweeps the circle by sweep radians (from start) about the axis through center.</summary>
        public Surface[] RevolveAsSurface(double start, double sweep, Vector3D axis, Point3D center)
        {
            var ring = Ring(Center, plane.AxisX, plane.AxisY, Radius, 0, 2 * Math.PI, 16);
            var verts = new List<Point3D>();
            for (int i = 0; i <= 8; i++)
            {
                Transformation t = new Translation(center.X, center.Y, center.Z) * new Rotation(start + sweep * i / 8, axis) * new Translation(-center.X, -center.Y, -center.Z);
                foreach (Point3D p in ring)
                {
                    Point3D q = p.Clone();
                    t.TransformPoint(q);
                    verts.Add(q);
                }
            }
            // Gives one Surface holding nine rings of seventeen sampled points, not Eyeshot's
            // NURBS surface of revolution. A later ConvertToMesh only copies these samples.
            return new[] { new Surface(verts.ToArray()) };
        }

        public override void TransformBy(Transformation transformation)
        {
            Radius *= ScaleOf(transformation);
            base.TransformBy(transformation);
            transformation.TransformVector(plane.AxisX);
            transformation.TransformVector(plane.AxisY);
            double lx = plane.AxisX.Length, ly = plane.AxisY.Length;
            plane = new Plane(plane.Origin, new Vector3D(plane.AxisX.X / lx, plane.AxisX.Y / lx, plane.AxisX.Z / lx), new Vector3D(plane.AxisY.X / ly, plane.AxisY.Y / ly, plane.AxisY.Z / ly));
        }

        internal override IEnumerable<Point3D> Points() => new[] { plane.Origin };
        internal override IEnumerable<Point3D[]> Strokes() => new[] { Ring(Center, plane.AxisX, plane.AxisY, Radius, 0, 2 * Math.PI, 64) };
    }

    public class Arc : Circle
    {
        internal double startAngle, endAngle;

        /// <summary>Arc from startAngle to endAngle (radians, counter-clockwise about the plane's normal).</summary>
        public Arc(Plane plane, Point3D center, double radius, double startAngle, double endAngle) : base(plane, center, radius)
        {
            this.startAngle = startAngle;
            this.endAngle = endAngle;
        }

        internal override IEnumerable<Point3D[]> Strokes() =>
            new[] { Ring(Center, plane.AxisX, plane.AxisY, Radius, startAngle, endAngle - startAngle, Math.Max(8, (int)(Math.Abs(endAngle - startAngle) * 10))) };
    }

    public class Mesh : Entity
    {
        public enum edgeStyleType { None, Sharp }

        internal Point3D[] Vertices;
        public edgeStyleType EdgeStyle { get; set; }

        internal Mesh(Point3D[] vertices) { Vertices = vertices; }

        /// <summary>Cylinder of radius r along +Z from z=0 to z=height.</summary>
        public static Mesh CreateCylinder(double radius, double height, int slices)
        {
            var bottom = Ring(new Point3D(), Vector3D.AxisX, Vector3D.AxisY, radius, 0, 2 * Math.PI, slices);
            var top = Ring(new Point3D(0, 0, height), Vector3D.AxisX, Vector3D.AxisY, radius, 0, 2 * Math.PI, slices);
            // Eyeshot returns a triangulated cylinder. This stub returns only the two rings of
            // slices+1 points, where the last point repeats the first, with no triangles.
            return new Mesh(bottom.Concat(top).ToArray());
        }

        public static Mesh CreateSphere(double radius, int slices, int stacks)
        {
            var verts = new List<Point3D>();
            for (int i = 0; i <= stacks; i++)
            {
                double phi = Math.PI * i / stacks - Math.PI / 2;
                verts.AddRange(Ring(new Point3D(0, 0, radius * Math.Sin(phi)), Vector3D.AxisX, Vector3D.AxisY, radius * Math.Cos(phi), 0, 2 * Math.PI, slices));
            }
            return new Mesh(verts.ToArray());
        }

        /// <summary>Arrow along +X: a shaft from x=0 then a cone ending at x=shaftLength+headLength.</summary>
        public static Mesh CreateArrow(double shaftRadius, double shaftLength, double headRadius, double headLength, int slices)
        {
            var verts = new List<Point3D>();
            verts.AddRange(Ring(new Point3D(), Vector3D.AxisY, Vector3D.AxisZ, shaftRadius, 0, 2 * Math.PI, slices));
            verts.AddRange(Ring(new Point3D(shaftLength, 0, 0), Vector3D.AxisY, Vector3D.AxisZ, shaftRadius, 0, 2 * Math.PI, slices));
            verts.AddRange(Ring(new Point3D(shaftLength, 0, 0), Vector3D.AxisY, Vector3D.AxisZ, headRadius, 0, 2 * Math.PI, slices));
            verts.Add(new Point3D(shaftLength + headLength, 0, 0));
            return new Mesh(verts.ToArray());
        }

        internal override IEnumerable<Point3D> Points() => Vertices;
        internal override Point3D[] Area() => Hull(Vertices);
    }

    public class Solid : Entity
    {
        internal Point3D[] Vertices;

        /// <summary>Box from the origin to (x, y, z).</summary>
        public static Solid CreateBox(double x, double y, double z)
        {
            var verts = new List<Point3D>();
            foreach (double a in new[] { 0, x })
                foreach (double b in new[] { 0, y })
                    foreach (double c in new[] { 0, z })
                        verts.Add(new Point3D(a, b, c));
            // Holds only the eight corner points, with no faces or edges, unlike Eyeshot's box
            // solid. The view fills their XY hull, which is a rectangle.
            return new Solid { Vertices = verts.ToArray() };
        }

        /// <summary>
        /// The weldVertices argument is ignored in this stub. It only copies the corner points into
        /// a Mesh with no faces, while Eyeshot tessellates the solid and, when the flag is true,
        /// merges coincident vertices.
        /// </summary>
        public Mesh ConvertToMesh(bool weldVertices) => new Mesh(Vertices.Select(p => p.Clone()).ToArray());

        internal override IEnumerable<Point3D> Points() => Vertices;
        internal override Point3D[] Area() => Hull(Vertices);
    }

    public class Surface : Entity
    {
        internal Point3D[] Vertices;
        internal Surface(Point3D[] vertices) { Vertices = vertices; }

        public Mesh ConvertToMesh() => new Mesh(Vertices.Select(p => p.Clone()).ToArray());

        internal override IEnumerable<Point3D> Points() => Vertices;
        internal override Point3D[] Area() => Hull(Vertices);
    }

    /// <summary>A sphere marker.</summary>
    public class Joint : Entity
    {
        internal Point3D Center;
        internal double Radius;

        /// <summary>
        /// The slices argument is ignored here. Only the center and radius are kept, and the view
        /// fills a flat 24-segment circle, whereas Eyeshot uses slices to tessellate the sphere.
        /// </summary>
        public Joint(Point3D center, double radius, int slices) { Center = center.Clone(); Radius = radius; }
        public Joint(Point3D center, double radius) : this(center, radius, 8) { }

        public override void TransformBy(Transformation transformation) { Radius *= ScaleOf(transformation); base.TransformBy(transformation); }
        internal override IEnumerable<Point3D> Points() => new[] { Center };
        internal override Point3D[] Area() => Ring(Center, Vector3D.AxisX, Vector3D.AxisY, Radius, 0, 2 * Math.PI, 24);
    }

    /// <summary>A tube of the given radius between two points.</summary>
    public class Bar : Entity
    {
        internal Point3D Start, End;
        internal double Radius;

        /// <summary>
        /// Here too slices is ignored. The bar is drawn as one stroke twice the radius wide, while
        /// Eyeshot tessellates a tube with that many sides.
        /// </summary>
        public Bar(Point3D start, Point3D end, double radius, int slices) { Start = start.Clone(); End = end.Clone(); Radius = radius; }

        public override void TransformBy(Transformation transformation) { Radius *= ScaleOf(transformation); base.TransformBy(transformation); }
        internal override IEnumerable<Point3D> Points() => new[] { Start, End };
        internal override IEnumerable<Point3D[]> Strokes() => new[] { new[] { Start, End } };
        internal override double Width => 2 * Radius;
    }

    public class Quad : Entity
    {
        internal Point3D[] Vertices;
        public Quad(Point3D v1, Point3D v2, Point3D v3, Point3D v4) { Vertices = new[] { v1.Clone(), v2.Clone(), v3.Clone(), v4.Clone() }; }

        internal override IEnumerable<Point3D> Points() => Vertices;
        internal override Point3D[] Area() => Vertices;
    }

    public class Text : Entity
    {
        public enum alignmentType { BaseLeft, TopCenter }

        public Point3D InsertionPoint { get; }
        public string TextString { get; set; }
        public double Height { get; set; }
        public alignmentType Alignment { get; set; }

        public Text(Point3D insertionPoint, string textString, double height) { InsertionPoint = insertionPoint.Clone(); TextString = textString; Height = height; }

        public override void TransformBy(Transformation transformation) { Height *= ScaleOf(transformation); base.TransformBy(transformation); }
        internal override IEnumerable<Point3D> Points() => new[] { InsertionPoint };
    }

    public class LinearPath : Entity
    {
        public Point3D[] Vertices { get; set; }
        public LinearPath(IList<Point3D> vertices) { Vertices = vertices.Select(p => p.Clone()).ToArray(); }

        internal override IEnumerable<Point3D> Points() => Vertices;
        internal override IEnumerable<Point3D[]> Strokes() => new[] { Vertices };
    }
}
