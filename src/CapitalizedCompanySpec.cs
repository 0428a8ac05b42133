/// <summary>
/// Serializable row pairing a CompanyId with its name, parameter type and image.
/// </summary>
[System.Serializable]
public class CapitalizedCompanySpec
{
	public int CompanyId;

	public string CompanyName;

	public int TownParameterType;

	public string Image;
}
