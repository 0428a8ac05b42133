/*
 * Drives the home-town screen by requesting town, point, task and facility data from the server,
 * storing the results in the ApplicationModel singleton, and turning them into cues for the draw,
 * UI and top-bar workers. Scene workers arrive through OnAddedWorker, which captures the draw
 * worker and starts RoadTownDraw; that coroutine places buildings, roads and cars and then sets
 * isHomeTownReady. Two lazily built cue tables route UI and data cues to handlers, and each
 * handler wraps one protocol request and chains its follow-up refreshes inside the response
 * callback. Static flags and CurrentHomeTownViewType are shared with other workers, reset in Awake
 * and OnDestroy, and switched between the own town and a followed town by the fade-and-load
 * sequence in ChangeHomeTownView.
 */
using Zentenix;
using System;
using UnityEngine;
using System.Collections;
using Zentenix.HomeTown;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
/// <summary>
/// Subscribes to its two cue streams only in Start, after atlases finish loading, so both
/// OnReceivedCue methods serve requests from the UI and draw workers only from then on. Callers
/// never wait on a handler. Follow-up refreshes such as status, task list and town info are chained
/// inside the request callbacks, so their order comes from response arrival and not from the order
/// of the calls.
/// </summary>
public class HomeTownSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>
{
	/// <summary>
	/// Draw worker captured in OnAddedWorker. Many methods here call it without a null check, so
	/// they rely on the draw worker having been added first. Update, ClearMode, OnLoadedTopScreen,
	/// putCar and TerminateScene test it before use, and CoUpdateTownStatus waits for it.
	/// </summary>
	private TownDrawSceneWorker drawScene;

	/// <summary>
	/// Home-town UI worker captured in OnAddedWorker. Its presence gates the construction sound and
	/// ambient sound changes in CoUpdateUserStatus, and the construction sound update in
	/// RequestGetTaskInfo.
	/// </summary>
	private HomeTownUISceneWorker UIScene;

	/// <summary>
	/// Top bar worker. Start looks it up, and it is replaced whenever a top bar worker is added or
	/// setTB is called. OnLoadedHomeTownScreen and RequestGetPointInfo use it without a check,
	/// while RequestGetHomeTownInfo tests it first.
	/// </summary>
	private TopBarSceneWorker topBar;

	/// <summary>
	/// The road cost methods read its first two entries as the start and end of a segment, so it
	/// must hold at least two points when they run. Awake creates it empty.
	/// </summary>
	private List<GridPoint> pathPosition;

	private DrawnBuilding currentFacility;

	/// <summary>
	/// Shared flag that becomes true when the home-town UI screen has loaded. Update, ClearMode and
	/// OnRemovedWorker branch on it. Inside the training-camp event, ChangeHomeTownViewAllFinished
	/// sets it from the view type instead.
	/// </summary>
	public static bool isHomeTown;

	public static bool isPutPath;

	public static bool isOpenEventPlayer;

	/// <summary>
	/// False while RoadTownDraw runs and true once buildings, roads and cars are placed.
	/// CoInitViewWait polls it each frame, both to skip work and to know when loading has finished.
	/// Awake and OnDestroy reset it to false.
	/// </summary>
	public static bool isHomeTownReady;

	/// <summary>
	/// Edge flag for Update. It is true from the frame a simple event is first seen playing until
	/// the frame it is seen finished, so the saved draw mode is written only once per event.
	/// </summary>
	private bool isSimpleEventPlaying;

	/// <summary>
	/// Draw mode that was active when the simple event started. Update writes it back when the
	/// event ends.
	/// </summary>
	private TownDrawModeType beforeSimpleEventPlayerType;

	/// <summary>
	/// Dispatch tables built on the first cue of each stream and reused for every later cue.
	/// </summary>
	private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;

	private Cue.CallBackTable<HomeTownCue> callBackTableHT;

	/// <summary>
	/// ChangeHomeTownSe compares the viewed town's population against this value. It is public and
	/// static, so a change made anywhere applies to every instance and to the static sound method.
	/// </summary>
	public static int HT_SE_CRITERION_POPULATION = 100000;

	/// <summary>
	/// Maps a road-cell count to a car cap: the value paired with the highest threshold not above
	/// the count. Thresholds must be ascending for the rank lookup to hold.
	/// </summary>
	private readonly RankSelector<int, int> carCountSelectorByRoad = new RankSelector<int, int>
	{
		{
			0,
			10
		},
		{
			111,
			15
		},
		{
			131,
			20
		},
		{
			151,
			25
		},
		{
			151,
			25
		},
		{
			171,
			30
		}
	};

	/// <summary>
	/// Maps a population to a car cap in the same way. Population 0 to 10,000 gives 6 cars and
	/// anything above 50,000 gives 20.
	/// </summary>
	private readonly RankSelector<int, int> carCountSelectorByPopulation = new RankSelector<int, int>
	{
		{
			0,
			6
		},
		{
			10001,
			8
		},
		{
			12501,
			10
		},
		{
			15001,
			12
		},
		{
			20001,
			14
		},
		{
			30001,
			16
		},
		{
			40001,
			18
		},
		{
			50001,
			20
		}
	};

	/// <summary>
	/// Company ids of capitalized buildings that unlock a car category. Having any one of them in
	/// the town adds that category, and several ids may share one category.
	/// </summary>
	private readonly Dictionary<int, CarCategory> carCategoryTable = new Dictionary<int, CarCategory>
	{
		{
			1004,
			CarCategory.Taxi
		},
		{
			1005,
			CarCategory.Taxi
		},
		{
			1007,
			CarCategory.Bus
		},
		{
			1008,
			CarCategory.Bus
		},
		{
			1009,
			CarCategory.Bus
		},
		{
			2022,
			CarCategory.Bus
		},
		{
			2023,
			CarCategory.Bus
		},
		{
			2025,
			CarCategory.Truck
		},
		{
			2026,
			CarCategory.Truck
		}
	};

	/// <summary>
	/// Open requests by type, read by IsWaitRequest. Each AddRequestWaitType call must be matched
	/// by exactly one RemoveRequestWaitType, either in the success follow-up or in the failure
	/// path. Duplicates are kept, so two level-ups in flight leave two LevelupFacility entries, and
	/// both must be removed before IsWaitRequest returns false.
	/// </summary>
	public List<RequestWaitType> RequestWaitTypeList;

	/// <summary>
	/// Shared view state that this worker and others read through IsHomeTownViewTypeOwn. While it
	/// is Follow, population, facilities and road data come from the follow fields of
	/// ApplicationModel. Awake and OnDestroy set it to Own, and ChangeHomeTownView switches it
	/// while the screen is faded out.
	/// </summary>
	public static HomeTownSceneWorker.HomeTownViewType CurrentHomeTownViewType;

