using System;
using System.Collections.Generic;

namespace Zentenix.Define
{
	/// <summary>
	/// Records the cue ids that a screen answers from its buttons. Push is written inside a
	/// CallBackTable initializer: it keeps the id and hands it back unchanged as the table key.
	/// </summary>
	public static class ButtonTable
	{
		private static readonly List<int> ids = new List<int>();

		public static T Push<T>(T id) where T : IConvertible
		{
			int value = Convert.ToInt32(id);
			if (!ids.Contains(value))
			{
				ids.Add(value);
			}
			return id;
		}
	}
}
