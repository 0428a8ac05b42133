/*
 * Runs the result panel for a high-cost scout retry. A HighCostScoutCardSet cue stores the
 * remaining count and result player and starts CoPlayHighCostScout. That coroutine updates the top
 * bar points and, for abendType 0, plays the card-open animation. It then waits for the server's
 * retry cost, fills the labels and the new and previous cards, and starts the countdown or times
 * out before opening the panel. The retry button goes through BonusConfirmPanel, whose callback
 * posts HighCostScoutStart. The decide button runs CoDecisionHighCostScout, which uses timeOut to
 * pick a request, plays the scout animation, refreshes scout info, posts MainPanelUpdate and
 * closes.
 */
using System.Collections;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;
using System.Collections.Generic;



namespace Zentenix
{
	public class HighCostChallengePanel : UIElement, ICueReceiver<ScoutCue>
	{
		[System.Serializable]
		public class PanelCollection
		{
			public UIButtonCustom retryButton;
			public UILabel retryButtonLabel;
			public GameObject newPlayer;
			public GameObject ownPlayer;
			public GameObject miniCardArea;
			public GameObject cardParent;

			public UILabel caption;
			public UILabel remaining;
			public BonusCountValues timer;
			public GameObject effect;

		}

		public PanelCollection collection;

		/// <summary>
		/// Prefab instantiated under miniCardArea to show the previous player.
		/// </summary>
		public GameObject miniCard;
		public ScoutAnimationManager scoutAnimationManager;
		ScoutSceneWorker worker;
		GameObject card;

		Camera scoutSceneCamera;
		Cue.CallBackTable<ScoutCue> callBackTable;
		ScoutModel Scout;

		/// <summary>
		/// True from OpenPanel until ClosePanel; HighCostTimeOut reads it to decide whether to
		/// close the confirm panel.
		/// </summary>
		bool openFlg;
		/// <summary>
		/// Set by HighCostTimeOut and cleared by HitPlayerInfoSet; it selects the request made when
		/// the player decides.
		/// </summary>
		bool timeOut;

		/// <summary>
		/// Comes from the card-set cue and is replaced by the evolution player when the decision
		/// happens after a timeout; both animations use it.
		/// </summary>
		ProtocolService.Param.HitPlayerInfo resultPlayer;
		/// <summary>
		/// A negative value is shown as 0, and any value of 0 or less disables retry.
		/// </summary>
		int remainingNum;
		/// <summary>
		/// 通信前に出す現在使用済みつくたま数を保存しておく
		/// </summary>
		int useYCpoint;

		void Start()
		{
			AddCueReceiver(Cue.Stream.Scout, this);
			worker = SceneManager.FindWorker<ScoutSceneWorker>();
			scoutSceneCamera = FindElement<ScoutMainPanel>().scoutSceneCamera;
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			miniCard = null;
			base.OnDestroy();
		}

		public void OnReceivedCue(ScoutCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>
				{
					{ ScoutCue.Id.MainPanelOpen, OnReceivedCue_MainPanelOpen },
					{ ScoutCue.Id.HighCostScoutCardSet, OnReceivedCue_CardSet },
					{ ScoutCue.Id.HighCostScoutStart, (c) => ScoutAnimPanelControl(true) },
					{ ScoutCue.Id.HighCostScoutRetry, (c) => ScoutAnimPanelControl(false) },
					{ ScoutCue.Id.BonusTimeEnd, (c) => HighCostTimeOut((Zentenix.Scout.ScoutBonusId)c.parameter) },
					{ ScoutCue.Id.HighCostPanelClose, (c) => ClosePanel() },
				};
			}
			callBackTable.Execute(cue);
		}

		void OnReceivedCue_MainPanelOpen(ScoutCue cue)
		{
			if (this.Scout == null)
			{
				// Only the first MainPanelOpen assigns the model; later ones are ignored.
				this.Scout = (ScoutModel)cue.parameter;
			}
		}

		public void ScoutAnimPanelControl(bool scouAnime)
		{
			scoutAnimationManager.gameObject.SetActive(scouAnime);
		}

		void OnReceivedCue_CardSet(ScoutCue cue)
		{
			var p = (ScoutCue.HighCostCardParam)cue.parameter;
			remainingNum = p.info.remaining;
			resultPlayer = p.info.resultPlayer;

			// The fields are assigned before the coroutine starts because the animation inside
			// reads resultPlayer.
			StartCoroutine(CoPlayHighCostScout(p.info, p.abendType));
		}

