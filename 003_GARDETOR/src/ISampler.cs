/// <summary>
/// Sampler, which allows sample object using custom logic.
/// </summary>
/// <typeparam name="T">type of sample.</typeparam>
public interface ISampler<T>
{
    /// <summary>
    /// Each call returns a sample by the implementation's own logic.
    /// </summary>
    T TakeSample();
}
