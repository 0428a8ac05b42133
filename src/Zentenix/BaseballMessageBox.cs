/*
 * Holds a timed message and a persistent message for on-screen display, found lazily as a scene
 * singleton. Setting DrawText starts a 3.5-second countdown. Update lowers it by
 * Yto3Time.unscaledDeltaTime each frame and clamps it at zero.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballMessageBox : MonoBehaviour
	{
		const float defaultDrawSecond = 3.5f;

		static BaseballMessageBox instance;
		/// <summary>
		/// Searches the scene only while no instance is cached. OnDestroy clears the cache, so the
		/// next access searches again.
		/// </summary>
		public static BaseballMessageBox Instance
		{
			get {
				if (instance == null)
				{
					instance = FindObjectOfType<BaseballMessageBox>();
				}
				return instance;
			}
		}
		float drawSecond;
		Vector2 textPosition = new Vector2(5, 5);
		Vector2 alwaysTextPosition = new Vector2(15, 45);
		string drawText = string.Empty;
		string alwaysDrawText = string.Empty;

		public string DrawText
		{
			get {
				return drawText;
			}
			// A null or empty value clears the text and zeroes the countdown.
			set {
				if (!string.IsNullOrEmpty(value))
				{
					drawSecond = defaultDrawSecond;
					drawText = value;
				}
				else
				{
					drawSecond = 0;
					drawText = string.Empty;
				}
			}
		}
		public string AlwaysDrawText
		{
			get {
				return alwaysDrawText;
			}
			set {
				alwaysDrawText = value;
			}
		}
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
			drawSecond -= Yto3Time.unscaledDeltaTime;
			drawSecond = Mathf.Max(0f, drawSecond);
		}

		void OnDestroy()
		{
			instance = null;
		}
	}
}
