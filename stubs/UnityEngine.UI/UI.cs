// Stand-in for Unity's uGUI (UnityEngine.UI.Text, InputField, Dropdown): plain .NET code so the client runs without
// the engine. Nothing is drawn; the components keep their text, options and selected value.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public virtual string text { get; set; } = string.Empty;
	}

	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
	}

	public class Dropdown : MonoBehaviour
	{
		public class OptionData
		{
			public OptionData()
			{
			}

			public OptionData(string text)
			{
				this.text = text;
			}

			public string text { get; set; }
		}

		readonly List<OptionData> m_Options = new List<OptionData>();
		int m_Value;

		/// <summary>Shows the text of the selected option.</summary>
		public Text captionText { get; set; }

		/// <summary>Index of the selected option (kept inside the options).</summary>
		public int value
		{
			get { return m_Value; }
			set
			{
				m_Value = m_Options.Count == 0 ? 0 : Math.Max(0, Math.Min(value, m_Options.Count - 1));
				RefreshShownValue();
			}
		}

		public void AddOptions(List<OptionData> options)
		{
			m_Options.AddRange(options);
			RefreshShownValue();
		}

		void RefreshShownValue()
		{
			if (captionText != null)
			{
				captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : string.Empty;
			}
		}
	}
}
