using UnityEngine;
using System.Collections.Generic;


namespace Zentenix
{
	/// <summary>
	/// ワイルドカードのクラス
	/// </summary>
	public class WildCardValue : Dictionary<TextWildCard, string>
	{
	}
}
