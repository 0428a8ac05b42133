/*
 * A confirmation panel with two layouts, develop and pro debut, picked by the type in the data
 * passed to SetData. SetData fills gauges, abilities, the mini card and the scout comment. It
 * enables OK only when the development list has an entry in the needed status. OK sends a protocol
 * request, and its response handler unsubscribes and posts a cue to the scene; this class never
 * runs closingPhase for it. Cancel runs closingPhase with NONE, calling the "close" callback,
 * playing the close animation and hiding the panel. _data must be set by SetData before any button
 * or double-click handler runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.OriginalPlayer;
using Zentenix.ProtocolService;

namespace Zentenix
{

	
	public class PanelConfirmDebutDevelop : CommonWindowBase ,OriginalPlayerSceneWorker.IDataRecievable
	{
		[Serializable]
		public class CallbackResult
		{
			/// <summary>
			/// closingPhase is reached only from cancel, so NONE is the only status these methods
			/// produce.
			/// </summary>
			public enum CLOSE_STATUS
			{
				NONE = 0,
				PRO_DEBUT,
				START_DEVELOP,
			}
			public CLOSE_STATUS status;
			public OriginalPlayerInfoEx opInfoEx;
		}
		
		public static readonly string CALLBACK_TYPE_CLOSE = "close";
		
		[Serializable]
		public class UIElements
		{
			public GameObject panel;
			public MiniCardDrawer minicard;
			public List<UIGaugeHelper> gauges;
			public List<UIAbilityHelper> abilities;
			public UILabel labelExplanation;
			public UIButton buttonOK;
			public UIButton buttonCancel;
		}
		public UIElements uiDevelop;
		public UIElements uiDebut;
		
		[Serializable]
		public class AnimationObjects
		{
			public GameObject close;
			public GameObject proDebut;
		}
		public AnimationObjects animations;
		public OriginalPlayerItemHolder itemHolder;
		/// <summary>
		/// Written by SetData and read by every request, cue and close path, so those all depend on
		/// SetData having run first.
		/// </summary>
		private OriginalPlayerCue.PanelConfirm1Data _data;
		
		public override void Awake()
		{
			base.Awake();
		}
		// Use this for initialization
		void Start ()
		{
			EventDelegate.Add(uiDebut.buttonOK.onClick,onProDebutButtonClick);
			EventDelegate.Add(uiDebut.buttonCancel.onClick,onCancelButtonClick);
			EventDelegate.Add(uiDevelop.buttonOK.onClick,onStartDevelopOKButtonClick);
			EventDelegate.Add(uiDevelop.buttonCancel.onClick,onCancelButtonClick);
		}
		private void OnDestroy()
		{
			EventDelegate.Remove(uiDebut.buttonOK.onClick,onProDebutButtonClick);
			EventDelegate.Remove(uiDebut.buttonCancel.onClick,onCancelButtonClick);
			EventDelegate.Remove(uiDevelop.buttonOK.onClick,onStartDevelopOKButtonClick);
			EventDelegate.Remove(uiDevelop.buttonCancel.onClick,onCancelButtonClick);
		}
		private void onStartDevelopOKButtonClick()
		{
			StartCoroutine(StartOriginalPlayerDevelopmentRequest());
		}
		private void onProDebutButtonClick()
		{
			StartCoroutine(DebutOriginalPlayerRequest());
		}
		private void onCancelButtonClick()
		{
			StartCoroutine(closingPhase(animations.close,CallbackResult.CLOSE_STATUS.NONE));
		}
		
		public void OnMiniCardDoubleClick()
		{
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.ShowBigCard).With(_data.opInfoEx));
		}
		
		public IEnumerator SetData(System.Object data)
		{
			_data = data as OriginalPlayerCue.PanelConfirm1Data;
			// Any type other than TYPE_DEVELOP falls back to the debut layout. Both panels are
			// hidden before the chosen one is shown.
			UIElements ui = _data.type == OriginalPlayerCue.PanelConfirm1Data.TYPE_DEVELOP ? uiDevelop : uiDebut;
			
			NGUITools.SetActive(uiDevelop.panel,false);
			NGUITools.SetActive(uiDebut.panel,false);
			NGUITools.SetActive(ui.panel,true);
			
			OriginalPlayerGaugeHelper.SetGaugeParameters(_data.opInfoEx
				,_data.opInfoEx.playerInfo.type
				,itemHolder.prefabs.paramStocker
				,ui.gauges);
			
			UIAbilityHelper.SetParameters(_data.opInfoEx,ui.abilities,itemHolder.prefabs.cardDefines,itemHolder.prefabs.paramStocker);
			ui.minicard.SetOriginalPlayerInfo(_data.opInfoEx.opInfo,itemHolder.atlasOriginalPlayer);
			//スカウトコメント
			if(ui.labelExplanation != null && _data.opInfoEx is OriginalPlayerInfoEx)
			{
				OriginalPlayerInfoEx opInfoEx = _data.opInfoEx;
				string comment = OriginalPlayerDefines.GetScoutOpinion(opInfoEx.opInfo, true);
				ui.labelExplanation.text = comment;
			}
			// Develop OK needs some entry with status 0; debut OK needs one with status 2. With no
			// match the button stays disabled. Any other type leaves the button as it was.
			if(_data.type == OriginalPlayerCue.PanelConfirm1Data.TYPE_DEVELOP)
			{
				//OKボタンが無効なら爆死画面
				ui.buttonOK.isEnabled = itemHolder.sceneData.DevelopmentList.Exists(x=>x.opdevInfo.status == 0);
			}
			else if(_data.type == OriginalPlayerCue.PanelConfirm1Data.TYPE_DEBUT)
			{
				//OKボタンが無効なら爆死画面
				ui.buttonOK.isEnabled = itemHolder.sceneData.DevelopmentList.Exists(x=>x.opdevInfo.status == 2);
			}
			yield return new WaitForEndOfFrame();
		}


		
		private IEnumerator closingPhase(GameObject animation,CallbackResult.CLOSE_STATUS status)
		{
			Func<object,IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if(callback != null)
			{
				CallbackResult result = new CallbackResult();
				result.status = status;
				result.opInfoEx = _data.opInfoEx;
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(playAnimaion(animation));
			NGUITools.SetActive(this.gameObject,false);
			yield return new WaitForEndOfFrame();
		}
		
		/*
		リクエスト：ディベロップ開始
		*/
		private IEnumerator StartOriginalPlayerDevelopmentRequest()
		{
			StartOriginalPlayerDevelopment service = new StartOriginalPlayerDevelopment();
			service.request.originalPlayerId = _data.opInfoEx.opInfo.originalPlayerId;
			// The selected development's id wins. Without one, the first entry with status 0 is
			// used, or 0 if none exists.
			service.request.developmentId = itemHolder.sceneData.SelectedDevelpmentData != null ?
				itemHolder.sceneData.SelectedDevelpmentData.developmentId:getDevelopmentId();
			service.onReceiveResponse += onReceiveStartOriginalPlayerDevelopmentResponse;
			// The panel is not closed here; the response handler posts CloseDevelopAndShowTop
			// instead.
			yield return ProtocolManager.Request(service);
			
		}
		
		void onReceiveStartOriginalPlayerDevelopmentResponse(ProtocolServiceBase service)
		{
			// Unsubscribing first keeps the handler from running twice if the service object
			// raises the event again.
			service.onReceiveResponse -= onReceiveStartOriginalPlayerDevelopmentResponse;
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.CloseDevelopAndShowTop));
		}
		
		/*
		リクエスト：プロデビュー
		*/
		private IEnumerator DebutOriginalPlayerRequest()
		{
			DebutOriginalPlayer service = new DebutOriginalPlayer();
			service.request.originalPlayerId = _data.opInfoEx.opInfo.originalPlayerId;
			service.onReceiveResponse += onReceiveDebutOriginalPlayerResponse;
			yield return ProtocolManager.Request(service);
		}
		
		void onReceiveDebutOriginalPlayerResponse(ProtocolServiceBase service)
		{
			service.onReceiveResponse -= onReceiveDebutOriginalPlayerResponse;
			// The cue carries the player info so the next screen can show the debuted player.
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.CloseDebutAndShowTop).With(_data.opInfoEx));
		}
		
		
		//自分のデータから、ステータス内容を見てDevelopIdを決定
		private long getDevelopmentId()
		{
			// Scans in list order and returns the first status-0 entry's developmentId, or 0L when
			// the list has none.
			foreach(PlayerTopDrawerData data in itemHolder.sceneData.DevelopmentList)
			{
				if(data.opdevInfo.status == 0)	return(data.opdevInfo.developmentId);
			}
			return 0L;
		}
		
	}
}
