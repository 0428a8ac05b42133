using UnityEngine;
using System.Collections.Generic;

using Message;

namespace Zentenix
{
	/// <summary>
	/// ワイルドカードのクラス
	/// </summary>
	public class WildCardValue : Dictionary<TextWildCard, string>
	{
	}
}
