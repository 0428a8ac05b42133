/*
 * Turns one server GameResult into the flat set of fields a result row shows, through three
 * constructors that copy the same team and score data but differ in what they derive. Each
 * constructor maps the result code to a message for each side. It sets Victory and copies medal
 * counts only when the player's team, read from ApplicationModel's teamInfo.teamId, is the home or
 * visitor side. IsChecked depends on the series and confirmed values. The first constructor also
 * sets winTeamId, gameNumber and Confirmed; the second sets the date type, win and lose tallies,
 * and a side code in stadium. The third takes no main team.
 */
using Zentenix.Result;
using Zentenix.ProtocolService.Param;

namespace Zentenix {

	/// <summary>
	/// Every field is public and set only by the constructors, so a field a constructor skips keeps
	/// its type default (0, false or null).
	/// </summary>
	public class GameResultList {
		public long gameId;
		/// <summary>
		/// gameCount is gr.gameCnt as text in every constructor; its int twin gameNumber is set
		/// only by the first constructor.
		/// </summary>
		public string gameCount;
		public int gameSeries;
		public int round;
		/// <summary>
		/// The first two constructors fill place by casting gr.stadium to the enum. stadium is the
		/// raw gr.stadium in the third constructor, a side code of 1 or 2 in the second, and stays
		/// 0 in the first.
		/// </summary>
		public ResultStudiumType place;
		public int stadium;
		public string gameSchedule;
		public long mainTeamId;
		public int result;
		public int homeTeamLogo;
		public int homeTeamScore;
		public string homeTeamName;
		public long homeTeamId;
		public long homeTeamLeagueId;
		public int homeTeamLeagueNameId;
		/// <summary>
		/// Holds the rank number as decimal text, so 3 becomes "3"; HomeTeamRankNum keeps the
		/// number itself, and the visitor fields follow the same rule.
		/// </summary>
		public string homeTeamRank;
		public int HomeTeamRankNum;
		public int homeTeamSuccessive;
		public GameResultMessageType homeResultMessage;
		public int visitorTeamLogo;
		public int visitorTeamScore;
		public string visitorTeamName;
		public long visitorTeamId;
		public string visitorTeamRank;
		public int VisitorTeamRankNum;
		public int visitorTeamSuccessive;
		public long visitorTeamLeagueId;
		public int visitorTeamLeagueNameId;
		public GameResultMessageType visitorResultMessage;
		public GameResultDateType gameResultDateType;
		public bool IsChecked; //元結果チェック
		public bool Confirmed; //結果確認ステータス
		public int PennantDay;
		public int winNum;		//ペナント試合で使う、現在のこの結果ウィンドウ内の勝利数を格納している
		public int loseNum;		//ペナント試合で使う、現在のこの結果ウィンドウ内の敗北数を格納している
		public int point;
		/// <summary>
		/// Filled only by the first constructor: the home id for result 1, the visitor id for
		/// result 2, and 0 otherwise.
		/// </summary>
		public long winTeamId;
		public int CutIn;
		public int Change;
		public bool Victory;
		public int normalPennantMedal;   //通常ペナント試合の獲得メダル数
		public int platinumPennantMedal; //プラチナペナント試合の獲得メダル数
		public bool displayPennantMedal; //ペナント試合でのメダル数の表示可否
		public int gameNumber;

