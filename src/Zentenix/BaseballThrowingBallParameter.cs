/*
 * Keeps a serialized list of throw entries and converts a matching entry into movement parameters
 * for a thrown ball. The lookups match entries by category id, by thrower and catcher positions,
 * or by distance band. The distance bands read their thresholds from the playback engine's
 * fielding parameters. Travel time is the distance divided by the entry's speed, converted from
 * km/h to per-second units. Each returned parameter holds a reference to the entry's bounds list,
 * so changes made through it reach the asset's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	public class BaseballThrowingBallParameter : ScriptableObject
	{
		[Serializable]
		public class Data
		{
			public int Id;

			public int throwCategoryId;

			public ConstBaseballCommon.PosId throwPlayerPosId;

			public ConstBaseballCommon.PosId catchPlayerPosId;

			public float forceHorizon;

			public float forceVertical;

			public bool physicalBased;

			public float kmPerHour;

			public List<float> bounds;

			/// <summary>
			/// New entries start with no positions, zero forces and speed, and an empty, non-null
			/// bounds list.
			/// </summary>
			public Data()
			{
				this.Id = 0;
				this.throwCategoryId = 0;
				this.throwPlayerPosId = ConstBaseballCommon.PosId.None;
				this.catchPlayerPosId = ConstBaseballCommon.PosId.None;
				this.forceHorizon = 0f;
				this.forceVertical = 0f;
				this.physicalBased = false;
				this.kmPerHour = 0f;
				this.bounds = new List<float>();
			}

			public BaseballAbstractBall.MovementParameter GetMovementParameter(float distance)
			{
				BaseballAbstractBall.MovementParameter movementParameter = new BaseballAbstractBall.MovementParameter();
				movementParameter.Id = this.Id;
				// Example: 108 km/h is 30 units per second, so a distance of 30 takes 1 second. At
				// 0 km/h, float division gives Infinity rather than throwing.
				movementParameter.totalSeconds = distance / (this.kmPerHour * 1000f / 3600f);
				movementParameter.bounds = this.bounds;
				return movementParameter;
			}

			public BaseballAbstractBall.DynamicMovementParameter GetDynamicMovementParameter()
			{
				BaseballAbstractBall.DynamicMovementParameter dynamicMovementParameter = new BaseballAbstractBall.DynamicMovementParameter();
				dynamicMovementParameter.Id = this.Id;
				// The horizontal force fills both x and z.
				dynamicMovementParameter.vec = new Vector3(this.forceHorizon, this.forceVertical, this.forceHorizon);
				return dynamicMovementParameter;
			}
		}

		/// <summary>
		/// List order matters: every single-result lookup returns the first entry that matches.
		/// </summary>
		public List<BaseballThrowingBallParameter.Data> throwingBallData = new List<BaseballThrowingBallParameter.Data>();

		public BaseballAbstractBall.MovementParameter GetMovementParameter(float distance)
		{
			// The entry is chosen by distance band, as GetData(float) does.
			BaseballThrowingBallParameter.Data data = this.GetData(distance);
			BaseballAbstractBall.MovementParameter result;
			if (data != null)
			{
				result = new BaseballAbstractBall.MovementParameter
				{
					Id = data.Id,
					totalSeconds = distance / (data.kmPerHour * 1000f / 3600f),
					bounds = data.bounds
				};
			}
			else
			{
				result = null;
			}
			return result;
		}

		public BaseballAbstractBall.MovementParameter GetMovementParameter(float distance, int categoryId)
		{
			BaseballThrowingBallParameter.Data data = (from obj in this.throwingBallData
			where obj.throwCategoryId == categoryId
			select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
			BaseballAbstractBall.MovementParameter result;
			if (data != null)
			{
				result = new BaseballAbstractBall.MovementParameter
				{
					Id = data.Id,
					totalSeconds = distance / (data.kmPerHour * 1000f / 3600f),
					bounds = data.bounds
				};
			}
			else
			{
				result = null;
			}
			return result;
		}

		public BaseballAbstractBall.MovementParameter GetMovementParameter(float distance, int categoryId, ConstBaseballCommon.PosId throwPlayerPosId, ConstBaseballCommon.PosId catchPlayerPosId)
		{
			// Picks one of all the matching entries at random, so repeated calls can return
			// different entries; e.g. 3 matches give an index from 0 to 2, because the upper bound
			// is exclusive.
			List<BaseballThrowingBallParameter.Data> list = this.throwingBallData.FindAll((BaseballThrowingBallParameter.Data obj) => obj.throwCategoryId == categoryId && obj.throwPlayerPosId == throwPlayerPosId && obj.catchPlayerPosId == catchPlayerPosId);
			BaseballAbstractBall.MovementParameter result;
			if (list.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, list.Count);
				result = new BaseballAbstractBall.MovementParameter
				{
					Id = list[index].Id,
					totalSeconds = distance / (list[index].kmPerHour * 1000f / 3600f),
					bounds = list[index].bounds
				};
			}
			else
			{
				result = null;
			}
			return result;
		}

		public BaseballAbstractBall.MovementParameter GetMovementParameter(float distance, ConstBaseballCommon.PosId throwPlayerPosId, ConstBaseballCommon.PosId catchPlayerPosId)
		{
			BaseballThrowingBallParameter.Data data = (from obj in this.throwingBallData
			where obj.throwPlayerPosId == throwPlayerPosId && obj.catchPlayerPosId == catchPlayerPosId
			select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
			BaseballAbstractBall.MovementParameter result;
			if (data != null)
			{
				result = new BaseballAbstractBall.MovementParameter
				{
					Id = data.Id,
					totalSeconds = distance / (data.kmPerHour * 1000f / 3600f),
					bounds = data.bounds
				};
			}
			else
			{
				// Falls back to the distance band when no entry has this thrower and catcher pair;
				// the result can still be null if that band has no entry.
				result = this.GetMovementParameter(distance);
			}
			return result;
		}

		public BaseballThrowingBallParameter.Data GetData(int categoryId, ConstBaseballCommon.PosId throwPlayerPosId, ConstBaseballCommon.PosId catchPlayerPosId)
		{
			return (from obj in this.throwingBallData
			where obj.throwCategoryId == categoryId && obj.throwPlayerPosId == throwPlayerPosId && obj.catchPlayerPosId == catchPlayerPosId
			select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
		}

		public BaseballThrowingBallParameter.Data GetData(int categoryId)
		{
			return (from obj in this.throwingBallData
			where obj.throwCategoryId == categoryId
			select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
		}

		/// <summary>
		/// Maps distance to category 0 to 3 by testing TossRange, CloseRange and MiddleRange in
		/// that order, so the thresholds are expected to ascend. For example, with 5, 20 and 40, a
		/// distance of 25 gives category 2. Requires BaseballPlaybackEngine.Instance to be
		/// non-null; returns null when no entry has that category.
		/// </summary>
		public BaseballThrowingBallParameter.Data GetData(float distance)
		{
			BaseballThrowingBallParameter.Data result;
			if (distance <= BaseballPlaybackEngine.Instance.fieldingParameter.throwData.TossRange)
			{
				result = (from obj in this.throwingBallData
				where obj.throwCategoryId == 0
				select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
			}
			else if (distance <= BaseballPlaybackEngine.Instance.fieldingParameter.throwData.CloseRange)
			{
				result = (from obj in this.throwingBallData
				where obj.throwCategoryId == 1
				select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
			}
			else if (distance <= BaseballPlaybackEngine.Instance.fieldingParameter.throwData.MiddleRange)
			{
				result = (from obj in this.throwingBallData
				where obj.throwCategoryId == 2
				select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
			}
			else
			{
				result = (from obj in this.throwingBallData
				where obj.throwCategoryId == 3
				select obj).FirstOrDefault<BaseballThrowingBallParameter.Data>();
			}
			return result;
		}
	}
}
