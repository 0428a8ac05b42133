namespace Zentenix.Scout
{
	/// <summary>
	/// Kind of scout a pack image is looked up for (the type of ApplicationModel.GetScoutPackImageSpec;
	/// the id beside it picks the row within the kind). Normal scouts are 1 (ScoutPackValue); 5 and 6,
	/// which the support centre and the hometown bonus pass as plain numbers, are left to them.
	/// </summary>
	public enum ScoutItemType
	{
		IdScoutNormal = 1,
		IdScoutTicket = 2,
		IdScoutMedal = 3,
		IdScoutHighCost = 4,
		IdScoutLimit = 7,
	}
}
