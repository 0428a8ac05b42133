// Stand-in for the unity-webview plugin (WebViewObject): plain .NET code so the client runs without a
// native web view. No page is shown or loaded; the calls the client makes do nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
	{
	}

	public void LoadURL(string url)
	{
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
	}
}
