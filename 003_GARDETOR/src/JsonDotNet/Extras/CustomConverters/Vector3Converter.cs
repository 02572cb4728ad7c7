/*
 * Serializes a Unity Vector3 with Json.NET's default object conversion, then puts a "Keys" array
 * first, naming the x, y and z members found, ahead of the component values. A token that is not a
 * JSON object is written unchanged. CanRead is false, so reading Vector3 uses Json.NET's normal
 * handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
	/// <summary>
	/// Converts a Vector3 to its JSON representation.
	/// </summary>
	/// <example>
	/// writer.WriteStartObject();
	/// writer.WritePropertyName("Keys");
	/// writer.WriteStartArray();
	/// writer.WriteValue("x");
	/// writer.WriteValue("y");
	/// writer.WriteValue("z");
	/// writer.WriteEndArray();
	/// writer.WritePropertyName("x");
	/// writer.WriteValue(1.0f);
	/// writer.WritePropertyName("y");
	/// writer.WriteValue(5.0f);
	/// writer.WritePropertyName("z");
	/// writer.WriteValue(-2.2f);
	/// writer.WriteEndObject();
	/// </example>
	public class Vector3Converter : JsonConverter
	{
		public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer )
		{
			var itemValue = JToken.FromObject(value);
			if ( itemValue.Type != JTokenType.Object )
			{
				itemValue.WriteTo(writer);
			}
			else
			{
				var o = (JObject) itemValue;
				// Keys follows the object's own member order, not the order of the tests here;
				// other members are written but not listed.
				IList<string> propertyNames = o.Properties().Where(p => p.Name == "x" || p.Name == "y" || p.Name == "z").Select(p => p.Name).ToList();
				o.AddFirst(new JProperty("Keys", new JArray(propertyNames)));
				o.WriteTo(writer);
			}
		}
		
		public override object ReadJson( JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer )
		{
			throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
		}
		
		public override bool CanRead
		{
			get{ return false; }
		}
		
		public override bool CanConvert( Type objectType )
		{
			return objectType == typeof(Vector3);
		}
	}
}
