/*
 * Generated serializers drive these helpers. Before writing or reading an object, a serializer
 * hands its buffer to GetBuffer. SerializeObject or DeserializeContainer then takes that buffer.
 * While writing, the buffer is made current, so each PutValue first writes the key the serializer
 * has set in it. While reading, ReadContainer sets the buffer's key or index and then points
 * parser.Current at that entry before each callback. Both buffer slots are per thread, and nesting
 * saves and restores them, so a serializer that recurses into another one keeps its own position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// The part every stream serializer shares: it walks objects, lists and dictionaries, keeps the
    /// serializers' buffers on the field at hand, and converts values.
    /// </summary>
    public class Commons
    {
        /// <summary>
        /// The buffer of the container being written: values go under its key or index.
        /// </summary>
        [ThreadStatic]
        private static Buffer _current;

        /// <summary>
        /// The buffer that the next SerializeObject or DeserializeContainer works with.
        /// </summary>
        [ThreadStatic]
        private static Buffer _next;

        /// <summary>
        /// The protected constructor means only subclasses such as Codegen.Commons can be created;
        /// every member is static.
        /// </summary>
        protected Commons()
        {
        }

        public static void GetBuffer(IStreamComposer streamComposer, ref Buffer buffer)
        {
            // Reset clears key and index, so a buffer left over from an earlier object starts
            // clean; a null buffer is created and handed back to the caller.
            _next = Reset(ref buffer);
        }

        public static void GetBuffer(IStreamParser streamParser, ref Buffer buffer)
        {
            _next = Reset(ref buffer);
        }

        private static Buffer Reset(ref Buffer buffer)
        {
            if (buffer == null)
            {
                buffer = new Buffer();
            }
            // A default KeyString holds null, so the buffer starts in index mode.
            buffer.key = default(Buffer.KeyString);
            buffer.index = 0;
            return buffer;
        }

        private static Buffer TakeNext()
        {
            // Clearing _next makes each buffer count for one SerializeObject or
            // DeserializeContainer only; one that calls TakeNext without a GetBuffer before it
            // gets null.
            Buffer buffer = _next;
            _next = null;
            return buffer;
        }

        /// <summary>
        /// Writes an object under the current key or index, calling back for one field at a time
        /// until the serializer reports the end. Null is written as null.
        /// </summary>
        public static void SerializeObject(IStreamComposer streamComposer, IStreamSerializer serializer, object serializable)
        {
            // The buffer is taken before anything is written, so even a null object uses up the
            // pending one.
            Buffer buffer = TakeNext();
            // The key comes from the parent's buffer and goes out before the value, as object
            // members need it to.
            PutSlot(streamComposer);
            if (serializable == null)
            {
                streamComposer.PutNull();
                return;
            }
            streamComposer.BeginObject();
            // Inside the object, the serializer's buffer becomes current, so each field it writes
            // is preceded by the key it put in that buffer.
            Within(buffer, () =>
            {
                while (serializer.SerializationCallback(streamComposer, ref serializable) == SerializationState.Next)
                {
                }
            });
            streamComposer.EndObject();
        }

        public static void PutList<T>(IStreamComposer streamComposer, IList<T> list, Action<IStreamComposer, T> put)
        {
            PutSlot(streamComposer);
            if (list == null)
            {
                streamComposer.PutNull();
                return;
            }
            streamComposer.BeginList(list.Count);
            // A new buffer has an empty key, so elements are written in index mode, with no keys.
            var slot = new Buffer();
            Within(slot, () =>
            {
                for (int i = 0; i < list.Count; i++)
                {
                    slot.index = i;
                    put(streamComposer, list[i]);
                }
            });
            streamComposer.EndList();
        }

        /// <summary>
        /// Writes a dictionary as an object whose keys are the dictionary keys as text.
        /// </summary>
        public static void PutDictionary<K, V>(IStreamComposer streamComposer, IDictionary<K, V> dictionary, Action<IStreamComposer, V> put)
        {
            PutSlot(streamComposer);
            if (dictionary == null)
            {
                streamComposer.PutNull();
                return;
            }
            streamComposer.BeginObject();
            var slot = new Buffer();
            Within(slot, () =>
            {
                foreach (KeyValuePair<K, V> pair in dictionary)
                {
                    // Keys are written as invariant text, so 5 gives "5" and 1.5 gives "1.5" on
                    // any locale.
                    slot.key.Set(Convert.ToString(pair.Key, CultureInfo.InvariantCulture));
                    put(streamComposer, pair.Value);
                }
            });
            streamComposer.EndObject();
        }

        /// <summary>
        /// The finally block puts back the parent buffer even when a write throws, so the keys of
        /// the surrounding object stay correct.
        /// </summary>
        private static void Within(Buffer buffer, Action write)
        {
            Buffer parent = _current;
            _current = buffer;
            try
            {
                write();
            }
            finally
            {
                _current = parent;
            }
        }

        private static void PutSlot(IStreamComposer streamComposer)
        {
            Buffer current = _current;
            // At top level (_current is null) or inside a list, no key is written.
            if (current != null && current.IdIsKey)
            {
                streamComposer.PutKey(current.key.ToString());
            }
        }

        public static void PutValue(IStreamComposer streamComposer, string value)
        {
            PutSlot(streamComposer);
            if (value == null)
            {
                streamComposer.PutNull();
            }
            else
            {
                streamComposer.PutString(value);
            }
        }

        public static void PutValue(IStreamComposer streamComposer, int value)
        {
            PutSlot(streamComposer);
            streamComposer.PutInt(value);
        }

        public static void PutValue(IStreamComposer streamComposer, bool value)
        {
            PutSlot(streamComposer);
            streamComposer.PutBool(value);
        }

        public static void PutValue(IStreamComposer streamComposer, float value)
        {
            PutSlot(streamComposer);
            // A float is widened to double; AMF3 has no single-precision type.
            streamComposer.PutDouble(value);
        }

        public static void PutValue(IStreamComposer streamComposer, double value)
        {
            PutSlot(streamComposer);
            streamComposer.PutDouble(value);
        }

        public static void PutValue<T>(IStreamComposer streamComposer, T value)
        {
            // The type is checked on the boxed value, so what decides is the runtime type and not
            // T; for example, a long throws.
            switch ((object)value)
            {
                case null:
                    PutValue(streamComposer, (string)null);
                    break;
                case string text:
                    PutValue(streamComposer, text);
                    break;
                case bool flag:
                    PutValue(streamComposer, flag);
                    break;
                case int number:
                    PutValue(streamComposer, number);
                    break;
                case double number:
                    PutValue(streamComposer, number);
                    break;
                case float number:
                    PutValue(streamComposer, number);
                    break;
                default:
                    throw new NotSupportedException("No stream form for " + value.GetType());
            }
        }

        /// <summary>
        /// Reads the object at the read position: for each of its keys the serializer's buffer is set
        /// to the key and the callback reads the value. Returns null for null; an empty object gives a
        /// new instance of the target type.
        /// </summary>
        /// <param name="unused">Passed as false by every caller; it changes nothing.</param>
        public static object DeserializeContainer(IStreamParser streamParser, IStreamSerializer serializer, bool unused = false)
        {
            object context = null;
            // The buffer taken here is the one the serializer passed to GetBuffer just before.
            ReadContainer(streamParser, serializer, TakeNext(), ref context);
            // An empty object triggers no callback, so no instance would exist without this; the
            // target type needs a public parameterless constructor. A null, or an empty list,
            // returns null.
            if (context == null && streamParser.Current is Dictionary<string, object>)
            {
                context = Activator.CreateInstance(serializer.GetTargetType());
            }
            return context;
        }

        /// <summary>
        /// Like DeserializeContainer, into an existing object. Update does not call GetBuffer, so the
        /// serializer's own buffer field is fetched here.
        /// </summary>
        public static void UpdateContainer(IStreamParser streamParser, IStreamSerializer serializer, object serializable, bool unused = false)
        {
            // The serializer type must declare a static field named _buffer; if it does not,
            // GetField returns null and the next line throws NullReferenceException.
            FieldInfo field = serializer.GetType().GetField("_buffer", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var buffer = (Buffer)field.GetValue(null);
            // Reset may create the buffer, so it is stored back into the serializer's field.
            field.SetValue(null, Reset(ref buffer));
            ReadContainer(streamParser, serializer, buffer, ref serializable);
        }

        /// <summary>
        /// A list where an object is expected reaches the callback in index mode, element by element.
        /// </summary>
        private static void ReadContainer(IStreamParser streamParser, IStreamSerializer serializer, Buffer buffer, ref object context)
        {
            object value = streamParser.Current;
            if (value == null)
            {
                return;
            }
            try
            {
                var map = value as Dictionary<string, object>;
                if (map != null)
                {
                    foreach (KeyValuePair<string, object> entry in map)
                    {
                        // The key is set before Current moves to the entry's value, so the
                        // callback can tell which field it is reading.
                        buffer.key.Set(entry.Key);
                        streamParser.Current = entry.Value;
                        serializer.DesrializationCallback(streamParser, ref context);
                    }
                    return;
                }
                // Anything other than a map or a list throws InvalidCastException here.
                var list = (List<object>)value;
                for (int i = 0; i < list.Count; i++)
                {
                    buffer.index = i;
                    streamParser.Current = list[i];
                    serializer.DesrializationCallback(streamParser, ref context);
                }
            }
            finally
            {
                // Current is put back to the container, so the caller's view stays the same after
                // the walk, even when a callback throws.
                streamParser.Current = value;
            }
        }

        public static int DeserializeInt(IStreamParser streamParser)
        {
            // Convert rounds doubles to the nearest even (2.5 gives 2), parses strings with the
            // invariant culture, and turns null into 0.
            return Convert.ToInt32(streamParser.Current, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Bytes travel as ints; only the low byte is kept.
        /// </summary>
        public static byte DeserializeByte(IStreamParser streamParser)
        {
            // For example, 300 gives 44.
            return (byte)DeserializeInt(streamParser);
        }

        public static float DeserializeFloat(IStreamParser streamParser)
        {
            return Convert.ToSingle(streamParser.Current, CultureInfo.InvariantCulture);
        }

        public static double DeserializeDouble(IStreamParser streamParser)
        {
            return Convert.ToDouble(streamParser.Current, CultureInfo.InvariantCulture);
        }

        public static bool DeserializeBool(IStreamParser streamParser)
        {
            // Numbers count as true when nonzero; strings must read "true" or "false", in any
            // case.
            return Convert.ToBoolean(streamParser.Current, CultureInfo.InvariantCulture);
        }

        public static string DeserializeString(IStreamParser streamParser)
        {
            object value = streamParser.Current;
            // Non-string values turn into invariant text, so 1.5 gives "1.5".
            return value == null ? null : (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture);
        }

        public static TList GetList<TList, T>(IStreamParser streamParser, Func<IStreamParser, T> get) where TList : IList<T>, new()
        {
            object value = streamParser.Current;
            if (value == null)
            {
                // For a reference-type list this is null, not an empty list.
                return default(TList);
            }
            var list = new TList();
            try
            {
                foreach (object item in (List<object>)value)
                {
                    // Each element becomes Current while get reads it; the finally block puts the
                    // list back.
                    streamParser.Current = item;
                    list.Add(get(streamParser));
                }
            }
            finally
            {
                streamParser.Current = value;
            }
            return list;
        }

        /// <summary>
        /// Reads an object into a dictionary, converting its keys to K.
        /// </summary>
        public static TDict GetDictionary<TDict, K, V>(IStreamParser streamParser, Func<IStreamParser, V> get) where TDict : IDictionary<K, V>, new()
        {
            object value = streamParser.Current;
            if (value == null)
            {
                return default(TDict);
            }
            var dictionary = new TDict();
            try
            {
                foreach (KeyValuePair<string, object> entry in (Dictionary<string, object>)value)
                {
                    streamParser.Current = entry.Value;
                    // Keys go through Convert.ChangeType, so "5" becomes 5 when K is int. If two
                    // keys end up equal, such as "05" and "5", the later one wins.
                    dictionary[(K)Convert.ChangeType(entry.Key, typeof(K), CultureInfo.InvariantCulture)] = get(streamParser);
                }
            }
            finally
            {
                streamParser.Current = value;
            }
            return dictionary;
        }
    }
}
