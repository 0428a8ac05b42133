/*
 * Keeps one countdown timer GameObject for each pair of town item id and facility kind, parenting
 * all of them under a "Timers" child created in Start. The map and the parent are static, so
 * AddTask, DeleteTask, GetTimer and GetTaskCount need an instance's Start to have run first.
 * OnDestroy nulls the map, and a later Start recreates it. When a timer ends, it posts
 * FinishBuildFacility with the town item id and calls the optional per-task callback.
 * FixConstructionSe separately starts or stops the construction sound according to the current
 * count of pending work.
 */
using UnityEngine;

namespace Zentenix
{
	public class BuildingCountDownTask : UIElement
	{
		static MultipleDictionary<long, Zentenix.HomeTown.FacilityKind, GameObject> TaskDicMuilti;
		static GameObject Parent;
		public GameObject _Parent;


		/// <summary>
		/// Use this for initialization
		/// </summary>
		private void Start()
		{
			Parent = NGUITools.AddChild(this._Parent);
			Parent.name = "Timers";

			if ( TaskDicMuilti == null )
			{
				TaskDicMuilti = new MultipleDictionary<long , HomeTown.FacilityKind , GameObject>();
			}
		}

		// Update is called once per frame
		private void Update()
		{

		}
		public override void OnDestroy()
		{
			base.OnDestroy();
			TaskDicMuilti = null;
		}

		public static bool AddTask(long townItemId , Zentenix.HomeTown.FacilityKind kind , string time , System.Action<long> action = null )
		{
			CountDownTimer timer;
			GameObject Task;
			if( !TaskDicMuilti.TryGetValue( townItemId , kind, out Task ) )
			{
				Task = NGUITools.AddChild( Parent );
				Task.name = "TonwItemId : " + townItemId;
				timer = Task.AddComponent<CountDownTimer>();
			}
			else
			{
				Task = TaskDicMuilti[townItemId,kind];
				// A stored entry whose GameObject was destroyed compares equal to null in Unity,
				// so the stale entry is removed and false is returned without creating a
				// replacement.
				if( Task == null )
				{
					DeleteTask(townItemId,kind);
					return false;
				}
				timer = Task.GetComponent<CountDownTimer>();
			}
			// A reused timer gets a new end time and a new finish callback under the same key.
			timer.SetEndTime( time , isRepeat: false , useGameTime: true , clearCallback: true );
			timer.SetFinishCallback( () =>
			{
				MonoBehaviourSingleton<CueManager>.Instance.Post( new HomeTownCue( Cue.Category.Data , HomeTownCue.Id.FinishBuildFacility ).With( townItemId ) );
				action?.Call( townItemId );
			} );
			TaskDicMuilti[townItemId,kind] = Task;
			return true;
		}
		public static bool DeleteTask(long townItemId, Zentenix.HomeTown.FacilityKind kind)
		{
			GameObject Task;
			if( !TaskDicMuilti.TryGetValue(townItemId,kind, out Task ) ) return false;
			Destroy( Task );
			// Returns the result of Remove, so the method returns true only when the entry
			// existed.
			return TaskDicMuilti.Remove( townItemId,kind);
		}
		public static CountDownTimer GetTimer(long townItemId, HomeTown.FacilityKind kind)
		{
			GameObject Task;
			if( !TaskDicMuilti.TryGetValue(townItemId,kind, out Task ) ) return null;
			return Task.GetComponent<CountDownTimer>();
		}
		public static void DeleteAllTask()
		{
			// The timer objects under Parent are destroyed and the dictionary is replaced.
			if( Parent != null )
			{
				Parent.DestroyChildren();
			}
			TaskDicMuilti = new MultipleDictionary<long , HomeTown.FacilityKind , GameObject>();
			SeHandler.Instance.Stop( ( int )SystemSeID.UI_SystemConstruction );
		}
		public static int GetTaskCount()
		{
			// Counts Parent's children, not map entries; Unity defers Destroy to the end of the
			// frame, so a timer deleted this frame still counts until then.
			return Parent.transform.childCount;
		}
		public static void FixConstructionSe()
		{
			int t = 0;
			var isOwnHomeTown = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
			if (isOwnHomeTown)
			{
				// In the player's own town, t counts pending tasks from taskInfo; in another
				// user's town, it counts facilities whose status isn't Builded. For example, two
				// unbuilt facilities give t = 2.
				t = MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.Count;
			}
			else
			{
				var data = MonoBehaviourSingleton<ApplicationModel>.Instance.followUserFacilityInfo.FindAll(x => x.status != (int)HomeTown.BuildStatus.Builded);
				t = data.Count;
			}
			CriSeHandler.CriPlayerInfo Task = SeHandler.Instance.GetPlayerInfo((int) SystemSeID.UI_SystemConstruction);
			if( Task != null )
			{
				// When a player already exists, t of 0 stops the sound. With t = 2 and the sound
				// not playing, the sound starts and its zoom AISAC parameter is set from the
				// slider.
				if( t <= 0 ) SeHandler.Instance.Stop( (int ) SystemSeID.UI_SystemConstruction);
				if( !SeHandler.IsPlaying( ( int )SystemSeID.UI_SystemConstruction ) && t > 0 )
				{
					SeHandler.Instance.Play( ( int )SystemSeID.UI_SystemConstruction );
					SeHandler.SetAisacParameter((int)Zentenix.SystemSeID.UI_SystemConstruction, ZoomController.SliderValue, SeHandler.ControlZoom);
				}
			}
			else
			{
				if( t > 0 )
				{
					SeHandler.Instance.Play( ( int )SystemSeID.UI_SystemConstruction );
					SeHandler.SetAisacParameter((int)Zentenix.SystemSeID.UI_SystemConstruction, ZoomController.SliderValue, SeHandler.ControlZoom);
				}
			}
		}
	}
}
