using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Sits on the town camera and keeps its orthographic size, the zoom, between min and max.
	/// The limits start as ratios of the default size (TownDrawSceneWorker turns them into sizes)
	/// and the home town saves and restores them with the camera state. While forceLocked is set
	/// the zoom stays at the size it had when the lock was set.
	/// </summary>
	public class UIZoomControl : MonoBehaviour
	{
		public float min = 0.65f;
		public float max = 2.5f;

		private Camera cachedCamera;
		private bool locked;
		private float lockedSize;

		public bool forceLocked
		{
			get { return locked; }
			set
			{
				if (value && !locked && CachedCamera != null)
				{
					lockedSize = CachedCamera.orthographicSize;
				}
				locked = value;
			}
		}

		private Camera CachedCamera
		{
			get
			{
				if (cachedCamera == null) cachedCamera = GetComponent<Camera>();
				return cachedCamera;
			}
		}

		void LateUpdate()
		{
			Camera cam = CachedCamera;
			if (cam == null) return;
			float size = cam.orthographicSize;
			float target = locked ? lockedSize : Mathf.Clamp(size, min, max);
			if (target != size)
			{
				cam.orthographicSize = target;
			}
		}
	}
}
