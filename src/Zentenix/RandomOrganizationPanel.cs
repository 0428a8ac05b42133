/*
 * Runs the automatic lineup-editing panel. It refreshes pitcher and fielder lists from the server
 * when they look short, runs one of three edit styles on a copy of the team, and shows before and
 * after power with colours and arrows. Opening takes two cues. OpenRandomOrganization is turned
 * into a FirstUpdate cue carrying the team, and this same panel receives that cue and keeps a deep
 * copy as defaultTeam. Each edit button first runs CoFixPlayer, which rebuilds tmpTeam and the
 * editor from defaultTeam and then calls back to run the edit. A successful edit becomes
 * currentTeam and is posted as a temporary decision. Decide then posts currentTeam as final, and
 * Cancel reposts defaultTeam.
 */
namespace Zentenix
{
	using Define.Player;
	using ProtocolService;
	using System.Linq;
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class RandomOrganizationPanel : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<TeamOrganizationCue>, ICueReceiver<RandomOrganizationCue>
	{
		[Serializable]
		public class ButtonGroup
		{
			public UIButton Blow;
			public UIButton Defense;
			public UIButton FanTeam;

			public UIButton Decide;
			public UIButton Cancel;

			public UIButton Open;

			public UIButton CloseButton;
		};

		[Serializable]
		public class UpDownGroup
		{
			public GameObject Up;
			public GameObject Down;
		};

		[Serializable]
		public class ColorGroup
		{
			public Color PowerNormalColor = (Color)new Color32(255, 255, 255, 255);
			public Color PowerUpColor = (Color)new Color32(255, 95, 95, 255);
			public Color PowerDownColor = (Color)new Color32(113, 187, 255, 255);
		};

		public class TweenGroup
		{
			public const int Open = 1;
			public const int ConfirmOpen = 2;
			public const int OpenCautionDialog = 3;
			public const int Close = 4;
			public const int CloseCautionDialog = 4;
			public const int BackupListOpen = 5;
		};

		// お勧め編集ボタン郡
		public ButtonGroup Buttons;

		// オーダー
		public List<UpDownGroup> UpDownGroups;

		// お勧め編集前のパワー
		public List<UILabel> BeforePowers;

		// お勧め編集後のパワー
		public List<UILabel> AfterPowers;

		// 打者オーダーの自動編集確認ウインドウの各パーツ
		public List<GameObject> Captions;

		// ランダムオーダー確認ウインドウのカラーグループ
		public ColorGroup colorGroup;

		// 下地コライダー
		public BoxCollider BackCollider;

		Cue.CallBackTable<TeamOrganizationCue> callBackTable;

		Cue.CallBackTable<RandomOrganizationCue> callBackTableRandom;

		// 変更前のチームオーダー
		TeamOrganizationInfo defaultTeam;

		// 一時的なチームオーダー
		TeamOrganizationInfo tmpTeam;

		// 現在のチームオーダー
		TeamOrganizationInfo currentTeam;

		// 自動編集処理
		RandomOrganizationBase randomOrganization;

		void Start()
		{
			// Both streams are needed because opening takes two hops: a TeamOrganization cue, then
			// a RandomOrganization cue that this panel posts and also receives.
			AddCueReceiver(Cue.Stream.TeamOrganization, this);
			AddCueReceiver(Cue.Stream.RandomOrganization, this);

			// Open is not hooked to OnClick. The panel uses it as the holder of the opening tweens
			// played by CoOpen.
			UIButton[] buttons = { Buttons.Blow, Buttons.Defense, Buttons.FanTeam, Buttons.Decide, Buttons.Cancel, Buttons.CloseButton };
			UIButtonDelegater.DelegateAddAll(OnClick, buttons);
		}

		void Update()
		{

		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		// クリックイベント
		void OnClick()
		{
			// Each callback below captures this flag. It turns false when no editor exists or the
			// edit fails, and PostEditResult then takes the failure path.
			bool isFixTeam = true;

			if (UIButton.current == Buttons.Blow)
			{
				SeHandler.Play(SystemSeID.Click);
				// 攻撃重視の編集
				StartCoroutine(CoFixPlayer(defaultTeam, delegate ()
				{
					// The edit runs on tmpTeam, the copy made by CoFixPlayer, so defaultTeam keeps
					// the old order for the before and after comparison.
					if (randomOrganization != null && randomOrganization.Run(tmpTeam, RandomOrganizationBase.EmphasisType.Fileder))
					{
						StartCoroutine(CoOpen(Buttons.Blow));
						SetConfirmWindow(Buttons.Blow);
					}
					else
					{
						isFixTeam = false;
					}

					PostEditResult(isFixTeam);
				}));
			}
			else if (UIButton.current == Buttons.Defense)
			{
				SeHandler.Play(SystemSeID.Click);
				// 守備重視の編集
				StartCoroutine(CoFixPlayer(defaultTeam, delegate ()
				{
					if (randomOrganization != null && randomOrganization.Run(tmpTeam, RandomOrganizationBase.EmphasisType.Pitcher))
					{
						StartCoroutine(CoOpen(Buttons.Defense));
						SetConfirmWindow(Buttons.Defense);
					}
					else
					{
						isFixTeam = false;
					}
					PostEditResult(isFixTeam);
				}));
			}
			else if (UIButton.current == Buttons.FanTeam)
			{
				SeHandler.Play(SystemSeID.Click);

				// スタメンに合わせた編集
				StartCoroutine(CoFixPlayer(defaultTeam, delegate ()
				{
					// The third style passes the fan team id from the global team info, cast to a
					// team number, instead of an emphasis type.
					if (randomOrganization != null && randomOrganization.Run(tmpTeam, (Define.Player.TeamNo)ApplicationModel.Instance.teamInfo.fanTeamId))
					{
						StartCoroutine(CoOpen(Buttons.FanTeam));
						SetConfirmWindow(Buttons.FanTeam);
					}
					else
					{
						isFixTeam = false;
					}
					PostEditResult(isFixTeam);
				}));
			}
			else if (UIButton.current == Buttons.Decide)
			{
				SeHandler.Play(SystemSeID.Click);
				// The pop-scene cue goes out before the final decision. The decision carries
				// currentTeam, which holds the last successful edit, or defaultTeam after Cancel.
				ClosePanel();
				// 決定
				PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));
				PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.DecideRandomOrganization).With(currentTeam));
			}
			else if (UIButton.current == Buttons.Cancel)
			{
				SeHandler.Play(SystemSeID.Cancel);
				// Cancel leaves the panel open and rolls the temporary decision back to the order
				// kept when the panel opened, including any lists refreshed since.
				currentTeam = defaultTeam;
				PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.TempDecideRandomOrganization).With(defaultTeam));
			}
			else if (UIButton.current == Buttons.CloseButton)
			{
				PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));
				SeHandler.Play(SystemSeID.Cancel);
				ClosePanel();
			}
		}

		// 編集結果の確認
		private void PostEditResult(bool isFixTeam)
		{
			// On success tmpTeam becomes currentTeam, so a later Decide commits it.
			if (isFixTeam)
			{
				currentTeam = tmpTeam;
				PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.TempDecideRandomOrganization).With(tmpTeam));
			}
			else
			{
				StartCoroutine(FailedOrderAct());
			}
		}

		IEnumerator FailedOrderAct()
		{
			// The caution dialog task starts before the panel closes, and the close-button tweens
			// play while the dialog is up. The main-menu side-bar cue is posted only if the dialog
			// task ends without error.
			var task = PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.RecommendOrderFailed));
			ClosePanel();
			StartCoroutine(CoOpen(Buttons.CloseButton));
			yield return WaitTask(task);
			if (!task.IsError)
			{
				PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
			}
		}


		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			// The table is built on the first cue and reused afterwards. Only
			// OpenRandomOrganization is mapped here.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<TeamOrganizationCue>()
				{
					{TeamOrganizationCue.Id.OpenRandomOrganization, OnReceivedCue_GetTeamData},
				};
			}
			callBackTable.Execute(cue);
		}

		void OnReceivedCue_GetTeamData(TeamOrganizationCue cue)
		{
			PostCue(new RandomOrganizationCue(Cue.Category.UI, RandomOrganizationCue.Id.FirstUpdate).With((TeamOrganizationInfo)cue.parameter));
		}

		public void OnReceivedCue(RandomOrganizationCue cue)
		{
			if (callBackTableRandom == null)
			{
				callBackTableRandom = new Cue.CallBackTable<RandomOrganizationCue>()
				{
					{RandomOrganizationCue.Id.FirstUpdate, OnReceivedCue_FirstUpdate},
				};
			}
			callBackTableRandom.Execute(cue);
		}
		void OnReceivedCue_FirstUpdate(RandomOrganizationCue cue)
		{
			PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PushSceneId).With(Define.UnifiedUrl.Id.RandomOrganizationPanel));
			TeamOrganizationInfo orgTeam = (TeamOrganizationInfo)cue.parameter;
			// The deep copy keeps the panel's team separate from the object carried by the cue,
			// since later list refreshes and edits write into defaultTeam.
			defaultTeam = (TeamOrganizationInfo)orgTeam.DeepCopy();

			// The back collider stays on while the panel is open, and ClosePanel turns it off.
			NGUITools.SetActive(BackCollider.gameObject, true);

			StartCoroutine(CoOpen(Buttons.Open));
		}

		// 投手・野手リストの再取得(他画面で入れ替えの可能性がある)
		IEnumerator CoFixPlayer(TeamOrganizationInfo defaultTeam, System.Action action = null, bool isStopEvent = false)
		{
			// The parameter hides the field of the same name. Lists are updated on the object
			// passed in, and tmpTeam and the editor are built from it.
			TeamOrganizationSceneWorker sceneWorker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();

			// includeSlump is 1 only when the worker exists and its current team is 0, and 0
			// otherwise. It goes to both non-Gvg list requests.
			int includeSlump = (sceneWorker != null && sceneWorker.Team.CurrentTeam == 0) ? (1) : (0);

			// Pitchers are fetched only when the list is missing or holds fewer than 11, so a list
			// of 11 skips the request. When the current team is 3, the Gvg request with the event
			// id is used.
			if (defaultTeam.PitcherList == null || defaultTeam.PitcherList.Count < 11)
			{
				ProtocolServiceBridge bridge;
				if (sceneWorker != null && sceneWorker.Team.CurrentTeam == 3)
				{
					var request1 = ProtocolCommon.GetGvgPitchers(sceneWorker.Team.Gvg.EventId, response =>
					{
						defaultTeam.UpdatePitcherList(response);
					});
					bridge = new ProtocolServiceBridge(request1);
				}
				else
				{
					var request1 = ProtocolCommon.GetMiniPitchersList(includeSlump, response =>
					{
						defaultTeam.UpdatePitcherList(response);
					}, errorProcessDialog: false);
					bridge = new ProtocolServiceBridge(request1);
				}

				yield return WaitTask(bridge.service);

				// A failed request still runs the callback, so the click handler works with
				// whatever tmpTeam and randomOrganization already hold. On a first click
				// randomOrganization is null, and the edit then counts as failed.
				if (!bridge.service.isSuccess) { if (action != null) action(); yield break; }

				SimpleTask task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
				yield return WaitTask(task);
				var dailyProcess = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
				// DayChange applies the response again from the service's response object.
				// LateAtNight runs the callback and stops. Any other result goes on.
				if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.DayChange)
				{
					if (sceneWorker != null && sceneWorker.Team.CurrentTeam == 3)
					{
						defaultTeam.UpdatePitcherList(bridge.service.responseObject as GetGvgPitchers.Response);
					}
					else
					{
						defaultTeam.UpdatePitcherList(bridge.service.responseObject as GetMiniPitchersList.Response);
					}
				}
				else if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
				{
					if (action != null) action();
					yield break;
				}
			}
			// Fielders follow the same steps as pitchers, but with 9 as the required count.
			if (defaultTeam.FielderList == null || defaultTeam.FielderList.Count < 9)
			{
				ProtocolServiceBridge bridge;
				if (sceneWorker != null && sceneWorker.Team.CurrentTeam == 3)
				{
					var request2 = ProtocolCommon.GetGvgFielders(sceneWorker.Team.Gvg.EventId, response =>
					{
						defaultTeam.UpdateFielderList(response);
					});
					bridge = new ProtocolServiceBridge(request2);
				}
				else
				{
					var request2 = ProtocolCommon.GetMiniFieldPlayersList(includeSlump, response =>
					{
						defaultTeam.UpdateFielderList(response);
					}, errorProcessDialog: false);
					bridge = new ProtocolServiceBridge(request2);
				}

				yield return WaitTask(bridge.service);

				if (!bridge.service.isSuccess) { if (action != null) action(); yield break; }

				SimpleTask task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
				yield return WaitTask(task);
				var dailyProcess = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
				if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.DayChange)
				{
					if (sceneWorker != null && sceneWorker.Team.CurrentTeam == 3)
					{
						defaultTeam.UpdateFielderList(bridge.service.responseObject as GetGvgFielders.Response);
					}
					else
					{
						defaultTeam.UpdateFielderList(bridge.service.responseObject as GetMiniFieldPlayersList.Response);
					}
				}
				else if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
				{
					if (action != null) action();
					yield break;
				}
			}


			// This is reached when neither fetch stopped early. The editor is built on
			// defaultTeam, while tmpTeam is a separate copy for the edit to change.
			tmpTeam = (TeamOrganizationInfo)defaultTeam.DeepCopy();
			randomOrganization = new RandomOrganizationBase(defaultTeam);

			if (action != null) action();
		}

		//アニメーションの再生
		IEnumerator CoOpen(UIButton AnimationButton)
		{
			// After a short delay, every UIPlayTween on the given button is played forward.
			yield return new WaitForSeconds(0.2f);
			UIPlayTween[] playTweens = AnimationButton.GetComponents<UIPlayTween>();
			foreach (UIPlayTween tween in playTweens)
			{
				tween.Play(true);
			}
		}

		// 確認ウインドウのセット
		void SetConfirmWindow(UIButton buttonType)
		{
			// Exactly one of the three captions is shown for the chosen style. Any other button
			// leaves the captions as they were.
			if (buttonType == Buttons.Blow) // 攻撃重視
			{
				NGUITools.SetActive(Captions[0], true);
				NGUITools.SetActive(Captions[1], false);
				NGUITools.SetActive(Captions[2], false);
			}
			else if (buttonType == Buttons.Defense)   // 守備重視
			{
				NGUITools.SetActive(Captions[0], false);
				NGUITools.SetActive(Captions[1], true);
				NGUITools.SetActive(Captions[2], false);
			}
			else if (buttonType == Buttons.FanTeam)    // スタメン後援会
			{
				NGUITools.SetActive(Captions[0], false);
				NGUITools.SetActive(Captions[1], false);
				NGUITools.SetActive(Captions[2], true);
			}

			// Only tmpTeam's totals are recalculated here. defaultTeam's TotalPower is read as it
			// stands.
			tmpTeam.CalculateTotalPower();
			SetPowers(BeforePowers, defaultTeam);

			SetAfterPowers();
		}

		// パワーのセット
		private void SetPowers(List<UILabel> powers, TeamOrganizationInfo info)
		{
			// Labels 0, 1 and 2 get TotalPower[0], TotalPower[7] and their sum; for example, 3000
			// and 2500 give 5500.
			int batter = info.TotalPower[0];
			int fileder = info.TotalPower[7];
			int total = batter + fileder;

			powers[0].text = batter.ToString();
			powers[1].text = fileder.ToString();
			powers[2].text = total.ToString();
		}

		// お勧め編集後のパワーのセット
		private void SetAfterPowers()
		{
			// 編集後のパワー
			SetPowers(AfterPowers, tmpTeam);
			// オーダー変更前後のパワー
			int tBatter = tmpTeam.TotalPower[0];
			int tFileder = tmpTeam.TotalPower[7];
			int tTotal = tBatter + tFileder;

			// For each of the three figures, a higher edited value gets PowerUpColor, a lower one
			// gets PowerDownColor and an equal one gets PowerNormalColor. For example, 3200 after
			// against 3000 before gives the up colour and the up arrow.
			int bBatter = defaultTeam.TotalPower[0];
			int bFileder = defaultTeam.TotalPower[7];
			int bTotal = bBatter + bFileder;

			//　打者関連の色変更とオーダーの上下矢印のセット
			if (tBatter > bBatter)
			{
				AfterPowers[0].color = colorGroup.PowerUpColor;
			}
			else if (tBatter < bBatter)
			{
				AfterPowers[0].color = colorGroup.PowerDownColor;
			}
			else
			{
				AfterPowers[0].color = colorGroup.PowerNormalColor;
			}
			SetAfterArrows(UpDownGroups[0], tBatter - bBatter);

			// 守備関連の色変更とオーダーの上下矢印のセット
			if (tFileder > bFileder)
			{
				AfterPowers[1].color = colorGroup.PowerUpColor;
			}
			else if (tFileder < bFileder)
			{
				AfterPowers[1].color = colorGroup.PowerDownColor;
			}
			else
			{
				AfterPowers[1].color = colorGroup.PowerNormalColor;
			}
			SetAfterArrows(UpDownGroups[1], tFileder - bFileder);

			// 打者＋守備　関連の色変更とオーダーの上下矢印のセット
			if (tTotal > bTotal)
			{
				AfterPowers[2].color = colorGroup.PowerUpColor;
			}
			else if (tTotal < bTotal)
			{
				AfterPowers[2].color = colorGroup.PowerDownColor;
			}
			else
			{
				AfterPowers[2].color = colorGroup.PowerNormalColor;
			}
			SetAfterArrows(UpDownGroups[2], tTotal - bTotal);

		}
		private void SetAfterArrows(UpDownGroup upDownGroup, int updown)
		{
			// The sign of the difference picks the arrow: positive shows Up, negative shows Down,
			// and zero hides both.
			if (updown > 0)
			{
				NGUITools.SetActive(upDownGroup.Up, true);
				NGUITools.SetActive(upDownGroup.Down, false);
			}
			else if (updown < 0)
			{
				NGUITools.SetActive(upDownGroup.Up, false);
				NGUITools.SetActive(upDownGroup.Down, true);
			}
			else
			{
				NGUITools.SetActive(upDownGroup.Up, false);
				NGUITools.SetActive(upDownGroup.Down, false);
			}
		}

		void ClosePanel()
		{
			// This step only turns off the back collider. Callers post the cues and start the
			// tweens themselves.
			NGUITools.SetActive(BackCollider.gameObject, false);
		}
	}
}
