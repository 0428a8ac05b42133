/*
 * One row in the original player list. SetParameter stores the player, reuses or creates a mini
 * card under MiniCardRoot, and fills six rank sprites, the ability frame and the gift comment;
 * type 1 gets the batter layout and any other type the pitcher layout. Pressing AddButton passes
 * the row's gameObject to OnActionClick, which the owning list sets. Double-clicking the mini card
 * opens the big card scene for the stored player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// オリジナル選手一覧の１個分
	public class OriginalPlayerListItem : UIElement
	{
		[SerializeField] public GameObject	MiniCardRoot;					//!<	ミニカードのルート
		[SerializeField] public GameObject	MiniCard;						//!<	ミニカードPrefab
    /// <summary>
    /// SetParameter indexes entries 0 to 5, so at least six are needed.
    /// </summary>
    [SerializeField] public List<ParamRank> ParameterRank;        //!<  ランクのsprite
		[SerializeField] public GameObject	BatterAbility;				//!<	能力表示枠（左）
		[SerializeField] public GameObject	PitcherAbility;				//!<	能力表示枠（右）
		[SerializeField] public UIAbilityPitcherHelper	BreakingBallRanks;	//!<	能力表示用クラス（左）
		[SerializeField] public UIAbilityBatterHelper	BatterAbilityRanks;	//!<	能力表示用クラス（右）

		[SerializeField] public UILabel	GiftComment;					//!<	天才型の才能を説明するコメント
		[SerializeField] public UIButtonCustom AddButton;				//!<	追加ボタン

		public CardDefines CardDefine;

		/// <summary>
		/// Set by the owner; while it is null, clicks do nothing.
		/// </summary>
		public Action<GameObject> OnActionClick;					//!<	ボタンのクリックハンドラ

		OriginalPlayerInfo playerInfo;												//!<	オリジナル選手の選手データ

		// ランク表示用データクラス.
		[Serializable]
		public class ParamRank
		{
			public GameObject		batterCaption;		//!<	 打席に立ちランクのスプライト（左）
			public GameObject		pitcherCaption;		//!<	 投手モーションランクのスプライト（右）
			public UISprite		rank;					//!<	 能力ランクのスプライト
		}

		///	初期化処理
		void Start()
		{
			EventDelegate.Add(AddButton.onClick, OnClick);
			Basic.AllowInput = true;
		}
		
		///	破棄する前の後始末
		public override void OnDestroy()
		{
			// The mini card is destroyed before base.OnDestroy runs.
			MiniCardDrawer miniCardDrawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			if (miniCardDrawer != null)
			{
				Destroy(miniCardDrawer.gameObject);
			}

			base.OnDestroy();
		}

		///	クリックハンドラ
		private void OnClick()
		{
    		if( OnActionClick != null )
			{
    			OnActionClick.Call( gameObject );
    		}			
		}
	
		///	ミニカードのダブルクリック
		void OnDoubleClickMiniCard( GameObject obj, OriginalPlayerInfo player )
		{
			//	BigCardに表示する選手を設定
			OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
			if( worker != null )
			{
				// If no worker is found, the big card scene is still added but no player is set
				// for it.
				worker.SetBigCardOriginalPlayerInfo( player, false, Zentenix.Define.BigCard.BigCardDispType.Base );
			}
			//	BigCardシーンへ
			SceneManager.AddScene( ScenePattern.BigCard );
		}
	
		public OriginalPlayerInfo GetPlayerInfo()
		{
			return playerInfo;
		}
		/// <summary>
		///	表示内容の作成
		/// </summary>
		public void SetParameter( OriginalPlayerInfo player )
		{
			playerInfo = player;
			
			//	ミニカードの生成
			MiniCardDrawer miniCardDrawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			// An existing mini card is reused, so calling SetParameter again does not add a second
			// card.
			if( miniCardDrawer == null )
			{
				GameObject obj = NGUITools.AddChild( MiniCardRoot, MiniCard );
				NGUITools.SetLayer( obj, MiniCardRoot.layer );
				miniCardDrawer = obj.GetComponent<MiniCardDrawer>();
			}
			
			// The lambda reads the playerInfo field when the double-click happens, so it uses the
			// player from the latest SetParameter.
			miniCardDrawer.OnDoubleClickAction = (GameObject obj) =>
			{
				OnDoubleClickMiniCard( gameObject, playerInfo );
			};

			miniCardDrawer.SetOriginalPlayerInfo( playerInfo, null, null );
			miniCardDrawer.SetOthersCard();

			//	能力ランク
			OriginalPlayerInfoEx ex = new OriginalPlayerInfoEx( playerInfo );

			// Six capability rows; type 1 shows the batter captions and any other type shows the
			// pitcher captions.
			for( int i=0 ; i<6 ; i++ )
			{
				// 投手・打者のラベル切り替え
        		if( ex.playerInfo.type == 1 )
				{
					ParameterRank[i].batterCaption.SetActive(true);
					ParameterRank[i].pitcherCaption.SetActive(false);
				}
				else
				{
					ParameterRank[i].batterCaption.SetActive(false);
					ParameterRank[i].pitcherCaption.SetActive(true);
				}

		        int total = ex.playerCapabilities[i].CapabilitySum;
		        // The rank sprite comes from the capability sum, turned into a basic rank and then
		        // into a sprite name.
		        ParameterRank[i].rank.spriteName = PlayerDefines.rankSpriteSelector.Rank( CardDefines.GetBasicParamerterRank( total ) );
	        }

			if( ex.playerInfo.type == 1 )
			{
				BatterAbility.SetActive(true);
				PitcherAbility.SetActive(false);
				BatterAbilityRanks.SetData( ex, null );
			}
			else
			{
				BatterAbility.SetActive(false);
				PitcherAbility.SetActive(true);
				BreakingBallRanks.SetData( ex, null );
			}
	
			// The comment text is looked up by the player's giftCommentId.
			GiftCommentSpec spec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetOriginalPlayerGiftComment( playerInfo.giftCommentId );
			GiftComment.text = spec.Comment;
		}
	}
}
