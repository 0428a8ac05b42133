using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Reads a slider as a whole number between min and max (both included).
	/// </summary>
	public class UISliderValueHelper : MonoBehaviour
	{
		public UISlider slider;
		public int min = 1;
		public int max = 10;

		public int Value
		{
			get
			{
				if (slider == null) slider = GetComponent<UISlider>();
				return Mathf.RoundToInt(Mathf.Lerp(min, max, slider.value));
			}
		}
	}
}
