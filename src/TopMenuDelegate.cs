/*
 * Wires each configured button's UIEventTrigger press event to its inspector-assigned method at
 * start, skipping entries whose button or method is unset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//! TopMenuにデリゲートを受け渡す
public class TopMenuDelegate : MonoBehaviour
{
	UIEventTrigger EventTrigger_sc;

	[Serializable]
	public class ButtonSet{
		public UIButton Button;
		public EventDelegate Method;
	}

	[BigHeader("個別にメソッド指定")]
	public List<ButtonSet> SpecifiedButtonList = new List<ButtonSet>();

	/////////////////////////////////////////////////////////////
	void Start ()
	{
		foreach(var buttonSet in SpecifiedButtonList){
			if(buttonSet.Button!=null && buttonSet.Method!=null){
				// The field is overwritten for every entry, so after the loop it holds only the
				// last wired trigger.
				EventTrigger_sc = buttonSet.Button.GetComponent<UIEventTrigger>();
				EventDelegate.Add(EventTrigger_sc.onPress, buttonSet.Method);
			}
		}
	}
}
