/*
 * Wraps a List or Dictionary in an object that Unity's serializer can store. The dictionary
 * wrapper copies its entries into parallel key and value lists before serialization and rebuilds a
 * fresh dictionary from those lists afterwards.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 汎用リストをシリアライズ可能にする
/// </summary>
/// <typeparam name="T">シリアライズするクラス</typeparam>
[Serializable]
public class Serialization<T>
{
    [UnityEngine.SerializeField] List<T> target;
    public Serialization(List<T> target) { this.target = target; }

    public List<T> ToList() { return target; }
}

/// <summary>
/// 汎用Dictionaryをシリアライズ可能にする
/// </summary>
/// <typeparam name="TKey">Dictionaryのキーにあたるクラス（対象クラスである必要はない）</typeparam>
/// <typeparam name="TValue">シリアライズするクラス</typeparam>
[Serializable]
public class Serialization<TKey, TValue> : UnityEngine.ISerializationCallbackReceiver
{
    [UnityEngine.SerializeField] List<TKey> keys; //キーだけのリスト
    [UnityEngine.SerializeField] List<TValue> values; //値だけのリスト
    Dictionary<TKey, TValue> target;
    public Serialization(Dictionary<TKey, TValue> target) { this.target = target; }

    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public void OnBeforeSerialize()
    {
        // For one unchanged dictionary, Keys and Values enumerate in the same order, so index i in
        // both lists forms one entry.
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // Pairs beyond the shorter list are dropped, and a duplicate key makes Add throw.
        var count = System.Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
