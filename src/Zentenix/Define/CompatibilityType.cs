namespace Zentenix.Define
{
	/// <summary>
	/// type of a facility compatibility (FacilityCompatibility.type): good ones are 0 and bad
	/// ones 1, as the institution information panel reads them.
	/// </summary>
	public enum CompatibilityType
	{
		Good = 0,
		Bad = 1,
	}
}
