using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// UnifiedUrl.Specクラス 
/// </summary>
[System.Serializable]
public class UnifiedUrlSpec 
{
	/// <summary>
	/// シーンID
	/// </summary>
	public int  SceneId ;
	/// <summary>
	/// Windows用URL
	/// </summary>
	public string  UrlWin ;
	/// <summary>
	/// iOS用URL
	/// </summary>
	public string  UrlIos ;
	/// <summary>
	/// iOS用Apple用URL
	/// </summary>
	public string  UrlIosApple ;
	/// <summary>
	/// iOS用WebView
	/// </summary>
	public int  OpenWebviewIos ;
	/// <summary>
	/// Android用URL
	/// </summary>
	public string  UrlAndroid ;
	/// <summary>
	/// Android用WebView
	/// </summary>
	public int  OpenWebviewAndroid ;
}

/// <summary>
/// UnifiedUrl.Specながーいリスト 
/// </summary>
public class UnifiedUrlSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the URL rows; each row has a URL and a WebView flag for each platform.
	/// </summary>
	public List<UnifiedUrlSpec> list = new List<UnifiedUrlSpec>();
}
