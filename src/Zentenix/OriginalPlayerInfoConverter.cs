/*
 * Turns a custom player record into the two shapes the game reads: PlayerInfo for ability values,
 * and PlayerSpec for profile, card images and cost. It also adds a reflection-based Clone. Both
 * converters derive the player type from the main position, read the first ten pitch entries by
 * index, and fill fields the record lacks with fixed defaults. ConvertToPlayerSpec also calls
 * OriginalPlayerDefines.GetScoutOpinion for the profile text and ApplicationModel for the big
 * image position.
 */
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using Zentenix.Define.Original;
using Zentenix.Define.OriginalPlayer;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	//	オンリーワン選手生成のインポート
	public static class OriginalPlayerInfoConverter
	{

		/// <summary>
		/// オンリーワン選手情報からプレイヤ情報への変換
		/// </summary>
		/// <param name="info">オンリーワン選手情報</param>
		/// <returns>プレイヤ情報</returns>
		public static PlayerInfo ConvertToPlayerInfo(OriginalPlayerInfo info)
		{
			// Pitcher and fielder slots copy parameter fields one to one, and emotionalStrength
			// feeds both pitcher_param5 and fielder_param5. parameter.pitchesVarieties needs at
			// least ten entries, or indexing throws. pitcher_param16 is the pitch whose six
			// components sum highest. OrderByDescending is stable, so on a tie the lowest index
			// wins; for example, equal totals at slots 2 and 5 pick slot 2. Result lists start
			// empty, and the current condition list holds nine 1s.
			var playerInfo = new PlayerInfo()
			{
				originalPlayerId = info.originalPlayerId,               //	オンリーワン選手：ID
				type = Define.OriginalPlayer.PlayerType.GetTypeByPosition(info.mainPosition),
				mainPositionId = info.mainPosition,                     //	オンリーワン選手：メインポジションID

				// 投球能力
				pitcher_param1 = info.parameter.ballSpeed,              //	球速
				pitcher_param2 = info.parameter.ballPower,              //	球威
				pitcher_param3 = info.parameter.ballControl,            //	コントロール
				pitcher_param4 = info.parameter.physicalStrength,       //	スタミナ
				pitcher_param5 = info.parameter.emotionalStrength,      //	精神力
				pitcher_param6 = info.parameter.pitchesVarieties[0],    //	ストレート
				pitcher_param7 = info.parameter.pitchesVarieties[1],    //	シュート
				pitcher_param8 = info.parameter.pitchesVarieties[2],    //	スライダー
				pitcher_param9 = info.parameter.pitchesVarieties[3],    //	フォークボール
				pitcher_param10 = info.parameter.pitchesVarieties[4],   //	ナックルボール
				pitcher_param11 = info.parameter.pitchesVarieties[5],   //	シンカー
				pitcher_param12 = info.parameter.pitchesVarieties[6],   //	カットボール
				pitcher_param13 = info.parameter.pitchesVarieties[7],   //	パーム
				pitcher_param14 = info.parameter.pitchesVarieties[8],   //	カーブ
				pitcher_param15 = info.parameter.pitchesVarieties[9],   //	スクリュー

				pitcher_param16 = new List<PlayerParam>{
																	info.parameter.pitchesVarieties[0],
																	info.parameter.pitchesVarieties[1],
																	info.parameter.pitchesVarieties[2],
																	info.parameter.pitchesVarieties[3],
																	info.parameter.pitchesVarieties[4],
																	info.parameter.pitchesVarieties[5],
																	info.parameter.pitchesVarieties[6],
																	info.parameter.pitchesVarieties[7],
																	info.parameter.pitchesVarieties[8],
																	info.parameter.pitchesVarieties[9]
				}.OrderByDescending(p => p.paramBase + p.paramSkill + p.paramStudyAbroad + p.paramEventValue + p.paramOther + p.paramGameEventPower).First(),
																				//	ましな球種

				pitcher_breaking_ball_type_list = info.pitchesVarieties,        //	球種リスト

				// 野手能力
				fielder_param1 = info.parameter.battingEye,             //	選球眼
				fielder_param2 = info.parameter.rightHit,               //	右打力
				fielder_param3 = info.parameter.leftHit,                //	左打力
				fielder_param4 = info.parameter.longHit,                //	長打力
				fielder_param5 = info.parameter.emotionalStrength,      //	精神力
				fielder_param6 = info.parameter.bunt,                   //	バント力
				fielder_param7 = info.parameter.runnung,                //	走力
				fielder_param8 = info.parameter.runTechnology,          //	走塁技術
				fielder_param9 = info.parameter.catching,               //	捕球力
				fielder_param10 = info.parameter.pitching,              //	送球力
				fielder_param11 = info.parameter.shoulder,              //	肩力
				fielder_param12 = info.parameter.catcherLead,           //	キャッチャーリード

				reactionLevel = info.parameter.reactionVelocity,        //	反応速度

				battingOrderAptitude = new BattingOrderAptitude         //	打順適正レベル
				{
					top = info.parameter.battingOrderProper.top,          // 1.5番
					cleanup = info.parameter.battingOrderProper.cleanup,      // クリーンナップ
					bottom = info.parameter.battingOrderProper.bottom,      // 下位
				},

				pitcherAptitude = new PitcherAptitude                   //	ピッチャー適性
				{
					forerunner = info.parameter.pitcherProper.forerunner,       //	先発
					setupper = info.parameter.pitcherProper.setupper,         //	セットアッパー
					relay = info.parameter.pitcherProper.relay,           //	中継ぎ
					prevention = info.parameter.pitcherProper.prevention,       //	抑え
				},

				resultList = new List<double>(),                //	前試合の能力値
				latestResultList = new List<double>(),      //	連続試行（10試合）の能力値
				originalConditions = new List<int>(),       //	オンリーワン選手の特性
				currentConditions = new List<int> { 1, 1, 1, 1, 1, 1, 1, 1, 1 },         //	試合中の特性
				skillList = new List<int>(),				// スキル
				rare = 8,									// rare
			};

			return playerInfo;
		}

		/// <summary>
		/// オンリーワン選手情報からプレイヤ情報への変換
		/// </summary>
		/// <param name="info">オンリーワン選手情報</param>
		/// <returns>プレイヤ情報</returns>
		public static PlayerSpec ConvertToPlayerSpec(OriginalPlayerInfo info)
		{
			var spec = new PlayerSpec();

			spec.CardId		 = 0;	// オンリーワンはカードIDなし
			spec.LastName    = info.familyName;
			spec.FirstName   = info.firstName;
			spec.LastNameKana = info.familyNameKana;
			spec.FirstNameKana = info.firstNameKana;
			spec.BackName    = info.uniformName;
			spec.JerseyNumber = info.uniformNo.ToString();

			// 背番号が1桁の場合は全角に変更する.
			spec.JerseyNumber = info.uniformNo < 10 ? StringConversion.ConvertToEmNum(info.uniformNo.ToString()) : info.uniformNo.ToString();

			spec.BirthYear   = info.birthYear;
			spec.BirthMonth  = info.birthMonth;
			spec.BirthDay    = info.birthDay;
			spec.Hometown	 = info.hometown;
			spec.BodyHeight  = info.height;
			spec.ThrowsType  = (RightAndLeft)info.thowingType;
			spec.StrikesType = (RightAndLeft)info.battingType;
			spec.MainPosition = (MainPositionType)info.mainPosition;
			spec.PitchingForm1     = OriginalDefines.GetPitchingFromType((PitchingFormId)info.pitchingForm);
			spec.PitchingForm2     = OriginalDefines.GetPitchingFromType((PitchingFormId)info.pitchingForm);
			spec.BattingForm = OriginalDefines.GetBattingFromType((BattingFromId)info.battingForm);
			// The ten pitch slots read info.pitchesVarieties[0] through [9], so that list needs at
			// least ten entries.
			spec.PitchesVariety1 = (PitchesVarietyType)info.pitchesVarieties[0];
			spec.PitchesVariety2 = (PitchesVarietyType)info.pitchesVarieties[1];
			spec.PitchesVariety3 = (PitchesVarietyType)info.pitchesVarieties[2];
			spec.PitchesVariety4 = (PitchesVarietyType)info.pitchesVarieties[3];
			spec.PitchesVariety5 = (PitchesVarietyType)info.pitchesVarieties[4];
			spec.PitchesVariety6 = (PitchesVarietyType)info.pitchesVarieties[5];
			spec.PitchesVariety7 = (PitchesVarietyType)info.pitchesVarieties[6];
			spec.PitchesVariety8 = (PitchesVarietyType)info.pitchesVarieties[7];
			spec.PitchesVariety9 = (PitchesVarietyType)info.pitchesVarieties[8];
			spec.PitchesVariety10 = (PitchesVarietyType)info.pitchesVarieties[9];

			// コストは選手情報から持ってくる
			int cost = info.cost;
			// A cost of zero falls back to 6.
			if (cost == 0)
			{
				cost = 6;
			}

			spec.Cost = cost;

			spec.TeamNumber = (TeamNo)info.teamNumber;
			// The three image names differ only in size. The type is derived from the main
			// position again, as in ConvertToPlayerInfo.
			spec.BigCard    = CardImageHelper.GetOriginalPlayerImageName(info.cardImageId, Define.OriginalPlayer.PlayerType.GetTypeByPosition(info.mainPosition), info.thowingType, info.battingType, CardImageHelper.ImageSizeType.BIG);
			spec.MiddleCard = CardImageHelper.GetOriginalPlayerImageName(info.cardImageId, Define.OriginalPlayer.PlayerType.GetTypeByPosition(info.mainPosition), info.thowingType, info.battingType, CardImageHelper.ImageSizeType.MIDDLE);
			spec.MiniCard   = CardImageHelper.GetOriginalPlayerImageName(info.cardImageId, Define.OriginalPlayer.PlayerType.GetTypeByPosition(info.mainPosition), info.thowingType, info.battingType, CardImageHelper.ImageSizeType.SMALL);
			// Uses the single-line form of the scout opinion, with no newline between the two
			// comments.
			spec.Profile	= OriginalPlayerDefines.GetScoutOpinion(info);
			// This must come after the BigCard assignment, because the position is looked up by
			// that image name.
			spec.BigImagePosition = ApplicationModel.Instance.GetOriginalPlayerImagePosition(spec.BigCard);

			return spec;
		}

		/// <summary>
		/// クローン
		/// </summary>
		/// <param name="info">コピー元</param>
		/// <returns>クローン</returns>
		public static OriginalPlayerInfo Clone(this OriginalPlayerInfo info)
		{
			// Copies each public field from info into a fresh object through reflection.
			// Reference-type fields are shared, not duplicated, so a list such as pitchesVarieties
			// is the same instance in both objects.
			var copyResult = new OriginalPlayerInfo();

			var fields = info.GetType().GetFields();
			foreach (var field in fields)
			{
				if (field.GetValue(copyResult) != field.GetValue(info))
				{
					field.SetValue(copyResult, field.GetValue(info));
				}
			}

			return copyResult;
		}
	}

}
