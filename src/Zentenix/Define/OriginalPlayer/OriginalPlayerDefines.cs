/*
 * Holds lookup tables and list builders for creating a custom player. Form and dominant-arm ids
 * map to text ids, which TextManager turns into display strings, and numeric ranges become
 * DrumrollElementInfo lists of a value plus its label for scroll pickers. A dominant-arm id
 * encodes a pitcher side and a batter side together: GetDominantArmByType splits an id into one
 * side, and GetDominantArmSetById joins two sides back into an id. GetScoutOpinion builds a
 * profile text from two comment records fetched through ApplicationModel. All members are static,
 * and the only state they share is the static tables.
 */
using Zentenix.ProtocolService.Param;
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix.Define.OriginalPlayer
{
	/// <summary>
	/// オンリーワン選手定義
	/// </summary>
	public class OriginalPlayerDefines
	{
		/// <summary>
		/// 打撃フォーム
		/// </summary>
		public enum BattingFormID
		{
			/// <summary>
			/// スクエアスタンス
			/// </summary>
			SQUARE = 1,
			/// <summary>
			/// オープンスタンス
			/// </summary>
			OPEN = 2,
			/// <summary>
			/// クローズドスタンス
			/// </summary>
			CLOSED = 3,
			/// <summary>
			/// スタンダートスタンス
			/// </summary>
			STANDARD = 4,
		}

		/// <summary>
		/// 投球フォーム
		/// </summary>
		public enum PitchingFormID
		{
			/// <summary>
			/// オーバースロー
			/// </summary>
			OVER = 1,
			/// <summary>
			/// スリー・クォーター
			/// </summary>
			THREE_QUARTER = 2,
			/// <summary>
			/// サイドスロー
			/// </summary>
			SIDESLOW = 3,
			/// <summary>
			/// アンダースロー
			/// </summary>
			UNDERSLOW = 4,
		}

		/// <summary>
		/// Maps a batting form id to a text id. The keys are the BattingFormID values, so looking
		/// up any other id throws KeyNotFoundException.
		/// </summary>
		private static Dictionary<int, string> BattingFormIDList = new Dictionary<int, string> {
			{ (int)BattingFormID.SQUARE, TextId.COMM_BATTING_FORM_SQUARE_STANCE },
			{ (int)BattingFormID.OPEN, TextId.COMM_BATTING_FORM_OPEN_STANCE },
			{ (int)BattingFormID.CLOSED, TextId.COMM_BATTING_FORM_CLOSED_STANCE },
			{ (int)BattingFormID.STANDARD, TextId.COMM_BATTING_FORM_STANDARD_STANCE }
		};
		/// <summary>
		/// Maps a pitching form id to a text id in the same way, keyed by the PitchingFormID
		/// values.
		/// </summary>
		private static Dictionary<int, string> PitchingFormIDList = new Dictionary<int, string> {
			{ (int)PitchingFormID.OVER, TextId.COMM_PITCHING_FORM_OVERHAND_THROW },
			{ (int)PitchingFormID.THREE_QUARTER, TextId.COMM_PITCHING_FORM_THREE_QUARTER },
			{ (int)PitchingFormID.SIDESLOW, TextId.COMM_PITCHING_FORM_SIDE_THROW },
			{ (int)PitchingFormID.UNDERSLOW, TextId.COMM_PITCHING_FORM_UNDER_THROW }
		};

		/// <summary>
		/// 利き腕
		/// </summary>
		private static readonly Dictionary<int, string> DominantArmIDList = new Dictionary<int, string> {
			{ 1, TextId.COMM_DOMINANT_BOTH_RR },
			{ 2, TextId.COMM_DOMINANT_BOTH_RS },
			{ 3, TextId.COMM_DOMINANT_BOTH_RL },
			{ 4, TextId.COMM_DOMINANT_BOTH_LR },
			{ 5, TextId.COMM_DOMINANT_BOTH_LS },
			{ 6, TextId.COMM_DOMINANT_BOTH_LL }
		};

		/// <summary>
		/// Splits a dominant-arm id into one side. For a pitcher the row decides: 1–3 give RIGHT,
		/// 4–6 give LEFT and 7–9 give BOTH. For a batter the column decides: 1, 4 and 7 give RIGHT,
		/// 3, 6 and 9 give LEFT, and 2, 5 and 8 give BOTH. For example, id 5 gives LEFT for a
		/// pitcher and BOTH for a batter. Any other type or id falls through to RIGHT.
		/// </summary>
		public static int GetDominantArmByType(int id, int type)
		{
			if (type == PlayerType.PITCHER)
			{
				switch (id)
				{
					case 1:
					case 2:
					case 3:
						return (int)Player.RightAndLeft.RIGHT;
					case 4:
					case 5:
					case 6:
						return (int)Player.RightAndLeft.LEFT;
					case 7:
					case 8:
					case 9:
						return (int)Player.RightAndLeft.BOTH;
				}
			}
			else if (type == PlayerType.BATTER)
			{
				switch (id)
				{
					case 1:
					case 4:
					case 7:
						return (int)Player.RightAndLeft.RIGHT;
					case 3:
					case 6:
					case 9:
						return (int)Player.RightAndLeft.LEFT;
					case 2:
					case 5:
					case 8:
						return (int)Player.RightAndLeft.BOTH;
				}
			}

			return (int)Player.RightAndLeft.RIGHT;
		}

		/// <summary>
		/// Reverses GetDominantArmByType for ids 1–6. The table is rebuilt on every call and is
		/// keyed by pitcher side, then batter side. For example, a LEFT pitcher with a BOTH batter
		/// gives 5. A pair that is not in the table, such as a BOTH pitcher, returns the RIGHT enum
		/// value instead of an id.
		/// </summary>
		public static int GetDominantArmSetById(int pitcherType, int batterType)
		{
			var multipleDict = new MultipleDictionary<int, int, int>();
			multipleDict[(int)Player.RightAndLeft.RIGHT, (int)Player.RightAndLeft.RIGHT] = 1;
			multipleDict[(int)Player.RightAndLeft.RIGHT, (int)Player.RightAndLeft.BOTH] = 2;
			multipleDict[(int)Player.RightAndLeft.RIGHT, (int)Player.RightAndLeft.LEFT] = 3;
			multipleDict[(int)Player.RightAndLeft.LEFT, (int)Player.RightAndLeft.RIGHT] = 4;
			multipleDict[(int)Player.RightAndLeft.LEFT, (int)Player.RightAndLeft.BOTH] = 5;
			multipleDict[(int)Player.RightAndLeft.LEFT, (int)Player.RightAndLeft.LEFT] = 6;

			int id;
			if (multipleDict.TryGetValue(pitcherType, batterType, out id))
			{
				return id;
			}

			return (int)Player.RightAndLeft.RIGHT;
		}

		public static string GetDominantArmStringById(int id)
		{
			// An id outside 1–6 throws KeyNotFoundException from the dictionary indexer.
			return MonoBehaviourSingleton<TextManager>.Instance.GetText(DominantArmIDList[id]);
		}

		public static string GetPitchingBattingFormStringById(int playerType, int id)
		{
			// Any player type other than BATTER selects the pitching table.
			var dict = (playerType == (int)PlayerType.BATTER) ? BattingFormIDList : PitchingFormIDList;
			return MonoBehaviourSingleton<TextManager>.Instance.GetText(dict[id]);
		}

		/// <summary>
		/// 身長一覧を取得
		/// </summary>
		public static List<DrumrollElementInfo> GetHeightList()
		{
			var start = 165;
			var stop = 200;
			var step = 5;

			var heightList = new List<DrumrollElementInfo>();
			// Counts through the inclusive range in steps of 5 (165, 170, … 200), giving eight
			// entries whose value and label are the same number.
			for (int height = start; height <= stop; height += step)
			{
				heightList.Add(new DrumrollElementInfo(height, height.ToString()));
			}

			return heightList;
		}

		/// <summary>
		/// 背番号一覧を取得
		/// </summary>
		public static List<DrumrollElementInfo> GetBackNumberList()
		{
			var start = 1;
			var stop = 99;

			var backNumList = new List<DrumrollElementInfo>();
			// Counts 1 through 99 inclusive, giving 99 entries.
			for (int no = start; no <= stop; no++)
			{
				backNumList.Add(new DrumrollElementInfo(no, no.ToString()));
			}

			return backNumList;
		}

		/// <summary>
		/// その他項目利き腕リストを取得
		/// </summary>
		public static List<DrumrollElementInfo> GetDominantArmList()
		{
			var dominantArmList = new List<DrumrollElementInfo>();
			// Each entry keeps the dictionary key as its value, so a selection can be passed back
			// to GetDominantArmByType or GetDominantArmStringById.
			foreach (var kv in DominantArmIDList)
			{
				dominantArmList.Add(new DrumrollElementInfo(kv.Key, MonoBehaviourSingleton<TextManager>.Instance.GetText(kv.Value)));
			}

			return dominantArmList;
		}

		/// <summary>
		/// 投球・打撃フォームリストを取得
		/// </summary>
		public static List<DrumrollElementInfo> GetPitchingBattingFormList(int playerType)
		{
			// Chooses the table by the same rule as GetPitchingBattingFormStringById, so every key
			// listed here is valid input to it.
			var dict = (playerType == (int)PlayerType.BATTER) ? BattingFormIDList : PitchingFormIDList;

			var formList = new List<DrumrollElementInfo>();
			foreach (var kv in dict)
			{
				formList.Add(new DrumrollElementInfo(kv.Key, MonoBehaviourSingleton<TextManager>.Instance.GetText(kv.Value)));
			}

			return formList;
		}

		/// <summary>
		/// カレンダーリストを取得
		/// </summary>
		public static List<DrumrollElementInfo> GetMonthList()
		{
			var start = 1;
			var stop = 12;

			var monthList = new List<DrumrollElementInfo>();
			for (int month = start; month <= stop; month++)
			{
				monthList.Add(new DrumrollElementInfo(month, month.ToString()));
			}

			return monthList;
		}

		public static List<DrumrollElementInfo> GetDaysInMonthList(int year = 0, int month = 0)
		{
			var start = 1;

			// 初期値
			var stop = 31;
			// Unless both year and month are positive, the list has 31 days. With both given,
			// DateTime.DaysInMonth supplies the real length, for example 29 for February of a leap
			// year, and it throws for a month above 12.
			if (year > 0 && month > 0)
			{
				stop = DateTime.DaysInMonth(year, month);
			}

			var dayInMonthList = new List<DrumrollElementInfo>();
			for (int day = start; day <= stop; day++)
			{
				dayInMonthList.Add(new DrumrollElementInfo(day, day.ToString()));
			}

			return dayInMonthList;
		}

		/// <summary>
		/// Builds one entry per enum value, in Enum.GetValues order, with the label produced by the
		/// supplied function. The cast to int unboxes the value, so T must be an enum whose
		/// underlying type is int.
		/// </summary>
		public static List<DrumrollElementInfo> GetDrumRollListFromEnum<T>(Func<T, string> action) where T : IConvertible
		{
			var list = new List<DrumrollElementInfo>();

			foreach (T type in Enum.GetValues(typeof(T)))
			{
				var text = action.Call(type);
				list.Add(new DrumrollElementInfo((int)Convert.ChangeType(type, typeof(T)), text));
			}

			return list;
		}

		/// <summary>
		/// 海外移籍スカウトコメントを取得
		/// </summary>
		/// <param name="playerInfo">対象プレイヤ情報</param>
		/// <param name="multiline">複数行にするフラグ</param>
		public static string GetScoutOpinion(OriginalPlayerInfo playerInfo, bool multiline = false)
		{
			var message = string.Empty;

			// The text is the growth-type comment, then a newline only when multiline is set and
			// that comment is non-empty, then the gift comment. Either record may be missing, and
			// when both are missing the result is an empty string.
			var growthTypeComment = ApplicationModel.Instance.GetOriginalPlayerGrowthTypeComment(playerInfo.growthTypeCommentId);
			if (growthTypeComment != null)
			{
				message = growthTypeComment.Comment;
			}

			if (!string.IsNullOrEmpty(message))
			{
				message += multiline ? "\n" : string.Empty;
			}

			var giftComment = ApplicationModel.Instance.GetOriginalPlayerGiftComment(playerInfo.giftCommentId);
			if (giftComment != null)
			{
				message += giftComment.Comment;
			}

			return message;
		}
	}	
}
