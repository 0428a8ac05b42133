/// <summary>
/// Serializable keyword row with item, point use, genre, type, name, and start and end levels.
/// </summary>
[System.Serializable]
public class PracticeKeywordSpec
{
	public int KeywordId;

	public int ItemId;

	public int PointUse;

	public int Genre;

	public int Type;

	public string Name;

	public int StartLevel;

	public int EndLevel;
}
