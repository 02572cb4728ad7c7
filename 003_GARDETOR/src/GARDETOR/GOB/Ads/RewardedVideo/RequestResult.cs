/*
 * Wraps an ad service outcome as a Result holding either a value or an error text, built only
 * through Success or Failure.
 */
using Core.OptionalNamespace;

namespace GARDETOR.GOB.Ads.RewardedVideo
{
    /// <summary>
    /// The ad service's answer: the value, or its error message.
    /// </summary>
    public class RequestResult<T> : Result<string, T>
    {
        private RequestResult(T value) : base(value)
        {
        }

        /// <summary>
        /// The unused bool keeps this signature distinct from the value constructor, which would
        /// otherwise clash when T is string.
        /// </summary>
        private RequestResult(string error, bool failed) : base(error)
        {
        }

        public static RequestResult<T> Success(T value)
        {
            return new RequestResult<T>(value);
        }

        public static RequestResult<T> Failure(string error)
        {
            return new RequestResult<T>(error, true);
        }
    }
}
