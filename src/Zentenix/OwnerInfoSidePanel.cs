/*
 * Closes this side panel with a null argument when its GoToMain button is clicked.
 */
using UnityEngine;

namespace Zentenix
{
	public class OwnerInfoSidePanel : UIElement
	{
		public UIButton GoToMainButton;

		void Start()
		{
			EventDelegate.Add(GoToMainButton.onClick, OnClick);
			// 複数エレメントのタッチを可能にする
			Basic.AllowInput = true;
		}

		// クリックイベント
		void OnClick()
		{
			// UIButton.current identifies which button fired, so only GoToMainButton closes the
			// panel.
			if (UIButton.current == GoToMainButton)
			{
				Close(null);
			}
		}
	}
}
