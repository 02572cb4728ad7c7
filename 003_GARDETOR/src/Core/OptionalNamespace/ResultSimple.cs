/*
 * Models a value that is either an error of type E or a success of type T. Each constructor fills
 * one side and sets the other to Optional.None. Implicit conversions let a method return a bare E
 * or T as its result. Result<E> fixes the success side to bool, and Try<T> fixes the error side to
 * Exception. The static Result class adds Match, Fold and Map, which test IsOk first and then
 * IsErr, and treat a result with neither side set as a success carrying default(T). Try.Invoke
 * runs a delegate and stores any exception it throws on the error side.
 */
using System;
using UnityEngine;

namespace Core.OptionalNamespace
{
    public class Result<E, T>
    {
        public readonly Optional<E> Err;
        public readonly Optional<T> Ok;

        protected Result(E value)
        {
            Err = value;
            Ok = Optional.None;
        }

        protected Result(T value)
        {
            Err = Optional.None;
            Ok = value;
        }

        public bool IsErr { get { return Err.IsSet; } }

        public bool IsOk { get { return Ok.IsSet; } }

        public static implicit operator Result<E, T>(E value)
        {
            return new Result<E,T>(value);
        }

        public static implicit operator Result<E,T>(T value)
        {
            return new Result<E,T>(value);
        }
    }

    /// <summary>
    /// Holds either an error or a success without a value.
    /// </summary>
    public class Result<E> : Result<E, bool>
    {
        /// <summary>
        /// Shared success instance returned by Result.Ok(); its Ok side holds true, which the bool
        /// conversion below requires.
        /// </summary>
        internal static readonly Result<E> Success = new Result<E>(true);

        private Result(E value) : base(value) {}
        private Result(bool ok) : base(ok) {}

        public static implicit operator Result<E>(E value)
        {
            return new Result<E>(value);
        }

        /// <summary>
        /// True for a success.
        /// </summary>
        public static implicit operator bool(Result<E> result)
        {
            // Converts to true only when the success side is set and holds true, so an error
            // result converts to false.
            return result.IsOk && result.Ok.Value;
        }
    }

    public static class Result
    {
        /// <summary>
        /// A success whose error side, had it failed, would be a message.
        /// </summary>
        public static Result<string> Ok()
        {
            return Result<string>.Success;
        }

        public static void Match<E, T>(this Result<E,T> result, Action<E> err, Action<T> ok)
        {
            if (result.IsOk) {
                ok(result.Ok.Value);
            } else if (result.IsErr) {
                err(result.Err.Value);
            } else {
                // With neither side set, the success callback still runs, receiving default(T).
                ok(default(T));
            }
        }

        public static U Fold<E, T, U>(this Result<E,T> result, Func<E, U> err, Func<T, U> ok)
        {
            if (result.IsOk) {
                return ok(result.Ok.Value);
            } else if (result.IsErr) {
                return err(result.Err.Value);
            } else {
                return ok(default(T));
            }
        }

        public static Result<E, U> Map<E, T, U>(this Result<E,T> result, Func<T,U> ok)
        {
            if (result.IsOk) {
                return ok(result.Ok.Value);
            } else if (result.IsErr) {
                // The error value converts implicitly to Result<E,U>, so the error passes through
                // unchanged and ok is never called.
                return result.Err.Value;
            } else {
                return ok(default(T));
            }
        }

        public static Result<U, R> Map<E, T, U, R>(this Result<E,T> result, Func<E, U> err, Func<T,R> ok)
        {
            if (result.IsOk) {
                return ok(result.Ok.Value);
            } else if (result.IsErr) {
                return err(result.Err.Value);
            } else {
                return ok(default(T));
            }
        }
    }

    public class Try<T> : Result<Exception,T>
    {
        private Try(Exception value) : base (value) {}
        private Try(T value) : base (value) {}

        public T Value {
            get {
                if (IsErr) {
                    // Rethrows the stored exception when the error side is set.
                    throw Err.Value;
                } else {
                    // Otherwise returns the success value through ValueOrDefault.
                    return Ok.ValueOrDefault ();
                }
            }
        }

        public static implicit operator Try<T> (Exception ex) {
            return new Try<T>(ex);
        }

        public static implicit operator Try<T> (T value) {
            return new Try<T>(value);
        }
    }

    public static class Try
    {
        public static Try<TValue> Invoke<TValue>(Func<TValue> action)
        {
            try {
                // An exception of any type thrown by action becomes the error side; otherwise the
                // returned value becomes the success side.
                return (Try<TValue>)action();
            } catch (Exception ex) {
                return (Try<TValue>)ex;
            }
        }
    }
}
