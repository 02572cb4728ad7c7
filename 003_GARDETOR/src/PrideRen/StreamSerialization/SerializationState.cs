namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// What a serialization callback reports. Each group of serializers uses its own pair of names;
    /// every name means one of two things.
    /// </summary>
    public enum SerializationState
    {
        /// <summary>
        /// A field was handled (written or skipped): call again.
        /// </summary>
        Next = 0,
        BUFFER_FILLED = Next,
        Continue = Next,
        ENext = Next,
        AddMore = Next,
        WithCallback = Next,
        Success = Next,
        IsPending = Next,
        SERIALIZED = Next,
        COMPLETED = Next,

        /// <summary>
        /// No field is left: the object is finished.
        /// </summary>
        AllDone = 1,
        NO_BUFFER = AllDone,
        MustExitContainer = AllDone,
        KeyNotHandled = AllDone,
        EEnd = AllDone,
        End = AllDone,
        Error = AllDone,
        IsFinished = AllDone,
        DONE = AllDone,
        FAIL = AllDone,
    }
}
