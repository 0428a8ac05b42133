namespace Zentenix.Define {
	/// <summary>イベント状態.</summary>
	public class TrainingCardNum {
		/// <summary>イベント状態.</summary>
		public enum Eventstate {
			/// <summary>平常時.</summary>
			Normal,
			/// <summary>猛練習イベント中.</summary>
			Hardtraining,
		}
	}
}
