/*
 * Builds and refreshes a fixed set of eleven result mini cards. SetMiniCard instantiates the
 * miniCard prefab into each slot's parent and chooses which player data to draw. It also wires a
 * double-click that posts a big-card info cue, records each slot's source entry and hands the
 * created objects to a callback. UpdateMiniCard then shows one badge per slot and fills its count
 * label. Both methods index the slot list and their input by positions 0 to 10.
 */
namespace Zentenix
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using Zentenix.Scout;

	public class HighAndLowResultWindow : MonoBehaviourExtends
	{
		/// <summary>
		/// Slot count used by both loops, so miniCardResultList and any list passed in need at
		/// least eleven entries or indexing throws.
		/// </summary>
		private const int MaxNum = 11;

		/*
		 * Miniカード生成
		 * */
		public GameObject	miniCard;

		/// <summary>
		/// One entry per slot; SetMiniCard parents the card under parent and stores its source
		/// entry in info.
		/// </summary>
		public List<MiniCardResult> miniCardResultList;

		public List<ScoutResultMiniCardItems> miniCardLists;

		public UIButton	presentReturnButton;  //前へ次ボタン

		public UIPlayTween tween;

		public UILabel		winResultLabel;  //ハイandローゲーム結果
		public UILabel		rarityResultLabel;  //カードレアリティ数結果

		public GameObject levelUp;

		/*
		 * ユーザーのアクション
		 * */
		public ScoutResultState			resultState;

		[Serializable]
		public class MiniCardResult
		{
			public GameObject parent;
			public PropertyReference levelUp;
			public PropertyReference newFace;
			public PropertyReference getNum;
			public HitPlayerInfoExtends info;
		}
		/// <summary>
		/// Sets resultState from the clicked button's name; any other name leaves the previous
		/// state in place.
		/// </summary>
		public void OnClickPackMiniButton()
		{
			switch( UIButton.current.name )
			{
			case "Button_Next":
				this.resultState = ScoutResultState.Next;
				break;
			case "Button_Back":
				this.resultState = ScoutResultState.Back;
				break;
			}
		}

		private void OnDestroy()
		{
			this.miniCard = null;
		}

		/// <summary>
		/// The list handed to onAction holds every mini card created here, so callers receive
		/// the created objects.
		/// </summary>
		public void SetMiniCard( List<HitPlayerInfoExtends> extendsList , Action<List<GameObject>> onAction )
		{
			List<GameObject> createdMiniCards = new List<GameObject>();

			for( int i = 0; i < MaxNum; i++ )
			{
				// Instantiates the prefab under this slot's parent and moves the whole hierarchy
				// to the "NGUI : UITop" layer.
				GameObject miniCardObject = NGUITools.AddChild( this.miniCardResultList[i].parent , this.miniCard );
				WindowManager.ChangeLayersRecursively( miniCardObject.transform , LayerMask.NameToLayer( "NGUI : UITop" ) );

				// Filters to entries sharing slot i's cardId, highest remaining first; e.g. three
				// entries with cardId 7 and remaining 2, 5, 1 put remaining 5 first.
				var results = extendsList.OrderBy( p => p.hitplayerInfo.evolutionPlayer.cardId )
										 .ThenByDescending( p => p.hitplayerInfo.evolutionPlayer.remaining )
				                         .Where( p => p.hitplayerInfo.evolutionPlayer.cardId == extendsList[i].hitplayerInfo.evolutionPlayer.cardId ) ;

				// Entry i always matches its own cardId, so First finds at least one item.
				HitPlayerInfoExtends newHitplayerInfo = results.First ();

				MiniCardDrawer miniCardDrawer = miniCardObject.GetComponent<MiniCardDrawer>();
				miniCardDrawer.name = "MiniCard";

				// Checked entries draw the highest-remaining match; unchecked ones draw their own
				// evolutionPlayer.
				if ( extendsList[i].isChecked )
				{
					miniCardDrawer.SetPlayerInfo( newHitplayerInfo.hitplayerInfo.evolutionPlayer );
				}
				else if ( !extendsList[i].isChecked )
				{
					// With fewer than five current conditions, the hit player's conditions are
					// replaced by originalConditions before drawing.
					if ( extendsList[i].hitplayerInfo.hitPlayer.currentConditions.Count < 5 )
					{
						extendsList[i].hitplayerInfo.hitPlayer.currentConditions = extendsList[i].hitplayerInfo.hitPlayer.originalConditions;
					}
					miniCardDrawer.SetPlayerInfo( extendsList[i].hitplayerInfo.evolutionPlayer );
				}

				miniCardDrawer.EnableDragAndDrop = false;

				// The double-click always opens the highest-remaining match, even when the slot
				// drew its own entry.
				miniCardDrawer.OnDoubleClickAction = delegate ( GameObject target )
				{
					this.PostCue( new ScoutCue( Cue.Category.Data , ScoutCue.Id.PlayerBigCardInfo ).With( newHitplayerInfo.hitplayerInfo ) );
				};

				this.miniCardResultList[i].info = extendsList[i];

				createdMiniCards.Add( miniCardObject );
			}

			if ( onAction != null )
			{
				onAction( createdMiniCards );
			}
		}

		public void UpdateMiniCard( List<HitPlayerInfoExtends> hitPlayerInfoExtends )
		{
			// Integer division by eleven: 22 entries give 2, and 10 entries give 0.
			int pageCount = hitPlayerInfoExtends.Count / MaxNum; //新規顔ぶれ or レベルアップor全部持ってる場合ページ数カウント

			for( int i = 0; i < MaxNum; i++ )
			{
				NGUITools.SetActive( this.miniCardResultList[i].levelUp.target.gameObject , false );
				NGUITools.SetActive( this.miniCardResultList[i].newFace.target.gameObject , false );

				// The same value is set for every slot, so every count label shows the same
				// number.
				this.SetWildCard( TextWildCard.VALUE , pageCount.ToString() );
				this.miniCardResultList[i].getNum.Set( this.GetText( TextId.SCOUT_RESULT_COUNT_WC ) );

				// Both badges were hidden just above, so exactly one ends up visible: new-face for
				// compStatus 0, level-up for anything else.
				switch( hitPlayerInfoExtends[i].hitplayerInfo.compStatus )
				{
				case 0: //新規
					NGUITools.SetActive( this.miniCardResultList[i].newFace.target.gameObject , true );
					break;

				default: //所持
					NGUITools.SetActive( this.miniCardResultList[i].levelUp.target.gameObject , true );
					break;
				}
			}
		}
	}
}
