/*
 * Runs a three-round training session in which the player picks face-down cards. SetData resets
 * the board and, for TrainingStageData, stores the chosen set, shows the stamina gauge and sends
 * the start request; the response deducts stamina, posts a development-info update and fills the
 * card list. The session then plays the start animation and shuffle tweens, binds the drawers, and
 * for each round shows an event name, waits for a clicked card, sends the selection request, flips
 * the card, waits for its open cue, plays its effect and writes a log row. After the third round a
 * confirmation window opens, and closing it posts the finished cue. Cue handlers set selectedCard
 * and selectedCardOpened, and the coroutines poll those fields, while a single UIPlayTween plays
 * every tween group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;

using Zentenix.Define.OriginalPlayer;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	public partial class TrainingStage : CommonPanelBase, ICueReceiverBase, OriginalPlayerSceneWorker.IDataRecievable, ICueReceiver<OriginalPlayerCue> {
		/// <summary>
		/// eventNames index 0 is the start title, round n shows n + 1 and the peek shows 4, so at
		/// least five entries are needed. logs is indexed by round 0 to 2. staminaGauges index 0 is
		/// shown for stamina 1 and index 1 for stamina 3.
		/// </summary>
		[System.Serializable]
		public class UIElements {
			public UILabel labelTrainingName;
			public UISprite spriteTrainingIcon;
			public List<GameObject> staminaGauges;
			public List<TrainingStageCardDrawer> cardDrawers;
			public List<TrainingStageLog> logs;
			public GameObject cardHolder;
			public List<GameObject> eventNames;
			public GameObject eventNameHolder;
		}
		[System.Serializable]
		public class Animations {
			public GameObject startAnimation;
			public GameObject openTraining;
		}

		public UIElements ui = null;
		public Animations animations = null;

		public OriginalPlayerItemHolder itemHolder = null;

		private TrainingStageData _data;
		/// <summary>
		/// Shared by every tween coroutine; each call overwrites its group and target, so only one
		/// tween sequence is driven at a time.
		/// </summary>
		private UIPlayTween playTween;
		private Cue.CallBackTable<OriginalPlayerCue> cueCallbacks = null;

		/// <summary>
		/// Filled by the click cue only while null; _coWaitForCardOpenPhase resets it to null so
		/// that the first click after the reset wins.
		/// </summary>
		private TrainingStageCardDrawer selectedCard;
		private bool selectedCardOpened;

		/// <summary>
		/// Cards chosen in earlier rounds; they are never made clickable again.
		/// </summary>
		private List<TrainingStageCardDrawer> selectedCardList;
		/// <summary>
		/// One entry per finished round, handed to the confirmation window as _data.resultLog.
		/// </summary>
		private List<TrainingStageCardData> resultLogList;

		/// <summary>
		/// Holds the latest selection response; cleared on destroy.
		/// </summary>
		private ProtocolService.SelectTrainingCard.Response lastSelectCardResponse;

		/// <summary>
		/// Tween group ids that select which tweens under the target UIPlayTween plays.
		/// </summary>
		private static readonly int TWEEN_GRP_EVENT_TITLE = 50;
		private static readonly int TWEEN_GRP_PRE_SHUFFLE = 60;
		private static readonly int TWEEN_GRP_SHUFFLE = 70;
		private static readonly int TWEEN_GRP_POST_SHUFFLE = 200;
		private static readonly int TWEEN_GRP_CONFIRM_FINISH_OPEN = 3;

		/// <summary>
		/// Rounds are numbered 0 to NUM_STAGES - 1.
		/// </summary>
		private static readonly int NUM_STAGES = 3;

		private int currentStage;

		/// <summary>
		/// Passed as the select type to _coWaitForCardOpenPhase.
		/// </summary>
		private class CardSelectType {
			public static readonly int OPEN = 1;
			public static readonly int PEEK = 0;
		}

		public override void Awake()
		{
			base.Awake();
		}

		public override void Start()
		{
			// includeChildren lets tweens on the target's children run, and resetOnPlay restarts
			// each tween from its beginning.
			playTween = this.gameObject.AddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;

			AddCueReceiver(Cue.Stream.OriginalPlayer, this);

			base.Start();
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);

			if (selectedCardList != null) selectedCardList.Clear();
			if (resultLogList != null) resultLogList.Clear();
			lastSelectCardResponse = null;
			selectedCard = null;

			base.OnDestroy();
		}


		public void OnReceivedCue(OriginalPlayerCue cue) {
			if (cueCallbacks == null) {
				// Built lazily on the first cue; Execute dispatches by cue id to the two handlers
				// below.
				cueCallbacks = new Cue.CallBackTable<OriginalPlayerCue>() {
					{ OriginalPlayerCue.Id.OnTrainingCardClicked, handleCue_TrainingCardClicked },
					{ OriginalPlayerCue.Id.OnTrainingCardOpen, handleCue_TrainingCardOpen },
				};
			}
			cueCallbacks.Execute(cue);
		}

		private void handleCue_TrainingCardClicked(OriginalPlayerCue cue) {
			if (selectedCard == null) {
				selectedCard = cue.parameter as TrainingStageCardDrawer;
			}
		}

		private void handleCue_TrainingCardOpen(OriginalPlayerCue cue) {
			// Only the open cue of the currently selected card counts.
			if (cue.parameter == selectedCard) {
				selectedCardOpened = true;
			}
		}

		public void StartTraining() {
			StartCoroutine(_coStartTraining());
		}


		/// <summary>
		/// Visuals and per-session state are reset before branching; data of any other type leaves
		/// the board reset with no session started.
		/// </summary>
		public IEnumerator SetData(object data) {
			// reset
			foreach (TrainingStageCardDrawer d in ui.cardDrawers) {
				d.ShowReverseCard(false);
			}
			foreach (GameObject go in ui.eventNames) {
				NGUITools.SetActive(go, false);
			}
			foreach (TrainingStageLog log in ui.logs) {
				log.showDefaultPanel();
			}

			currentStage = 0;
			resultLogList = new List<TrainingStageCardData>();
			selectedCardList = new List<TrainingStageCardDrawer>();

			if (data is TrainingStageData) {
				yield return StartCoroutine(_coSetData_TrainingStageData(data as TrainingStageData));
			}
			else if (data is ResumeTrainingData) {
				yield return StartCoroutine(_coSetData_ResumeTrainingData(data as ResumeTrainingData));
			}
		}

		private IEnumerator _coSetData_TrainingStageData(TrainingStageData data) {
			_data = data;
			itemHolder.sceneData.SelectedTrainingSetData = _data.cardData;

			setStamina(_data.stamina);

			yield return StartCoroutine(StartOriginalPlayerTrainingRequest());
			
			yield return _coShowStage();

			// Started without yield, so SetData completes while the session plays on.
			StartCoroutine(_coStartTraining());
		}

		private IEnumerator _coStartTraining() {
			NGUITools.SetActive(ui.eventNames[0], true);
			yield return StartCoroutine(playAnimaion(animations.startAnimation, true));
			yield return new WaitForSeconds(0.9f);

			yield return StartCoroutine(_coShufflePhase());
			
			yield return StartCoroutine(_coSelectCardPhase(currentStage, false));
		}

		/// <summary>
		/// After round three this finishes the session; for earlier rounds this starts the next
		/// round.
		/// </summary>
		private IEnumerator _coNextPhase() {
			currentStage++;
			// After round 2 currentStage becomes 3, and 3 > 2 ends the session.
			if (currentStage > NUM_STAGES-1) {
				// おわり
				yield return StartCoroutine(_coEndPhase());
			} else {
				yield return StartCoroutine(_coSelectCardPhase(currentStage, false));
			}
		}

		/// <summary>
		/// num is the round index; when hasPeek is true, a peek round runs first.
		/// </summary>
		private IEnumerator _coSelectCardPhase(int num, bool hasPeek) {
			int eventNameIndex = num + 1;
			if (hasPeek) {
				yield return StartCoroutine(_coPeekPhase());
			}
			// Not awaited; a fixed 1.8 s wait stands in for the title tween.
			StartCoroutine(showEventName(eventNameIndex));
			yield return new WaitForSeconds(1.8f);
			// The callback runs after the card flips and before the open cue is awaited: it
			// reveals the result, locks the card and records it as used.
			yield return StartCoroutine(_coWaitForCardOpenPhase(CardSelectType.OPEN, () => { selectedCard.ShowResult(); selectedCard.isEnabled = false; selectedCardList.Add(selectedCard); }));
			yield return StartCoroutine(selectedCard.PlayEffect());

			// ログ
			yield return StartCoroutine(_coShowLog(num, selectedCard.getData()));

			// 次のステージへ
			yield return StartCoroutine(_coNextPhase());
		}

		private IEnumerator _coEndPhase() {
			selectedCardList.Clear();
			yield return new WaitForEndOfFrame();
			// おわりなので、おわりねー
			yield return StartCoroutine(showConfirmFinishWindow());
		}

		/// <summary>
		/// Pre-shuffle and shuffle play forward, then post-shuffle plays in reverse. Drawers are
		/// bound afterwards; cardList[0] is read before the count check, so cardList must not be
		/// empty, and binding stops at the shorter of the drawers and cardList.
		/// </summary>
		private IEnumerator _coShufflePhase() {
			yield return StartCoroutine(playAnimationByGroup(TWEEN_GRP_PRE_SHUFFLE, ui.cardHolder));
			yield return StartCoroutine(playAnimationByGroup(TWEEN_GRP_SHUFFLE, ui.cardHolder));
			yield return StartCoroutine(playAnimationByGroup(TWEEN_GRP_POST_SHUFFLE, ui.cardHolder, false));

			int index = 0;
			foreach (TrainingStageCardDrawer d in ui.cardDrawers) {
				yield return StartCoroutine(d.SetData(_data.cardList[index], itemHolder));
				index++;
				if (index >= _data.cardList.Count) {
					break;
				}
			}
		}

		/// <summary>
		/// Cards from earlier rounds stay disabled; the loop polls each fixed update until a click
		/// cue sets selectedCard.
		/// </summary>
		private IEnumerator _coWaitForCardOpenPhase(int cardSelectType, System.Action methodAfterClick = null) {
			setCardsClickableExcept(true, selectedCardList);
			selectedCard = null;
			selectedCardOpened = false;
			while(selectedCard == null) {
				yield return new WaitForFixedUpdate();
			}
			// All cards are locked so that no second click lands while the request is in flight.
			setCardsClickable(false);
			yield return StartCoroutine(SelectTrainingCardRequest(selectedCard.position, cardSelectType));
			yield return StartCoroutine(selectedCard.PlayReverseCard(true));
			
			if (methodAfterClick != null) {
				methodAfterClick();
			}

			while (!selectedCardOpened) {
				yield return new WaitForFixedUpdate();
			}
		}

		/// <summary>
		/// Shows event name 4, selects a card as a peek, locks it, pauses 0.9 s and flips it face
		/// down again.
		/// </summary>
		private IEnumerator _coPeekPhase() {
			StartCoroutine(showEventName(4));
			yield return new WaitForSeconds(1.8f);
			yield return StartCoroutine(_coWaitForCardOpenPhase(CardSelectType.PEEK, () => { selectedCard.isEnabled = false; }));
			yield return new WaitForSeconds(0.9f);
			yield return StartCoroutine(selectedCard.PlayReverseCard(false));
		}

		private IEnumerator _coShowLog(int index, TrainingStageCardData d) {
			yield return StartCoroutine(ui.logs[index].showEffect(d, itemHolder));
			resultLogList.Add(d);
		}

		/// <summary>
		/// Hides every title, shows the one at index, plays the title tween group on the holder and
		/// waits for it to finish. The true argument adds the finish delegate as one-shot, so it is
		/// removed after firing and stale flags from earlier plays cannot be set.
		/// </summary>
		private IEnumerator showEventName(int index) {
			foreach (GameObject go in ui.eventNames) {
				NGUITools.SetActive(go, false);
			}
			NGUITools.SetActive(ui.eventNames[index], true);

			bool isFinished = false;
			playTween.tweenGroup = TWEEN_GRP_EVENT_TITLE;
			playTween.tweenTarget = ui.eventNameHolder;
			EventDelegate.Add(playTween.onFinished, delegate() {
				isFinished = true;
			}, true);
			playTween.Play(true);
			while (!isFinished) {
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// Same wait pattern for any group and target; forward false plays the group in reverse.
		/// </summary>
		private IEnumerator playAnimationByGroup(int grp, GameObject target, bool forward = true) {
			bool isFinished = false;
			playTween.tweenGroup = grp;
			playTween.tweenTarget = target;
			EventDelegate.Add(playTween.onFinished, delegate () {
				isFinished = true;
			}, true);
			playTween.Play(forward);
			while (!isFinished) {
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForEndOfFrame();
		}

		private IEnumerator showConfirmFinishWindow() {
			// The window's alpha is zeroed before activation so it stays hidden until the open
			// tween plays.
			GameObject window = itemHolder.panelConfirmations[3];
			window.GetComponent<UIPanel>().alpha = 0;
			NGUITools.SetActive(window, true);
			window.GetComponent<PanelConfirmTrainingFinish>().SetCallback(PanelConfirmTrainingFinish.CALLBACK_TYPE_CLOSE, windowCloseCallback);
			// Results are attached before the window's SetData reads _data.
			_data.resultLog = resultLogList;
			yield return StartCoroutine(
				window.GetComponent<PanelConfirmTrainingFinish>().SetData(_data)
			);
			yield return StartCoroutine(playAnimationByGroup(TWEEN_GRP_CONFIRM_FINISH_OPEN, window));
		}

		private IEnumerator windowCloseCallback(object data) {
			yield return new WaitForEndOfFrame();
			PostCue(
				new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.OnTraininsFinished)
			);
		}

		private void setCardsClickable(bool b) {
			foreach (TrainingStageCardDrawer d in ui.cardDrawers) {
				d.isEnabled = b;
			}
		}

		private void setCardsClickableExcept(bool b, List<TrainingStageCardDrawer> list) {
			foreach (TrainingStageCardDrawer d in ui.cardDrawers) {
				if (!list.Contains(d)) d.isEnabled = b;
			}
		}

		/// <summary>
		/// Stamina 1 shows gauge 0 and 3 shows gauge 1; any other value, for example 2, leaves
		/// every gauge hidden.
		/// </summary>
		private void setStamina(int useStamina) {
			foreach (GameObject go in ui.staminaGauges) {
				NGUITools.SetActive(go, false);
			}
			if (useStamina == 1) {
				NGUITools.SetActive(ui.staminaGauges[0], true);
			} else if (useStamina == 3) {
				NGUITools.SetActive(ui.staminaGauges[1], true);
			}
		}


		private IEnumerator StartOriginalPlayerTrainingRequest() {
			StartOriginalPlayerTraining service = new StartOriginalPlayerTraining();
			service.request.cardSetId = _data.cardData.cardSetId;
			service.request.originalPlayerId = itemHolder.sceneData.SelectedDevelpmentData.playerInfo.originalPlayerId;
			service.onReceiveResponse += this.onReceiveStartOriginalPlayerTrainingResponse;
			yield return ProtocolManager.Request(service);
		}
		/// <summary>
		/// Subtracts this session's stamina from the player's development data, recomputes the
		/// recovery time string, posts the update cue carrying that data, then fills the card list
		/// from the response.
		/// </summary>
		private void onReceiveStartOriginalPlayerTrainingResponse(ProtocolServiceBase service) {
			service.onReceiveResponse -= this.onReceiveStartOriginalPlayerTrainingResponse;
			StartOriginalPlayerTraining.Response res = (StartOriginalPlayerTraining.Response)service.responseObject;
			itemHolder.sceneData.SelectedDevelpmentData.stamina -= _data.stamina;
			itemHolder.sceneData.SelectedDevelpmentData.recoverStaminaTime = OPTrainingDefines.GetTimeStringFromStamina(itemHolder.sceneData.SelectedDevelpmentData.stamina);
			PostCue( new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.UpdateDevelopInfo)
				.With(itemHolder.sceneData.SelectedDevelpmentData));
			setCardList(res.cardInfos);
		}

		private IEnumerator SelectTrainingCardRequest(int cardPosition, int selectType) {
			SelectTrainingCard service = new SelectTrainingCard();
			service.request.originalPlayerId = itemHolder.sceneData.SelectedDevelpmentData.playerInfo.originalPlayerId;
			service.request.cardPosition = cardPosition;
			service.onReceiveResponse += this.onReceiveSelectTrainingCardResponse;
			yield return ProtocolManager.Request(service);
		}
		private void onReceiveSelectTrainingCardResponse(ProtocolServiceBase service) {
			
			// Unsubscribes itself so the service instance cannot call back twice.
			service.onReceiveResponse -= this.onReceiveSelectTrainingCardResponse;
			SelectTrainingCard.Response res = (SelectTrainingCard.Response)service.responseObject;
			lastSelectCardResponse = res;
		}


		/// <summary>
		/// Reuses the drawer's existing data object or makes a new one, fills in the card info and
		/// its spec looked up by id, then rebinds the drawer.
		/// </summary>
		private IEnumerator _coSetSelectedCardData(TrainingStageCardDrawer cardDrawer, TrainingCardInfo info) {
			TrainingStageCardData cardData = cardDrawer.getData() == null ? new TrainingStageCardData() : cardDrawer.getData();
			cardData.cardInfo = info;
			cardData.cardSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(info.id);

			yield return StartCoroutine(cardDrawer.SetData(cardData, itemHolder));
		}

	}
}