		/// <summary>
		/// ペナント/リアルワールドのコンストラクタ（成績画面＆交流戦）
		/// </summary>
		public GameResultList(GameResult gr, long mainTeamId, bool victory = false, bool displayMedal = false) {
			// Used for results where the caller may also choose to show medals; this is the only
			// constructor that records winTeamId, gameNumber and Confirmed.
			gameId = gr.gameId;
			PennantDay = gr.day;
			gameNumber = gr.gameCnt;
			gameCount = gr.gameCnt.ToString();
			gameSeries = gr.gameSeries;
			round = gr.round;
			place = (ResultStudiumType)gr.stadium;
			gameSchedule = gr.schedule;
			this.mainTeamId = mainTeamId;
			result = gr.result;
			homeTeamLogo = gr.homeTeamLogo;
			homeTeamScore = gr.homeTeamScore;
			HomeTeamRankNum = gr.homeTeamRank;
			homeTeamRank = gr.homeTeamRank.ToString();
			homeTeamName = gr.homeTeamName;
			homeTeamId = gr.homeTeamId;
			homeTeamSuccessive = gr.homeTeamSuccessive;
			homeTeamLeagueId = gr.homeTeamLeagueId;
			homeTeamLeagueNameId = gr.homeTeamLeagueNameId;
			visitorTeamLogo = gr.visitorTeamLogo;
			visitorTeamScore = gr.visitorTeamScore;
			VisitorTeamRankNum = gr.visitorTeamRank;
			visitorTeamRank = gr.visitorTeamRank.ToString();
			visitorTeamName = gr.visitorTeamName;
			visitorTeamId = gr.visitorTeamId;
			visitorTeamSuccessive = gr.visitorTeamSuccessive;
			visitorTeamLeagueId = gr.visitorTeamLeagueId;
			visitorTeamLeagueNameId = gr.visitorTeamLeagueNameId;
			CutIn = gr.cutIn;
			Change = gr.change;
			// Code 0 sets Yet for both sides, 1 a home win, 2 a visitor win and 3 a draw. Any
			// other code leaves both messages at their default value and winTeamId at 0.
			switch(result) {
			case 0:
				homeResultMessage = GameResultMessageType.Yet;
				visitorResultMessage = GameResultMessageType.Yet;
				winTeamId = 0;
				break;
			case 1:
				homeResultMessage = GameResultMessageType.Win;
				visitorResultMessage = GameResultMessageType.Lose;
				winTeamId = homeTeamId;
				break;
			case 2:
				homeResultMessage = GameResultMessageType.Lose;
				visitorResultMessage = GameResultMessageType.Win;
				winTeamId = visitorTeamId;
				break;
			case 3:
				homeResultMessage = GameResultMessageType.Draw;
				visitorResultMessage = GameResultMessageType.Draw;
				winTeamId = 0;
				break;
			}
			point = gr.point; // 残プレミアポイント

			// True only for gameSeries 2 with confirmed equal to 1; Confirmed then copies the same
			// value.
			if(gr.gameSeries == 2 && gr.confirmed == 1){
					IsChecked = true;
			}
			else {
					IsChecked = false;
			}
			Confirmed = IsChecked;

			// 勝利チェック
			if(homeTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId && visitorTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
				Victory = false;
			} else {
				if(gr.gameSeries == 0 && (gr.cutIn == 1 || gr.change == 1)) { // ペナントレース
					Victory = true;
				} else if(winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
					Victory = victory;
				}
			}

			// ペナントメダル数
			if(homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
				displayPennantMedal = displayMedal;
				normalPennantMedal = gr.medal;
				platinumPennantMedal = gr.medalPlatinum;
			}
		}

		/// <summary>
		/// ペナント/リアルワールドのコンストラクタ（ペナント成績画面＆交流戦）
		/// </summary>
		public GameResultList(GameResult gr, long mainTeamId, GameResultDateType gt, int winNum, int loseNum, bool victory) {
			// Besides the shared copies, this constructor records the date type and the win and
			// lose tallies, and it sets no winTeamId, gameNumber or Confirmed.
			gameId = gr.gameId;
			PennantDay = gr.day;
			gameCount = gr.gameCnt.ToString();
			gameSeries = gr.gameSeries;
			round = gr.round;
			place = (ResultStudiumType)gr.stadium;
			gameSchedule = gr.schedule;
			this.mainTeamId = mainTeamId;
			result = gr.result;
			homeTeamLogo = gr.homeTeamLogo;
			homeTeamScore = gr.homeTeamScore;
			HomeTeamRankNum = gr.homeTeamRank;
			homeTeamRank = gr.homeTeamRank.ToString();
			homeTeamName = gr.homeTeamName;
			homeTeamId = gr.homeTeamId;
			homeTeamSuccessive = gr.homeTeamSuccessive;
			homeTeamLeagueId = gr.homeTeamLeagueId;
			homeTeamLeagueNameId = gr.homeTeamLeagueNameId;
			visitorTeamLogo = gr.visitorTeamLogo;
			visitorTeamScore = gr.visitorTeamScore;
			VisitorTeamRankNum = gr.visitorTeamRank;
			visitorTeamRank = gr.visitorTeamRank.ToString();
			visitorTeamName = gr.visitorTeamName;
			visitorTeamId = gr.visitorTeamId;
			visitorTeamSuccessive = gr.visitorTeamSuccessive;
			visitorTeamLeagueId = gr.visitorTeamLeagueId;
			visitorTeamLeagueNameId = gr.visitorTeamLeagueNameId;
			gameResultDateType = gt;

			// 勝利チェック
			if(homeTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId && visitorTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
				Victory = false;
			} else {
				// Here the victory argument applies to any game involving the player's team
				// outside the series 0 cut-in or change case, with no check on who won.
				if(gr.gameSeries == 0 && (gr.cutIn == 1 || gr.change == 1)) { // ペナントレース
					Victory = true;
				} else {
					Victory = victory;
				}
			}

			// Records which side mainTeamId is on: 1 for home, 2 for visitor, and 0 when it
			// matches neither.
			if(mainTeamId == homeTeamId) {
				stadium = 1;
			} else if(mainTeamId == visitorTeamId) {
				stadium = 2;
			}
			switch(result) {
			case 0:
				homeResultMessage = GameResultMessageType.Yet;
				visitorResultMessage = GameResultMessageType.Yet;
				break;
			case 1:
				homeResultMessage = GameResultMessageType.Win;
				visitorResultMessage = GameResultMessageType.Lose;
				break;
			case 2:
				homeResultMessage = GameResultMessageType.Lose;
				visitorResultMessage = GameResultMessageType.Win;
				break;
			case 3:
				homeResultMessage = GameResultMessageType.Draw;
				visitorResultMessage = GameResultMessageType.Draw;
				break;
			}
			IsChecked = false;

			this.winNum = winNum;
			this.loseNum = loseNum;

			// IsChecked is assigned again below, so its final value comes only from the gameSeries
			// 2 test; confirmed 1 in any other series ends as false.
			if(gr.confirmed == 1){
					IsChecked = true;

			}else{
					IsChecked = false;
			}
			point = gr.point; // 残プレミアポイント

			if(gr.gameSeries == 2 && gr.confirmed == 1){
					IsChecked = true;

			}else{
					IsChecked = false;
			}

			// ペナントメダル数
			if(homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
				normalPennantMedal = gr.medal;
				platinumPennantMedal = gr.medalPlatinum;
			}
		}

