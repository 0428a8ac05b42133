using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// The card staging of the high-and-low scout. Two card slots take turns: card n goes into slot
	/// n % 2, so the old card can leave while the new one comes in. The tweens are set up in the
	/// Inspector and played by HighAndLowPanel.
	/// </summary>
	public class HighAndLowEvent : UIElement
	{
		/// <summary>
		/// One card slot.
		/// </summary>
		[System.Serializable]
		public class CardAnimation
		{
			/// <summary>Panel of the slot; its depth is raised so the incoming card draws on top.</summary>
			public UIPanel animationPanel;
			/// <summary>Parent the big card of the slot is loaded under.</summary>
			public GameObject present;
			/// <summary>Brings the card of this slot in.</summary>
			public Tween apearTween;
			/// <summary>Takes the card of this slot out.</summary>
			public Tween disapearTween;
			/// <summary>Shows the card at once when a game is resumed.</summary>
			public List<Tween> continueTween = new List<Tween>();
		}

		[System.Serializable]
		public class CardControl
		{
			/// <summary>The two slots.</summary>
			public CardAnimation[] cardAnimations;
			/// <summary>Played when a game starts.</summary>
			public List<Tween> startTweens = new List<Tween>();
			/// <summary>Played on every guess.</summary>
			public List<Tween> selectTweens = new List<Tween>();
			public Tween winTween;
			public Tween loseTween;
			/// <summary>Played for the last card of the game.</summary>
			public Tween newCardTween;
			/// <summary>Played when every guess has been won.</summary>
			public Tween perfectTween;
		}

		public CardControl cardControl;
	}
}
