using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Result:投球状態
	/// </summary>
	public class BaseballActionStand : BaseballActionState
	{
		public BaseballActionStand()
		{
		}

		/// <summary>
		/// Stateに入った時の処理
		/// </summary>
		public override void OnEnter()
		{
			// Transition time 0 snaps straight to the pitcher idle pose with no blend.
			this.animator.CrossFade( ConstAnimatorStateName.PitcherIdle, 0f );
		}

		/// <summary>
		/// Stateでの処理
		/// </summary>
		/// <param name="deltaTime">変位時間.</param>
		public override void OnUpdate( float deltaTime )
		{
		}

		/// <summary>
		/// Stateから抜けるときの処理
		/// </summary>
		public override void OnLeave()
		{
		}
	}
}
