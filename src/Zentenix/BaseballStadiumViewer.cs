/*
 * Adds the scene named by sceneName to the current one when this object starts.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballStadiumViewer : MonoBehaviour
	{
		[SerializeField] private string sceneName;
		private void Start()
		{
			Application.LoadLevelAdditive(this.sceneName);
		}
		
		private void Update()
		{}
	}
}
