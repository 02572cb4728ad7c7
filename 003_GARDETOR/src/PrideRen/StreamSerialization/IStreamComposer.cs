namespace PrideRen.StreamSerialization
{
    /// <summary>
    /// Writes a tree of values to a stream. Inside an object every value follows its key; inside a
    /// list values come one after another.
    /// </summary>
    public interface IStreamComposer
    {
        void PutKey(string key);

        void PutNull();

        void PutBool(bool value);

        void PutInt(int value);

        void PutDouble(double value);

        void PutString(string value);

        void BeginObject();

        void EndObject();

        void BeginList(int count);

        void EndList();
    }
}
