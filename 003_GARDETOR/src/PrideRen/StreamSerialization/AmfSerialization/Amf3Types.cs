/*
 * AmfComposer and AmfParser share these; a marker with no constant here, such as 0x07, makes the
 * parser throw.
 */
namespace PrideRen.StreamSerialization.AmfSerialization
{
    /// <summary>
    /// AMF3 type markers and the range of its 29-bit integers.
    /// </summary>
    internal static class Amf3Types
    {
        public const byte Undefined = 0x00;
        public const byte Null = 0x01;
        public const byte False = 0x02;
        public const byte True = 0x03;
        public const byte Integer = 0x04;
        public const byte Double = 0x05;
        public const byte String = 0x06;
        public const byte Date = 0x08;
        public const byte Array = 0x09;
        public const byte Object = 0x0A;

        /// <summary>
        /// The range runs from -268435456 to 268435455; the composer writes ints outside it as
        /// doubles.
        /// </summary>
        public const int MinInteger = -(1 << 28);
        public const int MaxInteger = (1 << 28) - 1;
    }
}
