/*
 * Confirms that a player will be revived and sends the revival request. SetParameter must run
 * first. It stores the target and the two costs, creates the mini card once, colours each cost
 * label red when the player holds too little, and fills the messages with player names. Decide
 * sends GetRevivalPlayer for the owned player's id. On OK, the points and the side panel are
 * updated, the owner level-up check runs and PackOpenPanel opens with the revived player. Known
 * shortage statuses open CautionPanel with the matching type, and any other status opens the
 * system error dialog.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix {

	public class SupportRevivalConfirmationPanel : UIElement
	{
		public SupportCautionPanel CautionPanel;
		public SupportSidePanel SidePanel;
		public SupportRevivalPlayerPanel RevivalPanel;
		public SupportPackOpenPanel PackOpenPanel;
		public Camera CardCamera;
		public GameObject MiniCardRoot;
		public GameObject MiniCard;
		public UILabel CostSoul;
		public UILabel CostYp;
		public UILabel GetMessage;
		public UILabel CautionMessage;
		public UIButtonCustom DecideButton;
		public UIButtonCustom CancelButton;

		/// <summary>
		/// Set by SetParameter. It holds the owned target, its transformed form and the resulting
		/// revived player.
		/// </summary>
		private Zentenix.ProtocolService.Param.RevivalPlayerInfo revivalPlayer;
		private int costSoul;
		private int costYp;

		private void Start()
		{
			EventDelegate.Add(DecideButton.onClick, new EventDelegate.Callback(this.OnClick));
			EventDelegate.Add(CancelButton.onClick, new EventDelegate.Callback(this.OnClick));

			DecideButton.isEnabled = true;
			CancelButton.isEnabled = true;

			Basic.AllowInput = true;
		}

		/// <summary>
		/// Removes the mini card that SetParameter added under MiniCardRoot before the base cleanup
		/// runs.
		/// </summary>
		public override void OnDestroy()
		{
			MiniCardDrawer miniCardObject = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			if (miniCardObject != null)
			{
				UnityEngine.Object.Destroy(miniCardObject.gameObject);
			}
			base.OnDestroy();
		}

		private void OnClick()
		{
			if (UIButton.current == DecideButton) {
				StartCoroutine(GetRevivalPlayer());
				SeHandler.Instance.Play(SystemSeID.Click);
			} else if (UIButton.current == CancelButton) {
				SeHandler.Instance.Play(SystemSeID.Cancel);
			}
		}

		/// <summary>
		/// Shows the transformed target. If its converted info has a cardId of 0, the owned player
		/// is shown instead. The BigCard scene opens even when no worker is found.
		/// </summary>
		private void OnDoubleClickMiniCard(GameObject obj)
		{
			SupportSceneWorker worker = SceneManager.FindWorker<SupportSceneWorker>();
			if (worker != null) {
				//変身後のプレイヤーを表示
				ProtocolService.Param.PlayerInfo pl = ScoutExtension.ToPlayerInfo(revivalPlayer.targetPlayerInfo);
				if (pl.cardId == 0) {
					pl = revivalPlayer.targetPlayerInfoOwn;
				}
				worker.SetBigCardPlayerInfo(pl);
			}

			SceneManager.AddScene(ScenePattern.BigCard);

			SeHandler.Instance.Play(SystemSeID.Click);
		}

		private void OnClickBigPlayerCard(ProtocolService.Param.HitPlayerInfo info)
		{
			SupportSceneWorker worker = SceneManager.FindWorker<SupportSceneWorker>();
			if (worker != null)
			{
				worker.SetBigCardPlayerInfo(info.hitPlayer);
			}
			SceneManager.AddScene(ScenePattern.BigCard);
		}
		private void OnClickMainBack()
		{
		}

		public void SetParameter(ProtocolService.Param.RevivalPlayerInfo player, int soul, int yp)
		{
			revivalPlayer = player;
			costSoul = soul;
			costYp = yp;

			MiniCardDrawer miniCardObject = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			if (miniCardObject == null)
			{
				// The mini card is created only once and reused by later SetParameter calls. Its
				// double-click handler ignores its argument and passes item.
				GameObject item = NGUITools.AddChild(MiniCardRoot, this.MiniCard);
				miniCardObject = item.GetComponent<MiniCardDrawer>();
				miniCardObject.OnDoubleClickAction = (obj) => { OnDoubleClickMiniCard(item); };
			}
			miniCardObject.SetPlayerInfo(revivalPlayer.targetPlayerInfoOwn);

			ProtocolService.Param.PointInfo point = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;

			StringBuilder costSoulStr = new StringBuilder();
			costSoulStr.Append(GetText(TextId.SUPPORT_COST_SOUL));
			costSoulStr.Append(StringConversion.CommaStyle(costSoul));
			CostSoul.text = costSoulStr.ToString();
			// The cost turns red when it is more than the soul held; a cost of 1,200 against 1,000
			// soul is shown in red, and a cost of 1,000 stays white.
			if (costSoul > point.baseballsoul)
			{
				CostSoul.color = new Color32(255, 80, 80, 255);
			}
			else
			{
				CostSoul.color = new Color32(255, 255, 255, 255);
			}
			
			StringBuilder costYpStr = new StringBuilder();
			costYpStr.Append(GetText(TextId.SKILL_NEED_YP));
			costYpStr.Append(StringConversion.CommaStyle(costYp));
			costYpStr.Append(GetText(TextId.COMM_PARAMETER_YP));	//YP
			CostYp.text = costYpStr.ToString();
			// YP cost is checked against pointInfo.ap.
			if (costYp > point.ap)
			{
				CostYp.color = new Color32(255, 80, 80, 255);
			}
			else
			{
				CostYp.color = new Color32(255, 255, 255, 255);
			}

			PlayerListItemProperty prop = new PlayerListItemProperty(revivalPlayer.targetPlayerInfoOwn);
			// PlayerName is set to the owned player before the caution text is read, then to the
			// revived player before the get message is read. Reordering these lines changes which
			// name each message shows.
			SetWildCard(TextWildCard.PlayerName, prop.Spec.FullName);

			StringBuilder CautionStr = new StringBuilder();
			CautionStr.Append(GetText(TextId.SUPPORT_REVIVAL_CAUTION));
			CautionMessage.text = CautionStr.ToString();

			//変身プレイヤーの名前を表示
			PlayerListItemProperty getprop = new PlayerListItemProperty(ScoutExtension.ToPlayerInfo(revivalPlayer.revivalPlayer));
			SetWildCard(TextWildCard.PlayerName, getprop.Spec.FullName);

			StringBuilder getStr = new StringBuilder();
			getStr.Append(GetText(TextId.SUPPORT_REVIVAL_GET));
			GetMessage.text = getStr.ToString();
		}

		/// <summary>
		/// The wait ends once the response handler has run, whatever the status was, so error
		/// responses also finish this coroutine.
		/// </summary>
		private IEnumerator GetRevivalPlayer()
		{
			bool isLoaded = false;

			RequestGetRevivalPlayer(revivalPlayer.targetPlayerInfoOwn.playerId, (res) => {
				isLoaded = true;
			});

			while (!isLoaded)
				yield return null;
		}

		private void RequestGetRevivalPlayer(long playerId, System.Action<ProtocolService.GetRevivalPlayer.Response> onAction)
		{
			ProtocolService.GetRevivalPlayer protocol = new ProtocolService.GetRevivalPlayer();
			protocol.request.playerId = playerId;

			ProtocolManager.Request(protocol);
			protocol.onReceiveResponse += (serviceBase) => {
				ProtocolService.GetRevivalPlayer.Response response = serviceBase.responseObject as ProtocolService.GetRevivalPlayer.Response;
				// Only status OK goes on to the success flow; every other status stops at a
				// caution panel or an error dialog.
				switch ((ProtocolStatusCode)response.status) {
				case ProtocolStatusCode.OK:
					{
						StartCoroutine(RequestGetRevivalPlayerSuccessAction(response));
					}
					break;

				//YPが足りない
				case ProtocolStatusCode.LACK_OF_POINT:
					{
						CautionPanel.SetPanelType(SupportCautionPanel.PanelType.YPLack, null);
						CautionPanel.Open();
					}
					break;

				//ソウルが足りない
				case ProtocolStatusCode.ErrorSupportSoulLack:
					{
						CautionPanel.SetPanelType(SupportCautionPanel.PanelType.SoulLack, null);
						CautionPanel.Open();
					}
					break;

				//回復支援リソースが足りない
				case ProtocolStatusCode.ErrorSupportRemainingLack:
					{
						CautionPanel.SetPanelType(SupportCautionPanel.PanelType.RemainingLack, null);
						CautionPanel.Open();
					}
					break;

				case ProtocolStatusCode.ErrorSupportSSPlayerLack:
					{
						CautionPanel.SetPanelType(SupportCautionPanel.PanelType.SSPlayerLack, null);
						CautionPanel.Open();
					}
					break;

				default:
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, null);
					}
					break;

				}

				// The callback runs after every branch, which is what releases GetRevivalPlayer's
				// wait loop.
				if (onAction != null) onAction(response);
			};
		}

		private IEnumerator RequestGetRevivalPlayerSuccessAction(ProtocolService.GetRevivalPlayer.Response response)
		{
			// Input stays blocked only while the top bar applies the new point info; the owner
			// level-up check runs after input is allowed again.
			WindowManager.InputGuard(true);

			SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(response.pointInfo));
			yield return WaitTask(taskPoint);

			WindowManager.InputGuard(false);

			SimpleTask ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent).With(this.gameObject));
			yield return WaitTask(ownerLevelUp);

			// The side panel shows the soul count from the response, not from the cached point
			// info.
			SidePanel.UpdateBaseballSoulNum(response.pointInfo.baseballsoul);
			StartCoroutine(CoActionTween(DecideButton.gameObject, null));
			PackOpenPanel.gameObject.SetActive(true);
			PackOpenPanel.gameObject.GetComponent<UIPanel>().alpha = 1.0f;
			// Waits until PackOpenPanel has been set up with the revived player before the
			// coroutine ends.
			yield return StartCoroutine(PackOpenPanel.SetParameter(response.revivalPlayer));

			yield break;
		}

	}

}
