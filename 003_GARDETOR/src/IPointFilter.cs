/// <summary>
/// The points recived from serwer pass through filters. 
/// Use the interface if something strange is with points.
/// Where is external stuff in container, or invalid other stuff
/// </summary>
public interface IPointFilter
{
    /// <summary>
    /// Iterates container and handles filtering.
    /// </summary>
    /// <param name="container">The container with point to filter.</param>
    void FilterPoint(NTVCPContainer container);
}
