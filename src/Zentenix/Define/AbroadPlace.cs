/*
 * Groups three enums for places: Continent, Country and Kind.
 */
namespace Zentenix.Define
{
	//海外修行先マスタ

	public class AbroadPlace
	{
		/// <summary>
		/// Numbering starts at 1, so default(Continent), which is 0, matches no named member.
		/// </summary>
		public enum Continent	//大陸
		{
			Asia			=  1,
			NorthAmerica	=  2,
			SouthAmerica	=  3,
			Europe			=  4,
		}
		public enum Country	//国名
		{
			/// <summary>
			/// Country starts at 0, so an unset value reads as Japan.
			/// </summary>
			Japan			=  0,
			Taione			=  1,
			Korea			=  2,
			Italy			=  3,
			Northern		=  4,
			Toronto			=  5,
			Mexico			=  6,
			Holland			=  7,
			Puertorico		=  8,
			Venezuela		=  9,
			Dominica		= 10,
			Cuba			= 11,
			Australia		= 12,
			Israel			= 13,
			Spain			= 14,
			Afreeca			= 15,
			Brazil			= 16,
		}
		public enum Kind
		{
			Usually			= 0,
			Sponsor			= 1,
			Premium 		= 2,
		}
	}
}
