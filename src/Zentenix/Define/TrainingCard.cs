namespace Zentenix.Define {
    /// <summary>
    /// 練習カード.
    /// </summary>
    public class TrainingCard {
		/// <summary>
		/// カードの能力タイプ.
		/// </summary>
		public enum Parametertype {
			/// <summary>
			/// Values run 1 to 11 by position. The numbering differs from
			/// Training_card_lot.Cardtype and Training_card_set.Cardtype, where Nicehit=3 and
			/// Defense=1, so a value cannot be cast between them directly.
			/// </summary>
			Nicehit = 1,	//「流し打ち」カード.
			Longhit,        //「長打」カード.
			Defense,        //「守備」カード.
			Running,        //「俊足」カード.
			Bunt,           //「小技」カード.
			Emotional,      //「精神」カード.
			Ballspeed,      //「球速」カード.
			Ballpower,      //「球威」カード.
			Physical,       //「スタミナ」カード.
			Breakingball,   //「変化球」カード.
			Ballcontrol,    //「制球」カード.
		};
    }
}
