// Namespaces that files import without using anything from them.
namespace PrideRen.StreamSerialization.Json
{
}

namespace PrideRen.StreamSerialization.JsonSerialization.JCAi
{
}

namespace PrideRen.StreamSerialization.AmfSerialization.JCAi
{
}

namespace PrideRen.StreamSerialization.AmfSerialization.AmfModel
{
}

namespace PrideRen.StreamSerialization.Amf3
{
}

namespace PrideRen.StreamSerialization.Formats.AmfSerialization
{
}

namespace PrideRen.StreamSerialization.AmfMessage
{
}
