/*
 * A list of TranslationText made from text ids, one entry per id in input order. ToStringList
 * resolves every entry through ToString, so the text lookups happen at that call, not at
 * construction.
 */
using System.Collections.Generic;

namespace Zentenix
{
	public class TranslationTextList : List<TranslationText>
	{
		public TranslationTextList(params string[] strings)
		{
			foreach (string text in strings)
			{
				Add(new TranslationText(text));
			}
		}

		public TranslationTextList(IEnumerable<string> strings)
		{
			foreach (string text in strings)
			{
				Add(new TranslationText(text));
			}
		}

		public List<string> ToStringList()
		{
			List<string> list = new List<string>();
			foreach (TranslationText item in this)
			{
				list.Add(item.ToString());
			}
			return list;
		}
	}
}
