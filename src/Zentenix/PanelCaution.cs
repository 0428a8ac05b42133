/*
 * Shows one caution panel, chosen by the InitData type given to SetData, and offers resume,
 * cancel, close and use-ticket actions. Each action runs as a coroutine. It first waits on the
 * "close" or "useTicket" callback if one is registered, then plays the matching animation, then
 * deactivates this panel. Resume and cancel also post a UI cue after the animation. For the
 * stamina panel, SetData works out how long until one stamina point recovers, using the selected
 * development's recovery time string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class PanelCaution : CommonWindowBase ,OriginalPlayerSceneWorker.IDataRecievable
	{
		[Serializable]
		public class InitData
		{
			/// <summary>
			/// Each value doubles as an index into panels, so the panel list must follow this
			/// order.
			/// </summary>
			public enum PANEL_TYPE
			{
				STAMINA = 0,
				RESUME_TRAINING,
				WORD_ERROR,
			}
			public PANEL_TYPE type;
			
			public string message;
		}
		[Serializable]
		public class CallbackResult
		{
			public enum DETAIL
			{
				NONE = 0,
				RESUME_TRAINING,
				CANCEL_TRAINING,
			}
			public DETAIL detail = DETAIL.NONE;
		}
		
		
		[Serializable]
		public class UIElements1
		{
			public CountDownTimer countDownTimer;
		}
		public UIElements1 ui1;
		
		[Serializable]
		public class UIElements2
		{
		}
		public UIElements2 ui2;
		
		[Serializable]
		public class UIElements3
		{
			public UILabel labelMessage;
		}
		public UIElements3 ui3;
		
		[Serializable]
		public class AnimationObjects
		{
			public GameObject close;
			public GameObject useTicket;
		}
		public AnimationObjects animations;
		public List<GameObject> panels;
		
		public static readonly string CALLBACK_TYPE_CLOSE = "close";
		public static readonly string CALLBACK_TYPE_USE_TICKET = "useTicket";
		public PanelTicketConfirmation panelTicketConfirmation;
		
		public OriginalPlayerItemHolder itemHolder;
		
		public override void Awake()
		{
			base.Awake();
		}
		// Use this for initialization
		void Start ()
		{
		}
		private void OnDestroy()
		{
		}
		
		public void ResumeTraining()
		{
			// The cue is posted only after the close callback and the animation have finished,
			// just before the panel is hidden.
			OriginalPlayerCue cue1 = new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.OnResumeTraining);
			CallbackResult result = new CallbackResult();
			result.detail = CallbackResult.DETAIL.RESUME_TRAINING;
			StartCoroutine(_coCloseAndPostCue(cue1,result));
		}
		public void CancelTraining()
		{
			OriginalPlayerCue cue1 = new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.OnCancelTraining);
			CallbackResult result = new CallbackResult();
			result.detail = CallbackResult.DETAIL.CANCEL_TRAINING;
			StartCoroutine(_coCloseAndPostCue(cue1,result));
		}
		public void CloseWindow()
		{
			CallbackResult result = new CallbackResult();
			result.detail = CallbackResult.DETAIL.NONE;
			StartCoroutine(closingPhase(result));
		}
		public void UseTicket()
		{
			StartCoroutine(useTicketPhase());
		}

		
		public IEnumerator SetData(System.Object data)
		{
			InitData cdata = data as InitData;
			foreach(GameObject panel in panels)
			{
				NGUITools.SetActive(panel,false);
			}
			// Max only guards against negative values. For example, WORD_ERROR (2) activates
			// panels[2] after every panel has been hidden.
			int index = Mathf.Max(0,(int)cdata.type);
			NGUITools.SetActive(panels[index].gameObject,true);
			if(cdata.type == InitData.PANEL_TYPE.STAMINA)
			{
				//stamina の時間を設定する
				TimeSpan expFullRecover = new TimeSpan(Define.OriginalPlayer.OPTrainingDefines.MAX_STAMINA,0,0);
				TimeSpan expOneRecover = new TimeSpan(1,0,0);
				
				// recoverStaminaTime must be "h:m:s" with three parts. Example: if MAX_STAMINA
				// were 5 and the string "04:20:00", full is 5:00:00, offset 0:40:00, and the timer
				// gets "00:20:00".
				string[] time =  itemHolder.sceneData.SelectedDevelpmentData.recoverStaminaTime.Split(':');
				TimeSpan actualRecover = new TimeSpan(int.Parse(time[0]),int.Parse(time[1]),int.Parse(time[2]));
				TimeSpan offset = expFullRecover - actualRecover;
				TimeSpan oneRecover = expOneRecover - offset;
				ui1.countDownTimer.SetEndTime(oneRecover.ToString());
			}
			if(cdata.type == InitData.PANEL_TYPE.WORD_ERROR)
			{
				ui3.labelMessage.text = cdata.message;
			}
			yield return new WaitForEndOfFrame();
		}
		
		
		
		/// <summary>
		/// A null result skips the callback, but the animation and deactivation still run.
		/// </summary>
		private IEnumerator closingPhase(CallbackResult result=null)
		{
			Func<object,IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if(callback != null && result != null)
			{
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(playAnimaion(animations.close));
			NGUITools.SetActive(this.gameObject,false);
			yield return new WaitForEndOfFrame();
		}
		/// <summary>
		/// Same steps as closingPhase, except that the cue is posted between the animation and
		/// deactivation.
		/// </summary>
		private IEnumerator _coCloseAndPostCue(Cue cue,CallbackResult result=null)
		{
			Func<object,IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if(callback != null && result != null)
			{
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(playAnimaion(animations.close));
			PostCue(cue);
			NGUITools.SetActive(this.gameObject,false);
			yield return new WaitForEndOfFrame();
		}

		
		/// <summary>
		/// The confirmation panel is first filled with null and shown, then the callback gets an
		/// empty result. After that the panel is refilled with the selected development data, and
		/// only then does this panel animate out and hide.
		/// </summary>
		private IEnumerator useTicketPhase()
		{
			
			yield return StartCoroutine(panelTicketConfirmation.SetData(null));
			NGUITools.SetActive(panelTicketConfirmation.gameObject,true);
			
			Func<object,IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_USE_TICKET);
			if(callback != null)
			{
				CallbackResult result = new CallbackResult();
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(panelTicketConfirmation.SetData(itemHolder.sceneData.SelectedDevelpmentData));
			
			yield return StartCoroutine(playAnimaion(animations.useTicket));
			NGUITools.SetActive(this.gameObject,false);
			yield return new WaitForEndOfFrame();
		}
		
	}
}
