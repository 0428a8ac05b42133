/*
 * Stores values under a pair of keys as a dictionary of dictionaries: the first key selects an
 * inner dictionary, created on first write, and the second key selects the value inside it. Writes
 * go through Add or the two-key indexer setter; both overwrite an existing pair instead of
 * throwing. Remove deletes only the inner entry and leaves an emptied inner dictionary in place,
 * so the single-key ContainsKey checks the inner count, while lookups by key1 still find that
 * empty dictionary. Keys, AllValues and Count walk every inner dictionary on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zentenix
{
	/// <summary>
	/// 複数キー辞書
	/// ※UnityGUIやNGUIでは使える分けではない
	/// </summary>
	[Serializable]
	public class MultipleDictionary<TKey1, TKey2, TValue>
	{
		/// <summary>
		/// Outer map from the first key to its inner dictionary; only the setter and Add insert
		/// into it, and Clear empties it.
		/// </summary>
		Dictionary<TKey1, Dictionary<TKey2, TValue>>	mainDictionary = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();

		// ***********************************************************************************

		public MultipleDictionary()
		{
		}

		public TValue this[TKey1 key1, TKey2 key2] {
			get {
				// An absent key1 makes this outer lookup throw KeyNotFoundException, so the null
				// check below only covers a null stored as the inner dictionary.
				var dictionary = mainDictionary[key1];

				if (dictionary == null){
					throw new KeyNotFoundException();
				}
				
				return dictionary[key2];
			}
			set {
				Dictionary<TKey2, TValue> subDictionary;
				// The inner dictionary is created lazily, so writing (k1, k2) with a new k1 adds
				// both levels at once.
				if (!this.mainDictionary.TryGetValue(key1, out subDictionary)) {
					subDictionary = new Dictionary<TKey2, TValue>();
					this.mainDictionary[key1] = subDictionary;
				}
				subDictionary[key2] = value;
			}
		}
		
		public Dictionary<TKey2, TValue> this[TKey1 key1] {
			get {
				// Returns the live inner dictionary, so changes made to it show up in this
				// container.
				var dictionary = mainDictionary[key1];
				
				if (dictionary == null){
					throw new KeyNotFoundException();
				}
				
				return dictionary;
			}
			set {
			}
		}

		public List<KeyValuePair<TKey1, TKey2>> Keys {
			get {
				var keyList = new List<KeyValuePair<TKey1, TKey2>>();
				foreach (var data in mainDictionary) {
					// Copy of the loop variable so that the lambda keeps the current key1.
					var temp = data;
					keyList.AddRange(data.Value.Keys.Select(key2 => new KeyValuePair<TKey1, TKey2>(temp.Key, key2)));
				}
				return keyList;
			}
		}
		
		public List<TValue> AllValues {
			get {
				var valueList = new List<TValue>();
				foreach (var data in mainDictionary) {
					valueList.AddRange(data.Value.Values);
				}
				return valueList;
			}
		}
		
		// ***********************************************************************************
		
		public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value) {
			Dictionary<TKey2, TValue> subDictionary;
			if (this.mainDictionary.TryGetValue(key1, out subDictionary)) {
				return subDictionary.TryGetValue(key2, out value);
			}
			
			value = default(TValue);
			return false;
		}
		
		public int Count()	{
			// Total is summed over inner dictionaries, so {a:{x,y}, b:{}} counts 2.
			return mainDictionary.Values.Where(subDictionary => (subDictionary != null)).Sum(subDictionary => subDictionary.Count);
		}
		
		public bool ContainsKey(TKey1 key1, TKey2 key2) {
			Dictionary<TKey2, TValue> subDictionary;
			if (this.mainDictionary.TryGetValue(key1, out subDictionary)) {
				return subDictionary.ContainsKey(key2);
			}
			
			return false;
		}
		public bool ContainsKey(TKey1 key1) {
			Dictionary<TKey2, TValue> subDictionary;
			// True only when key1 still holds at least one entry, since Remove can leave an empty
			// inner dictionary behind.
			return this.mainDictionary.TryGetValue(key1, out subDictionary) && subDictionary.Count > 0;
		}
		
		public bool ContainsValue(TValue value) {
			return mainDictionary.Values.Any(subDictionary => subDictionary.ContainsValue(value));
		}
		
		// ***********************************************************************************
		
		public void Add(TKey1 key1, TKey2 key2, TValue value) {
			Dictionary<TKey2, TValue> subDictionary;
			if (!this.mainDictionary.TryGetValue(key1, out subDictionary)) {
				subDictionary = new Dictionary<TKey2, TValue>();
				this.mainDictionary[key1] = subDictionary;
			}
			// Indexer assignment, so a duplicate pair replaces the old value.
			subDictionary[key2] = value;
		}
		
		public bool Remove(TKey1 key1, TKey2 key2) {
			Dictionary<TKey2, TValue> subDictionary;
			if (this.mainDictionary.TryGetValue(key1, out subDictionary)) {
				// Removing the last key2 keeps the now empty inner dictionary under key1.
				return subDictionary.Remove(key2);
			}
			
			return false;
		}
		
		public void OutputLog() {
			var sbuilder = new StringBuilder();
			
			foreach (var key1 in mainDictionary.Keys) {
				sbuilder.Append(key1.ToString());
				sbuilder.Append("\n");

				var subDictionary = mainDictionary[key1];

				foreach (var key2 in subDictionary.Keys) {
					sbuilder.Append("  ");
					sbuilder.Append(key2.ToString());
					sbuilder.Append(" : ");
					sbuilder.Append(subDictionary[key2].ToString());
					sbuilder.Append("\n");
				}
			}
		}
		
		public void Clear()	{
			this.mainDictionary.Clear();
		}
	}
}
