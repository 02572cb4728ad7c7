/*
 * Current parses lazily: the first read of Current pulls one whole value through ReadValue, which
 * calls itself for members and elements. Strings, complex values and object traits each get a
 * table, and any later inline copy can point back into the right table by index. Whoever walks the
 * result moves through it by setting Current to a sub-value and back again; setting Current never
 * reads the stream.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PrideRen.StreamSerialization.AmfSerialization
{
    /// <summary>
    /// Reads one AMF3 value from a stream, on first use and no further than its end. Objects and
    /// arrays with named entries become <c>Dictionary&lt;string, object&gt;</c> (dense entries keyed
    /// by their index), dense arrays <c>List&lt;object&gt;</c>, undefined null and dates their
    /// milliseconds.
    /// </summary>
    public class AmfParser : IStreamParser
    {
        private readonly Stream _stream;
        /// <summary>
        /// Every non-empty string read inline gets the next index here.
        /// </summary>
        private readonly List<string> _strings = new List<string>();
        /// <summary>
        /// Dates, arrays and objects share a single index sequence, in the order they were first
        /// read.
        /// </summary>
        private readonly List<object> _objects = new List<object>();
        /// <summary>
        /// Traits that arrive inline are stored here, so later objects can refer to them.
        /// </summary>
        private readonly List<Traits> _traits = new List<Traits>();
        private bool _read;
        private object _current;

        public AmfParser(Stream stream)
        {
            _stream = stream;
        }

        public object Current
        {
            get
            {
                // Only the first get touches the stream; later gets return the cached value.
                if (!_read)
                {
                    _current = ReadValue();
                    _read = true;
                }
                return _current;
            }
            set
            {
                // Setting Current marks it as read, so a later get returns this value instead of
                // parsing from the stream.
                _current = value;
                _read = true;
            }
        }

        private object ReadValue()
        {
            byte marker = ReadByte();
            switch (marker)
            {
                case Amf3Types.Undefined:
                case Amf3Types.Null:
                    return null;
                case Amf3Types.False:
                    return false;
                case Amf3Types.True:
                    return true;
                case Amf3Types.Integer:
                    int value = ReadU29();
                    // Bit 28 is the sign bit of the 29-bit value; 0x1FFFFFFF becomes -1.
                    return (value & 0x10000000) != 0 ? value - 0x20000000 : value;
                case Amf3Types.Double:
                    return ReadDouble();
                case Amf3Types.String:
                    return ReadText();
                case Amf3Types.Date:
                    return ReadDate();
                case Amf3Types.Array:
                    return ReadArray();
                case Amf3Types.Object:
                    return ReadObject();
                default:
                    throw new NotSupportedException(string.Format("AMF3 marker 0x{0:X2} is not supported", marker));
            }
        }

        private object ReadDate()
        {
            int header = ReadU29();
            // A clear low bit means the rest of the header is an index into _objects, not an
            // inline value.
            if ((header & 1) == 0)
            {
                return _objects[header >> 1];
            }
            object date = ReadDouble();
            _objects.Add(date);
            return date;
        }

        private object ReadArray()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
            {
                return _objects[header >> 1];
            }
            int count = header >> 1;
            string key = ReadText();
            if (key.Length == 0)
            {
                // The list goes into the table before its elements are read, so an element that
                // refers back to it gets the right index.
                var list = new List<object>(count);
                _objects.Add(list);
                for (int i = 0; i < count; i++)
                {
                    list.Add(ReadValue());
                }
                return list;
            }
            var map = new Dictionary<string, object>();
            _objects.Add(map);
            // Named entries come first and end at an empty key. They are followed by count dense
            // values, stored under "0", "1" and so on; a name such as "0" among them would be
            // overwritten.
            for (; key.Length > 0; key = ReadText())
            {
                map[key] = ReadValue();
            }
            for (int i = 0; i < count; i++)
            {
                map[i.ToString()] = ReadValue();
            }
            return map;
        }

        private object ReadObject()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
            {
                return _objects[header >> 1];
            }
            Traits traits;
            // A clear bit 1 makes header>>2 an index into earlier traits.
            if ((header & 2) == 0)
            {
                traits = _traits[header >> 2];
            }
            else
            {
                if ((header & 4) != 0)
                {
                    throw new NotSupportedException("AMF3 externalizable objects are not supported");
                }
                // Bit 3 marks the object as dynamic and header>>4 gives the count of sealed
                // members; 0x0B is dynamic and has none.
                traits = new Traits { Dynamic = (header & 8) != 0, Members = new string[header >> 4] };
                // This reads the class name and discards it.
                ReadText();
                for (int i = 0; i < traits.Members.Length; i++)
                {
                    traits.Members[i] = ReadText();
                }
                _traits.Add(traits);
            }
            var map = new Dictionary<string, object>();
            _objects.Add(map);
            // Sealed member values arrive in the same order as their names in the traits.
            foreach (string member in traits.Members)
            {
                map[member] = ReadValue();
            }
            if (traits.Dynamic)
            {
                // Dynamic members run until an empty key.
                for (string key = ReadText(); key.Length > 0; key = ReadText())
                {
                    map[key] = ReadValue();
                }
            }
            return map;
        }

        private string ReadText()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
            {
                return _strings[header >> 1];
            }
            // A clear low bit makes header>>1 a string index; a set one makes it a byte length.
            // ReadExactly throws if the stream ends before that many bytes have been read.
            var bytes = new byte[header >> 1];
            _stream.ReadExactly(bytes, 0, bytes.Length);
            string text = Encoding.UTF8.GetString(bytes);
            // Empty strings are never added to the table, so they take no index.
            if (text.Length > 0)
            {
                _strings.Add(text);
            }
            return text;
        }

        private double ReadDouble()
        {
            Span<byte> bytes = stackalloc byte[8];
            _stream.ReadExactly(bytes);
            return BinaryPrimitives.ReadDoubleBigEndian(bytes);
        }

        /// <summary>
        /// Each of up to three bytes gives 7 bits, for as long as its high bit is set; a fourth
        /// byte gives all 8 bits, so at most 29 bits come back. For example, 0x82 0x2C gives
        /// 2&lt;&lt;7 | 0x2C = 300.
        /// </summary>
        private int ReadU29()
        {
            int value = 0;
            for (int i = 0; i < 3; i++)
            {
                byte part = ReadByte();
                if ((part & 0x80) == 0)
                {
                    return value << 7 | part;
                }
                value = value << 7 | (part & 0x7F);
            }
            return value << 8 | ReadByte();
        }

        private byte ReadByte()
        {
            int value = _stream.ReadByte();
            if (value < 0)
            {
                // A stream that ends in the middle of a value throws instead of returning a
                // partial result.
                throw new EndOfStreamException();
            }
            return (byte)value;
        }

        private class Traits
        {
            public bool Dynamic;
            public string[] Members;
        }
    }
}
