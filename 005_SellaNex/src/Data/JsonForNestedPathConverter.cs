/*
 * Members lists the serializable fields and properties of a type and its base types, each with its
 * path. ReadJson looks up each path in the loaded object, and WriteJson builds nested objects
 * along the dotted parts before writing the whole tree at once. Both methods use the same member
 * list, so a member that is written is also read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SellaNex.Data {
	/// <summary>
	/// Reads and writes the members of a class by their [JsonProperty] names taken as dotted paths:
	/// "Config.Programming" is the key "Programming" inside the object "Config". Private members with
	/// [JsonProperty] take part, as with the default serializer; [JsonIgnore] members don't.
	/// </summary>
	public class JsonForNestedPathConverter : JsonConverter {
		/// <summary>
		/// Answers true for every type, so it converts whatever type it is attached to.
		/// </summary>
		public override bool CanConvert(Type objectType) => true;

		static IEnumerable<(MemberInfo member, Type type, string path)> Members(Type t) {
			// Walks from the type up to, but not including, object with DeclaredOnly, because a
			// plain GetMembers would miss the private members of base types.
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var f = m as FieldInfo;
					var p = m as PropertyInfo;
					// Skips the backing fields of auto-properties, because the property itself is
					// listed.
					if ((f == null && p == null) || (f != null && f.Name.Contains("k__BackingField")) || m.GetCustomAttribute<JsonIgnoreAttribute>() != null)
						continue;
					// Indexers, and properties that lack a getter or a setter, are left out
					// because ReadJson and WriteJson both need them.
					if (p != null && (p.GetIndexParameters().Length > 0 || !p.CanRead || !p.CanWrite))
						continue;
					var attr = m.GetCustomAttribute<JsonPropertyAttribute>();
					bool isPublic = f != null ? f.IsPublic : p.GetMethod.IsPublic;
					if (attr == null && !isPublic)
						continue;
					yield return (m, f != null ? f.FieldType : p.PropertyType, attr?.PropertyName ?? m.Name);
				}
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
			if (reader.TokenType == JsonToken.Null)
				return null;
			var jo = JObject.Load(reader);
			// The true argument allows a non-public parameterless constructor.
			var target = existingValue ?? Activator.CreateInstance(objectType, true);
			foreach (var (member, type, path) in Members(objectType)) {
				var token = jo.SelectToken(path);
				// A path that is not in the JSON leaves the member at its current value.
				if (token == null)
					continue;
				// Passes the serializer on, so its settings and converters also apply to nested
				// values.
				var value = token.ToObject(type, serializer);
				if (member is FieldInfo f) f.SetValue(target, value);
				else ((PropertyInfo)member).SetValue(target, value);
			}
			return target;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
			var root = new JObject();
			foreach (var (member, type, path) in Members(value.GetType())) {
				var v = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value);
				var parts = path.Split('.');
				var obj = root;
				foreach (var part in parts.Take(parts.Length - 1))
					obj = (JObject)(obj[part] ?? (obj[part] = new JObject()));
				// A null member is written as an explicit null instead of being left out.
				obj[parts.Last()] = v == null ? JValue.CreateNull() : JToken.FromObject(v, serializer);
			}
			root.WriteTo(writer);
		}
	}
}
