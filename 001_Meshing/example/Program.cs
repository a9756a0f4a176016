/*
 * Coordinates and triangle node numbers fill dense2D arrays through flat setAt indices, then go
 * into a data_type that is saved to and loaded from a temporary file; the Tetramesh call is
 * wrapped so that either outcome is printed.
 */
using System;
using System.IO;
using devDept.Meshing;

// Builds the input of a mesh (two tetrahedra sharing a face), saves it, loads it back, prints its
// info, then shows that Tetramesh refuses a token.
class Program
{
    static void Main()
    {
        var pos = new dense2D<double>();
        // Column-major with one column per node: flat index k is coordinate k % 3 of node k / 3,
        // so xyz[12..14] = (1, 1, 1) is node 4.
        pos.resize(3, 5);
        double[] xyz = { 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 1 };
        for (uint k = 0; k < xyz.Length; k++) pos.setAt(k, xyz[k]);
        var faces = new dense2D<uint>();
        faces.resize(3, 6);
        // Six boundary triangles, three from each tetrahedron; the shared face 1 2 3 is left out.
        uint[] tri = { 0, 2, 3, 0, 1, 3, 0, 1, 2, 2, 3, 4, 1, 3, 4, 1, 2, 4 };
        for (uint k = 0; k < tri.Length; k++) faces.setAt(k, tri[k]);

        var data = new Tetramesh.data_type<double, uint>(pos, faces);
        data.metrics.push_back(0.5);
        string file = Path.Combine(Path.GetTempPath(), "meshing-example.txt");
        data.Save(file);

        var loaded = new Tetramesh.data_type<double, uint>();
        Console.WriteLine("Load: " + loaded.Load(file) + ", nodes " + loaded.pos.cols() + ", boundary triangles " + loaded.connectB.cols() + ", metrics " + loaded.metrics.size());
        using (var info = new StreamWriter(Console.OpenStandardOutput()))
            loaded.print_info(info);
        Console.WriteLine();

        try
        {
            new Tetramesh("some-token");
            Console.WriteLine("Tetramesh accepted the token");
        }
        catch (Exception e)
        {
            Console.WriteLine("Tetramesh refused the token: " + e.Message);
        }
    }
}
