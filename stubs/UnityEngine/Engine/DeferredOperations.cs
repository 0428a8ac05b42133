// Not an engine class: part of the Unity engine stand-in. Finishes the engine's asynchronous operations (scene loads,
// Resources.LoadAsync, AssetBundle.LoadFromMemoryAsync) on a later frame of EngineLoop, as the engine does, through
// one hidden script on an object kept across scene loads (made again if EngineLoop.Reset destroyed it).
using System;
using System.Collections;

namespace UnityEngine
{
	internal sealed class DeferredOperations : MonoBehaviour
	{
		const string ObjectName = "[Engine stand-in: deferred operations]";
		static DeferredOperations s_Runner;

		/// <summary>On the next frame: runs the work (if any), then marks the operation done.</summary>
		internal static T Start<T>(T operation, Action work) where T : AsyncOperation
		{
			Runner().StartCoroutine(Run(operation, work));
			return operation;
		}

		/// <summary>Marks the operation done now.</summary>
		internal static T Done<T>(T operation) where T : AsyncOperation
		{
			operation.Complete();
			return operation;
		}

		static DeferredOperations Runner()
		{
			if (s_Runner == null)
			{
				var go = new GameObject(ObjectName);
				go.hideFlags = HideFlags.HideAndDontSave;
				Object.DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<DeferredOperations>();
			}
			return s_Runner;
		}

		static IEnumerator Run(AsyncOperation operation, Action work)
		{
			yield return null;
			try
			{
				if (work != null)
				{
					work();
				}
			}
			finally
			{
				operation.Complete();
			}
		}
	}
}
