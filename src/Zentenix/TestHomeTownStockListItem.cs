/*
 * Makes a stock-list entry that fetches its own UIButton at start and passes NGUI selection
 * changes to subscribers through onSelected, sending itself and the selected flag boxed as an
 * object.
 */
using UnityEngine;

namespace Zentenix
{
	public class TestHomeTownStockListItem : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Self;
		}
		
		public ButtonGroup Buttons;
		
		// --------------------------------------------------
		#region Callback Functions
		
		/// <summary>
		/// 生成された時
		/// </summary>
		private void Start()
		{
			Buttons.Self = GetComponent<UIButton>();			
			EventDelegate.Add(Buttons.Self.onClick, OnClick);

			Basic.AllowInput = false;
		}	
		#endregion

		private void OnSelect(bool isSelected)
		{
			onSelected.Invoke(this, isSelected);
		}
		
		// --------------------------------------------------
		#region Click callback Functions

		public void OnClick()
		{
			if (UIButton.current == Buttons.Self)
			{
			}
		}
		#endregion
		
		/// <summary>
		/// Starts with an empty delegate, so Invoke never meets a null event.
		/// </summary>
		public event UIElement.UIHandler onSelected = delegate{ };
	}
}
