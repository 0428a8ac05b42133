/*
 * Drives the home town zoom slider, converting between the slider's 0..1 value and a camera size
 * in the min..max range held by the scene worker. InitZoomSize pulls the limits and current size
 * from the worker and positions the slider. OnChangeZoomSize pushes slider moves back as a camera
 * size, while ReflectZoomSize and ForceReflectZoomSize pull the camera size into the slider. A
 * static press flag, shared by all instances, is tracked in Update to raise or release the window
 * manager's input guard, and zoom changes also feed the slider value to several sound effect
 * parameters.
 */
using System.Collections;
using System;
using UnityEngine;

namespace Zentenix {
	public class ZoomController : UIElement, ICueReceiver<HomeTownUICue> {

		#region 定数
		//コライダーのないオブジェクトの名前
		private readonly string THUMB_OBJECT_NAME = "Thumb";
		#endregion
		
		
		
		[Serializable]
		public class ButtonGroup {
			public UIButtonCustom ZoomIn;
			public UIButtonCustom ZoomOut;
		}
		
		public UISlider slider;
		public ButtonGroup Buttons;
		
		//ズームの限界値
		public float max = 2.5f;
		public float min = 0.65f;
		
		//現在のサイズを示す
		public float currentSize = 1f;
		
		//ズーム上限、下限のテキスト
		public UIInput Min;
		public UIInput Max;
		
		//スライダー触れないようにするオブジェクト
		public GameObject FrontCollider;
		
		private static BoxCollider[] boxColliders;

		/// <summary>
		/// Static, so the last written value is visible to every instance and to other classes.
		/// </summary>
		public static float SliderValue = 1f;

		/// <summary>
		/// Set from press events on the slider and its thumb; Update turns changes of it into input
		/// guard calls.
		/// </summary>
		public static bool isEditingZoom;
		
		private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
		
		public HomeTownSceneWorker HTScene;
		
		private bool lastEditingZoom;

		private float testVol;

		private void Start () {
			UIButton[] clickEvents = new UIButton[]{Buttons.ZoomIn, Buttons.ZoomOut};
			// Both buttons route to OnClick, which tells them apart through UIButton.current.
			UIButtonDelegater.DelegateAddAll(OnClick, clickEvents);
			
			Min.value = min.ToString();
			Max.value = max.ToString();
			
			// The limit inputs are shown only in debug builds.
			NGUITools.SetActive(Min.gameObject, Debug.isDebugBuild);
			NGUITools.SetActive(Max.gameObject, Debug.isDebugBuild);
			
			AddCueReceiver(Cue.Stream.HomeTownUI, this);
			
			UIEventListener uiEventListener = UIEventListener.Get(gameObject);
			if (uiEventListener != null) {
				uiEventListener.onPress += delegate(GameObject go, bool state) {
					isEditingZoom = state;
				};
			}

			// Walks direct children only and hooks the first child named Thumb that yields a
			// listener, so pressing either the slider body or the thumb sets the editing flag.
			var transform = gameObject.transform.GetEnumerator();
			while (transform.MoveNext()) {
				var _transform = transform.Current as Transform;
				if (_transform.gameObject == null) {
					continue;
				}

				if (_transform.gameObject.name == THUMB_OBJECT_NAME) {
					var eventListener = UIEventListener.Get(_transform.gameObject);

					if (eventListener == null) {
						continue;
					}

					eventListener.onPress += delegate(GameObject go, bool state) {
						isEditingZoom = state;
					};

					break;
				}
			}

			Open(null);
		}

		private void Update() {
			// Comparing with the last seen value calls InputGuard once per press and once per
			// release rather than every frame.
			if (lastEditingZoom != isEditingZoom) {
				lastEditingZoom = isEditingZoom;
				WindowManager.InputGuard(isEditingZoom);
			}
		}

		public override void OnDestroy () {
			base.OnDestroy();
			RemoveCueReceiver( this );

			// Releases the guard if this instance still holds it and clears the shared flag, so a
			// destroyed slider does not leave input blocked.
			if (lastEditingZoom) {
				WindowManager.InputGuard(false);
			}
			isEditingZoom = false;
			lastEditingZoom = false;
		}
		
		public override void OnValidate() {
			base.OnValidate();
			SetZoomSize();
		}
		
		//ズーム限界値テキストが変更された
		public void OnChangeTestZoomValue() {
			if (!string.IsNullOrEmpty(Min.value)) {
				// Editing the minimum also resets the current size to it; non-numeric text makes
				// float.Parse throw.
				currentSize = min = float.Parse(Min.value);
			}

			if (!string.IsNullOrEmpty(Max.value)) {
				max = float.Parse(Max.value);
			}
		}
		
		private void SetZoomSize() {
			if (HTScene == null) return;

			// Order min, max, current matches the array read back from GetZoomInfo in
			// InitZoomSize.
			var zoomInfoArray = new float[]{min, max, currentSize};
			HTScene.SetZoomSize(zoomInfoArray);
		}

