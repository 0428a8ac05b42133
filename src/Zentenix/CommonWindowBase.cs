/*
 * Base for closable UI windows: callers register coroutine callbacks by string key with
 * SetCallback, and subclasses look them up with getCallbackByType during their closing flows and
 * wait on them. playAnimaion waits until every UIPlayTween on a given object has finished. The
 * callback map is created on the first registration and emptied on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class CommonWindowBase : MonoBehaviourExtends, OriginalPlayerSceneWorker.IDispatchable
	{
		protected Dictionary<string,Func<object,IEnumerator>> _callbackDict;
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
			if(_callbackDict != null) _callbackDict.Clear();
		}
		public void SetCallback(string type, Func<object,IEnumerator> callback)
		{
			if(_callbackDict == null) _callbackDict = new Dictionary<string,Func<object,IEnumerator>>();
			// Registering the same key again replaces the earlier callback.
			_callbackDict[type] = callback;
		}
		
		
		protected IEnumerator playAnimaion(GameObject animations)
		{
			// Waiting one frame first lets tweens started this frame be picked up before they are
			// collected.
			yield return new WaitForEndOfFrame();
			// アニメーションが設定されていたら、アニメーション終了まで待つ
			List<UIPlayTween> tweens = new List<UIPlayTween>();
			animations.GetComponents(tweens);
			if( tweens.Count > 0 )
			{ // 再生中のプレハブは再生終了まで待つ
				TweenListHelper tHelper = new TweenListHelper(tweens);
				yield return StartCoroutine(tHelper.Play(true));
				yield return new WaitForEndOfFrame();
			}
		}
		
		protected Func<object,IEnumerator> getCallbackByType(string type)
		{
			if(_callbackDict == null) return null;
			Func<object,IEnumerator> result;
			if(_callbackDict.TryGetValue(type,out result)) return result;
			return null;
		}
		
	}
}
