/*
 * Serializable record of one asset with its type kept as a string, its name and a size, which
 * AssetType parses back into an AssetLoader.Type.
 */
using System;
using UnityEngine;
using Zentenix;

[Serializable]
public class AssetLog
{
    public string assetType;
    public string assetName;
    // 1KB単位
    public int size;

    public AssetLog()
    {
    }

    public AssetLoader.Type AssetType
    {
        get
        {
            // Enum.Parse is case-sensitive and throws when assetType names no AssetLoader.Type
            // member.
            return (AssetLoader.Type)Enum.Parse(typeof(AssetLoader.Type), assetType);
        }
    }

    public string AssetName
    {
        get
        {
            return assetName;
        }
    }
}
