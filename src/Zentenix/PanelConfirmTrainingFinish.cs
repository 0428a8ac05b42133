/*
 * Shows a training-finish window that fills each log row with the matching stage result and closes
 * when OK is pressed. Closing waits for any callback registered under the close type,
 * reinitializes the top panel reached through itemHolder, plays the close animation and then
 * deactivates the panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Zentenix;
namespace Zentenix
{
	public class PanelConfirmTrainingFinish : CommonWindowBase, OriginalPlayerSceneWorker.IDataRecievable
	{
		public static readonly string CALLBACK_TYPE_CLOSE = "close";
	
		[System.Serializable]
		public class CallbackResult
		{
		}
		
		[System.Serializable]
		public class UIElements
		{
			public UIButton buttonOK;
            
            public List<TrainingStageLog> logs;
		}
		
		[System.Serializable]
		public class AnimationObjects
		{
			public GameObject close;
		}
		
		public UIElements ui;
		
		public AnimationObjects animations;
		
		public OriginalPlayerItemHolder itemHolder;

        private TrainingStageData _data;

		public override void Awake()
		{
			base.Awake();
		}

		void Start()
		{
			EventDelegate.Add(ui.buttonOK.onClick, onOKClick);
		}
		
		void OnDestroy()
		{
			EventDelegate.Remove(ui.buttonOK.onClick, onOKClick);
		}

        private void onOKClick()
		{
			StartCoroutine(closingPhase());
		}
		
		private void onCancelClick()
		{
			StartCoroutine(closingPhase());
		}
		
        public IEnumerator SetData(object data)
		{
            _data = data as TrainingStageData;
            int index = 0;
            // Rows and results are paired by position, so row i shows resultLog[i]. resultLog
            // needs at least as many entries as ui.logs, and any extra results are ignored.
            foreach (TrainingStageLog log in ui.logs) {
                log.showResult(_data.resultLog[index], itemHolder);
                index++;
            }
            yield return new WaitForEndOfFrame();
		}

		IEnumerator closingPhase()
		{
			Func<object, IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if (callback != null)
			{
				CallbackResult result = new CallbackResult();
				
				yield return StartCoroutine(callback(result));
			}

            // The top panel is reinitialized before the close animation, so its refreshed state is
            // already in place when this window disappears.
            yield return StartCoroutine(itemHolder.panelOriginalPlayerTop.GetComponent<PanelOriginalPlayerTop>().Initialize());
            
            yield return StartCoroutine(playAnimaion(animations.close));
			NGUITools.SetActive(this.gameObject, false);
			
			yield return new WaitForEndOfFrame();		
		}
	}
}
