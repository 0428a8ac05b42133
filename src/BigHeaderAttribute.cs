/*
 * Marks a field for a custom inspector header, with an optional second line of text.
 */
using UnityEngine;

public class BigHeaderAttribute : PropertyAttribute 
{
	public string headerText;
	public string text;
	
	public BigHeaderAttribute(string header)
	{
		headerText = header;
	}
	
	public BigHeaderAttribute(string header, string text)
	{
		headerText = header;
		this.text = text;
	}
}
