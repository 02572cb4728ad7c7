/*
 * Serializes a Unity Vector4 the same way as the Vector2 and Vector3 converters: default object
 * conversion, plus a leading "Keys" array naming the w, x, y and z members present. Reading is
 * left to Json.NET's normal handling.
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
	/// Converts a Vector4 to its JSON representation.
	/// </summary>
	public class Vector4Converter : JsonConverter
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
				// Testing "w" first does not put it first in Keys; the names keep the object's
				// member order.
				IList<string> propertyNames = o.Properties().Where(p => p.Name == "w" || p.Name == "x" || p.Name == "y" || p.Name == "z").Select(p => p.Name).ToList();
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
			return objectType == typeof(Vector4);
		}
	}
}
