// ------------------------------------------------
// プロスピ013での建設済み施設一覧パネル
// 2014/01/10
// ------------------------------------------------


using UnityEngine;


namespace Zentenix
{
	public class TestHomeTownBuildedListPanel : UIElement
	{		
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Close;
			public UIButton ShortCut;
		}


		public ButtonGroup Buttons;


		// --------------------------------------------------
		#region MonoBehaviour functions

		private void	Start()
		{
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
			EventDelegate.Add(Buttons.ShortCut.onClick, OnClick);

            // Input stays off from Start until UIEOpenFinished turns it back on, and UIEClose
            // turns it off again.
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
			// Close and ShortCut take the same path; any other button does nothing here.
			if(UIButton.current == Buttons.Close || UIButton.current == Buttons.ShortCut)
			{
				Close();
				//閉じた後にビューを閉じる
				Invoke(()=>{
					// FindInParents searches upward from this object, so the nearest UIRoot
					// ancestor is the one deactivated.
					var root = NGUITools.FindInParents<UIRoot>(gameObject);
					root.gameObject.SetActive(false);
				}, 0.5f);
			}
		}
		#endregion
	}
}
