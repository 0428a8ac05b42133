using System;
using System.Collections;

namespace Zentenix
{
	/// <summary>
	/// Contracts shared by the original-player scene's panels and windows. The scene itself is run by
	/// OriginalSceneWorker; this class only groups the interfaces its panels implement.
	/// </summary>
	public static class OriginalPlayerSceneWorker
	{
		/// <summary>
		/// A panel or window that is filled from one data object before it is shown.
		/// </summary>
		public interface IDataRecievable
		{
			IEnumerator SetData(object data);
		}

		/// <summary>
		/// A panel that loads its own contents when the scene starts.
		/// </summary>
		public interface IInitializable
		{
			IEnumerator Initialize();
		}

		/// <summary>
		/// A window that reports back through callbacks registered by string key.
		/// </summary>
		public interface IDispatchable
		{
			void SetCallback(string type, Func<object, IEnumerator> callback);
		}

		/// <summary>
		/// A panel whose buttons can be switched on and off together.
		/// </summary>
		public interface IInputSelectable
		{
			void SetEnabled(bool b);
		}
	}
}
