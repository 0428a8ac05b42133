/*
 * Runs the home town UI layer. Awake makes sure a top bar scene exists, and outside preview a home
 * town scene too. The Start coroutine waits for the application core and asset loading; in preview
 * it also waits for quick login and the home town scene. It then registers for cues, sets up zoom
 * and posts cues that fix the top bar, open the menu and put town drawing in normal mode. Incoming
 * cues go through lazily built callback tables to coroutines that leave for the main screen,
 * achievements, shop or training camp, or return to town. Town sounds start from the zoom callback
 * and are stopped by the leaving routines and on destroy.
 */
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	public class HomeTownUISceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>, ICueReceiver<TownDrawCue>
	{
		public static bool IS_DEBUG = true;
		public ZoomController zoomControl;
		/// <summary>
		/// Looked up in Start after any scenes added there exist, and passed to zoom
		/// initialisation; homeTown below is the Awake-time lookup.
		/// </summary>
		HomeTownSceneWorker HTScene;
		TopBarSceneWorker topBar;
		TopSceneWorker topScene;
		Cue.CallBackTable<HomeTownUICue> callBackTableUI;
		Cue.CallBackTable<HomeTownCue> callBackTableHT;
		Cue.CallBackTable<TownDrawCue> callBackTableTD;
		HomeTownSceneWorker homeTown;
		/// <summary>
		/// Set only in preview mode when a HomeTownSceneWorker is added; the preview branch of
		/// Start spins until it is true.
		/// </summary>
		bool homeTownAdded;

		/// <summary>
		/// Passed to ReflectZoomSize every frame while in home town; OnReceivedCue_GoToMain clears
		/// it before stopping sounds, and Start and OnDestroy set it back to true.
		/// </summary>
		bool changeSe = true;

		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
			if(isPreview && addedWorker is HomeTownSceneWorker)
			{
				homeTownAdded = true;
			}
			// A top bar added by Awake's AddScene arrives here, so its help button id is set here
			// instead of in Awake.
			if(addedWorker is TopBarSceneWorker)
			{
				topBar = addedWorker as TopBarSceneWorker;
				topBar.HelpButton.SetSceneId(Define.UnifiedUrl.Id.HomeTown_UI);
			}
		}

		public override void Awake()
		{
			base.Awake();

			topBar = SceneManager.FindWorker<TopBarSceneWorker>();

			if(topBar == null)
			{
				SceneManager.AddScene(ScenePattern.TopBar);
			}
			else{
				topBar.HelpButton.SetSceneId(Define.UnifiedUrl.Id.HomeTown_UI);
			}

			homeTown = SceneManager.FindWorker<HomeTownSceneWorker>();

			// In preview mode the home town scene is added later, from Start, after quick login
			// finishes.
			if(!isPreview && homeTown == null)
			{
				SceneManager.AddScene(ScenePattern.HomeTown);
			}
		}

		IEnumerator Start()
		{
			changeSe = true;

			// Zoom stays disabled for the whole setup and is enabled again by the last cue of
			// Start.
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));

			//ApplicationCoreの生成を待つ.
			while(!MonoBehaviourSingleton<ApplicationCore>.IsExist)
			{
				yield return null;
			}

			//リソースロードを待つ
			yield return WaitForLoadAsset();

			if(isPreview)
			{
				while (QuickLoginTask.IsWorking)
				{
					yield return null;
				}
				if(homeTown == null)
				{
					SceneManager.AddScene(ScenePattern.HomeTown);
				}
				while(!homeTownAdded)
				{
					yield return null;
				}
				SceneManager.AddScene(ScenePattern.Top);
			}

			// Looked up again because the top bar, home town and top scenes may have been added
			// after Awake.
			HTScene = SceneManager.FindWorker<HomeTownSceneWorker>();
			topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			topScene = SceneManager.FindWorker<TopSceneWorker>();
			// Registration comes after the lookups above, so the cue handlers never run with those
			// fields unset.
			AddCueReceiver(Cue.Stream.HomeTownUI, this);
			AddCueReceiver(Cue.Stream.TownDraw, this);
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.RemoveMovingTween));

			var trainingCamp = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
			// Without a training camp, BGM switches and zoom init runs as a separate coroutine
			// that Start does not wait for; its callback starts town sounds and sets their volume
			// from the slider value. With a training camp, Start waits for zoom init on
			// ApplicationCore and the empty callback starts no sound.
			if(trainingCamp == null)
			{
				MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(ScenePattern.HomeTown_UI);
				StartCoroutine(zoomControl.InitZoomSize(HTScene, (sliderValue) =>
				{
					StartSe();
					zoomControl.ChangeSEVolume(sliderValue);
				}, true, false));
			}
			else
			{
				yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(zoomControl.InitZoomSize(HTScene, (sliderValue) => { return; }, false, true));
			}

			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixUITopBar));
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenMenuPanel));
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
			if(topScene != null)
			{
				// The event check cycle is paused while the town UI is shown;
				// OnReceivedCue_GoToMain restarts it.
				topScene.StopEventCheckCycle();
			}
			// Turned on here and off again with false in OnDestroy.
			PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.CheckFlightObject).With(true));

			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(true));
		}

		void Update()
		{
			// The static flag is cleared by the leaving routines and OnDestroy, which stops zoom
			// reflection here.
			if (HomeTownSceneWorker.isHomeTown)
			{
				zoomControl.ReflectZoomSize(changeSe);
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			StopSe();
			HomeTownSceneWorker.isHomeTown = false;
			PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.CheckFlightObject).With(false));
			RemoveCueReceiver(this);
			changeSe = true;
			if(topBar != null)
			{
				topBar.HelpButton.ClearSceneId();
			}
		}

		//!ICueReceiver
		public void OnReceivedCue(HomeTownUICue cue)
		{
			// Built on the first cue and reused; cues whose id has no entry get no handler from
			// this table.
			if(callBackTableUI == null)
			{
				callBackTableUI = new Cue.CallBackTable<HomeTownUICue>
				{
					{ HomeTownUICue.Id.SelectGoToMain,                     x => StartCoroutine(OnReceivedCue_GoToMain(x)) },
					{ HomeTownUICue.Id.GoToAchiveScene,                    x => StartCoroutine(OnReceivedCue_GoToAchiveScene(x)) },
					{ HomeTownUICue.Id.SelectBuildFrameAdd,                 x => StartCoroutine(OnReceivedCue_SelectBuildFrameAdd(x)) },
					{ HomeTownUICue.Id.GoToTrainingCamp, 					x => {
						bool checkTrainer = false;
						// A missing parameter means no trainer check; any parameter present is
						// cast to bool.
						if (x.parameter != null)
						{
							checkTrainer = (bool)x.parameter;
						}
						StartCoroutine(GoToTrainingCamp(checkTrainer));
					} },
					{ HomeTownUICue.Id.SaveZoomAndPositionRate,             x => SaveZoomAndPositionRate() },
					{ HomeTownUICue.Id.GoToHomeTown, 						x => StartCoroutine(OnReceiveCue_GoToHometown(x)) },
				};
			}

			callBackTableUI.Execute(cue);
		}

		/// <summary>
		/// Static so it can run without an instance, which is why it posts through CueManager
		/// directly. It ends at once when trainingCampDeferment is false; otherwise input is
		/// guarded and released on each exit below.
		/// </summary>
		public static IEnumerator GoToTrainingCamp(bool checkTrainer = false)
		{
			if(!MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampDeferment)
			{
				yield break; //through
			}

			WindowManager.InputGuard(true);

			Zentenix.ProtocolService.CheckTrainerExistence.Response response = null;
			if (checkTrainer)
			{
				bool isEnd = false;
				// Polled each frame until the callback sets isEnd; a non-success status shows an
				// error dialog and abandons the move.
				EventTrainingCampSceneWorker.RequestCheckTrainerExistence((res) =>
				{
					isEnd = true;
					response = res;
				});
				while (!isEnd)
				{
					yield return null;
				}

				//通信の成否判定
				if (response.status != (int)Define.ErrorCode.StatusCode.SUCCESS)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, (SystemDialogManager.Button button) => { return; }, false);
					WindowManager.InputGuard(false);
					yield break;
				}
			}
			StopSe();

			// 0.3 s pause after StopSe, which also plays the close sound, before the scene is
			// added.
			yield return new WaitForSeconds(0.3f);

			SceneManager.AddScene(ScenePattern.TrainingCamp);
			
			// A static method has no topBar field, so the worker is found again.
			var topBarScene = SceneManager.FindWorker<TopBarSceneWorker>();
			topBarScene.ChangeMode(TopBarSceneWorker.Mode.CompactHomeTown, false);

			MonoBehaviourSingleton<CueManager>.Instance.Post(
				new HomeTownUICue(
					Cue.Category.UI,
					HomeTownUICue.Id.ChangeEnableZoom).With(false));
			MonoBehaviourSingleton<CueManager>.Instance.Post(
				new TownDrawCue(
					Cue.Category.UI,
					TownDrawCue.Id.InitalizeCameraZoom));

			EventTrainingCampSceneWorker worker;
			// The training camp worker is polled each frame until it exists and then until it
			// reports ready.
			while ((worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>()) == null)
			{
				yield return null;
			}

			while (!worker.IsReady)
			{
				yield return null;
			}
			HomeTownSceneWorker.isHomeTown = false;
			StopSe();
			// Without a trainer check the top opens at once; with one, reaching here means the
			// response was successful.
			if (!checkTrainer)
			{
				worker.OpenTop(EventTrainingCampSceneWorker.CoachAppearState.None);
				WindowManager.InputGuard(false);
				yield break;
			}

			//レスポンスの成否判定
			if (response != null)
			{
				//表示通信.
				worker.OpenTop(EventTrainingCampSceneWorker.CoachAppearState.None);
			}

			WindowManager.InputGuard(false);
		}

		IEnumerator OnReceivedCue_GoToAchiveScene(HomeTownUICue cue)
		{
			WindowManager.InputGuard(true);
			StopSe();
			yield return new WaitForSeconds(0.3f);

			SceneManager.AddScene(ScenePattern.Quest, new object[]
			{
				QuestSceneWorker.StartUpWindow.Achievements,
				QuestSceneWorker.StartUpTab.HomeTown
			});
			topBar.ChangeMode(TopBarSceneWorker.Mode.CompactHomeTown, false);

			PostCue(
				new HomeTownUICue(
					Cue.Category.UI,
					HomeTownUICue.Id.ChangeEnableZoom).With(false));
			// The camera zoom reset is awaited before input is released and this scene terminates
			// itself.
			var task = PostCue(
				new TownDrawCue(
					Cue.Category.UI,
					TownDrawCue.Id.InitalizeCameraZoom));

			yield return WaitTask(task);
			WindowManager.InputGuard(false);
			TerminateScene();
		}

		IEnumerator OnReceivedCue_SelectBuildFrameAdd(HomeTownUICue cue)
		{
			// Camera size and position are stored before leaving so they can be restored later.
			SaveZoomAndPositionRate();
			StopSe();
			yield return new WaitForSeconds(0.3f);

			SceneManager.ChangeScene(ScenePattern.Shop, Define.CommonDefine.Transition.HomeTown);
			HomeTownSceneWorker.isHomeTown = false;
			topBar.ChangeMode(TopBarSceneWorker.Mode.CompactHomeTown, false);

			PostCue(
				new HomeTownUICue(
					Cue.Category.UI,
					HomeTownUICue.Id.ChangeEnableZoom).With(false));
			var task = PostCue(
				new TownDrawCue(
					Cue.Category.UI,
					TownDrawCue.Id.InitalizeCameraZoom));

			yield return WaitTask(task);
		}

		IEnumerator OnReceivedCue_GoToMain(HomeTownUICue cue)
		{
			PostCue(
				new HomeTownUICue(
					Cue.Category.UI,
					HomeTownUICue.Id.ChangeEnableZoom).With(false));
			SaveZoomAndPositionRate();
			// Cleared before StopSe so Update no longer passes true to ReflectZoomSize.
			changeSe = false;
			StopSe();
			yield return new WaitForSeconds(0.3f);

			HomeTownSceneWorker.isHomeTown = false;
			var task = PostCue(
				new TownDrawCue(
					Cue.Category.UI,
					TownDrawCue.Id.InitalizeCameraZoom));

			yield return WaitTask(task);

			if(topScene != null)
			{
				topScene.StartEventCheckCycle();
			}

			//イベントが立て込んでる表示系は自動再生を抑制する
			if(SceneManager.FindWorker<EventPlayerSceneWorker>() == null &&
			   SceneManager.FindWorker<ExciteMatchSceneWorker>() == null)
			{
				PostCue(
					new TownDrawCue(
						Cue.Category.UI,
						TownDrawCue.Id.StartMoving).With(true));
			}

			topBar.ChangeMode(TopBarSceneWorker.Mode.CompactHomeTown, false);
			SceneManager.ChangeScene(ScenePattern.Top);
		}

		/// <summary>
		/// Restores town state: optional camera and root activation from prefs, normal draw mode,
		/// zoom, menu, the static flag, full top bar, sounds and main BGM. It has no yield before
		/// the end, so it all runs when started.
		/// </summary>
		private IEnumerator OnReceiveCue_GoToHometown(HomeTownUICue cue)
		{
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
			{
				PostCue(
					new TownDrawCue(
						Cue.Category.UI,
						TownDrawCue.Id.ChangeActiveCamera).With(true));
			}
			
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
			{
				PostCue(
					new TownDrawCue(
						Cue.Category.UI,
						TownDrawCue.Id.ChangeActiveRoot).With(true));
			}

			PostCue(
				new TownDrawCue(
					Cue.Category.UI,
					TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));

			PostCue(
				new HomeTownUICue(
					Cue.Category.UI,
					HomeTownUICue.Id.ChangeEnableZoom).With(true));
			
			HomeTownUIMenuPanel.IsOpen = true;
			HomeTownSceneWorker.isHomeTown = true;

			topBar.ChangeMode(TopBarSceneWorker.Mode.HomeTown, false);

			//Se
			RestoreHomeTownSe();
	
			//Bgm
			MonoBehaviourSingleton<BgmSelector>.Instance.ChangeBgm(BgmSelector.Bgm.Main);
			yield break;
		}

		//!ICueReceiver
		public void OnReceivedCue(HomeTownCue cue)
		{
			if(callBackTableHT == null)
			{
				// The table is empty, so no HomeTownCue gets a handler here.
				callBackTableHT = new Cue.CallBackTable<HomeTownCue>
				{
				};
			}

			callBackTableHT.Execute(cue);
		}

		//!ICueReceiver
		public void OnReceivedCue(TownDrawCue cue)
		{
			if(callBackTableTD == null)
			{
				callBackTableTD = new Cue.CallBackTable<TownDrawCue>()
				{
					{ TownDrawCue.Id.SelectBaseballClub, OnReceivedCue_SelectBaseballClub },
				};
			}

			callBackTableTD.Execute(cue);
		}

		void OnReceivedCue_SelectBaseballClub(TownDrawCue cue)
		{
			// The parameter must be a DrawnBuilding; the cast fails otherwise.
			LevelUpBallClubFacility((DrawnBuilding)cue.parameter);
		}

		/// <summary>
		/// Closes the task icon and menu, then hands the level-up scene two callbacks that both
		/// reopen them; retry also cancels the building selection, while exec posts the level-up
		/// request carrying the building.
		/// </summary>
		public void LevelUpBallClubFacility(DrawnBuilding drawn)
		{
			topBar.ChangeMode(TopBarSceneWorker.Mode.HomeTown, false);
			PostCue(
				new HomeTownUICue(
					Cue.Category.UI,
					HomeTownUICue.Id.CloseTaskIcon));

			HomeTownUIMenuPanel.IsOpen = false;
			// リトライ後の挙動
			System.Action retryAction = () =>
			{
				HomeTownUIMenuPanel.IsOpen = true;
				PostCue(
					new HomeTownUICue(
						Cue.Category.UI,
						HomeTownUICue.Id.OpenTaskIcon));

				//Towndraw側の、選択されている建物の解除
				PostCue(
					new TownDrawCue(
						Cue.Category.UI,
						TownDrawCue.Id.CancelSelectBuilding));
			};
			
			// 施設レベルアップ実行
			System.Action execAction = () =>
			{
				HomeTownUIMenuPanel.IsOpen = true;
				PostCue(
					new HomeTownUICue(
						Cue.Category.UI,
						HomeTownUICue.Id.OpenTaskIcon));

				PostCue(
					new HomeTownCue(
						Cue.Category.UI,
						HomeTownCue.Id.RequestLevelupBallClubFacility)
					.With(drawn)
				);
			};
			
			SceneManager.AddScene(ScenePattern.LevelUp_New, drawn.pattern, retryAction, execAction);
		}

		void SaveZoomAndPositionRate()
		{
			// Nothing is stored when the PrefsManager instance or the town draw worker is missing.
			if(!MonoBehaviourSingleton<PrefsManager>.Instance)
			{
				return;
			}
			var TowndrawWorker = SceneManager.FindWorker<TownDrawSceneWorker>();
			if(TowndrawWorker == null)
			{
				return;
			}
			var cmr = TowndrawWorker.gameCamera;
			// Stores orthographic size plus local x and y only; z is not kept.
			TownDrawSceneWorker.StoreCameraParameter(cmr.orthographicSize, cmr.transform.localPosition.x, cmr.transform.localPosition.y);
		}

		/// <summary>
		/// Stops the four town sound loops and all flight object sounds, and each call also plays
		/// the close sound.
		/// </summary>
		public static void StopSe()
		{
			SeHandler.Stop(SoundSeList.TOWN_GATE_OPEN_AND_CLOSE);
			SeHandler.Stop(SoundSeList.TOWN_GET_IN_TOWN);
			SeHandler.Stop(SoundSeList.TOWN_UP_DOWN_RIGHT_LEFT);
			SeHandler.Stop(SoundSeList.TOWN_AMBIENCE);
			//飛行物関連を止める
			FlightObjectManager.StopAllSe();
			SeHandler.Play(SoundSeList.TOWN_INFO_CLOSE);
		}

		public void StartSe()
		{
			SeHandler.Play(SoundSeList.TOWN_AMBIENCE);

			// The second sound is the one chosen by HomeTownSceneWorker.ChangeHomeTownSe.
			SeHandler.Play(HomeTownSceneWorker.ChangeHomeTownSe());
		}

		void RestoreHomeTownSe()
		{
			// Construction sound is fixed first, then town sounds start and zoom is reflected
			// without waiting for Update.
			BuildingCountDownTask.FixConstructionSe();
			StartSe();

			zoomControl.ForceReflectZoomSize();
		}
	}
}
