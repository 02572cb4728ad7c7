/// <summary>
/// Declares a parameterless OnDeserialize hook.
/// </summary>
public interface IValueObjectCallback
{
    void OnDeserialize();
}
