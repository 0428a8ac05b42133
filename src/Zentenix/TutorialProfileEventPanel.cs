/*
 * Runs the tutorial profile screen, where the owner name, team name and emblem are each pre-filled
 * at random and can be re-rolled. Action receives the chosen TeamNo, creates the two input-field
 * wrappers once, fills them and the emblem, and routes all four buttons to OnClickButton. Decide
 * runs CoDecide. For a blank name, CoDecide posts an ErrorProfile cue, which comes back through
 * the Tutorial cue stream and opens ErrorDialog. Otherwise it opens ConfirmDialog, waits for the
 * answer and posts DecideProfile on OK. Update advances the input fields each frame.
 */
namespace Zentenix
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Define;
	using Define.Player;

	/// <summary>
	/// チュートリアルプロフィール設定パネル
	/// </summary>
	public class TutorialProfileEventPanel : EventPanel, ICueReceiverBase, ICueReceiver<TutorialCue>
	{

		/// <summary>
		/// ウィジェットグループ.
		/// </summary>
		[Serializable]
		public class WidgetsGroup
		{
			/// <summary> ウィジェット：オーナー名拡張入力フィールド. </summary>
			public GameObject OwnerName;
			/// <summary> ウィジェット：チーム名拡張入力フィールド. </summary>
			public GameObject TeamName;
			/// <summary> ウィジェット：エンブレムホルダ. </summary>
			public UIWidget LogoHolder;
		}
		public WidgetsGroup Widgets;

		/// <summary>
		/// ボタングループ.
		/// </summary>
		[Serializable]
		public class ButtonGroup
		{
			/// <summary> ボタン：オーナー名変更. </summary>
			public UIButton RandomOwner;
			/// <summary> ボタン：チーム名変更. </summary>
			public UIButton RandomTeam;
			/// <summary> ボタン：エンブレム変更. </summary>
			public UIButton RandomLogo;
			/// <summary> ボタン：入力完了. </summary>
			public UIButton Decide;
		}
		public ButtonGroup Buttons;

		public TutorialConfirmDialog ConfirmDialog;
		public UIAlertDialogElementHelper ErrorDialog;

		// Cue受取用.
		Cue.CallBackTable<TutorialCue> callBackTable;

		// 表示用テーブル.
		private List<UIButton> TeamLogoButton = new List<UIButton>();
		/// <summary>
		/// Preset id returned by TeamLogoManager.CreateTeamLogo, or 0 when no emblem could be
		/// chosen.
		/// </summary>
		private int selectedLogo = 0;
		/// <summary>
		/// Logo and color ids of the current emblem, which keep a re-roll from picking the same
		/// pair; -1 before the first pick.
		/// </summary>
		private int selectedTeamLogoId = -1;
		private int selectedColorId = -1;

		/// <summary>
		/// 拡張入力フィールド.
		/// </summary>
		private AppUIInput inputOwnerName = null;
		private AppUIInput inputTeamName = null;

		/// <summary>
		/// 選択している派閥.
		/// </summary>
		private TeamNo fanTeam = TeamNo.NPB001;

		/// <summary>
		/// 出身地リスト.
		/// </summary>
		private readonly Dictionary<TeamNo, CommonDefine.HometownType> npbHometownTypes = new Dictionary<TeamNo, CommonDefine.HometownType> {
			{ TeamNo.NPB001, CommonDefine.HometownType.NHT010 },
			{ TeamNo.NPB002, CommonDefine.HometownType.NHT039 },
			{ TeamNo.NPB003, CommonDefine.HometownType.NHT000 },
			{ TeamNo.NPB004, CommonDefine.HometownType.NHT011 },
			{ TeamNo.NPB005, CommonDefine.HometownType.NHT026 },
			{ TeamNo.NPB006, CommonDefine.HometownType.NHT003 },
			{ TeamNo.NPB007, CommonDefine.HometownType.NHT022 },
			{ TeamNo.NPB008, CommonDefine.HometownType.NHT012 },
			{ TeamNo.NPB009, CommonDefine.HometownType.NHT012 },
			{ TeamNo.NPB010, CommonDefine.HometownType.NHT027 },
			{ TeamNo.NPB011, CommonDefine.HometownType.NHT033 },
			{ TeamNo.NPB012, CommonDefine.HometownType.NHT013 }
		};


		void Start()
		{
			AddCueReceiver(Cue.Stream.Tutorial, this);
		}

		void Update()
		{
			// The input wrappers need this per-frame tick; they stay null until the first Action
			// call.
			if (inputOwnerName != null) inputOwnerName.Update(Yto3Time.deltaTime);
			if (inputTeamName != null) inputTeamName.Update(Yto3Time.deltaTime);
		}

		void OnDestroy()
		{
			// Unsubscribes from the cue stream joined in Start.
			RemoveCueReceiver(this);
		}

		public void OnReceivedCue(TutorialCue cue)
		{
			// The handler table is built on first use, and only ErrorProfile has a handler.
			callBackTable = callBackTable ?? 	new Cue.CallBackTable<TutorialCue> {
				{ TutorialCue.Id.ErrorProfile, OnReceivedCue_ErrorProfile },
			};

			callBackTable.Execute(cue);
		}


		private void OnReceivedCue_ErrorProfile(TutorialCue cue)
		{
			// An ErrorProfile cue carries the message text as its parameter, as posted by
			// CoDecide.
			string message = (string)cue.parameter;
			ErrorDialog.BasicUI.Message.text = message;
			ErrorDialog.Open();
			ErrorDialog.OnOK = () => { ErrorDialog.Close(); };
		}

		/// <summary>
		/// obj must be a TeamNo that has an entry in npbHometownTypes, because RandomTeamName looks
		/// the team up there.
		/// </summary>
		public override void Action(object obj)
		{
			base.Action(obj);

			// チーム選択情報を保持する.
			fanTeam = (TeamNo)obj; // 選択している派閥.

			// The wrappers are created only once, so a later Action call re-rolls the names and
			// emblem but keeps the same input objects.
			if (inputOwnerName == null)
			{
				inputOwnerName = new AppUIInput(this.Widgets.OwnerName);
			}
			
			if (inputTeamName == null) {
				inputTeamName = new AppUIInput(this.Widgets.TeamName);
			}

			// 名前情報を初期化する.
			inputOwnerName.SetString(this.RandomOwnerName());
			inputTeamName.SetString(this.RandomTeamName());

			// ロゴ情報を初期化する.
			this.selectedLogo = this.GetTeamLogoAtRandom();
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(
				this.Widgets.LogoHolder,
				this.selectedLogo
			);

			// UIボタンのEVENT初期化
			UIButton[] buttons = { 
				this.Buttons.RandomOwner, 
				this.Buttons.RandomTeam,
				this.Buttons.RandomLogo,
				this.Buttons.Decide
			};
			// OnClickButton reads UIButton.current to tell which of these was pressed.
			UIButtonDelegater.DelegateAddAll(OnClickButton, buttons);
		}



		/// <summary>
		/// ボタンクリックイベント
		/// </summary>
		private void OnClickButton() {
			// 選んだボタンは何なのか.
			if (UIButton.current == this.Buttons.RandomOwner) {
				// オーナー名変更.
				SeHandler.Instance.Play(SoundcueIndex.CMNSE_SELECT);
				// Passing the current text makes the re-roll return a different name.
				inputOwnerName.SetString(this.RandomOwnerName(inputOwnerName.GetString()));
			}
			else if (UIButton.current == this.Buttons.RandomTeam) {
				// チーム名変更.
				SeHandler.Instance.Play(SoundcueIndex.CMNSE_SELECT);
				inputTeamName.SetString(this.RandomTeamName(inputTeamName.GetString()));
			}
			else if (UIButton.current == this.Buttons.RandomLogo) {
				// エンブレム変更.
				SeHandler.Instance.Play(SoundcueIndex.CMNSE_SELECT);
				this.selectedLogo = this.GetTeamLogoAtRandom();
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.Widgets.LogoHolder, this.selectedLogo);
			}
			else if (UIButton.current == this.Buttons.Decide) {
				// 入力完了.
				SeHandler.Instance.Play(SoundcueIndex.CMNSE_SELECT);
				// Validation and confirmation run as a coroutine so they can wait for the dialog.
				StartCoroutine(CoDecide());
			}
		}

		/// <summary>
		/// ランダムなオーナー名を取得する.
		/// </summary>
		/// <returns>ランダムなオーナー名.</returns>
		private string RandomOwnerName(string ownerName = "")
		{
			// The loop redraws until the name differs from ownerName, so the list must hold at
			// least one other name for the loop to finish. With the empty default, the first draw
			// is kept unless that entry is itself empty.
			var ownerNameList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetRandomOwnerNameList();
			int index;
			string result;
			do
			{
				index = UnityEngine.Random.Range(0, ownerNameList.Count);
				result = ownerNameList[index].Name;
			} while (result == ownerName);
			return result;
		}

		/// <summary>
		/// ランダムなチーム名を取得する.
		/// </summary>
		/// <returns>ランダムなチーム名.</returns>
		private string RandomTeamName(string teamName = "")
		{
			var HomeTownType = this.npbHometownTypes[fanTeam];
			// The prefix is the chosen team's hometown name with every 県, 府 and 都 character
			// removed, wherever it occurs in the string.
			string namePrefix = PlayerDefines.GetHometown(HomeTownType);
			namePrefix = namePrefix.Replace("県", string.Empty);
			namePrefix = namePrefix.Replace("府", string.Empty);
			namePrefix = namePrefix.Replace("都", string.Empty);

			var teamNameList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetRandomTeamNameList();
			int index;
			string result;
			do
			{
				index = UnityEngine.Random.Range(0, teamNameList.Count);
				// A team name is the prefix plus a list entry, and the draw repeats until the
				// result differs from teamName.
				result = namePrefix + teamNameList[index].Name;
			} while (result == teamName);
			return result;
		}

		/// <summary>
		/// ランダムなエンブレムを取得する.
		/// </summary>
		/// <returns>ランダムなTeamLogoPresetId.</returns>
		private int GetTeamLogoAtRandom()
		{
			if ( MonoBehaviourSingleton<ApplicationModel>.Instance.teamlogoPresetSpecList != null &&
					 MonoBehaviourSingleton<ApplicationModel>.Instance.teamlogoPresetSpecList.Count > 0)
			{
				// Only the exact logo-and-color pair is excluded, so a re-roll may keep the same
				// logo in another color, or the same color with another logo.
				var filteredTeamLogoPresetSpecList = MonoBehaviourSingleton<ApplicationModel>.Instance.teamlogoPresetSpecList.FindAll(
					x => !(x.TeamLogoId == this.selectedTeamLogoId && x.ColorId == this.selectedColorId)
				);

				if (filteredTeamLogoPresetSpecList.Count > 0)
				{
					int index = UnityEngine.Random.Range(0, filteredTeamLogoPresetSpecList.Count);
					var teamLogoPresetSpec = filteredTeamLogoPresetSpecList[index];
					// The created preset id is what the panel stores and later sends as
					// TeamLogoId.
					int presetId = TeamLogoManager.CreateTeamLogo(
						teamLogoPresetSpec.TeamLogoId,
						teamLogoPresetSpec.ColorId
					);

					this.selectedTeamLogoId = teamLogoPresetSpec.TeamLogoId;
					this.selectedColorId = teamLogoPresetSpec.ColorId;
					return presetId;
				}
			}
			// Reached when the preset list is null or empty, or when its only entries match the
			// current pair.
			return 0;
		}



		/// <summary>
		/// 入力完了.
		/// </summary>
		IEnumerator CoDecide()
		{
			// 名前の入力をチェック.
			if (inputOwnerName.GetString().IsNullOrWhiteSpace())
			{
				// The owner name is checked first, so with both fields blank only the E2413
				// message is shown.
				string errorMessage = MonoBehaviourSingleton<ApplicationCore>.Instance.ErrorCodeManager.GetErrorMessage(Define.ErrorCode.StatusCode.E2413);
				// The error goes out as a cue and is shown by OnReceivedCue_ErrorProfile, not
				// opened directly here.
				PostCue(new TutorialCue(Cue.Category.UI, TutorialCue.Id.ErrorProfile).With(errorMessage));
				yield break;
			}

			// チーム名の入力をチェック.
			if (inputTeamName.GetString().IsNullOrWhiteSpace())
			{
				string errorMessage = MonoBehaviourSingleton<ApplicationCore>.Instance.ErrorCodeManager.GetErrorMessage(Define.ErrorCode.StatusCode.E2414);
				PostCue(new TutorialCue(Cue.Category.UI, TutorialCue.Id.ErrorProfile).With(errorMessage));
				yield break;
			}

			// The OnResult callback captures result, and the loop below polls it.
			UIAlertDialogElementHelper.Result result = UIAlertDialogElementHelper.Result.None;

			ConfirmDialog.SetProfile(inputOwnerName.GetString(), inputTeamName.GetString(), selectedLogo);

			ConfirmDialog.Open();
			// The callback closes the dialog and records the answer, which ends the polling loop.
			ConfirmDialog.OnResult = (ret) =>
			{
				ConfirmDialog.Close();
				result = ret;
			};

			while (result == UIAlertDialogElementHelper.Result.None)
			{
				yield return null;
			}
			
			// Any answer other than OK ends the coroutine without posting anything.
			if (result == UIAlertDialogElementHelper.Result.OK)
			{
				// Both names are read again here, after confirmation.
				TutorialCue.DecideProfileParam param = new TutorialCue.DecideProfileParam
				{
					OwnerName = inputOwnerName.GetString(),
					TeamName = inputTeamName.GetString(),
					TeamLogoId = selectedLogo
				};
				PostCue(new TutorialCue(Cue.Category.UI, TutorialCue.Id.DecideProfile).With(param));
			}
		}

	}
}
