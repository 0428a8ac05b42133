using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Turns NGUI's press and click events on this object into gesture messages sent to its
	/// components: OnGestureClick for a single tap, OnGestureDoubleClick for two taps close
	/// together, OnGestureLongPress for a touch held still. A tap is reported only once no second
	/// tap can follow, so a double tap does not also count as a click; a drag cancels the long
	/// press.
	/// </summary>
	public class UIGestureDetector : MonoBehaviour
	{
		public float doubleClickTime = 0.25f;
		public float longPressTime = 0.6f;

		private bool isPressed;
		private bool longPressSent;
		private float pressStartTime;
		private bool clickPending;
		private float clickTime;

		void OnPress(bool pressed)
		{
			isPressed = pressed;
			if (pressed)
			{
				longPressSent = false;
				pressStartTime = Time.realtimeSinceStartup;
			}
		}

		void OnDrag(Vector2 delta)
		{
			isPressed = false;
		}

		void OnClick()
		{
			// The release that ends a long press is not also a tap.
			if (longPressSent)
			{
				longPressSent = false;
				return;
			}
			if (clickPending && Time.realtimeSinceStartup - clickTime <= doubleClickTime)
			{
				clickPending = false;
				gameObject.SendMessage("OnGestureDoubleClick", SendMessageOptions.DontRequireReceiver);
				return;
			}
			clickPending = true;
			clickTime = Time.realtimeSinceStartup;
		}

		void OnDisable()
		{
			isPressed = false;
			clickPending = false;
		}

		void Update()
		{
			float now = Time.realtimeSinceStartup;
			if (clickPending && now - clickTime > doubleClickTime)
			{
				clickPending = false;
				gameObject.SendMessage("OnGestureClick", SendMessageOptions.DontRequireReceiver);
			}
			if (isPressed && !longPressSent && now - pressStartTime >= longPressTime)
			{
				longPressSent = true;
				clickPending = false;
				gameObject.SendMessage("OnGestureLongPress", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
