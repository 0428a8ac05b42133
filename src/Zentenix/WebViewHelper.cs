/*
 * Opens a URL either in the in-app WebViewManager or with Application.OpenURL, taking URLs by id
 * from ApplicationModel's unified URL specs. It also requests a web session id through
 * ProtocolManager.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class WebViewHelper
	{
		public const float SessionIdCacheSeconds = 30f;

		public static void Open(Define.UnifiedUrl.Id sceneId, Action action = null)
		{
			UnifiedUrlSpec unifiedUrlSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUnifiedUrlSpec(sceneId);
			// An unknown id opens nothing and never runs action.
			if (unifiedUrlSpec != null)
			{
				string modifiedUrl = GetModifiedUrl(unifiedUrlSpec.UrlAndroid);
				// Only the Android URL and flag are read, and the web view is used only when the
				// flag is 1.
				bool useWebView = unifiedUrlSpec.OpenWebviewAndroid == 1;
				Open(modifiedUrl, useWebView, action);
			}
		}

		public static void OpenWithSessionId(Define.UnifiedUrl.Id sceneId, string sessionId, Action action = null)
		{
			// The URL is a format string whose {0} receives the session id and is always opened
			// externally; an empty session id skips everything, action included.
			if (!string.IsNullOrEmpty(sessionId))
			{
				UnifiedUrlSpec unifiedUrlSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUnifiedUrlSpec(sceneId);
				if (unifiedUrlSpec != null)
				{
					string urlFormat = GetModifiedUrl(unifiedUrlSpec.UrlAndroid);
					Open(string.Format(urlFormat, sessionId), false, action);
				}
			}
		}

		public static void OpenWithSessionId(string url, string sessionId, Action action = null)
		{
			if (!string.IsNullOrEmpty(sessionId))
			{
				Open(string.Format(url, sessionId), false, action);
			}
		}

		private static string GetModifiedUrl(string url)
		{
			return url;
		}

		public static void Open(string url, bool useWebView = true, Action action = null, bool useCheclBox = false)
		{
			if (useWebView)
			{
				// With an empty URL or no WebViewManager, nothing opens and action is not run.
				if (!string.IsNullOrEmpty(url) && MonoBehaviourSingleton<WebViewManager>.IsExist)
				{
					MonoBehaviourSingleton<WebViewManager>.Instance.Open(url, action, useCheclBox);
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(url))
				{
					Application.OpenURL(url);
				}
				// Externally, action runs right after OpenURL is requested, even for an empty URL.
				if (action != null)
				{
					action.Call();
				}
			}
		}

		public static void GetSessionIdResponse(ProtocolService.ProtocolServiceBase.OnReceiveResponse onReceiveResponse = null)
		{
			ProtocolService.GetWebSessionId getWebSessionId = new ProtocolService.GetWebSessionId();
			getWebSessionId.onReceiveResponse += onReceiveResponse;
			ProtocolManager.Request(getWebSessionId, -1f);
		}
	}
}
