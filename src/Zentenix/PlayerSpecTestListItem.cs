/*
 * List entry that passes its UIToggle turning on to its own onChange handlers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class PlayerSpecTestListItem : MonoBehaviourExtends
	{
		public static PlayerSpecTestListItem Current;

		public int CardId;

		public List<global::EventDelegate> onChange = new List<global::EventDelegate>();

		private UIToggle toggle;

		private void Start()
		{
			toggle = base.GetComponent<UIToggle>();
			global::EventDelegate.Set(toggle.onChange, OnChange);
		}

		private void OnChange()
		{
			if (toggle.value)
			{
				// Current is set only while those handlers run, so a handler can read which item
				// fired; at any other time it is null.
				Current = this;
				global::EventDelegate.Execute(onChange);
				Current = null;
			}
		}
	}
}
