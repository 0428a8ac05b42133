// ------------------------------------------------
// 試遊用ストック院リストパネル
// 2014/01/10
// ------------------------------------------------

using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
	public class TestHomeTownStockListPanel : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Close;
		}
		
		public ButtonGroup Buttons;
		
		// --------------------------------------------------
		#region MonoBehaviour functions
		private void Start()
		{
			EventDelegate.Add(Buttons.Close.onClick, OnClick);

			// Each item gets its list index as TagObj and sends its selection and detail events
			// back to this panel.
			for (int i = 0; i < listItems.Count; i++)
			{
				listItems[i].TagObj = i;
				listItems[i].onSelected += OnSelectedListItem;
				listItems[i].onDetail += OnDetailListitem;
			}
			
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
		#endregion
		
		public void OnClick()
		{
			if(UIButton.current == Buttons.Close)
			{
				Close();

				//閉じた後にビュー自体も閉じる
				var root = NGUITools.FindInParents<UIRoot>(gameObject);
				// Unlike the built-list panel, this deactivates the UIRoot at once after Close,
				// with no delay.
				root.gameObject.SetActive(false);
			}
		}
		
		
		public List<TestHomeTownStockListItem> listItems = new List<TestHomeTownStockListItem>();

		/// <param name="element"></param>
		/// <param name="o"></param>
		public void OnSelectedListItem(UIElement element, object o)
		{
			// The unboxing cast throws if o is not a bool; the item's OnSelect passes its
			// isSelected flag.
			bool isSelected = (bool)o;
			element.Detail(isSelected);
		}
		
		/// <param name="element"></param>
		/// <param name="o"></param>
		public void OnDetailListitem(UIElement element, object o)
		{
			bool isSelected = (bool)o;
			var miniInfo = FindElement<TestHomeTownStockListMiniInfoPanel>();
			
			if(isSelected)
			{
				// Only x follows the element, so the mini info panel lines up horizontally with
				// the item while keeping its own y and z.
				miniInfo.transform.localPosition = new Vector3(element.transform.localPosition.x, miniInfo.transform.localPosition.y, miniInfo.transform.localPosition.z);
				miniInfo.Open();
			}
			else
			{
				miniInfo.Close();
			}
		}
	}
}
