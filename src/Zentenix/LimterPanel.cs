/*
 * Runs the limited scout: shows its costs and remaining counter, then plays scouts in a loop. The
 * panel learns the ScoutModel from a MainPanelOpen cue and fills its labels when a LimterPanelOpen
 * cue arrives; StartOpen needs that model first. Pack buttons start StartPlayCoroutine. Each pass
 * checks ticket stock, remaining uses and points, sends RequestPlay, updates the top bar, and
 * plays the appear and pack animations. The animation's callback decides whether another pass
 * runs. RequestPlay's response handler stores the hit players and the new limit count, which the
 * loop and OnClickScout read.
 */
namespace Zentenix
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.ProtocolService;
	using Zentenix.ProtocolService.Param;
	using Zentenix.Scout;

	public class LimterPanel : UIElement, ICueReceiverBase, ICueReceiver<ScoutCue>
	{
		public ButtonGroup Buttons;
		public LabelGroup Labels;
		public LimiterSelectPanel limiterSelectPanel;
		public SpecialScoutDetailPanel specialScoutDetailPanel;
		public SpecialScoutConfirmationPanel specialScoutConfirmationPanel;

		//リミテッドスカウト情報取得用のレスポンス情報
		private GetLimiterScoutInfo.Response responseScoutInfo;
		//プレイレスポンス情報
		private List<HitPlayerInfo> hitPlayerInfoList;

		/// <summary>
		/// Worker used to refresh scout info and to show or hide the top bar.
		/// </summary>
		private ScoutSceneWorker scoutScene;

		/// <summary>
		/// Built on the first received cue and reused after that.
		/// </summary>
		private Cue.CallBackTable<ScoutCue> callBackTable;
		private ScoutMainPanel MainPanel;
		private ScoutModel Scout;
		/// <summary>
		/// Remaining uses: 0 until StartOpen copies it, then replaced by each successful play
		/// response; OnClickScout and the play loop block when it is at or below zero.
		/// </summary>
		private int limitCount;

		[Serializable]
		public class ButtonGroup
		{
			public UIButton Scout;
			public UIButton Detail;
		}

		[Serializable]
		public class LabelGroup
		{
			public UILabel OnePackYP;
			public UILabel TenPackYP;
			public UILabel SelectOnePackYP;
			public UILabel SelectTenPackYP;
			public UILabel Counter;
			public BannerPanel Banner;
		}

		/// <summary>
		/// Hooks up the click handlers and subscribes to the Scout cue stream; OnDestroy removes
		/// the subscription.
		/// </summary>
		private void Start()
		{
			EventDelegate.Add( this.limiterSelectPanel.Buttons.OnePackScout.onClick , new EventDelegate.Callback( this.OnClickOnePackScout ) );
			EventDelegate.Add( this.limiterSelectPanel.Buttons.TenPackScout.onClick , new EventDelegate.Callback( this.OnClickTenPackScout ) );
			EventDelegate.Add( this.Buttons.Scout.onClick , new EventDelegate.Callback( this.OnClickScout ) );

			AddCueReceiver( Cue.Stream.Scout , this );

			this.MainPanel = FindElement<ScoutMainPanel>();

			EventDelegate.Add(this.Buttons.Detail.onClick, new EventDelegate.Callback(this.OnClickDetail));

			this.scoutScene = SceneManager.FindWorker<ScoutSceneWorker>();
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver( this );
			base.OnDestroy();
		}

		public void OnReceivedCue( ScoutCue cue )
		{
			if( this.callBackTable == null )
			{
				this.callBackTable = new Cue.CallBackTable<ScoutCue>
				{
					{ ScoutCue.Id.MainPanelOpen , this.OnReceivedCue_MainPanelOpen },
					{ ScoutCue.Id.LimterPanelOpen , ( c ) => this.StartOpen() }
				};
			}

			this.callBackTable.Execute( cue );
		}

		private void OnReceivedCue_MainPanelOpen( ScoutCue cue )
		{
			// Keeps the first model received; later MainPanelOpen cues do not replace it.
			if( this.Scout == null )
			{
				this.Scout = (ScoutModel)cue.parameter;
			}
		}

		public void OnClickOnePackScout()
		{
			this.StartScout( PackType.OnePack );
			this.limiterSelectPanel.Close();
		}

		public void OnClickTenPackScout()
		{
			this.StartScout( PackType.TenPack );
			this.limiterSelectPanel.Close();
		}

		/// <summary>
		/// At or below zero uses, opens the confirmation panel's third explanation instead of the
		/// pack choice.
		/// </summary>
		public void OnClickScout()
		{
            if (limitCount <= 0)
            {
                specialScoutConfirmationPanel.StartOpen(3);
            }
            else
            {
                limiterSelectPanel.Open();
            }
		}

		public void StartScout( PackType packType )
		{
			this.StartCoroutine( this.StartPlayCoroutine( packType ) );
		}

		public void OnClickDetail()
		{
			specialScoutDetailPanel.Open();
		}

		public void StartOpen()
		{
			// Throws if no MainPanelOpen cue has set Scout yet.
			this.responseScoutInfo = this.Scout.limiterScoutInfo;
			// Each cost label shows the number followed by the localized point unit text.
			this.Labels.OnePackYP.text = this.responseScoutInfo.onePlay.ToString() + this.GetText( TextId.COMM_PARAMETER_YP );
			this.Labels.TenPackYP.text = this.responseScoutInfo.tenPlay.ToString() + this.GetText( TextId.COMM_PARAMETER_YP );
			this.Labels.SelectOnePackYP.text = this.responseScoutInfo.onePlay.ToString() + this.GetText( TextId.COMM_PARAMETER_YP );
			this.Labels.SelectTenPackYP.text = this.responseScoutInfo.tenPlay.ToString() + this.GetText( TextId.COMM_PARAMETER_YP );
			this.Labels.Counter.text = this.responseScoutInfo.gainMaxCount.ToString();
			this.specialScoutDetailPanel.Details.text = this.responseScoutInfo.detail;
			limitCount = responseScoutInfo.limitCount;

			// The banner is set only when a path is given; otherwise the texture keeps what it
			// showed before.
			if (null != this.responseScoutInfo.path)
			{
				// ガチャバナー設定
				UITexture texture = this.Labels.Banner.gameObject.GetComponent<UITexture>();
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.Scout, this.responseScoutInfo.path);
			}

			// Re-enables the scout button, which the play loop disables when stock runs out or the
			// time window closes.
			Buttons.Scout.isEnabled = true;

			Open();
        }

		/// <summary>
		/// Each pass that reaches a failed check sets isWork to false and uses continue, so the
		/// while condition ends the loop. Cleanup runs after the loop.
		/// </summary>
		private IEnumerator StartPlayCoroutine( PackType packType )
		{
			this.MainPanel.scoutAnimationManager.gameObject.SetActive( true );
			bool isWork = true;
			while( isWork )
			{
				// Stays 0 for any pack type other than one or ten packs, so the point check always
				// passes for those.
				int playCost = 0; //スカウト1回にかかるコスト

				switch( packType )
				{
				case PackType.OnePack:
					playCost = responseScoutInfo.onePlay;
					break;

				case PackType.TenPack:
					playCost = responseScoutInfo.tenPlay;
					break;

				default:
					break;
				}

				//スカウト券枚数チェック
				if( !this.Scout.CheckBuySpecialScout() )
				{
					//枚数チェックNGの場合
					yield return this.StartCoroutine( this.scoutScene.CoRequestGetScoutInfo( false ) );//スカウト情報リクエスト
					//トップ画面切り換えチェック
					this.PostCue( new ScoutCue( Cue.Category.UI , ScoutCue.Id.MainPanelUpdate ) );

                    // Out of stock: after refreshing info and the main panel, shows explanation 2
                    // and disables the scout button.
                    specialScoutConfirmationPanel.StartOpen(2);

					isWork = false;
					Buttons.Scout.isEnabled = false;
					continue;
				}

				//利用回数ケック（0ならプレイできないので）
				if( limitCount <= 0 )
				{
					// Explanation 3 matches the one OnClickScout shows for zero uses.
					specialScoutConfirmationPanel.StartOpen(3);
					isWork = false;
					continue;
				}

				//'Ｙ'ポイントチェック(利用するポイントが足りないのに押せないように）
				if( playCost > this.Scout.scoutInfo.pointInfo.ap )
				{
					// Not enough points for this pack: posts a caution-panel cue and ends the
					// loop.
					this.PostCue( new ScoutCue( Cue.Category.UI , ScoutCue.Id.ScoutCautionPanelOpen ) );
					isWork = false;
					continue;
				}

				// The response handler attached in RequestPlay updates hitPlayerInfoList,
				// limitCount and the counter label.
				PlayLimiterScout service = this.RequestPlay( packType );//リミテッドスカウトのプレイリクエスト
				yield return this.WaitTask( service );

				//切れ目演出
				if( service.statusCode == ProtocolStatusCode.ErrorScoutPlaySpecialTime )
				{
					// Same handling as the out-of-stock case: refresh, explanation 2, disable the
					// button.
					yield return this.StartCoroutine( this.scoutScene.CoRequestGetScoutInfo( false ) );//スカウト情報リクエスト
					//トップ画面切り換えチェック
					this.PostCue( new ScoutCue( Cue.Category.UI , ScoutCue.Id.MainPanelUpdate ) );

                    specialScoutConfirmationPanel.StartOpen(2);

					isWork = false;
					Buttons.Scout.isEnabled = false;
					continue;
				}

				//プログラム側でスカウト可能な判定
				if( service.statusCode != ProtocolStatusCode.OK )
				{
					// Any other non-OK status ends the loop without animation.
					isWork = false;
					continue;
				}

				//所持ポイント反映&トップバーの表示取得
				SimpleTask task1 = this.PostCue( new TopBarCue( Cue.Category.Data , TopBarCue.Id.UpdatePoint ).With( service.response.pointInfo ) ); //引数はプレイレスポンスの所持ポイント情報
				yield return this.WaitTask( task1 );

				//段階出現演出
				int per = TypePlayerParamMaker.PerAppearCheck( this.hitPlayerInfoList ); //出現選手の配列（hitPlayerInfoList）と演出可能な出現率（PerAppearDefine）比較して、出現率が最も低いものを戻す
				if( per > 0 ) //0の場合はスキップする
				{
					bool perAppearFinished = false;

					// The callback only flips the flag; the loop below polls it once per frame
					// until the animation reports completion or skip.
					this.MainPanel.scoutAnimationManager.PerAppearAnimation( per , ( isskip ) => perAppearFinished = true );

					while( !perAppearFinished )
						yield return null;
				}

				// Hides the top bar and refreshes scout info before the pack animation starts.
				this.scoutScene.ChangeVisibleTopBar( false );
				yield return this.StartCoroutine( this.scoutScene.CoRequestGetScoutInfo( false ) );

				//パック別スカウトスタート
				if( packType == PackType.OnePack ) //1PACK時
				{
					// Double-clicking the shown card posts the first hit player from the latest
					// response.
					yield return StartCoroutine(this.MainPanel.scoutAnimationManager.OnePackSpecialScoutStart(this.hitPlayerInfoList, 
                         (b) =>
						 {
							// True runs another pass of the loop with the same pack type; false
							// ends it.
							if( b )
							{
								//初回：遷移
								//出現情報が入ったResponse情報が渡る
								//成功時切れ目演出用変数を戻す
								isWork = true;
							}
							else
							{
								//スキップ：遷移
								isWork = false;
							}
						},
						 this.scoutScene.ChangeVisibleTopBar,
						(obj)=>{this.PostCue(new ScoutCue(Cue.Category.Data , ScoutCue.Id.PlayerBigCardInfo).With(this.hitPlayerInfoList[0]));
							
						},
						responseScoutInfo.onePlay,
						SpecialScoutType.Limiter));

				}
				else　//10PACK時
				{
					// Ten-pack animation also receives this derived list built from the latest hit
					// players.
					List<HitPlayerInfoExtends> extendsPlayerList = TypePlayerParamMaker.CheckJumpUpPlayer( this.hitPlayerInfoList ); //10PACK時は新規orレアリティアップの顔ぶれで使用

					yield return this.StartCoroutine( this.MainPanel.scoutAnimationManager.TenPackSpecialScoutStart( this.hitPlayerInfoList , (b) =>{
						if( b )
						{
							//初回：遷移
							//出現情報が入ったResponse情報が渡る
							//成功時切れ目演出用変数を戻す
							isWork = true;
						}
						else
						{
							//スキップ：遷移
							isWork = false;
						}
						} , this.scoutScene.ChangeVisibleTopBar , extendsPlayerList , this.responseScoutInfo.tenPlay , SpecialScoutType.Limiter ) );
				}
			}

			// Runs however the loop ended: clears the animation and hides its object.
			this.MainPanel.scoutAnimationManager.ClearScoutAnimation();
			this.MainPanel.scoutAnimationManager.gameObject.SetActive( false );

			//最後に枚数のチェック(在庫がなくなっていたらクリア）
			if( !this.Scout.CheckBuySpecialScout() )
			{
				// Clears the special scout info once tickets can no longer be bought.
				this.Scout.SpecialScoutInfoClear();
			}

			yield return null;
		}

		/**
		 *  プレイリクエスト
		 */
		public PlayLimiterScout RequestPlay( PackType packType , Action<PlayLimiterScout.Response> onAction = null )
		{
			//スカウト演出のキャッシュを削除
			BigCardSceneWorker.ClearCachePlayers();

			// Clears cached big-card players, then sends the enum's numeric value as the request
			// count.
			PlayLimiterScout service = new PlayLimiterScout();
			service.request.count = (int)packType;
			ProtocolManager.Request( service );

			service.onReceiveResponse += delegate ( ProtocolServiceBase s )
			{
                PlayLimiterScout.Response response = (s as PlayLimiterScout).responseObject as PlayLimiterScout.Response;

				// Status 0 stores the hit players and new limit; e.g. limitCount 0 with
				// gainMaxCount 5 shows "0" on the counter.
				if( response.status == 0 )
				{
					//選手の顔ぶれ情報を保持
					this.hitPlayerInfoList = response.hitPlayerInfos;

					//利用回数を保持

					//プレイ後回数
					limitCount = response.limitCount;

					//最大収集数
					int maxCount = limitCount == 0 ? 0 : response.gainMaxCount;
					this.Labels.Counter.text = maxCount.ToString();

				}
				else
				{
					// Non-zero status shows the server error dialog; onAction still runs below
					// with the same response.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				if( onAction != null )
				{
					onAction( response );
				}
			};

			// Returned so the caller can wait on the request before reading its status.
			return service;
		}
	}
}
