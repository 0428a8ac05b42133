/*
 * Renders one tournament game row with the team given as higherTeamId always on the left.
 * SetValueData hides all six win, lose and draw signs, records gameId and sets the game-number
 * text. It then places scores and home or visitor markers by which side higherTeamId is on, and
 * picks the visible parts and colors from rl.result. SetIsActive switches between the schedule
 * view and the result view, and the two nested classes group the widgets assigned in the
 * inspector.
 */
using System;
using UnityEngine;


namespace Zentenix
{
	public class TournamentResultListValue : MonoBehaviourExtends
	{
		/// <summary>
		/// 試合結果のデータ
		/// </summary>
		public TournamentGameResultValues resultValues;

		/// <summary>
		/// 試合結果の左側の参加チームの場所指定
		/// </summary>
		public TournamentTeamLocation LeftTeamLocation;

		/// <summary>
		/// 試合結果の右側の参加チームの場所指定
		/// </summary>
		public TournamentTeamLocation RightTeamLocation;

		/// <summary>
		/// 勝利したチームのスコア文字色
		/// </summary>
		public Color WinScoreColor;

		/// <summary>
		/// 敗北／引き分けたチームのスコア文字色
		/// </summary>
		public Color NormalScoreColor;

		/// <summary>
		/// 対戦ID
		/// </summary>
		public long gameId;

		/// <summary>
		/// 試合結果のデータをトーナメント用にセット
		/// </summary>
		/// <param name="rl">試合結果</param>
		/// <param name="higherTeamId">上位チームID</param>
		public void SetValueData(GameResultList rl, long higherTeamId)
		{
			this.resultValues.resultLeftDraw.SetActive(false);
			this.resultValues.resultRightDraw.SetActive(false);
			this.resultValues.resultLeftWin.SetActive(false);
			this.resultValues.resultRightWin.SetActive(false);
			this.resultValues.resultLeftLose.SetActive(false);
			this.resultValues.resultRightLose.SetActive(false);
			this.gameId = rl.gameId;
			// The wildcard is set before GetText so the game-number template receives
			// rl.gameCount.
			SetWildCard(TextWildCard.GAME_NUMBER, rl.gameCount.ToString());
			this.resultValues.gameCount.Set(GetText(TextId.PENNANT_GAME_NUMBER_WC));

			// When home is the higher team, home's score and marker go left; when the visitor is,
			// the sides swap. If neither id matches, scores and markers stay as they were.
			if (rl.homeTeamId == higherTeamId)
			{
				this.resultValues.leftScore.text = rl.homeTeamScore.ToString();
				this.resultValues.rightScore.text = rl.visitorTeamScore.ToString();
				NGUITools.SetActive(this.LeftTeamLocation.LocationHome, true);
				NGUITools.SetActive(this.LeftTeamLocation.LocationVisitor, false);
				NGUITools.SetActive(this.RightTeamLocation.LocationHome, false);
				NGUITools.SetActive(this.RightTeamLocation.LocationVisitor, true);
			}
			else if (rl.visitorTeamId == higherTeamId)
			{
				this.resultValues.leftScore.text = rl.visitorTeamScore.ToString();
				this.resultValues.rightScore.text = rl.homeTeamScore.ToString();
				NGUITools.SetActive(this.LeftTeamLocation.LocationHome, false);
				NGUITools.SetActive(this.LeftTeamLocation.LocationVisitor, true);
				NGUITools.SetActive(this.RightTeamLocation.LocationHome, true);
				NGUITools.SetActive(this.RightTeamLocation.LocationVisitor, false);
			}

			// Result 0 is an unplayed game: only the schedule text shows and the row's toggle is
			// disabled so it cannot be selected. Result 1 lights the home team's win sign and 2
			// the visitor's, on whichever side that team was placed. For example, result 2 with
			// the home team as higherTeamId puts the win sign and win color on the right. Result 3
			// shows both draw signs with normal colors.
			switch (rl.result)
			{
				case 0:
					SetIsActive(false, true, false);
					this.resultValues.schedule.GetComponent<UILabel>().text = rl.gameSchedule;
					this.GetComponent<UIToggle>().enabled = false;
					break;
				case 1:
					SetIsActive(true, false, true);
					// If neither team matches higherTeamId, no win or lose sign is lit and the
					// score colors are not changed.
					if (rl.homeTeamId == higherTeamId)
					{
						this.resultValues.resultLeftWin.SetActive(true);
						this.resultValues.resultRightLose.SetActive(true);
						this.resultValues.leftScore.color = WinScoreColor;
						this.resultValues.rightScore.color = NormalScoreColor;
					}
					else if (rl.visitorTeamId == higherTeamId)
					{
						this.resultValues.resultRightWin.SetActive(true);
						this.resultValues.resultLeftLose.SetActive(true);
						this.resultValues.rightScore.color = WinScoreColor;
						this.resultValues.leftScore.color = NormalScoreColor;
					}
					break;
				case 2:
					SetIsActive(true, false, true);
					if (rl.homeTeamId == higherTeamId)
					{
						this.resultValues.resultRightWin.SetActive(true);
						this.resultValues.resultLeftLose.SetActive(true);
						this.resultValues.rightScore.color = WinScoreColor;
						this.resultValues.leftScore.color = NormalScoreColor;
					}
					else if (rl.visitorTeamId == higherTeamId)
					{
						this.resultValues.resultLeftWin.SetActive(true);
						this.resultValues.resultRightLose.SetActive(true);
						this.resultValues.leftScore.color = WinScoreColor;
						this.resultValues.rightScore.color = NormalScoreColor;
					}
					break;
				case 3:
					SetIsActive(true, false, true);
					this.resultValues.resultLeftDraw.SetActive(true);
					this.resultValues.resultRightDraw.SetActive(true);
					this.resultValues.resultLeftWin.SetActive(false);
					this.resultValues.resultRightLose.SetActive(false);
					this.resultValues.resultRightWin.SetActive(false);
					this.resultValues.resultLeftLose.SetActive(false);
					this.resultValues.leftScore.color = NormalScoreColor;
					this.resultValues.rightScore.color = NormalScoreColor;
					break;

			}

			// The selection highlight starts fully transparent.
			this.resultValues.selectedSprite.alpha = 0.0f;
		}

