// Stand-in for the Unity engine (UnityEngine.Camera, CameraClearFlags): plain .NET code so the client runs without
// the engine. Nothing is rendered; the camera keeps its settings and converts between screen and world points with a
// plain perspective projection from its transform and the Screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Depth = 3,
	}

	public sealed class Camera : Behaviour
	{
		float m_Aspect = -1f;

		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; }
		public RenderTexture targetTexture { get; set; }

		/// <summary>The viewport part of the screen (0..1).</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public int pixelWidth
		{
			get { return (int)(Screen.width * rect.width); }
		}

		public int pixelHeight
		{
			get { return (int)(Screen.height * rect.height); }
		}

		public float aspect
		{
			get
			{
				if (m_Aspect > 0f)
				{
					return m_Aspect;
				}
				return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;
			}
			set { m_Aspect = value; }
		}

		public void ResetAspect()
		{
			m_Aspect = -1f;
		}

		/// <summary>Nothing is drawn.</summary>
		public void Render()
		{
		}

		/// <summary>The enabled cameras on active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				var cameras = new List<Camera>();
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.enabled)
					{
						cameras.Add(camera);
					}
				}
				return cameras.ToArray();
			}
		}

		float HalfHeightAt(float distance)
		{
			return distance * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
		}

		/// <summary>The world point at the screen point (x, y in pixels; z the distance in front of the camera).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = HalfHeightAt(position.z);
			float halfWidth = halfHeight * aspect;
			float vx = pixelWidth > 0 ? (position.x - rect.x * Screen.width) / pixelWidth : 0.5f;
			float vy = pixelHeight > 0 ? (position.y - rect.y * Screen.height) / pixelHeight : 0.5f;
			var local = new Vector3((vx * 2f - 1f) * halfWidth, (vy * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The screen point of the world point (x, y in pixels; z the distance in front of the camera).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeightAt(local.z);
			float halfWidth = halfHeight * aspect;
			float vx = halfWidth != 0f ? local.x / halfWidth * 0.5f + 0.5f : 0.5f;
			float vy = halfHeight != 0f ? local.y / halfHeight * 0.5f + 0.5f : 0.5f;
			return new Vector3(rect.x * Screen.width + vx * pixelWidth, rect.y * Screen.height + vy * pixelHeight, local.z);
		}
	}
}
