using System.IO;
using devDept.Meshing;

/// <summary>
/// The vector sections of data_type files: a tag line, then the vector in MatrixTextIO's
/// "size[e1 e2 ...]" blocks of p values per line.
/// </summary>
internal static class DenseVectorIO
{
    public static void WriteFormatted<V>(StreamWriter strm, dense1D<V> vec, string tag, uint p) where V : new()
    {
        strm.Write("\r" + tag + "\r");
        MatrixTextIO.WriteDenseVectorBlocks(strm, vec, tag, p);
    }

    public static int ReadIndices<V>(StreamReader strm, dense1D<V> vec) where V : new()
    {
        return MatrixTextIO.ReadDenseVectorTokens(strm, vec, null);
    }

    public static int ReadValues<T>(StreamReader strm, dense1D<T> vec, string tag) where T : new()
    {
        return MatrixTextIO.ReadDenseVectorTokens(strm, vec, tag);
    }
}
