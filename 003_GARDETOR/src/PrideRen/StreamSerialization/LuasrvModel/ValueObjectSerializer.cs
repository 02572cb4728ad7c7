namespace PrideRen.StreamSerialization.LuasrvModel
{
    /// <summary>
    /// The base that the serializers of the other generator version name; they join the registry
    /// through it.
    /// </summary>
    public abstract class ValueObjectSerializer : GARDETOR.GOB.Codegen.ValueObjectSerializer
    {
    }
}
