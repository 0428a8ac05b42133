// Stand-in for the NGUI UI library (BetterList<T>): plain .NET code so the client runs without NGUI.
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>A growable list that exposes its buffer and size.</summary>
public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size = 0;

	public BetterList() { }

	/// <summary>
	/// Reading at or past size gives the default value (null for strings) instead of an
	/// exception, so a short CSV row reads as missing columns.
	/// </summary>
	public T this[int i]
	{
		get { return (buffer != null && i >= 0 && i < size) ? buffer[i] : default(T); }
		set { buffer[i] = value; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	void AllocateMore()
	{
		T[] newList = (buffer != null) ? new T[Math.Max(buffer.Length << 1, 32)] : new T[32];
		if (buffer != null && size > 0) Array.Copy(buffer, newList, size);
		buffer = newList;
	}

	public void Clear() { size = 0; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		buffer[size++] = item;
	}

	public bool Contains(T item) { return IndexOf(item) >= 0; }

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		EqualityComparer<T> c = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
			if (c.Equals(buffer[i], item)) return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		if (index < size) Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public T[] ToArray()
	{
		T[] arr = new T[size];
		if (size > 0) Array.Copy(buffer, arr, size);
		return arr;
	}
}
