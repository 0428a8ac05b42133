/// <summary>
/// Serializable row of a level, a keyword and three practice values.
/// </summary>
[System.Serializable]
public class PracticeFieldSpec
{
	public int Level;

	public int Keyword;

	public int PracticeFielder;

	public int PracticePitcher;

	public int PracticeWhole;
}
