/*
 * Pairs a text id with an ordered list of wildcard codes copied from the params array.
 */
using System.Collections.Generic;

namespace Zentenix.Event
{
	public class EventLogSet
	{
		public string textId;

		public List<int> wildCards;

		public EventLogSet(string textid, params int[] wildCard)
		{
			textId = textid;
			wildCards = new List<int>(wildCard);
		}
	}
}
