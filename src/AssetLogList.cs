/*
 * ScriptableObject asset, creatable from the editor's Create menu, that holds a serialized list of
 * AssetLog entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class AssetLogList : ScriptableObject
{
    public List<AssetLog> list = new List<AssetLog>();
}
