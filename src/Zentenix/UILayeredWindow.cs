using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Marks a panel as a window for WindowManager's window stack. While layered, the manager moves
	/// the window to the top UI layer, shifts its panel depths above the windows below it and blurs
	/// or darkens the screen behind it. Layering is switched by EnableLayered/DisableLayered, or,
	/// in a tracking mode, follows whether the panel is shown (alpha and/or scale above zero), so
	/// open and close animations switch it on their own.
	/// </summary>
	public class UILayeredWindow : MonoBehaviour
	{
		public enum TrackingMode
		{
			None,
			TrackingAlpha,
			TrackingScale,
			TrackingAlphaScale,
		}

		/// <summary>The window's panel; taken from this object when not set.</summary>
		public UIPanel Panel;

		public TrackingMode Mode = TrackingMode.None;

		/// <summary>Whether the screen behind the window is blurred (or darkened) while it is open.</summary>
		public bool IsBlur = true;

		/// <summary>Moves to the top layer together with the window above it.</summary>
		public bool TogetherTop;

		/// <summary>Depth offset WindowManager last added to the window's panels.</summary>
		public int AdjustDepth;

		private bool isLayered;

		void Awake()
		{
			if (Panel == null)
			{
				Panel = GetComponent<UIPanel>();
			}
		}

		void LateUpdate()
		{
			if (Mode == TrackingMode.None || Panel == null)
			{
				return;
			}
			bool shown = true;
			if (Mode == TrackingMode.TrackingAlpha || Mode == TrackingMode.TrackingAlphaScale)
			{
				shown = Panel.alpha > 0.0f;
			}
			if (Mode == TrackingMode.TrackingScale || Mode == TrackingMode.TrackingAlphaScale)
			{
				Vector3 scale = transform.localScale;
				shown = shown && scale.x != 0.0f && scale.y != 0.0f;
			}
			if (shown)
			{
				EnableLayered();
			}
			else
			{
				DisableLayered();
			}
		}

		void OnDisable()
		{
			DisableLayered();
		}

		void OnDestroy()
		{
			DisableLayered();
		}

		public void EnableLayered()
		{
			if (isLayered)
			{
				return;
			}
			if (Panel == null)
			{
				Panel = GetComponent<UIPanel>();
			}
			isLayered = true;
			WindowManager.AddLayeredWindow(this);
		}

		public void DisableLayered()
		{
			if (!isLayered)
			{
				return;
			}
			isLayered = false;
			WindowManager.RemoveLayeredWindow(this);
		}
	}
}
