/*
 * Answers lookups from loaded master data: player and team specs, original-player data, card
 * frames and backgrounds, hometowns, beginner-league events and awakening levels. Most getters
 * look up a key in a table and return null when it is absent. A few search ordered lists for a
 * threshold tier, or pick the debut comment whose row fits the player's strongest ability.
 * Original-player info comes back from the server into originalPlayerInfoDictionary, and its
 * PlayerSpec is converted on first request and then cached. SetUpPlayerCardSpecTable has to fill
 * the card frame and background tables before the card getters can resolve anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using static Zentenix.Define.BeginnersLeagueEvent;

namespace Zentenix
{
    /** アプリケーションモデルクラス */
    public partial class ApplicationModel : MonoBehaviourSingleton<ApplicationModel>
    {
		//-----------------------------------------------------------------------
        /// <summary>
        /// ユニフォーム設定情報の取得 
        /// </summary>
        /// <returns>取得した設定内容</returns>
        /// <param name="id">Identifier.</param>
		public UniformSetSpec GetUniformSetSpec(int id)
		{
		    UniformSetSpec tspec;
		    // TryGetValue leaves tspec null when the id is absent, so an unknown id returns null
		    // instead of throwing, and callers must null-check the result; the lookups below
		    // follow the same pattern.
		    if (this.uniformSetSpecDic.TryGetValue(id, out tspec)) {
		        return tspec;
		    }
		    return null;
		}
        //-----------------------------------------------------------------------
        /// <summary>
        /// チームのロゴのスペック情報の取得 
        /// </summary>
        /// <returns>取得した設定内容</returns>
        /// <param name="id">識別子</param>
        public TeamLogoSpec GetTeamLogoSpec(int id)
        {
            TeamLogoSpec tspec;
            if (this.teamLogoSpecDic.TryGetValue(id, out tspec)) {
                return tspec;
            }
            return null;
        }
		//-----------------------------------------------------------------------
		/// <summary>
		/// チームロゴの端末側に保持しておくリストのサイズを取得 
		/// </summary>
		/// <returns>リストのサイズ。</returns>
		public int GetTeamLogoSpecCount()
		{
			// A teamLogoCount of zero means no explicit size is set, so the loaded list length is
			// used instead; e.g. teamLogoCount 0 with 12 specs gives 12, while teamLogoCount 30
			// gives 30 whatever the list holds.
			if (this.teamLogoCount == 0)
			{
				return this.teamLogoSpec.Count;
			}
			return this.teamLogoCount;
		}
		//-----------------------------------------------------------------------

        /// <summary>
        ///ユニフォームの短冊名スペック情報の取得 
        /// </summary>
        /// <returns>取得した設定内容</returns>
        /// <param name="id">Identifier.</param>
		public UniformRealSpec GetUniformRealSpec(int id)
		{
		    UniformRealSpec tspec;
		    if (this.uniformRealSpecDic.TryGetValue(id, out tspec)) {
		        return tspec;
		    }
		    return null;
		}

		/// <summary>
		/// 秘書のセリフセットを取得 
		/// </summary>
		/// <returns>取得した設定内容</returns>
		/// <param name="id">Identifier.</param>
		public SecretarySerifSet[] GetSecretarySerifSet(int id)
		{
			SecretarySerifSet[] set;
			// The stored array instance itself is returned, so a caller that writes into it
			// changes the table for every later caller.
			if (this.secretarySerifTable.TryGetValue(id, out set)) {
				return set;
			}
			return null;
		}

		//-----------------------------------------------------------------------
		/// <summary>
		/// 秘書説明内容のスペック情報を取得 
		/// </summary>
		/// <returns>取得した設定内容</returns>
        /// <param name="id">Identifier.</param>
		public FirstSecretaryDescriptionSpec GetFirstSecretaryDescriptionSpec(int id)
		{
			FirstSecretaryDescriptionSpec tspec;
			if (this.firstSecretaryDescriptionSpecDic.TryGetValue(id, out tspec)) {
				return tspec;
			}
			return null;
		}

		/// <summary>
		/// チュートリアルイベントのスペック情報を取得 
		/// </summary>
		/// <returns>取得した設定内容</returns>
		/// <param name="id">Identifier.</param>
		public FirstDescriptionEventSpec GetFirstDescriptionEventSpec(int id)
		{
		    FirstDescriptionEventSpec tspec;
		    if (this.firstDescriptionEventSpecDic.TryGetValue(id, out tspec)) {
		        return tspec;
		    }
		    return null;
		}


        public OriginalPlayerMiscParameterSpec GetOriginalPlayerMiscParameterSpec(int type)
        {
            OriginalPlayerMiscParameterSpec tspec;
            // Keyed by the type value, not by a row id, so there is one misc parameter row per
            // type.
            if (this.originalPlayerMiscParameterSpecDic.TryGetValue(type, out tspec)) {
                return tspec;
            }
            return null;
        }

        /// <summary>
        /// Gathers six ability values, either pitching or fielding ones depending on IsPitcher,
        /// picks the highest, and lets the (value, type) overload turn that into comment text.
        /// </summary>
        public string GetOriginalPlayerDebutComment(PlayerInfoExtends player)
        {
            // Each Add below uses a different key, so no duplicate-key exception can arise within
            // one call.
            Dictionary<PlayerInfoExtends.PlayerCapability.Type, int> parameters = new Dictionary<PlayerInfoExtends.PlayerCapability.Type, int>();

            // 該当タイプの能力値を解析
            if (player.IsPitcher()) {
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.BallSpeed, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallSpeed));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.BallPower, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallPower));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.BallControl, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallControl));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.BreakingBall, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BreakingBall));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.P_Spilit, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.P_Spilit));
            }
            else {
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.Hit, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Hit));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.LongHit, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.LongHit));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.Run, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.Bunt, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Bunt));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.Defense, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Defense));
                parameters.Add(PlayerInfoExtends.PlayerCapability.Type.F_Spilit, player.GetPower(PlayerInfoExtends.PlayerCapability.Type.F_Spilit));
            }

            // If every collected value is 0 or below, the loop never replaces these starting
            // values, and the overload receives 0 with BallSpeed for pitchers or Hit for fielders.
            int maxval = 0;
            // 一番高い能力値を求める
            PlayerInfoExtends.PlayerCapability.Type maxParamType = player.IsPitcher() ? PlayerInfoExtends.PlayerCapability.Type.BallSpeed : PlayerInfoExtends.PlayerCapability.Type.Hit;
            foreach (KeyValuePair<PlayerInfoExtends.PlayerCapability.Type, int> pair in parameters) {
                // Only a strictly higher value replaces the current maximum, so an equal later
                // value leaves the earlier pair in place; e.g. Hit 70, LongHit 85, Run 60 ends
                // with maxval 85 and LongHit.
                if (maxval >= pair.Value) {
                    // 高い能力値が見つかっていたらスキップ
                    continue;
                }

                maxval = pair.Value;
                maxParamType = pair.Key;
            }
            return GetOriginalPlayerDebutComment(maxval, maxParamType);
        }

        /// <summary>
        /// Keeps the comment rows whose threshold is at or above the value, sorts them ascending
        /// and uses the lowest one, which is the first tier the value does not exceed. Example:
        /// thresholds 50, 70 and 90 with parameter 65 leave 70 and 90, so the 70 row is used. A
        /// parameter of 95 leaves no rows.
        /// </summary>
        public string GetOriginalPlayerDebutComment(int parameter, PlayerInfoExtends.PlayerCapability.Type paramType)
        {
            // 該当能力以上のコメント候補リストを生成
            List<OriginalPlayerDebutCommentSpec> commentList = originalPlayerDebutCommentSpec.FindAll(x => x.ParamterValue >= parameter);

            // コメント候補リストが空の場合は返す(あり得ないケースだが一応)
            if (commentList.Count == 0) {
                // Returned when the value is above every threshold, or when the table has no rows.
                return string.Empty;
            }

            // コメント候補リストを昇順ソート
            commentList.Sort((x, y) => x.ParamterValue - y.ParamterValue);


            // 該当タイプに応じて一番低いコメントを返す
            if (paramType == PlayerInfoExtends.PlayerCapability.Type.Hit) {
                    return commentList[0].NiceHit;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.LongHit) {
                return commentList[0].LongHit;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.Run) {
                return commentList[0].Running;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.Bunt) {
                return commentList[0].Bunt;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.Defense) {
                return commentList[0].Defense;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.F_Spilit) {
                return commentList[0].EmotionalFielder;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.BallSpeed) {
                return commentList[0].BallSpeed;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.BallPower) {
                return commentList[0].BallPower;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.BallControl) {
                return commentList[0].BallControl;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.BreakingBall) {
                return commentList[0].BreakingBall;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength) {
                return commentList[0].Physical;
            }
            else if (paramType == PlayerInfoExtends.PlayerCapability.Type.P_Spilit) {
                return commentList[0].EmotionalPitcher;
            }

            // A capability type outside the twelve handled above gets an empty string rather than
            // an error.
            return string.Empty;
        }
        
        /// <summary>
        /// オリジナル選手画像情報の取得 
        /// </summary>
        /// <returns>取得した設定内容</returns>
        /// <param name="id">Identifier.</param>
        public OriginalPlayerImageSpec GetOriginalPlayerImage(int id)
        {
            OriginalPlayerImageSpec tspec;
            if (this.originalPlayerImageSpecDic.TryGetValue(id, out tspec)) {
                return tspec;
            }
            return null;
        }

        /// <summary>
        /// オリジナル選手画像情報の取得 
        /// </summary>
        /// <returns>取得した設定内容</returns>
        /// <param name="playerType">Player type.</param>
        public List<OriginalPlayerImageSpec> GetOriginalPlayerImagesByType(int playerType)
        {
            // FindAll builds a new list on each call, empty when no image has that PlayerType, so
            // callers get a list rather than null.
            return this.originalPlayerImageSpec.FindAll(x => x.PlayerType == playerType);
        }

        public TrainingCardSpec GetOriginalPlayerTrainingCard(int id)
        {
            TrainingCardSpec tspec;
            if (this.originalPlayerTrainingCardSpecDic.TryGetValue(id, out tspec)) {
                return tspec;
            }
            return null;
        }
        public TrainingCardSetSpec GetOriginalPlayerTrainingCardSet(int id)
        {
            TrainingCardSetSpec tspec;
            if (this.originalPlayerTrainingCardSetSpecDic.TryGetValue(id, out tspec)) {
                return tspec;
            }
            return null;
        }
		/// <summary>
		/// Like the training card lookups above, this returns null for an unknown id.
		/// </summary>
		public GiftCommentSpec GetOriginalPlayerGiftComment(int id)
		{
		    GiftCommentSpec tspec;
		    if (this.originalPlayerGiftCommentSpecDic.TryGetValue(id, out tspec)) {
		        return tspec;
		    }
		    return null;
		}

		public GrowthTypeCommentSpec GetOriginalPlayerGrowthTypeComment(int id)
		{
		    GrowthTypeCommentSpec tspec;
		    if (this.originalPlayerGrowthTypeCommentSpecDic.TryGetValue(id, out tspec)) {
		        return tspec;
		    }
		    return null;
		}

		//-----------------------------------------------------------------------
		/// <summary>
		/// 人数に応じた割合スペックを取得する
		/// </summary>
		/// <returns>条件に一致したスペック</returns>
		/// <param name="population">総計人数</param>
		public CadetTalentedRatioSpec GetCadetTalentedRatioSpec(int population)
		{
			// Scans the whole list and keeps the last entry, in list order, whose Population is
			// not above the given count. Example: Populations 0, 10 and 20 with population 15 give
			// the 10 row. A count below every entry gives null.
			CadetTalentedRatioSpec result = null;
			foreach (var spec in this.cadetTalentedRatioSpec) {
				if (spec.Population <= population) {
					result = spec;
				}
			}
			return result;
		}

		public CadetTalentedRatioSpec GetCadetTalentedRatioNextSpec(int population)
		{
			// The companion to the method above: it returns the first entry in list order whose
			// Population is strictly greater. With Populations 0, 10 and 20, population 15 gives
			// the 20 row and 25 gives null, so the pair yields the current tier and the next one.
			foreach (var spec in this.cadetTalentedRatioSpec) {
				if (spec.Population > population) {
					return spec;
				}
			}
			return null;
		}

		//-----------------------------------------------------------------------
        /// <summary>
        /// 街のパラメータに応じた育成ボーナススペックを取得する
        /// </summary>
        /// <returns>条件に一致したスペック</returns>
        /// <param name="type">街のパラメータの種類</param>
        /// <param name="param">街のパラメータの値</param>
		public TownParamTrainingBonusSpec GetTownParamTrainingBonusSpec(int type, int param)
		{
			// Same tier search as the cadet ratio, restricted to rows of the given TownParamType.
			// Example: rows (type 2, 0), (2, 30), (1, 40) and (2, 60) with type 2 and param 35
			// give (2, 30), and the Next method gives (2, 60).
			TownParamTrainingBonusSpec result = null;
			foreach (var spec in this.townParamTrainingBonusSpec) {
				if (spec.TownParamType == type && spec.TownParam <= param) {
					result = spec;
				}
			}
			return result;
		}
		
		public TownParamTrainingBonusSpec GetTownParamTrainingBonusNextSpec(int type, int param )
		{
			foreach (var spec in this.townParamTrainingBonusSpec) {
				if (spec.TownParamType == type && spec.TownParam > param ) {
					return spec;
				}
			}
			return null;
		}

        /// <summary>
        /// オリジナル選手の育成上限スペックを取得する
        /// </summary>
        /// <returns>取得したスペック</returns>
        public OriginalPlayerTrainingLimitSpec GetOriginalPlayerTrainingLimitSpec()
        {
            // Only the first row is used as the limit spec; an empty list yields null.
            if (originalPlayerTrainingLimitSpec.Count > 0) {
                return originalPlayerTrainingLimitSpec[0];
            }
            return null;
        }

        /// <summary>
        /// Collects the original player ids of both lineups and asks the server for their info with
        /// one request, then runs onAction when the response arrives. When neither team has
        /// originals, onAction runs at once instead.
        /// </summary>
        public bool SetOriginalPlayerInfo(long visitorTeamId, long homeTeamId,
                                          List<ViewMatchPlayer> VisitorTeam,
                                          List<ViewMatchPlayer> HomeTeam,
                                          global::System.Action onAction = null)
        {
            List<long> ids = new List<long>();

            // An originalPlayerId of zero or below marks a non-original player, so such entries
            // are left out.
            List<long> VisitorPlayerOriginalIds = VisitorTeam.Where(i => (i.originalPlayerId > 0)).Select(i => i.originalPlayerId).ToList();
            List<long> HomePlayerOriginalIds = HomeTeam.Where(i => (i.originalPlayerId > 0)).Select(i => i.originalPlayerId).ToList();

            ids.AddRange(VisitorPlayerOriginalIds);
            ids.AddRange(HomePlayerOriginalIds);

            // ts is parallel to ids: entry i holds the team id of ids[i]. This holds only because
            // the two loops append in the same order as the AddRange calls. Example: two visitor
            // originals and one home original give ids [v1, v2, h1] and ts [visitorTeamId,
            // visitorTeamId, homeTeamId].
            List<long> ts = new List<long>();
            for (int i = 0;i < VisitorPlayerOriginalIds.Count;i++) {
                ts.Add(visitorTeamId);
            }
            for (int i = 0;i < HomePlayerOriginalIds.Count;i++) {
                ts.Add(homeTeamId);
            }

            if (ids != null) {
                if (ids.Count > 0) {
                    // The response object is not read in this callback; reaching it only signals
                    // completion, after which onAction runs.
                    ProtocolCommon.GetOriginalPlayerInfo(ids, ts, (ProtocolService.GetOriginalPlayerInfo.Response res) => {
                        onAction.Call();
                    });
                }
                else {
                    onAction.Call();
                }
                // True is returned whether a request was sent or not; the callback may run later
                // than this return.
                return true;
            }
            return false;
        }

        /// <summary>
        /// オリジナルプレイヤー情報の保持
        /// </summary>
        public void SetOriginalPlayerInfo(OriginalPlayerInfo info)
        {
            // A null info is ignored, so an existing entry is never cleared through this method.
            if (info == null) {
                return;
            }

            OriginalPlayerSet pset = new OriginalPlayerSet();
            pset.Info = info;

            // The indexer overwrites any earlier set for the same id, which also drops that set's
            // cached Spec, so the next GetOriginalPlayerSpec converts the new Info.
            this.originalPlayerInfoDictionary[info.originalPlayerId] = pset;
        }
        /// <summary>
        /// オリジナルプレイヤー情報の取得
        /// </summary>
        public OriginalPlayerInfo GetOriginalPlayerInfo(long id, bool errorCheck = true)
        {
            OriginalPlayerSet pset = null;
            // A missing id leaves pset null, and the method returns null instead of throwing.
            this.originalPlayerInfoDictionary.TryGetValue(id, out pset);

            if (pset == null) {
                return null;
            }
            return pset.Info;
        }

        public PlayerSpec GetOriginalPlayerSpec(long id, bool errorCheck = true)
        {
            // 冗長になるが、通常のスペック取得を踏襲する
            OriginalPlayerSet pset = null;
            this.originalPlayerInfoDictionary.TryGetValue(id, out pset);

            if (pset == null) {
                return null;
            }
            // The spec is converted lazily on first request and stored in the set, so later calls
            // return the same object until SetOriginalPlayerInfo replaces the set.
            if (pset.Spec == null) {
                pset.Spec = OriginalPlayerInfoConverter.ConvertToPlayerSpec(pset.Info);
            }

            return pset.Spec;
        }

        /// <summary>
        /// オリジナルの選手画像の表示位置情報の取得 
        /// </summary>
        /// <returns>画像の表示位置情報。</returns>
        public BigImagePositionType GetOriginalPlayerImagePosition(string imageName)
        {
            // Scale_1 is the fallback both when the position table is null and when the image name
            // has no entry; otherwise the stored BigImagePosition integer is cast to the enum.
            BigImagePositionType positionType = BigImagePositionType.Scale_1;

            if (this.originalPlayerImagePositionSpecDictionary == null) {
                return positionType;
            }

            if (!this.originalPlayerImagePositionSpecDictionary.ContainsKey(imageName)) {
                return positionType;
            }
            return (BigImagePositionType)this.originalPlayerImagePositionSpecDictionary[imageName].BigImagePosition;
        }


        public PlayerSpec GetPlayerSpec(int cardId, long originalId)
        {
            PlayerSpec playerSpec = null;
            // A positive card id takes precedence over the original id. Example: cardId 0 with
            // originalId 123 uses the original-player spec, while both at zero or below return
            // null.
            if (cardId > 0) {
                playerSpec = GetPlayerSpec(cardId);
            }
            else if (originalId > 0) {
                playerSpec = GetOriginalPlayerSpec(originalId);
            }

            return playerSpec;
        }

        private void ImportTeamInfo(TeamInfo info)
        {
			// Applies the server's time magnification to the hometown timer before anything else
			// reads it.
			VariableSpeedTime.ChangeHomeTownTimer(info.magnification);

            // チームカラーが変更されていたらフラグを立てる
            if(info.isChangedColor != 0)
            {
                // The flag is only ever set to true here and never cleared here, so a later import
                // without a colour change leaves it true.
                MainMenu.IsChangedTeamColor = true;
            }
        }

        private void ImportScoutBonusInfo(ScoutBonusInfo info)
        {
            // A state of zero means no bonus is running, and the deadline is left untouched.
            if (info.state != 0) {
                // 終了時刻を算出
                try {
                    // The remaining time is read from the scoutBonusInfo field, not from the info
                    // argument.
                    TimeSpan remainTime = TimeUtility.StrToTimeSpan(this.scoutBonusInfo.remainTime);
                    // The deadline is stored on the hometown timer's scale: e.g. a timer reading
                    // 100.0 with 300 seconds remaining gives 400.0.
                    MainMenu.remainTimeSinceStartUp = VariableSpeedTime.HomeTownTimer() + (float)remainTime.TotalSeconds;
                }
                catch (FormatException) {
                    // An unparsable time string sets the deadline to 0 instead of letting the
                    // exception escape.
                    MainMenu.remainTimeSinceStartUp = 0.0f;
                }
            }
        }

		/// <summary>
		/// 秘書アドバイスのグラフの最大値、最小値を取得
		/// </summary>
		/// <returns>秘書アドバイスのグラフの最大値、最小値</returns>
		public SecretaryAdviceGraphMinmaxSpec GetSecretaryAdviceGraphMinMax(int nIndex) {
			// No range check is made here: nIndex must be a valid index into the min/max table.
			return this.secretaryAdviceGraphMinmaxSpec[nIndex];
		}

		/// <summary>
		/// 秘書アドバイスの表示リストを取得
		/// </summary>
		/// <returns>スペック内容</returns>
		public List<SecretaryAdviceTotalSpec> GetSecretaryAdviceTotalList() {
			// The stored list itself is returned, so changes made by callers affect the model's
			// copy.
			return this.secretaryAdviceTotalSpec;
		}

		//-----------------------------------------------------------------------
		/// <summary>
		/// 初心者専用シーズンかチェックする
		/// </summary>
		/// <returns><c>true</c> 初心者専用シーズン <c>false</c> 通常リーグシーズン</returns>
		public bool CheckBegginerSeason(long season)
		{
			// 初心者 or 復帰者であればシーズン一致で初心者専用シーズン
			if( teamInfo.beginnerSeason == season ) {
				return true;
			}
			else {
				return IsComebackSeason(season);
			}
		}

		/// <summary>
		/// 初心者専用シーズンかチェックする
		/// </summary>
		/// <returns><c>true</c> 初心者専用シーズン <c>false</c> 通常リーグシーズン</returns>
		public bool CheckBegginerSeason()
		{
			// The team's current season is taken from pennantCnt.
			return CheckBegginerSeason(teamInfo.pennantCnt);
		}

		/// <summary>
		/// 指定シーズンが復帰者ペナント専用のシーズンかをチェックする
		/// </summary>
		/// <param name="season">シーズン番号</param>
		/// <returns><c>true</c> 復帰者専用リーグ <c>false</c> 通常リーグ</returns>
		public bool IsComebackSeason(long season)
		{
			// 復帰専用ペナントシーズンデータなしなら誰も復帰者リーグではない
			if( teamInfo.comeBackLeagueInfo.IsNullOrEmpty() ||
				teamInfo.comeBackLeagueInfo.Find(x => x.season == season) == null) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 所属しているシーズンが復帰者専用ペナントシーズンかどうか
		/// </summary>
		/// <returns><c>true</c> 復帰者専用リーグ <c>false</c> 通常リーグ</returns>
		public bool IsComebackSeason()
		{
			return IsComebackSeason(teamInfo.pennantCnt);
		}

		/// <summary>
		/// 指定したシーンの統合URLスペックを取得する
		/// </summary>
		/// <param name="sceneId">シーンID</param>
		public UnifiedUrlSpec GetUnifiedUrlSpec(Zentenix.Define.UnifiedUrl.Id sceneId)
		{
			// The enum is cast to its integer value because the table is keyed by int; an unknown
			// scene returns null.
			int conv_scene_id = (int)sceneId;
			if (unifiedUrlSpedDic.ContainsKey(conv_scene_id))
			{
				return unifiedUrlSpedDic[conv_scene_id];
			}

			return null;
		}

		/// <summary>
		/// プロトコルのホスト情報取得
		/// </summary>
		/// <param name="protocolName">プロトコル名</param>
		public ProtocolHostSpec GetProtocolHostSpec(string protocolName)
		{
			if (protocolHostSpec == null) return null;
			// Both names are lower-cased, so the match ignores case. When several rows match, the
			// first in list order wins.
			var work = protocolHostSpec.FindAll(x => x.ProtocolName.ToLower() == protocolName.ToLower());
			if (work.Count == 0) return null;

			return work[0];
		}

		/// <summary>
		/// 大会の活躍度のための一巡表ポイント取得
		/// </summary>
		public int[,] GetBattingLinkageAroundPointTable()
		{
			// The stored table itself is returned, not a copy; the same holds for the selector
			// getters below.
			return battingLinkageAroundPointTable;
		}

		/// <summary>
		/// 大会の活躍度のための各素質レベルのランダム取得セレクタ取得
		/// </summary>
		public RankSelector<Define.CommonDefine.AptitudeLevel, int> GetBattingLinkageSelfPointSelector()
		{
			return battingLinkageSelfPointSelector;
		}

		/// <summary>
		/// 大会の活躍度のための各コンディションポイント取得
		/// </summary>
		public int GetConditionBattingLinkagePointSpec(ConditionType condition)
		{
			// The condition is used directly as the lookup key, with no fallback value here.
			return battingLinkageConditionPointTable[condition];
		}

		/// <summary>
		/// 大会の活躍度のためのレアリティに対する監督ポイント取得
		/// </summary>
		public RankSelector<Rarity, int> GetManagerBattingLinkagePointSpec()
		{
			return battingLinkageManagerRarityPointSelector;
		}

		/// <summary>
		/// 大会の活躍度のプロフィールポイント取得
		/// </summary>
		public ProfileBattingLinkagePointSpec GetProfileBattingLinkagePointSpec(Zentenix.Define.ProfileBattingLinkagePoint.Type type)
		{
			ProfileBattingLinkagePointSpec spec;
			// Profile types without a row return null.
			if (battingLinkageProfilePointSpecTable.TryGetValue(type, out spec)) {
				return spec;
			}
			return null;
		}


		/// <summary>
		/// 能力値に対する基本ランクスペックのセレクター取得
		/// </summary>
		public RankSelector<int, PlayerParamBasicRankSpec> GetPlayerParamBasicRankSpecSelector()
		{
			return playerParamBasicRankSpecSelector;
		}

		/// <summary>
		/// 能力値に対する打撃適性ランクのセレクター取得
		/// </summary>
		public RankSelector<int, Rank> GetPlayerParamBattingAptitudeRankSelector()
		{
			return playerParamBattingAptitudeRankSelector;
		}

		/// <summary>
		/// 能力値に対する守備適性ランクのセレクター取得
		/// </summary>
		public RankSelector<int, Rank> GetPlayerParamFieldingAptitudeRankSelector()
		{
			return playerParamFieldingAptitudeRankSelector;
		}

		/// <summary>
		/// 能力値に対する投球適性ランクのセレクター取得
		/// </summary>
		public RankSelector<int, Rank> GetPlayerParamPitchingAptitudeRankSelector()
		{
			return playerParamPitchingAptitudeRankSelector;
		}

		/// <summary>
		/// 能力値に対する人気ランクのセレクター取得
		/// </summary>
		public RankSelector<int, Rank> GetPlayerParamPopularityRankSelector()
		{
			return playerParamPopularityRankSelector;
		}


		/// <summary>
		/// アップデート情報を取得する 
		/// </summary>
		/// <returns>updateDifferenceSpecのリスト</returns>
		/// <param name="type">比較するタイプ</param>
		public List<UpdateDifferenceSpec> GetUpdateDifferenceSpec(int type)
		{
			// Null is returned when the guard on the table holds. Otherwise FindAll gives a new
			// list, empty when no row has the requested Type, so callers must tell null apart from
			// an empty list.
			if (this.updateDifferenceSpec.IsNullOrEmpty()) return null;

			return this.updateDifferenceSpec.FindAll(x => x.Type == type);
		}

		public bool IsTutorial {
			get {
				// Any nonzero checkpoint counts as an unfinished tutorial; zero means it is done.
				return this.tutorialInfo.checkPoint != 0;
			}
		}

		public List<TeamNameSpec> GetRandomTeamNameList()
		{
			// The stored name list is returned directly; picking a random entry is left to the
			// caller.
			return this.teamNameSpec;
		}

		public List<OwnerNameSpec> GetRandomOwnerNameList()
		{
			return this.ownerNameSpec;
		}

		public List<TutorialScenarioSpec> GetTutorialScenario()
		{
			return this.tutorialScenario;
		}

		public List<TipsTextDataSpec> GetTipsTextDataList()
		{
			return this.tipsTextDataSpec;
		}

		public HometownInfoSpec GetHometownInfoSpec(int homttown_type)
		{
			HometownInfoSpec spec;
			if (this.hometownInfoSpecDic.TryGetValue(homttown_type, out spec)) {
				return spec;
			}
			return null;
		}
		public HometownInfoSpec GetHometownInfoSpec(Zentenix.Define.CommonDefine.HometownType homttown_type)
		{
			// The enum overload only converts to int, so both overloads share one table and its
			// null-on-miss rule.
			return GetHometownInfoSpec((int)homttown_type);

		}
		public List<HometownInfoSpec> GetHometownInfoSpecList()
		{
			return this.hometownInfoSpec;
		}

		/// <summary>
		/// Builds a new list on each call, keeping rows whose IsTutorial flag equals the Tutorial
		/// value. The sibling methods test their own columns, so one hometown row can appear in
		/// several of these lists.
		/// </summary>
		public List<HometownInfoSpec> GetHometownInfoSpecList_Tutorial()
		{
			List<HometownInfoSpec> spec = new List<HometownInfoSpec>();
			foreach (var data in this.hometownInfoSpec)
			{
				if( data.IsTutorial == (int)SelectHometownSpecType.Tutorial)
				{
					spec.Add(data);
				}
			}
			return spec;

		}

		public List<HometownInfoSpec> GetHometownInfoSpecList_BaseballTeam()
		{
			List<HometownInfoSpec> spec = new List<HometownInfoSpec>();
			foreach (var data in this.hometownInfoSpec)
			{
				if( data.IsBaseballTeam == (int)SelectHometownSpecType.BaseballTeam)
				{
					spec.Add(data);
				}
			}
			return spec;

		}

		public List<HometownInfoSpec> GetHometownInfoSpecList_OriginalPlayer()
		{
			List<HometownInfoSpec> spec = new List<HometownInfoSpec>();
			foreach (var data in this.hometownInfoSpec)
			{
				if( data.IsOriginalPlayer == (int)SelectHometownSpecType.OriginalPlayer)
				{
					spec.Add(data);
				}
			}
			return spec;

		}


		/// <summary>
		/// Turns the flat frame and background lists into lookup tables. A spec with Category ALL
		/// goes into both the player and the manager tables. Frames are grouped by PlayerType, each
		/// group holding one Common frame and a per-TeamNo table. A later row with the same key
		/// overwrites an earlier one. The card getters below index these tables without checks, so
		/// this must run first.
		/// </summary>
		private void SetUpPlayerCardSpecTable()
		{
		    foreach (var fspec in this.playerCardFrameSpec) {
		        if (fspec.Category == (int)Define.Player.CategoryType.ALL
		            || fspec.Category == (int)Define.Player.CategoryType.PLAYER) {
		            // プレイヤーカードの通常フレーム
		            if (!this.playerCardFrameSpecCategoryTable.ContainsKey(fspec.PlayerType)) {
		                // Each PlayerType group is created the first time that type appears, so
		                // later frames of the same type join it.
		                this.playerCardFrameSpecCategoryTable[fspec.PlayerType] = new PlayerCardFrameTeamTable();
		            }
		            if (fspec.TeamNo == (int)Define.Player.TeamNo.COMMON) {
		                this.playerCardFrameSpecCategoryTable[fspec.PlayerType].Common = fspec;
		            }
		            else {
		                this.playerCardFrameSpecCategoryTable[fspec.PlayerType].TeamTable[(Define.Player.TeamNo)fspec.TeamNo] = fspec;
		            }
		        }
		        if (fspec.Category == (int)Define.Player.CategoryType.ALL
		            || fspec.Category == (int)Define.Player.CategoryType.MANAGER) {
		            // 監督カードの通常フレーム
		            if (!this.managerCardFrameSpecCategoryTable.ContainsKey(fspec.PlayerType)) {
		                this.managerCardFrameSpecCategoryTable[fspec.PlayerType] = new PlayerCardFrameTeamTable();
		            }
		            if (fspec.TeamNo == (int)Define.Player.TeamNo.COMMON) {
		                this.managerCardFrameSpecCategoryTable[fspec.PlayerType].Common = fspec;
		            }
		            else {
		                this.managerCardFrameSpecCategoryTable[fspec.PlayerType].TeamTable[(Define.Player.TeamNo)fspec.TeamNo] = fspec;
		            }
		        }
		    }
		    foreach (var bspec in this.playerCardBackgroundSpec) {
		        if (bspec.Category == (int)Define.Player.CategoryType.ALL
		            || bspec.Category == (int)Define.Player.CategoryType.PLAYER) {
		            // Backgrounds are keyed only by Rarity, with no team variation.
		            this.playerCardBackgroundSpecTable[bspec.Rarity] = bspec;
		        }
		        if (bspec.Category == (int)Define.Player.CategoryType.ALL
		            || bspec.Category == (int)Define.Player.CategoryType.MANAGER) {
		            this.managerCardBackgroundSpecTable[bspec.Rarity] = bspec;
		        }
		    }
		}

		public PlayerCardFrameSpec GetPlayerCardFrameSpec(PlayerInfo info)
		{
		    if (info.IsOriginal()) {
		        // Original players always get the Common frame of the ORIGINAL_PLAYER group,
		        // whatever their team.
		        return this.playerCardFrameSpecCategoryTable[(int)Define.CommonDefine.PlayerType.ORIGINAL_PLAYER].Common;
		    }

		    var spec = PlayerInfoExtends.GetPlayerSpec(info);
		    // 選手種別に応じた枠の種別を選択
		    Define.CommonDefine.PlayerType frameType;
		    // TOKEN and SPECIAL map to frame types of the same name; every other player type uses
		    // the UNIQUE frames.
		    switch (spec.Type) {
		    case Define.Player.PlayerType.TOKEN:
		        frameType = Define.CommonDefine.PlayerType.TOKEN;
		        break;
		    case Define.Player.PlayerType.SPECIAL:
		        frameType = Define.CommonDefine.PlayerType.SPECIAL;
		        break;
		    default:
		        frameType = Define.CommonDefine.PlayerType.UNIQUE;
		        break;
		    }
			var table = this.playerCardFrameSpecCategoryTable[(int)frameType];

			// チームごとのカードが存在してかつ所属する球団チームの枠があったらそちらを選択
			PlayerCardFrameSpec teamframe;
			// A frame for the player's team takes precedence; otherwise the group's Common frame
			// is used, which is null when no COMMON row was loaded.
			if (table.TeamTable.Count > 0 && table.TeamTable.TryGetValue((TeamNo)info.team, out teamframe)) {
				return teamframe;
			}
			return table.Common;
		}

		public PlayerCardBackgroundSpec GetPlayerCardBackgroundSpec(PlayerInfo info)
		{
            if (info.IsOriginal()) {
                // Originals use the Original rarity row instead of their own rare value.
                return this.playerCardBackgroundSpecTable[(int)Define.Player.Rarity.Original];
            }

			return this.playerCardBackgroundSpecTable[info.rare];
		}

		/// <summary>
		/// 監督カードの枠取得
		/// </summary>
		public PlayerCardFrameSpec GetManagerCardFrameSpec(ManagerCardInfo info)
		{
			var spec = GetManagerSpec(info.planLineId);
			// Original managers borrow the TOKEN frame group and every other manager uses UNIQUE.
			// The team key comes from the manager spec's TeamNumber, not from the card info.
			var type = spec.ManagerType == (int)Define.CommonDefine.ManagerType.ORIGINAL_MANAGER ? Define.CommonDefine.PlayerType.TOKEN : Define.CommonDefine.PlayerType.UNIQUE;
			var table = this.managerCardFrameSpecCategoryTable[(int)type];

			// チームごとのカードが存在してかつ所属する球団チームの枠があったらそちらを選択
			PlayerCardFrameSpec teamframe;
			if (table.TeamTable.Count > 0 && table.TeamTable.TryGetValue(spec.TeamNumber, out teamframe)) {
				return teamframe;
			}
			return table.Common;
		}
		/// <summary>
		/// 監督カードの背景取得
		/// </summary>
		public PlayerCardBackgroundSpec GetManagerCardBackgroundSpec(ManagerCardInfo info)
		{
			// The manager background is chosen by the card's rarity alone.
			return this.managerCardBackgroundSpecTable[info.rarity];
		}
        

        /// <summary>
        /// 除外対象の端末モデルに含まれるか
        /// </summary>
        public bool ContainsInExclusionModels(string modelName)
        {
            if (this.exclusionModelSpec == null) return false;

            // string.Equals makes this an exact, case-sensitive match; a null spec list means no
            // model is excluded.
            return this.exclusionModelSpec.Find(item => item.ModelName.Equals(modelName)) != null;
        }

        /// <summary>
        /// アトラス読み込み対象の端末に含まれるか
        /// </summary>
        public bool ContainsInAtlasLoadedModels(string modelName)
        {
            if (this.atlasLoadedDevicesSpec == null) return false;

            // Same exact match as the exclusion check, against the DeviceName column.
            return this.atlasLoadedDevicesSpec.Find(item => item.DeviceName.Equals(modelName)) != null;
        }

        /// <summary>
        /// アトラスを端末言語に切り替える設定
        /// </summary>
        public Zentenix.Define.AtlasLoadedSetting.Settingtype GetAtlasLoadedSettingType()
        {
            if (this.atlasLoadedSettingSpec != null && this.atlasLoadedSettingSpec.Count > 0)
            {
                // Only the first row's Settingandroid column is read; no rows at all gives
                // disable.
                return (Zentenix.Define.AtlasLoadedSetting.Settingtype)this.atlasLoadedSettingSpec[0].Settingandroid;
            }

            return Zentenix.Define.AtlasLoadedSetting.Settingtype.disable;
        }

        /// <summary>
        /// プラチナ会員残り時間算出
        /// </summary>
        public TimeSpan? PlatinumRemainingTime()
        {
            // Null means no platinum membership or no end time to measure against.
            if (this.userInfo.isPlatinum != 1 ||
                string.IsNullOrEmpty(this.userInfo.platinumEndAt)) return null;

            var now = RealServerTime.GetCurrentRealTime();
            // DateTime.Parse follows the current culture and throws FormatException on a string it
            // cannot read.
            var end = System.DateTime.Parse(this.userInfo.platinumEndAt);

            // The result turns negative once the end time has passed; e.g. an end ten minutes
            // after now gives a positive ten-minute span.
            return end.Subtract(now);
        }

        /// <summary>
        /// 指定のイベントに基づいたメッセージリスト群を取得する
        /// </summary>
        public System.Collections.Generic.Dictionary<MessageType, BeginnersLeagueEventSpecList> GetBeginnersLeagueEventSpecList(Define.CommonDefine.BeginnersLeagueEventType eventType)
        {
            // The outer table for one event type maps each message type to its message list; an
            // unknown event returns null.
            if (this.beginnerLeagueEventSpecListDic.ContainsKey(eventType)) {
                return this.beginnerLeagueEventSpecListDic[eventType];
            }
            return null;
        }

        /// <summary>
        /// 指定のイベントと指定のメッセージタイプに基づいたメッセージリストを取得する
        /// </summary>
        public System.Collections.Generic.List<BeginnersLeagueEventSpec> GetBeginnersLeagueEventSpecList(Define.CommonDefine.BeginnersLeagueEventType eventType, MessageType messageType)
        {
            var specDic = GetBeginnersLeagueEventSpecList(eventType);

            // Builds on the overload above: a null outer table or a missing message type both give
            // null.
            if (specDic != null && specDic.ContainsKey(messageType)) {
                return specDic[messageType].list;
            }
            return null;
        }

        /// <summary>
        /// 指定のイベントと指定のメッセージタイプと指定のメッセージナンバーに基づいたメッセージを取得する
        /// </summary>
        public BeginnersLeagueEventSpec GetBeginnersLeagueEventSpecList(Define.CommonDefine.BeginnersLeagueEventType eventType, MessageType messageType, int messageNo)
        {
            var specList = GetBeginnersLeagueEventSpecList(eventType, messageType);

            // Count > messageNo keeps the index inside the list, so a message number past the end
            // returns null instead of throwing.
            if (specList != null && specList.Count > messageNo) {
                return specList[messageNo];
            }
            return null;
        }

        /// <summary>
        /// 指定のイベントの内容を取得する
        /// </summary>
        public BeginnersLeagueEventSetSpec GetBeginnersLeagueEventSetSpec(Define.CommonDefine.BeginnersLeagueQuestType questType)
        {
            if (this.beginnerLeagueEventSetSpecDic.ContainsKey(questType)) {
                return this.beginnerLeagueEventSetSpecDic[questType];
            }
            return null;
        }

        /// <summary>
        /// 指定の画像マスタを取得する
        /// </summary>
        public BeginnersLeagueEventImageSpec GetBeginnersLeagueEventImageSpec(int imageId)
        {
            // An unknown image id returns null; the dictionary getter below hands out the whole
            // table by reference.
            if (this.beginnerLeagueEventImageSpecDic.ContainsKey(imageId)) {
                return this.beginnerLeagueEventImageSpecDic[imageId];
            }
            return null;
        }

        /// <summary>
        /// イベントで利用する画像情報を取得する
        /// </summary>
        public Dictionary<int, BeginnersLeagueEventImageSpec> GetBeginnersLeagueEventImageSpecDictionary()
        {
            return this.beginnerLeagueEventImageSpecDic;
        }

        /// <summary>
        /// 覚醒のパッシブ補正情報のリストを取得する
        /// </summary>
        public List<PotentialInfoSpec> GetPotentialInfoSpecList()
        {
            return this.potentialInfoSpec;
        }

        /// <summary>
        /// 指定した覚醒id・覚醒レベルのパッシブ補正情報を取得する
        /// </summary>
        public PotentialInfoSpec GetPotentialInfoSpec(int id, int level)
        {
            PotentialInfoSpec spec;
            // The table takes two keys, awakening id and level, and null is returned when that
            // pair has no row.
            if (this.potentialInfoSpecDic.TryGetValue(id, level, out spec) == false) {
                return null;
            }
            return spec;
        }

        /// <summary>
        /// 指定した覚醒レベル情報を取得する
        /// </summary>
        public int GetPotentialLevel(PlayerInfo info, PlayerSpec spec = null)
        {
            // The spec is fetched from the card id only when the caller supplies none and the card
            // id is nonzero.
            if(spec == null && info.cardId != 0) {
                spec = GetPlayerSpec(info.cardId);
            }

            // オリジナルはレアリティの概念がない
            if(info.IsOriginal()) {
                // Original players store their awakening level directly, so neither rarity nor
                // spec is consulted.
                return info.potentialLv;
            }else {
                if(spec == null) {
                    // A non-original player whose spec cannot be found is treated as level 0.
                    return 0;
                }
                // 御所車の場合のみレアリティではなく重複数を使う
                int target = spec.Type == Define.Player.PlayerType.GOSHOGURUMA ? info.orverlapCount : info.rare;
                // 覚醒レベルを取得
                return GetPotentialLevel(spec.Type, target);
            }
        }

	}
}
