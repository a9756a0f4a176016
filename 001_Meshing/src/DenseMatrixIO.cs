/*
 * Reads and writes dense2D matrices as text: a "rows×cols" header followed by whitespace-separated
 * values, optionally in square brackets. The readers clear the target and gather converted tokens
 * in a flat list until rows*cols values arrive. They then resize the matrix and copy the list in.
 * ReadDense fills row by row, while ReadDenseTabbed also splits on tabs and stores the transpose.
 * WriteDense emits row-major text, and WriteDenseFormatted writes columns first under a swapped
 * header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using devDept.Meshing;

internal static class DenseMatrixIO
{
  /// <summary>
  /// Returns -199 when resize fails, -1 when the number of values read differs from rows*cols, and
  /// 0 otherwise.
  /// </summary>
  public static int ReadDense<T>(StreamReader infile, dense2D<T> a) where T:new() {
    String buf;
    Int32 rowsRead = 0;
    Int32 colsRead = 0;
    T value = default(T);
    a.clear();
    List<T> data = new List<T>();
    if(infile != null) {
      while ((buf = infile.ReadLine()) != null) {
        if(buf == String.Empty) {
          continue;
        }
        if(buf.Contains("[")) {
          buf = buf.Replace('[', ' ').Trim(']');
        }
        if(buf.Contains("×")) {
          String[] dim = Regex.Split(buf, "×");
          rowsRead = Convert.ToInt32(dim[0]);
          colsRead = Convert.ToInt32(dim[1]);
        } else {
          // A token that T's converter cannot take from a string still adds an entry, repeating
          // the last converted value or default(T).
          foreach (String x in buf.Split('\r',' ').Where(c => !String.IsNullOrEmpty(c)).ToArray()) {
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            if(tc.CanConvertFrom(x.GetType())) {
              value = (T)tc.ConvertFrom(x);
            }
            data.Add(value);
          }
        }
        // Stops after the last expected value, so any text after the matrix stays unread in the
        // stream.
        if(data.Count == rowsRead*colsRead) {
          break;
        }
      }
    }
    if(!a.resize(Convert.ToUInt32(rowsRead), Convert.ToUInt32(colsRead))) {
      return -199;
    }
    for (UInt32 r=0; r<rowsRead; ++r) {
      for (UInt32 c=0; c<colsRead; ++c) {
        // Row-major copy: with a 2×3 header, element (1,2) comes from data[1*3+2] = data[5].
        a.insertAt(r,c, data[Convert.ToInt32(r*colsRead+c)]);
      }
    }
    if(data.Count != rowsRead*colsRead) {
      return -1;
    }
    return 0;
  }
  public static int ReadDenseTabbed<T>(StreamReader infile, dense2D<T> a) where T:new() {
    String buf;
    Int32 rowsRead = 0;
    Int32 colsRead = 0;
    T value = default(T);
    a.clear();
    List<T> data = new List<T>();
    if(infile != null) {
      while ((buf = infile.ReadLine()) != null) {
        if(buf == String.Empty || Regex.IsMatch(buf, "^\r$")) {
          continue;
        }
        if(buf.Contains("[")) {
          buf = buf.Replace('[', ' ').Trim(']');
          if(buf == String.Empty || Regex.IsMatch(buf, "^\r$")) {
            continue;
          }
        }
        if(buf.Contains("×")) {
          String[] dim = Regex.Split(buf, "×");
          rowsRead = Convert.ToInt32(dim[0]);
          colsRead = Convert.ToInt32(dim[1]);
        } else {
          foreach (String x in buf.Split('\r',' ','\t').Where(c => !String.IsNullOrEmpty(c)).ToArray()) {
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            if(tc.CanConvertFrom(x.GetType())) {
              value = (T)tc.ConvertFrom(x);
            }
            data.Add(value);
          }
        }
        if(data.Count == rowsRead*colsRead) {
          break;
        }
      }       
    }
    // Dimensions are swapped here: a 2×3 header yields a 3×2 matrix, and the fourth value (r=1,
    // c=0) lands at (0,1).
    if(!a.resize(Convert.ToUInt32(colsRead), Convert.ToUInt32(rowsRead))) {
      return -199;
    }
    int count = 0;
    for (UInt32 r=0; r<rowsRead; ++r) {
      for (UInt32 c=0; c<colsRead; ++c) {
        a.insertAt(c,r, data[count]);
        ++count;
      }
    }
    if(data.Count != rowsRead*colsRead) {
      return -1;
    }
    return 0;
  }
  public static void WriteDense<T>(StreamWriter outfile, dense2D<T> a) where T:new() {
    UInt32 r = a.rows();
    UInt32 c = a.cols();
    outfile.Write(r+"×"+c+"\r");
    for (UInt32 i=0; i<r; ++i) {
      outfile.Write("[");
      for (UInt32 j=0; j<c; ++j) {
        outfile.Write(a.functorMethod(i,j)+" ");
      }
    }
    // Each row opens with "[", but a single "]" closes the whole matrix, all on one \r-terminated
    // line after the header.
    outfile.Write("]\r");
  }
  public static void WriteDenseFormatted<T>(StreamWriter outfile, dense2D<T> a, string comment) where T:new() {
    UInt32 r = a.rows(), c = a.cols();
    outfile.Write("\r" + comment + "\r");
    // The header is cols×rows and values go out column by column, which is the layout
    // ReadDenseTabbed transposes back to rows×cols.
    outfile.Write(c + "×" + r + "\r");
    if(comment == "//") {
      for (UInt32 j=0; j<c; ++j) {
        outfile.Write("[");
        for (UInt32 i=0; i<r; ++i) {
          // Through dynamic, T must have ToString(string) at run time, and "G" selects the general
          // numeric format.
          dynamic value = a.functorMethod(i,j);
          outfile.Write(String.Format("{0}", value.ToString("G") + " "));
        }
      }
    } else {
      for (UInt32 j=0; j<c; ++j) {
        outfile.Write("[");
        for (UInt32 i=0; i<r; ++i) {
          outfile.Write(a.functorMethod(i,j)+" ");
        }
      }
    }
    outfile.Write("]\r");
  }
}
