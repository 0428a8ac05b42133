/*
 * Abstract base for one staged step of match playback: a subclass supplies Enabled, Reset, Enter,
 * Exit and the CoPlay coroutine, and Play wraps CoPlay so the callback fires only when CoPlay runs
 * to its end. The fade, wait and camera helpers start their coroutines on this same component, so
 * Cancel's StopAllCoroutines also ends any helper in progress, and a cancelled play never reaches
 * onFinished. Message and camera helpers do nothing when their singleton is missing.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 試合再生の演出単位.
	/// BaseballScenePlayback runs its list of events in order for every at-bat: it sets data,
	/// asks Enabled, then Enter, Play (runs CoPlay) and Exit. Cancel stops a running event.
	/// </summary>
	public abstract class BaseballSceneEvent : MonoBehaviour
	{
		/// <summary>
		/// 演出をまたいで保持する情報（前の打席の選手とイニング）
		/// </summary>
		protected class EventSettings
		{
			public long currentBatterPlayerId;
			public long currentPitcherPlayerId;
			public long currentCatcherPlayerId;
			public int currentInningNo;
			public ConstBaseballCommon.InningSide currentInningSide;

			public EventSettings()
			{
				// Running Reset here means a new instance starts with the invalid markers rather
				// than zeros.
				Reset();
			}

			public void Reset()
			{
				currentBatterPlayerId = ConstBaseballCommon.InvalidPlayerId;
				currentPitcherPlayerId = ConstBaseballCommon.InvalidPlayerId;
				currentCatcherPlayerId = ConstBaseballCommon.InvalidPlayerId;
				// -1 means no inning has been recorded yet, since real inning numbers are not
				// negative.
				currentInningNo = -1;
				currentInningSide = ConstBaseballCommon.InningSide.None;
			}
		}

		private const float FadeSeconds = 0.4f;

		protected EventSettings eventSettings = new EventSettings();

		/// <summary>
		/// Non-null only between Play and the end or cancellation of CoPlay; Cancel checks it to
		/// tell whether anything is running.
		/// </summary>
		private Coroutine playCoroutine;

		/// <summary>
		/// 再生中の試合データ（演出の実行中だけ設定される）
		/// </summary>
		public BaseballSceneData data { get; set; }

		/// <summary>
		/// スキップ操作を受け付けるかどうか
		/// </summary>
		public bool Cancelable { get; protected set; }

		public virtual string Name
		{
			get { return GetType().Name; }
		}

		public abstract bool Enabled { get; }

		public abstract void Reset();

		public abstract void Enter();

		public abstract void Exit();

		protected abstract IEnumerator CoPlay();

		public virtual void OnReceiveEventMessage(BaseballEventMessage message)
		{
		}

		/// <summary>
		/// 演出を再生し、終わったら onFinished を呼ぶ
		/// </summary>
		public void Play(Action onFinished)
		{
			playCoroutine = StartCoroutine(CoPlayWithCallback(onFinished));
		}

		private IEnumerator CoPlayWithCallback(Action onFinished)
		{
			yield return StartCoroutine(CoPlay());
			// Cleared before the callback, so a Cancel made from inside onFinished finds nothing
			// running and does not stop coroutines started in that callback.
			playCoroutine = null;
			if (onFinished != null)
			{
				onFinished();
			}
		}

		/// <summary>
		/// 再生中の演出を止める
		/// </summary>
		public virtual void Cancel()
		{
			if (playCoroutine != null)
			{
				// Stops every coroutine on this component, including fades and waits started by
				// the helpers below, not just the play wrapper.
				StopAllCoroutines();
				playCoroutine = null;
			}
			// Cleared even when nothing was running, because a CancelableWaitForSeconds stopped
			// mid-wait never reaches its own reset.
			Cancelable = false;
		}

		protected void BroadcastEventMessage(BaseballMessageManager.Layer layer, BaseballEventMessage message)
		{
			if (BaseballMessageManager.Instance != null)
			{
				BaseballMessageManager.Instance.SendEventMessage(layer, message);
			}
		}

		protected void SetCamera(BaseballSceneAtBatData atbatData, BaseballCameraObserver.Situation situation)
		{
			if (BaseballCameraObserver.Instance != null)
			{
				BaseballCameraObserver.Instance.SetCamera(atbatData, situation);
			}
		}

		/// <summary>
		/// UI を閉じてから画面をフェードアウトする
		/// </summary>
		protected IEnumerator FadeOutWitEvent()
		{
			BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.TerminateUI));
			yield return StartCoroutine(FadeManager.Instance.FadeOut(FadeSeconds));
		}

		/// <summary>
		/// 画面をフェードインし、ダイジェストの場面転換やリプレイが要求されていればその表示を出す
		/// </summary>
		protected IEnumerator FadeInWithEvent()
		{
			BaseballPlaybackEngine engine = BaseballPlaybackEngine.Instance;
			// The digest request wins when both flags are set; only that flag is cleared, so the
			// replay banner waits for a later fade-in.
			if (engine != null && engine.digestFadeInRequested)
			{
				engine.digestFadeInRequested = false;
				BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.DigestFade, data));
			}
			else if (engine != null && engine.replayFadeInRequested)
			{
				engine.replayFadeInRequested = false;
				BroadcastEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ReplayFade, data));
			}
			yield return StartCoroutine(FadeManager.Instance.FadeIn(FadeSeconds));
			if (engine != null)
			{
				// Only with an engine present does the fade-in also wait on its wait manager
				// before returning.
				yield return StartCoroutine(engine.waitManager.Wait());
			}
		}

		/// <summary>
		/// 指定秒数待つ。待っている間はスキップでき、スキップされたらすぐ戻る
		/// </summary>
		protected IEnumerator CancelableWaitForSeconds(float seconds)
		{
			Cancelable = true;
			float elapsed = 0f;
			// The skip signal is checked before time is added. For example, 1.0 second at 60 fps
			// runs about 60 frames. A zero or negative value skips the loop, so Cancelable goes
			// true and back to false in the same frame.
			while (elapsed < seconds)
			{
				// Any non-null value stored under SkipSceneEvent ends the wait early.
				if (ParameterBank.Retrieve<object>(ParameterBank.Key.SkipSceneEvent, null) != null)
				{
					break;
				}
				elapsed += Time.deltaTime;
				yield return null;
			}
			Cancelable = false;
		}

		/// <summary>
		/// 演出の終わりに画面をフェードアウトする
		/// </summary>
		protected IEnumerator FadeOutSceneEvent()
		{
			// Same 0.4-second fade as FadeOutWitEvent but without telling the UI to close.
			yield return StartCoroutine(FadeManager.Instance.FadeOut(FadeSeconds));
		}
	}
}
