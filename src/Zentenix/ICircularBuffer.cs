/*
 * Declares a ring buffer contract that combines queue operations with list-style indexing,
 * insertion and removal.
 */
namespace Zentenix
{
	public interface ICircularBuffer<T>
	{
		int Count { get; }
		int Capacity { get; set; }
		T Enqueue(T item);
		T Dequeue();
		void Clear();
		T this[int index] { get; set; }
		int IndexOf(T item);
		void Insert(int index, T item);
		void RemoveAt(int index);
	}
}
