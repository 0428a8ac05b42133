/*
 * Defines web-view cues on Stream.WebView with three Ids, each stored as an int in the Cue base
 * and named back through idName.
 */
namespace Zentenix
{

public class WebViewCue : Cue
{
	public WebViewCue(Category category, Id id)
		: base (Stream.WebView, category, (int) id)
	{
	}

	protected override string idName
	{
		get { return ((Id)id).ToString(); }
	}

	public enum Id
	{
        Open,//webview開くとき
        Close,//webview閉じるとき
        RequestCloseAll,//WebViewを開いている時に全てを閉じる
	}
}

}
