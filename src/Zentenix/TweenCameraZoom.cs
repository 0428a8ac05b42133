using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Tweens an orthographic camera size and keeps the draggable camera's scale equal to it.
	/// </summary>
	public class TweenCameraZoom : UITweener
	{
		float from;
		float to = 1f;

		float Value = 0;
		Camera cam;

		/// <summary>
		/// Tween the value.
		/// </summary>

		static public TweenCameraZoom Begin(Camera camera, float from, float to, float duration)
		{
			TweenCameraZoom comp = UITweener.Begin<TweenCameraZoom>(camera.gameObject, duration);
			comp.cam = camera;
			comp.from = from;
			comp.to = to;
			return comp;
		}

		public float value { get { return Value; } set { Value = value; } }

		protected override void OnUpdate(float factor, bool isFinished)
		{
			// Linear blend; from 2, to 4 at factor 0.25 gives 2.5. The final frame (isFinished) is
			// applied too, so the camera ends on to.
			value = from * (1f - factor) + to * factor;

            cam.orthographicSize = value;
			// The camera must carry a UIDraggableCamera, or this throws every frame.
			cam.gameObject.GetComponent<UIDraggableCamera>().scale = new Vector2( value, value );
		}
	}
}
