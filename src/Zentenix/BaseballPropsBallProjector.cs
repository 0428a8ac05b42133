/*
 * Keeps this object one unit above the ball while the ball behavior reports shadow casting, and
 * parks it 100 units below the origin otherwise.
 */
using UnityEngine;

namespace Zentenix {
public class BaseballPropsBallProjector : MonoBehaviour {

	private BaseballBehaviorBall behavior;

	void Start() {
		this.behavior = BaseballBehaviorBall.Behavior;	
	}

	void Update () {
	
	}

	/// <summary>
	/// BaseballBehaviorBallは敢えてActiveでも隠しているので、
	/// Scriptごと停止しても位置更新が演出途中に停止していないかは
	/// Activeかどうかでは判断することができず、enable,activeで調べる
	/// </summary>
	void LateUpdate() {
		// まだ機体に親が設定されていない間は動かない
		// ゲーム開始直後等
		if(this.behavior == null) {
			// While no ball behavior is set, the transform is left where it is.
			return;
		}

		// 影落とし表示中であれば移動
		if (this.behavior.ShadowCast) {
			this.transform.position = behavior.WorldPosition + Vector3.up;
		} else {
			// 影落とし未表示中であれば、
			// 画面外に退避
			this.transform.position = Vector3.up * -100;
		}
	}
}

}
