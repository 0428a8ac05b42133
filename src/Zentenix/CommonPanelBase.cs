using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Base for the original-player scene's full-screen panels: cue registration, playing a panel's
	/// open/close tweens and opening the windows that sit on top of it.
	/// </summary>
	public class CommonPanelBase : MonoBehaviourExtends
	{
		/// <summary>
		/// Tweens being played by playAnimaion; null while none play, so OnDestroy can stop them.
		/// </summary>
		protected TweenListHelper currentTween;

		public virtual void Start()
		{
		}

		public virtual void OnDestroy()
		{
		}

		/// <summary>
		/// Registers a receiver of one cue type on a stream.
		/// </summary>
		protected void AddCueReceiver<T>(Cue.Stream stream, ICueReceiver<T> receiver) where T : Cue
		{
			AddCueReceiver(stream, (ICueReceiverBase)receiver);
		}

		/// <summary>
		/// Plays every UIPlayTween on the object and waits until all have finished.
		/// </summary>
		protected IEnumerator playAnimaion(GameObject animations, bool forward)
		{
			// Waits one frame so tweens set up in this frame exist before they are collected.
			yield return new WaitForEndOfFrame();
			List<UIPlayTween> tweens = new List<UIPlayTween>();
			animations.GetComponents(tweens);
			if (tweens.Count > 0)
			{
				TweenListHelper tHelper = new TweenListHelper(tweens);
				currentTween = tHelper;
				yield return StartCoroutine(tHelper.Play(forward));
				if (currentTween == tHelper) currentTween = null;
				yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// Shows a window transparent and lets its open animation fade it in.
		/// </summary>
		protected IEnumerator _coWindowOpen(GameObject panel, GameObject animation)
		{
			panel.GetComponent<UIPanel>().alpha = 0;
			NGUITools.SetActive(panel, true);
			yield return StartCoroutine(playAnimaion(animation, true));
		}

		/// <summary>
		/// Shows a window transparent, fills it with the data, then plays its open animation, so it
		/// does not appear before its contents are set.
		/// </summary>
		protected IEnumerator _coCommonWindowOpenAndSetData<T>(GameObject panel, GameObject animation, object data)
			where T : Component, OriginalPlayerSceneWorker.IDataRecievable
		{
			panel.GetComponent<UIPanel>().alpha = 0;
			NGUITools.SetActive(panel, true);
			yield return StartCoroutine(panel.GetComponent<T>().SetData(data));
			yield return StartCoroutine(playAnimaion(animation, true));
		}
	}
}
