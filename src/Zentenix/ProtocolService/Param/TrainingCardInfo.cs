namespace Zentenix.ProtocolService.Param
{
	using System;

	/// <summary>
	/// トレーニングカードの管理情報を扱うクラス.
	/// </summary>
	[Serializable]
	public class TrainingCardInfo
	{
		/// <summary>
		/// トレーニングカードのマスタID.
		/// </summary>
		public int id;

		/// <summary>
		/// ポジション.
		/// </summary>
		public int position;

		/// <summary>
		/// 効果値.
		/// </summary>
		public int value;

		/// <summary>
		/// グレード.
		/// </summary>
		public int grade;

		/// <summary>
		/// 開放済みフラグ.
		/// 0:開放していない
		/// 1:開放している.
		/// </summary>
		public int isOpenCard;

		/// <summary>
		/// 選択フラグ.
		/// 0:選択していない
		/// 1:選択している.
		/// </summary>
		public int isSelected;
	}
}
