using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// The game's scroll view: NGUI's UIScrollView plus a jump to the end of the list and a switch
	/// that turns dragging off and on.
	/// </summary>
	public class UIScrollViewCustom : UIScrollView
	{
		/// <summary>
		/// Shows the end of the content at once, without a spring: the bottom of a vertical list,
		/// the right end of a horizontal one.
		/// </summary>
		public void JumpToBottom()
		{
			if (movement == Movement.Horizontal)
			{
				SetDragAmount(1.0f, 0.0f, false);
			}
			else
			{
				SetDragAmount(0.0f, 1.0f, false);
			}
			UpdateScrollbars(true);
		}

		/// <summary>
		/// A disabled scroll view ignores presses and drags, so the content stays where it is.
		/// </summary>
		public void setScrollable(bool scrollable)
		{
			enabled = scrollable;
		}
	}
}
