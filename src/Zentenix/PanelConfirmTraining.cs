/*
 * Shows a confirmation window that lets the player start training by spending 1 or 3 stamina, or
 * cancel. SetData stores the card data and enables each start button according to the current
 * stamina. A start click disables all buttons, posts a StartTraining cue carrying the chosen
 * stamina and the card data, and then runs the closing sequence. Closing waits for any callback
 * registered under the close type, plays the close animation and then deactivates the panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class PanelConfirmTraining : CommonWindowBase, OriginalPlayerSceneWorker.IDataRecievable, OriginalPlayerSceneWorker.IInputSelectable
    {
        /// <summary>
        /// Key that closingPhase uses to look up the callback that runs before the panel hides.
        /// </summary>
        public static readonly string CALLBACK_TYPE_CLOSE = "close";

        [System.Serializable]
        public class CallbackResult
        {
        }

        [System.Serializable]
        public class UIElements
        {
            public UIButton buttonStartWithStamina1;

            public UIButton buttonStartWithStamina3;
			public UIButton buttonCancel;
			public UIStaminaGaugeHelper staminaGauge;
		}

		[System.Serializable]
		public class AnimationObjects
		{
            public GameObject close;
		}

		public UIElements ui;

		public AnimationObjects animations;

        /// <summary>
        /// SetData sets this and the click handlers read its stamina, so SetData must run before
        /// any button is pressed.
        /// </summary>
        private TrainingCardDrawerData _data;

		public override void Awake()
		{
		}

        void Start()
		{
            // The same delegates are removed in OnDestroy, so the buttons keep no handlers that
            // point at a destroyed panel.
            EventDelegate.Add(ui.buttonStartWithStamina1.onClick, onOKClick1);
            EventDelegate.Add(ui.buttonStartWithStamina3.onClick, onOKClick3);
		    EventDelegate.Add(ui.buttonCancel.onClick, onCancelClick);
        }

		void OnDestroy()
		{
            EventDelegate.Remove(ui.buttonStartWithStamina1.onClick, onOKClick1);
            EventDelegate.Remove(ui.buttonStartWithStamina3.onClick, onOKClick3); 
            EventDelegate.Remove(ui.buttonCancel.onClick, onCancelClick);
        }

        private void onOKClick1()
        {
            // All buttons go inactive before the stamina check, so a second click cannot post
            // another cue while this one is handled. When stamina is below 1 the method returns
            // with the buttons still disabled and the panel still open.
            SetEnabled(false);
            if (_data.opdevInfo.stamina < 1) { 
                return;
            }
            OriginalPlayerCue.StartTrainingData data = new OriginalPlayerCue.StartTrainingData();
            data.stamina = 1;
            data.cardData = _data;
            PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.StartTraining).With(data));
            StartCoroutine(closingPhase());
        }

        private void onOKClick3()
        {
            SetEnabled(false);
            // Same flow as onOKClick1, but it needs and sends 3 stamina.
            if (_data.opdevInfo.stamina < 3)
            {
                return;
            }
            OriginalPlayerCue.StartTrainingData data = new OriginalPlayerCue.StartTrainingData();
            data.stamina = 3;
            data.cardData = _data;
            PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.StartTraining).With(data));
            StartCoroutine(closingPhase());
        }

        private void onCancelClick()        
		{
            SetEnabled(false);
			StartCoroutine(closingPhase());
		}

		public IEnumerator SetData(object data)
		{
            // An object that is not a TrainingCardDrawerData becomes null here, and the reads of
            // opdevInfo below then throw.
            _data = data as TrainingCardDrawerData;
            // All buttons are enabled first and the stamina checks below then override the two
            // start buttons. For stamina 2, the 1-stamina button stays enabled, the 3-stamina
            // button is disabled and cancel stays enabled.
            SetEnabled(true);
            ui.staminaGauge.SetGaugeValue(_data.opdevInfo.stamina);
            ui.buttonStartWithStamina1.isEnabled = _data.opdevInfo.stamina >= 1;
            ui.buttonStartWithStamina3.isEnabled = _data.opdevInfo.stamina >= 3;
            yield return new WaitForEndOfFrame();
		}

		public void SetEnabled(bool b)
		{
            ui.buttonStartWithStamina3.isEnabled = b;
            ui.buttonStartWithStamina1.isEnabled = b;
			ui.buttonCancel.isEnabled = b;
		}

		IEnumerator closingPhase()
		{
			Func<object, IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if (callback != null)
			{
				CallbackResult result = new CallbackResult();

				// The callback's coroutine finishes before the close animation starts.
				yield return StartCoroutine(callback(result));
			}

			yield return StartCoroutine(playAnimaion(animations.close));
			// The panel is deactivated rather than destroyed, so the handlers added in Start stay
			// attached.
			NGUITools.SetActive(this.gameObject, false);

			yield return new WaitForEndOfFrame();		
		}

        IEnumerator SelectTrainingCardRequest()
        {
            SelectTrainingCard service = new SelectTrainingCard();
            service.onReceiveResponse += onReceiveSelectTrainingCardResponse;
            yield return ProtocolManager.Request(service);
        }

        private void onReceiveSelectTrainingCardResponse(ProtocolServiceBase service)
        {
            service.onReceiveResponse -= onReceiveSelectTrainingCardResponse;           
        }        
	}
}
