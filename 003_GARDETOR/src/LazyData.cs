using System;

/// <summary>
/// A value taken from its source on first use and kept.
/// </summary>
public class LazyData<T>
{
    private readonly Func<T> _source;
    private T _value;
    private bool _taken;

    public LazyData(Func<T> source)
    {
        _source = source;
    }

    public T Value
    {
        get
        {
            if (!_taken)
            {
                _value = _source();
                _taken = true;
            }
            return _value;
        }
    }
}
