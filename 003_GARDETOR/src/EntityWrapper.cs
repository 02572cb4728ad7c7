/// <summary>
/// Wraps an entity so that it names a notification of its own, apart from the entity's.
/// </summary>
public class EntityWrapper<U>
{
    public readonly U Entity;

    public EntityWrapper(U entity)
    {
        Entity = entity;
    }

    public override string ToString()
    {
        return Entity == null ? string.Empty : Entity.ToString();
    }
}
