/*
 * Shows the between-innings panel when an UpdateStats message arrives. The panel has a line-score
 * board and, unless the game is over, the batting-order list with portraits, after which a
 * next-scene message is sent. UpdateStats restarts CoUpdateForChangeInning, which picks the at-bat
 * to show, fills the board through UpdateScoreBoard, then runs CoUpdateNextBatters and
 * CoUpdateStats one after the other. Team colours and logos come from
 * BaseballPlaybackEngine.Instance.playerResources, while scores, hits, errors and names come from
 * the BaseballSceneData carried in the message.
 */
namespace Zentenix
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 攻守交代時に表示される次打者リストクラス.
	/// </summary>
	public class BaseballUIChangeInning : BaseballUIMonoBehavior
	{
		/// <summary>
		/// The portrait, order and name arrays are indexed in step by CoUpdateNextBatters, so each
		/// needs at least as many entries as the current at-bat's playerStatsData has players.
		/// </summary>
		[SerializeField] private UITexture[] nextBatterImage;		// 画像
		[SerializeField] private UILabel[] nextBatterOrder;			// 打順
		[SerializeField] private UILabel[] nextBatterName;			// 選手名
		/// <summary>
		/// Each sprite is tinted with the batting side's team colour and keeps its own alpha.
		/// </summary>
		[SerializeField] private UISprite[] colorOverlay;			// チームカラー
		/// <summary>
		/// These are alternative board prefabs; UpdateScoreBoard turns on the one at index InningNo
		/// - 8 once that is zero or more, and fills every board that is active.
		/// </summary>
		[SerializeField] private GameObject[] scoreBoard;			// スコアボード
		/// <summary>
		/// Hidden at game end so only the score board shows; shown otherwise.
		/// </summary>
		[SerializeField] private GameObject nextBattersRoot;		// ポジション番号順
		
		/// <summary>
		/// オーバーライドする初期化処理.
		/// </summary>
		protected override void OnStart()
		{
			// Only UpdateStats is registered, so all work in this class starts from that message.
			this.messageResponse.Add(BaseballEventMessage.MessageType.UpdateStats, UpdateStats);
		}

		/// <summary>
		/// ステータスを更新する.
		/// </summary>
		private void UpdateStats(BaseballEventMessage message)
		{
			// Stopping first means a new message cancels any earlier run that is still loading
			// portraits or waiting out its delay, so that earlier run never sends its next-scene
			// message.
			base.StopAllCoroutines();
			base.StartCoroutine(this.CoUpdateForChangeInning(message));
		}

		/// <summary>
		/// チェンジによる更新処理.
		/// </summary>
		private IEnumerator CoUpdateForChangeInning(BaseballEventMessage message)
		{
			BaseballSceneData sceneData = message.GetUserData<BaseballSceneData>();
			// This is read before any yield; this same reference is what CoUpdateStats later
			// forwards in the next-scene message.
			BaseballSceneAtBatData atbatData = sceneData.CurrentAtBatData;
			if ((sceneData.IsLast))
			{
				this.nextBattersRoot.SetActive(false);	// チーム打順非表示
				// At game end the board shows the last recorded at-bat (AtBatDataNum - 1), and
				// neither a batter list nor a next-scene message follows.
				this.UpdateScoreBoard(sceneData, sceneData.AtBatDataNum - 1);
			}
			else
			{
				this.nextBattersRoot.SetActive(true);	// チーム打順表示
				// Otherwise the board shows the current at-bat, then the batters load, and the
				// 4-second wait starts only after every portrait has finished.
				this.UpdateScoreBoard(sceneData, sceneData.CurrentAtBatIndex);

				// 次打者
				yield return base.StartCoroutine(CoUpdateNextBatters(sceneData));
	
				// ランナー表示用のステータス準備
				yield return base.StartCoroutine(CoUpdateStats(atbatData));
			}
		}

		/// <summary>
		/// チームスコアを更新する.
		/// </summary>
		/// <param name="sceneData">Scene data</param>
		/// <param name="atbatIndex">Atbat index</param>
		private void UpdateScoreBoard (BaseballSceneData sceneData, int atbatIndex)
		{
			BaseballSceneAtBatData atBatData = sceneData.GetAtBatData (atbatIndex);
			BaseballTeamAppearanceData visitorTeamData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
			BaseballTeamAppearanceData homeTeamData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;

			// スコアボード用のprefabを切り替える
			int activeIndex = atBatData.InningNo - 8;
			// Example: InningNo 8 gives index 0 and 9 gives index 1. Below 8 nothing is switched,
			// so whichever boards are already active stay active. The index must stay below
			// scoreBoard.Length.
			if (0 <= activeIndex) 
			{
				foreach (GameObject sboard in this.scoreBoard) 
				{
					sboard.SetActive (false);
				}
				this.scoreBoard [activeIndex].SetActive (true);
			}

			// Every active board gets the same data, so if several are active they all show
			// identical content.
			foreach (GameObject sboard in this.scoreBoard) 
			{
				if (sboard.activeSelf) 
				{
					// チーム名設定
					BaseballSceneTeamData visitor = sceneData.GetTeamData (ConstBaseballCommon.TeamSide.Visitor);
					BaseballSceneTeamData home = sceneData.GetTeamData (ConstBaseballCommon.TeamSide.Home);
					// Children are looked up by name, so each board prefab needs Visitor_Team and
					// Home_Team, each with Label_Team_Name, Color_Overlay and Team_Logo children;
					// a missing child gives null and the calls on it fail.
					Transform tvis = sboard.transform.FindChild ("Visitor_Team");
					Transform thome = sboard.transform.FindChild ("Home_Team");

					tvis.FindChild ("Label_Team_Name").GetComponent<UILabel> ().text = visitor.TeamName;
					thome.FindChild ("Label_Team_Name").GetComponent<UILabel> ().text = home.TeamName;

					// チームカラー設定
					Color teamColor = visitorTeamData.UITeamColor;
					UISprite sprite = tvis.FindChild ("Color_Overlay").GetComponent<UISprite> ();
					// Only RGB is taken from the team colour; the sprite keeps its own alpha.
					sprite.color = new Color (teamColor.r, teamColor.g, teamColor.b, sprite.color.a);
					teamColor = homeTeamData.UITeamColor;
					sprite = thome.FindChild ("Color_Overlay").GetComponent<UISprite> ();
					sprite.color = new Color (teamColor.r, teamColor.g, teamColor.b, sprite.color.a);
			
					// チームロゴ設定
					tvis.FindChild ("Team_Logo").GetComponent<UITexture> ().material = visitorTeamData.TeamLogo64Material;
					thome.FindChild ("Team_Logo").GetComponent<UITexture> ().material = homeTeamData.TeamLogo64Material;

					// 点数情報用Listの初期化
					List<int> visitorInningScore = new List<int> ();
					List<int> homeInningScore = new List<int> ();
					// 得点表取得用のtransform
					Transform scoreBoardVisitor = sboard.transform.FindChild("Visitor_Score");
					Transform scoreBoardHome = sboard.transform.FindChild("Home_Score");
					// GetComponentsInChildren returns the root transform itself as element 0, and
					// the true argument includes inactive children, which is why every index below
					// adds or subtracts one root slot.
					Transform[] scoreTransformVisitor = scoreBoardVisitor.GetComponentsInChildren<Transform>(true);
					Transform[] scoreTransformHome = scoreBoardHome.GetComponentsInChildren<Transform>(true);
					// イニング毎のスコアを取得する
					sceneData.GetInningScore(visitorInningScore, homeInningScore, (ConstBaseballCommon.Inning)(atBatData.InningNo + 1), atBatData.InningSide);
					// visitor
					int scoreIndex;
					// Example: with the root plus 12 labels (Length 13) and 3 visitor innings,
					// elements 1–3 get the inning scores and 4–12 are blanked; then 10, 11 and 12
					// are overwritten with runs, hits and errors.
					for (scoreIndex = 0; scoreIndex < visitorInningScore.Count; ++scoreIndex) 
					{
						scoreTransformVisitor[scoreIndex + 1 /* root分 */].GetComponent<UILabel>().text = visitorInningScore[scoreIndex].ToString();
					}
					// その他は空白にする
					for (; scoreIndex < scoreTransformVisitor.Length - 1 /* root分 */; ++scoreIndex)
					{
						// The blanking pass also clears the trailing total labels, which are
						// written again right after.
						scoreTransformVisitor[scoreIndex + 1 /* root分 */].GetComponent<UILabel>().text = string.Empty;
					}
					// home
					for (scoreIndex = 0; scoreIndex < homeInningScore.Count; ++scoreIndex) 
					{
						scoreTransformHome[scoreIndex + 1 /* root分 */].GetComponent<UILabel>().text = homeInningScore[scoreIndex].ToString();
					}
					// その他は空白にする
					for (; scoreIndex < scoreTransformHome.Length - 1 /* root分 */; ++scoreIndex)
					{
						scoreTransformHome[scoreIndex + 1 /* root分 */].GetComponent<UILabel>().text = string.Empty;
					}
					// Both branches write the same trailing labels: of each row, the last holds
					// errors, the second to last hits and the third to last runs from GetPreScore.
					if (atBatData.InningSide == ConstBaseballCommon.InningSide.Top) 
					{
						scoreTransformVisitor[scoreTransformVisitor.Length - 1/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
						scoreTransformVisitor[scoreTransformVisitor.Length - 2/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
						scoreTransformVisitor[scoreTransformVisitor.Length - 3/* root分 */].GetComponent<UILabel>().text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Top).ToString();
						
						scoreTransformHome[scoreTransformHome.Length - 1/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Home).ToString();
						scoreTransformHome[scoreTransformHome.Length - 2/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Home).ToString();
						scoreTransformHome[scoreTransformHome.Length - 3/* root分 */].GetComponent<UILabel>().text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom).ToString();
					}
					else
					{
						scoreTransformVisitor[scoreTransformVisitor.Length - 1/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
						scoreTransformVisitor[scoreTransformVisitor.Length - 2/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
						scoreTransformVisitor[scoreTransformVisitor.Length - 3/* root分 */].GetComponent<UILabel>().text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Top).ToString();
						
						scoreTransformHome[scoreTransformHome.Length - 1/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Home).ToString();
						scoreTransformHome[scoreTransformHome.Length - 2/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Home).ToString();
						scoreTransformHome[scoreTransformHome.Length - 3/* root分 */].GetComponent<UILabel>().text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom).ToString();
					}

					// 試合終了時
					if (sceneData.IsLast) 
					{
						// At game end the home score for the last inning, when above zero, goes in
						// the label just after the filled home innings (homeInningScore.Count +
						// 1); a zero leaves that label blank from the pass above.
						if (sceneData.GetInningScore (sceneData.GetLastInning (), 1)/* home分のみ計算 */ > 0) 
						{
							scoreTransformHome [homeInningScore.Count + 1 /* root分 */].GetComponent<UILabel>().text = sceneData.GetInningScore (sceneData.GetLastInning (), 1).ToString();
						}
						
						// The three trailing labels are written again with the same values as in
						// the branch above.
						scoreTransformVisitor[scoreTransformVisitor.Length - 1/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
						scoreTransformVisitor[scoreTransformVisitor.Length - 2/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor).ToString();
						scoreTransformVisitor[scoreTransformVisitor.Length - 3/* root分 */].GetComponent<UILabel>().text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Top).ToString();
						
						scoreTransformHome[scoreTransformHome.Length - 1/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamErrorCount(ConstBaseballCommon.TeamSide.Home).ToString();
						scoreTransformHome[scoreTransformHome.Length - 2/* root分 */].GetComponent<UILabel>().text = atBatData.GetTeamHitCount(ConstBaseballCommon.TeamSide.Home).ToString();
						scoreTransformHome[scoreTransformHome.Length - 3/* root分 */].GetComponent<UILabel>().text = atBatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom).ToString();

						// サヨナラのspriteの表示非表示切替
						if (sceneData.GetLastInningSide () == ConstBaseballCommon.InningSide.Top) 
						{
							// When the last inning side is Top, element Length-5 is shown with "X"
							// and Length-4 is hidden. When it is not Top and IsSayonara is set,
							// the two are swapped. Otherwise both keep their previous state.
							scoreTransformHome [scoreTransformHome.Length - 4/* root分 */].gameObject.SetActive (false);
							scoreTransformHome [scoreTransformHome.Length - 5/* root分 */].gameObject.SetActive (true);
							scoreTransformHome [scoreTransformHome.Length - 5/* root分 */].GetComponent<UILabel> ().text = "X";
						}
						// サヨナラ
						else if (sceneData.IsSayonara) 
						{
							scoreTransformHome [scoreTransformHome.Length - 5/* root分 */].gameObject.SetActive (false);
							scoreTransformHome [scoreTransformHome.Length - 4/* root分 */].gameObject.SetActive (true);
							scoreTransformHome [scoreTransformHome.Length - 4/* root分 */].GetComponent<UILabel> ().text = "X";
						}
					}
				}
			}
		}

		/// <summary>
		/// 画像やテキストをアップデート.
		/// </summary>
		/// <returns>The update next batters.</returns>
		private IEnumerator CoUpdateNextBatters(BaseballSceneData sceneData)
		{
			// Entries are walked in the dictionary's enumeration order, and a separate counter
			// chooses the UI slot.
			Dictionary<int, BaseballScenePlayerData> playerData = sceneData.CurrentAtBatData.playerStatsData;
			// The tint and portraits use the appearance data matching CurrentAtBatData.TeamSide:
			// Home picks the home data and any other side picks the visitor data.
			BaseballTeamAppearanceData teamData = sceneData.CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Home ?
							BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData : BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;

			foreach (UISprite sprite in colorOverlay)
			{
				Color color = teamData.UITeamColor;
				sprite.color = new Color(color.r, color.g, color.b, sprite.color.a);
			}

			int index = 0;
			foreach(KeyValuePair<int, BaseballScenePlayerData> data in playerData)
			{
				// Keys are shown plus one, so key 0 is labelled "1".
				int order = data.Key + 1;
				nextBatterOrder[index].text = order.ToString();

				BaseballScenePlayerData batterData = data.Value;

				PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(batterData.PersonalInfo);
				nextBatterName[index].text = sceneData.GetTeamPlayerName(batterData);
				// Portraits load one at a time: the next player starts only after
				// CoLoadPlayerMiddleImage finishes, with one extra frame between players.
				yield return StartCoroutine(CoLoadPlayerMiddleImage(spec, batterData.PersonalInfo.IsMyself, this.nextBatterImage[index]));
				index++;
				yield return null;
			}
		}

		/// <summary>
		/// 進塁コースを更新.
		/// </summary>
		/// <param name="data">Data.</param>
		private IEnumerator CoUpdateStats(BaseballSceneAtBatData data)
		{
			// After the 4-second display the scene moves on: BaseballNextSceneEventMessage is sent
			// with the at-bat captured in CoUpdateForChangeInning.
			yield return new WaitForSeconds(4f);	// 表示演出秒数: 4.0f

			// SceneDataを各打席のものに更新して、最新の状態にさせる
			BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage(data));
		}
	}
}
