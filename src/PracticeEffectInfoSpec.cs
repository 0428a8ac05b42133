/// <summary>
/// Serializable row pairing one PracticeId with a name string.
/// </summary>
[System.Serializable]
public class PracticeEffectInfoSpec
{
	public int PracticeId;

	public string Name;
}
