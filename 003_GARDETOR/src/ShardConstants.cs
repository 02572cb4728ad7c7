/// <summary>
/// Nests the Shard enum, which lists two development shards, stage and production.
/// </summary>
public static class ShardConstants
{
    public enum Shard
    {
        Development,
        Development2,
        Stage,
        Production
    }
}
