/*
 * A panel that confirms giving up a development. SetData stores the drawer data, shows the
 * remaining training count and fills the mini card. OK sends the abort request, waits one frame,
 * posts a cue to show the top panel in NORMAL mode, and then runs the same closingPhase as cancel.
 * That phase calls the "close" callback, plays the close animation and hides the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class PanelConfirmGiveUpDevelopment : CommonWindowBase ,OriginalPlayerSceneWorker.IDataRecievable
	{
		/// <summary>
		/// Carries no fields; the callback only learns that the panel closed.
		/// </summary>
		[Serializable]
		public class CallbackResult
		{
		}
		
		public static readonly string CALLBACK_TYPE_CLOSE = "close";
		
		[Serializable]
		public class UIElements
		{
			public MiniCardDrawer minicard;
			public UIButton buttonOK;
			public UIButton buttonCancel;
			public UILabel labelLimitDays;
			public UILabel labelLimitStaminaNumerator;
			public UILabel labelLimitStaminaDenominator;
		}
		public UIElements ui;
		
		[Serializable]
		public class AnimationObjects
		{
			public GameObject close;
		}
		public AnimationObjects animations;
		public OriginalPlayerItemHolder itemHolder;
		private PlayerTopDrawerData _data;
		
		public override void Awake()
		{
			base.Awake();
		}
		// Use this for initialization
		void Start ()
		{
			EventDelegate.Add(ui.buttonOK.onClick,onOKClick);
			EventDelegate.Add(ui.buttonCancel.onClick,onCancelClick);
		}
		private void OnDestroy()
		{
			EventDelegate.Remove(ui.buttonOK.onClick,onOKClick);
			EventDelegate.Remove(ui.buttonCancel.onClick,onCancelClick);
		}
		private void onOKClick()
		{
			StartCoroutine(AbortOriginalPlayerDevelopmentRequest());
		}
		
		private void onCancelClick()
		{
			StartCoroutine(closingPhase());
		}
		
		public void OnMiniCardDoubleClick()
		{
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.ShowBigCard).With(_data.playerInfoEx));
		}
		
		public IEnumerator SetData(System.Object data)
		{
			_data = data as PlayerTopDrawerData;

			// Only the numerator label is written here. The days and denominator labels keep
			// whatever they held before.
			ui.labelLimitStaminaNumerator.text = _data.opdevInfo.restTrainingNum.ToString();
			
			ui.minicard.SetOriginalPlayerInfo(_data.opdevInfo.playerInfo,itemHolder.atlasOriginalPlayer);
			yield return new WaitForEndOfFrame();
		}

		
		private IEnumerator closingPhase()
		{
			Func<object,IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if(callback != null)
			{
				CallbackResult result = new CallbackResult();
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(playAnimaion(animations.close));
			NGUITools.SetActive(this.gameObject,false);
			yield return new WaitForEndOfFrame();
		}
		/*
		リクエスト
		*/
		private IEnumerator AbortOriginalPlayerDevelopmentRequest()
		{
			AbortOriginalPlayerDevelopment service = new AbortOriginalPlayerDevelopment();
			service.request.originalPlayerId = _data.opdevInfo.playerInfo.originalPlayerId;
			service.onReceiveResponse += onReceiveAbortOriginalPlayerDevelopmentResponse;
			// The code after the request does not check the response, so the cue and close follow
			// once the request yields back.
			yield return ProtocolManager.Request(service);
			yield return new WaitForEndOfFrame();
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.ShowTopPanel).With(new PanelOriginalPlayerTop.InitData(PanelOriginalPlayerTop.InitData.INIT_TYPES.NORMAL)));
			yield return StartCoroutine(closingPhase());
		}
		
		/// <summary>
		/// Only detaches the handler; the follow-up work happens in the request coroutine.
		/// </summary>
		void onReceiveAbortOriginalPlayerDevelopmentResponse(ProtocolServiceBase service)
		{
			service.onReceiveResponse -= onReceiveAbortOriginalPlayerDevelopmentResponse;
		}
		

	}
}
