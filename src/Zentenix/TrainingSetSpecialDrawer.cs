/*
 * Special training drawer that shows its remaining count. It is usable only while that count is
 * positive: SetData enables or disables the drawer by the count, and clicks are ignored at zero.
 */
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	public class TrainingSetSpecialDrawer : TrainingSetDrawerBase
	{
		#region types
		[System.Serializable]
		public class UIElements
		{
			public UILabel labelCount;
		}
		#endregion types
		
		public UIElements ui;
		
		#region public methods
		public override void OnClick()
		{
			if(_data.spInfo.num>0){
				base.OnClick();
			}
		}
		
		public override IEnumerator SetData(TrainingCardDrawerData data, OriginalPlayerItemHolder itemHolder)
		{
			_data = data;
			
			ui.labelCount.text = _data.spInfo.num.ToString();
		
			createUI(itemHolder);
			
			SetEnabled(_data.spInfo.num>0 ? true : false);
			
			yield return new WaitForEndOfFrame();
		}
		#endregion
	}
}
