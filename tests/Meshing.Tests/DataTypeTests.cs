/*
 * Tests the mesher's data container and text readers on small fixed inputs. DataTypeTests builds
 * two tetrahedra that share face (1,2,3), with each node as a column of a 3-row position table. It
 * checks copying, extraction, clearing, a Save/Load round trip through a temporary file, and the
 * search for the element behind each boundary face. The second class feeds the readers strings
 * through an in-memory stream and checks how unique lists are copied.
 */
using System;
using System.IO;
using System.Text;
using devDept.Meshing;
using Xunit;

public class DataTypeTests
{
    // Two tetrahedra (0,1,2,3) and (1,2,3,4) sharing the face (1,2,3).
    static dense2D<double> Nodes()
    {
        var pos = new dense2D<double>();
        pos.resize(3, 5);
        double[] xyz = { 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0.5, 1, 1.5 };
        // setAt fills by linear index, three values per node, so the fifth node (0.5, 1, 1.5)
        // lands in column 4.
        for (uint k = 0; k < xyz.Length; k++) pos.setAt(k, xyz[k]);
        return pos;
    }

    static dense2D<uint> Table(uint rows, params uint[] v)
    {
        var t = new dense2D<uint>();
        // The column count is the value count divided by rows: 18 boundary values over 3 rows give
        // 6 faces.
        t.resize(rows, (uint)v.Length / rows);
        for (uint k = 0; k < v.Length; k++) t.setAt(k, v[k]);
        return t;
    }

    /// <summary>
    /// The six outer faces, three from each tetrahedron; the shared face (1,2,3) is left out.
    /// </summary>
    static readonly uint[] Boundary = { 0, 2, 3, 0, 1, 3, 0, 1, 2, 2, 3, 4, 1, 3, 4, 1, 2, 4 };

    static Tetramesh.data_type<double, uint> TwoTetrahedra()
    {
        var data = new Tetramesh.data_type<double, uint>(Nodes(), Table(3, Boundary));
        data.connectM = Table(4, 0, 1, 2, 3, 1, 2, 3, 4);
        return data;
    }

    [Fact]
    public void CopyIsIndependentExtractGivesMeshClearEmpties()
    {
        var data = TwoTetrahedra();
        var copy = new Tetramesh.data_type<double, uint>(data);
        // Changing the source after copying must leave the copy's node 4 at 0.5.
        data.pos.insertAt(0, 4, 9.0);
        Assert.Equal(0.5, copy.pos.functorMethod(0, 4));

        var P = new dense2D<double>();
        var M = new dense2D<uint>();
        copy.extract(P, M);
        Assert.Equal(5u, P.cols());
        Assert.Equal(4u, M.rows());
        Assert.Equal(4u, M.functorMethod(3, 1));

        copy.clear();
        Assert.True(copy.pos.empty() && copy.connectB.empty() && copy.connectM.empty());
        // P keeps its 5 columns after clear, so what extract gives is not emptied along with the
        // container.
        Assert.Equal(5u, P.cols());
    }

    [Fact]
    public void SaveThenLoadGivesBackTheArrays()
    {
        var data = TwoTetrahedra();
        data.isolated_nodes.push_back(4);
        data.metrics.push_back(0.25);
        data.colors.push_back(0);
        data.colors.push_back(1);
        string file = Path.GetTempFileName();
        data.Save(file);

        var back = new Tetramesh.data_type<double, uint>();
        // Load returns 0 on success.
        Assert.Equal(0, back.Load(file));
        File.Delete(file);

        Assert.Equal(3u, back.pos.rows());
        for (uint k = 0; k < data.pos.size(); k++) Assert.Equal((double)data.pos.getAt(k), (double)back.pos.getAt(k));
        for (uint k = 0; k < data.connectB.size(); k++) Assert.Equal((uint)data.connectB.getAt(k), (uint)back.connectB.getAt(k));
        Assert.Equal(2u, back.connectM.cols());
        Assert.Equal(4u, back.connectM.functorMethod(3, 1));
        Assert.Equal(4u, (uint)back.isolated_nodes.getAt(0));
        Assert.Equal(0.25, (double)back.metrics.getAt(0));
        Assert.Equal(1, (int)back.colors.getAt(1));
    }

