/*
 * Json.NET converter that writes a whole Point3D array as one JSON string holding a bracketed list
 * of quoted "X, Y, Z" texts, and reads such a string back by deserializing its content as a
 * Point3D array.
 */
using System;
using System.Linq;
using devDept.Geometry;
using Newtonsoft.Json;

namespace PipeStudio
{
    class Point3DArrayConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(Point3D));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string s = "[ ";
            foreach (Point3D p in value as Point3D[])
            {
                // Null entries are dropped, and Replace turns a comma decimal separator into a
                // dot, so the text reads the same on any culture.
                if (p != null)
                    s += "\"" + string.Format("{0}, {1}, {2}", p.X.ToString().Replace(',', '.'), p.Y.ToString().Replace(',', '.'), p.Z.ToString().Replace(',', '.')) + "\",";
            }
            // Cuts the trailing comma; with no non-null points it cuts the space of "[ " instead,
            // so the result is "[]".
            s = s.Substring(0, s.Count() - 1);
            s += "]";
            writer.WriteValue(s);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
                return null;
            Point3D[] points = JsonConvert.DeserializeObject<Point3D[]>(reader.Value.ToString()); ;
            return points;
        }
    }
}
