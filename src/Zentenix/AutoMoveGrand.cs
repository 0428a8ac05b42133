/*
 * Runs an idle camera drift for the home town. A StartMoving cue adds a TweenPosition that walks
 * the camera through MovingPointList and a TweenCameraZoom that cycles through CameraResizeList;
 * each one re-arms itself from its onFinished callback. Cues come in through OnReceivedCue, which
 * routes each cue id to a handler. StopMoving tweens the camera back to its rest position and size
 * over CameraReturnTime and can hold the WindowManager input guard until then. StopMovingImmidiate
 * snaps the camera back instead, and RemoveMovingTween only drops the tweens. Start must run
 * before SetMoving, because it turns the resize multipliers into absolute camera sizes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static Zentenix.Cue;

namespace Zentenix
{
	using HomeTown;

	public class AutoMoveGrand : MonoBehaviourExtends, ICueReceiver<TownDrawCue>
	{
		/// <summary>
		/// Group id given to every tween this component creates.
		/// </summary>
		const int movingTweenGroup = 100;

		/// <summary>
		/// Index 0 is the rest position that stops return to. While drifting, UpdateMovingPoint
		/// wraps back to 1, so the cycle visits only indices 1 to 4.
		/// </summary>
		private List<Vector3> MovingPointList = new List<Vector3> () {
		new Vector3 (0, 0),	
		new Vector3 (0, 200),	
		new Vector3 (300, 0),	
		new Vector3 (0, -200),	
		new Vector3 (-300, 0)	
	};
		[BigHeader ("ホームタウン一点当たりの移動時間")]
		public float CameraMovingTime = 90f;

		/// <summary>
		/// Multipliers until Start scales them. Index 0 is the rest size, and drifting alternates
		/// between indices 1 and 2.
		/// </summary>
		private List<float> CameraResizeList = new List<float> () {
		1.0f,
		0.75f,
		1.25f
	};
		[BigHeader ("ホームタウンの拡大縮小一回当たりの時間")]
		public float CameraResizeTime = 120f;

		[BigHeader ("ホームタウン画面遷移時の移動時間")]
		public float CameraReturnTime = 0.3f;

		[BigHeader ("ホームタウン移動の開始待ち時間")]
		public float CameraStartDelay = 10f;

		public Camera gameCamera;

		TweenPosition CameraMoving = null;

		TweenCameraZoom CameraSizeTween = null;

		/// <summary>
		/// Index of the current position target; it is reset to 1 on every stop.
		/// </summary>
		int movingNumber = 1;

		/// <summary>
		/// Index of the current zoom target; it is reset to 1 on every stop.
		/// </summary>
		int resizeNumber = 1;

		/// <summary>
		/// Set from StopMoving's cue parameter. It decides whether the input guard is raised and
		/// whether the return callbacks release it.
		/// </summary>
		bool HomeTownFlag = false;


		void Start ()
		{
			AddCueReceiver (Cue.Stream.TownDraw, this);
			// カメラサイズ //
			var fixAspectRate = gameCamera.GetComponent<FixedAspectRate> ();
			// Falls back to 1 when the camera has no FixedAspectRate, which leaves the plain
			// multipliers. With a default size of 4, the list becomes 4, 3, 5.
			var CameraDefaultSize = fixAspectRate != null ? fixAspectRate.defaultOrthographicSize : 1f;
			var newList = new List<float> ();
			foreach (float camSize in CameraResizeList) {
				newList.Add (camSize * CameraDefaultSize);
			}
			// From here on, the entries are absolute orthographic sizes, and StopMoving compares
			// them directly with the camera size.
			CameraResizeList = new List<float> (newList);
		}

		void Update ()
		{
		}

		/// <summary>
		/// Pushes durations edited in the inspector into live drift tweens. The return time is not
		/// pushed.
		/// </summary>
		void OnValidate ()
		{
			if (CameraMoving != null) {
				CameraMoving.duration = CameraMovingTime;
			}
			if (CameraSizeTween != null) {
				CameraSizeTween.duration = CameraResizeTime;
			}
		}

		void OnDestroy ()
		{
			RemoveCueReceiver (this);
		}

		public void OnReceivedCue (TownDrawCue cue)
		{
			// The table is built on the first cue received.
			if (callBackTable == null) {
				callBackTable = new CallBackTable<TownDrawCue> () {
					{ TownDrawCue.Id.StartMoving, SetMoving },
					{ TownDrawCue.Id.StopMoving, StopMoving },
					{ TownDrawCue.Id.StopMovingImmidiate, StopMovingImmidiate },
					{ TownDrawCue.Id.RemoveMovingTween, RemoveMovingTween }
				};
			}

			callBackTable.Execute (cue);
		}

		public void SetMoving (TownDrawCue cue)
		{
			// Destroys the old tweens so that a restart does not stack extra tween components on
			// the camera.
			if (CameraMoving != null)
				DestroyImmediate (CameraMoving);

			if (CameraSizeTween != null)
				DestroyImmediate (CameraSizeTween);

			CameraMoving = gameCamera.gameObject.AddComponent<TweenPosition> ();
			EventDelegate.Add (CameraMoving.onFinished, UpdateMovingPoint);
			CameraMoving.tweenGroup = movingTweenGroup;
			// The first leg goes from the rest point to point 1, after CameraStartDelay.
			CameraMoving.from = MovingPointList [0];
			CameraMoving.to = MovingPointList [1];
			CameraMoving.duration = CameraMovingTime;
			CameraMoving.delay = CameraStartDelay;

			// Zooms from the current size toward CameraResizeList[resizeNumber]; after a stop that
			// is index 1.
			CameraSizeTween = TweenCameraZoom.Begin (gameCamera, gameCamera.orthographicSize, CameraResizeList [resizeNumber], CameraResizeTime);
			CameraSizeTween.delay = CameraStartDelay;
			CameraSizeTween.tweenGroup = movingTweenGroup;
			EventDelegate.Add (CameraSizeTween.onFinished, UpdateCameraResize);
		}

		public void StopMoving (TownDrawCue cue)
		{
			bool isMoved = false;
			bool isResize = false;
			// The cue parameter must be a boxed bool, or the cast throws.
			HomeTownFlag = (bool)cue.parameter;

			// Nothing to stop, although HomeTownFlag has still been updated.
			if (CameraMoving == null && CameraSizeTween == null) {
				return;
			}
			if (HomeTownFlag) {
				WindowManager.InputGuard (true);
			}

			// Uses Unity's approximate Vector3 equality. If the camera is already at rest, no
			// return move is built.
			if (gameCamera.transform.localPosition == MovingPointList [0] && CameraMoving != null) {
				isMoved = true;
			}
			// Exact float comparison against the rest size.
			if (gameCamera.orthographicSize == CameraResizeList [0] && CameraSizeTween != null) {
				isResize = true;
			}

			DestroyImmediate (CameraMoving);
			DestroyImmediate (CameraSizeTween);
			// If both values are already at rest, no return tween exists to release the guard, so
			// it is released here.
			if (isMoved && isResize && HomeTownFlag) {
				WindowManager.InputGuard (false);
			}
			// The return move starts 0.1 s later. It runs from the current position to the rest
			// point over CameraReturnTime, then releases the guard and removes itself.
			if (!isMoved) {
				CameraMoving = gameCamera.gameObject.AddComponent<TweenPosition> ();
				CameraMoving.from = gameCamera.transform.localPosition;
				CameraMoving.to = MovingPointList [0];
				CameraMoving.duration = CameraReturnTime;
				CameraMoving.delay = 0.1f;
				CameraMoving.tweenGroup = movingTweenGroup;
				EventDelegate.Add (CameraMoving.onFinished, () => {
					if (HomeTownFlag) {
						WindowManager.InputGuard (false);
					}
					Destroy (CameraMoving);
				});
			}
			if (!isResize) {
				var fixAspectRate = gameCamera.GetComponent<FixedAspectRate> ();
				var CameraDefaultSize = fixAspectRate != null ? fixAspectRate.defaultOrthographicSize : 1f;
				// Targets the default size directly, which equals CameraResizeList[0] because that
				// entry is 1.0 times the default.
				CameraSizeTween = TweenCameraZoom.Begin (gameCamera, gameCamera.orthographicSize, CameraDefaultSize, CameraReturnTime);
				CameraSizeTween.delay = 0.1f;
				CameraSizeTween.tweenGroup = movingTweenGroup;
				EventDelegate.Add (CameraSizeTween.onFinished, () => {
					if (HomeTownFlag) {
						WindowManager.InputGuard (false);
					}
					Destroy (CameraSizeTween);
				});
			}

			// Resets the indices so that the next SetMoving starts from the first targets again.
			movingNumber = 1;
			resizeNumber = 1;
		}

		/// <summary>
		/// Posts InitalizeCameraZoom before any check, so it is posted even when nothing is snapped
		/// back. A position tween heading to point 0 is a StopMoving return, because drift legs
		/// never target point 0, and that return is left to finish on its own.
		/// </summary>
		void StopMovingImmidiate ()
		{
			PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.InitalizeCameraZoom));
			if (CameraMoving == null || CameraSizeTween == null || CameraMoving.to == MovingPointList [0]) {
				return;
			}

			// Snaps the camera to its rest position and size and drops both tweens.
			gameCamera.transform.localPosition = MovingPointList [0];
			Destroy (CameraMoving);
			CameraMoving = null;

			gameCamera.orthographicSize = CameraResizeList [0];
			Destroy (CameraSizeTween);
			CameraSizeTween = null;

			movingNumber = 1;
			resizeNumber = 1;
		}

		void StopMovingImmidiate (TownDrawCue cue)
		{
			StopMovingImmidiate ();
		}

		/// <summary>
		/// Advances cyclically: 1→2→3→4, then 5 equals Count and wraps to 1. The same component is
		/// reused, starting from the previous target with no delay.
		/// </summary>
		void UpdateMovingPoint ()
		{
			movingNumber++;
			if (movingNumber == MovingPointList.Count) {
				movingNumber = 1;
			}
			CameraMoving.from = CameraMoving.to;
			CameraMoving.to = MovingPointList [movingNumber];
			CameraMoving.delay = 0;
			CameraMoving.ResetToBeginning ();
			CameraMoving.PlayForward ();
		}

		/// <summary>
		/// Alternates between sizes 2, 1, 2 and so on. Each leg replaces the component with a new
		/// zoom from the current size and registers this method again.
		/// </summary>
		void UpdateCameraResize ()
		{
			resizeNumber++;
			if (resizeNumber == CameraResizeList.Count) {
				resizeNumber = 1;
			}
			Destroy (CameraSizeTween);
			CameraSizeTween = TweenCameraZoom.Begin (gameCamera, gameCamera.orthographicSize, CameraResizeList [resizeNumber], CameraResizeTime);
			CameraSizeTween.delay = 0;
			CameraSizeTween.tweenGroup = movingTweenGroup;
			EventDelegate.Add (CameraSizeTween.onFinished, UpdateCameraResize);
		}

		/// <summary>
		/// Drops the tweens but leaves the camera and the indices where they are.
		/// </summary>
		void RemoveMovingTween (TownDrawCue cue)
		{
			if (CameraMoving != null)
				DestroyImmediate (CameraMoving);

			if (CameraSizeTween != null)
				DestroyImmediate (CameraSizeTween);
		}

		CallBackTable<TownDrawCue> callBackTable;
	}
}
