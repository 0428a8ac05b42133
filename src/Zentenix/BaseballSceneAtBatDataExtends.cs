/*
 * Maps an at-bat's pitch position, a cell of a 9 by 9 grid read as (x, y), to a coarse course enum
 * through fixed lookup tables. The position comes from precompiled or engine-held modified
 * coordinates when available, otherwise from the at-bat's raw PitchedCourseX and PitchedCourseY.
 * GetPitchingCourseFromBatter picks the right or left batter table from the batter's concrete
 * hitting side. GetPitchingCourse always reads the right batter table, and GetCatchingCourse reads
 * a separate catcher table. Any coordinate outside 0 to 8 after truncation to int yields the None
 * value.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public static class BaseballSceneAtBatDataExtends
	{
		/// <summary>
		/// Indexed [y, x] and blocked in threes. Rows 0 to 2 give values ending in H, rows 3 to 5
		/// values ending in M, and rows 6 to 8 values ending in L. Columns 0 to 2 give values
		/// starting with O, 3 to 5 with M, and 6 to 8 with I. For example, x = 7, y = 4 gives IM.
		/// </summary>
		static ConstBaseballScene.PitchingCourse[,] pitchingCourseR = new ConstBaseballScene.PitchingCourse[,] {
			// 右打者時　外角から内角に向かって投球位置を割当てる。
			{ ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH },
			{ ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH },
			{ ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH },
			{ ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM },
			{ ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM },
			{ ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM },
			{ ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL },
			{ ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL},
			{ ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL },
		};
		static ConstBaseballScene.PitchingCourse[,] pitchingCourseL = new ConstBaseballScene.PitchingCourse[,] {
			// 左打者時　内角から外角に向かって投球位置を割当てる。
			{ ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH },
			{ ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH },
			{ ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.IH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.MH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH, ConstBaseballScene.PitchingCourse.OH },
			{ ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM },
			{ ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM },
			{ ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.IM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.MM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM, ConstBaseballScene.PitchingCourse.OM },
			{ ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL },
			{ ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL},
			{ ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.IL, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.ML, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL, ConstBaseballScene.PitchingCourse.OL },
		};

		/// <summary>
		/// This catcher table does not depend on the batter. Columns 0 to 2 map to values starting
		/// with R, 3 to 5 to M, and 6 to 8 to L, with rows blocked H, M, L as in the pitching
		/// tables; x = 1, y = 8 gives RL.
		/// </summary>
		static ConstBaseballScene.CatchingCourse[,] catchingCourse = new ConstBaseballScene.CatchingCourse[,] {
			{ ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.LH, ConstBaseballScene.CatchingCourse.LH, ConstBaseballScene.CatchingCourse.LH },
			{ ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.LH, ConstBaseballScene.CatchingCourse.LH, ConstBaseballScene.CatchingCourse.LH },
			{ ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.RH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.MH, ConstBaseballScene.CatchingCourse.LH, ConstBaseballScene.CatchingCourse.LH, ConstBaseballScene.CatchingCourse.LH },
			{ ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.LM, ConstBaseballScene.CatchingCourse.LM, ConstBaseballScene.CatchingCourse.LM },
			{ ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.LM, ConstBaseballScene.CatchingCourse.LM, ConstBaseballScene.CatchingCourse.LM },
			{ ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.RM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.MM, ConstBaseballScene.CatchingCourse.LM, ConstBaseballScene.CatchingCourse.LM, ConstBaseballScene.CatchingCourse.LM },
			{ ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.LL, ConstBaseballScene.CatchingCourse.LL, ConstBaseballScene.CatchingCourse.LL },
			{ ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.LL, ConstBaseballScene.CatchingCourse.LL, ConstBaseballScene.CatchingCourse.LL },
			{ ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.RL, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.ML, ConstBaseballScene.CatchingCourse.LL, ConstBaseballScene.CatchingCourse.LL, ConstBaseballScene.CatchingCourse.LL },
		};

		/// <summary>
		/// 投球の際の投球コースを取得する。打者依存。
		/// </summary>
		/// <returns>The pitching course from batter.</returns>
		/// <param name="data">Data.</param>
		public static ConstBaseballScene.PitchingCourse GetPitchingCourseFromBatter(this BaseballSceneAtBatData data) {
			// Reads currentPrecompiledData from the engine's persistentData, so
			// BaseballPlaybackEngine.Instance must be set. A null currentPrecompiledData makes the
			// overload below fall back to the raw at-bat coordinates.
			return GetPitchingCourseFromBatter( data, BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData );
		}

		/// <summary>
		/// Takes precompiledData explicitly, so a caller can map a pitch with data other than the
		/// engine's current set; passing null uses the at-bat's PitchedCourseX and PitchedCourseY.
		/// </summary>
		public static ConstBaseballScene.PitchingCourse GetPitchingCourseFromBatter( this BaseballSceneAtBatData data, BaseballScenePrecompiledData precompiledData)
		{
			Vector2 pitchingCourse = Vector2.zero;
			// Precompiled modified coordinates take precedence over the raw pitched ones recorded
			// in the at-bat.
			if (precompiledData != null)
			{
				pitchingCourse = precompiledData.modifiedPitchingCourse;
			} else {
				pitchingCourse = new Vector2( data.PitchedCourseX, data.PitchedCourseY);
			}
			
			// The int casts truncate toward zero, so 8.9 maps to cell 8 and -0.5 maps to cell 0
			// and still passes, while 9.0 or -1.0 falls through to None.
			if( 0 <= (int)pitchingCourse.x && (int)pitchingCourse.x < 9 && 0 <= (int)pitchingCourse.y && (int)pitchingCourse.y < 9  )
			{
				// Only a resolved batter spec selects a table; when the proxy returns null, the
				// result is None even for an in-range cell.
				global::PlayerSpec batterSpec = BaseballPlayerSpecProxy.GetPlayerSpec( data.Batter.PersonalInfo );
				if( batterSpec != null )
				{
					// For a switch hitter this resolves against the current pitcher's throwing
					// hand, so the same batter can get different tables against different
					// pitchers.
					global::Zentenix.Define.Player.RightAndLeft concreteStrikesType = batterSpec.GetConcreteStrikesType ();
					// Only RIGHT uses pitchingCourseR; LEFT, and BOTH when it could not be
					// resolved, both use pitchingCourseL.
					if (concreteStrikesType == Define.Player.RightAndLeft.RIGHT) {
						return pitchingCourseR [(int)pitchingCourse.y, (int)pitchingCourse.x];
					} else {
						return pitchingCourseL [(int)pitchingCourse.y, (int)pitchingCourse.x];
					}
				}
			}
			// Reached for an out-of-range cell or an unresolved batter spec.
			return ConstBaseballScene.PitchingCourse.None;
		}

		/// <summary>
		/// Follows the same coordinate-to-table path without consulting the batter or a precompiled
		/// data object.
		/// </summary>
		public static ConstBaseballScene.PitchingCourse GetPitchingCourse( this BaseballSceneAtBatData data )
		{
			Vector2 pitchingCourse = Vector2.zero;
			// Unlike the methods above, the source here is the engine's
			// persistentData.ModifiedPitchingCourse whenever the engine exists. The at-bat's own
			// coordinates are used only when there is no engine.
			if( BaseballPlaybackEngine.Instance != null )
			{
				pitchingCourse = BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse;
			}else{
				pitchingCourse = new Vector2( data.PitchedCourseX, data.PitchedCourseY);
			}
			
			// Uses the same truncation and 0 to 8 range check as GetPitchingCourseFromBatter.
			if( 0 <= (int)pitchingCourse.x && (int)pitchingCourse.x < 9 && 0 <= (int)pitchingCourse.y && (int)pitchingCourse.y < 9  )
			{
				// No batter lookup happens here, and the cell is always read from the right batter
				// table, so x = 1, y = 1 gives OH for every batter.
				return pitchingCourseR [(int)pitchingCourse.y, (int)pitchingCourse.x];
			}
			return ConstBaseballScene.PitchingCourse.None;
		}
		
		
		/// <summary>
		/// キャッチャーの実質的な捕球位置を取得する。球審用。
		/// </summary>
		/// <returns>The catching course.</returns>
		/// <param name="data">Data.</param>
		public static ConstBaseballScene.CatchingCourse GetCatchingCourse( this BaseballSceneAtBatData data , BaseballScenePrecompiledData precompiledData)
		{
			Vector2 pitchingCourse = Vector2.zero;
			// The coordinate source matches GetPitchingCourseFromBatter: precompiled modified
			// coordinates when given, raw at-bat coordinates otherwise.
			if (precompiledData != null)
			{
				pitchingCourse = precompiledData.modifiedPitchingCourse;
			} else {
				pitchingCourse = new Vector2( data.PitchedCourseX, data.PitchedCourseY);
			}
			
			// Uses the same truncation and range rule as the pitching methods; out-of-range cells
			// return CatchingCourse.None.
			if( 0 <= (int)pitchingCourse.x && (int)pitchingCourse.x < 9 && 0 <= (int)pitchingCourse.y && (int)pitchingCourse.y < 9  )
			{
				// A given cell maps to one value for all batters, since this table ignores the
				// batting side.
				return catchingCourse [(int)pitchingCourse.y, (int)pitchingCourse.x];
			}
			return ConstBaseballScene.CatchingCourse.None;
		}
	}
}
