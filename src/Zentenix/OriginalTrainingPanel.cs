/*
 * Runs a card-picking training screen. SetParameter either starts a new session or resumes an
 * interrupted one through a server request, lays out the cards and plays the opening animation
 * chain, which can be skipped. Card taps are then handled by OnClick, which starts
 * SelectedTrainingCard for each pick. The coroutines and button handlers coordinate through the
 * integer startAnimeState, the server-filled cardInfoList and the growing selectCardInfoList.
 * Input is only acted on in the StartAnimeFinish or SelectCardFinish states. Each Request helper
 * fills shared fields inside its response callback before calling the caller's callback, and the
 * caller waits for that by checking a flag once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using Zentenix;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// 強化トレーニング中の各見た目を管理するクラス
	/// むげんトレ
	/// </summary>
	public class OriginalTrainingPanel : UIElement 
	{
		/// <summary>
		/// Inspector references for the header area: the set icon and name, the chance-time bar,
		/// the scout-glasses buttons and the remaining-use label.
		/// </summary>
		public UISprite TrainingSetIcon;
		public UILabel TrainingSetName;
		public GameObject ChanceTimeBar;
		public UILabel LeftChanceTime;
		public UIButtonCustom ScoutGlassesButton;
		public UIButtonCustom ScoutGlassesDecideButton;
		public UIButtonCustom ScoutGlassesCancelButton;
		public UILabel LeftScoutGlassesNum;
		/// <summary>
		/// Result log rows, indexed by pick order. Index 3 is the extra row unlocked by a
		/// last-chance success, and its LastBonusLock is assumed to be assigned.
		/// </summary>
		public List<TrainingLog> TrainingLogList;

		public Camera CardCamera;
		/// <summary>
		/// Card objects indexed by TrainingCardInfo.position. When the opening animation is
		/// skipped, this list is replaced with fresh instances built from TrainingCardItems.
		/// </summary>
		public List<GameObject> TrainingCardList;
		/// <summary>
		/// Prefabs used to rebuild TrainingCardList when the opening animation is skipped.
		/// </summary>
		public List<GameObject> TrainingCardItems;
		public UIButtonCustom SkipButton;
		public GameObject CardEffectRoot;
		public GameObject CardPreShuffleAnime;
		public GameObject CardShuffleAnime;
		public GameObject CardSetupAnime;
		public GameObject TrainingStartAnime;
		public GameObject TrainingStartEffect;
		public GameObject CardOpenEffect;
		public GameObject LastChanceEffect;
		public GameObject LastChanceSuccessEffect;
		public GameObject ReachEffect;
		public GameObject ChooseOneEffect;

		public GameObject TrainingFinishDialog;
		public GameObject ScoutGlassesDialog;
		public GameObject TrainingPanelOpen;
		public GameObject TrainingPanelContinue;

		// トレーニングログ
		[System.Serializable]
		public class TrainingLog
		{
			/// <summary>
			/// LogLabelRoot and ResultLogRoot are toggled separately, so a row can show its label
			/// before any result is filled in.
			/// </summary>
			public GameObject LogRoot;
			public GameObject LogLabelRoot;
			public GameObject ResultLogRoot;
			public UISprite ResultIcon;
			public UILabel ResultName;
			public UILabel ResultUpNum;
			public GameObject ResultEffect;
			public GameObject LastBonusLock;
		}


		/// <summary>
		/// Player passed to SetParameter. Update shows the timer only while this is set, and every
		/// request reads its originalPlayerId.
		/// </summary>
		private OriginalPlayerDevelopmentInfo originalPlayer;
		
		private TrainingCardSetSpec cardSetSpec;

		/// <summary>
		/// Card layout from the server. It is assigned only inside the start or resume response
		/// callbacks, so it is valid only after SetParameter's wait loop ends.
		/// </summary>
		private List<TrainingCardInfo> cardInfoList;

		/// <summary>
		/// Remaining scout-glasses uses as reported by the server. It decides whether the glasses
		/// button is enabled and fills the use-count label.
		/// </summary>
		private int glassesNum;

		/// <summary>
		/// Phases of the screen. They are stored in startAnimeState as int, and the handlers
		/// compare against them to decide whether a tap is accepted.
		/// </summary>
		private enum StartAnimeState{
			ChanceTime,
			PowerTraining,
			PreShuffle ,
			Shuffle,
			Setup,
			TrainingStart,
			StartAnimeFinish,
			SelectCard,
			OpenCard,
			LastChanceReach,
			LastChanceSuccess,
			ChooseOne,
			ScoutGlasses,	// 遠視
			SelectCardFinish,
		}

		private int startAnimeState = (int)StartAnimeState.ChanceTime;

		/// <summary>
		/// Cards picked so far in this session, in pick order. Its Count is also the index of the
		/// next log row.
		/// </summary>
		private List<TrainingCardInfo> selectCardInfoList;
		
		/// <summary>
		/// Number of picks that ends the session. SetParameter resets it to 3, and a last-chance
		/// success raises it to 4.
		/// </summary>
		private int selectCardMax ;

		/// <summary>
		/// Last countdown value shown, in seconds. Update rewrites the label only when the value
		/// differs, so resetting this to 0 forces a refresh.
		/// </summary>
		private double restTimer = 0;

		/// <summary>
		/// Copied from the start or resume response and passed to every card drawer so cards render
		/// in hard or chance-time style.
		/// </summary>
		private bool bHardTrainingEnable;
		private bool bChanceTimeEnable;
		
		/// <summary>
		/// Set by OnSkip while card taps and the skip button are bound to it. The opening animation
		/// loops check it every frame.
		/// </summary>
		private bool bCardAnimeSkip;

		/// <summary>
		/// スカウトグラスを使用した場合にtrue
		/// トレーニング終了ダイアログでお金の入手量が変わるため
		/// </summary>
		private bool bGlassUsed = false;

		/// <summary>
		/// All three glasses buttons share OnGlass, which tells them apart by UIButton.current.
		/// Card taps start bound to OnSkip and are rebound to OnClick once the opening finishes.
		/// </summary>
		void Start () {
			EventDelegate.Add(this.ScoutGlassesButton.onClick, OnGlass);
			EventDelegate.Add(this.ScoutGlassesDecideButton.onClick, OnGlass);
			EventDelegate.Add(this.ScoutGlassesCancelButton.onClick, OnGlass);
			EventDelegate.Add(this.SkipButton.onClick, OnSkip);
			foreach(var card in TrainingCardList){
				UIButtonCustom button = card.GetComponent<UIButtonCustom>();
				EventDelegate.Add(button.onClick, OnSkip);
			}

			// The glasses button stays disabled until SetParameter ends and knows the remaining
			// count.
			this.ScoutGlassesButton.isEnabled = false;

			GameObject obj = UnityExtention.FindChildPath(this.gameObject, "Scout_Glasses/Button_Plus");
			if(obj != null){
				obj.SetActive(false);
			}

		}

		/// <summary>
		/// Refreshes the chance-time countdown. The timer type depends on whether the scene worker
		/// gives this player an index above 0. For example, if the shown value is 66 and the span
		/// is now 65 seconds, the label and bar are refreshed. A negative span only hides the bar.
		/// </summary>
		void Update () {
			if(this.originalPlayer != null){
				var sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
				if(sceneWorker != null){
					var timer = (sceneWorker.GetTrainingPlayerIndex(originalPlayer.developmentId) > 0)
						? OriginalSceneWorker.TimerType.TrainingGacha : OriginalSceneWorker.TimerType.FreeGacha;
					var restTime = sceneWorker.GetCountDownTimeSpan(timer);
					if(restTimer != restTime.TotalSeconds && restTime.TotalSeconds >= 0){
						restTimer = restTime.TotalSeconds;
						ChanceTimeBar.SetActive(restTimer > 0);
						SetWildCard(TextWildCard.RestTime, TimeUtility.TimeSpanToStr(restTime));
						LeftChanceTime.text = GetText(TextId.ORIGINAL_CHANCE_TIME_REMAIN_WC);
					}else if(restTime.TotalSeconds < 0){
						ChanceTimeBar.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Ignored unless the screen is idle, meaning the opening is finished or the last pick has
		/// resolved, so glasses cannot be used during an animation or a pending request.
		/// </summary>
		void OnGlass(){
			if(startAnimeState == (int)StartAnimeState.StartAnimeFinish 
			   || startAnimeState == (int)StartAnimeState.SelectCardFinish){
				if(UIButton.current == this.ScoutGlassesButton){
					ScoutGlassesDialog.SetActive(true);
					UIPlayTween tween = this.ScoutGlassesButton.gameObject.GetComponent<UIPlayTween>();
					tween.Play(true);

					SeHandler.Instance.Play(SystemSeID.Click);
				}else if(UIButton.current == this.ScoutGlassesDecideButton){
					// Disabling the button and setting bGlassUsed right away keeps SetParameter
					// and later taps from enabling it again. The finish dialog uses bGlassUsed to
					// adjust the money earned.
					StartCoroutine(OnUseScoutGlasses());
					ScoutGlassesDialog.SetActive(false);
					this.ScoutGlassesButton.isEnabled = false;
					bGlassUsed = true;

					SeHandler.Instance.Play(SystemSeID.Click);
					SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_83);
					
				}else if(UIButton.current == this.ScoutGlassesCancelButton){
					ScoutGlassesDialog.SetActive(false);

					SeHandler.Instance.Play(SystemSeID.Cancel);
				}
			}
		}

		/// <summary>
		/// Only marks the skip. The running SetParameter coroutine stops the current animation on
		/// its next frame.
		/// </summary>
		void OnSkip(){
			bCardAnimeSkip = true;
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		/// <summary>
		/// No picks are accepted once the pick limit is reached.
		/// </summary>
		void OnClick(){
			if(selectCardInfoList.Count < selectCardMax){
				// A tap during a reach, last-chance or choose-one effect hides that effect and
				// sets the idle state. Because the check below then passes, the same tap can also
				// select a card.
				switch(startAnimeState){
				case 	(int)StartAnimeState.LastChanceReach:
					LastChanceEffect.SetActive(false);
					startAnimeState = (int)StartAnimeState.StartAnimeFinish;
					break;
				case	(int)StartAnimeState.LastChanceSuccess:
					LastChanceSuccessEffect.SetActive(false);
					startAnimeState = (int)StartAnimeState.StartAnimeFinish;
					break;
				case	(int)StartAnimeState.ChooseOne:
					ChooseOneEffect.SetActive(false);
					startAnimeState = (int)StartAnimeState.StartAnimeFinish;
					break;
				}
				
				if(startAnimeState == (int)StartAnimeState.StartAnimeFinish 
				   || startAnimeState == (int)StartAnimeState.SelectCardFinish){
					// Only the card whose button raised the event starts a selection. Setting
					// SelectCard first blocks further taps until the selection coroutine resolves.
					for(int i = 0; i < TrainingCardList.Count; i++){
						UIButtonCustom button = TrainingCardList[i].GetComponent<UIButtonCustom>();
						if(UIButton.current == button){
							startAnimeState = (int)StartAnimeState.SelectCard;
							StartCoroutine(SelectedTrainingCard(TrainingCardList[i]));
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the parameter, 強化トレーニング画面設定
		/// </summary>
		/// <returns>The parameter.</returns>
		/// <param name="player">Player.</param>
		/// <param name="setId">Set identifier.</param>
		public IEnumerator SetParameter(OriginalPlayerDevelopmentInfo player, int setId){

			//リセット
			originalPlayer = player;
			// Clears every log row from a previous session and locks the bonus row again before
			// any server data arrives.
			foreach(var i in TrainingLogList){
				var logUITween = i.LogRoot.GetComponent<UIPlayTween>();
				logUITween.ResetToBeginning();
				i.LogLabelRoot.SetActive(true);
				i.ResultLogRoot.SetActive(false);
				if((i.LastBonusLock != null)){
					i.LastBonusLock.SetActive(true);
				}
			}
			ReachEffect.SetActive(false);
			selectCardInfoList = new List<TrainingCardInfo>();
			selectCardMax = 3;
			bGlassUsed = false;

			// A positive isTraining means the server still holds an unfinished session, so its
			// state is fetched instead of starting a new one.
			if(player.isTraining >0){//トレーニングが中断された
				bool isLoaded = false;
				int cardType = 0;
				int lastChanceOccurred = 0;
				// The callback overwrites the setId parameter with the server's set, so the set
				// looked up after the wait is the one being resumed.
				RequestResumeOriginalPlayerTraining(originalPlayer.playerInfo.originalPlayerId, (response) => {
					//ここで状態確認
					setId = response.cardSetId;
					cardType = response.cardOpenState;
					lastChanceOccurred = response.lastChanceOccurred;
					if(response.chanceTimeState > 0){
						var worker = SceneManager.FindWorker<OriginalSceneWorker>();
						if(worker != null){
							worker.RequestGetOriginalPlayerTrainingChanceTime();
						}
					}
					isLoaded =true;
				});
				// Waits until the response callback has run. That callback also runs on error, so
				// the loop always ends once a response is received.
				while(!isLoaded){
					yield return null;
				}
				cardSetSpec =  MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCardSet(setId);

				//カードの見た目設定
				for(int i = 0; i < TrainingCardList.Count; i ++){
					// Each card is first drawn as a blank back showing only its position. Values
					// are applied below only for cards that are shown face up.
					TrainingCardInfo card = new TrainingCardInfo();
					card.position = i;
					TrainingCardList[i].GetComponent<OriginalCardDrawer>().SetParameter(cardSetSpec, card, bHardTrainingEnable, bChanceTimeEnable);
					TrainingCardList[i].GetComponent<OriginalCardDrawer>().UpdateCursol();
				}
				int logNum = 0;
				foreach(var info in cardInfoList){
					// Selected cards are always turned over. A cardOpenState of 1 also turns over
					// every unselected card.
					if(info.isSelected > 0 || cardType == 1){
						TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().SetCardValue(info, false, bChanceTimeEnable);
						StartCoroutine(TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().ReverseCard());
						if(info.isSelected > 0){
							// Log rows are filled in cardInfoList order, counting only selected
							// cards. These rows keep the same order in selectCardInfoList.
							TrainingLogList[logNum].LogLabelRoot.SetActive(true);
							TrainingLogList[logNum].ResultLogRoot.SetActive(true);
							UIPlayTween tween = TrainingLogList[logNum].LogRoot.GetComponent<UIPlayTween>();
							// Adds a tween if the row lacks one, and jumps it to its end state so
							// the restored row appears without animating.
							if(tween == null){
								tween = TrainingLogList[logNum].LogRoot.AddComponent<UIPlayTween>();
								tween.tweenTarget = TrainingLogList[logNum].LogRoot;
								tween.tweenGroup = 70;
								tween.includeChildren = true;
								tween.resetOnPlay = true;
							}
							tween.ResetToEnding(false);
							TrainingCardSpec openSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(info.id);
							TrainingLogList[logNum].ResultName.text = openSpec.Name;
							TrainingLogList[logNum].ResultIcon.spriteName = OriginalDefines.CardIconNameDic[openSpec.ParameterType];
							StringBuilder sb = new StringBuilder();
							sb.Append(GetText(TextId.COMM_ADDITION));
							sb.Append(info.value);
							TrainingLogList[logNum].ResultUpNum.text =  sb.ToString();
							logNum ++;
							selectCardInfoList.Add(info);
						}
					}
				}
				// This is the same reach check used after a second live pick. The cards reach when
				// the first two picks share a parameter type or a value. In that case the reach
				// effect and the LastChanceEffect tweens in group 80 are replayed.
				if(selectCardInfoList.Count >= 2){
					var spec1st = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(selectCardInfoList[0].id);
					var spec2nd = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(selectCardInfoList[1].id);
					if(spec1st.ParameterType == spec2nd.ParameterType ||
					   selectCardInfoList[0].value == selectCardInfoList[1].value){
						ReachEffect.SetActive(true);
						ReachEffect.GetComponent<UIPlayTween>().Play(true);
						LastChanceEffect.SetActive(true);
						UIPlayTween[] tweens = LastChanceEffect.GetComponents<UIPlayTween>();
						foreach(var tween in tweens){
							if(tween.tweenGroup == 80){
								tween.Play(true);
							}
						}
					}
				}

				// A cardOpenState of 2 restores a scout-glasses reveal. The unselected values are
				// drawn the same way RequestUseFluoroscope draws them, and the glasses are marked
				// as used.
				if(cardType == 2){
					foreach(var info in cardInfoList){
						if(info.isSelected == 0){
							TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().SetCardValue(info, true,bChanceTimeEnable);
							var frontTween = TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().CardFrontRoot.GetComponent<TweenAlpha>();
							frontTween.Play(true);
						}
					}

					bGlassUsed = true;

					ScoutGlassesButton.isEnabled = false;
				}

				// Restores a last-chance success by unlocking the fourth log row and allowing one
				// more pick.
				if(lastChanceOccurred > 0){
					//ラストチャンス
					LastChanceSuccessEffect.SetActive(true);
					yield return StartCoroutine(CoActionTween(LastChanceSuccessEffect));
					TrainingLogList[3].LastBonusLock.SetActive(false);
					selectCardMax = 4;
				}
			}else{//トレーニング開始
				bool  isLoaded = false;
				//トレーニング開始リクエスト
				RequestStartOriginalPlayerTraining(originalPlayer.playerInfo.originalPlayerId, setId, (response) =>{
					//各種チャンスの設定
					if(response.chanceTimeState > 0){
						var worker = SceneManager.FindWorker<OriginalSceneWorker>();
						if(worker != null){
							worker.RequestGetOriginalPlayerTrainingChanceTime();
						}
					}
					isLoaded = true;
				});
				while(!isLoaded){
					yield return null;
				}
				// Looked up after the wait because the start response is what fills cardInfoList.
				cardSetSpec =  MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCardSet(setId);

				//カードの見た目設定
				foreach(var info in cardInfoList){
					// Entries whose position falls outside the card list are skipped.
					if(info.position < TrainingCardList.Count){
						TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().SetParameter(cardSetSpec, info, bHardTrainingEnable, bChanceTimeEnable);
					}
				}
			}
						
			TrainingSetIcon.spriteName = OriginalDefines.GetCardSetIcomImageName(cardSetSpec.Type, cardSetSpec.PlayerKind);
			TrainingSetName.text = GetText(cardSetSpec.Name);

			// Forces Update to rewrite the countdown on its next frame. The wildcards below are
			// set before GetText so the use-count text picks them up.
			restTimer = 0;
			SetWildCard(TextWildCard.KahanMoneyNum, glassesNum.ToString());
			SetWildCard(TextWildCard.GachaCountMax, OriginalDefines.ScoutGlassUseMax.ToString());
			LeftScoutGlassesNum.text = GetText(TextId.ORIGINAL_USE_NUM_WC);
			
			// Resumed sessions skip the shuffle animations, so card taps go straight to OnClick.
			if(player.isTraining >0){//トレーニングが中断された
				//カードイベントの登録変更
				foreach (var card in TrainingCardList) {
					EventDelegate.Remove(card.GetComponent<UIButtonCustom>().onClick, OnSkip);
					EventDelegate.Add(card.GetComponent<UIButtonCustom>().onClick, OnClick);
				}

				yield return StartCoroutine(CoActionTween(TrainingPanelContinue));
			}else{

				// The skip button is hidden while the panel opens. Skipping is possible only
				// during the shuffle phases that follow.
				startAnimeState = (int)StartAnimeState.PreShuffle;
				bCardAnimeSkip = false;
				SkipButton.gameObject.SetActive(false);
				//アレンジアニメ開始
				bool isFinish = false;
				yield return StartCoroutine(CoActionTween(TrainingPanelOpen));

				//スキップボタン
				SkipButton.gameObject.SetActive(true);
				foreach (var card in TrainingCardList) {
					EventDelegate.Remove(card.GetComponent<UIButtonCustom>().onClick, OnClick);
					EventDelegate.Add(card.GetComponent<UIButtonCustom>().onClick, OnSkip);
				}
				// Each phase keeps isFinish true until the tween's completion callback clears it.
				// A skip stops the phase's coroutine and clears the flag itself.
				isFinish = true;
				Coroutine preShuffleCoroutine = StartCoroutine(CoActionTween(CardPreShuffleAnime,()=>{
					isFinish = false;
				}));
				while(isFinish){
					if(bCardAnimeSkip){
						StopCoroutine(preShuffleCoroutine);
						isFinish = false;
					}
					yield return null;
				}

				Coroutine shuffleCoroutine = null;
				// After a skip, the remaining phases are not started, and their wait loops end at
				// once because isFinish is already false.
				if(!bCardAnimeSkip){
					isFinish = true;
					SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_73);
					shuffleCoroutine = StartCoroutine(CoActionTween(CardShuffleAnime, ()=>{
						isFinish = false;
					}));
				}


				while(isFinish){
					if(bCardAnimeSkip){
						StopCoroutine(shuffleCoroutine);
						isFinish = false;
					}
					yield return null;
				}

				Coroutine setupCoroutine = null;
				if(!bCardAnimeSkip){
					isFinish = true;
					setupCoroutine = StartCoroutine(CoActionTween(CardSetupAnime, ()=>{
						isFinish = false;
					}));
				}
				while(isFinish){
					if(bCardAnimeSkip){
						StopCoroutine(setupCoroutine);
						isFinish = false;
					}
					yield return null;
				}
				// A skipped shuffle leaves cards partway through an animation, so they are
				// destroyed and rebuilt from the prefabs in a three-column grid. Position 4, for
				// example, gives x = -162 + 1*161 = -1 and y = 16 - 1*191 = -175.
				if(bCardAnimeSkip){	
					//スキップ時
					OriginalCardDrawer[] oldCards = CardEffectRoot.GetComponentsInChildren<OriginalCardDrawer>();
					foreach(var oldCard in oldCards){
						Destroy(oldCard.gameObject);
					}

					int position = 0;
					TrainingCardList = new List<GameObject>();
					foreach(GameObject obj in TrainingCardItems){
						GameObject newCard = NGUITools.AddChild(CardEffectRoot, obj);
						// Each rebuilt card needs the card camera to turn over.
						newCard.GetComponent<ReversibleCard>().CardCamera = CardCamera;
						newCard.transform.localPosition = new Vector3(-162+(position%3)*161, 16-((position/3))*191);
						TrainingCardList.Add(newCard);
						position ++;
					}
					foreach(var info in cardInfoList){
						if(info.position < TrainingCardList.Count){
							TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().SetParameter(cardSetSpec, info, bHardTrainingEnable, bChanceTimeEnable);
						}
					}

				}
				// From here on, card taps select cards instead of skipping.
				foreach (var card in TrainingCardList) {
					EventDelegate.Remove(card.GetComponent<UIButtonCustom>().onClick, OnSkip);
					EventDelegate.Add(card.GetComponent<UIButtonCustom>().onClick, OnClick);
				}
				yield return StartCoroutine(CoActionTween(TrainingStartAnime));
				SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_67);
				foreach(var info in cardInfoList){
					if(info.position < TrainingCardList.Count){
						TrainingCardList[info.position].GetComponent<OriginalCardDrawer>().UpdateCursol();
					}
				}

				//アレンジアニメ終了
			}

			//遠視ボタンの状態によってボタン制御のフラグを切り替える
			if(!bGlassUsed){
				ScoutGlassesButton.isEnabled = glassesNum > 0;
			}

			this.startAnimeState = (int)StartAnimeState.StartAnimeFinish;

			Basic.AllowInput = true;
		}

		/// <summary>
		/// Sends the start request. On success the response fills cardInfoList, glassesNum and the
		/// two mode flags, and on error a status dialog is shown. onAction runs in both cases, so
		/// an error leaves the shared fields holding their previous values.
		/// </summary>
		void RequestStartOriginalPlayerTraining(long playerId, int setId, Action<StartOriginalPlayerTraining.Response> onAction){

			var request = new global::Zentenix.ProtocolService.StartOriginalPlayerTraining();
			request.request.originalPlayerId = playerId;
			request.request.cardSetId = setId;
			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>{
				var response = (global::Zentenix.ProtocolService.StartOriginalPlayerTraining.Response)s.responseObject;
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.NO_ERROR)
				{
					//作成設定
					cardInfoList = response.cardInfos;
					glassesNum = response.fluoroscopeRemaining;
					bHardTrainingEnable = response.hardTraining > 0;
					bChanceTimeEnable = response.chanceTimeState > 0;
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
				
				if (onAction != null)
				{
					onAction(response);
				}
				return;
			};
		}

		/// <summary>
		/// Same as the start request but for resuming. The response also carries the set id, open
		/// state and last-chance flag that SetParameter reads.
		/// </summary>
		void RequestResumeOriginalPlayerTraining(long playerId, Action<ResumeOriginalPlayerTraining.Response> onAction){
			var request = new global::Zentenix.ProtocolService.ResumeOriginalPlayerTraining();
			request.request.originalPlayerId = playerId;
			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>{
				var response = (global::Zentenix.ProtocolService.ResumeOriginalPlayerTraining.Response)s.responseObject;
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.NO_ERROR)
				{
					//作成設定
					cardInfoList = response.cardInfos;
					glassesNum = response.fluoroscopeRemaining;
					bHardTrainingEnable = response.hardTraining > 0;
					bChanceTimeEnable = response.chanceTimeState > 0;
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}

				if (onAction != null)
				{
					onAction(response);
				}
				return;
			};
		}

		/// <summary>
		/// Handles one card pick. It sends the selection, records the revealed card in the next log
		/// row and turns it over. It then decides between reach, last-chance success, finish and a
		/// bonus reveal, and finally enables input again.
		/// </summary>
		IEnumerator SelectedTrainingCard(GameObject obj){
			List<TrainingCardInfo> openCardList = new List<TrainingCardInfo>();
			bool bLastChanceSuccess = false;

			TrainingCardInfo cardInfo = obj.GetComponent<OriginalCardDrawer>().GetCardInfo();
			// A card already picked sends no request. The state simply returns to
			// SelectCardFinish.
			if(cardInfo.isSelected == 0){
				bool isLoaded = false;
				RequestSelectTrainingCard(originalPlayer.playerInfo.originalPlayerId, cardInfo.position, (response) =>{
					openCardList = response.cardInfos;
					bLastChanceSuccess = response.lastChanceOccurred > 0;
					isLoaded = true;
				});

				while(!isLoaded){
					yield return null;
				}
				// The entry matching the tapped position is used. If the response has none, an
				// empty TrainingCardInfo is shown.
				TrainingCardInfo openCardInfo = new TrainingCardInfo();
				foreach(var info in openCardList){
					if(info.position == cardInfo.position){
						openCardInfo = info;
					}
				}
				obj.GetComponent<OriginalCardDrawer>().SetCardValue(openCardInfo, false, bChanceTimeEnable);
				//ログ出しの入力
				int idx = selectCardInfoList.Count;
				TrainingLogList[idx].LogLabelRoot.SetActive(true);
				TrainingLogList[idx].ResultLogRoot.SetActive(true);
				TrainingCardSpec openSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(openCardInfo.id);
				TrainingLogList[idx].ResultName.text = openSpec.Name;

				TrainingLogList[idx].ResultIcon.spriteName = OriginalDefines.CardIconNameDic[openSpec.ParameterType];
				StringBuilder sb = new StringBuilder();
				sb.Append(GetText(TextId.COMM_ADDITION));
				sb.Append(openCardInfo.value);
				TrainingLogList[idx].ResultUpNum.text =  sb.ToString();
				selectCardInfoList.Add(openCardInfo);
				UIPlayTween tween = TrainingLogList[idx].LogRoot.GetComponent<UIPlayTween>();
				tween.Play(true);

				SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_59);
				SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_63);
				yield return StartCoroutine(obj.GetComponent<OriginalCardDrawer>().ReverseCard());

				// This idle state is overwritten below if an effect is about to play. Each
				// effect's completion callback sets StartAnimeFinish.
				startAnimeState = (int)StartAnimeState.SelectCardFinish;

				//リーチ演出
				//ラストチャンス
				if(selectCardInfoList.Count == 2){
					var spec1st = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(selectCardInfoList[0].id);
					var spec2nd = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(selectCardInfoList[1].id);
					if(spec1st.ParameterType == spec2nd.ParameterType ||
					   selectCardInfoList[0].value == selectCardInfoList[1].value){
						startAnimeState = (int)StartAnimeState.LastChanceReach;
						ReachEffect.SetActive(true);
						ReachEffect.GetComponent<UIPlayTween>().Play(true);
						LastChanceEffect.SetActive(true);
						StartCoroutine(CoActionTween(LastChanceEffect, ()=>{
							startAnimeState = (int)StartAnimeState.StartAnimeFinish;
						}));
						SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_3F);
					}
				}else if(bLastChanceSuccess){
					// Raising the limit to 4 here, before the finish check below, keeps the third
					// pick from ending the session. For example, 3 >= 4 is false.
					TrainingLogList[3].LastBonusLock.SetActive(false);
					selectCardMax = 4;
					startAnimeState = (int)StartAnimeState.LastChanceSuccess;
					LastChanceSuccessEffect.SetActive(true);
					StartCoroutine(CoActionTween(LastChanceSuccessEffect, ()=>{
						startAnimeState = (int)StartAnimeState.StartAnimeFinish;
					}));
					SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_B4);
				}

				//収集完了か確認
				if(selectCardInfoList.Count >= selectCardMax){
					ScoutGlassesButton.isEnabled = false;
					yield return new WaitForSeconds(0.3f);
					TrainingFinishDialog.SetActive(true);
					TrainingFinishDialog.GetComponent<OriginalTrainingFinishDialog>().SetParameter(selectCardInfoList);
					UIPlayTween tween10 = TrainingFinishDialog.GetComponent<UIPlayTween>();
					if(tween10 == null){
						tween10 = TrainingFinishDialog.AddComponent<UIPlayTween>();
					}
					tween10.tweenTarget = TrainingFinishDialog;
					tween10.tweenGroup = 3;
					tween10.includeChildren = false;
					tween10.resetOnPlay = true;
					yield return StartCoroutine(CoActionTween(TrainingFinishDialog));
					SeHandler.Instance.Stop((long)SoundCueSeType.OS_SE_83);
					SeHandler.Instance.Play((int)SoundCueSeType.OS_SE_03);
				}else{
				
					//次のカードがめくられる場合
					if(openCardInfo.isOpenCard > 0){
						//最高位のカードをめくる
						startAnimeState = (int)StartAnimeState.OpenCard;
						yield return StartCoroutine(CoActionTween(CardOpenEffect));
						foreach(var op in openCardList){
							if(op.isSelected == 0){
								var drawer = TrainingCardList[op.position].GetComponent<OriginalCardDrawer>();
								drawer.SetCardValue(op, false, bChanceTimeEnable);
								StartCoroutine(drawer.ReverseCard());
								yield return new WaitForSeconds(0.1f);
							}
						}

						foreach(var op in openCardList){
							TrainingCardList[op.position].GetComponent<OriginalCardDrawer>().UpdateCursol();
						}
						startAnimeState = (int)StartAnimeState.ChooseOne;
						ChooseOneEffect.SetActive(true);
						StartCoroutine(CoActionTween(ChooseOneEffect, ()=>{
							startAnimeState = (int)StartAnimeState.StartAnimeFinish;
						}));
					}
				}
			}else{
				startAnimeState = (int)StartAnimeState.SelectCardFinish;
			}

			Basic.AllowInput = true;
		}

		/// <summary>
		/// Sends the selection request. On error only a dialog is shown, and onAction still runs,
		/// so SelectedTrainingCard's wait ends with whatever the response holds.
		/// </summary>
		void RequestSelectTrainingCard(long playerId, int position, Action<SelectTrainingCard.Response> onAction){
			
			var request = new global::Zentenix.ProtocolService.SelectTrainingCard();
			request.request.originalPlayerId = playerId;
			request.request.cardPosition = position;
			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>{
				var response = (global::Zentenix.ProtocolService.SelectTrainingCard.Response)s.responseObject;
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.NO_ERROR)
				{
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
				
				if (onAction != null)
				{
					onAction(response);
				}
				return;
			};
		}

		/// <summary>
		/// The ScoutGlasses state makes OnGlass and OnClick ignore taps until the reveal request
		/// returns and the decide button's tweens have started.
		/// </summary>
		IEnumerator OnUseScoutGlasses(){
			startAnimeState = (int)StartAnimeState.ScoutGlasses;

			bool isLoaded = false;
			RequestUseFluoroscope((response) =>{
				isLoaded = true;
			});

			while(!isLoaded){
				yield return null;
			}
			UIPlayTween[] tweens = ScoutGlassesDecideButton.gameObject.GetComponents<UIPlayTween>();
			foreach(var tw in tweens){
				tw.Play(true);
			}
			startAnimeState = (int)StartAnimeState.SelectCardFinish;
			Basic.AllowInput = true;
		}

		/// <summary>
		/// On success every unselected card is drawn with its value revealed, and the remaining-use
		/// label is refreshed from the server's count.
		/// </summary>
		void RequestUseFluoroscope(Action<UseFluoroscope.Response> onAction){
			var request = new global::Zentenix.ProtocolService.UseFluoroscope();
			request.request.originalPlayerId = originalPlayer.playerInfo.originalPlayerId;
			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>{
				var response = (global::Zentenix.ProtocolService.UseFluoroscope.Response)s.responseObject;
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.NO_ERROR)
				{
					foreach(var c in response.cardInfos){
						if(c.isSelected == 0){
							TrainingCardList[c.position].GetComponent<OriginalCardDrawer>().SetCardValue(c, true, bChanceTimeEnable);
						}
					}
					glassesNum = response.fluoroscopeRemaining;
					SetWildCard(TextWildCard.KahanMoneyNum, glassesNum.ToString());
					SetWildCard(TextWildCard.GachaCountMax, OriginalDefines.ScoutGlassUseMax.ToString());
					LeftScoutGlassesNum.text = GetText(TextId.ORIGINAL_USE_NUM_WC);
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
				
				if (onAction != null)
				{
					onAction(response);
				}
				return;
			};
		}
		
	}
}
