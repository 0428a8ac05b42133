using UnityEngine;

/// <summary>
/// Holds a custom inspector label for the field it decorates.
/// </summary>
public class NameLabelAttribute : PropertyAttribute 
{
	public string Label;
	
	/// <summary>
	/// Custom label.
	/// </summary>
	/// <param name="label"></param>
	public NameLabelAttribute(string label)
	{
		Label = label;
	}
}
