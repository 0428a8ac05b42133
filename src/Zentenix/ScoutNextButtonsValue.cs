/*
 * Holds inspector-assigned references to a remaining-count label and next and skip buttons; Start
 * and Update do nothing.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class ScoutNextButtonsValue : MonoBehaviourExtends
	{

		[Serializable]
		public class NextButtons
		{
			public UILabel reminingNum;
			public UIButton nextButton;
			public UIButton skipButton;
		}

		public NextButtons buttons;

		void Start()
		{

		}
	
		void Update()
		{

		}
	}
}
