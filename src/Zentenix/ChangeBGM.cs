/*
 * Plays the BGM whose ID is set on this component when it starts.
 */
using UnityEngine;

namespace Zentenix
{
	public class ChangeBGM : MonoBehaviour
	{
		public int bgmId;

		void Start()
		{
			BGMHandler.DownloadAndPlayBgm(bgmId);
		}
	}
}
