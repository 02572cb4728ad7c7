/*
 * Serializes a Unity Vector2 with Json.NET's default object conversion, then inserts a leading
 * "Keys" array that names the x and y members it found, so the written object lists its component
 * names before their values. CanRead is false, so Json.NET reads Vector2 with its normal handling
 * instead.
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
	/// Converts a Vector2 to its JSON representation.
	/// </summary>
	/// <example>
	/// writer.WriteStartObject();
	/// writer.WritePropertyName("Keys");
	/// writer.WriteStartArray();
	/// writer.WriteValue("x");
	/// writer.WriteValue("y");
	/// writer.WriteEndArray();
	/// writer.WritePropertyName("x");
	/// writer.WriteValue(1.0f);
	/// writer.WritePropertyName("y");
	/// writer.WriteValue(5.0f);
	/// writer.WriteEndObject();
	/// </example>
	public class Vector2Converter : JsonConverter
	{
		public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer )
		{
			// The token comes from a fresh default serializer; the serializer passed in is not
			// used.
			var itemValue = JToken.FromObject(value);
			if ( itemValue.Type != JTokenType.Object )
			{
				itemValue.WriteTo(writer);
			}
			else
			{
				var o = (JObject) itemValue;
				// Keys lists x and y in the order they occur in the object; any other members stay
				// in the output but are left out of Keys.
				IList<string> propertyNames = o.Properties().Where(p => p.Name == "x" || p.Name == "y").Select(p => p.Name).ToList();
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
			return objectType == typeof(Vector2);
		}
	}
}
