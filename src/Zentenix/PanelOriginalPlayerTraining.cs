/*
 * Shows the training selection screen for one original player and hands control to the training
 * stage. SetData takes one of two routes. A fresh OriginalPlayerTrainingData fetches the normal
 * and special card sets from the server, links each entry to the player's development info, then
 * fills the select panel and plays the open animation. A ResumeTrainingData goes straight into the
 * training panel. After that, cues on the OriginalPlayer stream open the confirmation window,
 * start training, close the panel and refresh the display. SetData must run before the
 * double-click handler, because that handler reads _data without checking it.
 */
using UnityEngine;
using System.Collections;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix {
	public class PanelOriginalPlayerTraining : CommonPanelBase, ICueReceiverBase, OriginalPlayerSceneWorker.IDataRecievable, ICueReceiver<OriginalPlayerCue> {
	
		/// <summary>
		/// Inspector references; the gauge and ability lists are passed whole to the helper
		/// setters, which fill them from playerInfoEx.
		/// </summary>
		[System.Serializable]
		public class UIElements {
			public UILabel labelIndex = null;
			public UILabel labelLimitDays = null;
			public UILabel labelLimitStaminaNumerator = null;
			public UILabel labelLimitStaminaDenominator = null;
			public MiniCardDrawer minicard = null;
			public System.Collections.Generic.List<UIGaugeHelper> gauges = new System.Collections.Generic.List<UIGaugeHelper>();
			public System.Collections.Generic.List<UIAbilityHelper> abilities = new System.Collections.Generic.List<UIAbilityHelper>();
			public UIStaminaGaugeHelper staminaGauge = null;
		}
		
		/// <summary>
		/// confirm2Open animates the confirmation window, and openTraining plays at the end of
		/// setTrainingData.
		/// </summary>
		[System.Serializable]
		public class Animations {
			public GameObject confirm2Open = null;
			public GameObject confirm2Close = null;
			public GameObject confirm2CloseAndStartTraining = null;
			public GameObject openTraining = null;
		}
		
		public UIElements ui = new UIElements();
		public Animations animations = new Animations();
		public GameObject selectPanel = null;
		public GameObject trainingPanel = null;
		public OriginalPlayerItemHolder itemHolder;
		/// <summary>
		/// Set in setTrainingData, rebuilt with only opdevInfo in setResumeResponse, and its
		/// opdevInfo is replaced by matching UpdateDevelopInfo cues.
		/// </summary>
		private OriginalPlayerTrainingData _data = null;
		/// <summary>
		/// Built on the first received cue and reused for every later one.
		/// </summary>
		private Cue.CallBackTable<OriginalPlayerCue> cueCallbacks = null;
		
		public override void Awake() {
			base.Awake();
		}
		
		public override void Start () {
			base.Start();

			// Registers for the OriginalPlayer stream so OnReceivedCue is called; OnDestroy undoes
			// this.
			AddCueReceiver( Cue.Stream.OriginalPlayer, this );
		}
		
		public override void OnDestroy() {
			base.OnDestroy();
			
			RemoveCueReceiver( this );
			
			// currentTween comes from the base class; a tween still running is stopped when the
			// panel goes away.
			if (currentTween != null) {
				currentTween.Stop();
			}
		}
		
		public void OnMiniCardDoubleClick() {
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowBigCard ).With(_data.playerInfoEx) );
		}
		
		public void OnReceivedCue(OriginalPlayerCue cue) {
			if (cueCallbacks == null) {
				cueCallbacks = new Cue.CallBackTable<OriginalPlayerCue>() {
					{ OriginalPlayerCue.Id.ShowStartTrainingConfirm, handleCue_StartTrainingConfirm },
					{ OriginalPlayerCue.Id.StartTraining, handleCue_StartTraining },
					{ OriginalPlayerCue.Id.OnTraininsFinished, handleCue_TraininsFinished },
					{ OriginalPlayerCue.Id.UpdateDevelopInfo, handleCue_UpdateDevelopInfo },
				};
			}
			cueCallbacks.Execute(cue);
		}
		
		private void handleCue_StartTrainingConfirm(OriginalPlayerCue cue) {
			// Uses the confirmation panel at index 1 of itemHolder.panelConfirmations and passes
			// the cue parameter on unchanged.
			StartCoroutine(_coCommonWindowOpenAndSetData<PanelConfirmTraining>( 
				itemHolder.panelConfirmations[1],
				animations.confirm2Open,
				cue.parameter ));
		}
		
		private void handleCue_StartTraining(OriginalPlayerCue cue) {
			// The 'as' cast gives null when the parameter is of another type.
			OriginalPlayerCue.StartTrainingData cueData = cue.parameter as OriginalPlayerCue.StartTrainingData;
			StartCoroutine( _coStartTraining(cueData) );
		}
		
		/// <summary>
		/// Input stays disabled until the stage is ready. The training panel is activated at alpha
		/// 0 so it is not seen before TrainingStage.SetData finishes. The select panel is hidden
		/// only after that, so the screen is never empty.
		/// </summary>
		private IEnumerator _coStartTraining(OriginalPlayerCue.StartTrainingData data) {
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.DisableInput) );
			
			trainingPanel.GetComponent<UISprite>().alpha = 0.0f;
			NGUITools.SetActive( trainingPanel, true );
			
			TrainingStageData stageData = new TrainingStageData();
			stageData.stamina = data.stamina;
			stageData.cardData = data.cardData;
			
			yield return StartCoroutine( trainingPanel.GetComponent<TrainingStage>().SetData(stageData) );
		
			NGUITools.SetActive( selectPanel, false );
			
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.EnableInput) );
		}
		
		/// <summary>
		/// Deactivates the whole panel object, not just the training stage.
		/// </summary>
		private void handleCue_TraininsFinished(OriginalPlayerCue cue) {
			NGUITools.SetActive( gameObject, false );
		}
		
		/// <summary>
		/// Replaces the info only when the player ids match. For example, with player 7 loaded, an
		/// update for player 9 is ignored.
		/// </summary>
		private void handleCue_UpdateDevelopInfo(OriginalPlayerCue cue) {
			
			if (_data == null) return;
			if (_data.opdevInfo == null) return;
			var info = cue.parameter as OriginalPlayerDevelopmentInfo;
			if ( _data.opdevInfo.playerInfo.originalPlayerId == info.playerInfo.originalPlayerId) {
				_data.opdevInfo = info;
				updateUI();	
			}
		}

		/// <summary>
		/// Dispatches on the runtime type; any other type finishes without doing anything.
		/// </summary>
		public IEnumerator SetData(object data) {
			if (data is OriginalPlayerTrainingData) {
				yield return StartCoroutine( setTrainingData(data as OriginalPlayerTrainingData) );
			}
			else if (data is ResumeTrainingData) {
				yield return StartCoroutine( setResumeResponse( data as ResumeTrainingData) );
			}
		}
		
		/// <summary>
		/// updateUI runs before the card requests so labels show at once. updateListData must wait
		/// for GetCardRequest, because it walks both lists.
		/// </summary>
		private IEnumerator setTrainingData(OriginalPlayerTrainingData data) {
		
			_data = data;

			NGUITools.SetActive( selectPanel, true );
			NGUITools.SetActive( trainingPanel, false );

			updateUI();
			
			yield return StartCoroutine( GetCardRequest() );
			
			updateListData();

			itemHolder.sceneData.SelectedDevelpmentData = _data.opdevInfo;
			
			yield return StartCoroutine( 
				selectPanel.GetComponent<PanelTrainingSelect>()
				.SetData(_data) );

			yield return StartCoroutine( playAnimaion(animations.openTraining, true) );
			
			yield return new WaitForEndOfFrame();
		}
		
		/// <summary>
		/// Fills the widgets from data directly, because _data is not yet set. Afterwards _data
		/// keeps only opdevInfo, so UpdateDevelopInfo cues can still match by player id. Its
		/// playerInfoEx stays null, which makes updateUI skip the gauges.
		/// </summary>
		private IEnumerator setResumeResponse(ResumeTrainingData data) {
			trainingPanel.GetComponent<UISprite>().alpha = 0.0f;
			NGUITools.SetActive( selectPanel, false );
			NGUITools.SetActive( trainingPanel, true );
			
			yield return new WaitForEndOfFrame();
			
			OriginalPlayerGaugeHelper.SetGaugeParameters( data.playerInfoEx, 
				PlayerType.GetTypeByPosition( data.opdevInfo.playerInfo.mainPosition ), 
				itemHolder.prefabs.paramStocker, ui.gauges, null );
			
			UIAbilityHelper.SetParameters( data.playerInfoEx, ui.abilities, itemHolder.prefabs.cardDefines, itemHolder.prefabs.paramStocker );
		
			ui.minicard.SetOriginalPlayerInfo( data.opdevInfo.playerInfo, itemHolder.atlasOriginalPlayer, null);
			
			ui.staminaGauge.SetGaugeValue( data.opdevInfo.stamina );
			
			
			ui.labelLimitStaminaNumerator.text = data.opdevInfo.restTrainingNum.ToString();

			itemHolder.sceneData.SelectedDevelpmentData = data.opdevInfo;
			yield return StartCoroutine( trainingPanel.GetComponent<TrainingStage>().SetData( data ) );
			
			_data = new OriginalPlayerTrainingData();
			_data.opdevInfo = data.opdevInfo;
			
			yield return new WaitForEndOfFrame();
		}
		
		/// <summary>
		/// The two requests run one after the other. The loop then polls each FixedUpdate until
		/// both response handlers have created their lists. If _data arrived with both lists
		/// already set, the loop ends at once.
		/// </summary>
		private IEnumerator GetCardRequest() {
			yield return StartCoroutine( GetNormalTrainingCardSetsRequest() );
			yield return StartCoroutine( GetSpecialTrainingCardSetsRequest() );
			
			while (_data.normalCardList == null || _data.specialCardList == null) {
				yield return new WaitForFixedUpdate();
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		private IEnumerator GetNormalTrainingCardSetsRequest() {
			var service = new GetNormalTrainingCardSets();
			service.request.originalPlayerId = _data.opdevInfo.playerInfo.originalPlayerId;
			service.onReceiveResponse += onReceiveGetNormalTrainingCardSetsResponse;
			yield return ProtocolManager.Request( service, -1f );
		}
		
		private void onReceiveGetNormalTrainingCardSetsResponse( ProtocolServiceBase service ) {
			// The handler removes itself, so it runs once for this service.
			service.onReceiveResponse -= onReceiveGetNormalTrainingCardSetsResponse;
			var res = (GetNormalTrainingCardSets.Response)service.responseObject;	
			
			// A new list on every response. An empty cardSetIds gives an empty list, which still
			// counts as received and ends the wait in GetCardRequest.
			_data.normalCardList = new System.Collections.Generic.List<TrainingCardDrawerData>();
			
			foreach( int id in res.cardSetIds) {
				var spec = new TrainingCardDrawerData();
				spec.cardSetId = id;
				spec.cardSetSpec = ApplicationModel.Instance.GetOriginalPlayerTrainingCardSet( id );
				
				_data.normalCardList.Add(spec);
			}
		}
		
		private IEnumerator GetSpecialTrainingCardSetsRequest() {
			var service = new GetSpecialTrainingCardSets();
			service.request.originalPlayerId = _data.opdevInfo.playerInfo.originalPlayerId;
			service.onReceiveResponse += onReceiveGetSpecialTrainingCardSetsRequest;
			yield return ProtocolManager.Request( service, -1f );
		}
		
		private void onReceiveGetSpecialTrainingCardSetsRequest( ProtocolServiceBase service ) {
			service.onReceiveResponse -= onReceiveGetSpecialTrainingCardSetsRequest;
			var res = (GetSpecialTrainingCardSets.Response)service.responseObject;
			
			_data.specialCardList = new System.Collections.Generic.List<TrainingCardDrawerData>();
			
			// Special sets keep the full server info in spInfo, besides the id and the looked-up
			// spec.
			foreach( Zentenix.ProtocolService.Param.SpecialTrainingCardSetInfo info in res.cardSets ) {
				var spec = new TrainingCardDrawerData();
				spec.spInfo = info;
				spec.cardSetId = info.id;
				spec.cardSetSpec = ApplicationModel.Instance.GetOriginalPlayerTrainingCardSet( info.id );
				
				_data.specialCardList.Add(spec);				
			}
		}

		private void showCaution(uint type) {
			var param = new PanelCaution.InitData();
			// The numeric argument is cast straight to the caution panel type.
			param.type = (PanelCaution.InitData.PANEL_TYPE)type;
			
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowCaution ).With( param ) );
		}
		
		/// <summary>
		/// Gauges and abilities are redrawn only when playerInfoEx is present. The stamina numbers,
		/// mini card and stamina gauge are always set from opdevInfo.
		/// </summary>
		private void updateUI() {
			if (_data.playerInfoEx != null) {
				OriginalPlayerGaugeHelper.SetGaugeParameters( _data.playerInfoEx, 
					PlayerType.GetTypeByPosition( _data.opdevInfo.playerInfo.mainPosition ), 
					itemHolder.prefabs.paramStocker, ui.gauges, null );
				
				UIAbilityHelper.SetParameters( _data.playerInfoEx, ui.abilities, itemHolder.prefabs.cardDefines, itemHolder.prefabs.paramStocker );
			}
			
			ui.labelLimitStaminaNumerator.text = _data.opdevInfo.restTrainingNum.ToString();

			ui.minicard.SetOriginalPlayerInfo( _data.opdevInfo.playerInfo, itemHolder.atlasOriginalPlayer, null);
			
			ui.staminaGauge.SetGaugeValue( _data.opdevInfo.stamina );
		}

		/// <summary>
		/// Every entry gets the same opdevInfo object. A later UpdateDevelopInfo cue replaces
		/// _data.opdevInfo with a new object, and the entries keep the one set here.
		/// </summary>
		private void updateListData() {
			
			foreach (TrainingCardDrawerData temp in _data.normalCardList) {
				temp.opdevInfo = _data.opdevInfo;
			}
			
			foreach (TrainingCardDrawerData temp in _data.specialCardList) {
				temp.opdevInfo = _data.opdevInfo;
			}
		}
	}
}
