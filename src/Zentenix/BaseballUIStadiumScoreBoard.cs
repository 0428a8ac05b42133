/*
 * Drives the stadium scoreboard display: on start it finds the line score, inning header, R/H/E,
 * team names and logos, batting-order names, count lamps and clock objects by child name and
 * caches them in per-team dictionaries and lists. When every lookup succeeds it registers a
 * handler for UpdateStadiumScoreboard messages, and each request state then runs its own set of
 * refresh steps against the cached widgets, using the BaseballSceneData carried by the message.
 * The line score has nine inning columns, and later innings reuse them from the first column with
 * a renumbered header. Player names go through a length check that switches between half-width and
 * full-width katakana and sets the label's letter spacing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Zentenix.Baseball;

namespace Zentenix{
	/// <summary>
	/// 球場用UIのスコアボードのスクリプト(テスト工程⇒UV比較のためインゲーム用とは別)
	/// </summary>
	public class BaseballUIStadiumScoreBoard:BaseballUIMonoBehavior
	{
		//マテリアル
		public Material scoreBoardMaterial;

		//クロック
		private GameObject clockDay;
		/// <summary>
		/// SetClock turns on exactly one of clockDay and clockNight, depending on whether the game
		/// is a night game.
		/// </summary>
		private GameObject clockNight;

		//チーム名ラベル
		private Dictionary < ConstBaseballCommon.TeamSide,UILabel > teamNameLabel;
		/// <summary>
		/// Filled by LoadTeamData with one entry per side; SetTeam assigns each side's logo
		/// material here.
		/// </summary>
		private Dictionary < ConstBaseballCommon.TeamSide,UITexture > teamLogo;
		/// <summary>
		/// Stays null when no TeamLogoLarge object exists, and SetTeam checks for that before
		/// writing, so this second set of logos is optional.
		/// </summary>
		private Dictionary < ConstBaseballCommon.TeamSide,UITexture > teamLogoLarge;
		/// <summary>
		/// Marks the attacking team; SetActiveTeamIcon keeps at most one of the two entries active.
		/// </summary>
		private Dictionary < ConstBaseballCommon.TeamSide,GameObject > activeTeamIcon;

		//スコアラベル
		private Dictionary < ConstBaseballCommon.TeamSide,List<UILabel> > score;
		/// <summary>
		/// Header labels for the nine inning columns, in column order; SetScore renumbers them from
		/// 10 upward when innings wrap back into the first columns.
		/// </summary>
		private List < UILabel > inning = new List<UILabel>();

		//RHEラベル
		private Dictionary < ConstBaseballCommon.TeamSide,List<UILabel> > rhe;
		//スペース用（一時的封じこみ)
		private readonly int[] spacingArray = new int[]{ 0, 24,  0, -3, -3,  0, 0, 0, -2, -3};

		//先攻、後攻名前ラベル差し替え用
		private Dictionary < ConstBaseballCommon.TeamSide,List<UILabel> > playerList;
		private Dictionary < ConstBaseballCommon.TeamSide,List<UILabel> > playerOrder;
		/// <summary>
		/// Taken once in OnStart from the first at-bat, so it keeps the starting lineup and ignores
		/// later substitutions; SetPlayerData indexes it by the team side's integer value and then
		/// by batting slot.
		/// </summary>
		private int[][] startBattingOrderList;
		private Dictionary < ConstBaseballCommon.TeamSide,UILabel > pitcherLabel;
		private Dictionary < ConstBaseballCommon.TeamSide,List<GameObject> > activePlayerIcon;	/// 0:先攻,1:後攻

		//BSOオブジェクト取得格納用
		private List<GameObject> ballCount = new List<GameObject>();
		/// <summary>
		/// Lamp lists hold their lamps in display order (B1–B3, S1–S2, O1–O2), and SetBSO lights
		/// them from index 0 up to the count.
		/// </summary>
		private List<GameObject> strikeCount = new List<GameObject>();
		private List<GameObject> outCount = new List<GameObject>();

		/// <summary>
		/// 起動時呼び出し
		/// </summary>
		protected override void OnStart()
		{
			// 作成時はまだ値が入っていないので、先頭の打席データを使って取る
			BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.GetAtBatData(0);

			//点数の取得/チーム名の取得/打順名の取得/BSOの取得
			if( !LoadScore() )				{ Debug.LogError("failed to load score objects"); return;}
			// The loads run in this order and stop at the first failure, which logs and returns
			// before the handler is registered, so a scoreboard missing any expected child never
			// reacts to messages.
			if( !LoadPlayerList(atbatData) )			{ Debug.LogError("failed to load PlayerList objects"); return;}
			if( !LoadTeamData() )			{ Debug.LogError("failed to load TeamData objects"); return; }
			if( !LoadBSO() ){ Debug.LogError("failed to load BSO objects"); return; }
			if( !LoadClock() ){ Debug.LogError("failed to load Clock objects"); return; }

			// メッセージ用関数登録
			messageResponse.Add( BaseballEventMessage.MessageType.UpdateStadiumScoreboard, ResponseUpdateStadiumScoreboard );
		}

		/// <summary>
		/// 画面上にあるオブジェクト取得用関数
		/// </summary>
		T CheckInstance<T>(GameObject root,string find)
		{
			// Searches the whole subtree under root, not only direct children, because the third
			// argument is true.
			GameObject obj = UnityExtention.FindChild(root,find,true);
			if(obj == null){
				Debug.LogError("Not Found" + find);
				return default(T);
			}
			// Returns default(T) when either the child or its component is missing; every caller
			// checks for null and returns false from its load method.
			T instance = obj.GetComponent<T>();
			if(instance == null){
				Debug.LogError("Not Found UILabel to " + find);
				return default(T);
			}
			return instance;
		}

		/// <summary>
		/// メッセージ取得
		/// </summary>
		private void ResponseUpdateStadiumScoreboard( BaseballEventMessage message )
		{
			// Messages of any other type are ignored, and request states without a case below do
			// nothing.
			BaseballStadiumScoreboardEventMessage stadiumScoreboardMessage = message as BaseballStadiumScoreboardEventMessage;
			if( stadiumScoreboardMessage != null )
			{
				switch( stadiumScoreboardMessage.requestState )
				{
				case BaseballStadiumScoreboardEventMessage.State.RequestInitial:
					ResponseSetAllData(message);
					break;

				case BaseballStadiumScoreboardEventMessage.State.Introduce:
					ResponseSceneUpdateIntroduce( message );
					break;

				case BaseballStadiumScoreboardEventMessage.State.Switch:
					ResponseSceneUpdateSwitch( message );
					break;

				case BaseballStadiumScoreboardEventMessage.State.InningChange:
					ResponseSceneUpdate( message );
					break;

				case BaseballStadiumScoreboardEventMessage.State.GameSet:
					ResponseLastSceneUpdate(message);
					break;
				}
			}
		}

		/// <summary>
		/// 全ての表示（初期ロード時）本来はスコアの表示が無効だが通しで表示してくれている
		/// </summary>
		private void ResponseSetAllData( BaseballEventMessage message )
		{
			BaseballSceneData sceneData = message.data as BaseballSceneData;
			if( sceneData != null ) {
				// The initial request resets every widget and shows no line-score columns, so the
				// board starts empty with zeroed R/H/E and headers 1–9. It then shows the
				// visitor's leadoff batter and no count lamps.
				InitializeScore();
				SetPlayerList(sceneData);
				SetTeamData(sceneData);
				InitBatterIcon();
				HideBSO();
				SetClock();
			}
		}

		/// <summary>
		/// テキスト等の表示の更新(基本攻守交代が運営状況)
		/// </summary>
		private void ResponseSceneUpdate(BaseballEventMessage message)
		{
			// An inning change refreshes the batting-order names as well, which the Introduce and
			// Switch paths leave untouched.
			BaseballSceneData sceneData = message.data as BaseballSceneData;
			if( sceneData != null ) {
				SetCurrentScore(sceneData);
				SetPlayerList(sceneData);
				SetActiveTeamIcon(sceneData.CurrentAtBatData.TeamSide);
				SetCurrentBatterIcon(sceneData.CurrentAtBatData);
				SetBSO(sceneData);
			}
		}

		/// <summary>
		///  紹介時の更新
		/// </summary>
		private void ResponseSceneUpdateIntroduce( BaseballEventMessage message )
		{
			// Same as an inning change except that the name labels keep their current text.
			BaseballSceneData sceneData = message.data as BaseballSceneData;
			if( sceneData != null ) {
				SetCurrentScore(sceneData);
				SetActiveTeamIcon(sceneData.CurrentAtBatData.TeamSide);
				SetCurrentBatterIcon(sceneData.CurrentAtBatData);
				SetBSO(sceneData);
			}
		}

		/// <summary>
		///  選手変更時の更新
		/// </summary>
		private void ResponseSceneUpdateSwitch( BaseballEventMessage message )
		{
			BaseballSceneData sceneData = message.data as BaseballSceneData;
			if( sceneData != null )
			{
				SetCurrentScore(sceneData);
				// The switch is drawn before the batter icon is recomputed, so the icon reflects
				// the batting slot that SetSwitchPlayerData has just relabelled.
				SetSwitchPlayerData(sceneData);
				SetCurrentBatterIcon(sceneData.CurrentAtBatData);
				SetBSO(sceneData);
			}
		}

		/// <summary>
		/// サヨナラ時の更新
		/// </summary>
		private void ResponseLastSceneUpdate(BaseballEventMessage message)
		{
			BaseballSceneData sceneData = message.data as BaseballSceneData;
			if(sceneData != null)
			{
				SetAllScore(sceneData);
			}
			// These hides run even when the message has no scene data, so the count lamps, team
			// marker and batter icons always go dark at game end.
			HideBSO();
			HideActiveTeamIcon();
			HideActivePlayerIcon();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		bool LoadScore()
		{
			//辞書の作成(一式)
			score = new Dictionary<ConstBaseballCommon.TeamSide, List<UILabel>>();
			// Both sides are created up front so later lookups by TeamSide never miss a key, even
			// if loading stops partway.
			score.Add(ConstBaseballCommon.TeamSide.Visitor, new List<UILabel>());
			score.Add(ConstBaseballCommon.TeamSide.Home, new List<UILabel>());
			rhe = new Dictionary<ConstBaseballCommon.TeamSide, List<UILabel>>();
			rhe.Add(ConstBaseballCommon.TeamSide.Visitor, new List<UILabel>());
			rhe.Add(ConstBaseballCommon.TeamSide.Home, new List<UILabel>());
			//表示オブジェクトの格納
			GameObject visitor = UnityExtention.FindChild(gameObject, "ScoreVisitor",true);
			if( visitor ==null ){ Debug.LogError( "Not Found ScoreVisitor" ); return false; }
			GameObject home = UnityExtention.FindChild(gameObject, "ScoreHome",true);
			if( home ==null ){ Debug.LogError( "Not Found ScoreHome" ); return false; }
			GameObject inningObj = UnityExtention.FindChild(gameObject, "Inning",true);
			if( inningObj ==null ){ Debug.LogError( "Not Found Inning" ); return false; }

			//回数分＋x（オブジェクト格納用)
			for( int i = 0;i < 9;i++)
			{
				
				// Children named Inning1–Inning9 under each score row and 1–9 under the header;
				// list index i holds inning i+1.
				UILabel uiLabel = CheckInstance<UILabel>(visitor ,"Inning" + (i + 1).ToString());
				if( uiLabel ==null ) { return false; }
				score[ConstBaseballCommon.TeamSide.Visitor].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(home ,"Inning" + (i + 1).ToString());
				if( uiLabel ==null ) { return false; }
				score[ConstBaseballCommon.TeamSide.Home].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(inningObj, (i + 1).ToString());
				if( uiLabel ==null ) { return false; }
				inning.Add(uiLabel);
			}
			//RHEの格納

			for( int i = 0;i < 3;i++)
			{
				// Each team's list receives the R, H and E labels in that order, so indices 0, 1
				// and 2 used by SetRHE and SetLastRHE are runs, hits and errors.
				UILabel uiLabel = CheckInstance<UILabel>(visitor ,"InningR");
				if( uiLabel ==null ) { return false; }
				rhe[ConstBaseballCommon.TeamSide.Visitor].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(visitor ,"InningH");
				if( uiLabel ==null ) { return false; }
				rhe[ConstBaseballCommon.TeamSide.Visitor].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(visitor ,"InningE");
				if( uiLabel ==null ) { return false; }
				rhe[ConstBaseballCommon.TeamSide.Visitor].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(home ,"InningR");
				if( uiLabel ==null ) { return false; }
				rhe[ConstBaseballCommon.TeamSide.Home].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(home ,"InningH");
				if( uiLabel ==null ) { return false; }
				rhe[ConstBaseballCommon.TeamSide.Home].Add(uiLabel);

				uiLabel = CheckInstance<UILabel>(home ,"InningE");
				if( uiLabel ==null ) { return false; }
				rhe[ConstBaseballCommon.TeamSide.Home].Add(uiLabel);
			}
			return true;
		}

		/// <summary>
		/// スコアの初期化
		/// </summary>
		void InitializeScore()
		{
			// Used only for the initial request; SetScore repeats the hide and header reset on its
			// own every time it runs.
			HideScore();
			InitializeRHE();
			InitializeInning();
		}

		/// <summary>
		/// 全てのスコア設定（サヨナラ時)
		/// </summary>
		void SetAllScore(BaseballSceneData sceneData)
		{
			// Uses the final at-bat rather than the current one, and SetLastRHE takes the place of
			// SetRHE for the home totals.
			int sceneId = sceneData.LastAtBatIndex;
			SetScore(sceneData,sceneId);
			SetLastRHE(sceneData,sceneId);
		}

		/// <summary>
		/// 現在の状態でのスコア設定
		/// </summary>
		void SetCurrentScore(BaseballSceneData sceneData)
		{
			// The current at-bat's SceneId selects the row that SetScore and SetRHE read.
			int sceneId = sceneData.CurrentAtBatData.SceneId;
			SetScore(sceneData,sceneId);
			SetRHE(sceneData,sceneId);
		}

		/// <summary>
		/// スコア設定（イニングスコア）
		/// </summary>
		void SetScore(BaseballSceneData sceneData,int sceneId)
		{
			var atBatData = sceneData.GetAtBatData(sceneId);
			int nowInning = atBatData.InningNo;
			// Headers and columns are reset on every call, so a later inning that wraps into a
			// column overwrites it cleanly.
			InitializeInning();
			HideScore();
			//イニング数分の更新
			for (int index = 0; index < nowInning; index++)
			{
				// From the tenth inning on, columns are reused: with InningNo 10, indices 0–9 are
				// drawn and index 9 lands in column 0, whose header becomes "10" and whose score
				// is replaced by the tenth inning's.
				int loopPosition = index;
					if (index >= 9)
					{
						loopPosition = index - 9;
						
						//振り直し
						inning[loopPosition].text = (index + 1).ToString();
					}	

				//10回以降は先頭の枠から表示
				score[ConstBaseballCommon.TeamSide.Visitor][loopPosition].gameObject.SetActive(true);
				score[ConstBaseballCommon.TeamSide.Home][loopPosition].gameObject.SetActive(true);
				// The score is looked up by the real inning, so a wrapped column shows the score
				// of the inning it is relabelled with.
				score[ConstBaseballCommon.TeamSide.Visitor][loopPosition].text = sceneData.GetInningScore(index,0).ToString();
				score[ConstBaseballCommon.TeamSide.Home][loopPosition].text = sceneData.GetInningScore(index,1).ToString();
			}

			//現在回数
			if(nowInning >= 9)
			{
				// The current inning wraps the same way: InningNo 10 becomes column 1 and its
				// header is set to "11".
				nowInning -= 9;
				inning[nowInning].text = (atBatData.InningNo + 1).ToString();
			}

			//表からはHOMEを必ず非表示
			if(atBatData.InningSide == ConstBaseballCommon.InningSide.Top)
			{
				score[ConstBaseballCommon.TeamSide.Visitor][nowInning].gameObject.SetActive(true);
				score[ConstBaseballCommon.TeamSide.Home][nowInning].gameObject.SetActive(false);
				// In the top half the visitor's runs so far this inning are derived: with earlier
				// visitor innings totalling 3 and a pre-at-bat top score of 5, the column shows 2.
				// The home cell stays hidden because home has not batted yet.
				int inningTotal = 0;
				for (int i = 0; i < atBatData.InningNo; i++)
				{
					inningTotal +=  sceneData.GetInningScore(i,0);
				}
				score[ConstBaseballCommon.TeamSide.Visitor][nowInning].text = (atBatData.GetPreScore(ConstBaseballCommon.InningSide.Top) - inningTotal).ToString();
			}
			//裏からは全表示
			else
			{
				// In the bottom half the visitor cell shows its finished inning score, and the
				// home cell is derived from a cumulative total minus earlier home innings.
				score[ConstBaseballCommon.TeamSide.Visitor][nowInning].gameObject.SetActive(true);
				score[ConstBaseballCommon.TeamSide.Home][nowInning].gameObject.SetActive(true);
				score[ConstBaseballCommon.TeamSide.Visitor][nowInning].text = sceneData.GetInningScore(atBatData.InningNo,0).ToString();
				int inningTotal = 0;
				for (int i = 0; i < atBatData.InningNo; i++)
				{
					inningTotal +=  sceneData.GetInningScore(i,1);
				}
				//サヨナラは一つ前が保存している値
				if(sceneId == sceneData.LastAtBatIndex)
				{
					// On the final at-bat the post-at-bat score is used, so the runs from the
					// deciding play are counted in the home cell.
					score[ConstBaseballCommon.TeamSide.Home][nowInning].text = (atBatData.GetPostScore(ConstBaseballCommon.InningSide.Bottom) - inningTotal).ToString();
				}
				else
				{
					score[ConstBaseballCommon.TeamSide.Home][nowInning].text = (atBatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom) - inningTotal).ToString();
				}
			}
			//サヨナラは常に表示する
			if(sceneId == sceneData.LastAtBatIndex)
			{
				// When the last half-inning played was a top, the home column for the final inning
				// shows "X" instead of a number.
				if(sceneData.GetLastInningSide() == ConstBaseballCommon.InningSide.Top)
				{
					score[ConstBaseballCommon.TeamSide.Home][nowInning].gameObject.SetActive(true);
					score[ConstBaseballCommon.TeamSide.Home][nowInning].text = "X";
				}
				else if(sceneData.IsSayonara)
				{
					// A game-ending bottom half gets a lowercase "x" appended to the home runs
					// already written above.
					score[ConstBaseballCommon.TeamSide.Home][nowInning].text += "x";						
				}
			}	
			
		}

		/// <summary>
		/// スコア非表示
		/// </summary>
		void  HideScore()
		{
			// Only the nine columns are hidden; header labels are reset separately by
			// InitializeInning.
			for( int i = 0;i < 9;i++)
			{
				score[ConstBaseballCommon.TeamSide.Visitor][i].gameObject.SetActive(false);
				score[ConstBaseballCommon.TeamSide.Home][i].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// RHEの表示
		/// </summary>
		void SetRHE(BaseballSceneData sceneData,int sceneId)
		{
			var atBatData = sceneData.GetAtBatData(sceneId);
			// Runs are the pre-at-bat totals for each half, so runs scored on the current play are
			// not counted here yet.
			rhe[ConstBaseballCommon.TeamSide.Visitor][0].text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Top).ToString();
			rhe[ConstBaseballCommon.TeamSide.Visitor][1].text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
			rhe[ConstBaseballCommon.TeamSide.Visitor][2].text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Visitor).ToString();

			rhe[ConstBaseballCommon.TeamSide.Home][0].text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom).ToString();
			rhe[ConstBaseballCommon.TeamSide.Home][1].text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Home).ToString();
			rhe[ConstBaseballCommon.TeamSide.Home][2].text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Home).ToString();
		}

		/// <summary>
		/// サヨナラ時のRHE表示(少し特殊なのでデータ直接入れ代用）
		/// </summary>
		void SetLastRHE(BaseballSceneData sceneData,int sceneId)
		{
			var atBatData = sceneData.GetAtBatData(sceneId);
			rhe[ConstBaseballCommon.TeamSide.Visitor][0].text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Top).ToString();
			rhe[ConstBaseballCommon.TeamSide.Visitor][1].text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
			rhe[ConstBaseballCommon.TeamSide.Visitor][2].text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Visitor).ToString();

			// Home runs add RunBattedIn to the pre-at-bat bottom score, and home hits and errors
			// come from index 1 of the scene-level lists instead of from the at-bat.
			rhe[ConstBaseballCommon.TeamSide.Home][0].text = (atBatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom) + atBatData.RunBattedIn).ToString();
			rhe[ConstBaseballCommon.TeamSide.Home][1].text = sceneData.m_teamHitCountList[1].ToString();
			rhe[ConstBaseballCommon.TeamSide.Home][2].text = sceneData.m_teamErrorCountList[1].ToString();
		}

		/// <summary>
		/// RHE初期化
		/// </summary>
		void InitializeRHE()
		{
			foreach(var pair in rhe)
			{
				foreach(var label in pair.Value)
				{
					// Every label held in the R/H/E lists is set to "0".
					label.text = "0";
				}
			}
		}

		/// <summary>
		/// イニング初期化
		/// </summary>
		void InitializeInning()
		{
			// Restores headers to 1–9 after a wrap has renumbered them.
			for( int i = 0;i < inning.Count;i++)
			{
				inning[i].text = (i + 1).ToString();
			}	
		}
		/// <summary>
		/// チーム名<Next>
		/// </summary>

		//チーム取得用のテーブル作成
		bool LoadTeamData()
		{
			// TeamLogo, the two Active markers and both team-name labels are required; a missing
			// one logs and fails the load.
			teamLogo = new Dictionary<ConstBaseballCommon.TeamSide, UITexture>();
			teamNameLabel = new Dictionary<ConstBaseballCommon.TeamSide, UILabel>();
			activeTeamIcon = new Dictionary<ConstBaseballCommon.TeamSide, GameObject>();

			//先攻後攻のロゴ取得
			GameObject logoRoot = UnityExtention.FindChild(gameObject, "TeamLogo",true);
			if(logoRoot == null){Debug.LogError("Not Found TeamLogo \n"); return false; }
			UITexture teamLogoVisitor = CheckInstance<UITexture>(logoRoot,"TeamLogo_Visitor");
			if(teamLogoVisitor == null){ return false; }
			teamLogo.Add(ConstBaseballCommon.TeamSide.Visitor,teamLogoVisitor);
			UITexture teamLogoHome = CheckInstance<UITexture>(logoRoot,"TeamLogo_Home");
			if(teamLogoHome == null){ return false; }
			teamLogo.Add(ConstBaseballCommon.TeamSide.Home,teamLogoHome);
			//先攻後攻のアクティヴマーク取得
			GameObject visitorIcon = UnityExtention.FindChild(logoRoot, "Active_Visitor",true);
			if(visitorIcon == null){Debug.LogError("Not Found Active_Visitor \n"); return false; }
			activeTeamIcon.Add(ConstBaseballCommon.TeamSide.Visitor,visitorIcon);
			GameObject homeIcon = UnityExtention.FindChild(logoRoot, "Active_Home",true);
			if(homeIcon == null){Debug.LogError("Not Found Active_Visitor \n"); return false; }
			activeTeamIcon.Add(ConstBaseballCommon.TeamSide.Home,homeIcon);


			//先攻後攻の名前取得
			GameObject nameRoot = UnityExtention.FindChild(gameObject, "TeamName_Visitor",true);
			if(nameRoot == null){ Debug.LogError("Not Found TeamName_Visitor \n"); return false; }
			UILabel teamNameVisitor = CheckInstance<UILabel>(nameRoot ,"TeamNameText_Visitor");
			if(teamNameVisitor == null){ return false; }
			teamNameLabel.Add(ConstBaseballCommon.TeamSide.Visitor,teamNameVisitor);
			nameRoot = UnityExtention.FindChild(gameObject, "TeamName_Home",true);
			if(nameRoot == null){ Debug.LogError("Not Found TeamName_Home \n"); return false; }
			UILabel teamNameHome = CheckInstance<UILabel>(nameRoot ,"TeamNameText_Home");
			if(teamNameHome == null){ return false; }
			teamNameLabel.Add(ConstBaseballCommon.TeamSide.Home,teamNameHome);

			// 応援パートで「ロゴ＋校名」が表示されているので専用データを作る
			GameObject logoAndNameRoot = UnityExtention.FindChild(gameObject, "TeamLogoLarge",true);
			// When TeamLogoLarge exists, both of its logos are required and a missing one fails
			// the whole load; when it is absent, loading still succeeds.
			if(logoAndNameRoot != null){
				teamLogoLarge = new Dictionary<ConstBaseballCommon.TeamSide, UITexture>();

				//先攻後攻のロゴ取得
				UITexture teamLogoVisit = CheckInstance<UITexture>(logoAndNameRoot ,"TeamLogoLarge_Visitor");
				if(teamLogoVisit == null){ return false; } 
				teamLogoLarge.Add(ConstBaseballCommon.TeamSide.Visitor,teamLogoVisit);
			 
				//先攻後攻のロゴ＋校名取得
				UITexture teamLogoHom = CheckInstance<UITexture>(logoAndNameRoot ,"TeamLogoLarge_Home");
				if(teamLogoHom == null){ return false; }
				teamLogoLarge.Add(ConstBaseballCommon.TeamSide.Home,teamLogoHom);
			}
			return true;
		}

		//データ内容の差し替え
		void SetTeamData(BaseballSceneData sceneData)
		{
			// Names come from the scene's team data, while logo materials come from the playback
			// engine's appearance data for each side.
			SetTeam(sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Visitor),ConstBaseballCommon.TeamSide.Visitor,BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData);
			SetTeam(sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Home),ConstBaseballCommon.TeamSide.Home,BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData);

			//条件表示(仮）
			SetActiveTeamIcon(ConstBaseballCommon.TeamSide.Visitor);
		}

		//チーム名とロゴのマテリアルの設定
		void SetTeam(BaseballSceneTeamData teamData,ConstBaseballCommon.TeamSide teamSide,BaseballTeamAppearanceData appearanceData)
		{
			// Both the small logo and, when present, the large logo receive the same material.
			teamNameLabel[teamSide].text = teamData.getTeamName();
			teamLogo[teamSide].material = appearanceData.TeamLogoMaterial;

			if(teamLogoLarge != null){
				teamLogoLarge[teamSide].material = appearanceData.TeamLogoMaterial;
			}
		}

		//現在表示する、攻撃チームの情報を表示
		void SetActiveTeamIcon(ConstBaseballCommon.TeamSide teamSide)
		{
			// Any side other than Visitor is treated as Home.
			if(teamSide == ConstBaseballCommon.TeamSide.Visitor)
			{
				activeTeamIcon[ConstBaseballCommon.TeamSide.Visitor].SetActive(true);
				activeTeamIcon[ConstBaseballCommon.TeamSide.Home].SetActive(false);
			}
			else
			{
				activeTeamIcon[ConstBaseballCommon.TeamSide.Visitor].SetActive(false);
				activeTeamIcon[ConstBaseballCommon.TeamSide.Home].SetActive(true);
			}
		}

		//攻撃チームのマークを両方とも非表示にする
		void HideActiveTeamIcon()
		{
			activeTeamIcon[ConstBaseballCommon.TeamSide.Visitor].SetActive(false);
			activeTeamIcon[ConstBaseballCommon.TeamSide.Home].SetActive(false);
		}

		//打順名前リストの取得
		bool LoadPlayerList(BaseballSceneAtBatData atbatData)
		{
			// The starting order is stored before any widget lookup, so it is set even if a later
			// lookup fails.
			startBattingOrderList = atbatData.m_teamBattingOrderList;
			playerList = new Dictionary<ConstBaseballCommon.TeamSide, List<UILabel>>();
			playerList.Add(ConstBaseballCommon.TeamSide.Visitor, new List<UILabel>());
			playerList.Add(ConstBaseballCommon.TeamSide.Home, new List<UILabel>());
			playerOrder = new Dictionary<ConstBaseballCommon.TeamSide, List<UILabel>>();
			playerOrder.Add(ConstBaseballCommon.TeamSide.Visitor, new List<UILabel>());
			playerOrder.Add(ConstBaseballCommon.TeamSide.Home, new List<UILabel>());
			activePlayerIcon = new Dictionary<ConstBaseballCommon.TeamSide, List<GameObject>>();
			activePlayerIcon.Add(ConstBaseballCommon.TeamSide.Visitor, new List<GameObject>());
			activePlayerIcon.Add(ConstBaseballCommon.TeamSide.Home, new List<GameObject>());

			//先攻の表示オブジェクトの格納
			GameObject visitor = UnityExtention.FindChild(gameObject, "PlayerNameVisitor",true);
			if( visitor ==null ){ Debug.LogError( "Not Found PlayerNameVisitor \n" ); return false; }
			//後攻の表示オブジェクトの格納
			GameObject home = UnityExtention.FindChild(gameObject, "PlayerNameHome",true);
			if( home ==null ){ Debug.LogError( "Not Found PlayerNameHome \n" ); return false; }

			//先攻後攻1~9番＋x（オブジェクト格納用)
			for( int i = 0;i < 9;i++)
			{
				//層B
				GameObject batterVisitor = UnityExtention.FindChild(visitor ,"Batter" + (i + 1).ToString(),true);
				// For each slot 1–9, child Batter{n} of each team root must have Name and
				// PositionNumber labels and a NumBG icon, stored at index n-1 in playerList,
				// playerOrder and activePlayerIcon.
				if( batterVisitor ==null ) { Debug.LogError( "Not Found Visitor Batter \n" ); return false; }

				UILabel uiBatterVisitor = CheckInstance<UILabel>(batterVisitor ,"Name");
				if( uiBatterVisitor ==null ) { return false; }
				playerList[ConstBaseballCommon.TeamSide.Visitor].Add(uiBatterVisitor);

				uiBatterVisitor = CheckInstance<UILabel>(batterVisitor ,"PositionNumber");
				if( uiBatterVisitor ==null ) { return false; }
				playerOrder[ConstBaseballCommon.TeamSide.Visitor].Add(uiBatterVisitor);

				GameObject iconVisitor = UnityExtention.FindChild(batterVisitor ,"NumBG",true);
				if( iconVisitor ==null ) { return false; }
				activePlayerIcon[ConstBaseballCommon.TeamSide.Visitor].Add(iconVisitor);

				//層H
				GameObject batterHome = UnityExtention.FindChild(home ,"Batter" + (i + 1).ToString(),true);
				if( batterHome ==null ) { Debug.LogError( "Not Found Home Batter \n" ); return false; }

				UILabel uiBatterHome = CheckInstance<UILabel>(batterHome ,"Name");
				if( uiBatterHome ==null ) { return false; }
				playerList[ConstBaseballCommon.TeamSide.Home].Add(uiBatterHome);

				uiBatterHome = CheckInstance<UILabel>(batterHome ,"PositionNumber");
				if( uiBatterHome ==null ) { return false; }
				playerOrder[ConstBaseballCommon.TeamSide.Home].Add(uiBatterHome);

				GameObject iconHome = UnityExtention.FindChild(batterHome ,"NumBG",true);
				if( iconHome ==null ) { return false; }
				activePlayerIcon[ConstBaseballCommon.TeamSide.Home].Add(iconHome);
			}

			//先攻投手の差し替え用UILabel格納
			pitcherLabel = new Dictionary<ConstBaseballCommon.TeamSide, UILabel>();
			// Each team root also needs a Pitcher child with a Name label, which SetPitcherData
			// and pitcher switches write to.
			GameObject visitorPitcher = UnityExtention.FindChild(visitor, "Pitcher",true);
			if( visitorPitcher == null ){ Debug.LogError( "Not Found Visitor Pitcher \n" ); return false;}
			UILabel visitorPitcherLabel = CheckInstance<UILabel>(visitorPitcher,"Name");
			if(visitorPitcherLabel == null){ return false;}
			pitcherLabel.Add(ConstBaseballCommon.TeamSide.Visitor,visitorPitcherLabel);

			//後攻投手の差し替え用UILabel格納
			GameObject homePitcher = UnityExtention.FindChild(home, "Pitcher",true);
			if( homePitcher == null ){ Debug.LogError( "Not Found Home Batter \n" ); return false;}
			UILabel homePitcherLabel = CheckInstance<UILabel>(homePitcher,"Name");
			if(homePitcherLabel == null){ return false;}
			pitcherLabel.Add(ConstBaseballCommon.TeamSide.Home,homePitcherLabel);

			return true;
		}
		
		//名前テキスト差し替え(シーンデータ依存部分のみテキスト設定）
		void SetPlayerList(BaseballSceneData sceneData)
		{
			// Rewrites all nine slots for both teams from the current at-bat, then both pitcher
			// names.
			BaseballSceneTeamData visitorData = sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Visitor);
			BaseballSceneTeamData homeData = sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Home);
			for(int i = 0;i < 9;i++)
			{
				//先攻打者1~9
				SetPlayerData(sceneData,i,ConstBaseballCommon.TeamSide.Visitor);
				//後攻打者1~9
				SetPlayerData(sceneData,i,ConstBaseballCommon.TeamSide.Home);
			}
			SetPitcherData(sceneData,ConstBaseballCommon.TeamSide.Visitor);
			SetPitcherData(sceneData,ConstBaseballCommon.TeamSide.Home);
		}


		void SetPlayerData(BaseballSceneData sceneData,int index,ConstBaseballCommon.TeamSide teamSide)
		{
			// The roster type at slot index+1 selects both the player shown and the position text.
			BaseballSceneAtBatData atBatData = sceneData.CurrentAtBatData;
			BaseballSceneTeamData teamData = sceneData.GetTeamData(teamSide);

			// 打順テキスト設定
			int rosterType = (int)atBatData.GetRosterTypeFromBattingOrder(teamSide, (ConstBaseballCommon.BattingOrder)(index + 1));

			// 代打でやられている時対応
			if( rosterType != -1 )
			{
				// A roster type of -1 skips the slot, so its name and position labels keep their
				// previous text.
				BaseballScenePlayerData playerData = teamData.PlayerData[rosterType];
				playerList[teamSide][index].text = SetLabelParameter(playerData.getLastName(),playerList[teamSide][index]);

				//スタートで登録されている打順（代打情報を含めない）
				var saveRosterType = (ConstBaseballCommon.RosterType)rosterType;
				switch(saveRosterType)
				{
				case ConstBaseballCommon.RosterType.Bw1:
				case ConstBaseballCommon.RosterType.Bw2:
				case ConstBaseballCommon.RosterType.Bw3:
				case ConstBaseballCommon.RosterType.Bw4:
				case ConstBaseballCommon.RosterType.Bw5:
					// For roster types Bw1–Bw5 the position shown is taken from the starting
					// lineup's roster id at this slot; any other roster type is used as its own
					// position.
					int batterRosterId = startBattingOrderList[(int)teamSide][index];
					playerOrder[teamSide][index].text = TextManager.Instance.GetPositionShortName((ConstBaseballCommon.RosterType)batterRosterId);
					break;
				// 打者に入った代打で登録されているポジションを使う
				default:
					playerOrder[teamSide][index].text = TextManager.Instance.GetPositionShortName((ConstBaseballCommon.RosterType)rosterType);
					break;
				}

			}
		}

		/// <summary>
		/// 最初は先攻の一番を立たせておく
		/// </summary>
		void InitBatterIcon()
		{
			// Clears every batter icon, then lights the visitor's slot 0 only.
			int visitorOrderNo = 0;
			ConstBaseballCommon.TeamSide visitorSide = ConstBaseballCommon.TeamSide.Visitor;
			HideActivePlayerIcon();
			activePlayerIcon[visitorSide][visitorOrderNo].SetActive(true);
		}
		/// <summary>
		/// 現在進行中の機体を立たせておく
		/// </summary>
		void SetCurrentBatterIcon(BaseballSceneAtBatData atbatData)
		{
			// A SwitchBattingOrder in 0–8 overrides the batting slot; any other value keeps
			// BattingOrderNo.
			int batterOrderNo = atbatData.BattingOrderNo;
			if(atbatData.SwitchBattingOrder >= 0 && atbatData.SwitchBattingOrder <= 8){
				batterOrderNo = atbatData.SwitchBattingOrder;
			}
			ConstBaseballCommon.TeamSide teamSide = atbatData.TeamSide; 
			int rosterType = (int)atbatData.GetRosterTypeFromBattingOrder(teamSide, (ConstBaseballCommon.BattingOrder)(batterOrderNo + 1));
			HideActivePlayerIcon();
			// The icon is lit only when the slot's roster type is the current batter or when the
			// switch type is Batter; otherwise every icon stays hidden from the call above.
			if( atbatData.CurrentBatter == (ConstBaseballCommon.RosterType)rosterType ||
				atbatData.SwitchType == ConstBaseballScene.SwitchType.Batter)
			{
				if(atbatData.TeamSide == teamSide)
				{
					activePlayerIcon[teamSide][batterOrderNo].SetActive(true);
				}
				else
				{
					activePlayerIcon[teamSide][batterOrderNo].SetActive(false);
				}
			}
			else
			{
				activePlayerIcon[teamSide][batterOrderNo].SetActive(false);
			}
		}

		/// <summary>
		/// 選手交替の表示
		/// </summary>
		/// <param name="sceneData">Scene data.</param>
		void SetSwitchPlayerData(BaseballSceneData sceneData)
		{
			// Nothing changes when the at-bat has no SwitchPlayer.
			BaseballSceneAtBatData atBatData = sceneData.CurrentAtBatData;
			BaseballScenePlayerData switchPlayer = atBatData.SwitchPlayer;
			if( switchPlayer != null )
			{
				//打順位置
				int sentOffId = atBatData.BattingOrderNo;
				// The slot to overwrite uses the same override rule as SetCurrentBatterIcon:
				// SwitchBattingOrder when it is in 0–8, else BattingOrderNo.
				if(atBatData.SwitchBattingOrder >= 0 && atBatData.SwitchBattingOrder <= 8){
					sentOffId = atBatData.SwitchBattingOrder;
				}

				//先攻の場合
				ConstBaseballCommon.TeamSide teamSide = ConstBaseballCommon.TeamSide.Visitor;
				// Batter and runner switches belong to the batting team, pitcher and fielder
				// switches to the fielding team; any other switch type leaves teamSide as Visitor.
				if(atBatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
				{
					switch(atBatData.SwitchType)
					{
					//ピンチヒッターは交代して出る選手なので自分
					case ConstBaseballScene.SwitchType.Batter:
						teamSide = ConstBaseballCommon.TeamSide.Visitor;
						break;
					//リリーフされた場合は守備チームが攻撃側なので、相手のヒットの位置を取得
					case ConstBaseballScene.SwitchType.Pitcher:
					case ConstBaseballScene.SwitchType.Fielder:
						teamSide = ConstBaseballCommon.TeamSide.Home;
						break;
					}
					if(atBatData.SwitchType == ConstBaseballScene.SwitchType.Runner)
					{
						teamSide = ConstBaseballCommon.TeamSide.Visitor;
					}

				}
				//後攻の場合
				else
				{
					switch(atBatData.SwitchType)
					{
					case ConstBaseballScene.SwitchType.Batter:
						teamSide = ConstBaseballCommon.TeamSide.Home;
						break;
					case ConstBaseballScene.SwitchType.Pitcher:
					case ConstBaseballScene.SwitchType.Fielder:
						teamSide = ConstBaseballCommon.TeamSide.Visitor;
						break;
					}

					if(atBatData.SwitchType == ConstBaseballScene.SwitchType.Runner)
					{
						teamSide = ConstBaseballCommon.TeamSide.Home;
					}
				}

				//投手交代の場合
				if(atBatData.SwitchType == ConstBaseballScene.SwitchType.Pitcher)
				{
					//投手名前
					pitcherLabel[teamSide].text = SetLabelParameter(switchPlayer.getLastName(),pitcherLabel[teamSide]);
				}
				else
				{
					//次の打者名前
					playerList[teamSide][sentOffId].text = SetLabelParameter(switchPlayer.getLastName(),playerList[teamSide][sentOffId]);
				}
				// Pinch hitters show "H" and pinch runners "R" in the position label; fielder and
				// pitcher switches leave that label as it was.
				switch(atBatData.SwitchType)
				{
				case ConstBaseballScene.SwitchType.Batter:
					playerOrder[teamSide][sentOffId].text = "H";
					break;
				case ConstBaseballScene.SwitchType.Runner:
					playerOrder[teamSide][sentOffId].text = "R";
					break;
				}
			}
		}

		
		
		//投手名の差し替え
		void SetPitcherData(BaseballSceneData sceneData,ConstBaseballCommon.TeamSide teamSide)
		{
			// Reads the pitcher roster entry of the given side from the current at-bat.
			BaseballSceneAtBatData atBatData = sceneData.CurrentAtBatData;
			BaseballSceneTeamData teamData = sceneData.GetTeamData(teamSide);

			// 守備側投手の名前設定
			ConstBaseballCommon.RosterType rosterType = atBatData.GetRosterTypeFromPositionId(teamSide, ConstBaseballCommon.PosId.Pitcher);
			// A roster type of None leaves the label unchanged; otherwise the short last name
			// comes from the player spec, and IsMyself is passed through to it.
			if( rosterType != ConstBaseballCommon.RosterType.None )
			{
				BaseballPersonalInfo personalInfo = teamData.getRosterPlayer(rosterType).PersonalInfo;
				PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec( personalInfo );
				
				pitcherLabel[teamSide].text = SetLabelParameter(spec.GetLastNameShort(personalInfo.IsMyself),pitcherLabel[teamSide]);
			}
		}

		//文字列の文字数でフォントサイズを変更する処理（UVスケールは別クラスで実行してます)
		string SetLabelParameter(string name,UILabel label)
		{
			//文字列を取り出す(StringCharで一部分の文字列だけ取得できると思ったけれど止めた)
			StringInfo stringInfo = new StringInfo(name);
			// StringInfo counts text elements rather than chars, so a combined character counts
			// once; only lengths 1–10 are adjusted, and any other length returns the name
			// unchanged and keeps the label's spacing.
			int textInfoLength = stringInfo.LengthInTextElements;
			//チーム宛列の長さが通常ありえない状態であれば処理しない
			if(0 < textInfoLength && textInfoLength <= 10)
			{
				//5文字以上の場合は、半角カタカナに変更する
				if(textInfoLength > 5)
				{
					// Six or more elements convert to half-width katakana, five or fewer to
					// full-width, and spacingX takes spacingArray[length-1]: a 2-element name gets
					// 24, a 6-element name gets 0.
					name = StringConversion.ToKatakanaHalfFromKatakana(name);
				}
				//５文字以下の場合は全角カタカナに変更する
				else
				{
					name = StringConversion.ToKatakanaFromKatakanaHalf(name);
				}

				//文字数による文字間の調整
				label.spacingX = spacingArray[textInfoLength - 1];
			}
			return name;
		}

		/// <summary>
		/// 非アクティブにする(全員）
		/// </summary>
		void HideActivePlayerIcon()
		{
			// Every batter icon for both teams is turned off; the pitcher rows have no icon.
			foreach(var icon in activePlayerIcon[ConstBaseballCommon.TeamSide.Visitor])
			{
				icon.gameObject.SetActive(false);
			}
			foreach(var icon in activePlayerIcon[ConstBaseballCommon.TeamSide.Home])
			{
				icon.gameObject.SetActive(false);
			}
		}


		//オブジェクトの取り込み
		bool LoadBSO()
		{
			//CountLampオブジェクト格納
			GameObject rootObject = UnityExtention.FindChild(gameObject, "CountLamp",true);
			// Three ball lamps, two strike lamps and two out lamps are loaded under CountLamp, and
			// any missing one fails the load.
			if(rootObject == null){ Debug.LogError("Not Found CountLamp \n"); return false;}
			//ボールカウントパーツ格納
			GameObject tempObj = UnityExtention.FindChild(rootObject, "B1",true);
			if(tempObj ==null) { Debug.LogError("Not Found B1"); return false;}			
			ballCount.Add(tempObj);

			tempObj = UnityExtention.FindChild(rootObject, "B2",true);
			if(tempObj ==null) { Debug.LogError("Not Found B2"); return false;}
			ballCount.Add(tempObj);
			tempObj =UnityExtention.FindChild(rootObject, "B3",true);
			if(tempObj ==null) { Debug.LogError("Not Found B4"); return false;}
			ballCount.Add(tempObj);
			
			//ストライクカウントパーツ格納
			tempObj = UnityExtention.FindChild(rootObject, "S1",true);
			if(tempObj ==null) { Debug.LogError("Not Found S1"); return false;}
			strikeCount.Add(tempObj);
			tempObj = UnityExtention.FindChild(rootObject, "S2",true);
			if(tempObj ==null) { Debug.LogError("Not Found S2"); return false;}
			strikeCount.Add(tempObj);
			
			//アウトカウントパーツ格納
			tempObj = UnityExtention.FindChild(rootObject, "O1",true);
			if(tempObj ==null) { Debug.LogError("Not Found O1"); return false;}
			outCount.Add(tempObj);
			tempObj = UnityExtention.FindChild(rootObject, "O2",true);
			if(tempObj ==null) { Debug.LogError("Not Found O2"); return false;}
			outCount.Add(tempObj);
			return true;
		}



		/// <summary>
		/// BSO表示（表示させるだけ Update内で確認するのはもったいない)
		/// </summary>
		void SetBSO(BaseballSceneData sceneData)
		{
			BaseballSceneAtBatData atBatData = sceneData.CurrentAtBatData;
			//球数表示
			int count = 0;
			// Lights the first BallCount lamps and turns the rest off, so a count of 2 lights B1
			// and B2 and darkens B3; the count must not exceed the lamps loaded, since the list is
			// indexed directly.
			for(;count < atBatData.BallCount;count++)
			{
				ballCount[count].SetActive(true);
			}
			for(;count < ballCount.Count;count++)
			{
				ballCount[count].SetActive(false);
			}
			//ストライク数表示
			count = 0;
			// Strikes and outs follow the same light-then-darken pattern with two lamps each.
			for(;count < atBatData.StrikeCount; count++)
			{
				strikeCount[count].SetActive(true);
			}
			for(;count < strikeCount.Count;count++)
			{
				strikeCount[count].SetActive(false);
			}
			//アウト数表示
			count = 0;
			for(; count < atBatData.OutCount; count++)
			{
				outCount[count].SetActive(true);
			}
			for(;count < outCount.Count;count++)
			{
				outCount[count].SetActive(false);
			}
		}
		
		/// <summary>
		/// BSO非表示（表示させるだけ Update内で確認するのはもったいない)
		/// </summary>
		void HideBSO()
		{
			// Turns every lamp off without reading any count.
			foreach(var obj in ballCount)
			{
				obj.SetActive(false);
			}
			foreach(var obj in strikeCount)
			{
				obj.SetActive(false);
			}
			foreach(var obj in outCount)
			{
				obj.SetActive(false);
			}
		}

		/// <summary>
		/// クロック用のオブジェクト
		/// </summary>
		bool LoadClock()
		{
			//Clockオブジェクト格納
			GameObject rootObject = UnityExtention.FindChild(gameObject, "Clock" ,true);
			// Both Clock_2PM and Clock_8PM must exist under Clock for the load to succeed.
			if(rootObject == null){ Debug.LogError("Not Found Clock \n"); return false;}

			//昼夜の時計パーツ格納
			GameObject clockObj = UnityExtention.FindChild(rootObject, "Clock_2PM" ,true);
			if(clockObj ==null) { Debug.LogError("Not Found Clock_2PM");return false;}
			clockDay = clockObj;

			
			clockObj = UnityExtention.FindChild(rootObject, "Clock_8PM" ,true);
			if(clockObj ==null) { Debug.LogError("Not Found Clock_8PM"); return false;}
			clockNight = clockObj;
			return true;
		}

		//ナイトゲームかどうかで表示する時計を切り替える
		void SetClock()
		{
			// Reads the night-game setting at the time of the call, and the initial request is the
			// only caller.
			if(BaseballSettingsProxy.IsNightGame)
			{
				clockDay.SetActive(false);
				clockNight.SetActive(true);
			}
			else
			{
				clockDay.SetActive(true);
				clockNight.SetActive(false);
			}
		}

	}
}
