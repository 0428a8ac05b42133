/*
 * Shows one of several caution dialog layouts when a team-organization CautionDialog cue arrives,
 * and reports which button was pressed. Open activates only the ContentsList entry for the dialog
 * type, fills in its text or player cards, and hooks up the OK and Cancel buttons. After 0.3
 * seconds it plays a sound and an open tween. The received cue is kept in currentCue as a running
 * task. The first button press posts a CautionDialogButton cue, finishes that task and clears
 * currentCue, so later presses do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class TeamOrganizationCautionDialog : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<TeamOrganizationCue>
	{
		public class TweenGroup
		{
			/// <summary>
			/// Tween group id passed to CoAnimationPlay when the dialog opens.
			/// </summary>
			public const int OpenCautionDialog = 3;
		}

		[System.Serializable]
		public class ContentsGroup
		{
			public GameObject Contents;
			public UIButton OKButton;
			public UIButton CancelButton;
		}

		/// <summary>
		/// Indexed by the integer value of CautionDialogType, so the list order must match the enum
		/// order; a type past the end of the list throws in Open.
		/// </summary>
		public List<ContentsGroup> ContentsList;

		TeamOrganizationCue.CautionDialogType type;
		UIPlayTween playTween = null;

		/// <summary>
		/// Null means no answer is pending, and both button callbacks then ignore clicks.
		/// </summary>
		TeamOrganizationCue currentCue = null;

		void Start()
		{
			AddCueReceiver(Cue.Stream.TeamOrganization, this);

			// The tween is built at runtime on this object and its children. EnableThenPlay lets
			// it start on an inactive dialog, and resetOnPlay restarts it from the beginning on
			// every open.
			playTween = this.gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = this.gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			switch ((TeamOrganizationCue.Id)cue.id)
			{
				case TeamOrganizationCue.Id.CautionDialog:
				{
					// The cue parameter carries the dialog type as an int.
					Open((TeamOrganizationCue.CautionDialogType)cue.parameter);
					// The task started here stays open until CallBackOK or CallBackCancel finishes
					// it.
					cue.StartTask(this);
					currentCue = cue;
					break;
				}
			}
		}

		public void Open(TeamOrganizationCue.CautionDialogType type)
		{
			this.type = type;

			ContentsGroup currentContents = ContentsList[(int)type];

			foreach (ContentsGroup contentsGroup in ContentsList)
			{
				// Entries are compared by reference, so only the chosen entry is shown and all
				// others are hidden.
				NGUITools.SetActive(contentsGroup.Contents, currentContents == contentsGroup);
			}

			// コンテンツ埋め込み
			changeContent(type, currentContents.Contents);

			if (currentContents.OKButton != null)
			{
				EventDelegate.Add(currentContents.OKButton.onClick, CallBackOK);
			}
			if (currentContents.CancelButton != null)
			{
				EventDelegate.Add(currentContents.CancelButton.onClick, CallBackCancel);
			}

			StartCoroutine(CoSeWindow());
		}

		IEnumerator CoSeWindow()
		{
			yield return new WaitForSeconds(0.3f);

			// Error-style types get the error open sound; any other type gets the normal dialog
			// sound.
			switch (type)
			{
				case TeamOrganizationCue.CautionDialogType.EmptyPosition:
				case TeamOrganizationCue.CautionDialogType.CostOver:
				case TeamOrganizationCue.CautionDialogType.SwitchingProcess:
				case TeamOrganizationCue.CautionDialogType.SwitchingProcessNow:
				case TeamOrganizationCue.CautionDialogType.RecommendOrderFailed:
				case TeamOrganizationCue.CautionDialogType.PlayerDuplicateEntry:
				case TeamOrganizationCue.CautionDialogType.RentalDuplicateEntry:
				case TeamOrganizationCue.CautionDialogType.RentalCountOver:
					SeHandler.Instance.Play(SystemSeID.ErrorDialogOpen);
					break;

				default:
					SeHandler.Instance.Play(SystemSeID.DialogOpen);
					break;
			}

			StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, this.gameObject, TweenGroup.OpenCautionDialog));
		}

		void CallBackOK()
		{
			if (currentCue != null)
			{
				SeHandler.Instance.Play(SystemSeID.PushMainButton);

				TeamOrganizationCue.CautionDialogButtonParam param = new TeamOrganizationCue.CautionDialogButtonParam()
				{
					type = this.type,
					isOK = true,
				};

				// A separate UI cue tells other receivers about the choice, and the original cue's
				// task is finished with the same param.
				PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CautionDialogButton).With(param));

				currentCue.FinishTask(this, true, param);
				// Clearing the cue makes a second click a no-op.
				currentCue = null;
			}
		}

		void CallBackCancel()
		{
			if (currentCue != null)
			{
				SeHandler.Instance.Play(SystemSeID.PushSubButton);

				TeamOrganizationCue.CautionDialogButtonParam param = new TeamOrganizationCue.CautionDialogButtonParam()
				{
					type = this.type,
					isOK = false,
				};

				PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CautionDialogButton).With(param));

				currentCue.FinishTask(this, false, param);
				// Same flow as OK, but with isOK false and the sub-button sound.
				currentCue = null;
			}
		}

		/// <summary>
		/// Only the four types handled below change their contents; any other type keeps the
		/// contents its entry already has.
		/// </summary>
		void changeContent(TeamOrganizationCue.CautionDialogType type, GameObject contentGo)
		{
			UILabel label;
			TeamOrganizationSceneWorker worker = null;
			List<PlayerInfo> players = null;

			switch (type)
			{
				case TeamOrganizationCue.CautionDialogType.PitcherSlump:
					label = contentGo.FindChild<UILabel>("Label_1");
					worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
					if (label && worker)
					{
						UILocalizeCustom loc = label.GetComponent<UILocalizeCustom>();
						if (loc)
						{
							// The localize component is removed so that it does not replace the
							// text set below.
							UnityEngine.Object.Destroy(loc);
						}

						// The message depends on whether the team applies the pitcher slump
						// immediately or over five games.
						string text_id = worker.Team.IsHardUsePitcherSlumpImmediately()
						               ? TextId.ORGANIZATION_CAUTION_ROTATION_STARTER_CHANGED
						               : TextId.ORGANIZATION_CAUTION_ROTATION_STARTER_FIVEGAME;
						label.text = GetText(text_id);
					}
					break;
				case TeamOrganizationCue.CautionDialogType.PlayerDuplicateEntry:
					// コンテンツ埋め込み
					label = contentGo.FindChild<UILabel>("Label_1");
					// ResizeHeight lets the label grow vertically to fit a longer message.
					label.overflowMethod = UILabel.Overflow.ResizeHeight;
					label.NoLocalize().text = GetText(TextId.ORGANIZATION_CAUTION_PLYER_DUPLICATE_ENTRY);
					break;
				case TeamOrganizationCue.CautionDialogType.RentalDuplicateEntry:
					// コンテンツ埋め込み
					label = contentGo.FindChild<UILabel>("Label_1");
					label.overflowMethod = UILabel.Overflow.ResizeHeight;
					label.NoLocalize().text = GetText(TextId.ORGANIZATION_CAUTION_RENTAL_PLAYER_DUPLICATE_ENTRY);
					break;
				case TeamOrganizationCue.CautionDialogType.GvgUnassignedRental:
					UITable table = contentGo.FindChild<UITable>("Table");
					worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
					players = worker.Team.GetNotRentableBackupPlayers();

					// Old mini cards are removed first, so reopening the dialog does not stack
					// cards from an earlier list.
					table.gameObject.DestroyChildren();

					PlayerOrderMainPanel p_order_panel = UIElement.FindElement<PlayerOrderMainPanel>();
					foreach(PlayerInfo player in players)
					{
						p_order_panel.PutMiniCard(table.gameObject, player);
					}
					// The table is laid out again after the new cards are added.
					table.Reposition();
					break;
			}
		}
	}
}
