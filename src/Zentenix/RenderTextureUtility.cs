/*
 * Renders a target prefab through a dedicated camera into a fresh 1136x640 render texture. It
 * copies the requested size from the texture origin into a new Texture2D and shows it on
 * uiTexture. Each capture destroys the previous rt and tex2d before replacing them. It then
 * invokes the callback and turns the camera off. The second overload repeats a capture with the
 * last stored target.
 */
using System;
using UnityEngine;
using System.Collections;

using Zentenix;

namespace Zentenix
{
	public class RenderTextureUtility : MonoBehaviourExtends
	{
		private const int MAX_WIDTH  = 1136;
		private const int MAX_HEIGHT = 640;

		public GameObject CapturePlace;
		public GameObject RenderTextureCam;
		public GameObject ret;

		//	param
		public RenderTexture rt { get; private set; }
		public Texture2D tex2d { get; private set; }

		public GameObject tmpTarget;
		private Vector2   tmpsize;
		public bool isDebugging = false;

		public UITexture uiTexture;

		//====================================================================================================

		//====================================================================================================
		private void Update()
		{
		}

		public IEnumerator CaptureTexture(GameObject target, Vector2 size, Action action)
		{
			this.tmpTarget = target;
			this.tmpsize = size;
			Debug.Log("|||||| size : " + size);
			// Sizes outside 1..1136 by 1..640 end the capture here. By this point tmpTarget has
			// already been stored for the other overload.
			if (size.x > MAX_WIDTH || size.y > MAX_HEIGHT) yield break;
			if (size.x <= 0 || size.y <= 0) yield break;

			NGUITools.SetActive(this.gameObject, true);
			CapturePlace.DestroyChildren();
			ret.DestroyChildren();

			DestroyImmediate(tex2d);

			var cam = RenderTextureCam.GetComponent<Camera>();
			if (cam == null) { NGUITools.SetActive(this.gameObject, false); yield break; }

			NGUITools.SetActive(cam.gameObject, true);

			var aspector = RenderTextureCam.GetComponent<FixedAspectRate>();
			if (aspector != null)
			{
				aspector.UpdateScreenRate();
			}

			cam.rect = new Rect(0, 0, 1, 1);

			var go = NGUITools.AddChild(CapturePlace, target);

			// パフォーマンス改善のため小さいサイズのとき位置を調整.
			if (size.x < MAX_WIDTH || size.y < MAX_WIDTH)
			{
				// Example: a size.y of 200 places the copy at local y 440.
				go.transform.localPosition = new Vector3(0, MAX_HEIGHT - size.y);
			}

			if (rt != null)
			{
				// The old texture is detached from the camera and from the active slot before it
				// is destroyed, so neither keeps a destroyed texture.
				cam.targetTexture = null;
				if (RenderTexture.active == rt) RenderTexture.active = null;
				DestroyImmediate(rt);
			}
			rt = new RenderTexture(MAX_WIDTH, MAX_HEIGHT, 32);
			cam.targetTexture = rt;
			yield return new WaitForSeconds(0.1f);
			// ReadPixels reads from RenderTexture.active, so rt must be active before rendering
			// and copying.
			RenderTexture.active = rt;
			cam.Render();

			tex2d = new Texture2D((int) size.x, (int) size.y, TextureFormat.ARGB32, true);

			// Copies only the size-sized region at the texture origin, and Apply uploads it.
			tex2d.ReadPixels(new Rect(0, 0, (int) size.x, (int) size.y), 0, 0);
			tex2d.Apply();

			uiTexture.mainTexture = tex2d;
			uiTexture.width = (int) size.x;
			uiTexture.height = (int) size.y;

			if (action != null)
			{
				action.Call();
			}

			NGUITools.SetActive(cam.gameObject, false);
		}

		public IEnumerator CaptureTexture(Vector2 size, Action action)
		{
			// Reuses the target from the last call, and does nothing if none was stored.
			if (tmpTarget == null) { yield break; }
			yield return StartCoroutine(CaptureTexture(tmpTarget, size, () =>
			{
				if (action != null)
				{
					action.Call();
				}
			}));
		}
	}
}
