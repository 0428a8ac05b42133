// Stand-in for the unity-webview plugin (WebViewObject): plain .NET code so the client runs without a
// native web view. No page is shown or loaded; the component keeps the URL, margins and visibility it
// is given.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url;
	public int marginLeft;
	public int marginTop;
	public int marginRight;
	public int marginBottom;
	public bool visibility;

	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
	{
	}

	public void LoadURL(string url)
	{
		this.url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}
}
