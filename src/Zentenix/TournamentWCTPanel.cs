/*
 * Runs the top panel of a tournament screen. On open it waits for core data and requests the
 * tournament list from the server. It then picks the entry whose id the previous scene passed in
 * and sets the labels and buttons to match that tournament's status and the team's entry status.
 * Every button click goes to one handler, which plays a sound and either opens a sub-panel or ends
 * the tournament scene. UpdateButton lets outside code change the entry status and redraw the
 * buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// トーナメントトップパネル（WCT）クラス.
	/// </summary>
	public class TournamentWCTPanel : UIElement 
	{
		[SerializeField]
		public ButtonGroup Buttons;
		[SerializeField]
		public PanelGroup Panels;
		[SerializeField]
		public LabelGroup Labels;

		/// <summary>
		/// トーナメント情報リスト
		/// </summary>
		private List<TournamentInfo> tournamentInfoList = null;

		/// <summary>
		/// トーナメント情報
		/// </summary>
		private TournamentInfo tournamentInfo = null;

		/// <summary>
		/// 所属チーム情報
		/// </summary>
		private TeamInfo teamInfo = null;

		/// <summary>
		/// フローを管理しているクラス
		/// </summary>
		private TournamentSceneWorker tournamentScene = null;

		/// <summary>
		/// 前のシーンから渡された対戦表ID
		/// </summary>
		private int tournamentId = -1;

		#region virtual method

		private void Start()
		{
			// All six buttons share OnClickButton, which tells them apart through
			// UIButton.current.
			EventDelegate.Add(this.Buttons.TournamentInfo.onClick, this.OnClickButton);
			EventDelegate.Add(this.Buttons.Entry.onClick, this.OnClickButton);
			EventDelegate.Add(this.Buttons.ReEntry.onClick, this.OnClickButton);
			EventDelegate.Add(this.Buttons.Browse.onClick, this.OnClickButton);
			EventDelegate.Add(this.Buttons.PastWinners.onClick, this.OnClickButton);
			EventDelegate.Add(this.Buttons.GoToMain.onClick, this.OnClickButton);

			this.teamInfo = ApplicationModel.Instance.teamInfo;
			// The GoToMain branch calls this worker to terminate the tournament.
			this.tournamentScene = SceneManager.FindWorker<TournamentSceneWorker>();
		}
			
		private void Update()
		{
			
		}

		/// <summary>
		/// ボタンが押された時に呼ばれます。
		/// </summary>
		public void OnClickButton()
		{
			/// トーナメント概要
			if (UIButton.current == this.Buttons.TournamentInfo && this.tournamentInfo != null)
			{
				SeHandler.Instance.Play(0);

				// Each sub-panel's object is made active before it is opened; the entry, re-entry
				// and log branches keep the same order.
				this.Panels.Outline.gameObject.SetActive(true);
				this.Panels.Outline.Open(this.tournamentInfo);
			}

			/// エントリー
			if (UIButton.current == this.Buttons.Entry)
			{
				SeHandler.Instance.Play(0);

				// Entry is the one branch not gated on tournamentInfo. When no tournament matched,
				// GetTournamentInfo leaves the Entry button shown but disabled.
				this.Panels.Caution.gameObject.SetActive(true);
				((TournamentCautionWindow)this.Panels.Caution).CheckEntry(this.tournamentInfo);
			}
			/// 再エントリー
			if (UIButton.current == this.Buttons.ReEntry && this.tournamentInfo != null)
			{
				SeHandler.Instance.Play(0);

				this.Panels.ReEntry.gameObject.SetActive(true);
				this.Panels.ReEntry.Open(this.tournamentInfo);
			}
			/// チームを見る
			if (UIButton.current == this.Buttons.Browse && this.tournamentInfo != null )
			{
				SeHandler.Instance.Play(0);
				// Browse closes this panel before opening the browse panel; the other branches
				// open over it.
				this.Close(null);

				this.Panels.Browse.Open(this.tournamentInfo);
			}
			/// 歴代優勝者
			if (UIButton.current == this.Buttons.PastWinners) 
			{
				SeHandler.Instance.Play (0);
				this.Panels.Log.gameObject.SetActive(true);
				this.Panels.Log.Open (null);
			}
			/// GoToMain
			if (UIButton.current == this.Buttons.GoToMain) 
			{
				SeHandler.Instance.Play (1);
				Basic.AllowInput = false;
				this.tournamentScene.TerminateTournament ();
			}
		}
			
		/// <summary>
		/// 初期化を行います.
		/// </summary>
		protected override IEnumerator CoOpen(object o)
		{
			// コアが準備完了するまで待つ
			while (!ApplicationCore.dataReady) {
				// Checks dataReady once per frame with no timeout.
				yield return null;
			}

			// トーナメント情報を取得する
			yield return base.StartCoroutine(this.GetTournamentLists());

			// 前シーンから渡された対戦表IDを取得する
			if (o != null)
			{
				// The open argument must be a boxed int or the unboxing cast throws. With a null
				// argument the id stays -1 and is looked up like any other id.
				this.tournamentId = (int)o;
			}

			// 前シーンから渡された対戦表IDに該当するトーナメント情報を探す
			this.tournamentInfo = this.GetTournamentInfo(this.tournamentId);

			// トーナメント情報がある場合は、情報に応じた表示を行う
			if (this.tournamentInfo != null)
			{
				// When nothing matched, GetTournamentInfo has already set the not-held display, so
				// buttons are rebuilt only for a found tournament.
				this.SetButtonState(this.tournamentInfo);
			}

			// tutorial
			TournamentSceneWorker.SetSceneIdToHelpButton (TournamentSceneWorker.TournamentHelpType.Top);

			// Openアニメーションの前にほぼ全てのUI描画を終わらせる
			yield return base.StartCoroutine (base.CoOpen (o));

			TournamentSceneWorker.ShowFirstDescription ();
		}
			
		#endregion

		/// <summary>
		/// 前シーンから渡された対戦表IDに該当するトーナメント情報を探す
		/// </summary>
		private TournamentInfo GetTournamentInfo(int tournamentId)
		{
			// 対戦表情報が取得できている場合
			if (this.tournamentInfoList != null &&  this.tournamentInfoList.Count > 0) 
			{
				// This linear search returns the first entry with the same id. A null or empty
				// list, or no match, falls through to the not-held display, and the method returns
				// null.
				foreach (TournamentInfo info in this.tournamentInfoList)
				{
					// 該当する対戦表を見つけた場合は情報を返す
					if (info.tournamentId == tournamentId)
					{
						return info;
					}
				}
			}

			// 該当する対戦表を見つけられなかった場合は、ボタンとラベルを無効化する
			this.Labels.WCTNumber.text = string.Empty;
			this.Labels.TournamentState.text = this.GetText (TextId.TOURNAMENT_NOT_HELD);

			// Entry stays visible but disabled while Browse, ReEntry and NoEntry are hidden.
			this.Buttons.Entry.gameObject.SetActive (true);
			this.Buttons.Entry.isEnabled = false;
			this.Buttons.TournamentInfo.isEnabled = false;
			this.Buttons.Browse.gameObject.SetActive (false);
			this.Buttons.ReEntry.gameObject.SetActive (false);
			this.Buttons.NoEntry.SetActive (false);

			return null;
		}

		/// <summary>
		/// 現在開催中のトーナメント情報を取得する（空要素があり）
		/// </summary>
		private IEnumerator GetTournamentLists()
		{
			// 送受信データ設定
			GetTournamentList service = new GetTournamentList ();
			service.request.listType = 0;
			// 対戦表一覧取得処理
			ProtocolManager.RequestUsual (service, (GetTournamentList s) =>
			{
				// On a nonzero status the list field keeps its previous value, which is null on
				// first open. GetTournamentInfo then takes the not-held path.
				var res = service.response;
				// 取得成功時
				if (res.status == 0)
				{
					this.tournamentInfoList = res.tournamentInfoList;
				}
			});

			// Yielding on WaitTask keeps CoOpen from reading the list until this wait ends.
			yield return WaitTask (service);
		}

		/// <summary>
		/// 対戦表情報からボタンの配置状態を決める
		/// </summary>
		private void SetButtonState(TournamentInfo info)
		{
			// 対戦表情報をシーンにセット
			TournamentSceneWorker.currentTournamentInfo = info;

			// 対戦表番号
			this.Labels.WCTNumber.text = this.GetText (
				TextId.TOURNAMENT_WCT_TITLE, 
				new Dictionary<TextWildCard, string> () {
					{ TextWildCard.TOURNAMENT_WCT_NUMBER, info.number.ToString () }
				}
			);

			// Every button is first re-enabled and then hidden, so each status case below starts
			// from the same state and only shows or disables what it needs. This is why
			// UpdateButton can call the method again with no leftovers from the previous status.
			this.Buttons.Entry.isEnabled = true;
			this.Buttons.Browse.isEnabled = true;
			this.Buttons.TournamentInfo.isEnabled = true;

			// 全ボタン非アクティブ化
			this.Buttons.Entry.gameObject.SetActive (false);
			this.Buttons.ReEntry.gameObject.SetActive (false);
			this.Buttons.Browse.gameObject.SetActive (false);
			this.Buttons.NoEntry.SetActive (false);

			// A status value with no case leaves all buttons hidden and the state label unchanged.
			switch ((CommonDefine.TournamentStatus)info.tournamentStatus)
			{
				// エントリー開始前
			case CommonDefine.TournamentStatus.BeforeEntry:

				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_SCHEDULED,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.START_DATE, info.entryStartDate },
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);
				// Before entry opens, any entry status gives one greyed Entry button and the
				// scheduled dates.
				this.Buttons.Entry.gameObject.SetActive (true);	
				this.Buttons.Entry.isEnabled = false;
				break;

				// エントリー中
			case CommonDefine.TournamentStatus.Entry:

				// 未エントリーの場合
				if (info.entryStatus == 0) 
				{
					// entryStatus 0 shows Entry; any other value shows ReEntry instead.
					this.Labels.TournamentState.text = this.GetText (
						TextId.TOURNAMENT_WCT_ENTRY_NOW,
						new Dictionary<TextWildCard, string> () {
							{ TextWildCard.END_DATE, info.entryEndDate }
						}
					);
					this.Buttons.Entry.gameObject.SetActive (true);
				} 
				// エントリー済みの場合
				else
				{
					this.Labels.TournamentState.text = this.GetText (
						TextId.TOURNAMENT_WCT_ENTRY_ENDED,
						new Dictionary<TextWildCard, string> () {
							{ TextWildCard.END_DATE, info.entryEndDate }
						}
					);
					this.Buttons.ReEntry.gameObject.SetActive(true);
				}
				break;

				// 本戦開始前
			case CommonDefine.TournamentStatus.BeforeQualifying:
               //本戦が開始しているかどうか。
                if (string.IsNullOrEmpty(info.commonStartDate))
                {
                    // An empty commonStartDate selects the match-making text; otherwise that date
                    // fills the entry-ended text.
                    this.Labels.TournamentState.text = this.GetText(TextId.TOURNAMENT_MAKE_MATCH_WCT);
                }
                else {
                    this.Labels.TournamentState.text = this.GetText(
                        TextId.TOURNAMENT_WCT_ENTRY_END,
                        new Dictionary<TextWildCard, string>() {
							{ TextWildCard.START_DATE, info.commonStartDate }
						    }
				        );
                }
				this.Buttons.NoEntry.SetActive (true);

				// Only entryStatus 1 gets the registered text; 0 and any other value get the
				// no-entry text.
				UILabel label = this.Buttons.NoEntry.FindChild ("Label", true).GetComponent<UILabel> ();
				if (label != null)
				{
					if (info.entryStatus == 1) 
					{
						label.text = this.GetText (TextId.TOURNAMENT_REGISTERED);
					} 
					else
					{
						label.text = this.GetText (TextId.TOURNAMENT_NO_ENTRY);
					}
				}
				break;

				// 本戦1回戦
			case CommonDefine.TournamentStatus.Qualifying1:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_QUALIFYING_NOW,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.START_DATE, info.commonStartDate },
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				// From Qualifying1 through Qualifying2, a team with entryStatus 0 sees Browse
				// disabled. From Qualifying2Result onward, Browse stays enabled whatever the entry
				// status.
				this.Buttons.Browse.gameObject.SetActive(true);

				// エントリーしていないチームは参加できない
				if (info.entryStatus == 0)
				{
					this.Buttons.Browse.isEnabled = false;
				}
				break;

				// 1回戦評価
			case CommonDefine.TournamentStatus.Qualifying1Result:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_QUALIFYING_RESULT,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.START_DATE, info.commonStartDate },
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				this.Buttons.Browse.gameObject.SetActive(true);

				// エントリーしていないチームは参加できない
				if (info.entryStatus == 0)
				{
					this.Buttons.Browse.isEnabled = false;
				}
				break;

				// 本選1回戦
			case CommonDefine.TournamentStatus.Qualifying2:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_FINAL_NOW,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.START_DATE, info.commonStartDate },
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				this.Buttons.Browse.gameObject.SetActive(true);

				// エントリーしていないチームは参加できない
				if (info.entryStatus == 0)
				{
					this.Buttons.Browse.isEnabled = false;
				}
				break;

				// 2回戦評価
			case CommonDefine.TournamentStatus.Qualifying2Result:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_FINAL_RESULT,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.START_DATE, info.commonStartDate },
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				this.Buttons.Browse.gameObject.SetActive(true);
				break;

				// 本選2回戦
			case CommonDefine.TournamentStatus.QualifyingFinal:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_FINALGAME_NOW,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.START_DATE, info.commonStartDate },
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				this.Buttons.Browse.gameObject.SetActive(true);
				break;

				// 本選2回戦評価後、本戦終了前
			case CommonDefine.TournamentStatus.AfterQualifying:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_RESULT_NOW,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				this.Buttons.Browse.gameObject.SetActive(true);
				break;

				// 本戦終了後、トーナメント終了前
			case CommonDefine.TournamentStatus.AfterQualifyingResult:
				this.Labels.TournamentState.text = this.GetText (
					TextId.TOURNAMENT_WCT_RESULT_CONFIRM,
					new Dictionary<TextWildCard, string> () {
						{ TextWildCard.END_DATE, info.resultEndDate }
					}
				);

				this.Buttons.Browse.gameObject.SetActive(true);
				break;

				// 大会保留中
			case CommonDefine.TournamentStatus.Standby:
				// Standby uses the scheduled text without date wildcards and shows Browse
				// disabled.
				this.Labels.TournamentState.text = this.GetText (TextId.TOURNAMENT_WCT_SCHEDULED);
				this.Buttons.Browse.gameObject.SetActive (true);
				this.Buttons.Browse.isEnabled = false;
				break;
			}
		}

		/// <summary>
		/// 引数で渡されたトーナメント状態に合わせ、画面表示を書き換えます
		/// </summary>
		/// <param name="tournamentId">大会ID</param>
		/// <param name="status">大会ステータス</param>
		public void UpdateButton(int tournamentId, int status)
		{
			// tournamentInfo must already be set, since it is dereferenced before the id test. A
			// different id is ignored.
			if (this.tournamentInfo.tournamentId == tournamentId) 
			{
				// The new status is written into the cached info, so later clicks pass it on to
				// the sub-panels.
				this.tournamentInfo.entryStatus = status;
				this.SetButtonState (this.tournamentInfo);
			}
		}

		/// <summary>
		/// ボタンのクラス
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton TournamentInfo;
			public UIButton Entry;
			public UIButton ReEntry;
			/// <summary>
			/// NoEntry is a plain GameObject, not a button; SetButtonState fills in its child
			/// Label.
			/// </summary>
			public GameObject NoEntry;
			public UIButton Browse;
			public UIButton PastWinners;
			public UIButton GoToMain;
		}

		/// <summary>
		/// パネルのクラス
		/// </summary>
		[System.Serializable]
		public class PanelGroup
		{
			public UIElement Browse;
			public UIElement Outline;
			public UIElement ReEntry;
			public UIElement Log;
			public UIElement Caution;
		}

		/// <summary>
		/// ラベルのクラス
		/// </summary>
		[System.Serializable]
		public class LabelGroup
		{
			/// <summary>
			/// トーナメント番号
			/// </summary>
			public UILabel WCTNumber;

			/// <summary>
			/// トーナメント開催状況
			/// </summary>
			public UILabel TournamentState;
		}
	}
}
