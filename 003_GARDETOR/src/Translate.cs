/*
 * Replaces text with the translation stored under the key that MD5.StringSum gives for it. The
 * input comes back unchanged when no collection is set, the collection is empty, or the key is
 * missing.
 */
using System.Collections.Generic;
using PrideRen.Utils;

public static class Translate{

    private static Dictionary<string, string> _translations;

    public static string Text(string value){

        string res = value;
        
        if (_translations != null && _translations.Count > 0)
        {
            string key = MD5.StringSum(value);
            if (_translations.ContainsKey(key))
            {
                res = _translations[key];
            }
        }

        return res;
    }

    public static void SetTranslationsCollection(Dictionary<string, string> collection)
    {
        _translations = collection;
    }
}
