/*
 * Requests a scoreboard state change, passing the scene data as the base message's user data.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballStadiumScoreboardEventMessage : BaseballEventMessage
	{
		public enum State
		{
			Open,		// 開く
			Introduce,	// 選手紹介
			Switch,		// 試合直前
			InningChange,	// イニング変更（裏表が変わる）
			GameSet,	// ゲーム終了
			/// <summary>
			/// Shares Open's value, so the two compare equal and cannot be told apart.
			/// </summary>
			RequestInitial = Open,	// 初期表示（Open と同じ）
		}

		public State requestState;

		public BaseballStadiumScoreboardEventMessage(State request, BaseballSceneData data) : base(BaseballEventMessage.MessageType.UpdateStadiumScoreboard, data)
		{
			this.requestState = request;
		}
	}
}
