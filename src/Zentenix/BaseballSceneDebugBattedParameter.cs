using UnityEngine;

namespace Zentenix
{
	public class BaseballSceneDebugBattedParameter : AppUIWindow {

		private BaseballSceneDebugManager.DebugInputLabel battedPositionX;
		private BaseballSceneDebugManager.DebugInputLabel battedPositionY;
		private BaseballSceneDebugManager.DebugPopup battingBallType;
		private BaseballSceneDebugManager.DebugPopup battingPositionType;
		private BaseballSceneDebugManager.DebugInputLabel battedSpeed;
		private BaseballSceneDebugManager.DebugInputLabel battedBound;
		private BaseballSceneDebugManager.DebugPopup catcingFunction;
		private BaseballSceneDebugManager.DebugInputLabel catchingHight;

		private BaseballSceneDebugWindow sceneDebugWindow = null;

		/// <summary>
		/// The parent must be a BaseballSceneDebugWindow, or the cast throws.
		/// </summary>
		public BaseballSceneDebugBattedParameter(AppUIControl parent, GameObject go, Type type = Type.None): base(parent, go, Type.None, true, true )
		{
			sceneDebugWindow = (BaseballSceneDebugWindow)parent;
			Initialize(go);
		}

		private void Initialize(GameObject go)
		{
			GameObject xGo = UnityExtention.FindChild(go, "Input_PositionX", true);
			GameObject yGo = UnityExtention.FindChild(go, "Input_PositionY", true);

			// The X and Y fields are created only as a pair; if either child is missing, both stay
			// null and their getters throw.
			if(xGo != null && yGo != null)
			{
				battedPositionX = new BaseballSceneDebugManager.DebugInputLabel(xGo);
				battedPositionY = new BaseballSceneDebugManager.DebugInputLabel(yGo);
			}

			GameObject typeGo = UnityExtention.FindChild(go, "BattingBallType", true);
			if(typeGo != null)
			{
				battingBallType = new BaseballSceneDebugManager.DebugPopup(typeGo, typeof(ConstBaseballCommon.BattedBallType));
				// The defaults must match enum names exactly, because the getters use Enum.Parse
				// on the popup value.
				battingBallType.popupList.value = ConstBaseballCommon.BattedBallType.Fly.ToString();
			}

			GameObject posGo = UnityExtention.FindChild(go, "BattingPositionType", true);
			if(posGo != null)
			{
				battingPositionType = new BaseballSceneDebugManager.DebugPopup(posGo, typeof(ConstBaseballCommon.PosId));
				battingPositionType.popupList.value = ConstBaseballCommon.PosId.Center.ToString();
			}

			GameObject speedGo = UnityExtention.FindChild(go, "BattingSpeed", true);
			if(speedGo != null)
			{
				battedSpeed = new BaseballSceneDebugManager.DebugInputLabel(speedGo);
			}

			GameObject boundGo = UnityExtention.FindChild(go, "BattingBound", true);
			if(boundGo != null)
			{
				battedBound = new BaseballSceneDebugManager.DebugInputLabel(boundGo);
			}

			GameObject functionGo = UnityExtention.FindChild(go, "CatchingFunction", true);
			if(functionGo != null)
			{
				// The only choice offered is FieldingCatchStart.
				catcingFunction = new BaseballSceneDebugManager.DebugPopup(functionGo, new string[]{ "FieldingCatchStart" });
				catcingFunction.popupList.value = "FieldingCatchStart";
			}

			GameObject hightGo = UnityExtention.FindChild(go, "CatchingHight", true);
			if(hightGo != null)
			{
				catchingHight = new BaseballSceneDebugManager.DebugInputLabel(hightGo);
			}
		}

		public float GetBattedPositionX()
		{
			// float.Parse throws on empty or non-numeric label text.
			return float.Parse(battedPositionX.label.text);
		}

		public void SetBattedPositionX(float x)
		{
			battedPositionX.label.text = x.ToString();
		}
		
		public float GetBattedPositionY()
		{
			return float.Parse(battedPositionY.label.text);
		}
		
		public void SetBattedPositionY(float y)
		{
			battedPositionY.label.text = y.ToString();
		}

		public ConstBaseballCommon.BattedBallType GetBattedBallType()
		{
			string val = battingBallType.popupList.value;
			// Throws if the popup value is not a BattedBallType name.
			return (ConstBaseballCommon.BattedBallType)System.Enum.Parse(typeof(ConstBaseballCommon.BattedBallType), val);
		}

		public void SetBattedBallType(ConstBaseballCommon.BattedBallType ballType)
		{
			battingBallType.popupList.value = ballType.ToString();
		}

		public void SetBattedBallType(string ballType)
		{
			battingBallType.popupList.value = ballType;
		}

		public ConstBaseballCommon.PosId GetBattedPositionType()
		{
			string val = battingPositionType.popupList.value;
			return (ConstBaseballCommon.PosId)System.Enum.Parse(typeof(ConstBaseballCommon.PosId), val);
		}

		public void SetBattedPositionType(ConstBaseballCommon.PosId posId)
		{
			// Writes ToPositionName(), while GetBattedPositionType parses PosId names. The round
			// trip holds only if the two match.
			battingPositionType.popupList.value = posId.ToPositionName();
		}

		public void SetBattedPositionType(string posId)
		{
			battingPositionType.popupList.value = posId;
		}

		public float GetBattedSpeed()
		{
			return float.Parse(battedSpeed.label.text);
		}

		public void SetBattedSpeed(float speed)
		{
			battedSpeed.label.text = speed.ToString();
		}

		public string GetCatchFunction()
		{
			return catcingFunction.popupList.value;
		}

		public float CatchHight()
		{
			return float.Parse(catchingHight.label.text);
		}
	}
}
