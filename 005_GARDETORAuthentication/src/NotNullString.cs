namespace GARDETOR.Authentication
{
    /// <summary>
    /// String holder that never returns null; null input is stored as an empty string.
    /// </summary>
    public class NotNullString
    {
        private string _data;

        public NotNullString()
        {
            _data = string.Empty;
        }

        public string Get()
        {
            return _data;
        }

        public void Set(string value)
        {
            _data = value ?? string.Empty;
        }

        /// <summary>
        /// A null NotNullString reference throws here, because Get is called on it.
        /// </summary>
        public static implicit operator string(NotNullString d)
        { 
            return d.Get();
        }

        public static implicit operator NotNullString(string d)
        {
            var inst = new NotNullString();
            inst.Set(d);
            return inst;
        }
    }
}
