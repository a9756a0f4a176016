// Plain stand-in for the formatted text unit that ConsoleFormatter
// (001_Meshing/src/devDept/Meshing/ConsoleFormatter.cs) writes its fields to and reads them from.
// No caller shows more of it than a field width, an append and a read of a span, and no public
// call of the library reaches it, so it only keeps the text written to it.
using System.Text;

namespace devDept.Meshing
{
    internal sealed class Output
    {
        internal StringBuilder text = new StringBuilder();
        internal int width;

        /// <summary>
        /// Sets the width of the next field.
        /// </summary>
        public void ohh(int width) { this.width = width; }

        /// <summary>
        /// The width characters from the 1-based position start, or fewer at the end of the text.
        /// </summary>
        public string lpk(int start, int width)
        {
            int from = System.Math.Min(start - 1, text.Length);
            return text.ToString(from, System.Math.Min(width, text.Length - from));
        }
    }

    internal static class Writer
    {
        public static void ogn(Output output, string field) { output.text.Append(field); }
    }
}
