/*
 * Joins key-value sets, in the order given, into one query string with escaped values and raw
 * keys; for {a: "x y"} and {b: "1"} it gives "a=x%20y&b=1".
 */
using System.Linq;
using System.Collections.Generic;

namespace GARDETOR.Authentication.Web
{
    public static class HttpUtils
    {
        public static string BuildHttpQuery(params IEnumerable<KeyValuePair<string, string>>[] parameters)
        {
            var items = parameters.SelectMany(pars => pars.Select(p => string.Format("{0}={1}", p.Key, System.Uri.EscapeDataString(p.Value))));
            return string.Join("&", items.ToArray());
        }
    }
}