		/// <summary>
		/// ペナント/リアルワールドのコンストラクタ（成績画面＆交流戦＆親善試合一覧）
		/// </summary>
		public GameResultList(GameResult gr, bool victory) {
			// Takes no main team, so mainTeamId, place, winTeamId, the date type and the tallies
			// keep their defaults, and stadium is the raw gr.stadium.
			gameId = gr.gameId;
			PennantDay = gr.day;
			gameCount = gr.gameCnt.ToString();
			gameSeries = gr.gameSeries;
			round = gr.round;
			stadium = gr.stadium;
			gameSchedule = gr.schedule;
			result = gr.result;
			homeTeamLogo = gr.homeTeamLogo;
			homeTeamScore = gr.homeTeamScore;
			HomeTeamRankNum = gr.homeTeamRank;
			homeTeamRank = gr.homeTeamRank.ToString();
			homeTeamName = gr.homeTeamName;
			homeTeamId = gr.homeTeamId;
			homeTeamSuccessive = gr.homeTeamSuccessive;
			homeTeamLeagueId = gr.homeTeamLeagueId;
			homeTeamLeagueNameId = gr.homeTeamLeagueNameId;
			visitorTeamLogo = gr.visitorTeamLogo;
			visitorTeamScore = gr.visitorTeamScore;
			VisitorTeamRankNum = gr.visitorTeamRank;
			visitorTeamRank = gr.visitorTeamRank.ToString();
			visitorTeamName = gr.visitorTeamName;
			visitorTeamId = gr.visitorTeamId;
			visitorTeamSuccessive = gr.visitorTeamSuccessive;
			visitorTeamLeagueId = gr.visitorTeamLeagueId;
			visitorTeamLeagueNameId = gr.visitorTeamLeagueNameId;

			// 勝利チェック
			if(homeTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId && visitorTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
				Victory = false;
			} else {
				Victory = victory;
			}

			switch(result) {
			case 0:
				homeResultMessage = GameResultMessageType.Yet;
				visitorResultMessage = GameResultMessageType.Yet;
				break;
			case 1:
				homeResultMessage = GameResultMessageType.Win;
				visitorResultMessage = GameResultMessageType.Lose;
				break;
			case 2:
				homeResultMessage = GameResultMessageType.Lose;
				visitorResultMessage = GameResultMessageType.Win;
				break;
			case 3:
				homeResultMessage = GameResultMessageType.Draw;
				visitorResultMessage = GameResultMessageType.Draw;
				break;
			}

			if(gr.gameSeries == 2 && gr.confirmed == 1){
					IsChecked = true;

			}else{
					IsChecked = false;
			}
			point = gr.point; // 残プレミアポイント

			// ペナントメダル数
			if(homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
				normalPennantMedal = gr.medal;
				platinumPennantMedal = gr.medalPlatinum;
			}
		}
	}
}
