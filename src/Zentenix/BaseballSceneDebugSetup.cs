/*
 * Serializable asset of debug scene setups. Each Data entry names a scene and describes a batted
 * ball by position, height, speed, type and result, together with lists of throw and runner
 * parameters that are mostly strings. This file only holds the data and does not read or check it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {

public class BaseballSceneDebugSetup : ScriptableObject {

	[System.Serializable]
	public class throwParam
	{
		public string throwTarget;
		public string throwResult;
		public string throwAnimaitonName;
		public string catchFielder;
		public string catchResult;
	}

	[System.Serializable]
	public class runnerParam
	{
		public string rosterType;
		public string action;
		public string targetBase;
		public string result;
		public string sliding;
	}

	[System.Serializable]
	public class Data
	{
		public int id;
		public string sceneName;
		public string sceneType;

		public string pitBatType;
		public float battedPositionX;
		public float battedPositionY;
		public float battedPositionHeight;
		public string battedType;
		public string battedPositionType;
		public float battedSpeed;
		public string battedResult;
		public string result;
		public int runNum;
		public string inSideShift;
		public string outSideShift;
		public string catchAnimationName;

		/// <summary>
		/// One entry can carry several throws and runner moves, each described by name strings such
		/// as target, result or animation.
		/// </summary>
		public List<throwParam> throwParamList;
		public List<runnerParam> runnerParamList;
	}

	public List<Data> dataList = new List<Data>();
}

}
