using System;
using System.Collections.Generic;

public interface IStorageIndex<T>
{
    void Rebuild(IEnumerable<T> records);
}

/// <summary>
/// Finds the record with a given value of one of its fields; of several, the last one loaded.
/// </summary>
public class UniqueIndex<TKey, T> : IStorageIndex<T> where T : class
{
    private readonly Dictionary<TKey, T> _records = new Dictionary<TKey, T>();
    private readonly Func<T, TKey> _keyOf;

    public UniqueIndex(Func<T, TKey> keyOf)
    {
        _keyOf = keyOf;
    }

    public T Search(TKey key)
    {
        T result;
        _records.TryGetValue(key, out result);
        return result;
    }

    public void Rebuild(IEnumerable<T> records)
    {
        _records.Clear();
        foreach (T record in records)
        {
            _records[_keyOf(record)] = record;
        }
    }
}

/// <summary>
/// Finds all records with a given value of one of their fields.
/// </summary>
public class MultiIndex<TKey, T> : IStorageIndex<T>
{
    private readonly Dictionary<TKey, List<T>> _records = new Dictionary<TKey, List<T>>();
    private readonly Func<T, TKey> _keyOf;

    public MultiIndex(Func<T, TKey> keyOf)
    {
        _keyOf = keyOf;
    }

    /// <summary>
    /// A new list of the records, or null when there are none.
    /// </summary>
    public List<T> Search(TKey key)
    {
        List<T> result;
        return _records.TryGetValue(key, out result) ? new List<T>(result) : null;
    }

    public void Rebuild(IEnumerable<T> records)
    {
        _records.Clear();
        foreach (T record in records)
        {
            List<T> list;
            if (!_records.TryGetValue(_keyOf(record), out list))
            {
                _records.Add(_keyOf(record), list = new List<T>());
            }
            list.Add(record);
        }
    }
}
