using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// Text helpers for the localized texts.
	/// </summary>
	public static class TextUtility
	{
		/// <summary>
		/// The wildcard values one text is filled with: Add(wildcard, value) for each placeholder, then pass
		/// it to GetText(key, replacement), which takes it as its wildcard dictionary.
		/// </summary>
		public class Replacement : Dictionary<TextWildCard, string>
		{
		}
	}
}
