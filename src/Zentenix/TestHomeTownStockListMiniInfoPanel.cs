// ------------------------------------------------
// 試遊用ホームタウンストックリスト ミニ情報
// 2014/01/10
// ------------------------------------------------


using UnityEngine;

namespace Zentenix
{
	public class TestHomeTownStockListMiniInfoPanel : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Info;
		}


		public ButtonGroup Buttons;
	       
		// --------------------------------------------------
		#region MonoBehaviour functions

		private void	Start()
		{
			// The handler is added, not set, so handlers already on Info's onClick remain.
			EventDelegate.Add(Buttons.Info.onClick, OnClick);

            // Input starts off and is turned back on in UIEOpenFinished; UIEClose turns it off
            // again.
            Basic.AllowInput = false;
		}

		private void UIEOpenFinished()
		{
			Basic.AllowInput = true;	
		}

		private void UIEClose()
		{
			Basic.AllowInput = false;
		}
		
		public void OnClick()
		{
			if(UIButton.current == Buttons.Info)
			{
				Close();
			}
		}
		#endregion
	}
}
