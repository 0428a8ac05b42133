using UnityEngine;

namespace Zentenix
{
	public class ProjectorTest : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			
		}
	}
}
