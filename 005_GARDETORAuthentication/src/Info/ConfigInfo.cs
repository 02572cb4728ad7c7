/*
 * Holds configuration values read from an AMF tree node. Create fills each scalar from a named key
 * and falls back to 0, false or an empty string when the key is absent. It then copies the
 * optional configs node into a string dictionary.
 */
using System.Collections.Generic;

using PrideRen.StreamSerialization.TreeNodeContainer;

using GARDETOR.AsyncRequests;

namespace GARDETOR.Authentication.Info
{
    public class ConfigInfo
    {
        public bool status { get; set; }
        public string error { get; set; }
        public double initTime { get; set; }
        public int timezoneOffset { get; set; }
        public string contentDomain { get; set; }

        public Dictionary<string, string> configs { get; set; }

        /// <summary>
        /// Leaves out contentDomain and configs.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "[ConfigInfo: initTime = {0}, timezoneOffset = {1}, status = {2}, error = {3}]",
                initTime,
                timezoneOffset,
                status,
                error);
        }

        public static ConfigInfo Create(TreeNode amf)
        {
            Logs.Add("Create ConfigInfo from amf", amf, LoggerLevel.INFO);

            var info = new ConfigInfo()
            {
                initTime = amf.ExtractDouble("initTime", 0d),
                timezoneOffset = amf.ExtractInt("timezoneOffset", 0),
                status = amf.ExtractBool("status", false),
                error = amf.ExtractString("error", string.Empty),
                contentDomain = amf.ExtractString("contentDomain", string.Empty),
            };

            // When the configs node is missing, configs stays null rather than empty, so readers
            // must check for null. Each child is stored as its StringValue under its key.
            TreeNode configsNode = amf.ExtractNode("configs", null);
            if (configsNode != null)
            {
                info.configs = new Dictionary<string, string>();
                foreach (KeyValuePair<string, TreeNode> item in configsNode.DictionaryValue)
                {
                    info.configs[item.Key] = item.Value.StringValue;
                }
            }

            return info;
        }
    }
}
