/*
 * Editor-created asset that lists cut scenes: each entry has a name, a camera state name and the
 * characters to place, each with a role, pose and animation asset path. The asset path yields both
 * the clip name, which is the part after the first slash, and the loader type, chosen from the
 * path's leading word. Entries can be looked up by list index or by exact name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentenix
{	
	[CreateAssetMenu]
	public class BaseballCutSceneInfoList : ScriptableObject 
	{
		[Serializable]
		public class CharacterInfo
		{
			public Zentenix.Baseball.ConstBaseballScene.Role  role;
			public Vector3                      position;
			public Quaternion                   rotation;
			public string                       assetFileName;			
		
			public string clipFileName
			{
				get
				{
					// With no slash, IndexOf returns -1 and Substring(0) returns the whole name;
					// for example, "Batter/clipA" gives "clipA".
					int realNameIndex = assetFileName.IndexOf("/");
					return assetFileName.Substring(realNameIndex+1);
				}
			}
			
			public AssetLoader.Type assetLoaderType
			{
				get
				{
					if(assetFileName.StartsWith("Batter"))
					{
						return Zentenix.AssetLoader.Type.AnimBatter;
					}
					else if(assetFileName.StartsWith("Catcher"))
					{
						return Zentenix.AssetLoader.Type.AnimCatcher;
					}
					else if(assetFileName.StartsWith("Coach"))
					{
						return Zentenix.AssetLoader.Type.AnimCoach;
					}
					else if(assetFileName.StartsWith("Event"))
					{
						return Zentenix.AssetLoader.Type.AnimEvent;
					}
					else if(assetFileName.StartsWith("Fielder"))
					{
						return Zentenix.AssetLoader.Type.AnimFielder;
					}
					else if(assetFileName.StartsWith("Manager"))
					{
						return Zentenix.AssetLoader.Type.AnimManager;
					}
					else if(assetFileName.StartsWith("Pitcher"))
					{
						return Zentenix.AssetLoader.Type.AnimPitcher;
					}
					else if(assetFileName.StartsWith("Runner"))
					{
						return Zentenix.AssetLoader.Type.AnimRunner;
					}
					else if(assetFileName.StartsWith("Umpire"))
					{
						return Zentenix.AssetLoader.Type.AnimUmpire;
					}
					
										
					// A path with no listed prefix logs an error and falls back to AnimBall
					// instead of throwing.
					Debug.LogError("not found assetLoaderType.");
					return Zentenix.AssetLoader.Type.AnimBall;
				}
			}
		}
		
		[Serializable]
		public class CutSceneInfo
		{
			public string                       name;
			public string                       cameraStateName;
			public List<CharacterInfo>          characterInfoList;
		}

		public List<CutSceneInfo> cutsceneInfoList = new List<CutSceneInfo>();
		
		/// <summary>
		/// GetCutSceneInfo :indexのCutSceneInfoを取得.
		/// </summary>
		public CutSceneInfo GetCutSceneInfo(int index)
		{
			// An out-of-range index returns null instead of throwing.
			if(0 <= index && index < cutsceneInfoList.Count)
			{
				return cutsceneInfoList[index];
			}
			return null;
		}

		/// <summary>
		/// GetCutSceneInfo :eventNameのCutSceneInfoを取得.
		/// </summary>
		public CutSceneInfo GetCutSceneInfo(string eventName)
		{
			
			// Returns the first entry whose name equals eventName exactly, or null when none does.
			return cutsceneInfoList.FirstOrDefault(item => item.name.Equals(eventName));
		}
	}
}