		public IEnumerator CoPlayHighCostScout(ProtocolService.PlayHighCostScout.Response highCostScout, int abendType)
		{
			// The animation waits for the top bar's point update to finish.
			var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(highCostScout.pointInfo));
			yield return WaitTask(task);
			// A nonzero abendType skips the card-open animation, and the top bar is never hidden
			// on that path.
			if (abendType == 0)
			{
				worker.ChangeVisibleTopBar(false);
				yield return StartCoroutine(scoutAnimationManager.ScoutHighCostBonusCardOpen(resultPlayer));
			}
			scoutAnimationManager.gameObject.SetActive(false);

			//GetUseSCCountが終了するまで待つ
			bool finish = false;

			// The request reports through a callback, so a flag is polled once per frame until the
			// response stores the cost.
			ProtocolCommon.RequestGetUseSCCount(Define.CommonDefine.ConsumptionSce.ScoutHighCostContinued, (response) =>
			{
				finish = true;
				useYCpoint = response.useSC;
			});

			while (!finish)
			{
				yield return null;
			}

			SetWildCard(TextWildCard.ValueOwnedYcTsukutama, useYCpoint.ToString());
			collection.retryButtonLabel.text = GetText(TextId.SCOUT_RETRY_COST);

			// This runs before the timer check, so a timeout detected just below overrides the
			// retry enabling and timeOut reset done here.
			HitPlayerInfoSet(highCostScout.resultPlayer);
			// An empty time string means the bonus has already ended, which puts the panel into
			// the timed-out state.
			if (worker.timer.GetTimeString() != string.Empty)
			{
				collection.timer.BonusEffectSet(1, worker.timer.GetTimeString());
			}
			else
			{
				HighCostTimeOut(Zentenix.Scout.ScoutBonusId.HighCost);
			}
			// One frame passes before the top bar returns and the panel opens.
			yield return null;
			worker.ChangeVisibleTopBar(true);
			OpenPanel();
		}

		public void OnClickYCButton()
		{
			SeHandler.Instance.Play(0);
			// When the balance covers useYCpoint, the confirm panel's OK calls
			// StartHighCostChallenge with true.
			PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.BonusConfirmPanelOpen)
				.With(new ScoutCue.BonusConfirmParam
				{
					act = StartHighCostChallenge,
					type = Zentenix.Scout.ScoutCautionPanelType.ScoutReplyConfirm,
					useYC = useYCpoint
				}));

		}


		public void OndecideButton()
		{
			SeHandler.Instance.Play(0);
			StartCoroutine(CoDecisionHighCostScout());
		}


		void StartHighCostChallenge(bool ycFlg)
		{
			// The flag is forwarded with the cue; false also closes this panel.
			PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.HighCostScoutStart).With(ycFlg));
			//YC使用だけキャンセルした場合
			if (!ycFlg)
			{
				ClosePanel();
			}
		}


		public void HighCostTimeOut(Zentenix.Scout.ScoutBonusId id)
		{
			// Timeouts of other bonus ids are ignored.
			if (id != Zentenix.Scout.ScoutBonusId.HighCost)
			{
				return;
			}
			timeOut = true;
			collection.retryButton.isEnabled = false;
			collection.timer.gameObject.SetActive(false);

			// The confirm panel is closed only while this panel is open, so a stale confirm cannot
			// start a retry after the bonus ends.
			if (openFlg)
			{
				FindElement<BonusConfirmPanel>().ConfirmPanelClose();
			}
		}

		public void HitPlayerInfoSet(ProtocolService.Param.HitPlayerInfo hitPlayer)
		{
			timeOut = false;
			collection.retryButton.isEnabled = true;
			collection.timer.gameObject.SetActive(true);
			// The big card is the newly hit player, and the mini card is the player from before
			// the retry.
			AddHigCostCard(hitPlayer.hitPlayer, hitPlayer.player);

			//ニューの表示非表示設定
			if (hitPlayer.compStatus == 0)
			{
				collection.newPlayer.SetActive(true);
				collection.ownPlayer.SetActive(false);
			}
			else
			{
				collection.ownPlayer.SetActive(true);
				collection.newPlayer.SetActive(false);
			}
			// Even without a timeout, retry is disabled once no attempts remain.
			if (remainingNum <= 0)
			{
				collection.retryButton.isEnabled = false;
			}
		}

		public void AddHigCostCard(PlayerInfo info, PlayerInfo beforeInfo)
		{
			PlayerInfoExtends playerInfo = new PlayerInfoExtends();
			playerInfo.playerInfo = info;

			// Earlier cards are destroyed so that each call leaves a single big card.
			foreach (Transform child in collection.cardParent.transform)
			{
				Destroy(child.gameObject);
			}

			PlayerSpec playerSpec = playerInfo.playerInfo.GetPlayerSpec();
			int cost = playerSpec.Cost;
			SetWildCard(TextWildCard.ValueCost, cost.ToString());
			collection.caption.text = GetText(TextId.SCOUT_RETRY_CAPTION);

			// For example, remainingNum -1 is shown as 0.
			int count = remainingNum < 0 ? 0 : remainingNum;
			SetWildCard(TextWildCard.ValueTrialNumber, count.ToString());
			collection.remaining.text = GetText(TextId.SCOUT_RETRY_COUNT);

			// New Card.
			StartCoroutine
			(
				worker.CoLoadBigCardTexture(playerInfo,
									  collection.cardParent,
									  scoutSceneCamera,
									  BigCardLoader.Mode.CardOnly,
									  c => c.RemainingLabelHide()
			   ));


			// 比較する前の情報.
			foreach (Transform child in collection.miniCardArea.transform)
			{
				Destroy(child.gameObject);
			}
			GameObject beforeObj = AddChild(collection.miniCardArea, miniCard);

			// レイヤーの設定.
			Transform beforeObjTransform = beforeObj.transform;
			// The mini card's whole hierarchy is moved to the UITop layer so it renders with this
			// panel.
			WindowManager.ChangeLayersRecursively(beforeObjTransform, LayerMask.NameToLayer("NGUI : UITop"));
			MiniCardDrawer miniCardDrawer = beforeObj.GetComponent<MiniCardDrawer>();
			miniCardDrawer.SetPlayerInfo(beforeInfo);
			miniCardDrawer.EnableDragAndDrop = false;
			// A double click opens the big card for whichever player the drawer currently holds.
			miniCardDrawer.OnDoubleClickAction = target =>
			{
				worker.OpenBigCard(miniCardDrawer.Info);
			};
		}

		private IEnumerator CoDecisionHighCostScout()
		{
			var isDecisionHighCost = false;
			// Before a timeout the player decides on the retry result; after one, leave-bonus info
			// is requested instead and its evolution player replaces resultPlayer.
			if (!timeOut)
			{
				worker.RequestDecisionHighCostScout(response =>
				{
					isDecisionHighCost = true;
				});
			}
			else
			{
				worker.RequestGetSpearLeaveBonusInfo(response =>
				{
					isDecisionHighCost = true;
					resultPlayer = response.evolutionPlayer;
				});
			}
			// Both requests use callbacks, so the coroutine polls the flag once per frame.
			while (!isDecisionHighCost)
			{
				yield return null;
			}
			// ガチャを引いてるように見せる為に、スカウト結果部分をみせるタイミングも、スカウトボタン押下時には、見せる形で良いと思います。
			// 必要なのはそこだけです。
			scoutAnimationManager.gameObject.SetActive(true);
			yield return StartCoroutine(worker.CoRequestGetScoutInfo(false));

			worker.ChangeVisibleTopBar(false);
			var hitPlayerList = new List<ProtocolService.Param.HitPlayerInfo> { resultPlayer };
			// ChangeVisibleTopBar is passed so the animation can show and hide the top bar itself.
			yield return StartCoroutine(scoutAnimationManager.ScoutHighCostBonusStart(hitPlayerList, worker.ChangeVisibleTopBar));

			scoutAnimationManager.gameObject.SetActive(false);

			//ガチャボタン押して数字がすぐ変化しないように先に更新する
			yield return StartCoroutine(worker.CoRequestGetScoutInfo(false));
			PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelUpdate));
			yield return null;
			ClosePanel();
		}

		void ClosePanel()
		{
			// openFlg is cleared before closing, so later timeouts no longer touch the confirm
			// panel.
			openFlg = false;
			Close();
			collection.effect.SetActive(false);
		}

		void OpenPanel()
		{
			openFlg = true;
			collection.effect.SetActive(true);
			Open();
		}
	}
}
