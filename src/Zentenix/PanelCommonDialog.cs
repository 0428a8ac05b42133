/*
 * A generic OK/cancel dialog. Either button runs closingPhase, which hands any registered "close"
 * callback a result holding the consent flag and this dialog's GameObject, and waits for it. It
 * then plays the close animation and deactivates the dialog. The cancel button is optional, but
 * Start and OnDestroy require the OK button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class PanelCommonDialog : CommonWindowBase
	{
		[Serializable]
		public class CallbackResult
		{

			public bool success;
			public GameObject target;
		}
		
		
		[Serializable]
		public class UIElements
		{
			public UIButton buttonOK;
			public UIButton buttonCancel;
		}
		public UIElements ui;
		
		[Serializable]
		public class AnimationObjects
		{
			public GameObject close;
		}
		public AnimationObjects animations;
		
		public static string CALLBACK_TYPE_CLOSE = "close";
		public override void Awake()
		{
			base.Awake();
		}
		// Use this for initialization
		void Start ()
		{
			EventDelegate.Add(ui.buttonOK.onClick,onOKClick);
			if(ui.buttonCancel != null)
			{
				EventDelegate.Add(ui.buttonCancel.onClick,onCancelClick);
			}
		}
		private void OnDestroy()
		{
			EventDelegate.Remove(ui.buttonOK.onClick,onOKClick);
			if(ui.buttonCancel != null)
			{
				EventDelegate.Remove(ui.buttonCancel.onClick,onCancelClick);
			}
		}
		private void onOKClick()
		{
			StartCoroutine(closingPhase(true));
		}
		
		private void onCancelClick()
		{
			StartCoroutine(closingPhase(false));
		}
		
		/// <summary>
		/// Passing the GameObject lets one shared handler tell which dialog closed. true means OK
		/// and false means cancel.
		/// </summary>
		private IEnumerator closingPhase(bool withConsent)
		{
			Func<object,IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if(callback != null)
			{
				CallbackResult result = new CallbackResult();
				result.success = withConsent;
				result.target = this.gameObject;
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(playAnimaion(animations.close));
			NGUITools.SetActive(this.gameObject,false);
			yield return new WaitForEndOfFrame();
		}
		
		
	}
}
