using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// Dictionary of at most capacity entries: reading or writing an entry makes it the most
	/// recently used; adding beyond the capacity drops the least recently used one.
	/// </summary>
	public class LRUCache<TKey, TValue>
	{
		private readonly int capacity;
		private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
		private readonly LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();

		public LRUCache(int capacity)
		{
			this.capacity = capacity < 1 ? 1 : capacity;
		}

		public int Count
		{
			get { return map.Count; }
		}

		public bool ContainsKey(TKey key)
		{
			return map.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			LinkedListNode<KeyValuePair<TKey, TValue>> node;
			if (map.TryGetValue(key, out node))
			{
				order.Remove(node);
				order.AddFirst(node);
				value = node.Value.Value;
				return true;
			}
			value = default(TValue);
			return false;
		}

		/// <summary>Reading a missing key throws KeyNotFoundException, like a dictionary.</summary>
		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				if (!TryGetValue(key, out value))
				{
					throw new KeyNotFoundException();
				}
				return value;
			}
			set
			{
				LinkedListNode<KeyValuePair<TKey, TValue>> node;
				if (map.TryGetValue(key, out node))
				{
					order.Remove(node);
				}
				else if (map.Count >= capacity)
				{
					var last = order.Last;
					order.RemoveLast();
					map.Remove(last.Value.Key);
				}
				node = new LinkedListNode<KeyValuePair<TKey, TValue>>(new KeyValuePair<TKey, TValue>(key, value));
				order.AddFirst(node);
				map[key] = node;
			}
		}

		public bool Remove(TKey key)
		{
			LinkedListNode<KeyValuePair<TKey, TValue>> node;
			if (!map.TryGetValue(key, out node)) return false;
			order.Remove(node);
			return map.Remove(key);
		}

		public void Clear()
		{
			map.Clear();
			order.Clear();
		}
	}
}
