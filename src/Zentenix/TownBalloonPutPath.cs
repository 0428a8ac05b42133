/*
 * Holds inspector-set references to the MP and YP labels, their attention markers and a
 * path-closed object, and contains no logic.
 */
using UnityEngine;

namespace Zentenix
{
	public class TownBalloonPutPath : MonoBehaviourExtends
	{
		public UILabel MP;
		public UILabel YP;
		public GameObject MpAttention;
		public GameObject YpAttention;
		public GameObject PathClosed;


		// Use this for initialization
		private void Start()
		{

		}
	}
}
