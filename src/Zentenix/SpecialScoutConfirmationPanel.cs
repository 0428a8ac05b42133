/*
 * Confirmation panel that opens with one numbered explanation object visible and can run an
 * optional return callback.
 */
namespace Zentenix
{
    using System;
	using UnityEngine;

	public class SpecialScoutConfirmationPanel : UIElement
	{
		public GameObject[]	expanations;
		private Action returnAct;

		/// <summary>
		/// Activates only the element at 1-based position num: 2 shows the second; values outside 1
		/// to the array length hide all.
		/// </summary>
		private void SetExpanation(int num)
		{
			int count = 1;
			foreach(var obj in expanations)
			{
				obj.SetActive(num == count ? true : false);
				count++;
			}
		}

		public void StartOpen( int num , Action returnAct = null)
		{
			this.returnAct = returnAct;
			Open();
			SetExpanation(num);
		}

		public void ReturnButtonClick()
		{
			// Calls from LimterPanel pass no callback, so the button does nothing for them.
			if ( returnAct != null )
			{
				returnAct();
			}
		}
    }
}
