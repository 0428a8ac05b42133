/*
 * Keeps the newest items in a ring: head is the array slot of the oldest item, and logical index i
 * lives at (head + i) % length. The indexer, Insert and RemoveAt all use that mapping, and Enqueue
 * overwrites the oldest slot once count reaches the array length.
 */
using System;

namespace Zentenix
{
	/// <summary>
	/// Fixed-capacity ring buffer: Enqueue adds at the end and, when full, pushes the oldest item
	/// out (and returns it); index 0 is the oldest item.
	/// </summary>
	public class CircularBuffer<T> : ICircularBuffer<T>
	{
		private T[] buffer;
		private int head;
		private int count;

		public CircularBuffer(int capacity)
		{
			// Capacities below 1 become 1, so the modulo never divides by zero.
			buffer = new T[Math.Max(1, capacity)];
		}

		public int Count
		{
			get { return count; }
		}

		/// <summary>Changing the capacity keeps the newest items that fit.</summary>
		public int Capacity
		{
			get { return buffer.Length; }
			set
			{
				int capacity = Math.Max(1, value);
				var items = new T[capacity];
				int keep = Math.Min(count, capacity);
				for (int i = 0; i < keep; i++)
				{
					// Copies the newest keep items to slots from 0 on. For example, count 5 shrunk
					// to capacity 3 copies logical items 2, 3 and 4, then head resets to 0.
					items[i] = this[count - keep + i];
				}
				buffer = items;
				head = 0;
				count = keep;
			}
		}

		public T Enqueue(T item)
		{
			T pushedOut = default(T);
			// When full, the new item takes the oldest item's slot and head moves on. With
			// capacity 3 and head 0, slot 0 is written and head becomes 1.
			if (count == buffer.Length)
			{
				pushedOut = buffer[head];
				buffer[head] = item;
				head = (head + 1) % buffer.Length;
			}
			else
			{
				buffer[(head + count) % buffer.Length] = item;
				count++;
			}
			return pushedOut;
		}

		public T Dequeue()
		{
			if (count == 0) throw new InvalidOperationException("buffer is empty");
			T item = buffer[head];
			buffer[head] = default(T);
			head = (head + 1) % buffer.Length;
			count--;
			return item;
		}

		public void Clear()
		{
			Array.Clear(buffer, 0, buffer.Length);
			head = 0;
			count = 0;
		}

		public T this[int index]
		{
			get
			{
				CheckIndex(index);
				return buffer[(head + index) % buffer.Length];
			}
			set
			{
				CheckIndex(index);
				buffer[(head + index) % buffer.Length] = value;
			}
		}

		public int IndexOf(T item)
		{
			var comparer = System.Collections.Generic.EqualityComparer<T>.Default;
			for (int i = 0; i < count; i++)
			{
				if (comparer.Equals(this[i], item)) return i;
			}
			return -1;
		}

		/// <summary>Inserts before index; when full the oldest item is pushed out.</summary>
		public void Insert(int index, T item)
		{
			if (index < 0 || index > count) throw new ArgumentOutOfRangeException("index");
			if (count == buffer.Length)
			{
				// When full, an item inserted at 0 would be pushed out at once, so nothing
				// changes.
				if (index == 0) return;
				Dequeue();
				index--;
			}
			// Works back to front so no item is overwritten before it moves.
			for (int i = count; i > index; i--)
			{
				buffer[(head + i) % buffer.Length] = buffer[(head + i - 1) % buffer.Length];
			}
			buffer[(head + index) % buffer.Length] = item;
			count++;
		}

		public void RemoveAt(int index)
		{
			CheckIndex(index);
			for (int i = index; i < count - 1; i++)
			{
				buffer[(head + i) % buffer.Length] = buffer[(head + i + 1) % buffer.Length];
			}
			buffer[(head + count - 1) % buffer.Length] = default(T);
			count--;
		}

		void CheckIndex(int index)
		{
			if (index < 0 || index >= count) throw new ArgumentOutOfRangeException("index");
		}
	}
}
