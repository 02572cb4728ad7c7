/*
 * Checks that the pool reuses recycled copies per prefab, and that disposing it destroys its
 * copies and a recycled object it never spawned, but not the prefabs.
 */
using UnityEngine;
using Xunit;

public class ObjectPoolTests
{
    public ObjectPoolTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void RecycledCopiesAreSpawnedAgainAndDisposeDestroysEveryCopy()
    {
        var pool = new ObjectPool();
        var block = new GameObject("block");
        var badge = new GameObject("badge");
        GameObject first = pool.Spawn(block);
        GameObject second = pool.Spawn(block);
        first.Recycle();
        Assert.False(first.activeSelf);

        Assert.Same(first, pool.Spawn(block));
        Assert.True(first.activeSelf);
        GameObject other = pool.Spawn(badge);
        Assert.Equal("badge(Clone)", other.name);
        var stray = new GameObject("stray");
        stray.Recycle();
        pool.Dispose();
        // Destruction takes effect at the end of a frame, so one step is needed before the
        // destroyed objects compare equal to null.
        Engine.Step();

        Assert.True(first == null && second == null && other == null && stray == null);
        Assert.True(block != null);
    }
}
