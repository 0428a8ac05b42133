/*
 * Drives a confirmation dialog that raises a player's or a manager's rarity, or takes a rarity-7
 * player one rebirth step. SetPlayerParameter or SetManagerParameter must run first. They record
 * the target, the new rarity or overlap count and a mode in currentPanelType, then fill the
 * before/after sprites and cost labels. Pressing decide disables both buttons, and OnClick sends
 * one of three protocol requests chosen by mode and rarity. On OK a success coroutine plays an
 * effect and refreshes the scene's panels and lists. On any other status a caution panel or error
 * dialog opens, and closing it re-enables the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zentenix;
using Zentenix.Define.Skill;
using Zentenix.Define.Support;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class SupportChangeConfirmationPanel : UIElement
	{
		/// <summary>
		/// Finds the two rarity layouts by path, then looks for labels and sprites under the SP
		/// layout. panelSpRarity must be found first because every later lookup starts from it. A
		/// lookup that finds nothing leaves its field as it was, so a value set in the inspector is
		/// kept.
		/// </summary>
		private void Awake()
		{
			this.panelRarity = UnityExtention.FindChildPath(base.gameObject, "Rarity");
			this.panelSpRarity = UnityExtention.FindChildPath(base.gameObject, "Rebirth");
			// child is reused for every lookup; each condition both stores the found object and
			// tests it for null.
			GameObject child;
			if ((child = UnityExtention.FindChildPath(this.panelSpRarity, "Label_Soul")) != null)
			{
				this.SpCostSoul = child.GetComponent<UILabel>();
			}
			if ((child = UnityExtention.FindChildPath(this.panelSpRarity, "Label_YP")) != null)
			{
				this.SpCostYp = child.GetComponent<UILabel>();
			}
			if ((child = UnityExtention.FindChildPath(this.panelSpRarity, "Rebirth/Rarity_Before")) != null)
			{
				this.SpBaseRarity = child.GetComponent<UISprite>();
			}
			if ((child = UnityExtention.FindChildPath(this.panelSpRarity, "Rebirth/Rarity_After")) != null)
			{
				this.SpAfterRarity = child.GetComponent<UISprite>();
			}
			if ((child = UnityExtention.FindChildPath(this.panelSpRarity, "Contract/Label_Contract")) != null)
			{
				this.SpAddDay = child.GetComponent<UILabel>();
			}
		}

		/// <summary>
		/// Both buttons share one OnClick, which tells them apart through UIButton.current, the
		/// button whose click NGUI is dispatching.
		/// </summary>
		private void Start()
		{
			EventDelegate.Add(this.CancelButton.onClick, new EventDelegate.Callback(this.OnClick));
			EventDelegate.Add(this.DecideButton.onClick, new EventDelegate.Callback(this.OnClick));
			this.CancelButton.isEnabled = true;
			this.DecideButton.isEnabled = true;
		}

		private void OnClick()
		{
			// Cancel only plays a sound here and sends no request.
			if (UIButton.current == this.CancelButton)
			{
				SeHandler.Instance.Play(SystemSeID.Cancel);
				return;
			}
			if (UIButton.current == this.DecideButton)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
				// Both buttons are disabled before any request is sent, so a second tap cannot
				// send a second request. On failure OnCloseCautionPanel re-enables them; on
				// success they stay disabled until a Set...Parameter call.
				this.DecideButton.isEnabled = false;
				this.CancelButton.isEnabled = false;
				// Mode 0 is the player path. Rarity 7 takes the rebirth request, which sends
				// newOverlapCount; any other rarity sends a rarity-up with newRarity.
				if (this.currentPanelType == 0)
				{
					if (this.playerInfo.rare == 7)
					{
						base.StartCoroutine(this.ExecuteSpRarityUp());
					}
					else
					{
						base.StartCoroutine(this.ExecuteRarityUp());
					}
					// The player's cached card is dropped right after the request starts, before
					// any response and whatever its outcome.
					BigCardSceneWorker.DeleteCachePlayer(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, this.playerInfo.playerId);
					return;
				}
				// Any mode other than 0 is treated as a manager.
				base.StartCoroutine(this.ExecuteRarityUpManager());
			}
		}

		/// <summary>
		/// Wraps the callback request in a coroutine that ends once the response handler has run,
		/// whatever the status. On OK the handler starts the success coroutine but does not wait
		/// for it, so this coroutine may finish first.
		/// </summary>
		private IEnumerator ExecuteRarityUp()
		{
			bool isLoaded = false;
			this.RequestExecuteRarityUp(delegate(Zentenix.ProtocolService.ExecuteRarityUp.Response r)
			{
				isLoaded = true;
			});
			// Yields one frame at a time until the response handler sets the flag; with no
			// response it keeps waiting.
			while (!isLoaded)
			{
				yield return null;
			}
			yield break;
		}

		/// <summary>
		/// Same waiting pattern as ExecuteRarityUp, but for the rebirth request.
		/// </summary>
		private IEnumerator ExecuteSpRarityUp()
		{
			bool isLoaded = false;
			this.RequestExecuteSpRarityUp(delegate(Zentenix.ProtocolService.ExecuteRebirthSPPlayer.Response r)
			{
				isLoaded = true;
			});
			while (!isLoaded)
			{
				yield return null;
			}
			yield break;
		}

		/// <summary>
		/// Same waiting pattern, but for the manager rarity-up request.
		/// </summary>
		private IEnumerator ExecuteRarityUpManager()
		{
			bool isLoaded = false;
			this.RequestExecuteRarityUpManager(delegate(Zentenix.ProtocolService.ExecuteRarityUpManager.Response r)
			{
				isLoaded = true;
			});
			while (!isLoaded)
			{
				yield return null;
			}
			yield break;
		}

		/// <summary>
		/// Sends the stored player's id and newRarity, then subscribes the response handler. The
		/// handler is attached only after Request is called, so the response has to arrive after
		/// this method returns for the handler to see it.
		/// </summary>
		private void RequestExecuteRarityUp(Action<Zentenix.ProtocolService.ExecuteRarityUp.Response> onAction)
		{
			Zentenix.ProtocolService.ExecuteRarityUp executeRarityUp = new Zentenix.ProtocolService.ExecuteRarityUp();
			executeRarityUp.request.playerId = this.playerInfo.playerId;
			executeRarityUp.request.rarityup = this.newRarity;
			ProtocolManager.Request(executeRarityUp, -1f);
			executeRarityUp.onReceiveResponse += delegate(Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				Zentenix.ProtocolService.ExecuteRarityUp.Response response = s.responseObject as Zentenix.ProtocolService.ExecuteRarityUp.Response;
				ProtocolStatusCode status = (ProtocolStatusCode)response.status;
				// OK starts the success coroutine. Five statuses open the caution panel with the
				// matching type: YP lack, soul lack, remaining lack, higher rarity and not
				// covered. Any other status goes to the generic status error dialog. Every failure
				// route ends in OnCloseCautionPanel, through the caution panel's onClose or the
				// dialog's button callback.
				switch (status)
				{
				case ProtocolStatusCode.OK:
					base.StartCoroutine(this.RequestExecuteRarityUpSuccessAction(response));
					break;
				// The nested switch only handles the non-OK codes; together the two switches work
				// as a single switch with OK tested first.
				default:
					switch (status)
					{
					case ProtocolStatusCode.YPLACK:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.YPLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportSoulLack:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.SoulLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportRemainingLack:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RemainingLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportHigherRarity:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RarityHigher, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportNotCovered:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.NotCovered, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					default:
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, delegate(SystemDialogManager.Button button)
						{
							this.OnCloseCautionPanel();
						}, false);
						break;
					}
					break;
				}
				// onAction is called after every branch, OK included, which lets the waiting
				// coroutine end.
				if (onAction != null)
				{
					onAction(response);
				}
			};
		}

		/// <summary>
		/// Same flow as RequestExecuteRarityUp, except it sends newOverlapCount as the rebirth
		/// value and on OK runs the rebirth success action.
		/// </summary>
		private void RequestExecuteSpRarityUp(Action<Zentenix.ProtocolService.ExecuteRebirthSPPlayer.Response> onAction)
		{
			Zentenix.ProtocolService.ExecuteRebirthSPPlayer executeRebirthSPPlayer = new Zentenix.ProtocolService.ExecuteRebirthSPPlayer();
			executeRebirthSPPlayer.request.playerId = this.playerInfo.playerId;
			executeRebirthSPPlayer.request.rebirth = this.newOverlapCount;
			ProtocolManager.Request(executeRebirthSPPlayer, -1f);
			executeRebirthSPPlayer.onReceiveResponse += delegate(Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				Zentenix.ProtocolService.ExecuteRebirthSPPlayer.Response response = s.responseObject as Zentenix.ProtocolService.ExecuteRebirthSPPlayer.Response;
				ProtocolStatusCode status = (ProtocolStatusCode)response.status;
				switch (status)
				{
				case ProtocolStatusCode.OK:
					base.StartCoroutine(this.RequestExecuteRebirthSuccessAction(response));
					break;
				default:
					switch (status)
					{
					case ProtocolStatusCode.YPLACK:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.YPLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportSoulLack:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.SoulLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportRemainingLack:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RemainingLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportHigherRarity:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RarityHigher, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportNotCovered:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.NotCovered, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					default:
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, delegate(SystemDialogManager.Button button)
						{
							this.OnCloseCautionPanel();
						}, false);
						break;
					}
					break;
				}
				if (onAction != null)
				{
					onAction(response);
				}
			};
		}

		/// <summary>
		/// Runs after a successful rarity-up. The steps run in order, and each step that yields is
		/// awaited before the next begins.
		/// </summary>
		private IEnumerator RequestExecuteRarityUpSuccessAction(Zentenix.ProtocolService.ExecuteRarityUp.Response response)
		{
			// The top bar's point display is updated from the response's point info first, and
			// this step is awaited.
			SimpleTask taskPoint = this.PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(response.pointInfo));
			yield return this.WaitTask(taskPoint);
			// Moves the top bar out of view (x 5000) while the effect plays; it is put back at the
			// origin near the end, before the owner level-up check.
			WindowManager.ChangeTopBarPosition(new Vector3(5000f, 0f));
			HitPlayerInfo hitPlayer = response.hitPlayerInfo;
			this.SuccessEffect.gameObject.SetActive(true);
			// The effect receives the player before and after the upgrade, then plays with the
			// decide button's GameObject passed in.
			yield return base.StartCoroutine(this.SuccessEffect.SetPlayerParameter(hitPlayer.player, hitPlayer.evolutionPlayer));
			yield return base.StartCoroutine(this.SuccessEffect.PlayAnime(this.DecideButton.gameObject));
			this.SidePanel.UpdateBaseballSoulNum(response.pointInfo.baseballsoul);
			SupportSceneWorker worker = SceneManager.FindWorker<SupportSceneWorker>();
			// With no SupportSceneWorker found, the list refresh is skipped and the remaining
			// steps still run.
			if (worker != null)
			{
				yield return base.StartCoroutine(worker.RefleshPlayerList(hitPlayer.evolutionPlayer));
				yield return base.StartCoroutine(worker.RefleshRevivalPlayerList());
			}
			// Builds exactly eight skill slots from the stored playerInfo, not from the evolved
			// player. Missing slots use id 0, and ids past the eighth are ignored. Any id whose
			// spec lookup returns null becomes an empty SkillDataProperty. For example, with three
			// skills, slots 3 to 7 are looked up as id 0.
			List<SkillDataProperty> equipSkills = new List<SkillDataProperty>();
			for (int i = 0; i < 8; i++)
			{
				int skillId = 0;
				if (this.playerInfo.skillList.Count > i)
				{
					skillId = this.playerInfo.skillList[i];
				}
				SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(skillId);
				if (spec != null)
				{
					equipSkills.Add(SkillDefines.CreateSkillDataProperty(spec));
				}
				else
				{
					equipSkills.Add(new SkillDataProperty());
				}
			}
			// The evolved player is passed in both player positions of SetParameter, whereas the
			// confirmation view passed the before and the after player.
			this.ActivePlayerPanel.UpdateLatestPlayerInfo(hitPlayer.evolutionPlayer);
			this.ActivePlayerPanel.PlayerInfoPanel.SetParameter(hitPlayer.evolutionPlayer, equipSkills, hitPlayer.evolutionPlayer);
			yield return base.StartCoroutine(this.RaritySelectPanel.SetPlayerParameter(hitPlayer.evolutionPlayer, true));
			WindowManager.ChangeTopBarPosition(new Vector3(0f, 0f));
			// The owner level-up check is posted with this panel's GameObject and awaited before
			// the coroutine ends.
			SimpleTask ownerLevelUp = this.PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent).With(base.gameObject));
			yield return this.WaitTask(ownerLevelUp);
			yield break;
		}

		/// <summary>
		/// Same sequence as the rarity-up success action. The difference is that the side panel
		/// shows the SP soul count from spbaseballsoul.
		/// </summary>
		private IEnumerator RequestExecuteRebirthSuccessAction(Zentenix.ProtocolService.ExecuteRebirthSPPlayer.Response response)
		{
			SimpleTask taskPoint = this.PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(response.pointInfo));
			yield return this.WaitTask(taskPoint);
			WindowManager.ChangeTopBarPosition(new Vector3(5000f, 0f));
			HitPlayerInfo hitPlayer = response.hitPlayerInfo;
			this.SuccessEffect.gameObject.SetActive(true);
			yield return base.StartCoroutine(this.SuccessEffect.SetPlayerParameter(hitPlayer.player, hitPlayer.evolutionPlayer));
			yield return base.StartCoroutine(this.SuccessEffect.PlayAnime(this.DecideButton.gameObject));
			this.SidePanel.UpdateSpBaseballSoulNum(response.pointInfo.spbaseballsoul);
			SupportSceneWorker worker = SceneManager.FindWorker<SupportSceneWorker>();
			if (worker != null)
			{
				yield return base.StartCoroutine(worker.RefleshPlayerList(hitPlayer.evolutionPlayer));
				yield return base.StartCoroutine(worker.RefleshRevivalPlayerList());
			}
			List<SkillDataProperty> equipSkills = new List<SkillDataProperty>();
			for (int i = 0; i < 8; i++)
			{
				int skillId = 0;
				if (this.playerInfo.skillList.Count > i)
				{
					skillId = this.playerInfo.skillList[i];
				}
				SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(skillId);
				if (spec != null)
				{
					equipSkills.Add(SkillDefines.CreateSkillDataProperty(spec));
				}
				else
				{
					equipSkills.Add(new SkillDataProperty());
				}
			}
			this.ActivePlayerPanel.UpdateLatestPlayerInfo(hitPlayer.evolutionPlayer);
			this.ActivePlayerPanel.PlayerInfoPanel.SetParameter(hitPlayer.evolutionPlayer, equipSkills, hitPlayer.evolutionPlayer);
			yield return base.StartCoroutine(this.RaritySelectPanel.SetPlayerParameter(hitPlayer.evolutionPlayer, true));
			WindowManager.ChangeTopBarPosition(new Vector3(0f, 0f));
			SimpleTask ownerLevelUp = this.PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent).With(base.gameObject));
			yield return this.WaitTask(ownerLevelUp);
			yield break;
		}

		/// <summary>
		/// Sends the manager's planLineId as the manager id together with newRarity. Handler order
		/// and status handling match the player requests.
		/// </summary>
		private void RequestExecuteRarityUpManager(Action<Zentenix.ProtocolService.ExecuteRarityUpManager.Response> onAction)
		{
			Zentenix.ProtocolService.ExecuteRarityUpManager executeRarityUpManager = new Zentenix.ProtocolService.ExecuteRarityUpManager();
			executeRarityUpManager.request.mangerId = this.managerInfo.info.planLineId;
			executeRarityUpManager.request.rarityup = this.newRarity;
			ProtocolManager.Request(executeRarityUpManager, -1f);
			executeRarityUpManager.onReceiveResponse += delegate(Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				Zentenix.ProtocolService.ExecuteRarityUpManager.Response response = s.responseObject as Zentenix.ProtocolService.ExecuteRarityUpManager.Response;
				ProtocolStatusCode status = (ProtocolStatusCode)response.status;
				switch (status)
				{
				case ProtocolStatusCode.OK:
					base.StartCoroutine(this.RequestExecuteRarityUpManagerSuccessAction(response));
					break;
				default:
					switch (status)
					{
					case ProtocolStatusCode.YPLACK:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.YPLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportSoulLack:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.SoulLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportRemainingLack:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RemainingLack, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportHigherRarity:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RarityHigher, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					case ProtocolStatusCode.ErrorSupportNotCovered:
						this.CautionPanel.SetPanelType(SupportCautionPanel.PanelType.NotCovered, null);
						this.CautionPanel.onClose = new Action(this.OnCloseCautionPanel);
						this.CautionPanel.Open();
						break;
					default:
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, delegate(SystemDialogManager.Button button)
						{
							this.OnCloseCautionPanel();
						}, false);
						break;
					}
					break;
				}
				if (onAction != null)
				{
					onAction(response);
				}
			};
		}

		/// <summary>
		/// Runs after a successful manager rarity-up, in the same order as the player success
		/// actions.
		/// </summary>
		private IEnumerator RequestExecuteRarityUpManagerSuccessAction(Zentenix.ProtocolService.ExecuteRarityUpManager.Response response)
		{
			SimpleTask taskPoint = this.PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(response.pointInfo));
			yield return this.WaitTask(taskPoint);
			WindowManager.ChangeTopBarPosition(new Vector3(5000f, 0.0f));
			HitManagerInfo hitManager = response.hitManagerInfo;
			// Builds the upgraded card from the current card's planLineId and spec plus the
			// response's after-status.
			ManagerCard evolutionManager = new ManagerCard(this.managerInfo.info.planLineId, hitManager.afrerStatus, this.managerInfo.spec);
			this.SuccessEffect.gameObject.SetActive(true);
			yield return base.StartCoroutine(this.SuccessEffect.SetManagerParameter(this.managerInfo, evolutionManager));
			yield return base.StartCoroutine(this.SuccessEffect.PlayAnime(this.DecideButton.gameObject));
			this.SidePanel.UpdateBaseballSoulNum(response.pointInfo.baseballsoul);
			SupportSceneWorker worker = SceneManager.FindWorker<SupportSceneWorker>();
			if (worker != null)
			{
				// Only the manager list is refreshed on this path.
				yield return base.StartCoroutine(worker.RefleshManagerList());
			}
			this.ActivePlayerPanel.UpdateLatestManager(evolutionManager);
			// The new rarity shown is read back from the rebuilt card's info.
			this.ActivePlayerPanel.ManagerInfoPanel.SetParameter(evolutionManager, evolutionManager.info.rarity);
			yield return base.StartCoroutine(this.RaritySelectPanel.SetManagerParameter(evolutionManager));
			WindowManager.ChangeTopBarPosition(new Vector3(0f, 0f));
			// Unlike the player paths, the level-up cue is posted without a GameObject.
			SimpleTask ownerLevelUp = this.PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return this.WaitTask(ownerLevelUp);
			yield break;
		}

		/// <summary>
		/// Expects at least two entries: players[0] is the current player and players[1] the
		/// preview of the result. The preview's rarity becomes the request target. Sets mode 0 and
		/// builds the same eight-slot skill list as the success actions. It then picks the SP
		/// layout when the current rarity is 7, otherwise the normal layout.
		/// </summary>
		public void SetPlayerParameter(List<PlayerInfo> players, int costSoul, int costYp)
		{
			this.currentPanelType = 0;
			this.playerInfo = players[0];
			this.newRarity = players[1].rare;
			List<SkillDataProperty> list = new List<SkillDataProperty>();
			for (int i = 0; i < 8; i++)
			{
				int skillId = 0;
				if (players[0].skillList.Count > i)
				{
					skillId = players[0].skillList[i];
				}
				SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(skillId);
				if (spec != null)
				{
					list.Add(SkillDefines.CreateSkillDataProperty(spec));
				}
				else
				{
					list.Add(new SkillDataProperty());
				}
			}
			this.ManagerInfoPanel.gameObject.SetActive(false);
			this.PlayerInfoPanel.gameObject.SetActive(true);
			// players[0] and players[1] are passed as the before and after sides.
			this.PlayerInfoPanel.SetParameter(players[0], list, players[1]);
			if (players[0].rare == 7)
			{
				this.SetSpPlayerParameter(players, costSoul, costYp);
			}
			else
			{
				this.SetNormalPlayerParameter(players, costSoul, costYp);
			}
			// Re-enables the buttons, which may still be disabled from an earlier request.
			this.DecideButton.isEnabled = true;
			this.CancelButton.isEnabled = true;
		}

		/// <summary>
		/// Shows the SP layout and stores players[1]'s overlap count as the rebirth target. Each
		/// sprite name is the level prefix plus the overlap count, except that a count equal to
		/// rebirthMax uses the max sprite. For example, count 3 of max 5 gives level 3, and count 5
		/// of 5 gives max.
		/// </summary>
		public void SetSpPlayerParameter(List<PlayerInfo> players, int costSoul, int costYp)
		{
			this.panelRarity.SetActive(false);
			this.panelSpRarity.SetActive(true);
			this.newOverlapCount = players[1].orverlapCount;
			if (players[0].orverlapCount == players[0].rebirthMax)
			{
				this.SpBaseRarity.spriteName = "UIparts_SP_level_max";
			}
			else
			{
				this.SpBaseRarity.spriteName = "UIparts_SP_level_" + players[0].orverlapCount;
			}
			if (players[1].orverlapCount == players[1].rebirthMax)
			{
				this.SpAfterRarity.spriteName = "UIparts_SP_level_max";
			}
			else
			{
				this.SpAfterRarity.spriteName = "UIparts_SP_level_" + players[1].orverlapCount;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.GetText(TextId.COMM_ADDITION));
			// The addition text is followed by the result's remaining minus the current remaining;
			// for 30 and 22 that appends 8.
			stringBuilder.Append(players[1].remaining - players[0].remaining);
			this.SpAddDay.text = stringBuilder.ToString();
			StringBuilder stringBuilder2 = new StringBuilder();
			stringBuilder2.Append(this.GetText(TextId.SUPPORT_NEED_SP_SOUL_COUNT));
			// Costs are shown with comma grouping from StringConversion.CommaStyle.
			stringBuilder2.Append(StringConversion.CommaStyle(costSoul));
			this.SpCostSoul.text = stringBuilder2.ToString();
			StringBuilder stringBuilder3 = new StringBuilder();
			stringBuilder3.Append(this.GetText(TextId.SKILL_NEED_YP));
			stringBuilder3.Append(StringConversion.CommaStyle(costYp));
			stringBuilder3.Append(this.GetText(TextId.COMM_PARAMETER_YP));
			this.SpCostYp.text = stringBuilder3.ToString();
		}

		/// <summary>
		/// Shows the normal layout. Both rarities must be keys 1 to 5 of RaritySpriteNameDic, or
		/// the dictionary indexer throws KeyNotFoundException.
		/// </summary>
		public void SetNormalPlayerParameter(List<PlayerInfo> players, int costSoul, int costYp)
		{
			this.panelRarity.SetActive(true);
			this.panelSpRarity.SetActive(false);
			this.BaseRarity.spriteName = SupportChangeConfirmationPanel.RaritySpriteNameDic[players[0].rare];
			this.AfterRarity.spriteName = SupportChangeConfirmationPanel.RaritySpriteNameDic[players[1].rare];
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.GetText(TextId.COMM_ADDITION));
			stringBuilder.Append(players[1].remaining - players[0].remaining);
			this.AddDay.text = stringBuilder.ToString();
			StringBuilder stringBuilder2 = new StringBuilder();
			stringBuilder2.Append(this.GetText(TextId.SUPPORT_COST_SOUL));
			stringBuilder2.Append(StringConversion.CommaStyle(costSoul));
			this.CostSoul.text = stringBuilder2.ToString();
			StringBuilder stringBuilder3 = new StringBuilder();
			stringBuilder3.Append(this.GetText(TextId.SKILL_NEED_YP));
			stringBuilder3.Append(StringConversion.CommaStyle(costYp));
			stringBuilder3.Append(this.GetText(TextId.COMM_PARAMETER_YP));
			this.CostYp.text = stringBuilder3.ToString();
		}

		/// <summary>
		/// Sets mode 1 and records the manager and target rarity; this path always uses the normal
		/// layout. Both rarities must be keys of RaritySpriteNameDic.
		/// </summary>
		public void SetManagerParameter(ManagerCard manager, int rarity, int costSoul, int costYp)
		{
			this.currentPanelType = 1;
			this.managerInfo = manager;
			this.newRarity = rarity;
			this.panelRarity.SetActive(true);
			this.panelSpRarity.SetActive(false);
			this.PlayerInfoPanel.gameObject.SetActive(false);
			this.ManagerInfoPanel.gameObject.SetActive(true);
			this.ManagerInfoPanel.SetParameter(manager, rarity);
			this.BaseRarity.spriteName = SupportChangeConfirmationPanel.RaritySpriteNameDic[manager.info.rarity];
			this.AfterRarity.spriteName = SupportChangeConfirmationPanel.RaritySpriteNameDic[rarity];
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.GetText(TextId.COMM_ADDITION));
			// Added days are four per rarity step: going from rarity 2 to 4 appends (4 - 2) * 4 =
			// 8.
			stringBuilder.Append((this.newRarity - manager.info.rarity) * 4);
			this.AddDay.text = stringBuilder.ToString();
			StringBuilder stringBuilder2 = new StringBuilder();
			stringBuilder2.Append(this.GetText(TextId.SUPPORT_COST_SOUL));
			stringBuilder2.Append(StringConversion.CommaStyle(costSoul));
			this.CostSoul.text = stringBuilder2.ToString();
			StringBuilder stringBuilder3 = new StringBuilder();
			// Unlike the player paths, the YP cost label gets no trailing unit text.
			stringBuilder3.Append(this.GetText(TextId.SKILL_NEED_YP));
			stringBuilder3.Append(StringConversion.CommaStyle(costYp));
			this.CostYp.text = stringBuilder3.ToString();
			this.DecideButton.isEnabled = true;
			this.CancelButton.isEnabled = true;
		}

		/// <summary>
		/// Close callback for every failure route; it re-enables both buttons so the user can retry
		/// or cancel.
		/// </summary>
		private void OnCloseCautionPanel()
		{
			this.DecideButton.isEnabled = true;
			this.CancelButton.isEnabled = true;
		}

		public SkillPlayerInfoPanel PlayerInfoPanel;

		public SupportManagerInfoPanel ManagerInfoPanel;

		public SupportCautionPanel CautionPanel;

		public SupportRarityUpEffect SuccessEffect;

		public SupportSidePanel SidePanel;

		public SupportActivePlayerPanel ActivePlayerPanel;

		public SupportRarityPanel RaritySelectPanel;

		/// <summary>
		/// Reassigned by path lookup in Awake, so any inspector value is replaced.
		/// </summary>
		public GameObject panelRarity;

		public UILabel CostSoul;

		public UILabel CostYp;

		public UISprite BaseRarity;

		public UISprite AfterRarity;

		public UILabel AddDay;

		/// <summary>
		/// Reassigned in Awake as well; the SP child lookups all search under it.
		/// </summary>
		public GameObject panelSpRarity;

		public UILabel SpCostSoul;

		public UILabel SpCostYp;

		public UISprite SpBaseRarity;

		public UISprite SpAfterRarity;

		public UILabel SpAddDay;

		public UIButtonCustom CancelButton;

		public UIButtonCustom DecideButton;

		/// <summary>
		/// Current player set by SetPlayerParameter. It supplies the request id, the rarity-7 check
		/// in OnClick and the skill list after success.
		/// </summary>
		private PlayerInfo playerInfo;

		/// <summary>
		/// Current manager set by SetManagerParameter; its planLineId and spec are reused to build
		/// the upgraded card.
		/// </summary>
		private ManagerCard managerInfo;

		/// <summary>
		/// Target rarity sent by both rarity-up requests; set by either Set...Parameter method.
		/// </summary>
		private int newRarity;

		/// <summary>
		/// Target overlap count sent as the rebirth value; set only in SetSpPlayerParameter.
		/// </summary>
		private int newOverlapCount;

		/// <summary>
		/// 0 after SetPlayerParameter and 1 after SetManagerParameter; it is 0 before either call,
		/// and OnClick branches on it.
		/// </summary>
		private int currentPanelType;

		/// <summary>
		/// Maps rarities 1 to 5 to sprite names. Rarity 7 has no entry and is shown through the SP
		/// layout instead.
		/// </summary>
		private static readonly Dictionary<int, string> RaritySpriteNameDic = new Dictionary<int, string>
		{
			{
				1,
				"UIparts_icon_rarity_C"
			},
			{
				2,
				"UIparts_icon_rarity_B"
			},
			{
				3,
				"UIparts_icon_rarity_A"
			},
			{
				4,
				"UIparts_icon_rarity_S"
			},
			{
				5,
				"UIparts_icon_rarity_SS"
			}
		};
	}
}
