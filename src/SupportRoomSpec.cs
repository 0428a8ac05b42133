/// <summary>
/// Serializable room row with type, name, level and category, two YP amounts, a sales flag, and
/// rate, affinity and flag values.
/// </summary>
[System.Serializable]
public class SupportRoomSpec
{
	public int Type;

	public string Name;

	public int Level;

	public int Category;

	public int NormalYp;

	public int SalesYp;

	public int SalesFlag;

	public int InspirationRate;

	public int ConditionUp;

	public int BattingLineupRelation;

	public int BatteryAffinity;

	public int SlumpRecoverRate;

	public int TirelessFlag;
}
