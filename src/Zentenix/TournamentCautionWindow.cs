/*
 * Shows a tournament entry caution dialog and routes the player onward depending on which problem
 * or confirmation it represents. CheckEntry runs the entry checks in a fixed order and either
 * opens the dialog with the first failing ErrorType or goes straight to the organization scene.
 * Opening waits for application data, then SetCautionData stores the type, hides every button and
 * condition label, and re-enables only those the type needs, filling condition rows through
 * SetOwnerStateCaution or setNotLineupWindowData. OnClickButton later reads the stored type to
 * decide whether to change scene or open organization before closing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;

namespace Zentenix {
	/// <summary>
	/// Dialog component whose buttons and labels are wired in the inspector through ButtonGroup and
	/// LabelGroup; BackGround is shown only for the two condition-list layouts.
	/// </summary>
	public class TournamentCautionWindow : UIElement
	{
		/// <summary>
		/// ダイアログボタン.
		/// </summary>
		[Serializable]
		public class ButtonGroup
		{
			/// <summary>
			/// Single-button layout used for plain error messages; OC_OK and OC_Cancel form the
			/// two-button layout used for confirmations.
			/// </summary>
			public UIButton OK;
			public UIButton OC_OK;
			public UIButton OC_Cancel;
		}
		/// <summary>
		/// ダイアログテキスト.
		/// </summary>
		[Serializable]
		public class LabelGroup
		{
			public UILabel Header_Title;
			public UILabel Window_Explantory;
			public UILabel Conditions_Cost;
			public UILabel Conditions_Legend;
			public UILabel Conditions_Original;
			public UILabel Conditions_League;
			public UILabel Conditions_OwnerLevel;
			public UILabel Conditions_Class;
			public UILabel Conditions_Caution;
		}

		[SerializeField]
		private GameObject BackGround;

		public ButtonGroup Buttons;
		public LabelGroup Labels;

		/// <summary>
		/// None is -1, so the remaining values count up from 0 in declaration order; CoOpen casts
		/// its open argument directly to this type, so callers must pass an ErrorType.
		/// </summary>
		public enum ErrorType
		{
			None = -1,
			NotEntry,					// 期間外のエントリー状態
			NotConditions,			// 参加条件を満たしていない
			Duplicates,					// 既に参加大会のスケジュールが被っている
			NotLineup,					// 表示されている条件のいづれかに違反している
			ReEntry,					// 再エントリー確認
			CancelEntry,				// エントリー取消確認
			RunEntry,					// エントリー実行確認
			NotOrder,					// エントリー実行失敗
			NotSetting,					// エントリーオーダーが未設定状態
			Entry,						// エントリー時間終了
			NotPlayreData,				// OCF閲覧の未提供元
			NotTournament,				// 大会未開催
			NotTournamentEntry,			// 大会閲覧の未参加
			LeakTournament,				// 大会閲覧の未中止、抽選対象外
			NotFoundTournament,			// ファイルが存在しない
		}
		/// <summary>
		/// Written only by SetCautionData and read by OnClickButton, so the button outcome always
		/// matches the layout last opened.
		/// </summary>
		private ErrorType	errorType = ErrorType.None;

		// Use this for initialization
		void Start () 
		{
			// All three buttons share one handler, which tells them apart through
			// UIButton.current.
			EventDelegate.Add(Buttons.OK.onClick		, OnClickButton);
			EventDelegate.Add(Buttons.OC_OK.onClick		, OnClickButton);
			EventDelegate.Add(Buttons.OC_Cancel.onClick	, OnClickButton);
		}

		public override void OnDestroy()
		{
			BackGround = null;

			base.OnDestroy();
		}
		// Update is called once per frame
		void Update ()
		{	
		}

		/// <summary>
		/// The argument must be a boxed ErrorType or the cast below throws; text is set only after
		/// data is ready because the lookups read shared tournament, team and user state.
		/// </summary>
		protected override IEnumerator CoOpen(object o)
		{
			// アプリケーションの準備が出来るまで待つ.
			while( !ApplicationCore.dataReady ) 
			{
				yield return null;
			}

			// ダイアログ内テキスト設定.
			SetCautionData((ErrorType)o);

			yield return StartCoroutine(base.CoOpen(o));
		}

		/// <summary>
		/// ボタンが押されたら呼びます.
		/// </summary>
		public void OnClickButton()
		{
			// OK and OC_OK are treated alike: both play sound 0, act on errorType and then close.
			if(UIButton.current == Buttons.OK
				|| UIButton.current == Buttons.OC_OK)
			{
				SeHandler.Instance.Play(0);

				// Types with an empty case here only close the dialog; the cases below either
				// leave to the top scene or open organization.
				switch (errorType)
				{
				case ErrorType.NotConditions:				// 参加条件を満たしていない
					break;
				case ErrorType.Duplicates:					// 既に参加大会のスケジュールが被っている
					break;
				case ErrorType.NotOrder:					// エントリー実行失敗
					break;
				case ErrorType.NotSetting:					// エントリーオーダーが未設定状態
					break;
				case ErrorType.NotPlayreData:				// OCF閲覧の未提供元
					break;
				case ErrorType.NotTournamentEntry:			// 大会閲覧の未参加
					break;
				case ErrorType.LeakTournament:				// 大会閲覧の未中止、抽選対象外
					break;
				case ErrorType.NotFoundTournament:			// ファイルが存在しない
					break;

				case ErrorType.NotEntry:					// 期間外のエントリー状態
					// エントリー画面を閉じる.
					SceneManager.ChangeScene(ScenePattern.Top);
					break;
				// Entry behaves exactly like NotEntry: the entry flow is abandoned by returning to
				// the top scene.
				case ErrorType.Entry:						// エントリー時間終了
					// エントリー画面を閉じる.
					SceneManager.ChangeScene(ScenePattern.Top);
					break;

				// A lineup that breaks the shown conditions sends the player to organization so
				// the order can be rebuilt; nothing happens if no TournamentSceneWorker is found.
				case ErrorType.NotLineup:					// 表示されている条件のいづれかに違反している
					// オーダー編成が行えないため、組織に戻る.
					TournamentSceneWorker worker = SceneManager.FindWorker<TournamentSceneWorker>();
					if(worker != null) worker.AddOrganizationScene();
					break;

				case ErrorType.ReEntry:						// 再エントリー確認
					// オーダー作成へ.
					TournamentSceneWorker worker2 = SceneManager.FindWorker<TournamentSceneWorker>();
					if(worker2 != null) worker2.AddOrganizationScene();
					break;

				case ErrorType.CancelEntry:					// エントリー取消確認
					break;

				case ErrorType.RunEntry:					// エントリー実行確認
					break;

				case ErrorType.NotTournament:				// 大会未開催
					break;
				}
				// Close runs after any scene change or organization request issued above.
				Close();
			}
			else if(UIButton.current == Buttons.OC_Cancel)
			{
				// Cancel plays sound 1 and only closes; none of the listed types take further
				// action on cancel.
				SeHandler.Instance.Play(1);

				switch (errorType)
				{
				case ErrorType.NotLineup:					// 表示されている条件のいづれかに違反している
					break;

				case ErrorType.ReEntry:						// 再エントリー確認
					break;

				case ErrorType.CancelEntry:					// エントリー取消確認
					break;

				case ErrorType.RunEntry:					// エントリー実行確認
					break;
				}
				Close();
			}
		}

		/// <summary>
		/// 文言を設定.
		/// </summary>
		/// <param name="type">Type.</param>
		void SetCautionData(ErrorType type)
		{
			// Stored first so that OnClickButton sees the same type the layout is built from.
			errorType = type;

			// ボタン出力設定.
			Buttons.OK			.gameObject.SetActive(false);
			Buttons.OC_OK		.gameObject.SetActive(false);
			Buttons.OC_Cancel	.gameObject.SetActive(false);
			BackGround			.SetActive(false);

			// テキストラベル出力設定.
			Labels.Window_Explantory		.gameObject.SetActive(false);
			Labels.Conditions_Caution		.gameObject.SetActive(false);
			Labels.Conditions_Legend		.gameObject.SetActive(false);
			Labels.Conditions_Original		.gameObject.SetActive(false);
			Labels.Conditions_Cost			.gameObject.SetActive(false);
			Labels.Conditions_League		.gameObject.SetActive(false);
			Labels.Conditions_OwnerLevel	.gameObject.SetActive(false);
			Labels.Conditions_Class			.gameObject.SetActive(false);

			// Header_Title is never hidden, only retitled per case; most types reuse the generic
			// error title, ReEntry uses the registered title.
			switch (type)
			{
			case ErrorType.NotEntry:					// 期間外のエントリー状態
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ERROR_ENTRY_TIME_PAST);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			// Shows the owner-condition list: the caution line plus two rows that
			// SetOwnerStateCaution fills or hides again.
			case ErrorType.NotConditions:				// 参加条件を満たしていない
				// テキストラベル出力設定.
				Labels.Conditions_Caution		.gameObject.SetActive(true);
				BackGround						.SetActive(true);
				Labels.Conditions_OwnerLevel	.gameObject.SetActive(true);
				Labels.Conditions_Class			.gameObject.SetActive(true);

				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Conditions_Caution.text = GetText(TextId.TOURNAMENT_ERROR_TEAM_CONDITIONS);
				// 所持者条件文言を設定.
				SetOwnerStateCaution();

				// ボタン出力設定.
				Buttons.OK.gameObject.SetActive(true);
				break;
			case ErrorType.Duplicates:					// 既に参加大会のスケジュールが被っている
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_IMPOSSIBLE);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.ReEntry:						// 再エントリー確認
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_REGISTERED);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_RE);
				// ボタン出力設定.
				Buttons.OC_OK		.gameObject.SetActive(true);
				Buttons.OC_Cancel	.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			// Shows the lineup-condition list with four rows filled by setNotLineupWindowData and
			// offers OK/Cancel, where OK leads to organization.
			case ErrorType.NotLineup:					// 表示されている条件のいづれかに違反している
				// テキストラベル出力設定.
				Labels.Conditions_Caution		.gameObject.SetActive(true);
				BackGround						.SetActive(true);
				Labels.Conditions_Legend		.gameObject.SetActive(true);
				Labels.Conditions_Original		.gameObject.SetActive(true);
				Labels.Conditions_Cost			.gameObject.SetActive(true);
				Labels.Conditions_League		.gameObject.SetActive(true);

				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Conditions_Caution.text = GetText(TextId.TOURNAMENT_ENTRY_PLAYER_NONE);
				// 編成不備文言を設定.
				setNotLineupWindowData();

				// ボタン出力設定.
				Buttons.OC_OK		.gameObject.SetActive(true);
				Buttons.OC_Cancel	.gameObject.SetActive(true);
				break;
			// CancelEntry and RunEntry are confirmations with OK/Cancel, but OnClickButton only
			// closes the dialog for them.
			case ErrorType.CancelEntry:					// エントリー取消確認
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_NOT_END);
				// ボタン出力設定.
				Buttons.OC_OK.gameObject.SetActive(true);
				Buttons.OC_Cancel.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.NotOrder:					// エントリー実行失敗
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_ORDER_OVERLIMIT);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.NotSetting:					// エントリーオーダーが未設定状態
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_ORDER_UNSET);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.RunEntry:					// エントリー実行確認
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_RUN);
				// ボタン出力設定.
				Buttons.OC_OK.gameObject.SetActive(true);
				Buttons.OC_Cancel.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.Entry:						// エントリー時間終了
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_FINISH);
				// ボタン出力設定.
				Buttons.OK.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory.gameObject.SetActive(true);
				break;
			case ErrorType.NotPlayreData:				// OCF閲覧の未提供元
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_TEAM_BROWSE_ERORR);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.NotTournament:				// 大会未開催
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_BROWSE_ERROR_FINISH);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.NotTournamentEntry:			// 大会閲覧の未参加
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_BROWSE_ERROR_NOTENTRY);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.LeakTournament:				// 大会閲覧の未中止、抽選対象外
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_BROWSE_ERROR_NOTLOTTERY);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			case ErrorType.NotFoundTournament:			// ファイルが存在しない
				Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ERROR);
				Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ERROR_NOTFOUND);
				// ボタン出力設定.
				Buttons.OK			.gameObject.SetActive(true);
				// テキストラベル出力設定.
				Labels.Window_Explantory		.gameObject.SetActive(true);
				break;
			}
		}

		/// <summary>
		/// 大会に参加出来ないエラーをチェック.
		/// <param name="info">大会情報.</param>
		/// </summary>
		public void CheckEntry(ProtocolService.Param.TournamentInfo info)
		{
			// エントリー状態じゃない場合.
			if(info.tournamentStatus != 2)
			{
				Open(ErrorType.NotEntry);
				return;
			}

			// 条件を満たしていない場合.
			if(TournamentSceneWorker.IsOverLimitUserStatus()
				|| (info.isReEntry == 0 && info.requiredTicketNum > 0 && info.ticketNum < info.requiredTicketNum)
			)
			{
				Open(ErrorType.NotConditions);
				return;
			}

			// 重複すだ大会グループに参加している場合.
			if(info.entryStatus != 1 && CheckDuplicate())
			{
				Open(ErrorType.Duplicates);
				return;
			}

			// 再エントリー.
			if(info.entryStatus == 1)
			{
				Open(ErrorType.ReEntry);
				return;
			}

			// 条件に反してる項目.
			if(info.costCanClear == 0
					|| info.legendCanClear == 0
					|| info.originalPlayerCanClear == 0
					|| info.leagueRestrictionCanClear == 0
					|| info.normalCanClear == 0
					|| info.teamCanClear == 0
					|| info.overAgeCanClear == 0
					|| info.underAgeCanClear == 0
					|| info.foreignCanClear == 0
					|| info.teamNumberCanClear == 0
			)
			{
				Open(ErrorType.NotLineup);
				return;
			}

			// All checks passed, so organization is opened directly without showing the dialog.
			TournamentSceneWorker worker = SceneManager.FindWorker<TournamentSceneWorker>();
			if(worker != null) worker.AddOrganizationScene();
		}

		/// <summary>
		/// 複数同時参加制限.
		/// </summary>
		public bool CheckDuplicate()
		{
			// With a null list there is nothing to compare against and the result is false.
			if(TournamentSceneWorker.currentTournamentInfoList != null)
			{
				// エントリー中の大会から大会グループのみを抜き取る.
				List<int> groupList = new List<int>();
				foreach (ProtocolService.Param.TournamentInfo item in TournamentSceneWorker.currentTournamentInfoList)
				{
					// Only tournaments with entryStatus 1 and a non-zero group are collected, so
					// group 0 never counts as an overlap.
					if(item.entryStatus == 1
						&& item.tournamentGroup != 0
					)
					{
						groupList.Add(item.tournamentGroup);
						continue;
					}
				}

				foreach (int groupId in groupList)
				{
					// True when the current tournament shares a group with any collected entry;
					// duplicate group ids in the list are harmless.
					if(TournamentSceneWorker.currentTournamentInfo.tournamentGroup == groupId)
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// 所持者条件の文言をセット.
		/// </summary>
		void SetOwnerStateCaution()
		{
			ProtocolService.Param.TournamentInfo info = TournamentSceneWorker.currentTournamentInfo;
			ProtocolService.Param.TeamInfo team = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;
			ProtocolService.Param.UserInfo user = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;

			bool isLevelLimit = false;
			bool isClassLimit = false;
			bool isTicketLimit = false;

			// Two labels share three possible conditions (level, class, ticket); each label takes
			// the first condition not yet shown, so with level and class both set the ticket row
			// has no label left.
			List<UILabel> labelList = new List<UILabel>()
			{
				Labels.Conditions_OwnerLevel,
				Labels.Conditions_Class
			};
			foreach (UILabel item in labelList)
			{
				// Each label starts empty and hidden, so a label with no remaining condition stays
				// hidden.
				item.text = string.Empty;

				item.gameObject.SetActive(false);

				// A level range counts as set when either bound is non-zero.
				if(info.levelFrom != 0 || info.levelTo != 0)
				{
					if (!isLevelLimit)
					{
						item.gameObject.SetActive(true);
						item.text = this.GetText(TextId.TOURNAMENT_OWNERLIMIT,
                              new Dictionary<TextWildCard, string>(){ {TextWildCard.LevelDescript, TournamentSceneWorker.GetOwnerLevelLimitText(info)} }
                                                 );
						// The clear mark is set from the inverse of the over-limit check, so true
						// means the owner meets the level range.
						TournamentSceneWorker.SetLimitClearText(item.gameObject, !TournamentSceneWorker.IsOverLimitOwnerLevel(info));
						isLevelLimit = true;
						// continue moves on to the next label so one label never receives two
						// conditions.
						continue;
					}
				}
				if(info.classFrom != 0 || info.classTo != 0)
				{
					if (!isClassLimit)
					{
						item.gameObject.SetActive(true);
						item.text = this.GetText(TextId.TOURNAMENT_CLASSLIMIT,
                              new Dictionary<TextWildCard, string>(){ {TextWildCard.ClassDescript, TournamentSceneWorker.GetClassLimitText(info)} }
                                              );
						TournamentSceneWorker.SetLimitClearText(item.gameObject, !TournamentSceneWorker.IsOverLimitClass(info));
						isClassLimit = true;
						continue;
					}
				}
				if(info.requiredTicketNum != 0)
				{
					if (!isTicketLimit)
					{
						item.gameObject.SetActive(true);
						item.text = this.GetText(TextId.TOURNAMENT_ENTRY_ITEM,
                               new Dictionary<TextWildCard, string>(){
							{ TextWildCard.ItemName, 	MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName(Zentenix.Define.CommonDefine.PresentType.Item, info.ticketId, 0) },
							{ TextWildCard.ItemNum, 	info.requiredTicketNum.ToString() }
						}
						);
						// Cleared when the held count reaches the required count; for example 2
						// held of 2 required is cleared.
						TournamentSceneWorker.SetLimitClearText(item.gameObject, info.requiredTicketNum <= info.ticketNum);
						isTicketLimit = true;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// 編成不備の文言をセット.
		/// </summary>
		void setNotLineupWindowData()
		{
			ProtocolService.Param.TournamentInfo info = TournamentSceneWorker.currentTournamentInfo;

			bool isCost = false;
			bool isLegend = false;
			bool isOriginalCard = false;
			bool isLeagueLimit = false;
			bool isOverAge = false;
			bool isUnderAge = false;
			bool isForeign = false;
			bool isTeamNumberLimit = false;
			bool isNormal = false;
			bool isTeam = false;

			// The four labels are filled in list order with whichever conditions apply, so a
			// label's name does not decide which condition it shows.
			List<UILabel> labelList = new List<UILabel>() 
			{
				Labels.Conditions_Cost
				, Labels.Conditions_Legend
				, Labels.Conditions_Original
				, Labels.Conditions_League
			};
			// SetCautionData calls this after assigning its own caution text, so this assignment
			// is the one that remains visible.
			Labels.Conditions_Caution.text = GetText(TextId.TOURNAMENT_ENTRY_ORDER_OVERLIMIT);

			foreach (UILabel item in labelList)
			{
				item.text = string.Empty;

				item.gameObject.SetActive(false);

				// Cost and league ranges treat 0 as unset, while the remaining ranges treat -1 as
				// unset.
				if(info.costTo != 0 || info.costFrom != 0)
				{
					if (!isCost)
					{
						item.gameObject.SetActive(true);
						item.text = TournamentSceneWorker.GetCostLimitText(info);
						TournamentSceneWorker.SetLimitClearText(item.gameObject, info.costCanClear != 0);
						isCost = true;
						continue;
					}
				}
				// The league row is tried before the else chain; once it has been shown, later
				// labels go through the else chain.
				if(info.leagueRestriction != 0 && !isLeagueLimit)
				{
					item.gameObject.SetActive(true);
					item.text = TournamentSceneWorker.GetLeagueLimitText(info);
					TournamentSceneWorker.SetLimitClearText(item.gameObject, info.leagueRestrictionCanClear != 0);
					isLeagueLimit = true;
					continue;
				}
				else
				{
					// Trace with cost, legend and overAge set and league 0: the first label gets
					// cost, the second legend, the third overAge, and the fourth stays hidden.
					if(info.legendFrom != -1 || info.legendTo != -1)
					{
						if (!isLegend)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetLegendLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.legendCanClear != 0);
							isLegend = true;
							continue;
						}
					}
					if(info.originalPlayerFrom != -1 || info.originalPlayerTo != -1)
					{
						if (!isOriginalCard)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetOriginalLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.originalPlayerCanClear != 0);
							isOriginalCard = true;
							continue;
						}
					}
					// The chain is tried in fixed order: legend, original, team, overAge,
					// underAge, foreign, normal, team number; with four labels, conditions late in
					// the chain may get no label.
					if(info.teamFrom != -1 || info.teamTo != -1)
					{
						if (!isTeam)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetTeamLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.teamCanClear != 0);
							isTeam = true;
							continue;
						}
					}
					if(info.overAgeFrom != -1 || info.overAgeTo != -1)
					{
						if (!isOverAge)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetOverAgeLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.overAgeCanClear != 0);
							isOverAge = true;
							continue;
						}
					}
					if(info.underAgeFrom != -1 || info.underAgeTo != -1)
					{
						if (!isUnderAge)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetUnderAgeLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.underAgeCanClear != 0);
							isUnderAge = true;
							continue;
						}
					}
					if(info.foreignFrom != -1 || info.foreignTo != -1)
					{
						if (!isForeign)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetForeignLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.foreignCanClear != 0);
							isForeign = true;
							continue;
						}
					}
					if(info.normalFrom != -1 || info.normalTo != -1)
					{
						if (!isNormal)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetNormalLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.normalCanClear != 0);
							isNormal = true;
							continue;
						}
					}
					// Unlike the ranges above, the team-number limit counts as set only when
					// positive.
					if(info.teamNumberLimit > 0)
					{
						if (!isTeamNumberLimit)
						{
							item.gameObject.SetActive(true);
							item.text = TournamentSceneWorker.GetTeamNumberLimitText(info);
							TournamentSceneWorker.SetLimitClearText(item.gameObject, info.teamNumberCanClear != 0);
							isTeamNumberLimit = true;
							continue;
						}
					}
				}
			}
		}
	}
}
