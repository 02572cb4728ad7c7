/*
 * Keeps the session cookies the server returns, keyed by their full "setCookie[name]" response
 * keys, and copies them into outgoing request data. UpdateCookies(TreeNode) picks the cookie
 * entries out of a parsed response. The private overload then removes and adds them and raises
 * CookiesUpdated once if anything changed. Clear, AppendDataToCookie and the Delete methods change
 * the store without raising the event.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace GARDETOR.Authentication
{
    public class Cookies
    {
        private const string AccountCookieKey = "setCookie[account]";
        private const string UserCookieKey = "setCookie[user]";
  
        readonly Regex _cookiePattern;
        readonly Dictionary<string, string> _cookiesData;

        public event Action CookiesUpdated;

        public Cookies()
        {
            _cookiesData = new Dictionary<string, string>();
            // Group 1 is the text between "setCookie[" and the final "]". A key that does not
            // match, or "setCookie[]", gives an empty group and is ignored by UpdateCookies.
            _cookiePattern = new Regex("^setCookie\\[(.*)]$");
        }

        public void Clear()
        {
            _cookiesData.Clear();
        }

        public void AppendDataToCookie(Dictionary<string, string> data)
        {
            foreach (var d in data)
            {
                _cookiesData[d.Key] = d.Value;
            }
        }

        /// <summary>
        /// Copies every stored cookie into requestData under its full key, overwriting any entry
        /// with the same key; the caller's dictionary is changed in place.
        /// </summary>
        public void AddCookiesToData(ref Dictionary<string, string> requestData)
        {
            if (_cookiesData.Count == 0) return;

            foreach (var d in _cookiesData)
            {
                requestData[d.Key] = d.Value;
            }
        }

        public string GetAccountCookie()
        {
            string accountCookie;
            _cookiesData.TryGetValue(AccountCookieKey, out accountCookie);
            return accountCookie;
        }

        public string GetUserCookie()
        {
            string userCookie;
            _cookiesData.TryGetValue(UserCookieKey, out userCookie);
            return userCookie;
        }

        /// <summary>
        /// A guest has a user cookie but no account cookie; with no cookies at all this returns
        /// false.
        /// </summary>
        public bool IsGuest()
        {
           return HaveUserCookie() && !HaveAccountCookie();
        }

        public bool HaveAccountCookie()
        {
            return _cookiesData.ContainsKey(AccountCookieKey);
        }

        public bool HaveUserCookie()
        {
            return _cookiesData.ContainsKey(UserCookieKey);
        }


        public bool DeleteAccountCookie()
        {
            return _cookiesData.Remove(AccountCookieKey);
        }

        public bool DeleteUserCookie()
        {
            return _cookiesData.Remove(UserCookieKey);
        }

        public void UpdateCookies(TreeNode amf)
        {
            Logs.Add("UpdateCookies called. Update data: ", amf);
            var newData = new Dictionary<string, string>();
            var removeKeys = new List<string>();
            
            foreach (var item in amf.DictionaryValue)
            {
                // For a matching key, a string value is stored and a non-string whose BoolValue is
                // false marks the key for removal; any other value is ignored. For example,
                // {"setCookie[user]": "abc", "setCookie[account]": false, "error": "x"} stores the
                // user cookie and removes the account cookie.
                if (!string.IsNullOrEmpty(_cookiePattern.Match(item.Key).Groups[1].Value) && item.Value != null)
                {
                    if (item.Value.NodeType == TreeNodeType.String)
                    {
                        newData[item.Key] = item.Value.StringValue;
                    }
                    else if(!item.Value.BoolValue)
                    {
                        removeKeys.Add(item.Key);
                    }
                    
                }
            }

            // The changes are applied, and the event fired, only when at least one cookie is added
            // or removed; in both branches the resulting store is logged.
            if (removeKeys.Count > 0 || newData.Count > 0)
            {
                UpdateCookies(newData, removeKeys);
                Logs.Add("UpdateCookies Result. Cookies after update: ", PrintCookies());
            }
            else
            {
                Logs.Add("No changes in cookies. Current cookies:", PrintCookies());
            }
        }

        public string PrintCookies()
        {
            var sb = new StringBuilder();
            foreach (var cookie in _cookiesData)
            {
                sb.AppendLine(string.Format("\"{0}\" = {1}", cookie.Key, cookie.Value));
            }
            return sb.ToString();
        }

        void UpdateCookies(Dictionary<string, string> newCookies, List<string> removeKeys)
        {
            if (removeKeys.Count > 0 || newCookies.Count > 0)
            {
                // Removals run before additions; Remove skips any key that is not in the store.
                if (removeKeys.Count > 0)
                {
                    for (int i = 0, totalRemove = removeKeys.Count; i < totalRemove; i++)
                    {
                        _cookiesData.Remove(removeKeys[i]);
                    }
                }
                if (newCookies.Count > 0)
                {
                    foreach (var newCookie in newCookies)
                    {
                        _cookiesData[newCookie.Key] = newCookie.Value;
                    }
                }
                FireCookiesUpdated();
            }
        }

        /// <summary>
        /// Invokes the subscribers synchronously on the calling thread.
        /// </summary>
        public void FireCookiesUpdated()
        {
            if (CookiesUpdated != null) CookiesUpdated.Invoke();
        }
    }
}
