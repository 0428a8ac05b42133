/*
 * On a click, runs the onClick delegates while the static current exposes this trigger; a click
 * that arrives while delegates are already running is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;

public class TutorialEventTrigger : MonoBehaviourExtends
{
	public static TutorialEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	private void OnClick()
	{
		if (TutorialEventTrigger.current != null) return;

		TutorialEventTrigger.current = this;
		EventDelegate.Execute(onClick);
		TutorialEventTrigger.current = null;
	}
}
