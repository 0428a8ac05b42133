using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// EventChoice.Specクラス 
/// </summary>
[System.Serializable]
public class EventChoiceSpec 
{
	/// <summary>
	/// 選択肢ID
	/// </summary>
	public int  Id ;
	/// <summary>
	/// 種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// 選択肢リスト
	/// </summary>
	public List<EventChoiceSpec.Choice> Choices = new List<EventChoiceSpec.Choice>();

	/// <summary>
	/// Must stay serializable, or Unity will not store the nested choice list in the asset.
	/// </summary>
	[System.Serializable]
	public class Choice
	{
		/// <summary>
		/// 選択肢NO
		/// </summary>
		public int No;
		/// <summary>
		/// 種別
		/// </summary>
		public int Type;
		/// <summary>
		/// パラメーターNO、確率、スキルID
		/// </summary>
		public int Value;
		/// <summary>
		/// テキスト
		/// </summary>
		public string Text;
		/// <summary>
		/// 台詞ID
		/// </summary>
		public int SerifId;
	}
}

/// <summary>
/// EventChoice.Specながーいリスト 
/// </summary>
public class EventChoiceSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the choice rows; each row carries its own list of choices.
	/// </summary>
	public List<EventChoiceSpec> list = new List<EventChoiceSpec>();
}
