namespace Zentenix {
	using UnityEngine;

	/// <summary>
	/// 野球演出テスト用クラス.
	/// </summary>
	public class BaseballCutSceneTester : MonoBehaviour {

		/// <summary>
		/// Plays the Animator state on "EventCamera" whose name matches the loaded scene. If the
		/// camera or its Animator is missing, nothing plays.
		/// </summary>
		void Start() {
			// カットシーン専用のカメラ
			GameObject cutSceneCamera = GameObject.Find("EventCamera");
			if(cutSceneCamera != null) {
				// カットシーンのアニメーターを取得
				Animator cutSceneAnimator = cutSceneCamera.GetComponent<Animator>();
				if(cutSceneAnimator != null) {
					// シーン名と同じステートを再生する
					cutSceneAnimator.Play(Application.loadedLevelName);
				}
			}
		}

		// Update is called once per frame
		void Update() {
		}
	}
}
