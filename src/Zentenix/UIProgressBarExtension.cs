/*
 * Spreads one value across a list of progress bars, where bar i receives value - i. For example,
 * 2.3 gives the bars 2.3, 1.3, 0.3 and then 0. Bars whose index is below the value are activated.
 * The other bars are set to 0 but stay in their current active state. The extentionValue setter
 * updates the bars before storing the value.
 */
using System.Collections.Generic;




using UnityEngine;

namespace Zentenix
{
	public class UIProgressBarExtension : MonoBehaviourExtends {

		public List<UIProgressBar> ProgressBarList;

		private float exValue;
		
		public float extentionValue
		{
			get { return exValue; }
			set {
				onChangeValue(value);
				exValue = value;
			}
		}

		void Start ()
		{
		}
		void Update ()
		{
		
		}

		public void onChangeValue (float value)
		{
			if(PrimitiveExtension.IsNullOrEmpty(ProgressBarList)) return;

			int count = 0;
			foreach(var pb in ProgressBarList)
			{
				if( count < value)
				{
					NGUITools.SetActive( pb.gameObject , true );
					pb.value = value - count;
				}
				else
				{
					pb.value = 0;
				}
				++count;
			}
		}
	}
}