		public IEnumerator InitZoomSize(HomeTownSceneWorker HTScene, Action<float> finishedZoomInit, bool usePrefsVal = true, bool immediate = false)
		{
			this.HTScene = HTScene;

			if (HTScene == null) yield break;

			float[] info = HTScene.GetZoomInfo();
			min = info[0];
			max = info[1];
			currentSize = info[2];

			// A stored orthographic size is used directly as the slider value, without the min/max
			// conversion.
			if (usePrefsVal && TownDrawSceneWorker.IsOrthographicSizeStored) {
				var storedSlidervalue = TownDrawSceneWorker.OrthographicSize;
				slider.value = storedSlidervalue;
				SliderValue = storedSlidervalue;
			} else {
				// Slider 0 maps to max and 1 to min: with max 2.5, min 0.65 and current 1, the
				// value is 1.5 / 1.85 ≈ 0.81.
				var val = (max - info[2]) / (max - min);		
				slider.value = val;
				SliderValue = val;
			}

			// Immediate mode initializes the camera zoom in this frame; otherwise a cue is posted
			// and the coroutine waits for its task before calling finishedZoomInit.
			if (immediate) {
				var townDraw = SceneManager.FindWorker<TownDrawSceneWorker>();
				
				if (townDraw != null) {
					townDraw.InitializeCameraZoomImmediate();
				}
			} else {
				SimpleTask cueTask = PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.InitalizeCameraZoom)
				.With(usePrefsVal));

				yield return WaitTask(cueTask);
			}
			
			finishedZoomInit(slider.value);
		}
		
		public void ReflectZoomSize(bool changeSeValume = true) {
			if (HTScene == null) return;
			
			float value = HTScene.GetCameraSize();
			// Updates only on a real change, so repeated calls with an unchanged camera leave the
			// slider and sound parameters alone.
			if (Mathf.Abs(currentSize - value) > float.Epsilon) {
				currentSize = value;
				
				var val = (max - currentSize) / (max - min);
				slider.value = val;
				SliderValue = val;

				if (changeSeValume) ChangeSEVolume(slider.value);
			}
		}
		
		public void ForceReflectZoomSize() {
			if (HTScene == null) return;
			
			currentSize = HTScene.GetCameraSize();
			var val = (max - currentSize) / (max - min);
			slider.value = val;
			SliderValue = val;
			
			ChangeSEVolume(slider.value);
		}
		
		public void ChangeSEVolume(float sliderVal) {
			SeHandler.SetAisacParameter(154, sliderVal, SeHandler.ControlZoom);
			SeHandler.SetAisacParameter(HomeTownSceneWorker.ChangeHomeTownSe(), sliderVal, SeHandler.ControlZoom);
			SeHandler.SetAisacParameter(113, sliderVal, SeHandler.ControlZoom);

			int airplaneSeId = FlightObjectManager.GetSe(FlightObjectManager.SE_TYPE.AIRPLANE);
			int heliSeId = FlightObjectManager.GetSe(FlightObjectManager.SE_TYPE.HELICOPTER);
			
			SeHandler.SetAisacParameter(airplaneSeId, sliderVal, SeHandler.ControlZoom);
			SeHandler.SetAisacParameter(heliSeId, sliderVal, SeHandler.ControlZoom);
		}
		
		//値の変更
		public void OnChangeZoomSize() {
			if (HTScene == null) return;

			// Inverse of the mapping in InitZoomSize: slider 0.81 with max 2.5 and min 0.65 gives
			// 2.5 - 1.85 × 0.81 ≈ 1.0.
			var zoom = max - (max - min) * slider.value;
			ZoomController.SliderValue = zoom;
			HTScene.SetZoomValue(zoom);
		}
		
		public void OnClickZoomIn() {
			// Moves one slider step: with 5 steps each click adds 0.25, which by the mapping in
			// OnChangeZoomSize means a smaller camera size.
			slider.value += (1f / (slider.numberOfSteps - 1)) * 1;
		}
		
		public void OnClickZoomOut() {
			slider.value -= (1f / (slider.numberOfSteps - 1)) * 1;
		}
		
		//プラスマイナスボタン
		private void OnClick() {
			SeHandler.Instance.Play(0);
			
			UIButton button = UIButton.current;
			
			if (button == Buttons.ZoomIn) {
				OnClickZoomIn();
				return;
			}
			
			if (button == Buttons.ZoomOut) {
				OnClickZoomOut();
				return;
			}
		}
		
		private void ChangeZoomSliderEnable(bool flag) {
			NGUITools.SetActive(FrontCollider, !flag);
		}
		
		public void OnReceivedCue(HomeTownUICue cue) {
			if (callBackTableHTUI == null) {
				// Built on the first cue and reused afterwards; a parameter of true hides
				// FrontCollider so the slider can be touched again.
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue> {
					{ HomeTownUICue.Id.ChangeZoomSliderEnable, x => this.ChangeZoomSliderEnable((bool)x.parameter)}
				};
			}

			this.callBackTableHTUI.Execute(cue);
		}
	}
}
