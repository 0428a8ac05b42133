/// <summary>
/// Serializable row of per-level slot, change, unlock and unlock maximum values.
/// </summary>
[System.Serializable]
public class SkillInstitutionLevelSpec
{
	public int Level;

	public int Slot;

	public int Change;

	public int Unlock;

	public int UnlockMax;
}
