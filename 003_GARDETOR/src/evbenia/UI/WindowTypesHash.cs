using System.Collections.Generic;

namespace evbenia.UI
{
    /// <summary>
    /// Window type ids: the hash of each window's name (FNV-1a, the same in every run), and the name
    /// back from the id.
    /// </summary>
    public class WindowTypesHash
    {
        private readonly Dictionary<int, string> _names = new Dictionary<int, string>();

        public int GetHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            lock (_names)
            {
                _names[(int)hash] = name;
            }
            return (int)hash;
        }

        public string GetName(int hash)
        {
            lock (_names)
            {
                return _names[hash];
            }
        }
    }
}
