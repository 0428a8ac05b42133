/*
 * Base UI drawer for one training card set. SetData stores the card data and fills the shared name
 * label, type icons and card images. A click posts a cue asking to confirm starting that training,
 * with the stored data as payload. SetEnabled tints the card images white or gray and records the
 * state. Subclasses override clicking, enabling and setup around these shared steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Player;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class TrainingSetDrawerBase : MonoBehaviourExtends
	{
		#region types
		[System.Serializable]
		public class SharedUIElements
		{
			public UILabel labelTrainingName;
			public List<UISprite> cardImages;
			public UISprite icon1;
			public List<UISprite> icons2;
		}
		#endregion types
		
		public SharedUIElements sharedUI;
		
		protected TrainingCardDrawerData _data;
		protected bool _isEnabled = false;
		
		public TrainingSetDrawerBase() : base() {}
		
		public override void Awake()
		{
			base.Awake();
		}
		
		void Start () {
		}
	
		void OnDestroy () {
		}
		
		#region public methods

		public virtual void OnClick()
		{
			// Sends whatever _data holds. The normal drawer calls this only when _data is set.
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ShowStartTrainingConfirm).With(_data));
		}
	
		public virtual void SetEnabled(bool b)
		{
			var col = b == true ? Color.white : Color.gray;
			foreach(var cardImageUi in sharedUI.cardImages){
				cardImageUi.color =  col;
			}
			_isEnabled = b;
		}
		
		public virtual IEnumerator SetData(TrainingCardDrawerData data, OriginalPlayerItemHolder itemHolder)
		{
			_data = data;
		
			createUI(itemHolder);
			
			// Marks the drawer enabled without calling SetEnabled, so the card image tint is left
			// unchanged.
			_isEnabled = true;
			
			yield return null;
		}
		#endregion
		
		#region private methods
		protected void createUI(OriginalPlayerItemHolder itemHolder)
		{
			sharedUI.labelTrainingName.text = GetText(_data.cardSetSpec.Name);
			
			// A Card2Type above zero marks a special set: two icons show in the icons2 group, and
			// icon1's group is hidden. Otherwise the reverse applies. Only icons2[0]'s parent is
			// toggled for that group.
			bool isSpecial = _data.cardSetSpec.Card2Type > 0;
			if(!isSpecial){
				NGUITools.SetActive(sharedUI.icon1.transform.parent.gameObject, true);
				NGUITools.SetActive(sharedUI.icons2[0].transform.parent.gameObject, false);
				
				SpriteLocation sp = CardImageHelper.GetTrainingCardIconByCardType(_data.cardSetSpec.Card1Type,itemHolder.prefabs.iconStocker);
				setSpriteImage(sharedUI.icon1, sp);
				
			}else{
				NGUITools.SetActive(sharedUI.icon1.transform.parent.gameObject, false);
				NGUITools.SetActive(sharedUI.icons2[0].transform.parent.gameObject, true);
				
				SpriteLocation sp1 = CardImageHelper.GetTrainingCardIconByCardType(_data.cardSetSpec.Card1Type,itemHolder.prefabs.iconStocker);
				setSpriteImage(sharedUI.icons2[0], sp1);
				SpriteLocation sp2 = CardImageHelper.GetTrainingCardIconByCardType(_data.cardSetSpec.Card2Type,itemHolder.prefabs.iconStocker);
				setSpriteImage(sharedUI.icons2[1], sp2);
			}
			
			foreach(var cardImageUi in sharedUI.cardImages){
				
				// Every card image gets the same sprite, chosen by the set's type and player kind.
				SpriteLocation sp = CardImageHelper.GetCardImage(_data.cardSetSpec.Type,_data.cardSetSpec.PlayerKind,itemHolder.prefabs.cardImageStocker);
				setSpriteImage(cardImageUi, sp);
			}
		}
		
		protected void setSpriteImage(UISprite sprite, SpriteLocation sp)
		{
			// A null location leaves the sprite as it was.
			if(sp == null) return;
			
			sprite.atlas = sp.Atlas;
			sprite.spriteName = sp.SpriteName;
		}
		#endregion
	}
}
