/*
 * Collects distinct asset names with the loader type first seen for each, then writes them to a
 * UTF-8 text file with no byte-order mark, one "name,type" line per entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// AssetLoaderのログ
    /// </summary>
    public class AssetLoaderLog
    {
        private Dictionary<string, AssetLoader.Type> assetList = new Dictionary<string, AssetLoader.Type>();

        public AssetLoaderLog()
        {
        }

        public void Add(string assetName, AssetLoader.Type assetType)
        {
            // A repeated name is ignored, so a later Add with a different type leaves the first
            // type in place.
            if (!assetList.ContainsKey(assetName))
            {
                assetList.Add(assetName, assetType);
            }
        }

        public void SaveToFile(string path)
        {
            try
            {
                // With nothing recorded, no file is created and an existing one is left untouched.
                if (assetList.Count == 0)
                {
                    return;
                }

                var output = new StringBuilder();
                foreach (var kv in assetList)
                {
                    // Enum values print by name, so ("Button", AssetLoader.Type.Atlas) becomes the
                    // line "Button,Atlas".
                    output.AppendFormat("{0},{1}\n", kv.Key, kv.Value);
                }

                // The false argument overwrites any existing file instead of appending.
                using (var sw = new StreamWriter(path, false, new UTF8Encoding(false)))
                {
                    sw.Write(output.ToString());
                    sw.Close();
                }
            }
            catch (Exception x)
            {
                // Any IO failure is only logged by its message and is not rethrown.
                Debug.LogError(x.Message);
            }
        }
    }

}
