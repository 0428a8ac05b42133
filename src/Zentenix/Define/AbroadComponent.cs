namespace Zentenix.Define
{
	/// <summary>Study abroad terms.</summary>
	public static class AbroadComponent
	{
		/// <summary>
		/// Type of the age and cost correction rows (AbroadAgeCorrectionSpec, AbroadCostCorrectionSpec):
		/// E, the experience correction, is 2, the number StudyAbroadInfo looks the rows up by (ExpUP).
		/// </summary>
		public enum Label
		{
			E = 2,
		}
	}
}
