namespace PrideRen.StreamSerialization.Codegen
{
    /// <summary>
    /// The name under which the clan serializers reach <see cref="StreamSerialization.Commons"/>.
    /// </summary>
    public class Commons : StreamSerialization.Commons
    {
    }
}
