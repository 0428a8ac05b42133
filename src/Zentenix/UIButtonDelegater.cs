/*
 * Wires NGUI button clicks to EventDelegates at Start. Each button in ButtonList gets
 * CommonMethod, and each SpecifiedButtonList entry gets its own Method; null buttons or methods
 * are skipped. DelegateAddAll does the same for a callback and buttons passed in directly.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	// 引数無しメソッドを設定可能なケース向け
	public class UIButtonDelegater : MonoBehaviourExtends
	{
		[System.Serializable]
		public class ButtonSet
		{
			public UIButton Button;
			public EventDelegate Method;
		}

		public EventDelegate CommonMethod;
		public List<UIButton> ButtonList = new List<UIButton>();

		[BigHeader("個別にメソッド指定")]
		public List<ButtonSet> SpecifiedButtonList = new List<ButtonSet>();

		void Start()
		{
			foreach (UIButton button in ButtonList)
			{
				if( button != null )
				{
					EventDelegate.Add( button.onClick, CommonMethod );
				}
			}

			foreach (var set in SpecifiedButtonList)
			{
				if (set.Button != null && set.Method != null )
				{
					EventDelegate.Add( set.Button.onClick, set.Method);
				}
			}
		}

		/// <summary>
		/// A null array returns without change, and null buttons inside the array are skipped.
		/// </summary>
		public static void DelegateAddAll( EventDelegate.Callback callback, params UIButton[] buttons)
		{
			if( buttons == null ) { return; }
			foreach( UIButton button in buttons )
			{
				if( button != null )
				{
					EventDelegate.Add( button.onClick, callback );
				}
			}
		}
	}
}
