/// <summary>
/// Serializable row for one capitalized building, with its company, size, image, contract, bonus,
/// category and owner level values kept as plain fields for a list asset.
/// </summary>
[System.Serializable]
public class CapitalizedBuildingSpec
{
	public int No;

	public int Level;

	public int CompanyId;

	public string CompanyName;

	public int SizeX;

	public int SizeY;

	public string Image;

	public int ContractDays;

	public int ContractYP;

	public int BonusCondition;

	public int BonusMax;

	public int BonusYP;

	public int Cotegory;

	public int SubCotegory;

	public int OwnerLevel;
}
