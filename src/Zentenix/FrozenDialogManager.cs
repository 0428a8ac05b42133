/*
 * Provides a key-to-action lookup and an Android permission handler that persists across scenes.
 * The handler keeps one pending callback in onClose and asks the native binding to check
 * permissions. If that check fails, it waits for OnPermissionGranted or OnPermissionDenied. A
 * denial shows an error dialog whose button runs the callback and then quits.
 */
namespace Zentenix
{
	using System.Collections;
	using UnityEngine;

	public class ActionSelector<T> : IEnumerable
	{
		private System.Collections.Generic.Dictionary<T, System.Action> dict = new System.Collections.Generic.Dictionary<T, System.Action>();

		public void Add(T key, System.Action action)
		{
			dict.Add(key, action);
			return;
		}

		public void Execute(T key)
		{
			System.Action action;
			// Unknown keys are ignored, and Add throws on a duplicate key, as Dictionary.Add does.
			if (dict.TryGetValue(key, out action) == true)
			{
				action.Call();
			}
			return;
		}

		public IEnumerator GetEnumerator()
		{
			return ((IEnumerable)dict).GetEnumerator();
		}
	}
}
namespace Zentenix
{
	using UnityEngine;

	public class AndroidPermissionManager : MonoBehaviour
	{
		private bool requesting = false;

		private System.Action onClose = null;

		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
			return;
		}

		private void OnApplicationPause(bool paused)
		{
			// The check runs again on every resume unless a request is still pending.
			if (paused == false && requesting == false)
			{
				CheckAndRequestRequiredPermissions();
			}
			return;
		}

		public void CheckPermissions(System.Action callback = null)
		{
			// While a request is pending, the callback runs at once instead of replacing the
			// stored onClose.
			if (requesting == true)
			{
				callback?.Invoke();
				return;
			}
			else
			{
				CheckAndRequestRequiredPermissions(callback);
			}
			return;
		}

		private void CheckAndRequestRequiredPermissions(System.Action callback = null)
		{
			this.onClose = callback;
			if (global::Binding.Instance.CheckAndRequestRequiredPermissions() == true)
			{
				if (this.onClose != null)
				{
					this.onClose();
					this.onClose = null;
				}
				return;
			}
			// The binding returned false, so onClose stays stored until a grant or denial arrives.
			requesting = true;
		}

		public void OnPermissionGranted()
		{
			requesting = false;

			if (this.onClose != null)
			{
				this.onClose();
				this.onClose = null;
			}
			return;
		}

		public void OnPermissionDenied()
		{
			var title = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.OTHER_ERROR_CAPTION);
			var msg = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.ERROR_PERMISSION_OUT);
			var ok = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_END);

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(title, msg, ok, (SystemDialogManager.Button button) =>
			{
				OnClickDialogCallback();
			});

			return;
		}

		public void OnClickDialogCallback()
		{
			requesting = false;

			if (this.onClose != null)
			{
				this.onClose();
				this.onClose = null;
			}

			// The application quits after a denial even when a callback was stored.
			ApplicationQuitUtility.Quit();
			return;
		}
	}
}
