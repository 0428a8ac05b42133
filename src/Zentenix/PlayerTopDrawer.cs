/*
 * Draws one entry of the original player list and turns its button presses into OriginalPlayer
 * cues. SetData stores the entry and the item holder, then picks a layout from the development
 * status. The training and debut layouts also fill labels, mini card, gauges and abilities, and
 * start the stamina countdown. The countdown callbacks recompute stamina and post
 * UpdateDevelopInfo. That cue comes back over the same stream and redraws whichever drawer holds
 * the same player id. Button listeners are attached in Start and removed in OnDestroy. The click
 * handlers read _data, so SetData must have run before any click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix {
	public class PlayerTopDrawer : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<OriginalPlayerCue> {
		/// <summary>
		/// One panel per layout plus the action buttons. upValues is passed to the gauge helper as
		/// a second label list, and timerStamina counts down to recoverStaminaTime.
		/// </summary>
		[System.Serializable]
		public class UIElements {
			public GameObject buttonTraining = null;
			public GameObject buttonProfile = null;
			public GameObject buttonFire = null;
			public GameObject buttonRecover = null;
			public GameObject buttonDebut = null;
			public GameObject buttonSettingDevelop = null;
			public GameObject buttonPlatinumDevelop = null;
			public GameObject panelSetting = null;
			public GameObject panelOn = null;
			public GameObject panelPlatinum = null;
			public MiniCardDrawer minicard = null;
			public List<UIGaugeHelper> gauges = new List<UIGaugeHelper>();
			public List<UIAbilityHelper> abilities = new List<UIAbilityHelper>();
			public UIStaminaGaugeHelper staminaGauge = null;
			
			public UILabel labelIndex = null;
			public List<UILabel> upValues = new List<UILabel>();
			public UILabel upCount = null;
			public UILabel labelLimitDays = null;
			public UILabel labelLimitStaminaNumerator = null;
			public UILabel labelLimitStaminaDenominator = null;
			public CountDownTimer timerStamina = null;
		}
		
		public UIElements ui = new UIElements();

		private PlayerTopDrawerData _data = null;
		/// <summary>
		/// Supplies the atlas, the prefabs and the shared sceneData; set by SetData.
		/// </summary>
		private OriginalPlayerItemHolder _itemHolder = null;
		private Cue.CallBackTable<OriginalPlayerCue> cueCallbacks = null;

		/// <summary>
		/// Listeners are wired here, so each button object must be assigned and carry a UIButton.
		/// </summary>
		void Start() {
			initializeEventListeners();
			AddCueReceiver( Cue.Stream.OriginalPlayer, this );
		}
		
		void Update() {

		}

		void OnDestroy() {
			// Must list the same buttons and callbacks as initializeEventListeners.
			removeEventListeners();
			RemoveCueReceiver( this );
		}
	
		/// <summary>
		/// The status is compared as uint. Setting, Training and Debut get their own layouts,
		/// Reserve gets the platinum layout, and any other value falls back to the setting layout.
		/// </summary>
		public IEnumerator SetData(PlayerTopDrawerData data, OriginalPlayerItemHolder itemHolder) {
	
			_data = data;
			_itemHolder = itemHolder;
			
			switch ((uint)data.opdevInfo.status) {
				case (uint)DevelopmentStatus.Setting         : createSettingUI();      break;
				case (uint)DevelopmentStatus.Training        : createTrainingUI();     break;
				case (uint)DevelopmentStatus.Debut           : createDebutUI();        break;
				case (uint)DevelopmentStatus.Reserve         : createPremiumMenberUI();        break;
				default                                      : createSettingUI();      break;
			}
			
			ui.labelIndex.text = _data.index.ToString();

			yield return new WaitForEndOfFrame();
		}
		
		private void initializeEventListeners() {
			EventDelegate.Add( ui.buttonTraining.GetComponent<UIButton>().onClick,		new EventDelegate.Callback(OnTrainingButtonClick) );
			EventDelegate.Add( ui.buttonProfile.GetComponent<UIButton>().onClick,		new EventDelegate.Callback(OnProfileButtonClick) );
			EventDelegate.Add( ui.buttonRecover.GetComponent<UIButton>().onClick,		new EventDelegate.Callback(OnRecoverButtonClick) );
			EventDelegate.Add( ui.buttonFire.GetComponent<UIButton>().onClick,			new EventDelegate.Callback(OnFireButtonClick) );
			EventDelegate.Add( ui.buttonDebut.GetComponent<UIButton>().onClick,			new EventDelegate.Callback(OnDebutButtonClick) );
			EventDelegate.Add( ui.buttonSettingDevelop.GetComponent<UIButton>().onClick,new EventDelegate.Callback(OnSettingDevelopButtonClick) );
			EventDelegate.Add( ui.buttonPlatinumDevelop.GetComponent<UIButton>().onClick,new EventDelegate.Callback(OnPlatinumDevelopButtonClick) );
		}
		
		private void removeEventListeners() {
			EventDelegate.Remove( ui.buttonTraining.GetComponent<UIButton>().onClick,		new EventDelegate.Callback(OnTrainingButtonClick) );
			EventDelegate.Remove( ui.buttonProfile.GetComponent<UIButton>().onClick,		new EventDelegate.Callback(OnProfileButtonClick) );
			EventDelegate.Remove( ui.buttonRecover.GetComponent<UIButton>().onClick,		new EventDelegate.Callback(OnRecoverButtonClick) );
			EventDelegate.Remove( ui.buttonFire.GetComponent<UIButton>().onClick,			new EventDelegate.Callback(OnFireButtonClick) );
			EventDelegate.Remove( ui.buttonDebut.GetComponent<UIButton>().onClick,			new EventDelegate.Callback(OnDebutButtonClick) );
			EventDelegate.Remove( ui.buttonSettingDevelop.GetComponent<UIButton>().onClick,new EventDelegate.Callback(OnSettingDevelopButtonClick) );
			EventDelegate.Remove( ui.buttonPlatinumDevelop.GetComponent<UIButton>().onClick,new EventDelegate.Callback(OnPlatinumDevelopButtonClick) );
		}
		
		private void createSettingUI() {
			hideAllPanels();
			ui.panelSetting.SetActive(true);
		}
		
		private void createTrainingUI() {
			hideAllPanels();
			ui.panelOn.SetActive(true);
			ui.buttonTraining.SetActive(true);
			
			setTrainingDebutUI();
		}
		
		private void createDebutUI() {
			hideAllPanels();
			ui.panelOn.SetActive(true);
			ui.buttonDebut.SetActive(true);
			
			setTrainingDebutUI();
		}
		
		/// <summary>
		/// The platinum layout shows its panel but switches its develop button off through
		/// UIButton.isEnabled.
		/// </summary>
		private void createPremiumMenberUI() {
			hideAllPanels();
			
			ui.panelPlatinum.SetActive(true);
			ui.buttonPlatinumDevelop.GetComponent<UIButton>().isEnabled = false;
		}
		
		/// <summary>
		/// Clears every layout panel and the training and debut buttons, so layouts do not stack
		/// when SetData runs again on the same drawer.
		/// </summary>
		private void hideAllPanels() {
			ui.panelSetting.SetActive(false);
			ui.panelOn.SetActive(false);
			ui.panelPlatinum.SetActive(false);
			ui.buttonTraining.SetActive(false);
			ui.buttonDebut.SetActive(false);
		}
		
		/// <summary>
		/// Also called from the UpdateDevelopInfo handler, so the timer end time and callbacks are
		/// set again on every refresh.
		/// </summary>
		private void setTrainingDebutUI() {
		
			ui.labelLimitStaminaNumerator.text = _data.opdevInfo.restTrainingNum.ToString();
			
			ui.timerStamina.SetEndTime( _data.opdevInfo.recoverStaminaTime );
			ui.timerStamina.SetFinishCallback( onTimerFinish );
			ui.timerStamina.SetZeroMinCallback( onTimerZeroMin );
			
			// Replaces the [[value]] token in the label template with restTrainingNum.
			ui.upCount.text = "([[value]]回)".Replace( "[[value]]", _data.opdevInfo.restTrainingNum.ToString() );
			
			ui.minicard.SetOriginalPlayerInfo( _data.opdevInfo.playerInfo, _itemHolder.atlasOriginalPlayer, null );
			
			ui.staminaGauge.SetGaugeValue( _data.opdevInfo.stamina );
			
			OriginalPlayerGaugeHelper.SetGaugeParameters( _data.playerInfoEx, 
				PlayerType.GetTypeByPosition( _data.opdevInfo.playerInfo.mainPosition ), 
				_itemHolder.prefabs.paramStocker, ui.gauges, ui.upValues );
			
			UIAbilityHelper.SetParameters( _data.playerInfoEx, ui.abilities, _itemHolder.prefabs.cardDefines, _itemHolder.prefabs.paramStocker );
		}
		
		/// <summary>
		/// Runs only while stamina is below MAX_STAMINA. Stamina is recomputed from the remaining
		/// time span, and the current timer text is saved. Posting UpdateDevelopInfo then redraws
		/// this drawer through its own handler, because the ids match.
		/// </summary>
		private void onTimerZeroMin() {
			if ( _data.opdevInfo.stamina < OPTrainingDefines.MAX_STAMINA ) {
				_data.opdevInfo.stamina = OPTrainingDefines.GetStaminaFromRemainingTimeSpan( ui.timerStamina.GetTimeSpan() );
				_data.opdevInfo.recoverStaminaTime = ui.timerStamina.GetTimeString();
				PostCue( new OriginalPlayerCue(Cue.Category.Data, OriginalPlayerCue.Id.UpdateDevelopInfo).With(_data.opdevInfo) );
			}
		}
		
		/// <summary>
		/// At the end of the countdown, stamina below the maximum is set to MAX_STAMINA, the
		/// recovery time is cleared to "00:00:00", and the change is broadcast like a partial
		/// recovery.
		/// </summary>
		private void onTimerFinish() {

			if ( _data.opdevInfo.stamina < OPTrainingDefines.MAX_STAMINA ) {
				_data.opdevInfo.stamina = OPTrainingDefines.MAX_STAMINA;
				_data.opdevInfo.recoverStaminaTime = "00:00:00";
				PostCue( new OriginalPlayerCue(Cue.Category.Data, OriginalPlayerCue.Id.UpdateDevelopInfo).With(_data.opdevInfo) );
			}
		}
		
		/// <summary>
		/// With stamina 0 or below, the remaining time and the selected data are stored for the
		/// caution panel, a STAMINA caution is shown, and nothing else happens. Otherwise a new
		/// training data carrying only opdevInfo is posted, so its playerInfoEx is null.
		/// </summary>
		public void OnTrainingButtonClick() {
			if (_data.opdevInfo.stamina < 1) {
				_data.opdevInfo.recoverStaminaTime = ui.timerStamina.GetTimeString();
				
				_itemHolder.sceneData.SelectedDevelpmentData = _data.opdevInfo;
				
				showCaution( PanelCaution.InitData.PANEL_TYPE.STAMINA );
				return;
			}
			
			OriginalPlayerTrainingData data = new OriginalPlayerTrainingData();
			data.opdevInfo = _data.opdevInfo;

			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowTrainingPanel ).With( data ) );
		}
		
		public void OnProfileButtonClick() {
			ProfileData data = new ProfileData();
			data.opdevInfo = _data.opdevInfo;

			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowProfileWindow ).With( data ) );
		}
		
		public void OnRecoverButtonClick() {
			// Recover and fire windows receive the whole drawer data, not just opdevInfo.
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowRecoverWindow ).With( _data ) );
		}
		
		public void OnFireButtonClick() {
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowFireWindow ).With( _data ) );
		}

		public void OnDebutButtonClick() {
			
			// The selected development data is stored in sceneData before the debut confirmation
			// is requested.
			_itemHolder.sceneData.SelectedDevelpmentData = _data.opdevInfo;
			var param = new OriginalPlayerCue.PanelConfirm1Data();
			param.opInfoEx	= _data.playerInfoEx;
			param.opDevInfo = _data.opdevInfo;
			param.type		= OriginalPlayerCue.PanelConfirm1Data.TYPE_DEBUT;
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowDebutWindow ).With(param) );
		}
		
		public void OnSettingDevelopButtonClick() {
			
			_itemHolder.sceneData.SelectedDevelpmentData = _data.opdevInfo;
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowCandidateListPanel ) );
		}

		public void OnPlatinumDevelopButtonClick() {
			// Builds the same TYPE_DEBUT parameter as the debut button, but posts
			// ShowCandidateListPanel.
			_itemHolder.sceneData.SelectedDevelpmentData = _data.opdevInfo;
			var param = new OriginalPlayerCue.PanelConfirm1Data();
			param.opInfoEx 	= _data.playerInfoEx;
			param.opDevInfo = _data.opdevInfo;
			param.type		= OriginalPlayerCue.PanelConfirm1Data.TYPE_DEBUT;
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowCandidateListPanel ).With(param) );
		}
		
		public void OnMiniCardDoubleClick() {
			PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowBigCard ).With(_data.playerInfoEx) );
		}
		
		/// <summary>
		/// Only UpdateDevelopInfo is handled; the table is built on the first cue.
		/// </summary>
		public void OnReceivedCue(OriginalPlayerCue cue) {
			if (cueCallbacks == null) {
				cueCallbacks = new Cue.CallBackTable<OriginalPlayerCue>() {
					{ OriginalPlayerCue.Id.UpdateDevelopInfo, handleCue_UpdateDevelopInfo },
				};
			}
			cueCallbacks.Execute(cue);
		}
		
		/// <summary>
		/// Ignores cues before SetData and cues for other players. A match takes the new info
		/// object and redraws the training or debut widgets.
		/// </summary>
		private void handleCue_UpdateDevelopInfo(OriginalPlayerCue cue) {
			if (_data == null) return;
			if (_data.opdevInfo == null) return;
			var info = cue.parameter as OriginalPlayerDevelopmentInfo;
			if ( _data.opdevInfo.playerInfo.originalPlayerId == info.playerInfo.originalPlayerId) {
				_data.opdevInfo = info;
				setTrainingDebutUI();
			}
		}

		/// <summary>
		/// A new InitData is made when none is given; either way its type is overwritten with the
		/// argument.
		/// </summary>
		private void showCaution(PanelCaution.InitData.PANEL_TYPE type, PanelCaution.InitData param = null) {
			if (param == null) param = new PanelCaution.InitData();
			param.type = type;
			PostCue( new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ShowCaution).With(param) );
		}
	}
}
