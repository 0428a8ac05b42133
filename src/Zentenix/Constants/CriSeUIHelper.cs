namespace Zentenix.Constants
{
	/// <summary>
	/// CRI サウンドの UI/試合演出 SE で使う番号。
	/// </summary>
	public static class CriSeUIHelper
	{
		public static class AISACControllIndex
		{
			// 観客の歓声（ヒット時）。試合演出の SE 番号（1000 番台）の空き番号。
			public const int AISAC_CONTROL_CROWD = 1035;
		}
	}
}
