namespace Zentenix.Define.Player
{
	/// <summary>
	/// 選手カードID (cards the client names directly)
	/// </summary>
	public enum Id
	{
		/// <summary>プレビューモデルのキャラ (the same card as BaseballPreviewHelper.previewCardId)</summary>
		TAKAKI_WOOSIE = BaseballPreviewHelper.previewCardId,
	}
}
