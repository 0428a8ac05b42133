/*
 * IsAlreadyRunning always returns false, and Create and Release do nothing.
 */
using System.Threading;

public class ApplicationMutex
{
	private Mutex m_Mutex;

	public bool IsAlreadyRunning
	{
		get
		{
			return false;
		}
	}

	public void Create()
	{
	}

	public void Release()
	{
	}
}
