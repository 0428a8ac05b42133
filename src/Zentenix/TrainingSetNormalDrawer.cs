/*
 * Normal training drawer. Clicks go through only while data is set, and SetData enables the drawer
 * unconditionally. Disabling also blanks the name label and hides both icon groups before the base
 * tint is applied. ClearData drops the data so later clicks do nothing. SetCardImage puts the
 * sprite for a given card and player type on every card image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class TrainingSetNormalDrawer : TrainingSetDrawerBase {
	    
		public TrainingSetNormalDrawer() : base() {}
		
	    #region public methods

		public override void OnClick()
		{
			if(_data != null){
				base.OnClick();
			}
		}

		public override IEnumerator SetData(TrainingCardDrawerData data, OriginalPlayerItemHolder itemHolder)
		{			
			_data = data;

			createUI(itemHolder);
			
			SetEnabled(true);
			
			yield return new WaitForEndOfFrame();
		}

		public IEnumerator SetCardImage(int cardType, int playerType, OriginalPlayerItemHolder itemHolder)
		{
			foreach(var card in sharedUI.cardImages){
				SpriteLocation sp = CardImageHelper.GetCardImage(cardType,playerType,itemHolder.prefabs.cardImageStocker);
				setSpriteImage(card, sp);
			}
			yield return null;
		}
		
		public override void SetEnabled(bool b)
		{
			if(b == false){
				sharedUI.labelTrainingName.text = string.Empty;
				NGUITools.SetActive(sharedUI.icon1.transform.parent.gameObject, false);
				NGUITools.SetActive(sharedUI.icons2[0].transform.parent.gameObject, false);
			}
			base.SetEnabled(b);
		}

		public void ClearData()
		{
			_data = null;
		}
		
		#endregion
	}
}