	/// <summary>
	/// Resets all shared state before other workers can read it, then makes sure a draw scene
	/// exists. When the draw worker is added, OnAddedWorker captures it and starts RoadTownDraw, so
	/// drawing begins from that callback and not from here.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		CurrentHomeTownViewType = HomeTownSceneWorker.HomeTownViewType.Own;
		if (!SceneManager.FindWorker<TownDrawSceneWorker>())
		{
			SceneManager.AddScene(ScenePattern.TownDraw);
		}
		isHomeTown = false;
		isPutPath = false;
		isOpenEventPlayer = false;
		isHomeTownReady = false;
		pathPosition = new List<GridPoint>();
		RequestWaitTypeList = new List<RequestWaitType>();
		TownDrawSceneWorker.clientType = HomeTownClientType.App;
		// The worker and its root persist across scene loads. OnDestroy resets the static flags so
		// a new instance starts clean.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		UnityEngine.Object.DontDestroyOnLoad(Root.gameObject);
	}

	/// <summary>
	/// Runs as a coroutine. It waits while AtlasManager reports loading, picks up the top bar, asks
	/// for town info in the background, and only then subscribes to the two cue streams. Cue
	/// handlers can therefore assume the top bar lookup has already happened.
	/// </summary>
	private IEnumerator Start()
	{
		while (AtlasManager.IsLoading)
		{
			yield return null;
		}
		topBar = SceneManager.FindWorker<TopBarSceneWorker>();
		RequestGetHomeTownInfo(true);
		AddCueReceiver(Cue.Stream.HomeTownUI, this);
		AddCueReceiver(Cue.Stream.HomeTown, this);
	}

	/// <summary>
	/// The (bool) cast on drawScene uses Unity's object truth test, so a destroyed draw worker is
	/// treated the same as a missing one. Both branches also require isHomeTown, so an event played
	/// outside the home-town screen leaves the draw mode untouched.
	/// </summary>
	private void Update()
	{
		// While a simple event plays over the town, the draw mode is forced to DisplayPopup. The
		// previous mode is restored once, when the event ends. The flag stops the mode from being
		// saved again on every frame.
		if (isHomeTown && SimpleEventPlayer.IsEventPlaying && !isSimpleEventPlaying && (bool)drawScene)
		{
			isSimpleEventPlaying = true;
			beforeSimpleEventPlayerType = drawScene.Mode;
			drawScene.Mode = TownDrawModeType.DisplayPopup;
		}
		else if (isHomeTown && !SimpleEventPlayer.IsEventPlaying && isSimpleEventPlaying && (bool)drawScene)
		{
			drawScene.Mode = beforeSimpleEventPlayerType;
			isSimpleEventPlaying = false;
		}
	}

	/// <summary>
	/// Clears the same static flags that Awake sets and unregisters this receiver, so a later
	/// instance starts with the Own view and every flag false.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		isOpenEventPlayer = false;
		isHomeTownReady = false;
		isHomeTown = false;
		isPutPath = false;
		RemoveCueReceiver(this);
		CurrentHomeTownViewType = HomeTownSceneWorker.HomeTownViewType.Own;
	}

	/// <summary>
	/// Fades out, refreshes the user status, adds the home-town scene if it is missing, then waits
	/// for isHomeTownReady, which RoadTownDraw sets. It returns at once when the town is already
	/// ready. The top bar is parked off-screen until the fade-in steps are done.
	/// </summary>
	public static IEnumerator CoInitViewWait(IEnumerator beforeFadeInAction = null, IEnumerator afterReadyAction = null)
	{
		// A town that is already ready skips the whole sequence, including the top bar move, the
		// fade and the status refresh.
		if (isHomeTownReady)
		{
			yield break;
		}
		// Moves the top bar far up, out of view. It returns to the origin only after the tips end.
		WindowManager.ChangeTopBarPosition(new Vector3(0f, 10000f));
		yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeOut(0.4f));
		// Local flag captured by the callback below and polled by the loop that follows it.
		bool finishedUpdateRequest = false;
		// This waits for the response. On a non-zero status an error is shown and the callback
		// still runs, so this loop ends.
		RequestGetUpdateUserStatus(delegate
		{
			finishedUpdateRequest = true;
		}, true);
		while (!finishedUpdateRequest)
		{
			yield return null;
		}
		// The scene is added only after the status response has been stored, so drawing that
		// starts for a new worker reads the refreshed facility and road lists from
		// ApplicationModel.
		if (SceneManager.FindWorker<HomeTownSceneWorker>() == null)
		{
			SceneManager.AddScene(ScenePattern.HomeTown);
		}
		// Tips cover the wait for isHomeTownReady, the optional before-fade-in step and a further
		// one-second pause, then end before the top bar returns.
		ProgressHelper.BeginTips();
		while (!isHomeTownReady)
		{
			yield return null;
		}
		if (beforeFadeInAction != null)
		{
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(beforeFadeInAction);
		}
		yield return new WaitForSeconds(1f);
		ProgressHelper.EndTips();
		WindowManager.ChangeTopBarPosition(Vector3.zero);
		if (afterReadyAction != null)
		{
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(afterReadyAction);
		}
	}

	/// <summary>
	/// Called as each scene worker arrives. It keeps references to the draw, UI and top bar
	/// workers, and reacts when the draw, UI or top worker arrives. The type checks are separate
	/// ifs and not an else chain.
	/// </summary>
	public override void OnAddedWorker(SceneWorker addedWorker)
	{
		base.OnAddedWorker(addedWorker);
		// Drawing can begin only once the draw worker exists, so RoadTownDraw starts from here and
		// not from Start.
		if (addedWorker is TownDrawSceneWorker)
		{
			drawScene = (addedWorker as TownDrawSceneWorker);
			StartCoroutine(RoadTownDraw());
		}
		if (addedWorker is HomeTownUISceneWorker)
		{
			UIScene = (addedWorker as HomeTownUISceneWorker);
			// When the training-camp event worker is present, the normal home-town screen setup is
			// skipped.
			EventTrainingCampSceneWorker worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
			if (worker == null)
			{
				OnLoadedHomeTownScreen();
			}
		}
		// The top screen arriving switches the draw worker to Top mode and posts the StartMoving
		// cue.
		if (addedWorker is TopSceneWorker)
		{
			OnLoadedTopScreen();
		}
		if (addedWorker is TopBarSceneWorker)
		{
			topBar = (addedWorker as TopBarSceneWorker);
		}
	}

	/// <summary>
	/// Only the removal of the event player is handled here. Every other removal reaches the base
	/// class alone.
	/// </summary>
	public override void OnRemovedWorker(SceneWorker removedWorker)
	{
		base.OnRemovedWorker(removedWorker);
		// Returning from the event player in the home town reopens the menu, resets the draw mode,
		// and refreshes the task count and town info from the server.
		if (removedWorker is EventPlayerSceneWorker)
		{
			if (!isHomeTown)
			{
				return;
			}
			HomeTownUIMenuPanel.IsOpen = true;
			isOpenEventPlayer = false;
			ClearMode();
			this.RequestGetUpdateUserStatus(delegate
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
				RequestGetHomeTownInfo(isBackground: true);
			});
		}
	}

	/// <summary>
	/// The draw mode changes only when the draw worker exists, but the StartMoving cue is posted in
	/// every case.
	/// </summary>
	private void OnLoadedTopScreen()
	{
		if ((bool)drawScene)
		{
			drawScene.Mode = TownDrawModeType.Top;
		}
		PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StartMoving).With(true));
	}

	/// <summary>
	/// Broadcasts a GetHomeTownInfo response obtained elsewhere, without storing it as
	/// hometownInfo. The training-camp timers are copied into ApplicationModel before the icon,
	/// trainer and main-menu cues are posted. Writing trainerNum requires the stored hometownInfo
	/// to already hold a campEventInfo.
	/// </summary>
	public void UpdateHometownOutline(GetHomeTownInfo.Response response)
	{
		PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixUITopBar));
		PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixFollowTownEventCount));
		PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.UpdateHomeTownInfo).With(response));
		if (response.campEventInfo != null)
		{
			MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampEndTime = response.campEventInfo.trainingCampEndTime;
			MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampDefermentTime = response.campEventInfo.trainingCampDelayEndTime;
			MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampBonusTime = response.campEventInfo.bonusEndTime;
			MonoBehaviourSingleton<ApplicationModel>.Instance.trainerAppearanceTime = response.campEventInfo.trainerAppearanceTime;
			MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.campEventInfo.trainerNum = response.campEventInfo.trainerNum;
		}
		PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.FixTrainingCampIcon));
		PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.TrainerAppearance));
		// The main-menu cue carries ApplicationModel.trainingCamp, a value this method does not
		// change.
		PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.UpdateTrainingCampIcon).With(MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCamp));
	}

	/// <summary>
	/// Runs when the home-town UI worker arrives outside the training-camp event. Point info goes
	/// out as a foreground request, while town info and status go in the background. The draw mode
	/// becomes Normal and movement stops at once, without waiting for any response.
	/// </summary>
	private void OnLoadedHomeTownScreen()
	{
		RequestGetPointInfo(false);
		isHomeTown = true;
		// Relies on topBar having been found in Start or OnAddedWorker before the UI worker
		// arrives.
		topBar.TukutamaObjectControl(true);
		RequestGetHomeTownInfo(true);
		// The callback is empty. The call is made for what the instance variant does by itself:
		// storing the status and starting CoUpdateUserStatus.
		this.RequestGetUpdateUserStatus(delegate
		{
		});
		drawScene.Mode = TownDrawModeType.Normal;
		PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StopMoving).With(false));
		ProtocolCommon.RequestTransitionScreen(10);
	}

	/// <summary>
	/// Public entry point for a status-driven redraw. It may be called before the draw worker
	/// exists, because the coroutine waits for it.
	/// </summary>
	public void OnUpdateUserStatus()
	{
		StartCoroutine(CoUpdateTownStatus());
	}

	/// <summary>
	/// Polls once per frame until drawScene is set. Placement of unplaced facilities runs as its
	/// own coroutine and is not awaited, so the map range is updated in the same frame that
	/// placement begins.
	/// </summary>
	private IEnumerator CoUpdateTownStatus()
	{
		while (drawScene == null)
		{
			yield return null;
		}
		StartCoroutine(drawScene.CoPutUnplacedFacilities());
		drawScene.UpdateMapRange();
	}

	/// <summary>
	/// Terminates the draw worker first, then deletes every building countdown task, then runs the
	/// base termination.
	/// </summary>
	public override void TerminateScene()
	{
		if ((bool)drawScene)
		{
			drawScene.TerminateScene();
		}
		BuildingCountDownTask.DeleteAllTask();
		base.TerminateScene();
	}

	/// <summary>
	/// Applies an UpdateUserStatus response to the screen. Construction and ambient sound and the
	/// information icons are touched only when viewing the own town. The point animation runs
	/// before the owner level-up check, and both are awaited in that order.
	/// </summary>
	private IEnumerator CoUpdateUserStatus(UpdateUserStatus.Response res, bool isUpdatePoint = true)
	{
		// Read once before any wait, so a view switch during the waits below does not change which
		// branches run.
		bool isMyHomeTown = IsHomeTownViewTypeOwn();
		if ((bool)UIScene && isMyHomeTown)
		{
			BuildingCountDownTask.FixConstructionSe();
		}
		if ((bool)UIScene && isMyHomeTown)
		{
			ChangeHomeTownSe();
		}
		if (isMyHomeTown)
		{
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.FixInformationIcon).With(res.facilityInfo));
		}
		if (isUpdatePoint)
		{
			int mp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;
			// Animates the MP change from the locally held value to the server value. It is posted
			// before the TopBar update replaces the local point info.
			HomeTownUITopBarPanel.SendUpdatePoint send = new HomeTownUITopBarPanel.SendUpdatePoint(TopBarSceneWorker.PointType.MP, mp, res.pointInfo.mp);
			PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint).With(send));
			SimpleTask task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(res.pointInfo));
			yield return WaitTask(task);
			SimpleTask task2 = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return WaitTask(task2);
		}
		// When isUpdatePoint is true, the town redraw starts only after the owner level-up check
		// has finished.
		if (isMyHomeTown)
		{
			yield return StartCoroutine(CoUpdateTownStatus());
		}
	}

	/// <summary>
	/// Order matters here. Facility prefabs must load before buildings are placed, and buildings
	/// and roads must exist before car categories and car counts are derived from them.
	/// isHomeTownReady is released only at the end.
	/// </summary>
	private IEnumerator RoadTownDraw()
	{
		isHomeTownReady = false;
		yield return StartCoroutine(MonoBehaviourSingleton<FacilityPrefabManager>.Instance.Init());
		yield return StartCoroutine(drawScene.InitializeBuilding(MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo));
		yield return StartCoroutine(drawScene.CoInitializePath(MonoBehaviourSingleton<ApplicationModel>.Instance.roadInfo));
		selectCarCategory();
		putCar();
		drawScene.ClearGrayScaleGimmick();
		isHomeTownReady = true;
	}

	/// <summary>
	/// Loads Buildings/&lt;name&gt; from application data into a new texture, then hands it with
	/// the given footprint size to the draw worker as the object being moved.
	/// </summary>
	public void SetBuildingData(string name, int width, int height)
	{
		HTViewerObjectData moveTargetData = new HTViewerObjectData
		{
			width = width,
			height = height,
			texture = new Texture2D(0, 0)
		};
		// The texture starts empty and LoadImage resizes it to the image's dimensions.
		moveTargetData.texture.LoadImage(MonoBehaviourSingleton<AssetManager>.Instance.LoadFromApplicationData("Buildings/" + name));
		drawScene.SetMoveTargetData(moveTargetData);
	}

	public void OnClickUIButton()
	{
		string name = UIButton.current.name;
		switch (name)
		{
		case "aaa":
			break;
		}
	}

	/// <summary>
	/// Returns the draw worker to the resting mode of the current screen: Normal inside the home
	/// town and Top elsewhere. Request callbacks call it after builds, moves, removals and road
	/// changes so that the placement mode ends.
	/// </summary>
	public void ClearMode()
	{
		if (isHomeTown)
		{
			if ((bool)drawScene)
			{
				drawScene.Mode = TownDrawModeType.Normal;
			}
		}
		else if ((bool)drawScene)
		{
			drawScene.Mode = TownDrawModeType.Top;
		}
	}

	/// <summary>
	/// Clears the fill colour on buildings in the draw worker. RequestRemoveFacility calls it right
	/// after ClearMode.
	/// </summary>
	public void ClearDisplay()
	{
		drawScene.ClearBuildingFillColor();
	}

	/// <summary>
	/// Returns [min zoom, max zoom, current camera size]. SetZoomSize reads the first two in the
	/// same order.
	/// </summary>
	public float[] GetZoomInfo()
	{
		float[] array = new float[3];
		UIZoomControl component = drawScene.gameCamera.gameObject.GetComponent<UIZoomControl>();
		array[0] = component.min;
		array[1] = component.max;
		array[2] = GetCameraSize();
		return array;
	}

	public float GetCameraSize()
	{
		// An orthographic size of 0 is returned as 0.
		if (drawScene.gameCamera.orthographicSize == 0f)
		{
			return 0f;
		}
		drawScene.gameCamera.GetComponent<FixedAspectRate>();
		return drawScene.gameCamera.orthographicSize;
	}

	/// <summary>
	/// Writes only the first two entries, in the order GetZoomInfo returns them. A third entry is
	/// ignored, and the array needs at least two elements.
	/// </summary>
	public void SetZoomSize(float[] info)
	{
		UIZoomControl component = drawScene.gameCamera.gameObject.GetComponent<UIZoomControl>();
		component.min = info[0];
		component.max = info[1];
	}

	/// <summary>
	/// Values within 4% of 1 snap to exactly 1. The drag scale follows the zoom so panning speed
	/// matches the zoom level.
	/// </summary>
	public void SetZoomValue(float size)
	{
		// For example, 0.97 and 1.03 become 1, while 0.96, 1.04 and 1.05 stay as given because
		// both bounds are exclusive.
		if (size > 0.96f && size < 1.04f)
		{
			size = 1f;
		}
		drawScene.gameCamera.orthographicSize = size;
		drawScene.gameCamera.gameObject.GetComponent<UIDraggableCamera>().scale = new Vector2(size, size);
	}

	/// <summary>
	/// Shared tail of the build, move, removal, road and level-up callbacks. It switches the draw
	/// worker to DisplayPopup, then waits first for the top bar to take the new points and then for
	/// its owner level-up check. It does not restore the draw mode itself, so the next ClearMode or
	/// mode cue does that.
	/// </summary>
	private IEnumerator CoProcessPointInfo(PointInfo pointInfo)
	{
		drawScene.Mode = TownDrawModeType.DisplayPopup;
		SimpleTask task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(pointInfo));
		yield return WaitTask(task);
		SimpleTask task2 = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
		yield return WaitTask(task2);
	}

	/// <summary>
	/// Instance variant. It stores every status field in ApplicationModel and, when
	/// isUseCoUpdateStatus is set, also refreshes the town display. The action runs only on status
	/// 0, so callers that wait on it stall when the request fails.
	/// </summary>
	private void RequestGetUpdateUserStatus(Action<UpdateUserStatus.Response> action = null, bool isUpdatePoint = true, bool isUseCoUpdateStatus = true)
	{
		UpdateUserStatus request = new UpdateUserStatus();
		// Sent as 1 here, while the static variant sends 0 when lotteryState is true.
		request.request.lotteryState = 1;
		request.request.isNotGetFlexibleSecretary = 1;
		ProtocolManager.RequestBackground(request, -1f);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			UpdateUserStatus.Response response = s.responseObject as UpdateUserStatus.Response;
			if (response.status == 0)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo = response.mapInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.roadInfo = response.roadInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo = response.facilityInfo;
				// Tasks reported as finished are dropped before they are stored and passed to
				// notifications.
				MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = HomeTownSceneExtension.RemoveFinishedTask(response.taskInfo);
				MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo = response.effectInfo;
				// Event groups are left unchanged while the tutorial says to ignore events.
				if (!TopSceneWorker.IsEventIgnoreByTutorial())
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = response.eventGroupInfo;
				}
				MonoBehaviourSingleton<ApplicationModel>.Instance.scoutBonusInfo = response.scoutBonusInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.nextGameInfo = response.nextGameInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo = response.mainIconInfo;
				// The timer rate comes from teamInfo.magnification, read after teamInfo was
				// replaced above, so it uses the new value.
				VariableSpeedTime.ChangeHomeTownTimer(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.magnification);
				MonoBehaviourSingleton<ApplicationModel>.Instance.updateBannerTime = response.updateBannerTime;
				MonoBehaviourSingleton<ApplicationModel>.Instance.monumentStatus = response.monument;
				MonoBehaviourSingleton<ApplicationModel>.Instance.exciteMatchEventStatus = (CommonDefine.EventStatus)response.exciteMatchEventStatus;
				MonoBehaviourSingleton<ApplicationModel>.Instance.exciteEventEndTime = response.exciteMatchEventRemaingSec;
				// A missing dream scout summary stores an end time of 0.
				MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutEndTime = ((response.dreamScoutSummary != null) ? response.dreamScoutSummary.endTime : 0);
				MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary = response.dreamScoutSummary;
				MonoBehaviourSingleton<ApplicationModel>.Instance.pennantMedalInfo = response.pennantMedalInfo;
				// Integer flags from the response become bools by comparison with 1, so any other
				// value, including 2, reads as false.
				MonoBehaviourSingleton<ApplicationModel>.Instance.exciteMatchEventOverSoon = response.exciteMatchEventOverSoon == 1;
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo != null)
				{
					// Event groups with a null or empty event list are removed, so consumers can
					// assume each group has events.
					MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.RemoveAll((EventGroup x) => x.eventInfoList.IsNullOrEmpty());
				}
				MonoBehaviourSingleton<ApplicationModel>.Instance.scheduleUpdating = response.scheduleUpdating == 1;
				// Notifications are built from the filtered task list stored above and not from
				// the raw response.
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo);
				if (isUseCoUpdateStatus)
				{
					// The display refresh is only started here. The action below runs in the same
					// callback and does not wait for it.
					StartCoroutine(CoUpdateUserStatus(response, isUpdatePoint));
				}
				// Runs after every model field above has been stored, so callbacks read the new
				// state. This method does not store points; CoUpdateUserStatus passes them to the
				// top bar instead.
				action.Call(response);
			}
		};
	}

	/// <summary>
	/// Static variant used before this worker exists (see CoInitViewWait). It stores the same core
	/// fields but does not touch the screen, and it skips event groups right after login.
	/// </summary>
	public static void RequestGetUpdateUserStatus(Action action, bool lotteryState = true)
	{
		UpdateUserStatus request = new UpdateUserStatus();
		// true is sent as 0 and false as 1.
		request.request.lotteryState = (lotteryState ? 0 : 1);
		request.request.isNotGetFlexibleSecretary = 1;
		ProtocolManager.RequestBackground(request, -1f);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			UpdateUserStatus.Response response = s.responseObject as UpdateUserStatus.Response;
			if (response.status == 0)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo = response.mapInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.roadInfo = response.roadInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo = response.facilityInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = HomeTownSceneExtension.RemoveFinishedTask(response.taskInfo);
				MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo = response.effectInfo;
				// Besides the tutorial check, this variant also keeps the previous event groups
				// right after login.
				if (!MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsImmediatelyAfterLogin && !TopSceneWorker.IsEventIgnoreByTutorial())
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = response.eventGroupInfo;
				}
				MonoBehaviourSingleton<ApplicationModel>.Instance.scoutBonusInfo = response.scoutBonusInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.nextGameInfo = response.nextGameInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo = response.mainIconInfo;
				VariableSpeedTime.ChangeHomeTownTimer(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.magnification);
				MonoBehaviourSingleton<ApplicationModel>.Instance.updateBannerTime = response.updateBannerTime;
				MonoBehaviourSingleton<ApplicationModel>.Instance.monumentStatus = response.monument;
				MonoBehaviourSingleton<ApplicationModel>.Instance.exciteMatchEventStatus = (CommonDefine.EventStatus)response.exciteMatchEventStatus;
				// This variant stops here for event fields: dream scout, pennant medal and the
				// over-soon flag keep their previous values.
				MonoBehaviourSingleton<ApplicationModel>.Instance.exciteEventEndTime = response.exciteMatchEventRemaingSec;
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo != null)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.RemoveAll((EventGroup x) => x.eventInfoList.IsNullOrEmpty());
				}
				MonoBehaviourSingleton<ApplicationModel>.Instance.scheduleUpdating = response.scheduleUpdating == 1;
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo);
				action.Call();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				action.Call();
			}
		};
	}

	/// <summary>
	/// Picks between ambient sound cues 114 and 115 by comparing the viewed town's population with
	/// HT_SE_CRITERION_POPULATION. It starts the chosen cue only if that cue is not already
	/// playing, stops the other, and returns the id that should be playing.
	/// </summary>
	public static int ChangeHomeTownSe()
	{
		// While a town is being visited, the followed town's population is used, so the ambient
		// sound matches the town on screen.
		bool isOwn = IsHomeTownViewTypeOwn();
		int population = (!isOwn) ? MonoBehaviourSingleton<ApplicationModel>.Instance.followHometownInfo.population : MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.population;
		CriSeHandler.CriPlayerInfo se114PlayerInfo = SeHandler.Instance.GetPlayerInfo(114);
		CriSeHandler.CriPlayerInfo se115PlayerInfo = SeHandler.Instance.GetPlayerInfo(115);
		// With the default threshold of 100000, a population of 100000 picks 115 and one of 99999
		// picks 114.
		if (population >= HomeTownSceneWorker.HT_SE_CRITERION_POPULATION)
		{
			if (se114PlayerInfo != null)
			{
				SeHandler.Instance.Stop(114);
			}
			if (se115PlayerInfo == null)
			{
				SeHandler.Instance.Play(115);
			}
			return 115;
		}
		if (se114PlayerInfo == null)
		{
			SeHandler.Instance.Play(114);
		}
		if (se115PlayerInfo != null)
		{
			SeHandler.Instance.Stop(115);
		}
		return 114;
	}

	/// <summary>
	/// Stores the home-town info and the training-camp timers, then broadcasts the refresh and
	/// re-places cars. Server errors show a dialog.
	/// </summary>
	private void RequestGetHomeTownInfo(bool isBackground)
	{
		// isBackground only chooses between ProtocolManager's background and foreground request
		// calls. The response handling is the same for both.
		GetHomeTownInfo request = new GetHomeTownInfo();
		if (isBackground)
		{
			ProtocolManager.RequestBackground(request);
		}
		else
		{
			ProtocolManager.Request(request);
		}
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetHomeTownInfo.Response response = s.responseObject as GetHomeTownInfo.Response;
			if (response.status == 0)
			{
				// The whole response becomes hometownInfo, so later reads of population, road
				// costs and camp info see this response.
				MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo = response;
				if (response.campEventInfo != null)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampEndTime = response.campEventInfo.trainingCampEndTime;
				}
				if (response.campEventInfo != null)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampDefermentTime = response.campEventInfo.trainingCampDelayEndTime;
				}
				if (response.campEventInfo != null)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampBonusTime = response.campEventInfo.bonusEndTime;
				}
				if (response.campEventInfo != null)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.trainerAppearanceTime = response.campEventInfo.trainerAppearanceTime;
				}
				if (response.campEventInfo != null)
				{
					// This writes into the hometownInfo just assigned from this same response, so
					// it sets a value to itself.
					MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.campEventInfo.trainerNum = response.campEventInfo.trainerNum;
				}
				// userInfo must already be set, because only its owner level is overwritten here.
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel = response.ownerLevel;
				// The top bar widgets are refreshed only when a top bar has been found.
				if ((bool)topBar)
				{
					topBar.UpdateWidgets();
				}
				PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.UpdateHomeTownInfo).With(response));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixUITopBar));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixFollowTownEventCount));
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.FixTrainingCampIcon));
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.TrainerAppearance));
				// Cars are placed again after every successful response, because the population
				// cap in putCar may have changed.
				putCar();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Lets another worker hand over the top bar directly instead of waiting for OnAddedWorker.
	/// </summary>
	public void setTB(TopBarSceneWorker tb)
	{
		topBar = tb;
	}

	/// <summary>
	/// Enters placement mode before land selection starts for the chosen facility.
	/// </summary>
	private void StartCreateBuildingMode(FacilityList facilityList)
	{
		drawScene.Mode = TownDrawModeType.CreateBuilding;
		drawScene.StartSelectLandToBuilding(facilityList.facilityId);
	}

	/// <summary>
	/// SetMoveSource is called after the mode change and before land selection starts for the
	/// facility's id.
	/// </summary>
	private void StartMoveFacilityMode(GetFacilityDetail.Response detail, int itemId)
	{
		drawScene.Mode = TownDrawModeType.MoveFacility;
		drawScene.SetMoveSource();
		drawScene.StartSelectLandToBuilding(detail.facilityId);
	}

	/// <summary>
	/// Sends a foreground request with the facility id, start cell and direction. onAction receives
	/// the response only on status 0, and failures show the server error.
	/// </summary>
	private void RequestBuildFacility(int facilityId, int startX, int startY, int direction, Action<BuildFacility.Response> onAction)
	{
		BuildFacility request = new BuildFacility();
		request.request.facilityId = facilityId;
		request.request.startX = startX;
		request.request.startY = startY;
		request.request.direction = direction;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			// The mode is reset before the status is checked, so a failed build also leaves the
			// placement mode.
			ClearMode();
			BuildFacility.Response response = s.responseObject as BuildFacility.Response;
			if (response.status == 0)
			{
				onAction.Call(response);
			}
			else
			{
				// On failure the wait entry is removed here. On success it is removed later, in
				// the status refresh started by the caller.
				RemoveRequestWaitType(RequestWaitType.BuildFacility);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// On success the building leaves the drawing and the model first, and only then are town info
	/// and the new points requested.
	/// </summary>
	private void RequestRemoveFacility(int townItemId)
	{
		RemoveFacility request = new RemoveFacility();
		request.request.townItemId = townItemId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			// Mode and fill colours are cleared before the status check, so a failed removal also
			// leaves the selection state.
			ClearMode();
			ClearDisplay();
			RemoveFacility.Response response = s.responseObject as RemoveFacility.Response;
			if (response.status == 0)
			{
				RemoveCapitalizedFacility(townItemId);
				RequestGetHomeTownInfo(isBackground: true);
				StartCoroutine(CoProcessPointInfo(response.pointInfo));
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// gp must hold at least two points: the start and end of a straight road segment.
	/// </summary>
	public void RequestBuildRoad(List<GridPoint> gp, Action action = null)
	{
		BuildRoad buildRoad = new BuildRoad();
		buildRoad.request.startX = gp[0].x;
		buildRoad.request.startY = gp[0].y;
		buildRoad.request.endX = gp[1].x;
		buildRoad.request.endY = gp[1].y;
		ProtocolManager.Request(buildRoad);
		buildRoad.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			BuildRoad.Response response = (BuildRoad.Response)s.responseObject;
			if (response.status == 0)
			{
				// On success the mode clears here. On failure the CancelPutPath cue below ends the
				// placement instead.
				ClearMode();
				RequestGetHomeTownInfo(isBackground: true);
				StartCoroutine(CoProcessPointInfo(response.pointInfo));
				action.Call();
			}
			else
			{
				// A failed road request cancels the path being placed in the draw scene.
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelPutPath));
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Cost scales with the path length. For example, a unit cost of 5 over a length of 4 gives 20.
	/// </summary>
	private int BuildRoadCostYP()
	{
		return MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.roadBuildCost * drawScene.pathLength(pathPosition[0], pathPosition[1]);
	}

	/// <summary>
	/// Same product, using the MP unit cost. A roadBuildMp of 3 over a length of 4 gives 12.
	/// </summary>
	private int BuildRoadCostMP()
	{
		return MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.roadBuildMp * drawScene.pathLength(pathPosition[0], pathPosition[1]);
	}

	/// <summary>
	/// Same request shape as RequestBuildRoad, so gp also needs its two end points in the first two
	/// entries.
	/// </summary>
	public void RequestRemoveRoad(List<GridPoint> gp, Action action = null)
	{
		RemoveRoad removeRoad = new RemoveRoad();
		removeRoad.request.startX = gp[0].x;
		removeRoad.request.startY = gp[0].y;
		removeRoad.request.endX = gp[1].x;
		removeRoad.request.endY = gp[1].y;
		ProtocolManager.Request(removeRoad);
		removeRoad.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			RemoveRoad.Response response = (RemoveRoad.Response)s.responseObject;
			if (response.status == 0)
			{
				// The draw worker clears the roads and the path highlight, the mode returns to
				// rest and the round paths are recomputed, all before town info and points are
				// refreshed.
				drawScene.ClearRoad();
				drawScene.ClearHighlightPath();
				ClearMode();
				drawScene.UpdateRoundPath();
				RequestGetHomeTownInfo(isBackground: true);
				StartCoroutine(CoProcessPointInfo(response.pointInfo));
				action.Call();
			}
			else
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelPutPath));
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Stores the point info and updates the top bar widgets. finishedAct runs only on status 0. On
	/// failure the error dialog shows and finishedAct never runs.
	/// </summary>
	private void RequestGetPointInfo(bool isBackground, Action finishedAct = null)
	{
		GetPointInfo request = new GetPointInfo();
		if (isBackground)
		{
			ProtocolManager.RequestBackground(request);
		}
		else
		{
			ProtocolManager.Request(request);
		}
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetPointInfo.Response response = s.responseObject as GetPointInfo.Response;
			if (response.status == 0)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
				// topBar is used without a check, so it must be set by the time the response
				// arrives.
				topBar.UpdateWidgets();
				finishedAct?.Invoke();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// On success the draw worker enters DisplayPopup before the caller's action runs.
	/// </summary>
	private void RequestGetBuildFacilityList(Action<GetBuildFacilityList.Response> action = null)
	{
		GetBuildFacilityList request = new GetBuildFacilityList();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetBuildFacilityList.Response response = s.responseObject as GetBuildFacilityList.Response;
			if (response.status == 0)
			{
				drawScene.Mode = TownDrawModeType.DisplayPopup;
				action.Call(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// The callback receives the whole service object and not only its response. Later handlers can
	/// then read request.townItemId together with the response, as
	/// OnReceivedCue_RequestLevelupFacility does.
	/// </summary>
	private void RequestGetFacilityDetail(long townItemId, Action<GetFacilityDetail> action = null)
	{
		GetFacilityDetail service = new GetFacilityDetail();
		service.request.townItemId = townItemId;
		ProtocolManager.Request(service);
		service.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetFacilityDetail.Response response = s.responseObject as GetFacilityDetail.Response;
			if (response.status == 0)
			{
				action.Call(service);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Only townItemId goes into the request. On success costMp drives the top-bar animation and
	/// the action runs. On failure the LevelupFacility wait entry is removed, because the
	/// success-only follow-up refresh that would remove it never starts.
	/// </summary>
	private void RequestLevelupFacility(long townItemId, string compTime, int costMp, Action<LevelupFacility.Response> action = null)
	{
		LevelupFacility request = new LevelupFacility();
		request.request.townItemId = townItemId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			LevelupFacility.Response response = s.responseObject as LevelupFacility.Response;
			if (response.status == 0)
			{
				ClearMode();
				int mp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;
				// The top bar animates from the current MP to MP minus the level-up cost. The
				// authoritative points then arrive through CoProcessPointInfo.
				HomeTownUITopBarPanel.SendUpdatePoint send = new HomeTownUITopBarPanel.SendUpdatePoint(TopBarSceneWorker.PointType.MP, mp, mp - costMp);
				PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint).With(send));
				StartCoroutine(CoProcessPointInfo(response.pointInfo));
				action.Call(response);
			}
			else
			{
				RemoveRequestWaitType(RequestWaitType.LevelupFacility);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// The action runs only on status 0. On failure the LevelupTeamFacility wait entry is removed
	/// before the error dialog shows.
	/// </summary>
	private void RequestLevelupBallClubFacility(int type, int yp, Action onAction)
	{
		LevelupTeamFacility request = new LevelupTeamFacility();
		request.request.type = type;
		request.request.yp = yp;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			LevelupTeamFacility.Response response = s.responseObject as LevelupTeamFacility.Response;
			if (response.status == 0)
			{
				onAction?.Invoke();
			}
			else
			{
				RemoveRequestWaitType(RequestWaitType.LevelupTeamFacility);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Finishes a construction task at once by spending yc. On status 0 the points are processed,
	/// the task list is reloaded for the task panel, and the action runs. EBuildYcLack and
	/// EBuildMismatchCost each open the caution panel with their own window type. Status 111 shows
	/// its dialog and reloads points, and any other status shows the generic server error.
	/// </summary>
	private void RequestCompleteBuildFacility(long taskId, int yc, Action action = null)
	{
		CompleteBuildFacility request = new CompleteBuildFacility();
		request.request.taskId = taskId;
		request.request.yc = yc;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			CompleteBuildFacility.Response response = s.responseObject as CompleteBuildFacility.Response;
			if (response.status == 0)
			{
				StartCoroutine(CoProcessPointInfo(response.pointInfo));
				RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
				{
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskPanel).With(res));
				});
				action?.Call();
			}
			else if (response.status == (int)StatusCode.EBuildYcLack)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenCoutionPanel).With(new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateYC)));
			}
			else if (response.status == (int)StatusCode.EBuildMismatchCost)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenCoutionPanel).With(new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.ChangeImmediateYC)));
			}
			else if (response.status == (int)StatusCode.PointOrEpisodeInsufficiency_111)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(StatusCode.PointOrEpisodeInsufficiency_111);
				RequestGetPointInfo(false);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Cancels a construction task. On success the matching local task is looked up, then the task
	/// list is reloaded for the panel.
	/// </summary>
	private void RequestCancelBuildFacility(long taskId, Action<TaskInfo> action = null)
	{
		CancelBuildFacility request = new CancelBuildFacility();
		request.request.taskId = taskId;
		ProtocolManager.Request(request);
		// Captured outside the callback. It stays null on failure or when the task is no longer
		// held locally, and in either case the action is not called.
		TaskInfo taskInfo = null;
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			CancelBuildFacility.Response response = s.responseObject as CancelBuildFacility.Response;
			if (response.status == 0)
			{
				// The local list is searched before the reload replaces it, so the cancelled task
				// can still be found.
				foreach (TaskInfo item in MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo)
				{
					if (taskId == item.taskId)
					{
						taskInfo = item;
						break;
					}
				}
				RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
				{
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskPanel).With(res));
				});
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
			// Runs right after the reload is requested, without waiting for its response.
			if (action != null && taskInfo != null)
			{
				action(taskInfo);
			}
		};
	}

	/// <summary>
	/// Reloads the construction task list. Only unfinished tasks are kept in both the model and the
	/// response, and construction sound is updated when the UI worker exists. The action runs only
	/// on status 0.
	/// </summary>
	private void RequestGetTaskInfo(Action<GetTaskInfo.Response> action = null)
	{
		GetTaskInfo request = new GetTaskInfo();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetTaskInfo.Response response = s.responseObject as GetTaskInfo.Response;
			if (response.status == 0)
			{
				// The filtered list is written back into the response too, so callers receive the
				// same tasks as the model.
				List<TaskInfo> collection = HomeTownSceneExtension.RemoveFinishedTask(response.taskInfo);
				MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = (response.taskInfo = collection);
				if ((bool)UIScene)
				{
					BuildingCountDownTask.FixConstructionSe();
				}
				action?.Call(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Only item id, start cell and direction go into the request. On success town info and points
	/// are refreshed.
	/// </summary>
	private void RequestMoveFacility(long townItemId, int startX, int startY, int direction, int facilityId, string compTime, Action action = null)
	{
		MoveFacility request = new MoveFacility();
		request.request.townItemId = townItemId;
		request.request.startX = startX;
		request.request.startY = startY;
		request.request.direction = direction;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			// The mode is cleared and the action runs whether or not the move succeeded, so the
			// caller always gets a finish notification.
			ClearMode();
			MoveFacility.Response response = s.responseObject as MoveFacility.Response;
			if (response.status == 0)
			{
				RequestGetHomeTownInfo(isBackground: true);
				StartCoroutine(CoProcessPointInfo(response.pointInfo));
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
			action.Call();
		};
	}

	/// <summary>
	/// The action runs only on status 0.
	/// </summary>
	private void RequestBulkCheckFacilityEvent(Action<BulkCheckFacilityEvent.Response> action = null)
	{
		BulkCheckFacilityEvent request = new BulkCheckFacilityEvent();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			BulkCheckFacilityEvent.Response response = s.responseObject as BulkCheckFacilityEvent.Response;
			if (response.status == 0)
			{
				action.Call(response);
				return;
			}
			// Status 1220 shows its own dialog and re-enables zoom, which the caller disabled
			// before sending.
			if (response.status == (int)StatusCode.NoBuildBulkTarget_1220)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(StatusCode.NoBuildBulkTarget_1220, delegate
				{
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(true));
				});
				return;
			}
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
		};
	}

	/// <summary>
	/// Adds construction task frames. On success the task list is reloaded for the panel, and the
	/// action runs without waiting for that reload.
	/// </summary>
	private void RequestAddConstructionTaskFrame(int frameNum, Action action = null)
	{
		AddConstructionTaskFrame request = new AddConstructionTaskFrame();
		request.request.frameNum = frameNum;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			AddConstructionTaskFrame.Response response = (AddConstructionTaskFrame.Response)s.responseObject;
			if (response.status == 0)
			{
				RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
				{
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskPanel).With(res));
				});
				action?.Call();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// categoryId defaults to 1. OnReceivedCue_InstitutionList passes the integer value of the list
	/// type.
	/// </summary>
	private void RequestGetBuildFacilityListEveryCategory(int categoryId = 1, Action<GetBuildFacilityListEveryCategory.Response> action = null)
	{
		GetBuildFacilityListEveryCategory request = new GetBuildFacilityListEveryCategory();
		request.request.categoryId = categoryId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetBuildFacilityListEveryCategory.Response response = (GetBuildFacilityListEveryCategory.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Call(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Removes the selected building from the drawing and from the model's facility list. Car
	/// categories are recomputed only when the removed facility could supply a car category.
	/// </summary>
	private void RemoveCapitalizedFacility(int townItemId)
	{
		// The selected building is deleted from the drawing whether or not the model holds an
		// entry for townItemId.
		drawScene.DeleteSelectedBuildng();
		FacilityInfo value = null;
		if (MonoBehaviourSingleton<ApplicationModel>.Instance.capitalizedFacilityInfoDictonary.TryGetValue(townItemId, out value))
		{
			MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo.Remove(value);
			if (checkEffectCarCategory(value.facilityId))
			{
				selectCarCategory();
			}
		}
	}

	/// <summary>
	/// The action runs only on status 0.
	/// </summary>
	private void RequestCheckFacilityEvent(long townItemId, Action<CheckFacilityEvent.Response> action = null)
	{
		CheckFacilityEvent request = new CheckFacilityEvent();
		request.request.townItemId = townItemId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			CheckFacilityEvent.Response response = (CheckFacilityEvent.Response)s.responseObject;
			if (response.status == 0)
			{
				if (action != null)
				{
					action(response);
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Builds the table on the first cue and reuses it afterwards. Execute runs the handler
	/// registered for the cue's id.
	/// </summary>
	public void OnReceivedCue(HomeTownUICue cue)
	{
		if (callBackTableHTUI == null)
		{
			callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>
			{
				{
					HomeTownUICue.Id.SelectTask,
					OnReceivedCue_SelectTask
				},
				{
					HomeTownUICue.Id.DecideBuildImmediate,
					OnReceivedCue_DecideBuildImmediate
				},
				{
					HomeTownUICue.Id.DecideBuildImmediateFromSelectedBuilding,
					OnReceivedCue_DecideBuildImmediateFromSelectedBuilding
				},
				{
					HomeTownUICue.Id.DecideBuildCancel,
					OnReceivedCue_DecideBuildCancel
				},
				{
					HomeTownUICue.Id.DecideFrameAdd,
					OnReceivedCue_DecideFrameAdd
				},
				{
					HomeTownUICue.Id.SelectLife,
					delegate(HomeTownUICue x)
					{
						OnReceivedCue_InstitutionList(InstitutionListPanel.ListType.Life, x);
					}
				},
				{
					HomeTownUICue.Id.SelectTraffic,
					delegate(HomeTownUICue x)
					{
						OnReceivedCue_InstitutionList(InstitutionListPanel.ListType.Traffic, x);
					}
				},
				{
					HomeTownUICue.Id.SelectEconomy,
					delegate(HomeTownUICue x)
					{
						OnReceivedCue_InstitutionList(InstitutionListPanel.ListType.Economy, x);
					}
				},
				{
					HomeTownUICue.Id.SelectAmusement,
					delegate(HomeTownUICue x)
					{
						OnReceivedCue_InstitutionList(InstitutionListPanel.ListType.Amusement, x);
					}
				},
				{
					HomeTownUICue.Id.SelectFinishedInst,
					OnReceivedCue_SelectFinishedInst
				},
				{
					HomeTownUICue.Id.SelectCloseTaskPanel,
					OnReceivedCue_SelectCloseTaskPanel
				},
				{
					HomeTownUICue.Id.SelectFollowTownUser,
					delegate(HomeTownUICue x)
					{
						// Visiting a followed town runs the full view-change sequence. The cue
						// parameter carries the followed team's id.
						HomeTownViewType endChangeViewType = HomeTownViewType.Follow;
						IEnumerator endFadeOut = ChangeHomeTownViewEndFadeOut();
						IEnumerator startTips = ChangeHomeTownViewStartTips();
						IEnumerator settingViewType = ChangeHomeTownViewSettingViewType(endChangeViewType, x);
						IEnumerator endChangeView = ChangeHomeTownViewEndChangeView(endChangeViewType);
						IEnumerator endTips = ChangeHomeTownViewEndTips(endChangeViewType);
						IEnumerator endFadeIn = ChangeHomeTownViewEndFadeIn();
						IEnumerator allFinished = ChangeHomeTownViewAllFinished(endChangeViewType);
						StartCoroutine(ChangeHomeTownView(endChangeViewType, endFadeOut, startTips, settingViewType, endChangeView, endTips, endFadeIn, allFinished));
					}
				},
				{
					HomeTownUICue.Id.ReturnMyHomeTown,
					OnReceivedCue_ReturnMyHomeTown
				}
			};
		}
		callBackTableHTUI.Execute(cue);
	}

	/// <summary>
	/// Closing the task panel refreshes the status first, and town info is requested from inside
	/// that callback.
	/// </summary>
	private void OnReceivedCue_SelectCloseTaskPanel(HomeTownUICue cue)
	{
		this.RequestGetUpdateUserStatus(delegate
		{
			RequestGetHomeTownInfo(isBackground: true);
		});
	}

	/// <summary>
	/// Same steps as visiting a followed town, with Own as the target. The cue is passed on, but
	/// the Own path of ChangeHomeTownViewSettingViewType does not read it.
	/// </summary>
	private void OnReceivedCue_ReturnMyHomeTown(HomeTownUICue cue)
	{
		HomeTownViewType endChangeViewType = HomeTownViewType.Own;
		IEnumerator endFadeOut = ChangeHomeTownViewEndFadeOut();
		IEnumerator startTips = ChangeHomeTownViewStartTips();
		IEnumerator settingViewType = ChangeHomeTownViewSettingViewType(endChangeViewType, cue);
		IEnumerator endChangeView = ChangeHomeTownViewEndChangeView(endChangeViewType);
		IEnumerator endTips = ChangeHomeTownViewEndTips(endChangeViewType);
		IEnumerator endFadeIn = ChangeHomeTownViewEndFadeIn();
		IEnumerator allFinished = ChangeHomeTownViewAllFinished(endChangeViewType);
		StartCoroutine(ChangeHomeTownView(endChangeViewType, endFadeOut, startTips, settingViewType, endChangeView, endTips, endFadeIn, allFinished));
	}

	/// <summary>
	/// Requests the facilities of one category, then opens the list panel with the response and
	/// that category.
	/// </summary>
	private void OnReceivedCue_InstitutionList(InstitutionListPanel.ListType type, HomeTownUICue cue)
	{
		RequestGetBuildFacilityListEveryCategory((int)type, delegate(GetBuildFacilityListEveryCategory.Response res)
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenInstitutionListPanel).With(new InstitutionListPanel.InstListData(res, type)));
		});
	}

	/// <summary>
	/// Reloads the task list before opening the task panel with it.
	/// </summary>
	private void OnReceivedCue_SelectTask(HomeTownUICue cue)
	{
		RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenTaskPanel).With(res));
		});
	}

	/// <summary>
	/// The cue parameter must be an ImmediateParam. After completion, town info is requested and
	/// the UI is told which task finished.
	/// </summary>
	private void OnReceivedCue_DecideBuildImmediate(HomeTownUICue cue)
	{
		InstitutionTaskConfPanel.ImmediateParam param = (InstitutionTaskConfPanel.ImmediateParam)cue.parameter;
		RequestCompleteBuildFacility(param.taskId, param.yc, delegate
		{
			RequestGetHomeTownInfo(isBackground: true);
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CompleteBuildImmediate).With(param.taskId));
		});
	}

	private void OnReceivedCue_DecideBuildImmediateFromSelectedBuilding(HomeTownUICue cue)
	{
		InstitutionTaskConfPanel.ImmediateParam param = (InstitutionTaskConfPanel.ImmediateParam)cue.parameter;
		// Looks up the task before the request, because the completion refreshes task info and the
		// task may be gone by the time the callback runs.
		List<TaskInfo> task = MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.FindAll((TaskInfo x) => x.taskId == param.taskId);
		RequestCompleteBuildFacility(param.taskId, param.yc, delegate
		{
			RequestGetHomeTownInfo(isBackground: true);
			if (task.Count > 0)
			{
				TownInformationIcon.PostData send = new TownInformationIcon.PostData(task[0].townItemId, TownInformationIcon.IconType.Completion, (FacilityKind)task[0].facilityKind);
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetConfirmBuildState).With(send));
			}
		});
	}

	/// <summary>
	/// The cue parameter is the task id as a boxed long. The completion cue is posted only when the
	/// task was found locally.
	/// </summary>
	private void OnReceivedCue_DecideBuildCancel(HomeTownUICue cue)
	{
		RequestCancelBuildFacility((long)cue.parameter, delegate(TaskInfo taskInfo)
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CompleteBuildCancel).With(taskInfo));
		});
	}

	/// <summary>
	/// The cue parameter is the frame count as a boxed int.
	/// </summary>
	private void OnReceivedCue_DecideFrameAdd(HomeTownUICue cue)
	{
		RequestAddConstructionTaskFrame((int)cue.parameter, delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CompleteFrameAdd));
		});
	}

	/// <summary>
	/// Loads the list of finished facilities and passes it on in a HomeTown cue.
	/// </summary>
	private void OnReceivedCue_SelectFinishedInst(HomeTownUICue cue)
	{
		RequestGetHomeTownFacilities(delegate(GetHomeTownFacilities.Response res)
		{
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishGetHomeTownFacilitiesList).With(res));
		});
	}

	/// <summary>
	/// Static, so code without an instance, such as ChangeHomeTownSe, can branch on the view.
	/// </summary>
	public static bool IsHomeTownViewTypeOwn()
	{
		return CurrentHomeTownViewType == HomeTownViewType.Own;
	}

	/// <summary>
	/// Shared fade-out, load and fade-in sequence for switching between the own town and a followed
	/// town. The optional steps run in order: after fade-out, after tips start, while loading,
	/// after the view cue, after tips end, after fade-in, and at the very end. A null step is
	/// skipped.
	/// </summary>
	private IEnumerator ChangeHomeTownView(HomeTownViewType viewType, IEnumerator endFadeOut = null, IEnumerator startTips = null, IEnumerator settingViewType = null, IEnumerator endChangeView = null, IEnumerator endTips = null, IEnumerator endFadeIn = null, IEnumerator allFinished = null)
	{
		// Zoom stays off during the switch. For a Follow target, the end-tips step turns it back
		// on.
		PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));
		HomeTownUISceneWorker htUIScene = SceneManager.FindWorker<HomeTownUISceneWorker>();
		GameObject inputGurad = null;
		if (htUIScene != null)
		{
			// Full-screen collider at panel depth 10000 that swallows taps while the view changes.
			// It is destroyed once the new town and cars are placed.
			inputGurad = NGUITools.AddChild(htUIScene.Root.gameObject);
			BoxCollider coll = inputGurad.AddComponent<BoxCollider>();
			UIPanel widget = inputGurad.AddComponent<UIPanel>();
			UILayeredWindow layerdWindow = inputGurad.AddComponent<UILayeredWindow>();
			widget.depth = 10000;
			inputGurad.name = "ChangeViewCollider";
		}
		// The top bar is pushed far back for the length of the switch. Both the final step and
		// ChangeHomeTownViewAllFinished call UndoTopBarDepth.
		WindowManager.ChangeTopBarDepth(-1000000, false);
		TopBarSceneWorker topBarScene = SceneManager.FindWorker<TopBarSceneWorker>();
		if (topBarScene != null)
		{
			topBarScene.HelpButton.Push();
		}
		yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeOut(0.4f));
		if (endFadeOut != null)
		{
			yield return StartCoroutine(endFadeOut);
		}
		yield return new WaitForSeconds(1f);
		ProgressHelper.BeginTips();
		if (topBarScene != null)
		{
			topBarScene.HelpButton.Pop();
		}
		if (startTips != null)
		{
			yield return StartCoroutine(startTips);
		}
		// The view type is switched while the screen is faded out. The settingViewType step and
		// every cue handler after it then read the new Own/Follow value and load the matching town
		// data.
		CurrentHomeTownViewType = viewType;
		if (settingViewType != null)
		{
			yield return StartCoroutine(settingViewType);
		}
		// The view-change cue is awaited, so its receivers finish reloading before the
		// end-change-view step runs.
		SimpleTask task = PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.ChangeHomeTownView));
		yield return WaitTask(task);
		if (endChangeView != null)
		{
			yield return StartCoroutine(endChangeView);
		}
		// Cars are recalculated only after the view type and town data are final, because both
		// selectCarCategory and putCar read the current view's facility, population and road data.
		selectCarCategory();
		putCar();
		if (inputGurad != null)
		{
			UnityEngine.Object.Destroy(inputGurad);
		}
		yield return new WaitForSeconds(2f);
		ProgressHelper.EndTips();
		if (endTips != null)
		{
			yield return StartCoroutine(endTips);
		}
		yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));
		if (endFadeIn != null)
		{
			yield return StartCoroutine(endFadeIn);
		}
		yield return new WaitForSeconds(0.5f);
		WindowManager.UndoTopBarDepth();
		if (allFinished != null)
		{
			yield return StartCoroutine(allFinished);
		}
	}

	private IEnumerator ChangeHomeTownViewEndFadeOut()
	{
		yield break;
	}

	private IEnumerator ChangeHomeTownViewStartTips()
	{
		yield break;
	}

	/// <summary>
	/// Follow loads the visited team's data, using the friend-list data carried in the cue. Own
	/// refreshes the status without the display refresh, posts the task-count cue, then reloads the
	/// follow list without the open animation.
	/// </summary>
	private IEnumerator ChangeHomeTownViewSettingViewType(HomeTownViewType viewType, HomeTownUICue cue)
	{
		EventTrainingCampSceneWorker worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
		if (viewType == HomeTownViewType.Follow)
		{
			// Zoom and position are saved only outside the training-camp event, so returning home
			// can restore them.
			if (!worker)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SaveZoomAndPositionRate));
			}
			HomeTownFriendListPanel.PostData postData = (HomeTownFriendListPanel.PostData)cue.parameter;
			yield return StartCoroutine(SelectFollowTownUserRequestRoutine(postData.teamId));
			yield break;
		}
		bool isFinished = false;
		this.RequestGetUpdateUserStatus(delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
			isFinished = true;
		}, isUpdatePoint: true, isUseCoUpdateStatus: false);
		while (!isFinished)
		{
			yield return null;
		}
		yield return StartCoroutine(RequestGetFollowTownList(false));
	}

	/// <summary>
	/// Loads the followed town step by step: home-town info, team facilities,
	/// user/map/road/facility info, then monument status. Each step waits for its callback, so a
	/// failed request leaves the routine waiting.
	/// </summary>
	private IEnumerator SelectFollowTownUserRequestRoutine(long teamId)
	{
		// Captured once, so every callback below writes into the same model instance.
		ApplicationModel appModel = MonoBehaviourSingleton<ApplicationModel>.Instance;
		bool follow_user_info = true;
		RequestGetFollowUserHomeTownInfo(teamId, delegate(GetFollowUserHomeTownInfo.Response response)
		{
			follow_user_info = false;
			appModel.followHometownInfo = response;
		});
		while (follow_user_info)
		{
			yield return null;
		}
		bool follow_user_facilyty = true;
		RequestGetFollowUserPreparationTeamfacility(teamId, delegate(GetFollowUserPreparationTeamfacility.Response response)
		{
			follow_user_facilyty = false;
			appModel.teamFacilityConditionList = response.teamFacilityConditionList;
		});
		while (follow_user_facilyty)
		{
			yield return null;
		}
		bool is_request_getinfo = true;
		RequestGetFollowUserInformation(teamId, delegate(GetFollowUserInformation.Response response)
		{
			appModel.followUserInfo = response.userInfo;
			appModel.followPointInfo = response.pointInfo;
			appModel.followMapInfo = response.mapInfo;
			appModel.followRoadInfo = response.roadInfo;
			appModel.followUserFacilityInfo = response.followUserFacilityInfo;
			// Follow-user facilities are converted to FacilityInfo so the car and drawing code can
			// treat them like own facilities.
			List<FacilityInfo> list = new List<FacilityInfo>();
			foreach (FollowUserFacilityInfo item in appModel.followUserFacilityInfo)
			{
				list.Add(HomeTownSceneExtension.ToFacilityInfo(item));
			}
			appModel.followFacilityInfo = list;
			is_request_getinfo = false;
		});
		while (is_request_getinfo)
		{
			yield return null;
		}
		bool isMonument = true;
		RequestUpdateMonumentStatus(teamId, false, delegate(int monumentStatus)
		{
			// The monument status is stored only when the team is not the player's own.
			if (teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
			{
				appModel.followMonumentStatus = monumentStatus;
			}
			isMonument = false;
		});
		while (isMonument)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Outside the training-camp event, the camera zoom is reset through a cue, and saved
	/// preferences are used only for Own. Inside the event, the music switches to the home-town
	/// screen on a visit and to the training camp on return, sound effects start or stop to match,
	/// and the camera zoom is reset at once.
	/// </summary>
	private IEnumerator ChangeHomeTownViewEndChangeView(HomeTownViewType viewType)
	{
		EventTrainingCampSceneWorker worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
		HomeTownUISceneWorker htUIScene = SceneManager.FindWorker<HomeTownUISceneWorker>();
		// Saved zoom preferences are applied only when returning to the own town.
		bool usePrefsVal = HomeTownViewType.Own == viewType;
		if (worker == null)
		{
			yield return PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.InitalizeCameraZoom).With(usePrefsVal));
		}
		else
		{
			if (viewType == HomeTownViewType.Follow)
			{
				MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(ScenePattern.HomeTown_UI);
				if (htUIScene != null)
				{
					htUIScene.StartSe();
				}
			}
			else
			{
				MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(ScenePattern.TrainingCamp);
				HomeTownUISceneWorker.StopSe();
				yield return new WaitForSeconds(0.5f);
			}
			if (drawScene != null)
			{
				drawScene.InitializeCameraZoomImmediate();
			}
		}
	}

	/// <summary>
	/// For Own, the camp objects fade back in when the event worker exists, and the friend list
	/// panel plays. For Follow, zoom is enabled again and the draw mode is set to Normal. Both
	/// paths end with a fade-in.
	/// </summary>
	private IEnumerator ChangeHomeTownViewEndTips(HomeTownViewType viewType)
	{
		EventTrainingCampSceneWorker worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
		if (viewType == HomeTownViewType.Own)
		{
			if (worker != null)
			{
				StartCoroutine(worker.ChangeAlphaFollow(isActiveCampObj: true));
				// Waits one frame after starting the alpha change, not until it finishes.
				yield return null;
			}
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.PlayFriendListPanel));
		}
		else
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(true));
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
		}
		yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));
	}

	private IEnumerator ChangeHomeTownViewEndFadeIn()
	{
		yield break;
	}

	/// <summary>
	/// Final step of a view change. It also reopens the menu panel.
	/// </summary>
	private IEnumerator ChangeHomeTownViewAllFinished(HomeTownViewType viewType)
	{
		WindowManager.UndoTopBarDepth();
		HomeTownUIMenuPanel.IsOpen = true;
		EventTrainingCampSceneWorker worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
		if ((bool)worker)
		{
			// Within the training-camp event, isHomeTown is true while visiting a followed town
			// and false when back in the own town.
			isHomeTown = (viewType != HomeTownViewType.Own);
		}
		yield break;
	}

	/// <summary>
	/// Used when a visit is cut short: it resets the camera, destroys the home-town UI worker, and
	/// refreshes status before moving to the top scene.
	/// </summary>
	private IEnumerator ChangeHomeTownViewInvitationErrorSettingViewType()
	{
		TownDrawSceneWorker townDraw = SceneManager.FindWorker<TownDrawSceneWorker>();
		if (townDraw != null)
		{
			townDraw.InitializeCameraZoomImmediate();
		}
		HomeTownUISceneWorker htWorker = SceneManager.FindWorker<HomeTownUISceneWorker>();
		if (htWorker != null)
		{
			// Both the worker's root and the worker's own object are destroyed.
			UnityEngine.Object.Destroy(htWorker.Root.gameObject);
			UnityEngine.Object.Destroy(htWorker.gameObject);
		}
		bool isFinished = false;
		this.RequestGetUpdateUserStatus(delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
			isFinished = true;
		}, isUpdatePoint: true, isUseCoUpdateStatus: false);
		while (!isFinished)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Restores the top bar depth, then moves to the top scene.
	/// </summary>
	private IEnumerator ChangeHomeTownViewInvitationErrorEndFadeIn()
	{
		WindowManager.UndoTopBarDepth();
		yield return SceneManager.ChangeScene(ScenePattern.Top);
	}

	/// <summary>
	/// Runs the switch back to Own with only the two error steps; the other hooks are null and are
	/// skipped. RequestCheckFollowUserFacilityEvent starts it after the visit-timeout dialogs
	/// close.
	/// </summary>
	private IEnumerator StartImmediateHomeTown()
	{
		IEnumerator endFadeOut = null;
		IEnumerator startTips = null;
		IEnumerator settingViewType = ChangeHomeTownViewInvitationErrorSettingViewType();
		IEnumerator endChangeView = null;
		IEnumerator endTips = null;
		IEnumerator endFadeIn = ChangeHomeTownViewInvitationErrorEndFadeIn();
		IEnumerator allFinished = null;
		yield return StartCoroutine(ChangeHomeTownView(HomeTownViewType.Own, endFadeOut, startTips, settingViewType, endChangeView, endTips, endFadeIn, allFinished));
	}

	/// <summary>
	/// Same lazy table as the UI dispatcher, here for HomeTown cues.
	/// </summary>
	public void OnReceivedCue(HomeTownCue cue)
	{
		if (callBackTableHT == null)
		{
			callBackTableHT = new Cue.CallBackTable<HomeTownCue>
			{
				{
					HomeTownCue.Id.RequestBuildRoad,
					OnReceivedCue_RequestBuildRoad
				},
				{
					HomeTownCue.Id.RequestRemoveRoad,
					OnReceivedCue_RequestRemoveRoad
				},
				{
					HomeTownCue.Id.RequestFacilityDetail,
					OnReceivedCue_RequestFacilityDetail
				},
				{
					HomeTownCue.Id.RequestLevelupFacility,
					OnReceivedCue_RequestLevelupFacility
				},
				{
					HomeTownCue.Id.RequestMoveFacility,
					OnReceivedCue_RequestMoveFacility
				},
				{
					HomeTownCue.Id.RequestBuildFacility,
					OnReceivedCue_RequestBuildFacility
				},
				{
					HomeTownCue.Id.RequestLevelupBallClubFacility,
					OnReceivedCue_RequestLevelupBallClubFacility
				},
				{
					HomeTownCue.Id.RequestUpdateUserStatus,
					OnReceivedCue_RequestUpdateUserStatus
				},
				{
					HomeTownCue.Id.RequestCheckFacilityEvent,
					OnReceivedCue_RequestCheckFacilityEvent
				},
				{
					HomeTownCue.Id.RequestGetTaskInfo,
					delegate
					{
						OnReceivedCue_RequestGetTaskInfo();
					}
				},
				{
					HomeTownCue.Id.FinishInstTask,
					delegate
					{
						StartCoroutine(FinishInstitutionTask(null));
					}
				},
				{
					HomeTownCue.Id.RequestGetConfirmBuildState,
					OnReceivedCue_RequestGetConfirmBuildState
				},
				{
					HomeTownCue.Id.RequestMoveFacilityToWarehouse,
					OnReceivedCue_RequestMoveFacilityToWarehouse
				},
				{
					HomeTownCue.Id.RequestGetWarehouseInfomation,
					OnReceivedCue_RequestGetWarehouseInfomation
				},
				{
					HomeTownCue.Id.RequestMoveFacilityFromWarehouse,
					OnReceivedCue_RequestMoveFacilityFromWarehouse
				},
				{
					HomeTownCue.Id.RequestGetMpRecoverTicketInfo,
					OnReceivedCue_RequestGetMpRecoverTicketInfo
				},
				{
					HomeTownCue.Id.RequestExecuteMpRecover,
					OnReceivedCue_RequestExecuteMpRecover
				},
				{
					HomeTownCue.Id.RequestGetFollowTownList,
					delegate(HomeTownCue x)
					{
						// The parameter is a boxed bool telling the friend list whether to open
						// with its animation.
						StartCoroutine(RequestGetFollowTownList((bool)x.parameter));
					}
				},
				{
					HomeTownCue.Id.RequestGetUseSCCount,
					OnReceivedCue_RequestGetUseSCCount
				},
				{
					HomeTownCue.Id.RequestGetHomeTownInfo,
					OnReceivedCue_RequestGetHomeTownInfo
				},
				{
					HomeTownCue.Id.RequestFollowTownEventInfo,
					OnReceivedCue_RequestGetFollowTownEventInfo
				},
				{
					HomeTownCue.Id.RequestConfirmNewFacility,
					OnReceivedCue_RequestConfirmNewFacility
				},
				{
					HomeTownCue.Id.RequestBulkCheckFacilityEvent,
					OnReceivedCue_RequestBulkCheckFacilityEvent
				}
			};
		}
		callBackTableHT.Execute(cue);
	}

	/// <summary>
	/// The task panel is updated only when it is open, but the model's task list is replaced either
	/// way.
	/// </summary>
	private void OnReceivedCue_RequestGetTaskInfo()
	{
		RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
		{
			if (InstitutionTaskPanel.IsOpen)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskPanel).With(res));
			}
		});
	}

	/// <summary>
	/// Building and removal both end with the FinishBuildRoad cue, which is posted only on success.
	/// </summary>
	private void OnReceivedCue_RequestBuildRoad(HomeTownCue cue)
	{
		List<GridPoint> list = (List<GridPoint>)cue.parameter;
		RequestBuildRoad(list, delegate
		{
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishBuildRoad));
		});
	}

	private void OnReceivedCue_RequestRemoveRoad(HomeTownCue cue)
	{
		List<GridPoint> gp = (List<GridPoint>)cue.parameter;
		RequestRemoveRoad(gp, delegate
		{
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishBuildRoad));
		});
	}

	/// <summary>
	/// In the own town the detail comes from the server. In a followed town it is built from the
	/// loaded follow facility list, without any request.
	/// </summary>
	private void OnReceivedCue_RequestFacilityDetail(HomeTownCue cue)
	{
		DrawnBuilding building = (DrawnBuilding)cue.parameter;
		if (IsHomeTownViewTypeOwn())
		{
			RequestGetFacilityDetail(building.itemId, delegate(GetFacilityDetail res)
			{
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishGetFacilityDetail).With(res));
			});
			return;
		}
		List<FollowUserFacilityInfo> followUserFacilityInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.followUserFacilityInfo;
		List<FollowUserFacilityInfo> list = followUserFacilityInfo.FindAll((FollowUserFacilityInfo x) => x.townItemId == building.itemId);
		if (list.Count == 0)
		{
			// A building tapped in a followed town that is not in the loaded follow list sends the
			// player back to the login scene.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton("エラー", "エラーが発生しました。タイトルに戻ります。", "OK", delegate
			{
				SceneManager.ResetScene(ScenePattern.Login);
			});
		}
		else
		{
			InstitutionInformationPanel.SendData data = new InstitutionInformationPanel.SendData(InstitutionInformationPanel.WindowType.Follow, list[0].ToGetFacilityDetail());
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenInstitutionInfo).With(data));
		}
	}

	private void OnReceivedCue_RequestLevelupFacility(HomeTownCue cue)
	{
		GetFacilityDetail detail = (GetFacilityDetail)cue.parameter;
		// Marks a level-up as in flight until the follow-up status refresh, or a failure, removes
		// the mark.
		AddRequestWaitType(RequestWaitType.LevelupFacility);
		// levelCost.mp feeds the top-bar animation, and compTime is passed along as well.
		RequestLevelupFacility(detail.request.townItemId, detail.response.levelCost.compTime, detail.response.levelCost.mp, delegate
		{
			this.RequestGetUpdateUserStatus(delegate
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
				RemoveRequestWaitType(RequestWaitType.LevelupFacility);
			}, isUpdatePoint: false, isUseCoUpdateStatus: true);
			RequestGetHomeTownInfo(isBackground: true);
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishLevelupFacility).With(detail));
		});
	}

	/// <summary>
	/// posInfo is captured and posted back unchanged with the finish cue.
	/// </summary>
	private void OnReceivedCue_RequestMoveFacility(HomeTownCue cue)
	{
		TownDrawSceneWorker.BuildFacilityPosition posInfo = (TownDrawSceneWorker.BuildFacilityPosition)cue.parameter;
		RequestMoveFacility(posInfo.itemId, posInfo.startX, posInfo.startY, posInfo.direction, posInfo.facilityId, posInfo.compTime, delegate
		{
			PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.FinishMoveFacility).With(posInfo));
		});
	}

	private void OnReceivedCue_RequestBuildFacility(HomeTownCue cue)
	{
		TownDrawSceneWorker.BuildFacilityPosition posInfo = (TownDrawSceneWorker.BuildFacilityPosition)cue.parameter;
		// Input is blocked until the build succeeds. On failure the guard is not lifted here.
		WindowManager.InputGuard(true);
		int mp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;
		int costMp = posInfo.costMp;
		// Computed before the request, from the MP held at that moment and the cost.
		HomeTownUITopBarPanel.SendUpdatePoint send = new HomeTownUITopBarPanel.SendUpdatePoint(TopBarSceneWorker.PointType.MP, mp, mp - costMp);
		AddRequestWaitType(RequestWaitType.BuildFacility);
		RequestBuildFacility(posInfo.facilityId, posInfo.startX, posInfo.startY, posInfo.direction, delegate(BuildFacility.Response response)
		{
			// The MP animation uses values computed before the request, so it runs from the MP
			// held when the build was chosen.
			PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint).With(send));
			RequestGetHomeTownInfo(isBackground: true);
			this.RequestGetUpdateUserStatus(delegate
			{
				RemoveRequestWaitType(RequestWaitType.BuildFacility);
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
			}, isUpdatePoint: false, isUseCoUpdateStatus: true);
			// The new building's item id is known only from the response, so it is set before
			// FinishRequestBuildFacility is posted.
			posInfo.itemId = response.townItemId;
			StartCoroutine(CoProcessPointInfo(response.pointInfo));
			PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.FinishRequestBuildFacility).With(posInfo));
			WindowManager.InputGuard(false);
		});
	}

	private void OnReceivedCue_RequestLevelupBallClubFacility(HomeTownCue cue)
	{
		DrawnBuilding drawn = (DrawnBuilding)cue.parameter;
		AddRequestWaitType(RequestWaitType.LevelupTeamFacility);
		// The team-facility type is sent through itemId, and the yp sent is 0. The status refresh
		// below starts without waiting for the level-up response.
		RequestLevelupBallClubFacility((int)drawn.itemId, 0, delegate
		{
			WindowManager.InputGuard(true);
			PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.FinishRequestLevelupBallClubFacility).With(drawn));
			WindowManager.InputGuard(false);
		});
		this.RequestGetUpdateUserStatus(delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
			RemoveRequestWaitType(RequestWaitType.LevelupTeamFacility);
		});
	}

	/// <summary>
	/// Status and task info are requested at the same time, and neither waits for the other.
	/// </summary>
	private void OnReceivedCue_RequestUpdateUserStatus(HomeTownCue cue)
	{
		this.RequestGetUpdateUserStatus(delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
		});
		RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
		{
			if (InstitutionTaskPanel.IsOpen)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskPanel).With(res));
			}
		});
	}

	private void OnReceivedCue_RequestCheckFacilityEvent(HomeTownCue cue)
	{
		TownInformationIcon.PostData data = (TownInformationIcon.PostData)cue.parameter;
		RequestCheckFacilityEvent(data.townItemId, delegate(CheckFacilityEvent.Response res)
		{
			// MiniEvent and MP-type icons refresh the status in place. Other icon types open the
			// event player once the icon's close animation ends.
			if (data.type == TownInformationIcon.IconType.MiniEvent || data.type == TownInformationIcon.IconType.Mp || data.type == TownInformationIcon.IconType.Yp_Mp)
			{
				this.RequestGetUpdateUserStatus(delegate
				{
					PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
				});
				RequestGetHomeTownInfo(isBackground: true);
			}
			else
			{
				StartCoroutine(drawScene.WaitForInfoIconCloseAnimation(delegate
				{
					SceneManager.AddScene(ScenePattern.EventPlayer, new List<EventInfo>
					{
						res.eventInfo
					});
					drawScene.Mode = TownDrawModeType.DisplayPopup;
				}));
			}
			// Posted in both branches right after the branch starts its work, before the event
			// player opens.
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.PostprocessHometownEvent));
		});
	}

	private void OnReceivedCue_RequestGetConfirmBuildState(HomeTownCue cue)
	{
		TownInformationIcon.PostData data = (TownInformationIcon.PostData)cue.parameter;
		WindowManager.InputGuard(true);
		// Facility kinds other than BallClub and Capitalized leave the input guard on.
		if (data.kind == FacilityKind.BallClub)
		{
			// For BallClub, the townItemId field is sent as the team facility type.
			RequestConfirmTeamFacilityStateResut(data.townItemId, delegate(ConfirmTeamFacilityStateResut.Response res)
			{
				// A null response means the request failed. Only the guard is released and nothing
				// else follows.
				if (res == null)
				{
					WindowManager.InputGuard(false);
				}
				else
				{
					FinishRequestGetConfirmBuildState(new BuildedInfo(res.eventInfo, res.facilityInfo));
				}
			});
		}
		else if (data.kind == FacilityKind.Capitalized)
		{
			RequestConfirmFacilityStateResut(data.townItemId, delegate(ConfirmFacilityStateResut.Response res)
			{
				if (res == null)
				{
					WindowManager.InputGuard(false);
				}
				else
				{
					FinishRequestGetConfirmBuildState(new BuildedInfo(res.eventInfo, res.facilityInfo));
				}
			});
		}
	}

	/// <summary>
	/// Shows the result in popup mode with the menu closed. The result cue is posted only after the
	/// status refresh, so its receivers see the new facility and task data. For kind 2, car and
	/// flight object categories are updated after that.
	/// </summary>
	private void FinishRequestGetConfirmBuildState(BuildedInfo buildedInfo)
	{
		drawScene.Mode = TownDrawModeType.DisplayPopup;
		HomeTownUIMenuPanel.IsOpen = false;
		this.RequestGetUpdateUserStatus(delegate
		{
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishRequestGetConfirmBuildState).With(buildedInfo));
			// Kind 2 facilities are the ones that affect cars and flight objects.
			if (buildedInfo.facility.facilityKind == 2)
			{
				if (checkEffectCarCategory(buildedInfo.facility.facilityId))
				{
					selectCarCategory();
				}
				FlightObjectManager.UpdateFlightObjectCategory(buildedInfo.facility, true);
			}
		});
	}

	private void OnReceivedCue_RequestMoveFacilityToWarehouse(HomeTownCue cue)
	{
		GetFacilityDetail detail = (GetFacilityDetail)cue.parameter;
		RequestMoveFacilityToWarehouse(detail.request.townItemId, delegate(MoveFacilityToWarehouse.Response res)
		{
			bool resultFlg = res.status == 0;
			if (resultFlg)
			{
				this.RequestGetUpdateUserStatus(delegate
				{
					RequestGetHomeTownInfo(isBackground: true);
					if (detail.response.facilityKind == 2)
					{
						if (checkEffectCarCategory(detail.response.facilityId))
						{
							selectCarCategory();
						}
						// The removed facility's flight object category is deleted after the car
						// categories are recomputed.
						FlightObjectManager.DeleteFlightObjectCategory(detail.response.facilityId);
					}
				});
			}
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishRequestMoveFacilityToWarehouse).With(resultFlg));
		});
	}

	private void OnReceivedCue_RequestGetWarehouseInfomation(HomeTownCue cue)
	{
		RequestGetWarehouseInfomation(delegate(GetWarehouseInfomation.Response res)
		{
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishRequestGetWarehouseInfomation).With(res));
		});
	}

	/// <summary>
	/// Unlike the move to the warehouse, no finish cue is posted, and car categories are checked
	/// without testing the facility kind.
	/// </summary>
	private void OnReceivedCue_RequestMoveFacilityFromWarehouse(HomeTownCue cue)
	{
		TownDrawSceneWorker.BuildFacilityPosition facility = (TownDrawSceneWorker.BuildFacilityPosition)cue.parameter;
		RequestMoveFacilityFromWarehouse(facility.itemId, facility.startX, facility.startY, facility.direction, delegate(MoveFacilityFromWarehouse.Response res)
		{
			bool resultFlg = res.status == 0;
			if (resultFlg)
			{
				this.RequestGetUpdateUserStatus(delegate
				{
					RequestGetHomeTownInfo(isBackground: true);
					if (checkEffectCarCategory(facility.facilityId))
					{
						selectCarCategory();
					}
					FlightObjectManager.UpdateFlightObjectCategory(facility.facilityId, facility.itemId, true);
				});
			}
		});
	}

	private void OnReceivedCue_RequestGetMpRecoverTicketInfo(HomeTownCue cue)
	{
		// The cue task stays open until the ticket request finishes. When the parameter is invalid
		// it returns early without calling FinishTask.
		cue.StartTask(this);
		// The parameter is expected to be an array: [MpRecoverTarget, opaque value passed through
		// to the shortage panel].
		object[] objArray = (object[])cue.parameter;
		if (objArray == null || objArray.Length < 2)
		{
			return;
		}
		MpRecoverTarget recoverTarget = (MpRecoverTarget)objArray[0];
		object parameter = objArray[1];
		RequestGetMpRecoverTicketInfo(delegate(GetMpRecoverTicketInfo.Response res)
		{
			bool resultFlg = res.status == 0;
			if (resultFlg)
			{
				// The ticket list from the response goes to the shortage panel along with the cost
				// and the close action. The second array element is passed through unchanged.
				HomeTownShortageMpPanel.MpRecoverTicketResponse send = new HomeTownShortageMpPanel.MpRecoverTicketResponse(recoverTarget.costMp, res.mpRecoverTickets, recoverTarget.closeFinishedAct);
				object[] parameter2 = new object[2] { send, parameter };
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenShortageMpPanel).With(parameter2));
				cue.FinishTask(this);
			}
			else
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
				cue.FinishTask(this);
			}
		});
	}

	private void OnReceivedCue_RequestExecuteMpRecover(HomeTownCue cue)
	{
		HomeTownShortageMpPanel.ExecuteMpRecoverPostData postData = (HomeTownShortageMpPanel.ExecuteMpRecoverPostData)cue.parameter;
		RequestExecuteMpRecover((int)postData.recoverType, delegate(ExecuteMpRecover.Response res)
		{
			// Status 111 (shortage) re-fetches points and hands null to the caller. Any other
			// delivered status hands over fresh point info.
			if (res.status == (int)StatusCode.PointOrEpisodeInsufficiency_111)
			{
				RequestGetPointInfo(false, delegate
				{
					if (postData.requestFinishedAction != null)
					{
						postData.requestFinishedAction(null);
					}
				});
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(StatusCode.PointOrEpisodeInsufficiency_111);
			}
			else
			{
				this.RequestGetUpdateUserStatus(delegate(UpdateUserStatus.Response response)
				{
					if (postData.requestFinishedAction != null)
					{
						postData.requestFinishedAction(response.pointInfo);
					}
				});
			}
		});
	}

	/// <summary>
	/// Runs the two follow requests one after the other and posts both responses together. Each
	/// wait ends only when its callback runs, which happens on status 0.
	/// </summary>
	private IEnumerator RequestGetFollowTownList(bool isOpenAnim)
	{
		FollowGetInfo.Response followGetInfo = null;
		bool isFollowGetInfo = true;
		RequestFollowGetInfo(delegate(FollowGetInfo.Response response)
		{
			isFollowGetInfo = false;
			followGetInfo = response;
		});
		while (isFollowGetInfo)
		{
			yield return null;
		}
		GetFollowTownList.Response followGetList = null;
		bool isFollowGetList = true;
		GetFollowTownList(delegate(GetFollowTownList.Response response)
		{
			isFollowGetList = false;
			followGetList = response;
		});
		while (isFollowGetList)
		{
			yield return null;
		}
		HomeTownFriendListPanel.FriendListData send = new HomeTownFriendListPanel.FriendListData(followGetInfo, followGetList, isOpenAnim);
		PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishRequestGetFollowTownList).With(send));
	}

	/// <summary>
	/// The parameter is a boxed bool used as isBackground.
	/// </summary>
	private void OnReceivedCue_RequestGetHomeTownInfo(HomeTownCue cue)
	{
		bool isBackground = (bool)cue.parameter;
		RequestGetHomeTownInfo(isBackground);
	}

	private void OnReceivedCue_RequestGetFollowTownEventInfo(HomeTownCue cue)
	{
		TownInformationIcon.PostData data = (TownInformationIcon.PostData)cue.parameter;
		// Falls back to the currently visited user's team when the icon carries no team id.
		long follow_team_id = ((data.followTeamId > 0) ? data.followTeamId : MonoBehaviourSingleton<ApplicationModel>.Instance.followUserInfo.teamId);
		RequestCheckFollowUserFacilityEvent(follow_team_id, data.townItemId, delegate(CheckFollowUserFacilityEvent.Response res)
		{
			// Camp-invitation icons store the returned invitation card instead of playing an
			// event.
			if (data.type == TownInformationIcon.IconType.CampInvitation)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.invitationCard = res.invitationCard;
				PostCueNR(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.SuccessGetInvitationTicket).With(follow_team_id));
			}
			else
			{
				List<EventInfo> list = new List<EventInfo>();
				list.Add(res.eventInfo);
				drawScene.Mode = TownDrawModeType.DisplayPopup;
				// The event player also receives the visited user's team name and the possession
				// value from the response.
				SceneManager.AddScene(ScenePattern.EventPlayer, list, MonoBehaviourSingleton<ApplicationModel>.Instance.followUserInfo.teamName, res.possession);
			}
		});
	}

	/// <summary>
	/// Confirms the facility by id, then selects it in the institution list using the same panel
	/// data.
	/// </summary>
	private void OnReceivedCue_RequestConfirmNewFacility(HomeTownCue cue)
	{
		InstitutionMiniPanel.SendData data = (InstitutionMiniPanel.SendData)cue.parameter;
		RequestConfirmNewFacility(data.facilityList.facilityId, delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectInstitutionListItem).With(data));
		});
	}

	private void OnReceivedCue_RequestBulkCheckFacilityEvent(HomeTownCue cue)
	{
		PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));
		RequestBulkCheckFacilityEvent(delegate(BulkCheckFacilityEvent.Response res)
		{
			// Both display flags are off, so the point animation, the top-bar update and the icon
			// refresh are posted here by hand. They use the bulk response's points and the status
			// response's facilities.
			this.RequestGetUpdateUserStatus(delegate(UpdateUserStatus.Response updRes)
			{
				int mp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;
				// The instance status refresh does not store pointInfo, so mp is still the locally
				// held value. The animation therefore runs from it to the bulk response's MP.
				HomeTownUITopBarPanel.SendUpdatePoint send = new HomeTownUITopBarPanel.SendUpdatePoint(TopBarSceneWorker.PointType.MP, mp, res.pointInfo.mp);
				PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint).With(send));
				PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(res.pointInfo));
				TownDrawSceneWorker.UpdateExecuteBulkEventStatus(updRes.facilityInfo);
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishRequestBulkCheckFacilityEvent).With(res));
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.FixInformationIcon).With(updRes.facilityInfo));
				// Sound 207 plays only when MP was gained and no YP was.
				if (res.getMp > 0 && res.getYp <= 0)
				{
					SeHandler.Instance.Play(207);
				}
			}, isUpdatePoint: false, isUseCoUpdateStatus: false);
		});
	}

	/// <summary>
	/// The action runs only on status 0.
	/// </summary>
	private void RequestConfirmNewFacility(int facilityId, Action action)
	{
		ConfirmNewFacility request = new ConfirmNewFacility();
		request.request.facilityId = facilityId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			ConfirmNewFacility.Response response = (ConfirmNewFacility.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void OnReceivedCue_RequestGetUseSCCount(HomeTownCue cue)
	{
		// The parameter must be a boxed int, because unboxing needs the exact type before the enum
		// cast.
		CommonDefine.ConsumptionSce consumptionType = (CommonDefine.ConsumptionSce)(int)cue.parameter;
		ProtocolCommon.RequestGetUseSCCount(consumptionType, delegate(GetUseSCCount.Response response)
		{
			if (response.status == 0)
			{
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.FinishRequestGetUseSCCount).With(response));
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		});
	}

	/// <summary>
	/// The action runs only on status 0.
	/// </summary>
	private void RequestGetHomeTownFacilities(Action<GetHomeTownFacilities.Response> action = null)
	{
		GetHomeTownFacilities request = new GetHomeTownFacilities();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetHomeTownFacilities.Response response = (GetHomeTownFacilities.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// The long argument is cast to int for the request's type field. The callback gets null on any
	/// failure, so callers must check for it.
	/// </summary>
	private void RequestConfirmTeamFacilityStateResut(long teamFacilityType, Action<ConfirmTeamFacilityStateResut.Response> action = null)
	{
		ConfirmTeamFacilityStateResut request = new ConfirmTeamFacilityStateResut();
		request.request.type = (int)teamFacilityType;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			ConfirmTeamFacilityStateResut.Response response = (ConfirmTeamFacilityStateResut.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else if (response.status == 1215)
			{
				// Both 1215 and other errors yield null. Only the other errors show a dialog.
				action?.Invoke(null);
			}
			else
			{
				action?.Invoke(null);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Same status handling as the team variant, keyed by town item id.
	/// </summary>
	private void RequestConfirmFacilityStateResut(long itemId, Action<ConfirmFacilityStateResut.Response> action = null)
	{
		ConfirmFacilityStateResut request = new ConfirmFacilityStateResut();
		request.request.townItemId = itemId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			ConfirmFacilityStateResut.Response response = (ConfirmFacilityStateResut.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else if (response.status == 1215)
			{
				action?.Invoke(null);
			}
			else
			{
				action?.Invoke(null);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// The single-request wrappers from here on share one rule: the action runs only on status 0,
	/// and any other status shows the server error and never reaches the caller.
	/// </summary>
	private void RequestMoveFacilityToWarehouse(long itemId, Action<MoveFacilityToWarehouse.Response> action = null)
	{
		MoveFacilityToWarehouse request = new MoveFacilityToWarehouse();
		request.request.townItemId = itemId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			MoveFacilityToWarehouse.Response response = (MoveFacilityToWarehouse.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestGetWarehouseInfomation(Action<GetWarehouseInfomation.Response> action = null)
	{
		GetWarehouseInfomation request = new GetWarehouseInfomation();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetWarehouseInfomation.Response response = (GetWarehouseInfomation.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestMoveFacilityFromWarehouse(long itemId, int startX, int startY, int direction, Action<MoveFacilityFromWarehouse.Response> action = null)
	{
		MoveFacilityFromWarehouse request = new MoveFacilityFromWarehouse();
		request.request.townItemId = itemId;
		request.request.startX = startX;
		request.request.startY = startY;
		request.request.direction = direction;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			MoveFacilityFromWarehouse.Response response = (MoveFacilityFromWarehouse.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestGetMpRecoverTicketInfo(Action<GetMpRecoverTicketInfo.Response> action = null)
	{
		GetMpRecoverTicketInfo request = new GetMpRecoverTicketInfo();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetMpRecoverTicketInfo.Response response = (GetMpRecoverTicketInfo.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestExecuteMpRecover(int recoverType, Action<ExecuteMpRecover.Response> action = null)
	{
		ExecuteMpRecover request = new ExecuteMpRecover();
		request.request.recoverType = recoverType;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			ExecuteMpRecover.Response response = (ExecuteMpRecover.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else if (response.status == (int)StatusCode.PointOrEpisodeInsufficiency_111)
			{
				// Status 111 is passed to the caller instead of going to the generic error dialog.
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// The follow-user wrappers send the team id and call back only on status 0. The waits in
	/// SelectFollowTownUserRequestRoutine depend on that callback.
	/// </summary>
	private void RequestGetFollowUserHomeTownInfo(long teamId, Action<GetFollowUserHomeTownInfo.Response> action = null)
	{
		GetFollowUserHomeTownInfo request = new GetFollowUserHomeTownInfo();
		request.request.teamId = teamId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetFollowUserHomeTownInfo.Response response = (GetFollowUserHomeTownInfo.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestGetFollowUserPreparationTeamfacility(long teamId, Action<GetFollowUserPreparationTeamfacility.Response> action = null)
	{
		GetFollowUserPreparationTeamfacility request = new GetFollowUserPreparationTeamfacility();
		request.request.teamId = teamId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetFollowUserPreparationTeamfacility.Response response = (GetFollowUserPreparationTeamfacility.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestGetFollowUserInformation(long teamId, Action<GetFollowUserInformation.Response> action = null)
	{
		GetFollowUserInformation request = new GetFollowUserInformation();
		request.request.teamId = teamId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetFollowUserInformation.Response response = (GetFollowUserInformation.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void RequestFollowGetInfo(Action<FollowGetInfo.Response> action = null)
	{
		FollowGetInfo request = new FollowGetInfo();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			FollowGetInfo.Response response = (FollowGetInfo.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void GetFollowTownList(Action<GetFollowTownList.Response> action = null)
	{
		GetFollowTownList request = new GetFollowTownList();
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			GetFollowTownList.Response response = (GetFollowTownList.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	/// <summary>
	/// Statuses 3301 and 3302 disable zoom and, once their dialog is closed, return to the own
	/// town. Other failures show their status dialog with an empty callback. The action runs only
	/// on status 0.
	/// </summary>
	private void RequestCheckFollowUserFacilityEvent(long followTownId, long townItemId, Action<CheckFollowUserFacilityEvent.Response> action = null)
	{
		CheckFollowUserFacilityEvent request = new CheckFollowUserFacilityEvent();
		request.request.townItemId = townItemId;
		request.request.followTownId = followTownId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			CheckFollowUserFacilityEvent.Response response = (CheckFollowUserFacilityEvent.Response)s.responseObject;
			if (response.status == 0)
			{
				if (action != null)
				{
					action(response);
				}
			}
			else if (response.status == (int)StatusCode.BreakAwayVisitTownTimeOut_3301)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(StatusCode.BreakAwayVisitTownTimeOut_3301, delegate
				{
					StartCoroutine(StartImmediateHomeTown());
				});
			}
			else if (response.status == (int)StatusCode.BreakAwaySomethingMode_3302)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(StatusCode.BreakAwaySomethingMode_3302, delegate
				{
					StartCoroutine(StartImmediateHomeTown());
				});
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, delegate
				{
				});
			}
		};
	}

	/// <summary>
	/// Static, so it can be used without this worker. isUpdate goes out as 1 or 0, and the follow
	/// routine passes false.
	/// </summary>
	public static void RequestUpdateMonumentStatus(long teamId, bool isUpdate, Action<int> action)
	{
		UpdateMonumentStatus request = new UpdateMonumentStatus();
		request.request.team_id = teamId;
		request.request.isUpdate = (isUpdate ? 1 : 0);
		ProtocolManager.Request(request);
		request.onReceiveResponse += delegate(ProtocolServiceBase s)
		{
			UpdateMonumentStatus.Response response = (UpdateMonumentStatus.Response)s.responseObject;
			if (response.status == 0)
			{
				action?.Invoke(response.monumentStatus);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		};
	}

	private void AddRequestWaitType(RequestWaitType type)
	{
		// The list may have been set to null from outside, because it is public. It is recreated
		// lazily.
		if (RequestWaitTypeList == null)
		{
			RequestWaitTypeList = new List<RequestWaitType>();
		}
		RequestWaitTypeList.Add(type);
	}

	/// <summary>
	/// A null list is recreated empty and nothing is removed.
	/// </summary>
	private void RemoveRequestWaitType(RequestWaitType type)
	{
		if (RequestWaitTypeList == null)
		{
			RequestWaitTypeList = new List<RequestWaitType>();
			return;
		}
		// Iterates over a copy but removes from the live list. Because of the break, only the
		// first matching entry goes, so each Add must be paired with exactly one Remove. A
		// leftover entry keeps IsWaitRequest true.
		List<RequestWaitType> list = new List<RequestWaitType>(RequestWaitTypeList);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == type)
			{
				RequestWaitTypeList.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Also recreates a null list. For example, two adds of one type and one remove leave one
	/// entry, so it returns true.
	/// </summary>
	public bool IsWaitRequest()
	{
		if (RequestWaitTypeList == null)
		{
			RequestWaitTypeList = new List<RequestWaitType>();
			return false;
		}
		return RequestWaitTypeList.Count > 0;
	}

	/// <summary>
	/// Does nothing before the draw worker exists.
	/// </summary>
	private void putCar()
	{
		if ((bool)drawScene)
		{
			bool isOwn = IsHomeTownViewTypeOwn();
			int population = (!isOwn) ? MonoBehaviourSingleton<ApplicationModel>.Instance.followHometownInfo.population : MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.population;
			// The car count is the smaller of two caps: one from the town's population and one
			// from the number of road cells. For example, population 12,600 ranks to 10 and 140
			// road cells rank to 20, so 10 cars are placed.
			int populationRank = carCountSelectorByPopulation.Rank(population);
			// Road cells are counted from the draw worker's path list. For 170 cells the highest
			// threshold not above it is 151, giving 25; for 100 cells it is 0, giving 10.
			int rank = carCountSelectorByRoad.Rank(drawScene.GetPathList.Count);
			int carNum = Math.Min(populationRank, rank);
			drawScene.putCar(carNum);
		}
	}

	/// <summary>
	/// Rebuilds the set from scratch, so a category disappears once its last unlocking building is
	/// gone. The set drops duplicates, so two buildings whose specs carry company ids 1004 and 1005
	/// add a single Taxi entry.
	/// </summary>
	private void selectCarCategory()
	{
		HashSet<CarCategory> hashSet = new HashSet<CarCategory>();
		bool isOwn = IsHomeTownViewTypeOwn();
		// Uses the converted follow facility list while a town is being visited.
		List<FacilityInfo> list = (!isOwn) ? MonoBehaviourSingleton<ApplicationModel>.Instance.followFacilityInfo : MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo;
		foreach (FacilityInfo item in list)
		{
			if (item.facilityKind != 2)
			{
				continue;
			}
			// Only kind 2 facilities are considered. Their spec's company id selects a car
			// category.
			TownInstitutionSpec capitalizedBuildingSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(item.facilityId);
			if (carCategoryTable.TryGetValue(capitalizedBuildingSpec.CompanyId, out var value))
			{
				hashSet.Add(value);
			}
		}
		drawScene.SetCarCategory(hashSet);
	}

	/// <summary>
	/// True when the facility's spec company id is in carCategoryTable. Callers use it to skip
	/// recomputing categories for facilities that cannot change them.
	/// </summary>
	private bool checkEffectCarCategory(int facilityId)
	{
		TownInstitutionSpec capitalizedBuildingSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);
		return carCategoryTable.ContainsKey(capitalizedBuildingSpec.CompanyId);
	}

	/// <summary>
	/// Started with a null action from the FinishInstTask cue. The task panel reload starts at
	/// once, while the status and town refresh waits for the menu.
	/// </summary>
	private IEnumerator FinishInstitutionTask(Action action = null)
	{
		RequestGetTaskInfo(delegate(GetTaskInfo.Response res)
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskPanel).With(res));
		});
		// The wait-dependent refresh runs only once the menu panel is open again.
		while (!HomeTownUIMenuPanel.IsOpen)
		{
			yield return null;
		}
		this.RequestGetUpdateUserStatus(delegate
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
		});
		RequestGetHomeTownInfo(isBackground: true);
		action.Call();
	}

	/// <summary>
	/// Pairs the event and facility from a confirm-state response.
	/// FinishRequestGetConfirmBuildState reads facilityKind and facilityId from the facility.
	/// </summary>
	public class BuildedInfo
	{
		public EventInfo eventInfo;

		public FacilityInfo facility;

		public BuildedInfo(EventInfo eventInfo, FacilityInfo facility)
		{
			this.eventInfo = eventInfo;
			this.facility = facility;
		}
	}

	/// <summary>
	/// First element of the parameter array of the MP recover ticket cue. closeFinishedAct is null
	/// when the single-argument constructor is used.
	/// </summary>
	public class MpRecoverTarget
	{
		public Action closeFinishedAct;

		public int costMp;

		public MpRecoverTarget(int cost, Action action)
		{
			closeFinishedAct = action;
			costMp = cost;
		}

		public MpRecoverTarget(int cost)
		{
			costMp = cost;
			closeFinishedAct = null;
		}
	}

	/// <summary>
	/// Own is the player's town. Follow is a visited town whose data lives in the follow fields of
	/// ApplicationModel.
	/// </summary>
	public enum HomeTownViewType
	{
		Own,
		Follow
	}

	/// <summary>
	/// One value for each request type tracked in RequestWaitTypeList.
	/// </summary>
	public enum RequestWaitType
	{
		LevelupFacility,
		BuildFacility,
		LevelupTeamFacility
	}
}
}
