/*
 * Survives a scene change, waits a frame, unloads unused assets, waits again, then switches to the
 * operation UI and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix {
	public class BaseballPlaybackExit : MonoBehaviour {
		private IEnumerator Start() {
			DontDestroyOnLoad(this.gameObject);

			yield return null;
			// 未使用アセットの破棄
			yield return Resources.UnloadUnusedAssets();
			yield return null;

			UIBaseballHelper.ChangeToOperation();
			Destroy(this.gameObject);
		}

		void Update() {
		}
	}
}
