// Stand-in for devDept Eyeshot's devDept.Geometry (points, vectors, planes, affine transformations):
// computed for real, written from the calls the project makes.
using System;
using System.ComponentModel;
using System.Globalization;

namespace devDept.Geometry
{
    /// <summary>A 3D point (a class: may be null, mutated in place); == compares values.</summary>
    [TypeConverter(typeof(Point3DStringConverter))]
    public class Point3D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3D() { }
        public Point3D(double x, double y) : this(x, y, 0) { }
        public Point3D(double x, double y, double z) { X = x; Y = y; Z = z; }

        /// <summary>A new (0,0,0) on every call.</summary>
        public static Point3D Origin => new Point3D();

        public double DistanceTo(Point3D other)
        {
            double dx = X - other.X, dy = Y - other.Y, dz = Z - other.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Point3D operator +(Point3D a, Point3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3D operator -(Point3D a, Point3D b) => new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static bool operator ==(Point3D a, Point3D b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }
        public static bool operator !=(Point3D a, Point3D b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3D p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "{0:R}, {1:R}, {2:R}", X, Y, Z);

        internal Point3D Clone() => new Point3D(X, Y, Z);
        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    /// <summary>Reads and writes a point as the invariant string "x, y, z" (so JSON stores points as strings).</summary>
    public class Point3DStringConverter : TypeConverter
    {
        readonly Type type;
        public Point3DStringConverter(Type type) { this.type = type; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => destinationType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string[] parts = ((string)value).Split(',');
            Point3D p = (Point3D)Activator.CreateInstance(type);
            p.X = double.Parse(parts[0], CultureInfo.InvariantCulture);
            p.Y = double.Parse(parts[1], CultureInfo.InvariantCulture);
            p.Z = parts.Length > 2 ? double.Parse(parts[2], CultureInfo.InvariantCulture) : 0;
            return p;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            ((Point3D)value).ToString();
    }

    public class Vector3D : Point3D
    {
        public Vector3D() { }
        public Vector3D(double x, double y, double z) : base(x, y, z) { }

        public static Vector3D AxisX => new Vector3D(1, 0, 0);
        public static Vector3D AxisY => new Vector3D(0, 1, 0);
        public static Vector3D AxisZ => new Vector3D(0, 0, 1);

        public static Vector3D operator *(Vector3D v, double d) => new Vector3D(v.X * d, v.Y * d, v.Z * d);

        internal static Vector3D Cross(Point3D a, Point3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        internal static double Dot(Point3D a, Point3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
    }

    public class Vector2D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Vector2D(double x, double y) { X = x; Y = y; }
    }

    public class Segment2D
    {
        public Point3D P0 { get; }
        public Point3D P1 { get; }
        public Segment2D(Point3D p0, Point3D p1) { P0 = p0; P1 = p1; }
    }

    /// <summary>A plane through Origin spanned by AxisX and AxisY; the static planes are new on every access.</summary>
    public class Plane
    {
        public Point3D Origin { get; set; }
        public Vector3D AxisX { get; private set; }
        public Vector3D AxisY { get; private set; }
        public Vector3D AxisZ => Vector3D.Cross(AxisX, AxisY);

        public Plane(Point3D origin, Vector3D axisX, Vector3D axisY) { Origin = origin; AxisX = axisX; AxisY = axisY; }

        public static Plane XY => new Plane(new Point3D(), Vector3D.AxisX, Vector3D.AxisY);
        public static Plane XZ => new Plane(new Point3D(), Vector3D.AxisX, Vector3D.AxisZ);
        public static Plane YZ => new Plane(new Point3D(), Vector3D.AxisY, Vector3D.AxisZ);
        public static Plane YX => new Plane(new Point3D(), Vector3D.AxisY, Vector3D.AxisX);
        public static Plane ZX => new Plane(new Point3D(), Vector3D.AxisZ, Vector3D.AxisX);
        public static Plane ZY => new Plane(new Point3D(), Vector3D.AxisZ, Vector3D.AxisY);

        internal Plane Clone() => new Plane(Origin.Clone(), new Vector3D(AxisX.X, AxisX.Y, AxisX.Z), new Vector3D(AxisY.X, AxisY.Y, AxisY.Z));
    }

    public static class Utility
    {
        public static double DegToRad(double deg) => deg * Math.PI / 180.0;
        public static double RadToDeg(double rad) => rad * 180.0 / Math.PI;
    }

    /// <summary>A 4x4 affine matrix acting on column vectors: (a * b) applies b first, then a.</summary>
    public class Transformation
    {
        internal readonly double[,] M = new double[4, 4];

        public Transformation() { for (int i = 0; i < 4; i++) M[i, i] = 1; }

        public static Transformation operator *(Transformation a, Transformation b)
        {
            var r = new Transformation();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.M[i, k] * b.M[k, j];
                    r.M[i, j] = s;
                }
            return r;
        }

        internal static Transformation Scaling(double f)
        {
            var t = new Transformation();
            t.M[0, 0] = t.M[1, 1] = t.M[2, 2] = f;
            return t;
        }

        /// <summary>Moves the point in place.</summary>
        internal void TransformPoint(Point3D p) => Apply(p, 1);
        /// <summary>Turns/scales the direction in place (no translation).</summary>
        internal void TransformVector(Point3D v) => Apply(v, 0);

        void Apply(Point3D p, double w)
        {
            double x = p.X, y = p.Y, z = p.Z;
            p.X = M[0, 0] * x + M[0, 1] * y + M[0, 2] * z + M[0, 3] * w;
            p.Y = M[1, 0] * x + M[1, 1] * y + M[1, 2] * z + M[1, 3] * w;
            p.Z = M[2, 0] * x + M[2, 1] * y + M[2, 2] * z + M[2, 3] * w;
        }
    }

    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz) { M[0, 3] = dx; M[1, 3] = dy; M[2, 3] = dz; }
    }

    /// <summary>Right-hand rotation by angle (radians) about an axis through the origin.</summary>
    public class Rotation : Transformation
    {
        public Rotation(double angle, Vector3D axis)
        {
            double len = axis.Length, x = axis.X / len, y = axis.Y / len, z = axis.Z / len;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            M[0, 0] = t * x * x + c; M[0, 1] = t * x * y - s * z; M[0, 2] = t * x * z + s * y;
            M[1, 0] = t * x * y + s * z; M[1, 1] = t * y * y + c; M[1, 2] = t * y * z - s * x;
            M[2, 0] = t * x * z - s * y; M[2, 1] = t * y * z + s * x; M[2, 2] = t * z * z + c;
        }
    }

    public class Quaternion
    {
        public double X, Y, Z, W = 1;

        /// <summary>Rotations about X, Y and Z (radians) of this unit quaternion.</summary>
        public void ToEulerAngles(out double x, out double y, out double z)
        {
            x = Math.Atan2(2 * (W * X + Y * Z), 1 - 2 * (X * X + Y * Y));
            y = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (W * Y - Z * X))));
            z = Math.Atan2(2 * (W * Z + X * Y), 1 - 2 * (Y * Y + Z * Z));
        }
    }

    public class Interval
    {
        public double Min { get; }
        public double Max { get; }
        public Interval(double min, double max) { Min = min; Max = max; }
        public double ParameterAt(double fraction) => Min + fraction * (Max - Min);
    }
}
