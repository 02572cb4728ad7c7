using System;
using System.Collections.Generic;
using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// A keyed table of records filled from a server tree through the value-object registry, with
/// secondary indexes that follow its contents.
/// </summary>
public class ObjectStorage<TKey, T> where T : class
{
    private readonly Dictionary<TKey, T> _objects = new Dictionary<TKey, T>();
    private readonly List<IStorageIndex<T>> _indexes = new List<IStorageIndex<T>>();
    private readonly Func<string, T, TKey> _keyOf;

    /// <param name="keyOf">The key of a record from its key in the tree (its position for a list) and the record.</param>
    public ObjectStorage(Func<string, T, TKey> keyOf)
    {
        _keyOf = keyOf;
    }

    public T GetObjectByKey(TKey key)
    {
        T result;
        _objects.TryGetValue(key, out result);
        return result;
    }

    public bool TryGetObjectByKey(TKey key, out T result)
    {
        return _objects.TryGetValue(key, out result);
    }

    public List<T> GetObjects()
    {
        return new List<T>(_objects.Values);
    }

    /// <summary>
    /// Takes the records of node, a dictionary or a list of them; a missing node empties the
    /// table. A record whose key is already held is updated in place, so references to it stay
    /// good.
    /// </summary>
    public void Load(TreeNode node)
    {
        var loaded = new Dictionary<TKey, T>();
        if (node != null && node.DictionaryValue != null)
        {
            foreach (KeyValuePair<string, TreeNode> pair in node.DictionaryValue)
            {
                Take(loaded, pair.Key, pair.Value);
            }
        }
        else if (node != null && node.ListValue != null)
        {
            for (int i = 0; i < node.ListValue.Count; i++)
            {
                Take(loaded, i.ToString(), node.ListValue[i]);
            }
        }

        _objects.Clear();
        foreach (KeyValuePair<TKey, T> pair in loaded)
        {
            _objects.Add(pair.Key, pair.Value);
        }
        RebuildIndexes();
    }

    /// <summary>
    /// Takes one changed record from the server: a node adds the record, or updates the one held
    /// under its key in place; an empty node removes the record held under treeKey. Returns the
    /// record (null if nothing was held to remove) and whether it was added, updated or removed.
    /// </summary>
    public T Change(string treeKey, TreeNode node, out UserItemDataChangedEvent.Types change)
    {
        if (node == null || node.IsEmptyOrDefault())
        {
            change = UserItemDataChangedEvent.Types.Removed;
            foreach (KeyValuePair<TKey, T> pair in _objects)
            {
                if (pair.Key.ToString() == treeKey)
                {
                    _objects.Remove(pair.Key);
                    RebuildIndexes();
                    return pair.Value;
                }
            }
            return null;
        }
        T record = ValueObjectSerializer.Deserialize<T>(node);
        if (record == null)
        {
            change = UserItemDataChangedEvent.Types.Changed;
            return null;
        }
        TKey key = _keyOf(treeKey, record);
        T held;
        change = _objects.TryGetValue(key, out held) ? UserItemDataChangedEvent.Types.Changed : UserItemDataChangedEvent.Types.Added;
        if (held != null)
        {
            ValueObjectSerializer.Update(held, node);
            record = held;
        }
        _objects[key] = record;
        RebuildIndexes();
        return record;
    }

    private void RebuildIndexes()
    {
        foreach (IStorageIndex<T> index in _indexes)
        {
            index.Rebuild(_objects.Values);
        }
    }

    protected TIndex AddIndex<TIndex>(TIndex index) where TIndex : IStorageIndex<T>
    {
        _indexes.Add(index);
        return index;
    }

    private void Take(Dictionary<TKey, T> loaded, string treeKey, TreeNode node)
    {
        T record = ValueObjectSerializer.Deserialize<T>(node);
        if (record == null)
        {
            return;
        }
        TKey key = _keyOf(treeKey, record);
        T held;
        if (_objects.TryGetValue(key, out held))
        {
            ValueObjectSerializer.Update(held, node);
            record = held;
        }
        loaded[key] = record;
    }
}

/// <summary>
/// A content table keyed by the record keys of the content tree.
/// </summary>
public class ContentStorage<T> : ObjectStorage<int, T> where T : class
{
    public ContentStorage() : base((key, record) => int.Parse(key))
    {
    }
}
