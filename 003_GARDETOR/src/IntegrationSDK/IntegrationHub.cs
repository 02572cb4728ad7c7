using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The analytics integrations the game was built with.
/// </summary>
public class IntegrationHub
{
    private readonly List<IIntegration> _integrations;

    public IntegrationHub(params IIntegration[] integrations)
    {
        _integrations = new List<IIntegration>(integrations);
    }

    public IEnumerable<IIntegration> Integrations
    {
        get { return _integrations; }
    }

    /// <summary>
    /// The first integration of type T, or null when there is none.
    /// </summary>
    public T GetIntegration<T>() where T : class, IIntegration
    {
        return _integrations.OfType<T>().FirstOrDefault();
    }
}
