/*
 * Holds the baseball camera settings as an asset: one list of default camera placements and lens
 * values, and per-situation lists that override them, both looked up by camera name. It also keeps
 * a pattern cursor for each situation, holding a current index and the count of that situation's
 * override entries. InitCameraPattern builds the cursors. SetCameraPattern then picks random
 * indices and IncreaseCameraPattern steps them round. InitCameraPattern must run before any
 * pattern method, because the cursor dictionary has no initializer and stays null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 野球のカメラ設定クラス
	/// 設定値を保持するのはここ
	/// </summary>
	public class BaseballCameraScriptable:ScriptableObject
	{
		/// <summary>
		///  baseballCameraMonoBehaviorが持つ基本的な位置情報
		///  デフォルトの場合にどこに置かれるかの情報が書かれる
		/// </summary>
		[Serializable]
		public class cameraInnerData{
			public string				name;
			public Vector3 				position;
			public Quaternion 			rotation;
			public float				fieldOfView;
			public float				focalDistance;
			public float				focalSize;
			public float 				aperture;
			public BaseballCameraMonoBehavior.CameraState	cameraState;
		}
		/// <summary>
		/// Searched in list order by name, so when names repeat the first entry wins.
		/// </summary>
		public List<cameraInnerData> basicCameraData = new List<cameraInnerData>();

		/// <summary>
		///  上記のデフォルトのカメラ配置や、デフォルトの状態を保存を
		///  条件によって上書きする情報が書かれている
		/// </summary>
		[Serializable]
		public class cameraSituationData{
			public BaseballCameraObserver.Situation	situation;
			public List<cameraInnerData>			cameraDataList;
		}
		/// <summary>
		/// A situation may appear in more than one group. TryGetCameraData scans every group in
		/// list order, so a later group can still supply a camera that an earlier one lacks.
		/// </summary>
		public List<cameraSituationData> overrideSituationData = new List<cameraSituationData>();
	
		/// <summary>
		/// パターン情報を保存する
		/// </summary>
		public class CameraPatternInfo
		{
			/// <summary>
			/// Index into the situation's cameraDataList, kept in the range 0 to max-1 by the
			/// pattern methods.
			/// </summary>
			public int current;
			/// <summary>
			/// Entry count captured when InitCameraPattern ran; it is not updated if the list
			/// changes later.
			/// </summary>
			public int max;
		}

		private Dictionary<BaseballCameraObserver.Situation,CameraPatternInfo> cameraPatternInfo;


		/// <summary>
		/// staticに基本となるカメラの位置を返す。
		/// Offsetはつけない。
		/// </summary>
		/// <param name="cameraName"></param>
		/// <returns></returns>
		public Vector3 GetBasicCameraPosition(string cameraName)
		{
			// A null or empty name falls through to Vector3.zero, the same result as an unknown
			// name or a camera placed at the origin.
			if(!string.IsNullOrEmpty(cameraName))
			{
				foreach(cameraInnerData data in basicCameraData)
				{
					if(data.name.Equals(cameraName))
					{
						return data.position;
					}
				}
			}
			return Vector3.zero;
		}

		/// <summary>
		/// staticに基本となるカメラの設定したベースデータへの参照を返す
		/// </summary>
		/// <param name="cameraName"></param>
		/// <returns></returns>
		public cameraInnerData GetBasicCameraData(string		cameraName)
		{
			foreach(cameraInnerData data in basicCameraData)
			{
				if(data.name.Equals(cameraName))
				{
					// Returns the stored instance itself, so any change the caller makes alters
					// this asset's entry.
					return data;
				}
			}

			return null;

		}
	
		/// <summary>
		/// dynamicに条件により上書きされたカメラの設定情報を返す
		/// 設定されていない場合は、nullを返す
		/// </summary>
		/// <param name="cameraName"></param>
		/// <param name="situation"></param>
		/// <returns></returns>
		public cameraInnerData TryGetCameraData(	string							cameraName,
													BaseballCameraObserver.Situation				situation)
		{
			foreach(cameraSituationData data in overrideSituationData)
			{
				if(data.situation == situation)
				{
					foreach(cameraInnerData inner_data in data.cameraDataList)
					{
						if(inner_data.name == cameraName)
						{
							return inner_data;
						}
					}
				}
			}
			
			return null;
		}

		/// <summary>
		/// カメラの設定を初期化
		/// </summary>
		public void InitCameraPattern()
		{
			// A new dictionary on every call, so calling again resets every cursor to 0.
			cameraPatternInfo = new Dictionary<BaseballCameraObserver.Situation, CameraPatternInfo>();

			foreach (var cameraData in overrideSituationData)
			{
				// Only the first group for a situation is counted. For example, groups of 3 and
				// then 2 entries for the same situation give max 3.
				if(!cameraPatternInfo.ContainsKey(cameraData.situation))
				{
					var patternInfo = new CameraPatternInfo();
					patternInfo.current = 0;
					patternInfo.max = cameraData.cameraDataList.Count;
					
					cameraPatternInfo.Add(cameraData.situation, patternInfo);
				}
			}
		}

		/// <summary>
		/// それぞれの場面の中のカメラの設定の現在位置をランダムで指定する。
		/// </summary>
		public void SetCameraPattern()
		{
			foreach(var patternInfo in cameraPatternInfo.Values)
			{
				// The integer Random.Range excludes its upper bound, so max 4 yields 0 to 3; with
				// max 0 it returns 0.
				patternInfo.current = UnityEngine.Random.Range(0, patternInfo.max);
			}
		}

		/// <summary>
		/// パターンをインクリメント
		/// </summary>
		public void IncreaseCameraPattern()
		{
			foreach(var patternInfo in cameraPatternInfo.Values)
			{
				patternInfo.current++;
				// Wraps to zero after the last index: with max 3 the sequence is 0, 1, 2, 0. With
				// max 0 it goes to 1 and immediately resets to 0.
				if(patternInfo.current > patternInfo.max - 1)
				{
					patternInfo.current = 0;
				}
			}
		}


		/// <summary>
		/// シチューエーション情報を取得する。
		/// </summary>
		/// <param name="situation"></param>
		/// <returns></returns>
		public CameraPatternInfo GetCameraPatternInfo(BaseballCameraObserver.Situation situation)
		{
			// Returns the shared cursor object, so changes through it are seen by the other
			// pattern methods; it is null for situations that have no override group.
			if (cameraPatternInfo.ContainsKey(situation))
			{
				return cameraPatternInfo[situation];
			}
			
			return null;
		}

	}
}
