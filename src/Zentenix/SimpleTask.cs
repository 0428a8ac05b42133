/*
 * Holds completion flags and a result; CoWait yields each frame until IsDone is set.
 */
namespace Zentenix
{
	using System.Collections;

	public class SimpleTask
	{
		public bool IsDone;
		public bool IsError;
		public object Result;

		public IEnumerator CoWait()
		{
			while (!IsDone)
			{
				yield return null;
			}
		}
	}
}
