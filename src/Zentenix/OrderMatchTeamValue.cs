/*
 * Drives one opponent-team card in the support-match selection. Start wires each button to a
 * handler, builds the full button list plus the subsets to show for each earlier BP choice, and
 * shows the subset for the last selected BP. SetOrderMatchTeam later fills the card from opponent
 * team info and enables the buttons. StartExciteMatch, OnBulk and OnClickBulk1 to 3 first disable
 * all buttons, then play a sound and post ExciteMatchCue messages carrying TeamId or a BP count,
 * and ButtonReset re-enables them. SetButtons(bool) controls whether buttons can be pressed, while
 * SetButtons(int) controls which ones are visible.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService;
using System.Collections.Generic;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
	// 応援チーム選択.
	public class OrderMatchTeamValue : MonoBehaviourExtends
	{
		// 自動処理用オブジェクト参照.
		public UILabel NumberLabel;
		public GameObject TeamLogoPlace;
		public UILabel TeamNameLabel;
		public UILabel TeamPowerLabel;
		public GameObject TeamObject;				// 演出本体.

		public UIButton StartButton;				// 応援開始ボタン.
		public UIButton OrderButton;				// 応援条件ボタン.
		public UIButton BulkButton;					// 一括応援開始ボタン.

		private UIButton StartBigButton;			// 応援開始ボタン（大）.
		private UIButton StartSmallButton;			// 応援開始ボタン（小）.
		private UIButton ShortCutButton;			// ショートカットボタン.
		private UIButton BulkButton1;               // 一括応援開始ボタン（BP1使用）.
		private UIButton BulkButton2;               // 一括応援開始ボタン（BP3使用）.
		private UIButton BulkButton3;               // 一括応援開始ボタン（BP5使用）

		// 個別処理用オブジェクト.
		public int Number;                          // 番号.
		public long TeamId;                         // チームID参照用.
		/// <summary>
		/// The buttons whose enabled state SetButtons(bool) toggles; entries can be null when a
		/// button isn't assigned or has no UIButton, and both loops skip those.
		/// </summary>
		private List<UIButton> Buttons = null;		// 操作対象.
		private List<UIButton> defaultButtons = null;   // 押下不可対象.
		private List<UIButton> before1Buttons = null;   // BP1押下済み対象.
		private List<UIButton> before3Buttons = null;   // BP3押下済み対象.
		private List<UIButton> before5Buttons = null;   // BP5押下済み対象.
		private List<UIButton> eventButtons = null;   // イベントの押下不可対象.

		// 初期化.
		void Start()
		{
			if( StartButton != null && OrderButton != null && BulkButton != null )
			{
				// StartButton and BulkButton get handlers only when all three serialized buttons
				// are assigned.
				EventDelegate.Add(StartButton.onClick, () => StartExciteMatch());
				EventDelegate.Add(BulkButton.onClick, OnBulk);
			}
			EventDelegate.Add(OrderButton.onClick, OpenOrderList);
			NGUITools.SetActive(TeamLogoPlace , false );
			TeamPowerLabel.text = "0";
			TeamNameLabel.text = " ";

			//ボタンを設定する.
			StartBigButton = UnityExtention.FindChild(gameObject , "Button_Start").GetComponent<UIButton>();
			if( StartBigButton != null )
			{
				// The big and small start buttons run the same bulk start as BulkButton.
				EventDelegate.Add(StartBigButton.onClick, OnBulk);
			}
			StartSmallButton = UnityExtention.FindChild(gameObject , "Button_Start_Small").GetComponent<UIButton>();
			if( StartSmallButton != null )
			{
				EventDelegate.Add(StartSmallButton.onClick, OnBulk);
			}
			ShortCutButton = UnityExtention.FindChild(gameObject, "Button_Shortcut").GetComponent<UIButton>();
			EventDelegate.Add(ShortCutButton.onClick, OnClickShortCut);
			BulkButton1 = UnityExtention.FindChild(gameObject, "Button_Bulk_1").GetComponent<UIButton>();
			EventDelegate.Add(BulkButton1.onClick, OnClickBulk1);
			BulkButton2 = UnityExtention.FindChild(gameObject, "Button_Bulk_2").GetComponent<UIButton>();
			EventDelegate.Add(BulkButton2.onClick, OnClickBulk2);
			BulkButton3 = UnityExtention.FindChild(gameObject, "Button_Bulk_3").GetComponent<UIButton>();
			EventDelegate.Add(BulkButton3.onClick, OnClickBulk3);
			// リストを作る.
			Buttons = new List<UIButton> { StartButton, BulkButton, StartBigButton, StartSmallButton, ShortCutButton, BulkButton1
																	, BulkButton2, BulkButton3};
			// Visibility subsets for SetButtons(int): the default set holds only the big start
			// button, BP 1, 3 or 5 pairs the small start button with its bulk button, and the
			// event set pairs it with the shortcut button.
			defaultButtons = new List<UIButton> { StartBigButton };
			before1Buttons = new List<UIButton> { StartSmallButton, BulkButton1 };
			before3Buttons = new List<UIButton> { StartSmallButton, BulkButton2 };
			before5Buttons = new List<UIButton> { StartSmallButton, BulkButton3 };
			eventButtons = new List<UIButton> { StartSmallButton, ShortCutButton };

			// ボタンの表示設定.
			SetButtons(MonoBehaviourSingleton<ApplicationModel>.Instance.exciteLastSelectBp);
		}

		void Update()
		{

		}

		/// <summary>
		/// Rewinds the card animation without playing it, whereas SetOrderMatchTeam rewinds and
		/// plays.
		/// </summary>
		public void SetStandBy()
		{
			if( TeamObject != null )
			{
				// 最初から再生.
				TeamObject.ResetToBeginning(10);
			}
		}


		/// <summary>
		/// Fills the card for one opponent and stores TeamId, so later cues target this team; if
		/// called before Start has built Buttons, the closing SetButtons(true) does nothing.
		/// </summary>
		public void SetOrderMatchTeam(Param.ExciteMatchOpponentTeamInfo info, int number)
		{
			if( TeamObject != null )
			{
				// 最初から再生して表示.
				TeamObject.ResetToBeginningWithPlay(10);
			}
			this.Number = number;
			NumberLabel.text = GetText(TextId.EXCITE_OPPONENT_WC, new Dictionary<TextWildCard, string> {{ TextWildCard.EXCITE_OPPONENT_NUMBER, number.ToString() } } );
			
			//ボーナス表示.
			GameObject bonusObj = UnityExtention.FindChild(gameObject, "Medal_Plus");
			
			if( bonusObj != null  )
			{
				// The medal badge shows only for a positive extraMedal, but its text is set either
				// way, so extraMedal 0 hides a badge that reads 0.
				NGUITools.SetActive(bonusObj, info.extraMedal > 0 );
				UILabel bonusLabel = bonusObj.GetComponentInChildren<UILabel>();
				bonusLabel.NoLocalize();
				bonusLabel.text = GetText(TextId.EXCITE_GAME_WIN_MEDAL_WARRANTY, new Dictionary<TextWildCard, string> { { TextWildCard.BonusValue, info.extraMedal.ToString() } });;
			}
			
			// 名前表示.
			TeamNameLabel.text = info.teamName;
			UITeamName.SetShiftOwnerInformation( TeamNameLabel.gameObject, info.teamName, info.opponentTeamId, false, 0 );
			// 得点表示.
			TeamPowerLabel.text = info.teamPower.ToString();
			// 参照ID.
			TeamId = info.opponentTeamId;
			// ロゴを作る.
			NGUITools.SetActive(TeamLogoPlace , false );			// 一旦隠す.
			// The logo was hidden first, so without a TeamLogoManager the card shows no logo
			// rather than the previous one.
			if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
			{
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UISprite>(), info.teamLogo);	
				NGUITools.SetActive(TeamLogoPlace , true );				//	再度表示.
			}
			
			// ボタンを有効化.
			SetButtons(true);
		}

		// 演出開始ボタン.
		void StartExciteMatch()
		{
			// ボタンを全て無効化.
			SetButtons(false);

			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// All buttons were disabled first, so a second tap can't post another start cue before
			// the flow moves on.
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.StartExciteMatch).With(TeamId));
		}

		// 演出応援条件確認ボタン.
		void OpenOrderList()
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// Both static panel flags are reset before the cues, so values set elsewhere don't
			// carry into this panel.
			ExciteMatchOrderPanel.NPBTeamFlag = false;
			ExciteMatchOrderPanel.DreamMatchFlag = false;
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.WC_GUIDE_EXCITE_TO_VSEVENT));
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderList).With(TeamId));
		}

		// 一括試合開始ボタン.
		void OnBulk()
		{
			// ボタンを全て無効化.
			SetButtons(false);
			
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// A BP value of 0 goes through SetUseBp before the bulk start is requested for this
			// team.
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SetUseBp).With(0));
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.StartBulkExciteMatch).With(TeamId));
		}

		// 一括応援開始ボタン（BP1使用）押下.
		void OnClickBulk1()
		{
			// ボタンを全て無効化.
			SetButtons(false);

			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// 演出用BP番号とTeamIDをセット.
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectTeamForUseBp).With(TeamId));
			// The team cue goes out before the BP count, with 1 here and 3 and 5 in the next two
			// handlers; buttons stay disabled until ButtonReset or SetOrderMatchTeam.
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(1));
		}

		// 一括応援開始ボタン（BP3使用）押下.
		void OnClickBulk2()
		{
			// ボタンを全て無効化.
			SetButtons(false);

			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// 演出用BP番号とTeamIDをセット.
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectTeamForUseBp).With(TeamId));
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(3));
		}

		// 一括応援開始ボタン（BP5使用）押下.
		void OnClickBulk3()
		{
			// ボタンを全て無効化.
			SetButtons(false);

			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// 演出用BP番号とTeamIDをセット.
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectTeamForUseBp).With(TeamId));
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(5));
		}

		// ショートカットボタン押下.
		void OnClickShortCut()
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			// Each scene worker is looked up on its own; a missing one leaves its value null,
			// which falls through to the fighting scene.
			GekitoJapanSceneManager gekitoJapanManager = null;
			EventGekitoJapanSceneWorker eventGekitoWorker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
			if (eventGekitoWorker != null)
			{
				gekitoJapanManager = eventGekitoWorker.GetSceneManager();
			}

			GetExciteMatchEventInfo.Response eventInfo = null;
			ExciteMatchSceneWorker gekitoWorker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
			if (gekitoWorker != null)
			{
				eventInfo = gekitoWorker.EventInfo;
			}

			// ビクトリーロードコンティニュー.
			if (gekitoJapanManager != null && eventInfo != null && eventInfo.isVictoryRoadContinue == 1)
			{
				object[] args = new object[] {
					GekitoJapanContinueWindow.ContinueWindowType.CoutinueCheck,
					MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
					eventInfo.victoryRoadSC,
					eventInfo.victoryRoadRate,
					true,
					eventInfo.eventInfo.eventId
				};
				gekitoJapanManager.GetWindow(GekitoJapanSceneManager.WindowType.Continue).Open(args);
			}
			// 獲得情報.
			else if (gekitoJapanManager != null && eventInfo != null && eventInfo.isVictoryRoadContinue == 2)
			{
				object[] args = new object[] {
					GekitoJapanContinueWindow.ContinueWindowType.WinAfter,
					0,
					0,
					0.0,
					true,
					eventInfo.eventInfo.eventId
				};
				gekitoJapanManager.GetWindow(GekitoJapanSceneManager.WindowType.Continue).Open(args);
			}
			else
			{
				//試合画面へ遷移.
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenFightingScene));
			}
		}
		
		// ボタンリセット.
		// 一括試合始めるで試合開始シーケンス流れて帰ってきたとき用.
		public void ButtonReset()
		{
			SetButtons(true);
		}

		// ボタンの表示設定.
		// 引数：有効か.
		private void SetButtons(bool enabled)
		{
			// Before Start builds Buttons the list is null, and this returns without touching any
			// button.
			if( Buttons.IsNullOrEmpty() )
			{
				return;
			}
			foreach( UIButton button in Buttons )
			{
				if( button == null )
				{
					continue;
				}
				button.isEnabled = enabled;
			}
		}
		
		// ボタンの表示設定.
		// 引数：選択用チームBP.
		public void SetButtons(int beforeBp)
		{
			List<UIButton> showButtons;
			// Maps the previously selected BP to a visible set: 1, 3 and 5 pick their bulk set, -1
			// the event set, anything else the default; 3, for example, shows StartSmallButton and
			// BulkButton2 and hides every other non-null button.
			switch (beforeBp)
			{
			case 1:
				showButtons = before1Buttons;
				break;
			case 3:
				showButtons = before3Buttons;
				break;
			case 5:
				showButtons = before5Buttons;
				break;
			case -1:
				showButtons = eventButtons;
				break;
			default:
				showButtons = defaultButtons;
				break;
			}
			if (Buttons == null ||	showButtons == null)
			{
				return;
			}
			foreach (UIButton button in Buttons)
			{
				if (button != null)
				{
					// Only visibility changes here; the enabled state is left to SetButtons(bool).
					NGUITools.SetActive(button.gameObject, showButtons.Contains(button));
				}
			}
		}
	}
}
