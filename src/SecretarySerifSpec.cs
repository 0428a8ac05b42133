using System;

///<summary>
///秘書台詞セット
///秘書が台詞を喋る際に使う文章を管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//秘書画像ID
//</summary>
//<summary>
//秘書の台詞が埋め込まれる文章テキストID
//</summary>
public class SecretarySerifSet {
	/// <summary>
	/// Public fields keep this serializable inside the Set array.
	/// </summary>
	public int ImageId;
	public string TextId;
	/// <summary>
	/// Convenience constructor; Unity's serializer builds instances without calling it.
	/// </summary>
	public SecretarySerifSet(int imageId, string textId) {
		ImageId = imageId;
		TextId = textId;
	}
}
///<summary>
///秘書台詞ID
///</summary>
[Serializable]
//<summary>
//秘書台詞ID
//</summary>
//<summary>
//秘書の台詞が埋め込まれる文章テキストID
//</summary>
public class SecretarySerifSpec
{
	/// <summary>
	/// Lines are grouped by id, with one Set entry per line in display order.
	/// </summary>
	public int SerifId;
	/// <summary>
	/// The array may be empty or null after loading, depending on the data.
	/// </summary>
	public SecretarySerifSet[] Set;
}
