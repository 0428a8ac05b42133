/*
 * Puts a character back at the stored location for its area, resets its property and animation
 * state, and then returns it to Idle on the next update.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Result:リポジション
	/// </summary>
	public class BaseballActionReposition : BaseballActionState
	{
		public BaseballActionReposition()
		{
		}

		/// <summary>
		/// Stateに入った時の処理
		/// </summary>
		public override void OnEnter()
		{
			// 定位置に移動する
			BaseballLocationBasedService.Data locationData = BaseballPlaybackEngine.Instance.locations[ Context.behavior.locationArea ];
			// When the area has no location, the move is skipped, but the reset steps still run.
			if( locationData != null )
			{
				Context.transform.position = locationData.position;
				Context.transform.rotation = locationData.rotation;
			}

			// Runs after the move, so the teleport and the property reset both finish before
			// Idle's OnEnter reads this state.
			Context.property.Reset();

			// 歩行状態に戻す
			InterruptMatchTarget(false);

			// 速度を標準に戻す
			this.animator.speed = 1f;

			// 見る方向を正面に戻す
			ResetLookAt( true );
		}

		/// <summary>
		/// Stateでの処理
		/// </summary>
		/// <param name="deltaTime">変位時間.</param>
		public override void OnUpdate( float deltaTime )
		{
			// 待機に変更
			ChangeState(BaseballActionState.Idle);
		}

		/// <summary>
		/// Stateから抜けるときの処理
		/// </summary>
		public override void OnLeave()
		{
		}
	}
}
