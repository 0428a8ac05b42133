/*
 * Exposes one-pack, ten-pack and cancel buttons plus two cost labels; LimterPanel wires the pack
 * buttons and opens and closes it.
 */
namespace Zentenix
{
	using System;
	using UnityEngine;

	public class LimiterSelectPanel : UIElement
	{
		public ButtonGroup Buttons;

		public LabelGroup Labels;

		[Serializable]
		public class ButtonGroup
		{
			public UIButton OnePackScout;
			public UIButton TenPackScout;
			public UIButton Cancel;
		}

		[Serializable]
		public class LabelGroup
		{
			public UILabel OnePackYP;
			public UILabel TenPackYP;
		}
	}
}
