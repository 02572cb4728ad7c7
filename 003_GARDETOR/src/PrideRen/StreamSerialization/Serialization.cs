/*
 * Routes messages to per-type serializers looked up in a table that is built lazily from the
 * handlers of SetSerializedTypes. Adding or removing a handler clears the table, and the next
 * lookup rebuilds it under the lock by calling every handler. Lookup is by exact type, so
 * Serialize<T> uses the serializer of T while Serialize(object) uses that of the runtime type. A
 * type with no entry throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// Writes and reads messages through the serializer registered for their type.
    /// </summary>
    public static class Serialization
    {
        private static readonly object _sync = new object();
        private static Func<Dictionary<Type, IStreamSerializer>> _setSerializedTypes;
        private static Dictionary<Type, IStreamSerializer> _serializers;

        /// <summary>
        /// The provider attaches its table here in its static constructor, which nothing else runs.
        /// </summary>
        static Serialization()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Codegen.SerializationProvider).TypeHandle);
        }

        /// <summary>
        /// Each handler supplies type-to-serializer pairs; the table merges them on first use after a
        /// change.
        /// </summary>
        public static event Func<Dictionary<Type, IStreamSerializer>> SetSerializedTypes
        {
            add
            {
                lock (_sync)
                {
                    _setSerializedTypes += value;
                    // Dropping the table makes the next GetSerializer rebuild it with this
                    // handler's pairs included.
                    _serializers = null;
                }
            }
            remove
            {
                lock (_sync)
                {
                    _setSerializedTypes -= value;
                    _serializers = null;
                }
            }
        }

        public static void Serialize<T>(IStreamComposer streamComposer, T serializable)
        {
            GetSerializer(typeof(T)).Serialize(streamComposer, serializable);
        }

        /// <summary>
        /// Writes the message through the serializer of its runtime type.
        /// </summary>
        public static void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // A null message throws here from GetType, before any lookup.
            GetSerializer(serializable.GetType()).Serialize(streamComposer, serializable);
        }

        public static T Deserialize<T>(IStreamParser streamParser)
        {
            // The serializer returns object; a result that is not a T fails this cast with
            // InvalidCastException.
            return (T)GetSerializer(typeof(T)).Deserialize(streamParser);
        }

        private static IStreamSerializer GetSerializer(Type type)
        {
            Dictionary<Type, IStreamSerializer> serializers;
            lock (_sync)
            {
                if (_serializers == null)
                {
                    _serializers = new Dictionary<Type, IStreamSerializer>();
                    if (_setSerializedTypes != null)
                    {
                        // Handlers run in the order they were added, and a later pair overwrites
                        // an earlier one for the same type, so the handler added last wins.
                        foreach (Func<Dictionary<Type, IStreamSerializer>> handler in _setSerializedTypes.GetInvocationList())
                        {
                            foreach (KeyValuePair<Type, IStreamSerializer> pair in handler())
                            {
                                _serializers[pair.Key] = pair.Value;
                            }
                        }
                    }
                }
                // The lookup below works on this local reference outside the lock; a handler added
                // meanwhile nulls the field but leaves this table intact.
                serializers = _serializers;
            }
            IStreamSerializer serializer;
            if (!serializers.TryGetValue(type, out serializer))
            {
                throw new KeyNotFoundException("No stream serializer for " + type);
            }
            return serializer;
        }
    }
}
