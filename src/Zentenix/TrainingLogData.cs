/*
 * A single training log row: icon sprite index, parameter name and increase text.
 */
using System;

namespace Zentenix
{
	[Serializable]
	public class TrainingLogData
	{
		public int icon; //アイコンのスプライトindex
		public string paramName;
		public string upValue;
	}
}
