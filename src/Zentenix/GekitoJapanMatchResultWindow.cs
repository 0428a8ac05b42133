/*
 * Shows the outcome of one event match from a StartExciteMatchEventGame response: the win, draw
 * and loss counts, the point total, and a victory-road presentation chosen by the response's
 * victoryRoadStatus. The constructor runs InitializeUI once to find UI objects and wire button and
 * tween handlers. Every Open then runs Setup against the new response before the base class opens
 * the window. The response stays in a field that Setup and all the click handlers share. Depending
 * on the status and the button, a click either opens the continue window through the event scene
 * worker or closes this window, sometimes only after a ConfirmExciteMatchEvent round trip.
 */
namespace Zentenix
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 激闘日本マッチ結果ウィンドウ
	/// </summary>
	public class GekitoJapanMatchResultWindow : AppUIWindow
	{
		//-------------------------------------------------------------------------
		// メンバー変数群
		//-------------------------------------------------------------------------
		#region member

		/// <summary>試合微分処理のレスポンス</summary>
		private ProtocolService.StartExciteMatchEventGame.Response m_startExciteMatchEventGameResponse;
		/// <summary>次へボタンコンポーネント</summary>
		private AppUIButton m_buttonClose;
		/// <summary>詳細ボタンコンポーネント</summary>
		private AppUIButton m_buttonDetail;
		/// <summary>勝ち演出ルートオブジェクト</summary>
		private GameObject m_victoryRoot;
		/// <summary>勝ち演出(コンティニュー、やめる)オブジェクト</summary>
		private GameObject m_victoryFinish;
		/// <summary>勝ち演出(コンティニュー獲得)オブジェクト</summary>
		private GameObject m_victoryFinishSuccess;
		/// <summary>勝ち演出(まだ獲得できないオブジェクト</summary>
		private GameObject m_victoryFinishFailure;
		/// <summary>勝ち演出(1勝)オブジェクト</summary>
		private GameObject m_victorySingle;
		/// <summary>勝ち演出(n連勝)オブジェクト</summary>
		private GameObject m_victoryStreak;
		/// <summary>勝ち演出(n連勝)SPRITE</summary>
		private UISprite m_victoryStreakSprite;
		/// <summary>勝ち演出エフェクトオブジェクト</summary>
		private GameObject m_victoryEffect;
		/// <summary>勝ち演出ボタンルートオブジェクト</summary>
		private GameObject m_buttonVictoryRoot;
		/// <summary>勝ち演出やめる時のボタンコンポーネント</summary>
		private AppUIButton m_buttonVictoryClose;
		/// <summary>勝ち演出次へ時のボタンコンポーネント</summary>
		private AppUIButton m_buttonVictoryNext;
		/// <summary>演出終了検知用Tweenコンポーネント</summary>
		private UITweener[] m_tweenerList;
		/// <summary>
		/// 勝ち演出しているかどうか
		/// 0 : 負け
		/// 1 : 勝ち、その後のコンティニュー獲得できない場合
		/// 2 : 勝ちでコンティニューできるならしたい場合
		/// 3 : 勝ち、コンティニュー会費獲得できた場合
		/// </summary>
		private int m_victoryStatus = 0;

		#endregion
		//-------------------------------------------------------------------------
		// 関数群
		//-------------------------------------------------------------------------
		#region function

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="go"></param>
		public GekitoJapanMatchResultWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true)
		{
			// This runs once per window instance, so the handlers added in InitializeUI are
			// attached only once, however many times the window is opened.
			InitializeUI(this.PanelRoot);
		}

		/// <summary>
		/// 開く
		/// </summary>
		/// <param name="args">ウィンドウオープン引数</param>
		public override void Open(object args)
		{
			// A null argument leaves the field null; any non-null argument must be a Response,
			// because this is a direct cast rather than an as-cast.
			this.m_startExciteMatchEventGameResponse = args != null ? (ProtocolService.StartExciteMatchEventGame.Response)args : null;

			// 引数が不正と判断した場合は閉じておく
			// NOTE: ウィンドウは存在しているので、遷移はできているが、画面にコントロールが無い状態となっている
			if( m_startExciteMatchEventGameResponse == null )
			{
				// Closing here skips Setup, the sound and base.Open, so nothing below ever runs
				// against a null response.
				this.Close();
				return;
			}

			// セットアップする
			Setup(this.PanelRoot);
			SeHandler.Instance.Play((int)SeId.VT1_MNG1);
			// base.Open is called last, after Setup has filled the labels and chosen the victory
			// objects and the result sound has been started.
			base.Open(args);
		}

		/// <summary>
		/// UIの初期化
		/// シーン初期化時に一度呼ばれる
		/// </summary>
		/// <param name="panelRoot">UIのルートオブジェクト</param>
		public void InitializeUI( GameObject panelRoot)
		{
			// --------------------------------------------------
			// 次へ
			this.m_buttonClose = this.GetButton("Panel_Resut_EventGekitoJapan/Button_Next");
			// Each lookup is null-checked, so a child missing from the prefab only leaves that one
			// control unwired.
			if( this.m_buttonClose != null )
			{
				// Setup shows this button for status 1, status 3 and any other value except 2, and
				// its handler branches on m_victoryStatus.
				this.m_buttonClose.onClick += OnClickCloseButton;
			}

			// --------------------------------------------------
			// 詳細ボタン
			this.m_buttonDetail = this.GetButton("Panel_Resut_EventGekitoJapan/Button_Detail");
			if (this.m_buttonDetail != null)
			{
				this.m_buttonDetail.onClick += OnClickDetailButton;
			}
			
			// --------------------------------------------------
			// チームアイコン
			var objectTaskTeamIconRoot = UnityExtention.FindChildPath(panelRoot, "Result/Team_Logo");
			if (objectTaskTeamIconRoot != null)
			{
				// The logo comes from the team info held in ApplicationModel and is set only here,
				// so later Opens do not refresh it.
				var babyTexture = objectTaskTeamIconRoot.GetComponent<UITexture>();
				if (babyTexture != null)
				{
					// 今もらっているDBの値が、更新されていないので playerInfoではなく teamInfoを見るようにしています
					TeamLogoManager.Instance.SetTeamLogoWidget(babyTexture, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon);
				}
			}

			// --------------------------------------------------
			// 勝ち演出 の初期化
			this.m_victoryRoot = this.GetGameObjectFromPath( "Panel_Resut_EventGekitoJapan/Result/Text/VictoryRoad" );
			if ( this.m_victoryRoot != null )
			{
				// All victory objects are switched on here, and on every Open Setup decides which
				// of them stay visible for the current status.
				this.m_victoryRoot.SetActive(true);

				this.m_victoryFinish = UnityExtention.FindChildPath(this.m_victoryRoot, "VictoryRoad_Finish");
				if (this.m_victoryFinish != null)
				{
					// 実行は、setupで、SetActive(true)、初期状態は非表示
					this.m_victoryFinish.SetActive(true);

					// Tweenコンポーネントの取得
					this.m_tweenerList = this.m_victoryFinish.GetComponents<UITweener>();
					// Only the first tweener on the finish object gets the sound callback, so the
					// sound is tied to that single tween's finish.
					if (this.m_tweenerList.Length > 0) {
						// Delegate作成＆設定
						EventDelegate.Add(this.m_tweenerList[0].onFinished, ()=>{
								this.PlaySE((int)SeId.VT1_MNG2);
						});
					}


					// The failure and success children are alternatives under the finish object,
					// and Setup shows exactly one of them for status 1 or status 3.
					this.m_victoryFinishFailure = UnityExtention.FindChildPath(this.m_victoryFinish, "VictoryRoad_Finish_2");
					if (this.m_victoryFinishFailure != null)
					{
						// 実行は、setupで、SetActive(true)、初期状態は非表示
						this.m_victoryFinishFailure.SetActive(true);
					}

					this.m_victoryFinishSuccess = UnityExtention.FindChildPath(this.m_victoryFinish, "VictoryRoad_Finish_3");
					if (this.m_victoryFinishSuccess != null)
					{
						// 実行は、setupで、SetActive(true)、初期状態は非表示
						this.m_victoryFinishSuccess.SetActive(true);
					}
				}

				this.m_victorySingle = UnityExtention.FindChildPath(this.m_victoryRoot, "VictoryRoad_Win_Single");
				if (this.m_victorySingle != null)
				{
					// 実行は、setupで、SetActive(true)、初期状態は非表示
					this.m_victorySingle.SetActive(true);
				}

				this.m_victoryStreak = UnityExtention.FindChildPath(this.m_victoryRoot, "VictoryRoad_Win_Streak");
				if (this.m_victoryStreak != null)
				{
					// 実行は、setupで、SetActive(true)、初期状態は非表示
					this.m_victoryStreak.SetActive(true);

					// Setup draws the streak count by changing this sprite's name; if the child is
					// missing, the field stays null.
					var objTemp = UnityExtention.FindChildPath(this.m_victoryStreak, "VictoryRoad_Win_Num");
					if (objTemp != null)
					{
						this.m_victoryStreakSprite = objTemp.GetComponent<UISprite>();
					}
				}
			}
			// The effect sits outside VictoryRoad, so Setup toggles it separately from
			// m_victoryRoot.
			this.m_victoryEffect = GetGameObjectFromPath( "Panel_Resut_EventGekitoJapan/Result/Effect_VictoryRoad" );
			if (this.m_victoryEffect != null)
			{
				// 実行は、setupで、SetActive(true)、初期状態は非表示
				this.m_victoryEffect.SetActive(true);
			}

			// This set holds the next and quit buttons, which are shown only for status 2, in
			// place of the plain close button.
			this.m_buttonVictoryRoot = this.GetGameObjectFromPath("Panel_Resut_EventGekitoJapan/Victory_Button_Set");
			if (this.m_buttonVictoryRoot != null)
			{				
				// 実行は、setupで、SetActive(true)、初期状態は非表示
				this.m_buttonVictoryRoot.SetActive(true);

				// 勝ち演出用に次への設定
				this.m_buttonVictoryNext = this.GetButton("Panel_Resut_EventGekitoJapan/Victory_Button_Set/Button_Next");
				if( this.m_buttonVictoryNext != null ) {
					this.m_buttonVictoryNext.onClick += OnClickVictoryNextButton;

					// ラベル設定
					var labelTemp = this.GetNGUILabel( "Panel_Resut_EventGekitoJapan/Victory_Button_Set/Button_Next/Label" );
					if( labelTemp != null )
					{
						labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_CHANCE_NEXT );
						labelTemp.NoLocalize();
					}
				}

				// 勝ち用にやめるの設定
				this.m_buttonVictoryClose = this.GetButton("Panel_Resut_EventGekitoJapan/Victory_Button_Set/Button_Close");
				if( this.m_buttonVictoryClose != null ) {
					this.m_buttonVictoryClose.onClick += OnClickVictoryCloseButton;

					// ラベル設定
					var labelTemp = this.GetNGUILabel( "Panel_Resut_EventGekitoJapan/Victory_Button_Set/Button_Close/Label" );
					if( labelTemp != null )
					{
						labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_GOT_POINT_NEXT );
						labelTemp.NoLocalize();
					}
				}
			}

			// ポイント演出の終了検知用処理
			var labelPoint = this.GetGameObjectFromPath("Panel_Resut_EventGekitoJapan/Result/Text/Label_Pt");
			// m_tweenerList is reassigned here, so once this label exists the field holds the
			// point label's tweeners. The callback already added to the finish object's first
			// tween stays registered.
			if (labelPoint != null)
			{
				// Tweenコンポーネントの取得
				this.m_tweenerList = labelPoint.GetComponents<UITweener>();
				// When the point label's first tween finishes, OnFinishPointAnimation plays the
				// count sound.
				if (this.m_tweenerList.Length > 0) {
					// Delegate作成＆設定
					EventDelegate.Add(this.m_tweenerList[0].onFinished, OnFinishPointAnimation);
				}
			}
		}

		/// <summary>
		/// セットアップ
		/// his.Openより、呼ばれ、データ更新等に使用する。
		/// </summary>
		/// <param name="panelRoot">UIのルートオブジェクト</param>
		public void Setup( GameObject panelRoot)
		{
			// --------------------------------------------------
			// ポイント演出のセットアップ
			var labelTemp = this.GetNGUILabel( "Panel_Resut_EventGekitoJapan/Result/Text/Label_Result" );
			if (labelTemp != null)
			{
				// The three counts fill their wildcards in the result text; for example, 3 wins, 1
				// draw and 0 losses supply "3", "1" and "0".
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.NUM_EVENT_FIGHTING_POINT_WIN, this.m_startExciteMatchEventGameResponse.matchResult.winNum.ToString()},
					{TextWildCard.NUM_EVENT_FIGHTING_POINT_DRAW, this.m_startExciteMatchEventGameResponse.matchResult.drawNum.ToString()},
					{TextWildCard.NUM_EVENT_FIGHTING_POINT_LOSE, this.m_startExciteMatchEventGameResponse.matchResult.loseNum.ToString()}
				};
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_GOT_POINT_WIN_COUNT, param );
			}
			labelTemp = this.GetNGUILabel( "Panel_Resut_EventGekitoJapan/Result/Text/Label_Pt" );
			if( labelTemp != null )
			{
				// The point label gets the raw total with no format text, and the end of its tween
				// is what triggers the count sound.
				labelTemp.text = this.m_startExciteMatchEventGameResponse.getEventPoint.totalPoint.ToString();
			}

			// --------------------------------------------------
			// 勝ち演出演のセットアップ
			this.m_victoryRoot.SetActive(true);
			// Root and effect are made active again on each Open because the default branch may
			// have hidden them on an earlier Open. Single, streak and finish are reset to hidden
			// so that only the branch's choice shows. These objects are used without null checks,
			// so Setup expects InitializeUI to have found every one of them.
			this.m_victoryEffect.SetActive(true);

			this.m_victorySingle.SetActive( false );
			this.m_victoryStreak.SetActive( false );
			this.m_victoryFinish.SetActive(false);

			// 格ゲージャパン 勝ち演出状態確認
			this.m_victoryStatus = this.m_startExciteMatchEventGameResponse.victoryRoadStatus;
			// The status is stored in the field so that OnClickCloseButton can later branch on the
			// same value.
			switch (this.m_victoryStatus)
			{
				// Status 1 shows the finish object with its failure child and the plain close
				// button, which then opens the continue window.
				case 1:
					{
						// コンティニュー獲得できず、1勝分獲得式ます。
						// 検診が足りなかった場合
						this.m_victoryFinish.SetActive(true);
						this.m_victoryFinishFailure.SetActive(true);
						this.m_victoryFinishSuccess.SetActive(false);
						this.m_buttonVictoryRoot.SetActive(false);
						this.m_buttonClose.gameObject.SetActive(true);
						break;
					}
				// Status 2 shows the single-win or streak object plus the next/quit set. The plain
				// close button is hidden, so OnClickCloseButton never sees this status.
				case 2:
					{
						if ( this.m_startExciteMatchEventGameResponse.victoryWinCount == 1 )
						{
							// 1勝目
							this.m_victorySingle.SetActive(true);
						}else
						{
							// いくつか勝ち
							this.m_victoryStreak.SetActive(true);
							// The sprite name is built from the count; for example,
							// victoryWinCount 3 gives "UIparts_VictoryRoad_Win_Num_3". Any count
							// other than 1, including 0, goes through this branch.
							this.m_victoryStreakSprite.spriteName = "UIparts_VictoryRoad_Win_Num_" + this.m_startExciteMatchEventGameResponse.victoryWinCount;
						}
						this.m_buttonVictoryRoot.SetActive(true);
						this.m_buttonClose.gameObject.SetActive(false);
						break;
					}
				// Status 3 shows the finish object with its success child, together with the plain
				// close button.
				case 3:
					{
						// コンティニュー獲得できて、コンティニュー獲得式ます。
						this.m_victoryFinish.SetActive(true);
						this.m_victoryFinishFailure.SetActive(false);
						this.m_victoryFinishSuccess.SetActive(true);
						this.m_buttonVictoryRoot.SetActive(false);
						this.m_buttonClose.gameObject.SetActive(true);
						break;
					}
				// Status 0 and any other unlisted value hide every victory element and leave only
				// the plain close button.
				default:
					{
						this.m_victoryRoot.SetActive(false);
						this.m_victoryEffect.SetActive(false);
						this.m_buttonVictoryRoot.SetActive(false);
						this.m_buttonClose.gameObject.SetActive(true);
						break;
					}
			}

			// Each Open sends the response's pointInfo to the top bar so its point display matches
			// this result.
			MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(this.m_startExciteMatchEventGameResponse.pointInfo));
		}

		/// <summary>
		/// 次へボタン
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		private void OnClickCloseButton(object sender, object args)
		{
			// This handler can only run while the plain close button is visible, which Setup
			// arranges for every status except 2.
			switch (this.m_victoryStatus)
			{
				case 1:
					{
						// Status 1 does not close this window. It passes the continue-check type,
						// the vm of ApplicationModel's pointInfo, the response's victoryRoadSC and
						// victoryRoadRate, false and the event id to OpenContinue. If the event
						// scene worker is absent, the click does nothing.
						var eventScene = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
						if (eventScene != null)
						{
							var _args = new object[] { GekitoJapanContinueWindow.ContinueWindowType.CoutinueCheck, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, m_startExciteMatchEventGameResponse.victoryRoadSC, m_startExciteMatchEventGameResponse.victoryRoadRate, false, eventScene.EventId };
							eventScene.OpenContinue(_args);
						}
						return;
					}
				case 3:
					{
						// If the excite match worker exists, its event info's victory-road flags
						// are cleared and 0 is posted to the team button update. This happens
						// before the confirm request below and whatever its outcome.
						var exciteMatchScene = SceneManager.FindWorker<ExciteMatchSceneWorker>();
						if (exciteMatchScene != null)
						{
							if (exciteMatchScene.EventInfo != null)
							{
								exciteMatchScene.EventInfo.isVictoryRoad = 0;
								exciteMatchScene.EventInfo.isVictoryRoadContinue = 0;
							}
							MonoBehaviourSingleton<CueManager>.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton).With(0));
						}

						var eventScene = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
						if (eventScene != null)
						{
							ProtocolService.ConfirmExciteMatchEvent protocol = new ProtocolService.ConfirmExciteMatchEvent();
							protocol.request.eventId = eventScene.EventId;

							// The response handler is attached after Request is issued. A non-zero
							// status shows an error dialog and leaves the window open.
							ProtocolManager.Request(protocol);
							protocol.onReceiveResponse += (s) =>
							{
								ProtocolService.ConfirmExciteMatchEvent.Response response =
									((ProtocolService.ConfirmExciteMatchEvent)s).responseObject as ProtocolService.ConfirmExciteMatchEvent.Response;

								if (response.status != 0)
								{
									MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
								}
								else
								{
									List<ProtocolService.Param.ExciteMatchEventAchieveInfo> achieveInfos = null;
									if (this.m_startExciteMatchEventGameResponse != null)
									{
										achieveInfos = this.m_startExciteMatchEventGameResponse.achieveInfos;
									}

									// The window closes with a new response rather than the
									// original. pointInfo comes from ApplicationModel,
									// achieveInfos from the original, and the bonus, key and
									// requirement fields from the confirm response.
									// victoryRoadStatus is forced to 1, and fields such as
									// matchResult and getEventPoint are not set here.
									ProtocolService.StartExciteMatchEventGame.Response resopnse = new ProtocolService.StartExciteMatchEventGame.Response()
									{
										pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo,
										achieveInfos = achieveInfos,

										hitChanceBonuses = response.hitChanceBonuses,
										getChanceBonusBoxes = response.getChanceBonusBoxes,
										bonusGauge = response.bonusGauge,
										bonusGaugeIncrement = response.bonusGaugeIncrement,
										keyNum = response.keyNum,
										victoryRoadStatus = 1,
										requireKeyNum = response.requireKeyNum,
										requireSC = response.requireSC,
										isBonusTime = response.isBonusTime,
										bonusTimeSec = response.bonusTimeSec,
										bonusTimeRate = response.bonusTimeRate
									};
									
									this.Close(resopnse);
								}

							};
						}
						return;
					}
				default:
					{
						// Any other status closes with the original response unchanged and sends
						// no server request.
						this.Close(this.m_startExciteMatchEventGameResponse);
						break;
					}
			}

		}

		/// <summary>
		/// 次へボタン 勝ち演出用
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		private void OnClickVictoryNextButton(object sender, object args)
		{
			// The two victory buttons both confirm the event with the server before closing. They
			// differ only in their sound and in the leading bool of the close argument: true here,
			// false for quit.
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play((int)SeId.SCX_E_COM1);
			}

			// If the event scene worker is absent, no request is sent and the window stays open.
			var eventScene = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
			if (eventScene != null)
			{
				ProtocolService.ConfirmExciteMatchEvent protocol = new ProtocolService.ConfirmExciteMatchEvent();
				protocol.request.eventId = eventScene.EventId;

				ProtocolManager.Request(protocol);
				protocol.onReceiveResponse += (s) =>
				{
					ProtocolService.ConfirmExciteMatchEvent.Response response =
						((ProtocolService.ConfirmExciteMatchEvent)s).responseObject as ProtocolService.ConfirmExciteMatchEvent.Response;

					if (response.status != 0)
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
					}
					else
					{
						// Close receives an object array of true and the stored response, unlike
						// the plain close path, which passes a Response directly.
						object[] args2 = new object[]
						{
							true,
							m_startExciteMatchEventGameResponse
						};
						this.Close( args2 );
					}
				};
			}
		}

		/// <summary>
		/// やめるときのボタン 勝ち演出用
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		private void OnClickVictoryCloseButton(object sender, object args)
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play((int)SeId.UI_NO);
			}
			// As with the next button, a missing event scene worker means no request and no close.
			var eventScene = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
			if (eventScene != null)
			{
				ProtocolService.ConfirmExciteMatchEvent protocol = new ProtocolService.ConfirmExciteMatchEvent();
				protocol.request.eventId = eventScene.EventId;

				ProtocolManager.Request(protocol);
				protocol.onReceiveResponse += (s) =>
				{
					ProtocolService.ConfirmExciteMatchEvent.Response response =
						((ProtocolService.ConfirmExciteMatchEvent)s).responseObject as ProtocolService.ConfirmExciteMatchEvent.Response;

					if (response.status != 0)
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
					}
					else
					{
						// false marks the quit choice, and the second element is the same stored
						// response.
						object[] args2 = new object[]
						{
							false,
							m_startExciteMatchEventGameResponse
						};
						this.Close( args2 );
					}
				};
			}
		}

		/// <summary>
		/// ポイント演出量の演出終了しているか確認用処理
		/// </summary>
		public void OnFinishPointAnimation()
		{
			// InitializeUI wires this to the first tween on Label_Pt, so the count sound follows
			// the point animation.
			SeHandler.Play((int)SeId.SCI_P_CNT);
		}
	
		/// <summary>
		/// 詳細ボタン
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		private void OnClickDetailButton(object sender, object args)
		{
			// The detail window opens only when the parent scene is a GekitoJapanSceneManager, and
			// it receives the same response this window shows; otherwise the click does nothing.
			var work = this.ParentScene as GekitoJapanSceneManager;
			if( null != work )
			{
				work.GetWindow( GekitoJapanSceneManager.WindowType.PointDetail ).Open(m_startExciteMatchEventGameResponse);
			}
		}

		#endregion
	}


}
