/*
 * Shows the training card choices for a player in two tabs, normal sets and special cards, and
 * lets the player shuffle the normal sets. SetData takes the training data, binds each normal
 * drawer to one entry of its normal card list and rebuilds the special card instances inside the
 * scroll view, then opens the normal tab. Shuffling blocks input through a cue and asks the server
 * for new set ids. The response handler replaces the normal card list, then the cards animate off
 * screen, are rebound and animate back before input is released. Start wires the button and toggle
 * handlers, and OnDestroy removes them and destroys the special card instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define.OriginalPlayer;
using Zentenix.ProtocolService;
using TrainingCardType = Zentenix.Define.CommonDefine.TrainingCardType;

namespace Zentenix {
	public class PanelTrainingSelect : CommonPanelBase, OriginalPlayerSceneWorker.IDataRecievable {
		/// <summary>
		/// Scene references assigned in the inspector; both toggles route to onToggleChange, which
		/// shows the panel matching each toggle's value.
		/// </summary>
		[System.Serializable]
		public class UIElements {
			public UIToggle toggleNormal;
			public UIToggle toggleSpecial;
			public UIButton buttonShuffle;
			public UIButton buttonReturn;
		}
		[System.Serializable]
		public class UIElementsNormal {
			/// <summary>
			/// SetData walks this list, not the data, so its length fixes how many normal sets are
			/// shown: with three drawers and two sets, the third drawer is cleared, given a
			/// placeholder image and disabled.
			/// </summary>
			public List<TrainingSetNormalDrawer> trainingSetList;
		}
		[System.Serializable]
		public class UIElementsSpecial {
			public UIButton buttonNext;
			public UIButton buttonBack;
			public UILabel labelCount;
			/// <summary>
			/// Parent of the instantiated special cards; SetData expects it to carry UIWrapContent,
			/// UIGrid and UIScrollView components.
			/// </summary>
			public GameObject specialCardScrollView;
			public GameObject specialCardPrefab;
		}
		[System.Serializable]
		public class Animations {
			public GameObject shuffle1;
			public GameObject shuffle2;
		}

		public UIElements ui = null;
		public UIElementsNormal uiNormal = null;
		public UIElementsSpecial uiSpecial = null;
		public Animations animations = null;

		public GameObject panelNormal = null;
		public GameObject panelSpecial = null;

		public OriginalPlayerItemHolder itemHolder = null;

		/// <summary>
		/// Set by SetData and read by the shuffle path, so SetData must have run before the shuffle
		/// button is used.
		/// </summary>
		private OriginalPlayerTrainingData _data = null;

		/// <summary>
		/// Local-space distance the scroll view is moved by one Next or Back click.
		/// </summary>
		private static readonly int SPECIAL_CARD_WIDTH = 220;

		/// <summary>
		/// Instances created by the last SetData; stays null until then.
		/// </summary>
		private List<GameObject> specialCardList = null;


		public override void Awake() {
			base.Awake();
		}

		public override void Start() {
			EventDelegate.Add(ui.toggleNormal.onChange, onToggleChange);
			EventDelegate.Add(ui.toggleSpecial.onChange, onToggleChange);
			EventDelegate.Add(ui.buttonReturn.onClick, onReturnClick);
			EventDelegate.Add(ui.buttonShuffle.onClick, onShuffleClick);

			EventDelegate.Add(uiSpecial.buttonNext.onClick, onSpecialNextClick);
			EventDelegate.Add(uiSpecial.buttonBack.onClick, onSpecialBackClick);

			base.Start();
		}

		public override void OnDestroy() {
			EventDelegate.Remove(ui.toggleNormal.onChange, onToggleChange);
			EventDelegate.Remove(ui.toggleSpecial.onChange, onToggleChange);
			EventDelegate.Remove(ui.buttonReturn.onClick, onReturnClick);
			EventDelegate.Remove(ui.buttonShuffle.onClick, onShuffleClick);

			EventDelegate.Remove(uiSpecial.buttonNext.onClick, onSpecialNextClick);
			EventDelegate.Remove(uiSpecial.buttonBack.onClick, onSpecialBackClick);
			
			// Destroys the special card instances this panel created before the base teardown.
			clearSpecialCardList();

			base.OnDestroy();
		}


		/// <summary>
		/// Closing is left to whichever receiver handles the posted cue.
		/// </summary>
		private void onReturnClick() {
			PostCue(
				new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.OnTrainingClose)
			);
		}

		private void onShuffleClick() {
			StartCoroutine(playShuffle());
		}

		private void onToggleChange() {
			NGUITools.SetActive(panelNormal, ui.toggleNormal.value);
			NGUITools.SetActive(panelSpecial, ui.toggleSpecial.value);
		}

		/// <summary>
		/// The target is computed from the current position, so two quick clicks from x = 0 end at
		/// -440 only if the first spring has finished; otherwise the second starts from a
		/// mid-spring position. The 5.5 is the spring strength.
		/// </summary>
		private void onSpecialNextClick() {
			Vector3 pos = uiSpecial.specialCardScrollView.transform.localPosition;
			SpringPanel.Begin(uiSpecial.specialCardScrollView.gameObject, pos + new Vector3(-SPECIAL_CARD_WIDTH, 0, 0), 5.5f);
		}

		private void onSpecialBackClick() {
			Vector3 pos = uiSpecial.specialCardScrollView.transform.localPosition;
			SpringPanel.Begin(uiSpecial.specialCardScrollView.gameObject, pos + new Vector3(SPECIAL_CARD_WIDTH, 0, 0), 5.5f);
		}


		/// <summary>
		/// The argument must be an OriginalPlayerTrainingData; any other type leaves _data null and
		/// the first read of normalCardList throws.
		/// </summary>
		public IEnumerator SetData(object data) {
			_data = data as OriginalPlayerTrainingData;
			
			// ノーマルカード
			int index = 0;
			foreach (TrainingSetNormalDrawer drawer in uiNormal.trainingSetList) {
				if (index < _data.normalCardList.Count) {
					yield return StartCoroutine(drawer.SetData(_data.normalCardList[index], itemHolder));
				} else {
					drawer.ClearData();
					// The placeholder uses the normal card type and the player type derived from
					// the player's main position.
					yield return StartCoroutine(drawer.SetCardImage((int)TrainingCardType.NORMAL, PlayerType.GetTypeByPosition(_data.opdevInfo.playerInfo.mainPosition), itemHolder));
					drawer.SetEnabled(false);
				}
				index++;
			}
			
			// スペシャルカード
			clearSpecialCardList();
			specialCardList = new List<GameObject>();
			foreach(TrainingCardDrawerData spcard in _data.specialCardList) {
				GameObject inst = NGUITools.AddChild(uiSpecial.specialCardScrollView, uiSpecial.specialCardPrefab);
				yield return StartCoroutine( inst.GetComponent<TrainingSetSpecialDrawer>().SetData(spcard, itemHolder) );
				specialCardList.Add(inst);
			}
			// Order matters: the wrap content is sorted, the grid lays children out, and only then
			// is the scroll view reset to its start.
			uiSpecial.specialCardScrollView.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
			uiSpecial.specialCardScrollView.GetComponent<UIGrid>().Reposition();
			uiSpecial.specialCardScrollView.GetComponent<UIScrollView>().ResetPosition();

			// Shows the special card count in brackets, for example four cards give "(4)".
			uiSpecial.labelCount.text = "(" + _data.specialCardList.Count.ToString() + ")";

			ui.toggleNormal.value = true;
			// Called directly so the panels match the toggles whether or not setting the value
			// raised onChange.
			onToggleChange();

			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// Two passes: tracked instances are destroyed at once, then any other children are queued
		/// for destruction. DetachChildren follows because Unity's Destroy is deferred to the end
		/// of the frame, and without it the grid would still count those children.
		/// </summary>
		private void clearSpecialCardList() {
			if (specialCardList != null) {
				foreach (GameObject go in specialCardList) {
					DestroyImmediate(go);
				}
				specialCardList.Clear();
			}
			for (int i = 0; i < uiSpecial.specialCardScrollView.transform.childCount; ++i) {
				Destroy(uiSpecial.specialCardScrollView.transform.GetChild(i).gameObject);
			}
			uiSpecial.specialCardScrollView.transform.DetachChildren();
		}

		private IEnumerator playShuffle() {
			PostCue(
				new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.DisableInput)
			);
			// The drawers rebound below read _data.normalCardList, which the response handler
			// replaces with the shuffled sets.
			yield return StartCoroutine(ShuffleNormalTrainingCardSetsRequest());

			// World positions are saved before the off-screen animation so each drawer can be put
			// back in its slot.
			List<Vector3> originalCardPositions = new List<Vector3>();
			foreach (TrainingSetNormalDrawer drawer in uiNormal.trainingSetList) {
				Vector3 pos = drawer.transform.position;
				originalCardPositions.Add(new Vector3(pos.x, pos.y, pos.z));
			}

			// 画面外に移動
			yield return StartCoroutine(playAnimaion(animations.shuffle1, true));

			// カードの内容を入れ替え
			int index = 0;
			foreach (TrainingSetNormalDrawer drawer in uiNormal.trainingSetList) {
				// Each drawer is hidden and moved back to its saved slot before shuffle2 brings
				// the cards back.
				drawer.GetComponent<UISprite>().alpha = 0;
				drawer.transform.position = originalCardPositions[index];
				// Drawers past the end of the new list keep their previous content.
				if(_data.normalCardList.Count > index) {
					yield return StartCoroutine(drawer.SetData(_data.normalCardList[index], itemHolder));
				}
				index++;
			}

			// 画面外から戻ってくる
			yield return StartCoroutine(playAnimaion(animations.shuffle2, true));

			PostCue(
				new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.EnableInput)
			);
		}
		private IEnumerator ShuffleNormalTrainingCardSetsRequest() {
			ShuffleNormalTrainingCardSets service = new ShuffleNormalTrainingCardSets();
			service.request.originalPlayerId = _data.opdevInfo.playerInfo.originalPlayerId;
			service.onReceiveResponse += this.onReceiveShuffleNormalTrainingCardSetsResponse;
			yield return ProtocolManager.Request(service);
		}
		/// <summary>
		/// The handler unsubscribes itself, then builds a fresh list from the returned set ids,
		/// looking each set's spec up from ApplicationModel and sharing the current player info
		/// with every entry.
		/// </summary>
		private void onReceiveShuffleNormalTrainingCardSetsResponse(ProtocolServiceBase service) {
			service.onReceiveResponse -= this.onReceiveShuffleNormalTrainingCardSetsResponse;
			ShuffleNormalTrainingCardSets.Response res = (ShuffleNormalTrainingCardSets.Response)service.responseObject;
			_data.normalCardList = new List<TrainingCardDrawerData>();
			foreach(int setId in res.cardSetIds) {
				TrainingCardDrawerData data = new TrainingCardDrawerData();
				data.cardSetId = setId;
				data.cardSetSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCardSet(setId);
				data.opdevInfo = _data.opdevInfo;
				_data.normalCardList.Add(data);
			}
		}
	}
}
