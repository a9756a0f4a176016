/*
 * Builds a small FemMesh whose node and element results come from closed-form cantilever formulas,
 * then shows it in NumericResultsForm. The constants feed Deflection, Slope and Moment; SolidMesh
 * samples them at the corners of three cross-sections, BeamMesh at five points along the axis.
 */
using devDept.Eyeshot.Fem;
using devDept.Geometry;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace devDept.CustomControls.Example
{
    /// <summary>
    /// Opens NumericResultsForm on a small result set: a steel bar of two hexahedra bent by a tip
    /// load (default), or the same cantilever as four 3D beams ("beam" argument).
    /// </summary>
    static class Program
    {
        const double Length = 2.0, Load = 1000.0, E = 210e9, Height = 0.1, Width = 0.1;
        /// <summary>
        /// Rectangular section, W·H³/12 = 0.1·0.001/12 ≈ 8.33e-6 m⁴; the tip deflection is then
        /// -1000·2³/(3·210e9·8.33e-6) ≈ -1.52 mm.
        /// </summary>
        const double Inertia = Width * Height * Height * Height / 12;

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            FemMesh mesh = args.Length > 0 && args[0] == "beam" ? BeamMesh() : SolidMesh();
            Application.Run(new NumericResultsForm(mesh));
        }

        /// <summary>
        /// Cantilever fixed at x = 0, tip load along -Z: moment Load·(Length - x), deflection
        /// Load·x²·(3·Length - x) / (6·E·I).
        /// </summary>
        static double Deflection(double x) => -Load * x * x * (3 * Length - x) / (6 * E * Inertia);
        /// <summary>
        /// Derivative of Deflection; at the tip it is -Load·L²/(2·E·I) ≈ -1.14e-3.
        /// </summary>
        static double Slope(double x) => -Load * x * (2 * Length - x) / (2 * E * Inertia);
        static double Moment(double x) => Load * (Length - x);

        static FemMesh SolidMesh()
        {
            var nodes = new List<Point3D>();
            // Three sections at x = 0, 1, 2 with four corners each give twelve nodes, numbered i·4
            // + j; j runs (0,0), (W,0), (W,H), (0,H) around the section.
            for (int i = 0; i <= 2; i++)
                for (int j = 0; j < 4; j++)
                {
                    double x = i * Length / 2, y = (j == 1 || j == 2) ? Width : 0, z = j >= 2 ? Height : 0;
                    // Bending stress: sigma = M·(z - h/2) / I, a uniaxial state, so P1/P3 and
                    // both equivalent stresses follow from it.
                    double sx = Moment(x) * (z - Height / 2) / Inertia;
                    // Plane sections rotate about mid-height, so Ux grows with distance from z =
                    // H/2; at the root the outer fibres get sx = ±2000·0.05/8.33e-6 = ±12 MPa.
                    var node = new Node(x, y, z)
                    {
                        Ux = -Slope(x) * (z - Height / 2),
                        Uz = Deflection(x),
                        Sx = sx,
                        P1 = Math.Max(sx, 0),
                        P3 = Math.Min(sx, 0),
                        VonMises = Math.Abs(sx),
                        Tresca = Math.Abs(sx),
                    };
                    node.U = Math.Sqrt(node.Ux * node.Ux + node.Uz * node.Uz);
                    // Each root node takes a quarter of the load in Z; the X reactions of the top
                    // pair cancel those of the bottom pair.
                    if (i == 0)
                        node.Reactions = new[] { -node.Sx * Width * Height / 4, 0, Load / 4 };
                    nodes.Add(node);
                }

            var steel = new Material("Steel S235");
            var elements = new Element[2];
            for (int e = 0; e < 2; e++)
            {
                var connection = new int[8];
                for (int k = 0; k < 8; k++)
                    connection[k] = (e + k / 4) * 4 + k % 4;
                // One row per element node; only stress component 0 and principals 0 and 2 are
                // filled, the rest stay zero.
                var element = new Element3D(connection) { Material = steel, Stress = new double[8, 6], Principals = new double[8, 3], VonMises = new double[8] };
                for (int k = 0; k < 8; k++)
                {
                    var n = (Node)nodes[connection[k]];
                    element.Stress[k, 0] = n.Sx;
                    element.Principals[k, 0] = n.P1;
                    element.Principals[k, 2] = n.P3;
                    element.VonMises[k] = n.VonMises;
                }
                elements[e] = element;
            }
            return new FemMesh(nodes.ToArray(), elements);
        }

        static FemMesh BeamMesh()
        {
            const int count = 4;
            var nodes = new Point3D[count + 1];
            for (int i = 0; i <= count; i++)
            {
                double x = i * Length / count;
                // Nodes at x = 0, 0.5, 1, 1.5, 2; Ry takes the negated slope.
                nodes[i] = new NodeBeam(x, 0, 0) { Uz = Deflection(x), U = Math.Abs(Deflection(x)), Ry = -Slope(x) };
            }
            ((NodeBeam)nodes[0]).Reactions = new[] { 0, 0, Load, 0, -Load * Length, 0 };

            var steel = new Material("Steel S235");
            var elements = new Element[count];
            for (int e = 0; e < count; e++)
            {
                double x0 = nodes[e].X, x1 = nodes[e + 1].X;
                // Shear is the constant Load and the moment falls linearly between the end nodes,
                // e.g. element 0 carries 2000 then 1500.
                elements[e] = new Beam(new[] { e, e + 1 })
                {
                    Material = steel,
                    AxialForce = new double[2],
                    ShearForceV = new double[2],
                    ShearForceW = new[] { Load, Load },
                    BendingMomentV = new[] { Moment(x0), Moment(x1) },
                    BendingMomentW = new double[2],
                    TwistAngle = new double[2],
                };
            }
            return new FemMesh(nodes, elements);
        }
    }
}