		/// <summary>
		/// 表示状態をセットする
		/// </summary>
		/// <param name="isResult"></param>
		/// <param name="isSchedule"></param>
		/// <param name="isGameScore"></param>
		private void SetIsActive(bool isResult, bool isSchedule, bool isGameScore)
		{
			// The game-count label is shown exactly when the schedule is not, so a row shows
			// either a planned schedule or a game number, never both.
			NGUITools.SetActive(this.resultValues.result, isResult);
			NGUITools.SetActive(this.resultValues.gameCount.target.gameObject, !isSchedule);
			NGUITools.SetActive(this.resultValues.schedule, isSchedule);
			NGUITools.SetActive(this.resultValues.gameScore, isGameScore);
		}


		/// <summary>
		/// Serializable lets Unity store and edit this group of widget references as one field in
		/// the row's inspector.
		/// </summary>
		[Serializable]
		public class TournamentGameResultValues
		{
			/// <summary>
			/// 試合の数
			/// </summary>
			public PropertyReference gameCount;

			/// <summary>
			/// 対戦予定
			/// </summary>
			public GameObject schedule;

			/// <summary>
			/// 試合結果
			/// </summary>
			public GameObject result;

			/// <summary>
			/// 試合スコア
			/// </summary>
			public GameObject gameScore;

			/// <summary>
			/// 左側の勝利サインテクスチャ
			/// </summary>
			public GameObject resultLeftWin;

			/// <summary>
			/// 左側の敗北サインテクスチャ
			/// </summary>
			public GameObject resultLeftLose;

			/// <summary>
			/// 左側の引き分けサインテクスチャ
			/// </summary>
			public GameObject resultLeftDraw;

			/// <summary>
			/// 右側の勝利サインテクスチャ
			/// </summary>
			public GameObject resultRightWin;

			/// <summary>
			/// 右側の敗北サインテクスチャ
			/// </summary>
			public GameObject resultRightLose;

			/// <summary>
			/// 右側の引き分けサインテクスチャ
			/// </summary>
			public GameObject resultRightDraw;

			/// <summary>
			/// 左側のスコア
			/// </summary>
			public UILabel leftScore;

			/// <summary>
			/// 右側のスコア
			/// </summary>
			public UILabel rightScore;

			/// <summary>
			/// 試合結果が選択されたときに表示するスプライト
			/// </summary>
			public UISprite selectedSprite;
		}

		/// <summary>
		/// SetValueData shows exactly one marker of this pair per side, and the left and right
		/// sides always get opposite markers.
		/// </summary>
		[Serializable]
		public class TournamentTeamLocation
		{
			/// <summary>
			/// 本拠地であった場合に表示するテクスチャ
			/// </summary>
			public GameObject LocationHome;

			/// <summary>
			/// ビジターであった場合に表示するテクスチャ
			/// </summary>
			public GameObject LocationVisitor;
		}
	}
}
