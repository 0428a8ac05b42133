/*
 * Runs the newcomer draw screen, driven by cues on the scout stream: MainPanelOpen stores the
 * scout model, and NewComorOpen copies the model's newcomer info into the labels and opens the
 * panel. Clicking the scout button starts a coroutine that checks tickets, remaining uses and
 * points, sends a play request, and waits for it. It then plays the staged appearance and the
 * one-pack reveal, and repeats. The response callback in RequestPlay feeds the loop the hits and
 * the new use count through shared fields. MainPanelOpen must arrive before NewComorOpen, and
 * NewComorOpen before any click, because both StartOpen and the loop dereference the stored model
 * and info.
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

	/// <summary>
	/// Newcomer draw screen: one pack per draw, repeating until a check fails or the reveal is
	/// skipped.
	/// </summary>
	public class NewComerPanel : UIElement, ICueReceiverBase, ICueReceiver<ScoutCue>
	{
		public LabelGroup Labels;
		public ButtonGroup Buttons;
		public SpecialScoutDetailPanel specialScoutDetailPanel;
		public SpecialScoutConfirmationPanel specialScoutConfirmationPanel;

		//ニューカマースカウト情報取得用のオブジェクト
		private GetNewComerScoutInfo.Response responseScoutInfo;
         //プレイ後に受けとる情報群
		private List<HitPlayerInfo> hitPlayerInfoList;
		private ScoutSceneWorker scoutScene;

		/// <summary>
		/// Built on the first cue received and reused for every later cue.
		/// </summary>
		private Cue.CallBackTable<ScoutCue> callBackTable;
		private ScoutMainPanel MainPanel;
		private ScoutModel Scout;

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
			public BannerPanel Banner;
			public UILabel Remaining;
		}

		private void Start()
		{
			// Paired with RemoveCueReceiver in OnDestroy; cues posted before Start runs are not
			// received here.
			AddCueReceiver( Cue.Stream.Scout , this );
            EventDelegate.Add( this.Buttons.Scout.onClick , new EventDelegate.Callback( this.OnClickScout ) );
			EventDelegate.Add(this.Buttons.Detail.onClick, new EventDelegate.Callback(this.OnClickDetail));
            this.scoutScene = SceneManager.FindWorker<ScoutSceneWorker>();
			this.MainPanel = FindElement<ScoutMainPanel>();
			// The remaining-use label is looked up by path, replacing any value set in the
			// inspector.
			Labels.Remaining = UnityExtention.Find<UILabel>(this.gameObject, "Panel_New_Comer/Label_Count");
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
                    {ScoutCue.Id.NewComorOpen,(c) => this.StartOpen()},
				};
			}

			this.callBackTable.Execute( cue );
		}

        private void OnReceivedCue_MainPanelOpen(ScoutCue cue)
        {
            // Only the first model received is kept.
            if (this.Scout == null)
            {
                this.Scout = (ScoutModel) cue.parameter;
            }
        }

        public void OnClickScout()
		{
			// Runs the draw loop as a coroutine so it can wait on requests and animations across
			// frames.
			this.StartCoroutine( this.StartPlayCoroutine() );
		}

        public void OnClickDetail()
        {
            specialScoutDetailPanel.Open();
		}

		public void StartOpen()
		{
			// Needs Scout set by an earlier MainPanelOpen cue.
			responseScoutInfo = this.Scout.newComerScoutInfo;

			this.Labels.OnePackYP.text = responseScoutInfo.onePlay.ToString() + this.GetText( TextId.COMM_PARAMETER_YP );
			this.specialScoutDetailPanel.Details.text = responseScoutInfo.detail;

			if (null != this.responseScoutInfo.path)
			{
				// ガチャバナー設定
				UITexture texture = this.Labels.Banner.gameObject.GetComponent<UITexture>();
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.Scout, this.responseScoutInfo.path);
			}

			// Re-enables the button that the loop disables when tickets run out or the special
			// time ends.
			Buttons.Scout.isEnabled = true;

			// Shows the remaining-use count from the info just copied.
			this.updateRemaining();

			Open();
		}

		private IEnumerator StartPlayCoroutine()
		{
			// Each failed check sets isWork false and uses continue, so the while condition ends
			// the loop and the cleanup after it still runs.
			bool isWork = true;
			while( isWork )
			{
				//スカウト券枚数チェック
				if( !this.Scout.CheckBuySpecialScout() )
				{
					//枚数チェックNGの場合
					yield return this.StartCoroutine( this.scoutScene.CoRequestGetScoutInfo( false ) );//スカウト情報リクエスト
					//トップ画面切り換えチェック
					this.PostCue( new ScoutCue( Cue.Category.UI , ScoutCue.Id.MainPanelUpdate ) );

                    // Confirmation 2 follows a refresh of scout info and a main panel update, and
                    // the button stays disabled until StartOpen runs again.
                    specialScoutConfirmationPanel.StartOpen(2);

					isWork = false;
					Buttons.Scout.isEnabled = false;
					continue;
				}

				//利用回数ケック（0ならプレイできないので）
				if( responseScoutInfo.limitCount <= 0 )
				{
					// limitCount is rewritten by the response callback after each successful play.
					// A draw that uses the last use therefore stops on the next pass here.
					specialScoutConfirmationPanel.StartOpen(3);
					isWork = false;
					continue;
				}

				//'Ｙ'ポイントチェック(利用するポイントが足りないのに押せないように）
				if( responseScoutInfo.onePlay > this.Scout.scoutInfo.pointInfo.ap)
				{
					// Example: with onePlay 300 and ap 250, the check 300 > 250 holds, so the
					// caution panel opens and the loop ends.
					this.PostCue( new ScoutCue( Cue.Category.UI , ScoutCue.Id.ScoutCautionPanelOpen ) );
					isWork = false;
					continue;
				}

				PlayNewComerScout service = this.RequestPlay();//ニューカマースカウトのプレイリクエスト
				// The hits and limitCount read below are stored by the response callback
				// registered in RequestPlay.
				yield return this.WaitTask( service );

				//切れ目演出
				if( service.statusCode == ProtocolStatusCode.ErrorScoutPlaySpecialTime )
				{
					yield return this.StartCoroutine( this.scoutScene.CoRequestGetScoutInfo( false ) );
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
					// Ends the loop without disabling the button or refreshing scout info.
					isWork = false;
					continue;
				}

				// The animation manager is shown only after a successful response, unlike the
				// limited screen, which shows it before the checks.
				this.MainPanel.scoutAnimationManager.gameObject.SetActive( true );

				//所持ポイント反映&トップバーの表示取得
				SimpleTask task1 = this.PostCue( new TopBarCue( Cue.Category.Data , TopBarCue.Id.UpdatePoint ).With( service.response.pointInfo ) ); //引数はプレイレスポンスの所持ポイント情報
				yield return this.WaitTask( task1 );

				//段階出現演出
				int per = TypePlayerParamMaker.PerAppearCheck( this.hitPlayerInfoList ); //出現選手の配列（hitPlayerInfoList）と演出可能な出現率（PerAppearDefine）比較して、出現率が最も低いものを戻す
				if( per > 0 ) //0の場合はスキップする
				{
					// The flag is set by the animation's callback whether or not it was skipped;
					// the loop polls it once per frame.
					bool perAppearFinished = false;

					this.MainPanel.scoutAnimationManager.PerAppearAnimation( per , ( isskip ) => perAppearFinished = true );

					while( !perAppearFinished )
						yield return null;
				}

				// The top bar is hidden before the reveal, and ChangeVisibleTopBar is passed in so
				// the reveal can switch it back.
				this.scoutScene.ChangeVisibleTopBar( false );
				yield return this.StartCoroutine( this.scoutScene.CoRequestGetScoutInfo( false ) );

				yield return this.StartCoroutine( this.MainPanel.scoutAnimationManager.OnePackSpecialScoutStart( this.hitPlayerInfoList,(b) =>
						{
						// Only a skip ends the loop; a true result leaves isWork as it was, so
						// drawing repeats.
						if( !b )
						{
							//スキップ：遷移
							isWork = false;
						}
						} ,
						this.scoutScene.ChangeVisibleTopBar ,
						(obj)=>{this.PostCue(new ScoutCue(Cue.Category.Data , ScoutCue.Id.PlayerBigCardInfo).With(this.hitPlayerInfoList[0]));},
						responseScoutInfo.onePlay,
						SpecialScoutType.NewComer) );
			}

			// Runs on every exit from the loop, including exits before the manager was activated.
			this.MainPanel.scoutAnimationManager.ClearScoutAnimation();
			this.MainPanel.scoutAnimationManager.gameObject.SetActive( false );

			//最後に枚数のチェック(在庫がなくなっていたらクリア）
			if( !this.Scout.CheckBuySpecialScout() )
			{
				this.Scout.SpecialScoutInfoClear();
			}

			yield return null;
		}

		/**
		 *  プレイリクエスト
		 */
		public PlayNewComerScout RequestPlay( Action<PlayNewComerScout.Response> onAction = null )
		{
			//スカウト演出のキャッシュを削除
			BigCardSceneWorker.ClearCachePlayers();

			PlayNewComerScout service = new PlayNewComerScout();
			// No request field is set before sending.
			ProtocolManager.Request( service );

			// The handler is attached after Request is called. Status 0 stores the hits and writes
			// the new count into responseScoutInfo, so the loop's next limit check and the label
			// both see it. The expired status is left to StartPlayCoroutine, any other status
			// shows a server error, and onAction receives the response in every case.
			service.onReceiveResponse += delegate ( ProtocolServiceBase s )
			{
				PlayNewComerScout.Response response = (s as PlayNewComerScout).responseObject as PlayNewComerScout.Response;

				if( response.status == 0 )
				{
					//選手の顔ぶれ情報を保持
					hitPlayerInfoList = response.hitPlayerInfos;

					//利用回数を保持
					responseScoutInfo.limitCount = response.limitCount;
					updateRemaining();
				}
				else if( response.status == (int)ProtocolStatusCode.ErrorScoutPlaySpecialTime /* Expired */ )
				{
					// NOP: Response handling is done in the routine StartPlayCoroutine.
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				if( onAction != null )
				{
					onAction( response );
				}
			};

			return service;
		}

        private void updateRemaining()
        {
            // Fills the VALUE wildcard with the remaining uses for the purchase-count text.
            var texts = new WildCardValue { { TextWildCard.VALUE, responseScoutInfo.limitCount.ToString() } };
            Labels.Remaining.text = GetText(TextId.SCOUT_NEWCOMER_BUYNUM, texts);
        }
    }
}
