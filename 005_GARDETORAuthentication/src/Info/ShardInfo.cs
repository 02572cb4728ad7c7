/*
 * Describes shards and picks one for a language. ShardInfo reads the title, descriptions, API URI
 * and language from an AMF tree, which is either given directly or deserialized from bytes.
 * ShardSettings builds a table keyed by language and then shard name from the "shards" node, and a
 * language-to-shard-name map from "shardForLang". A lookup settles the language first, falling
 * back to "en" when the table has no such key. It then takes that language's shard name from the
 * map, falling back to the "*" entry, and indexes the table with both keys.
 */
using System.Collections.Generic;
using System.IO;

using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Info
{
    public class ShardInfo
    {
        public string Title { get; private set; }
        public string ShortDescription { get; private set; }
        public string Description { get; private set; }
        public string ApiUri { get; private set; }
        public string Lang { get; private set; }
        public TreeNode Amf { get; private set; }

        /// <summary>
        /// Deserializes the bytes as AMF; if the result is null, every property stays null,
        /// including Amf.
        /// </summary>
        public ShardInfo(byte[] bytes)
        {
            TreeNode amf = null;
            using (var stream = new MemoryStream(bytes, false))
            {
                amf = Serialization.Deserialize<TreeNode>(new AmfParser(stream));
            }

            if (amf != null)
            {
                FromTreeNode(amf);
            }
        }

        public ShardInfo(TreeNode amf)
        {
            if (amf != null)
            {
                FromTreeNode(amf);
            }
        }

        private void FromTreeNode(TreeNode amf)
        {
            // Missing keys leave the matching property null, and Amf keeps the whole node so other
            // keys can still be read.
            Amf = amf;
            Title = amf.ExtractString("title", null);
            ShortDescription = amf.ExtractString("shortDescription", null);
            Description = amf.ExtractString("description", null);
            ApiUri = amf.ExtractString("apiUri", null);
            Lang = amf.ExtractString("lang", null);
        }
    }

    public class ShardSettings
    {
        /// <summary>
        /// Maps a language code to a shard name; the "*" key holds the default that GetShardName
        /// reads.
        /// </summary>
        private Dictionary<string, string> _shardsForLanguage { get; set; }

        /// <summary>
        /// Indexed first by language code, then by shard name.
        /// </summary>
        private Dictionary<string, Dictionary<string, ShardInfo>> _shards { get; set; }

        public TreeNode Amf { get; private set; }

        public static ShardSettings Create(TreeNode amf)
        {
            return new ShardSettings(amf);
        }

        /// <summary>
        /// The lookup methods need both tables, so the node must contain dictionaries under
        /// "shards" and "shardForLang"; otherwise a table stays null.
        /// </summary>
        private ShardSettings(TreeNode amf)
        {
            Amf = amf;

            SetShards(amf.ExtractNode("shards", null));
            SetShardsForLanguage(amf.ExtractNode("shardForLang", null));
        }

        /// <summary>
        /// Example: with shards for "en" and "de" and shardForLang {"*": "main", "de": "eu"},
        /// asking for "fr" falls back to "en" and then to "main", returning _shards["en"]["main"].
        /// If that shard name is missing under the language, the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public ShardInfo GetShardInfo(string estimatedLanguage)
        {
            string realLang = GetRealLanguage(estimatedLanguage);
            string shardName = GetShardName(realLang);

            return _shards[realLang][shardName];
        }

        /// <summary>
        /// Makes the same language and shard choice as GetShardInfo but never indexes the shard
        /// entry, so it reports the pair, such as ('en', 'main'), even when that shard is absent.
        /// </summary>
        public string PickedShardString(string estimatedLanguage)
        {
            string realLang = GetRealLanguage(estimatedLanguage);
            string shardName = GetShardName(realLang);

            return string.Format("('{0}', '{1}')", realLang, shardName);
        }

        private void SetShards(TreeNode shardsAmf)
        {
            if (shardsAmf == null || shardsAmf.DictionaryValue == null)
            {
                return;
            }

            _shards = new Dictionary<string, Dictionary<string, ShardInfo>>(shardsAmf.DictionaryValue.Count);

            foreach (KeyValuePair<string, TreeNode> item in shardsAmf.DictionaryValue)
            {
                // Every language key gets an inner dictionary even when its node is null, so
                // GetRealLanguage accepts that language and the later shard lookup throws
                // KeyNotFoundException.
                _shards[item.Key] = new Dictionary<string, ShardInfo>();
                TreeNode languageNode = item.Value;
                if (languageNode != null)
                {
                    foreach (KeyValuePair<string, TreeNode> shardItem in languageNode.DictionaryValue)
                    {
                        _shards[item.Key][shardItem.Key] = new ShardInfo(shardItem.Value);
                    }
                }
            }
        }

        private void SetShardsForLanguage(TreeNode shardForLangAmf)
        {
            if (shardForLangAmf == null || shardForLangAmf.DictionaryValue == null)
            {
                return;
            }

            _shardsForLanguage = new Dictionary<string, string>(shardForLangAmf.DictionaryValue.Count);
            foreach (KeyValuePair<string, TreeNode> item in shardForLangAmf.DictionaryValue)
            {
                _shardsForLanguage[item.Key] = item.Value.StringValue;
            }
        }

        private string GetRealLanguage(string estimatedLanguage)
        {
            // "en" is returned for any language that is not a key of the shard table.
            var realLanguage = "en";
            if (_shards.ContainsKey(estimatedLanguage))
            {
                realLanguage = estimatedLanguage;
            }

            return realLanguage;
        }

        private string GetShardName(string realLang)
        {
            // The default is read first, so a map without a "*" entry throws KeyNotFoundException
            // even when the language has its own entry.
            string globalShard = _shardsForLanguage["*"];
            string shardName = globalShard;

            if (_shardsForLanguage.ContainsKey(realLang))
            {
                shardName = _shardsForLanguage[realLang];
            }

            return shardName;
        }
    }
}
