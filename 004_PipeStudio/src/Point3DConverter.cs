/*
 * Json.NET converter that stores a Point3D as one string "X, Y, Z" with dot decimals and parses
 * that form back into a Point3D.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace PipeStudio
{
    class Point3DConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(Point3D));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Point3D p = (Point3D)value;
            // For example, the point (1,5; 2; 3) on a comma-decimal culture is written as "1.5, 2,
            // 3".
            writer.WriteValue(string.Format("{0}, {1}, {2}", p.X.ToString().Replace(',','.'), p.Y.ToString().Replace(',', '.'), p.Z.ToString().Replace(',', '.')));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
                return null;
            // Splits on commas and parses each part with the invariant culture, which accepts the
            // space left after each comma; fewer than three parts leave the rest at 0, and more
            // than three throws when indexing past dd.
            string[] ss = reader.Value.ToString().Split(',');
            double[] dd = new double[3];
            int i = 0;
            foreach(string s in ss)
            {
                dd[i] = Convert.ToDouble(s, CultureInfo.InvariantCulture );
                i++;
            }
            return new Point3D(dd[0],dd[1],dd[2]);
        }
    }
}
