// Stand-in for devDept Eyeshot's FEM result types (devDept.Eyeshot.Fem): plain data holders with
// the members that the results dialog (003 NumericResultsForm) reads.
using devDept.Geometry;

namespace devDept.Eyeshot.Fem
{
    public class FemMesh
    {
        public Point3D[] Vertices { get; set; }
        public Element[] Elements { get; set; }
        public FemMesh(Point3D[] vertices, Element[] elements) { Vertices = vertices; Elements = elements; }
    }

    public class Material
    {
        public string Description { get; set; }
        public Material(string description) { Description = description; }
    }

    /// <summary>Results per local node: Stress[node, X Y Z XY YZ XZ], Principals[node, max mid min].</summary>
    public class Element
    {
        public int[] Connection { get; set; }
        public Material Material { get; set; }
        public double[,] Stress { get; set; }
        public double[,] Principals { get; set; }
        public double[] VonMises { get; set; }
        public Element(int[] connection) { Connection = connection; }
    }

    public class Element2D : Element { public Element2D(int[] connection) : base(connection) { } }
    public class Element3D : Element { public Element3D(int[] connection) : base(connection) { } }

    public class Beam : Element
    {
        public double[] AxialForce { get; set; }
        public double[] ShearForceV { get; set; }
        public double[] ShearForceW { get; set; }
        public double[] BendingMomentV { get; set; }
        public double[] BendingMomentW { get; set; }
        public double[] TwistAngle { get; set; }
        public double TorsionMoment { get; set; }
        public Beam(int[] connection) : base(connection) { }
    }

    public class Beam2D : Beam
    {
        public double[] ShearForce { get; set; }
        public double[] BendingMoment { get; set; }
        public Beam2D(int[] connection) : base(connection) { }
    }

    /// <summary>A mesh vertex with its displacements, stresses and (for constrained nodes) reactions.</summary>
    public class Node : Point3D
    {
        public double[] Reactions { get; set; }
        public double Ux { get; set; }
        public double Uy { get; set; }
        public double Uz { get; set; }
        public double U { get; set; }
        public double Sx { get; set; }
        public double Sy { get; set; }
        public double Sz { get; set; }
        public double Txy { get; set; }
        public double Tyz { get; set; }
        public double Txz { get; set; }
        public double P1 { get; set; }
        public double P2 { get; set; }
        public double P3 { get; set; }
        public double VonMises { get; set; }
        public double Tresca { get; set; }
        public Node() { }
        public Node(double x, double y, double z) : base(x, y, z) { }
    }

    public class NodeBeam : Node
    {
        public double Rx { get; set; }
        public double Ry { get; set; }
        public double Rz { get; set; }
        public NodeBeam() { }
        public NodeBeam(double x, double y, double z) : base(x, y, z) { }
    }
}
