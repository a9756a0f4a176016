/*
 * Reads and writes dense vectors as text in a bracketed layout: a count header ending in "[",
 * whitespace-separated values, then "]". Each reader clears the target vector and reads lines from
 * the stream. It converts every token with the TypeDescriptor converter for the element type and
 * stops once the count taken from the header is reached. The writer and the console printer emit
 * that layout with a line break after every p elements. No state is shared between the methods;
 * each works only on the vector and stream it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.ComponentModel;
using devDept.Meshing;
#nullable disable warnings

internal static class MatrixTextIO
{
    public static int ReadDenseVector<T>(StreamReader file, dense1D<T> dvector)
        where T : new()
    {
        string s;

        int size = 0;
        int cols = 0;
        List<T> vec = new();
        T val = default(T);

        dvector.clear();

        if (file != null)
            while ((s = file.ReadLine()) != null)
            {
                if (s == string.Empty)
                    continue;

                if (s.Contains('['))
                {
                    // A header such as "3 4[" splits on non-word characters into "3", "4" and "",
                    // so cols is 3, size is 4, and 12 values are expected; values after "[" on
                    // this line are not parsed.
                    string[] words = Regex.Split(s, "[\\W]");

                    cols = Convert.ToInt32(words[0]);

                    // A header like "5[" leaves words[1] empty, so the expected count becomes 0
                    // and the loop stops after this line with nothing read.
                    if (words[1] == string.Empty)
                        size = 0;
                    else
                        size = Convert.ToInt32(words[1]);

                    if (s.Contains(']'))
                        break;
                }
                else
                {
                    string[] elements = s.Split([' ', '\r']).Where(x => !string.IsNullOrEmpty(x)).ToArray();

                    foreach (string elem in elements)
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));

                        // If the converter cannot convert from string, val keeps its previous
                        // value (default at first) and that value is still added.
                        if (converter.CanConvertFrom(elem.GetType()))
                            val = (T)converter.ConvertFrom(elem);

                        vec.Add(val);
                    }
                }

                // Stops reading as soon as the collected count matches the header, even if the
                // stream continues.
                if (vec.Count == size * cols)
                    break;
            }

        foreach (T elem in vec)
            dvector.push_back(elem);

        // The elements read are pushed before this check, so on a count mismatch the vector is
        // still filled and only the return value signals the shortfall.
        if (vec.Count != size * cols)
            return -1;

        return 0;
    }


    public static int ReadDenseVectorTokens<T>(StreamReader file, dense1D<T> vec, string trailer)
        where T : new()
    {
        string s;

        int size = 0;
        List<T> dvector = new();
        T val = default(T);

        vec.clear();

        if (file != null)
            while ((s = file.ReadLine()) != null)
            {
                if (s == string.Empty)
                    continue;

                if (s.Contains('['))
                    size = Convert.ToInt32(Regex.Split(s, "[\\W]")[0]);

                if (s.Contains('['))
                    s = s.Split('[')[1];

                string[] elements;

                if (s.Contains(']'))
                {
                    elements = s.Split([' ', '\r', ']']);

                    elements = elements.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                }
                else
                    elements = s.Split([' ', '\r']).Where(x => !string.IsNullOrEmpty(x)).ToArray();


                foreach (string elem in elements)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));

                    if (converter.CanConvertFrom(elem.GetType()))
                    {
                        val = (T)converter.ConvertFrom(elem);
                        dvector.Add(val);
                    }
                    else
                    {
                        // Tokens the converter rejects are parsed as Int32 and added through
                        // dynamic, which relies on a runtime conversion to T.
                        dynamic number = Convert.ToInt32(elem);
                        dvector.Add(number);
                    }
                }

                if (dvector.Count == size)
                    break;
            }

        foreach (T elem in dvector)
            vec.push_back(elem);

        // Returns 0 whether or not the count matched.
        return 0;
    }



    public static int ReadDenseVectorFromText<V>(dense1D<V> dvector, StreamReader file)
        where V : new()
    {
        string s;

        uint position = 0,
             expected = 0;

        V val = default(V);

        dvector.clear();

        if (file != null)
        {
            while ((s = file.ReadLine()) != null)
            {
                if (s == string.Empty)
                    continue;

                if (s.Contains(']'))
                    s = s.Trim(']');

                if (s.Contains('['))
                {
                    string[] words = Regex.Split(s, "[\\W]");

                    // "3 4[" yields 3 * 4 = 12 expected elements; unlike ReadDenseVector, both
                    // numbers must be present.
                    expected = Convert.ToUInt32(words[0]) * Convert.ToUInt32(words[1]);
                }
                else
                {
                    string[] elements = s.Split([' ', '\r']).Where(x => !string.IsNullOrEmpty(x)).ToArray();

                    foreach (string elem in elements)
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(V));

                        if (converter.CanConvertFrom(elem.GetType()))
                            val = (V)converter.ConvertFrom(elem);

                        // Elements are inserted at a running position starting at 0, so they keep
                        // their file order.
                        dvector.insert(position, val);
                        position++;
                    }
                }

                if (dvector.size() == expected)
                    break;
            }

            // Returns 0 only when the element count equals the header product; a null stream or a
            // short file returns -1.
            if (dvector.size() == expected)
                return 0;
        }

        return -1;
    }




    public static void WriteDenseVectorBlocks<V>(StreamWriter file, dense1D<V> vec, string mode, uint p)
        where V : new()
    {
        uint size = vec.size(),
             position = vec.begin();

        // For 5 elements and p = 2 the output is "5[a b \r\nc d \r\ne ]\r\n": each value is
        // followed by a space and each full row of p by a line break.
        file.Write(size + "[");

        // The "multi" branch concatenates items directly, while the other branch writes null items
        // as empty text through an explicit check.
        if (mode == "multi")
        {
            while (size >= p)
            {
                size -= p;

                for (uint i = 0; i < p; i++)
                {
                    file.Write(vec.getAt(position) + " ");
                    position++;
                }

                file.Write("\r\n");
            }

            // Writes the remaining size % p elements on the line that "]" closes.
            while (size-- > 0)
            {
                file.Write(vec.getAt(position) + " ");
                position++;
            }

        }

        else
        {
            while (size >= p)
            {
                size -= p;

                for (uint i = 0; i < p; i++)
                {
                    V item = vec.getAt(position);

                    file.Write((item != null ? item.ToString() : null) + " ");
                    position++;
                }

                file.Write("\r\n");
            }

            while (size-- > 0)
            {
                V item = vec.getAt(position);

                file.Write((item != null ? item.ToString() : null) + " ");
                position++;
            }
        }

        file.Write("]\r\n");
    }



    /// <summary>
    /// Prints the same layout as the writer to the console. When the size is an exact multiple of
    /// p, "]" ends up alone on the last line.
    /// </summary>
    public static void PrintDenseMatrix<V>(dense1D<V> vec, uint p)
        where V : new()
    {
        uint size = vec.size(),
             position = vec.begin();

        Console.Write(size + "[");

        while (size >= p)
        {
            size -= p;

            for (uint i = 0; i < p; i++)
            {
                var item = vec.getAt(position);
                Console.Write(item + " ");
                position++;
            }

            Console.WriteLine();
        }

        while (size-- > 0)
        {
            var item = vec.getAt(position);
            Console.Write(item + " ");
            position++;
        }

        Console.WriteLine("]");
    }
}
