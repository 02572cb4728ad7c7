/*
 * Each Put or Begin call writes a type marker and then its payload directly to the stream, with no
 * buffering. Callers write a key with PutKey before each object member's value. Strings, keys and
 * the object, list and trait headers all go through WriteU29, which packs them into one to four
 * bytes. Because no string or object table is kept, a repeated string is written out in full each
 * time.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace PrideRen.StreamSerialization.AmfSerialization
{
    /// <summary>
    /// Writes values to a stream as AMF3: objects as anonymous dynamic objects, lists as dense
    /// arrays, ints outside the 29-bit range as doubles. No references are used.
    /// </summary>
    public class AmfComposer : IStreamComposer
    {
        private readonly Stream _stream;

        public AmfComposer(Stream stream)
        {
            _stream = stream;
        }

        public void PutKey(string key)
        {
            WriteText(key);
        }

        public void PutNull()
        {
            _stream.WriteByte(Amf3Types.Null);
        }

        public void PutBool(bool value)
        {
            _stream.WriteByte(value ? Amf3Types.True : Amf3Types.False);
        }

        public void PutInt(int value)
        {
            // An int outside the range is written as an exact double, so it keeps its value but
            // changes type for the reader.
            if (value < Amf3Types.MinInteger || value > Amf3Types.MaxInteger)
            {
                PutDouble(value);
                return;
            }
            _stream.WriteByte(Amf3Types.Integer);
            // Masking keeps the 29-bit two's complement of a negative value; -1 becomes
            // 0x1FFFFFFF, which is written as four 0xFF bytes.
            WriteU29(value & 0x1FFFFFFF);
        }

        public void PutDouble(double value)
        {
            Span<byte> bytes = stackalloc byte[8];
            BinaryPrimitives.WriteDoubleBigEndian(bytes, value);
            _stream.WriteByte(Amf3Types.Double);
            _stream.Write(bytes);
        }

        public void PutString(string value)
        {
            _stream.WriteByte(Amf3Types.String);
            WriteText(value);
        }

        public void BeginObject()
        {
            _stream.WriteByte(Amf3Types.Object);
            // Inline object with inline traits, dynamic, no sealed members, anonymous class.
            WriteU29(0x0B);
            // The empty class name makes the object anonymous.
            WriteText(string.Empty);
        }

        public void EndObject()
        {
            // An empty key ends the dynamic members, and with them the object.
            WriteText(string.Empty);
        }

        public void BeginList(int count)
        {
            _stream.WriteByte(Amf3Types.Array);
            // The low bit marks the array as inline, not a reference; a count of 3 gives 7.
            WriteU29(count << 1 | 1);
            // An empty key means no named entries, so the array is dense.
            WriteText(string.Empty);
        }

        /// <summary>
        /// A dense array needs no end marker; the reader stops after count values.
        /// </summary>
        public void EndList()
        {
        }

        private void WriteText(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The length is in bytes, not chars, and the low bit marks the text as inline; "héllo"
            // is 6 bytes, giving a header of 13.
            WriteU29(bytes.Length << 1 | 1);
            _stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// For example, 300 (0x12C) is written as 0x82 0x2C. Each leading byte sets 0x80 to say
        /// another byte follows. Values from 0x200000 up use four bytes, and the last of them
        /// carries 8 bits.
        /// </summary>
        private void WriteU29(int value)
        {
            if (value < 0x80)
            {
                _stream.WriteByte((byte)value);
            }
            else if (value < 0x4000)
            {
                _stream.WriteByte((byte)(value >> 7 | 0x80));
                _stream.WriteByte((byte)(value & 0x7F));
            }
            else if (value < 0x200000)
            {
                _stream.WriteByte((byte)(value >> 14 | 0x80));
                _stream.WriteByte((byte)(value >> 7 | 0x80));
                _stream.WriteByte((byte)(value & 0x7F));
            }
            else
            {
                _stream.WriteByte((byte)(value >> 22 | 0x80));
                _stream.WriteByte((byte)(value >> 15 | 0x80));
                _stream.WriteByte((byte)(value >> 8 | 0x80));
                _stream.WriteByte((byte)value);
            }
        }
    }
}
