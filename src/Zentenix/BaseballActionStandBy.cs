using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Result:待機状態
	/// </summary>
	public class BaseballActionStandBy : BaseballActionState
	{
		public BaseballActionStandBy()
		{
		}

		/// <summary>
		/// Stateに入った時の処理
		/// </summary>
		public override void OnEnter()
		{
			// Clears per-play property data and stops any target matching so the character starts
			// the next play from a neutral state; animation speed goes back to normal.
			Context.property.Reset();
			InterruptMatchTarget(false);
			this.animator.speed = 1f;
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
