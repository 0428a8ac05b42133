/*
 * Holds a text id and looks its text up from TextManager on the first ToString, keeping any
 * non-empty result in Text.
 */
namespace Zentenix
{
	public class TranslationText
	{
		public string Id;

		public string Text;

		public TranslationText(string id)
		{
			Id = id;
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Text))
			{
				Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(Id);
			}
			return Text;
		}
	}
}