    [Fact]
    public void LoadLetsGoOfTheFileSoItCanBeSavedAgain()
    {
        var data = TwoTetrahedra();
        string file = Path.GetTempFileName();
        data.Save(file);
        Assert.Equal(0, new Tetramesh.data_type<double, uint>().Load(file));
        // Saving to the file just loaded would throw if Load still held it open.
        data.Save(file);
        File.Delete(file);
    }

    [Fact]
    public void BoundaryFacesOfTwoTetrahedraFindTheirElements()
    {
        var data = TwoTetrahedra();
        // The shared face (1,2,3) is inside the mesh, so no element is given for it.
        data.connectB = Table(3, 0, 2, 3, 1, 2, 3, 2, 3, 4, 0, 1, 2, 1, 2, 4);
        var KBs = new dense1D<uint>();
        uint count = 0;
        data.get_elements_on_boundaries(KBs, ref count);
        Assert.Equal(4u, count);
        // Faces (0,2,3) and (0,1,2) map to element 0, and (2,3,4) and (1,2,4) map to element 1.
        // The inner face adds nothing, so 4 of the 5 faces are counted.
        Assert.Equal(new uint[] { 0, 1, 0, 1 }, new uint[] { KBs.getAt(0), KBs.getAt(1), KBs.getAt(2), KBs.getAt(3) });
    }

    [Fact]
    public void ExtraElementRowsAreTrimmedBeforeTheBoundarySearch()
    {
        var data = TwoTetrahedra();
        // Ten values over 5 rows give two elements. The extra fifth row must be cut back to four,
        // after which all six outer faces find their element.
        data.connectM = Table(5, 0, 1, 2, 3, 7, 1, 2, 3, 4, 7);
        var KBs = new dense1D<uint>();
        uint count = 0;
        data.get_elements_on_boundaries(KBs, ref count);
        Assert.Equal(4u, data.connectM.rows());
        Assert.Equal(6u, count);
    }

    [Fact]
    public void TetrameshRefusesEveryToken()
    {
        // A plain Exception is expected for any token, null included.
        Assert.Throws<Exception>(() => new Tetramesh("any token"));
        Assert.Throws<Exception>(() => new Tetramesh(null));
    }
}

public class DenseTextReadersAndListCopyTests
{
    static StreamReader Text(string s) => new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(s)));

    [Fact]
    public void DenseMatrixReaderSkipsColumnBrackets()
    {
        var a = new dense2D<double>();
        // Each bracketed group fills one column, so 0.5 1 2 is column 0 and 3 4 5 is column 1,
        // giving 3 rows. Lines end in a bare carriage return.
        Assert.Equal(0, DenseMatrixIO.ReadDenseTabbed(Text("2×3\r[0.5 1 2 [3 4 5 ]\r"), a));
        Assert.Equal(3u, a.rows());
        Assert.Equal(0.5, a.functorMethod(0, 0));
        Assert.Equal(3.0, a.functorMethod(0, 1));
    }

    [Fact]
    public void DenseVectorReaderFillsTheVector()
    {
        var v = new dense1D<uint>();
        Assert.Equal(0, MatrixTextIO.ReadDenseVector(Text("1 3[\n4 5 6\n]\n"), v));
        Assert.Equal(3u, v.size());
        Assert.Equal(6u, (uint)v.getAt(2));
    }

    [Fact]
    public void UniqueListCopiesTheRangeFromFirstToLast_AndAWholeListApart()
    {
        var source = new UniqueDenseList<uint>();
        foreach (uint x in new uint[] { 5, 6, 7, 8 }) source.push_back(x);
        // The range is half-open, from index 1 up to but not including 3, so the copy holds 6 and
        // 7.
        var part = new UniqueDenseList<uint>(1, 3, source);
        Assert.Equal(2u, part.size());
        Assert.Equal(6u, (uint)part.getAt(0));
        Assert.Equal(7u, (uint)part.getAt(1));

        var copy = new UniqueDenseList<uint>();
        // The copy is separate: adding 9 to it leaves the source without 9, and 8 keeps index 3.
        Assert.True(copy.CopyFrom(source));
        copy.push_back(9);
        Assert.False(source.contains(9));
        Assert.Equal(3u, copy.index(8));
    }
}
