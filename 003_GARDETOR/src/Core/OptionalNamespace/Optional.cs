global using Core.OptionalNamespace;

using System;

namespace Core.OptionalNamespace
{
    /// <summary>
    /// A value that may be missing. A T converts to a set Optional, <see cref="Optional.None"/> to
    /// an unset one.
    /// </summary>
    public struct Optional<T>
    {
        private readonly T _value;

        public Optional(T value)
        {
            _value = value;
            IsSet = true;
        }

        public bool IsSet { get; }

        public T Value
        {
            get
            {
                if (!IsSet)
                {
                    throw new InvalidOperationException("Optional<" + typeof(T).Name + "> has no value");
                }
                return _value;
            }
        }

        public T ValueOrDefault()
        {
            return _value;
        }

        public static implicit operator Optional<T>(T value)
        {
            return new Optional<T>(value);
        }

        public static implicit operator Optional<T>(Optional.NoneValue none)
        {
            return new Optional<T>();
        }
    }

    public static class Optional
    {
        public static readonly NoneValue None = new NoneValue();

        /// <summary>
        /// The missing value; converts to an unset Optional of any type.
        /// </summary>
        public struct NoneValue
        {
        }
    }
}
