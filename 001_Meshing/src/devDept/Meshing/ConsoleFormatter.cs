/*
 * Formats and reads fixed-width fields: numbers are right-aligned in a field of the given width
 * and turn into asterisks when they do not fit, console text is cut to width, and the date and
 * time are formatted from resource patterns. Every writer first calls ohh on the Output with the
 * field width and then passes the finished string to Writer.ogn. For the number writers that
 * string is always exactly width characters long.
 */
namespace devDept.Meshing
{
    internal sealed class ConsoleFormatter
    {
        public ConsoleFormatter() : base()
        {
        }

        /// <summary>
        /// Reads one console line and keeps at most its first width characters.
        /// </summary>
        public static void WriteConsoleText(devDept.Meshing.Output output, int width)
        {
            string text = System.Console.ReadLine();
            if (text.Length > width)
            {
                text = text.Substring(0, width);
            }

            output.ohh(width);
            devDept.Meshing.Writer.ogn(output, text);
        }

        /// <summary>
        /// Builds a custom .NET format of width characters whose last digits places are '0' and
        /// whose other places are '#', so at least digits digits are shown. For width 5 and digits
        /// 2 the pattern is ###00, so 7 becomes 07 and is left-padded to "   07". digits must not
        /// exceed width.
        /// </summary>
        public static void WriteInteger(devDept.Meshing.Output output, int value, int width, int digits)
        {
            output.ohh(width);
            string text;
            var pattern = new char[width];
            int index;
            for (index = 0; index < pattern.Length; index++)
            {
                pattern[index] = '#';
            }

            int digit;
            for (digit = 0; digit < digits; digit++)
            {
                pattern[digit] = '0';
            }

            System.Array.Reverse(pattern);
            string format = new string(pattern);
            text = value.ToString(format);
            // A result longer than the field, such as a sign plus too many digits, is replaced by
            // width asterisks rather than being cut.
            if (text.Length > width)
            {
                text = new string('*', width);
            }
            else
            {
                text = new string(' ', width - text.Length) + text;
            }

            devDept.Meshing.Writer.ogn(output, text);
        }

        public static void WriteFloat(devDept.Meshing.Output output, float value, int width, int decimals)
        {
            output.ohh(width);
            string text = string.Empty;
            // Unless width is at least decimals + 3, the whole field is asterisks.
            if (width <= decimals + 2)
            {
                text = new string('*', width);
            }
            else
            {
                // The pattern has decimals '0' places after a point and '#' places before it.
                // Width 8 with decimals 3 gives ####.000, so 3.14159 formats as 3.142. The point
                // in a .NET format stands for the current culture's decimal separator.
                var pattern = new char[width];
                int index;
                for (index = 0; index < pattern.Length; index++)
                {
                    pattern[index] = '#';
                }

                int digit;
                for (digit = 0; digit < decimals; digit++)
                {
                    pattern[digit] = '0';
                }

                pattern[decimals] = '.';
                System.Array.Reverse(pattern);
                string format = new string(pattern);
                text = value.ToString(format);
            }

            if (text.Length > width)
            {
                text = new string('*', width);
            }
            else
            {
                text = new string(' ', width - text.Length) + text;
            }

            devDept.Meshing.Writer.ogn(output, text);
        }

        /// <summary>
        /// Parses the text from input.lpk(1, width) with the current culture; on failure value is 0
        /// and false is returned. Unless the text contains the resource marker, the decimals are
        /// implied: with decimals 2, the text 1234 yields 12.34.
        /// </summary>
        public static bool ReadFloat(devDept.Meshing.Output input, int width, int decimals, out float value)
        {
            var text = input.lpk(1, width).ToString();
            float parsed;
            var ok = float.TryParse(text, out parsed);
            value = parsed;
            if (!text.Contains(ResourceStrings.GetString(1920767748)))
            {
                value = value * (float)(System.Math.Pow(10, -decimals));
            }

            return ok;
        }

        public static void WriteTimestamps(devDept.Meshing.Output dateOutput, devDept.Meshing.Output timeOutput)
        {
            var now = System.DateTime.Now;
            dateOutput.ohh(8);
            timeOutput.ohh(10);
            devDept.Meshing.Writer.ogn(dateOutput, now.ToString(ResourceStrings.GetString(1920767756)));
            devDept.Meshing.Writer.ogn(timeOutput, now.ToString(ResourceStrings.GetString(1920767773)));
        }
    }
}
