// ------------------------------------------------
// 試遊用ホームタウンメインパネル
// 2014/01/10
// ------------------------------------------------

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{

	public class TestHomeTownMainPanel : UIElement
	{				
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Builded;
			public UIButton Stock;
			public UIButton GoToMain;
		}
		
		public ButtonGroup Buttons;
		
		// --------------------------------------------------
		#region MonoBehaviour functions
		private IEnumerator	Start()
		{
			// Yields one frame at a time until ApplicationCore exists, so handlers are wired and
			// the panel opens only after the core is up.
			while(!ApplicationCore.IsExist) { yield return null; }

			EventDelegate.Add(Buttons.Builded.onClick, OnClick);
			EventDelegate.Add(Buttons.Stock.onClick, OnClick);
			EventDelegate.Add(Buttons.GoToMain.onClick, OnClick);

			Open();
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
			// Builded and Stock start coroutines that open sub-panels, while GoToMain disables
			// input and closes this panel.
			if (UIButton.current == Buttons.Builded)
			{
				StartCoroutine(CoOpenBuildedList());
			}
			else if (UIButton.current == Buttons.Stock)
			{
				StartCoroutine(CoOpenStockList());
			}
			else if(UIButton.current == Buttons.GoToMain)
			{
				Basic.AllowInput = false;
				Close();
			}
		}

		void OnLevelWasLoaded(int level)
		{
		}
			
		private Coroutine HideMenu()
		{
			return Play();
		}
		
		private Coroutine ShowMenu()
		{
			return Open();
		}
		#endregion
		
		private IEnumerator CoOpenBuildedList()
		{
			// Input is off while the built list opens and comes back on once that panel reaches
			// Idle.
			Basic.AllowInput = false;

			var buildedList = FindElement<TestHomeTownBuildedListPanel>();
			buildedList.Open();

			yield return buildedList.WaitFor(UIElement.ElementState.Idle);

			Basic.AllowInput = true;
		}
		
		private IEnumerator CoOpenStockList()
		{
			// The stock list is opened before this menu hides, so both panels are briefly active
			// together.
			var stockList = FindElement<TestHomeTownStockListPanel>();
			stockList.Open();
			
			//バックメニューを閉じる
			yield return HideMenu();
			
			// Nothing in this coroutine turns input back on; within this class only
			// UIEOpenFinished sets it to true.
			Basic.AllowInput = false;

			//ストックリストが閉じるまで待機
			yield return stockList.WaitFor(ElementState.Closing);
			
			//バックメニューを表示する
			yield return ShowMenu();
		}
	}
}
