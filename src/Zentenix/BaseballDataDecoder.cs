/*
 * Load returns the scene data stored on UIBaseballHelper when it is present, otherwise a newly
 * constructed BaseballSceneData.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballDataDecoder : MonoBehaviour
	{

		void Start()
		{
	
		}
	
		void Update()
		{
		}
		
		public BaseballSceneData Load()
		{
			if (UIBaseballHelper.sceneInfo != null && UIBaseballHelper.sceneInfo.sceneData != null)
			{
				return UIBaseballHelper.sceneInfo.sceneData;
			}
			return new BaseballSceneData();
		}
	}
}
