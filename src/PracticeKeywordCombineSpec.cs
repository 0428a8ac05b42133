/// <summary>
/// Serializable row linking one PracticeId to one KeywordId.
/// </summary>
[System.Serializable]
public class PracticeKeywordCombineSpec
{
	public int PracticeId;

	public int KeywordId;
}
