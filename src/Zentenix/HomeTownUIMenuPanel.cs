/*
 * Runs the hometown screen's bottom menu. Button clicks become cues posted to the hometown
 * streams. Incoming HomeTownUI, HomeTown and TownDraw cues play open or close tween sets, refresh
 * badge counts and toggle buttons. Start caches child objects and registers this panel for the
 * cues before it wires the click handlers. Update then polls the application model every frame to
 * show or hide the training camp button, its bonus message, its end icon and the invitation icon.
 * The static flags IsOpen, IsOpenTaskIcon, IsOpenFollowTownIcon and IsPlayingAnimation hold the
 * menu state: the animation coroutines set them, and OnDestroy clears them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	// メニューハンコパネル
	public class HomeTownUIMenuPanel : UIElement, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>,ICueReceiver<TownDrawCue>
	{
		// ボタングループ
		[Serializable]
		public class ButtonGroup
		{
			public UIButtonCustom	Life;
			public UIButtonCustom	Traffic;
			public UIButtonCustom	Economy;
			public UIButtonCustom	Amusement;
			public UIButtonCustom	Road;
			public UIButtonCustom	FinishedInst;
			public UIButtonCustom	Warehouse;
			public UIButtonCustom	GoToMain;
			public UIButtonCustom	Task;
			public UIButtonCustom	FollowTown;
			public UIButtonCustom	EventCamp;
			/// <summary>
			/// Start overwrites this field with the UIButtonCustom on the "Button_Recovery" child
			/// when that child exists, so an inspector value can be replaced.
			/// </summary>
			public UIButtonCustom	BulkGetEvent;
			/// <summary>
			/// Open is not in the array that Start passes to DelegateAddAll, so clicks on it never
			/// reach OnClick.
			/// </summary>
			public UIButton			Open;
		}

		/// <summary>
		/// Static, so it is shared by every instance and outlives one. The open coroutines set it
		/// to true and CloseAnimation() sets it to false. OnClick also clears it after most
		/// buttons, and the Task, FollowTown, EventCamp and BulkGetEvent branches do nothing while
		/// it is false.
		/// </summary>
		public static	bool			IsOpen;
		public static	bool			IsOpenTaskIcon;
		public static	bool			IsOpenFollowTownIcon;
		public		ButtonGroup			Buttons;
		public		UILabel				TaskCountLabel;
		public		GameObject			TaskCountParent;
		public		UILabel				FollowCountLabel;
		public		GameObject			FollowCountParent;
		public		GameObject			TrainingCampBonusMess;

		/// <summary>
		/// Found under FollowTown in Start. It stays null when FollowTown is unassigned, and then
		/// UpdateTrainingInvitationTicket returns at once every frame.
		/// </summary>
		private		GameObject		InvitationTicketIcon;

        /// <summary>
        /// CloseAnimation() plays all three close lists together. The icon-only close paths
        /// concatenate just the task and follow-town lists.
        /// </summary>
        public		List<Tween>		CloseBottomMenuTweens;
		public		List<Tween>		CloseTaskIconTweens;
		public		List<Tween>		CloseFollowTownTweens;

		/// <summary>
		/// Only OpenAnimation() plays OpenBottomMenuTweens. Cue handlers that reopen only the icons
		/// combine OpenTaskIconTweens and OpenFollowTownTweens.
		/// </summary>
		public		List<Tween>		OpenBottomMenuTweens;
		public		List<Tween>		OpenTaskIconTweens;
		public		List<Tween>		OpenFollowTownTweens;

		private readonly string NEW_BANNER_OBJECT_NAME		= "Icon_New";
		private readonly string BULK_GET_EVENT_OBJECT_NAME	= "Button_Recovery";
		/// <summary>
		/// Start fills this map, pairing each of the four category types with its "Icon_New" child.
		/// An entry can hold null when that child is absent.
		/// </summary>
		private Dictionary<InstitutionListPanel.ListType, GameObject> NewCategoryBanners = null;

		/// <summary>
		/// SetupTrainingCampButton assigns these four children. They stay null until it runs, and
		/// they also stay null if "Button_Training_Camp" is not found.
		/// </summary>
		private GameObject	TrainingNumBG		= null;
		private GameObject	TrainingCampNum1	= null;
		private GameObject	TrainingCampNum2	= null;
		private GameObject	TrainingCampSlash	= null;

		CheckTrainerExistence.Response trainerInfo;

		private bool IsDebug;
		private bool isTrainingBonus;

		/// <summary>
		/// True while one of this panel's tween coroutines runs. OnDestroy resets it.
		/// </summary>
		public static bool IsPlayingAnimation = false;

		void Start()
		{
			// The banners are looked up before any cue handler can call UpdateNewCategoryBanner,
			// which reads NewCategoryBanners.
			GameObject newLife		= UnityExtention.FindChild( Buttons.Life.gameObject, NEW_BANNER_OBJECT_NAME, true );
			GameObject newTraffic	= UnityExtention.FindChild( Buttons.Traffic.gameObject, NEW_BANNER_OBJECT_NAME, true );
			GameObject newEconomy	= UnityExtention.FindChild( Buttons.Economy.gameObject, NEW_BANNER_OBJECT_NAME, true );
			GameObject newAmusement	= UnityExtention.FindChild( Buttons.Amusement.gameObject, NEW_BANNER_OBJECT_NAME, true );

			// A coroutine runs synchronously up to its first yield. So when the trainingCamp flag
			// is off, SetupTrainingCampButton has already run by the time StartCoroutine returns.
			StartCoroutine( CoUpdateTrainingCamp() );

			NewCategoryBanners = new Dictionary<InstitutionListPanel.ListType, GameObject>
				{
					{ InstitutionListPanel.ListType.Life,		newLife		},
					{ InstitutionListPanel.ListType.Traffic,	newTraffic	},
					{ InstitutionListPanel.ListType.Economy,	newEconomy	},
					{ InstitutionListPanel.ListType.Amusement,	newAmusement	},
				};

			if ( null != Buttons.FollowTown ) {
				InvitationTicketIcon = UnityExtention.FindChild( Buttons.FollowTown.gameObject, "Invitation_Icon", true ).gameObject;
			}

			// The class implements three ICueReceiver interfaces, so each stream delivers to its
			// own OnReceivedCue overload. A single RemoveCueReceiver(this) in OnDestroy removes
			// the panel from all of them.
			AddCueReceiver( Cue.Stream.HomeTownUI, this );
			AddCueReceiver( Cue.Stream.HomeTown,   this );
			AddCueReceiver( Cue.Stream.TownDraw,   this );

			GameObject		bulkGetEventObj	= UnityExtention.FindChild( gameObject, BULK_GET_EVENT_OBJECT_NAME, true );
			// The bulk button starts disabled. Only an UpdateBulkCheckMiniEventButton cue carrying
			// true enables it.
			if( null != bulkGetEventObj ){
				Buttons.BulkGetEvent			= bulkGetEventObj.GetComponent<UIButtonCustom>();
				Buttons.BulkGetEvent.isEnabled	= false;
			}

			// The array is built after BulkGetEvent has been resolved, so the handler is attached
			// to the button that was actually found.
			UIButton[]		uiButtonArray		= { Buttons.Life, Buttons.Traffic, Buttons.Economy, Buttons.Amusement, Buttons.Road, Buttons.FinishedInst, Buttons.Warehouse, Buttons.GoToMain, Buttons.Task, Buttons.FollowTown, Buttons.EventCamp, Buttons.BulkGetEvent };
			UIButtonDelegater.DelegateAddAll( OnClick, uiButtonArray );
			// The follow-town badge is set once here. The task badge is set later, when an
			// OpenMenuPanel or Fix cue arrives.
			FixFollowTownEventCount();

			// 当たり判定制御のためボタンのコライダーを取得しておく
			GetButtonCollider();
		}
		
		// 破棄されたとき
		public override void OnDestroy()
		{
			base.OnDestroy();

			// The flags are static, so they are reset here to make the next panel instance start
			// in the closed state.
			RemoveCueReceiver( this );
			IsPlayingAnimation = false;
			IsOpen             = false;
			IsOpenTaskIcon     = false;
			IsOpenFollowTownIcon = false;
		}

		void Update()
		{
			// Both helpers poll the model every frame. UpdateTrainingCampButton compares against
			// activeSelf before it calls SetActive, to avoid a redundant call each frame.
			UpdateTrainingCampButton();
			UpdateTrainingInvitationTicket();
		}
		
		// イベント

		void OnClick()
		{
			// Dispatches on UIButton.current, the button that raised the click, comparing it
			// against each ButtonGroup field in turn. Branches that do not return fall through to
			// the final IsOpen = false. For the Task and FollowTown buttons, that assignment
			// happens right after StartCoroutine, while the close tweens are still running.
			if ( UIButton.current == Buttons.Life )
			{
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectLife ) );
				SeHandler.Instance.Play(0);
			}
			else if ( UIButton.current == Buttons.Traffic )
			{
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectTraffic ) );
				SeHandler.Instance.Play(0);
			}
			else if ( UIButton.current == Buttons.Economy )
			{
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectEconomy ) );
				SeHandler.Instance.Play(0);
			}
			else if ( UIButton.current == Buttons.Amusement )
			{
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectAmusement ) );
				SeHandler.Instance.Play(0);
			}
			else if ( UIButton.current == Buttons.Road )
			{
				SeHandler.Instance.Play(0);
				// The guard stays raised during the full close animation. The callback releases it
				// first, then pushes help, and only then selects the road tool.
				WindowManager.InputGuard(true);
				StartCoroutine( CloseAnimation( delegate()
				{
					WindowManager.InputGuard(false);
					// HELPボタン押下処理.
					TopBarSceneWorker itemMenu = SceneManager.FindWorker<TopBarSceneWorker>();
					if (itemMenu != null) {
						itemMenu.HelpButton.Push(UnifiedUrl.Id.MAITAI_SETTING_HELP);
					}
					// When FirstDescriptionCheck is true, the draw mode switches to DisplayPopup
					// while the description runs. Normal mode returns only in its completion
					// callback, and SelectRoadButton is posted only then; otherwise
					// SelectRoadButton is posted straight away.
					if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.TownSettingBegin)) {
						HomeTownSceneWorker.isHomeTown = false;   //秘書の挨拶ポップアップ時のみ表示モード変更
						PostCue(new TownDrawCue(Cue.Category.UI,TownDrawCue.Id.ChangeType).With(TownDrawModeType.DisplayPopup));
						FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.TownSettingBegin,()=>{
							HomeTownSceneWorker.isHomeTown = true;
							PostCue(new TownDrawCue(Cue.Category.UI,TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
							PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectRoadButton ) );
						});
					}
					else {
					PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectRoadButton ) );
					}
				}));
			}
			else if ( UIButton.current == Buttons.FinishedInst )
			{
				SeHandler.Instance.Play(0);
				// Only the task and follow-town icons close; the bottom bar stays. The list
				// overload of CloseAnimation leaves the static flags alone, so IsOpen is cleared
				// by the fall-through after the if-chain.
				List<Tween>		closeTweenList	= new List<Tween>();
				closeTweenList.AddRange(CloseTaskIconTweens);
				closeTweenList.AddRange(CloseFollowTownTweens);
				StartCoroutine( CloseAnimation( closeTweenList, delegate()
				{
					PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectFinishedInst ) );
				}));
				// The coroutine's first step has already run synchronously when the guard is
				// raised here.
				WindowManager.InputGuard(true);
			}
			else if ( UIButton.current == Buttons.Warehouse )
			{
				SeHandler.Instance.Play(0);
				PostCue( new HomeTownCue( Cue.Category.UI, HomeTownCue.Id.RequestGetWarehouseInfomation ) );
			}
			else if ( UIButton.current == Buttons.GoToMain )
			{
				SeHandler.Instance.Play(1);
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectGoToMain ) );
			}
			else if ( UIButton.current == Buttons.Task )
			{
				// While the menu is closed, a tap does nothing, except that any SetMenu state
				// other than None gets a CloseUISetMenu cue.
				if ( !IsOpen )
				{
					if ( HomeTownUISetMenuPanel._State != HomeTownUISetMenuPanel.SetMenuState.None )
					{
						PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.CloseUISetMenu ) );
					}
					return;
				}
				SeHandler.Instance.Play(0);
				List<Tween>		closeTweenList	= new List<Tween>();
				closeTweenList.AddRange(CloseTaskIconTweens);
				closeTweenList.AddRange(CloseFollowTownTweens);
				// The guard is raised before the close starts. The callback posts SelectTask and
				// then lowers the guard.
				WindowManager.InputGuard(true);
				StartCoroutine( CloseAnimation( closeTweenList, delegate()
				{
					PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectTask ) );
					WindowManager.InputGuard(false);
				}));
			}
			else if ( UIButton.current == Buttons.FollowTown )
			{
				if(!IsOpen)
				{
					if(HomeTownUISetMenuPanel._State != HomeTownUISetMenuPanel.SetMenuState.None)
					{
						PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseUISetMenu));
					}
					return;
				}
				SeHandler.Instance.Play(0);
				List<Tween>		closeTweenList	= new List<Tween>();
				closeTweenList.AddRange(CloseTaskIconTweens);
				closeTweenList.AddRange(CloseFollowTownTweens);
				WindowManager.InputGuard(true);
				StartCoroutine( CloseAnimation( closeTweenList, delegate()
				{
					// With(true) passes a boolean parameter on to the follow-town list request
					// cue.
					PostCue( new HomeTownCue( Cue.Category.UI, HomeTownCue.Id.RequestGetFollowTownList).With(true) );
					WindowManager.InputGuard(false);
				}));
			}
			else if ( UIButton.current == Buttons.EventCamp )
			{
				if ( !IsOpen )
				{
					if ( HomeTownUISetMenuPanel._State != HomeTownUISetMenuPanel.SetMenuState.None )
					{
						PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.CloseUISetMenu ) );
					}
					return;
				}
				SeHandler.Instance.Play(0);

				// Unlike Task and FollowTown, this posts its cue immediately without playing any
				// close tweens.
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.GoToTrainingCamp ) );
			}
			else if ( UIButton.current == Buttons.BulkGetEvent )
			{
				if ( !IsOpen )
				{
					if ( HomeTownUISetMenuPanel._State != HomeTownUISetMenuPanel.SetMenuState.None )
					{
						PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.CloseUISetMenu ) );
					}
					return;
				}
				SeHandler.Instance.Play(0);

				PostCue( new HomeTownCue( Cue.Category.UI, HomeTownCue.Id.RequestBulkCheckFacilityEvent ) );
				// Returning here skips the fall-through, so IsOpen keeps its true value while the
				// bulk check request is handled.
				return;
			}

			IsOpen = false;
		}

		/// <summary>
		/// Restores input and marks the menu and both icon groups open. Then, only when no
		/// EventTrainingCampSceneWorker exists and FirstDescriptionCheck returns true for
		/// OpenTrainingCamp, it shows that description in DisplayPopup mode and restores Normal
		/// mode when the description completes.
		/// </summary>
		public		void	UIEOpenFinished()
		{
			Basic.AllowInput = true;
			IsOpen = true;
			IsOpenTaskIcon = true;
			IsOpenFollowTownIcon = true;
			if (SceneManager.FindWorker<EventTrainingCampSceneWorker>() == null && FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.OpenTrainingCamp)) {
				HomeTownSceneWorker.isHomeTown = false;   //秘書の挨拶ポップアップ時のみ表示モード変更
				PostCue(new TownDrawCue(Cue.Category.UI,TownDrawCue.Id.ChangeType).With(TownDrawModeType.DisplayPopup));
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.OpenTrainingCamp,()=>{
					HomeTownSceneWorker.isHomeTown = true;
					PostCue(new TownDrawCue(Cue.Category.UI,TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
				});
			}
		}

		/// <summary>
		/// With the trainingCamp flag off, it hides the counter straight away. Otherwise it fetches
		/// camp info from the server first, so that SetupTrainingCampButton reads fresh
		/// campEventInfo.
		/// </summary>
		private IEnumerator CoUpdateTrainingCamp()
		{
			if( !ApplicationModel.Instance.trainingCamp ) {
				SetupTrainingCampButton();
				yield break;
			}

			GetTrainingCampInfo	tempTask	= RequestGetTrainingCampInfo();

			// SetupTrainingCampButton runs only after WaitTask hands control back for this task.
			yield return WaitTask( tempTask );

			SetupTrainingCampButton();
		}

		/// <summary>
		/// Returns the task immediately so the caller can wait on it. The completion callback
		/// writes the response's campEventInfo into the shared hometownInfo model. It skips that
		/// write if the panel has been destroyed in the meantime.
		/// </summary>
		private GetTrainingCampInfo RequestGetTrainingCampInfo()
		{
			GetTrainingCampInfo		task		= new GetTrainingCampInfo();
			ApplicationModel		model       = ApplicationModel.Instance;

			ProtocolManager.RequestUsual<GetTrainingCampInfo>( task, delegate( GetTrainingCampInfo t )
			{
				if ( IsDestroied() ) { return; }

				GetTrainingCampInfo.Response	res	= task.response;
				model.hometownInfo.campEventInfo	= res.campEventInfo;
			});

			return task;
		}

		// 練習イベントボタンの更新
		private void SetupTrainingCampButton()
		{
			// とてもハードコードだが秘書の労いとかからもアクセスされるのでまぁしょうがない
			GameObject		scrollObj		= UnityExtention.FindChild( gameObject, "Button_Training_Camp", true );
			// The children are searched again on every call, and the fields keep the last result.
			// OnReceivedCue_TrainerAppearance later reads TrainingCampNum1 from here.
			if( null != scrollObj ){
				TrainingNumBG		= UnityExtention.FindChild( scrollObj, "Num_BG", true );
				TrainingCampNum1	= UnityExtention.FindChild( scrollObj, "Label_Num_1", true );
				TrainingCampNum2	= UnityExtention.FindChild( scrollObj, "Label_Num_2", true );
				TrainingCampSlash	= UnityExtention.FindChild( scrollObj, "Label_Slash", true );
			}

			// With the flag on but campEventInfo null, nothing is shown or hidden, and the objects
			// keep their current state. With data present, the counter reads Num1 "/" Num2; for
			// example, trainerNum 3 and maxTrainerNum 10 display as 3/10.
			if( ApplicationModel.Instance.trainingCamp ){
				if( null != ApplicationModel.Instance.hometownInfo.campEventInfo ){
					if ( null != TrainingNumBG ){
						// 親の天気マークを出す
						TrainingNumBG.transform.parent.gameObject.SetActive(true);
						TrainingNumBG.SetActive( true );
					}
					if ( null != TrainingCampNum2 ){
						// 上限表示
						TrainingCampNum2.SetActive( true );

						var label = TrainingCampNum2.GetComponent<UILabel>();
						if (label != null)
						{
							label.text = ApplicationModel.Instance.hometownInfo.campEventInfo.maxTrainerNum.ToString();
							label.NoLocalize();
						}
					}
					if ( null != TrainingCampSlash ){
						// スラッシュ表示
						TrainingCampSlash.SetActive( true );

						var label = TrainingCampSlash.GetComponent<UILabel>();
						if (label != null)
						{
							TrainingCampSlash.SetActive(true);
							label.text = "/";
							label.NoLocalize();
						}
					}
					if ( null != TrainingCampNum1 ){
						// 所持数表示
						TrainingCampNum1.SetActive( true );

						var label = TrainingCampNum1.GetComponent<UILabel>();
						if (label != null)
						{
							label.text = ApplicationModel.Instance.hometownInfo.campEventInfo.trainerNum.ToString();
							label.NoLocalize();
						}
					}
				}
			}
			else{
				// This branch hides only the four objects. The parent that the active branch turns
				// on is left as it is.
				if ( null != TrainingNumBG )     { TrainingNumBG.SetActive( false ); }
				if ( null != TrainingCampNum1 )  { TrainingCampNum1.SetActive( false ); }
				if ( null != TrainingCampNum2 )  { TrainingCampNum2.SetActive( false ); }
				if ( null != TrainingCampSlash ) { TrainingCampSlash.SetActive( false ); }
			}
		}

		// キュー受信
		private Cue.CallBackTable<HomeTownUICue>	callBackTable;

		/// <summary>
		/// The table is built lazily on the first cue and reused afterwards; Execute picks the
		/// handler by cue id. Several ids share behaviour. FixTaskPanel and FixTaskCount both
		/// recount tasks. CloseFinishedListPanel, OpenTaskIcon, SelectCloseTaskPanel and
		/// CloseFriendListPanel all replay the task and follow-town open tweens and then set the
		/// three flags to true.
		/// </summary>
		public void OnReceivedCue( HomeTownUICue cue )
		{
			if( callBackTable == null ){
				callBackTable = new Cue.CallBackTable<HomeTownUICue>
				{
					{HomeTownUICue.Id.OpenMenuPanel,                c => OnReceivedCue_OpenMenuPanel( c )},
					{HomeTownUICue.Id.FixTaskPanel,                 c => FixTaskCount()},
					{ HomeTownUICue.Id.FixTaskCount,                c => FixTaskCount()},
					{ HomeTownUICue.Id.FixFollowTownEventCount,     c => FixFollowTownEventCount()},
					{HomeTownUICue.Id.OpenInstitutionListPanel,     delegate{ 
						// Plays the full close, bottom bar included, and clears every flag.
						StartCoroutine( CloseAnimation() );						
					}},
					{HomeTownUICue.Id.CloseFinishedListPanel,       x => {
							List<Tween>		openTweenList	= new List<Tween>();
							openTweenList.AddRange(OpenTaskIconTweens);
							openTweenList.AddRange(OpenFollowTownTweens);
							// The list overload of OpenAnimation sets only IsOpen, so the callback
							// also marks both icon groups open.
							StartCoroutine( OpenAnimation( openTweenList, delegate() { IsOpenTaskIcon = true; IsOpenFollowTownIcon = true; IsOpen = true; } ) );	}},
					{HomeTownUICue.Id.OpenBottomMenuBar,            delegate{ StartCoroutine( OpenAnimation() );			}},
					{HomeTownUICue.Id.CloseBottomMenuBar,           delegate{ StartCoroutine( CloseAnimation() );			}},
					{HomeTownUICue.Id.OpenTaskIcon,                 x => {
							List<Tween>		openTweenList	= new List<Tween>();
							openTweenList.AddRange(OpenTaskIconTweens);
							openTweenList.AddRange(OpenFollowTownTweens);
                            StartCoroutine( OpenAnimation( openTweenList, delegate() { IsOpenTaskIcon = true; IsOpenFollowTownIcon = true; IsOpen = true; } ) );	}},
					{HomeTownUICue.Id.SelectCloseTaskPanel,         x => {
							List<Tween>		openTweenList		= new List<Tween>();
							openTweenList.AddRange(OpenTaskIconTweens);
							openTweenList.AddRange(OpenFollowTownTweens);
							StartCoroutine( OpenAnimation( openTweenList, delegate() { IsOpenTaskIcon = true; IsOpenFollowTownIcon = true; IsOpen = true; } ) );	}},
					{HomeTownUICue.Id.CloseTaskIcon,                x => {
							List<Tween>		closeTweenList		= new List<Tween>();
							closeTweenList.AddRange(CloseTaskIconTweens);
							closeTweenList.AddRange(CloseFollowTownTweens);
							// The list overload of CloseAnimation changes no flags, so this
							// callback clears all three itself.
							StartCoroutine( CloseAnimation( closeTweenList, delegate() { IsOpen = false; IsOpenTaskIcon = false; IsOpenFollowTownIcon = false; }) );		}},
					{HomeTownUICue.Id.SelectMoveFacilityToDepot,    OnReceivedCue_SelectMoveFacilityToDepot},
					{HomeTownUICue.Id.CloseFriendListPanel,         x => {
						List<Tween>		closeTweenList		= new List<Tween>();
						closeTweenList.AddRange(OpenTaskIconTweens);
						closeTweenList.AddRange(OpenFollowTownTweens);
						StartCoroutine( OpenAnimation( closeTweenList, delegate() { IsOpenTaskIcon = true; IsOpenFollowTownIcon = true; IsOpen = true; } ) );		}},
					{HomeTownUICue.Id.UpdateBulkCheckMiniEventButton,OnReceivedCue_UpdateBulkCheckMiniEventButton}, // ボタン制御本体
					{HomeTownUICue.Id.UpdateTrainingCamp,			OnReceivedCue_UpdateTrainingCamp},	// 合流イベントカウント更新
					{HomeTownUICue.Id.ZoomControllerForceLocked, OnReceivedCue_ZoomControllerForceLocked},
				};
			}

			callBackTable.Execute( cue );
		}

		/// <summary>
		/// Refreshes the task badge, makes the panel fully transparent and blocks input before Open
		/// runs. Basic.AllowInput stays false until other code, such as UIEOpenFinished, sets it
		/// back.
		/// </summary>
		private void OnReceivedCue_OpenMenuPanel( HomeTownUICue cue )
		{
			FixTaskCount();
			gameObject.GetComponent<UIPanel>().alpha	= 0f;
			Basic.AllowInput							= false;
			Open( null );
		}

		/// <summary>
		/// Same lazy table pattern as the HomeTownUI overload. FinishBuildRoad reopens the bottom
		/// bar through the waiting OpenAnimation().
		/// </summary>
		public void OnReceivedCue( HomeTownCue cue )
		{
			if( callBackTableHT == null ){
				callBackTableHT = new Cue.CallBackTable<HomeTownCue>
				{
					{HomeTownCue.Id.FinishBuildRoad,				x => { StartCoroutine( OpenAnimation() ); }},
					{HomeTownCue.Id.FinishGetFacilityDetail,		OnReceivedCue_FinishGetFacilityDetail},
					{HomeTownCue.Id.ChangeHomeTownView,				OnReceivedCue_ChangeHomeTownView},
					{HomeTownCue.Id.UpdateHomeTownInfo,				OnReceivedCue_UpdateHomeTownInfo},
					{HomeTownCue.Id.TrainerAppearance,				OnReceivedCue_TrainerAppearance},	// 合流イベントカウント更新
				};
			}

			callBackTableHT.Execute( cue );
		}
		private Cue.CallBackTable<HomeTownCue>		callBackTableHT;

		// トレーナー出現
		private void OnReceivedCue_TrainerAppearance( HomeTownCue cue )
		{
			// Rewrites only the current trainer count and leaves the maximum label alone. It does
			// nothing until SetupTrainingCampButton has cached TrainingCampNum1.
			CampEventInfo		campEventInfo		= ApplicationModel.Instance.hometownInfo.campEventInfo;

			if( null != campEventInfo ){
				if ( TrainingCampNum1 != null ){
					UILabel		label				= TrainingCampNum1.GetComponent<UILabel>();
					if ( null != label ){
						label.text	= campEventInfo.trainerNum.ToString();
						label.NoLocalize();
					}
				}
			}
		}

		/// <summary>
		/// In the own-town view it shows Task, FollowTown and EventCamp and then opens the bar. In
		/// other views it closes the bar and hides Task and EventCamp, but leaves FollowTown's
		/// visibility unchanged. Update separately switches EventCamp's GameObject on or off every
		/// frame.
		/// </summary>
		private void OnReceivedCue_ChangeHomeTownView(HomeTownCue cue)
		{
			if(HomeTownSceneWorker.IsHomeTownViewTypeOwn())
			{
				if (Buttons.Task != null)
				{
					Buttons.Task.isVisibled = true;
				}

				if (Buttons.FollowTown != null)
				{
					Buttons.FollowTown.isVisibled = true;
				}

				if (Buttons.EventCamp != null)
				{
					Buttons.EventCamp.isVisibled = true;
				}

				StartCoroutine(OpenAnimation());
			}
			else
			{
				StartCoroutine(CloseAnimation());

				if (Buttons.Task != null)
				{
					Buttons.Task.isVisibled = false;
				}

				if (Buttons.EventCamp != null)
				{
					Buttons.EventCamp.isVisibled = false;
				}
			}
		}

		private void OnReceivedCue_SelectMoveFacilityToDepot(HomeTownUICue cue)
		{
			// Plays the full close with an empty callback, which leaves only the flag changes.
			StartCoroutine( CloseAnimation( delegate() {} ) );
		}


		public void OnReceivedCue( TownDrawCue cue )
		{
			// The TownDraw table handles only SelectPath. It posts SelectRoad after the full close
			// has finished.
			if ( callBackTableTD == null ){
				callBackTableTD = new Cue.CallBackTable<TownDrawCue>{
					{ TownDrawCue.Id.SelectPath, OnReceivedCue_SelectPath },
				};
			}
			
			callBackTableTD.Execute( cue );
		}
		private Cue.CallBackTable<TownDrawCue>	callBackTableTD;

		private void OnReceivedCue_SelectPath( TownDrawCue cue ){
			StartCoroutine( CloseAnimation( delegate() {
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectRoad ) );
			} ) );
		}

		private void OnReceivedCue_FinishGetFacilityDetail(HomeTownCue cue)
		{
			// Closes only when the menu is open. OpenSelectBuilding is posted at once, carrying
			// the cue's parameter, without waiting for the close to finish.
			if(IsOpen)
			{
				StartCoroutine( CloseAnimation( delegate() {} ) );
			}

			PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.OpenSelectBuilding ).With(cue.parameter) );
		}

		/// <summary>
		/// Polls each frame until the separate set-menu panel's static IsPlayingAnimation flag is
		/// false. It then plays only the bottom-bar tweens, yet marks all three groups open.
		/// </summary>
		IEnumerator OpenAnimation()
		{
			while( HomeTownUISetMenuPanel.IsPlayingAnimation ){
				yield return null;
			}

			Basic.AllowInput		= false;
			IsPlayingAnimation		= true;

			var		openTweens		= new List<Tween>();
			openTweens.AddRange(OpenBottomMenuTweens);
			yield return StartCoroutine( CoActionTween( openTweens ) );

			Basic.AllowInput		= true;
			IsOpen					= true;
			IsOpenTaskIcon			= true;
			IsOpenFollowTownIcon	= true;
			IsPlayingAnimation		= false;
		}
		
		/// <summary>
		/// Unlike the parameterless overload, it does not wait for the set-menu panel. It sets
		/// IsOpen but not the icon flags. The optional action runs after input has been re-enabled.
		/// </summary>
		IEnumerator OpenAnimation( List<Tween> openTweens, Action action = null )
		{
			Basic.AllowInput	= false;
			IsPlayingAnimation	= true;

			yield return StartCoroutine( CoActionTween( openTweens ) );

			Basic.AllowInput		= true;
			IsOpen					= true;
			IsPlayingAnimation		= false;
			if ( null != action ) {
				action();
			}
			yield break;
		}
		
		/// <summary>
		/// Clears every flag before invoking the action, so the action already sees the closed
		/// state.
		/// </summary>
		IEnumerator CloseAnimation( Action action = null )
		{
			Basic.AllowInput	= false;
			IsPlayingAnimation	= true;

			List<Tween>		closeTweens		= new List<Tween>();
			closeTweens.AddRange(CloseBottomMenuTweens);
			closeTweens.AddRange(CloseTaskIconTweens);
			closeTweens.AddRange(CloseFollowTownTweens);
			
			yield return StartCoroutine( CoActionTween( closeTweens ) );

			IsPlayingAnimation		= false;
			Basic.AllowInput		= true;
			IsOpen					= false;
			IsOpenTaskIcon			= false;
			IsOpenFollowTownIcon	= false;
			if ( null != action ) {
				action();
			}
		}

		/// <summary>
		/// Changes neither IsOpen nor the icon flags; callers must set them, through the action or
		/// otherwise.
		/// </summary>
		IEnumerator CloseAnimation( List<Tween> closeTweens, Action action = null )
		{
			Basic.AllowInput	= false;
			IsPlayingAnimation	= true;

			yield return StartCoroutine( CoActionTween( closeTweens ) );

			IsPlayingAnimation	= false;
			Basic.AllowInput	= true;
			if ( null != action ) {
				action();
			}
			yield break;
		}
		
		/// <summary>
		/// Returns immediately when the task icons are already closed, and touches only
		/// IsOpenTaskIcon among the open flags.
		/// </summary>
		IEnumerator CloseTaskAnimation( Action action = null )
		{
			if ( !IsOpenTaskIcon ) {
				yield break;
			}

			IsPlayingAnimation	= true;
            Basic.AllowInput	= false;

			yield return StartCoroutine( CoActionTween( CloseTaskIconTweens ) );

			IsOpenTaskIcon		= false;
			Basic.AllowInput	= true;
			IsPlayingAnimation	= false;
			if ( null != action ) {
				action();
			}
			yield break;
		}
		
		/// <summary>
		/// Has no early exit, so it replays the tweens even when the task icons are already open.
		/// </summary>
		IEnumerator OpenTaskAnimation( Action action = null )
		{
			Basic.AllowInput	= false;
			IsPlayingAnimation	= false;
			
			yield return StartCoroutine( CoActionTween( OpenTaskIconTweens) );

			IsOpenTaskIcon		= true;
			IsPlayingAnimation	= false;
			Basic.AllowInput	= true;
			if ( null != action ) {
				action( );
			}
			yield break;
		}

		/// <summary>
		/// Returns immediately when the follow-town icon is already closed.
		/// </summary>
		IEnumerator CloseFollowTownAnimation( Action action = null )
		{
			if ( !IsOpenFollowTownIcon ){
				yield break;
			}
			Basic.AllowInput		= false;
			IsPlayingAnimation		= true;

			yield return StartCoroutine( CoActionTween( CloseFollowTownTweens ) );

			IsOpenFollowTownIcon	= false;
			IsPlayingAnimation		= false;
			Basic.AllowInput		= true;
			if ( null != action ) {
				action();
			}
			yield break;
		}

		IEnumerator OpenFollowTownAnimation( Action action = null )
		{
			Basic.AllowInput		= false;
			IsPlayingAnimation		= true;

			yield return StartCoroutine( CoActionTween( OpenFollowTownTweens ) );

			IsPlayingAnimation		= false;
			IsOpenFollowTownIcon	= true;
			Basic.AllowInput		= true;
			if ( null != action ) {
				action();
			}
			yield break;
		}

		private void OnReceivedCue_UpdateHomeTownInfo(HomeTownCue cue)
		{
			// The explicit cast throws if the parameter is of another type. A null parameter just
			// returns.
			GetHomeTownInfo.Response	info	= ( GetHomeTownInfo.Response ) cue.parameter;

			if ( info == null ){
				return;
			}

			UpdateNewCategoryBanners( info );
		}

		private void UpdateNewCategoryBanners( GetHomeTownInfo.Response info )
		{
			UpdateNewCategoryBanner( info, InstitutionListPanel.ListType.Life );
			UpdateNewCategoryBanner( info, InstitutionListPanel.ListType.Traffic );
			UpdateNewCategoryBanner( info, InstitutionListPanel.ListType.Economy );
			UpdateNewCategoryBanner( info, InstitutionListPanel.ListType.Amusement );
		}

		private void UpdateNewCategoryBanner( GetHomeTownInfo.Response info, InstitutionListPanel.ListType type )
		{
			if ( !NewCategoryBanners.ContainsKey( type ) ){
				return;
			}

			// Each category banner is active exactly when IsNewFacilityFromCategory reports a new
			// facility for that category.
			NGUITools.SetActive( NewCategoryBanners[type], HomeTownSceneExtension.IsNewFacilityFromCategory( info, type ) );
		}

		// 練習イベント中の天気アイコン変化
        private void UpdateTrainingCampButton()
        {
			var info		= ApplicationModel.Instance.hometownInfo;	// かなり頻繁に呼ばれるので statement に入れない
			// The button is active only when hometownInfo exists, trainingCampDeferment is set and
			// the own-town view is shown.
			bool	active	= (( info != null ) &&
							   ApplicationModel.Instance.trainingCampDeferment &&
							   HomeTownSceneWorker.IsHomeTownViewTypeOwn() );

			UpdateTrainingCampButton( active, ApplicationModel.Instance.trainingCampBonus );

			// イベント終了しました
			if ( null == eventEndIconObj && null != Buttons.EventCamp ){
				eventEndIconObj		= UnityExtention.FindChild( Buttons.EventCamp.gameObject, "Event_End", true );
			}

			if ( null == eventOpenLabelObj && null != Buttons.EventCamp ){
				eventOpenLabelObj	= UnityExtention.FindChild( Buttons.EventCamp.gameObject, "Label_Caption", true );
			}

			// For example, trainingCampEndTime 0 with trainingCampDelayEndTime 3600 gives true, so
			// Event_End shows and the caption hides. An end time of 120 gives false. With no
			// campEventInfo it is also false, so the caption stays shown.
			bool	eventEnd		= ( ( info != null ) && ( info.campEventInfo != null ) && ( info.campEventInfo.trainingCampEndTime <= 0 ) && ( info.campEventInfo.trainingCampDelayEndTime > 0 ) );

			if ( ( null != eventEndIconObj ) && ( eventEndIconObj.activeSelf != eventEnd ) ){
				eventEndIconObj.SetActive( eventEnd );
			}

			if ( ( null != eventOpenLabelObj ) && ( eventOpenLabelObj.activeSelf != !eventEnd ) ){
				eventOpenLabelObj.SetActive( !eventEnd );
			}
        }

		private GameObject	eventEndIconObj		= null;
		private GameObject	eventOpenLabelObj	= null;

        private void UpdateTrainingInvitationTicket()
        {
            if (InvitationTicketIcon == null)
            {
                return;
            }

            // The icon shows only when the deferment flag is set and at least one invitation card
            // is held.
            NGUITools.SetActive(InvitationTicketIcon,
                ApplicationModel.Instance.trainingCampDeferment &&
                ApplicationModel.Instance.hometownInfo.invitationCard > 0);
        }

		// 練習イベント中の天気アイコン変化
        private void UpdateTrainingCampButton(bool active, bool bonus)
        {
            if (Buttons.EventCamp == null)
            {
                return;
            }

            // Comparing with activeSelf first avoids calling SetActive every frame when nothing
            // has changed.
            if (active != Buttons.EventCamp.gameObject.activeSelf)
            {
                NGUITools.SetActive(Buttons.EventCamp.gameObject, active);
            }

            // While the button is inactive, the bonus message keeps whatever state it last had.
            if (!active)
            {
                return;
            }

            if (TrainingCampBonusMess == null)
            {
                return;
            }

            if (bonus != TrainingCampBonusMess.gameObject.activeSelf)
            {
                NGUITools.SetActive(TrainingCampBonusMess, bonus);
            }
        }

		private void FixTaskCount()
		{
			// Writes the filtered list back into the shared model, so finished tasks are removed
			// for every reader and not just this badge. For example, 3 remaining tasks show "3",
			// and 0 hides the badge.
			ApplicationModel.Instance.taskInfo = HomeTownSceneExtension.RemoveFinishedTask( ApplicationModel.Instance.taskInfo );
			int	taskCount	= ApplicationModel.Instance.taskInfo.Count;
			if ( taskCount == 0 ) {
				NGUITools.SetActive( TaskCountParent, false );
				return;
			}
			else {
				NGUITools.SetActive( TaskCountParent, true );
				TaskCountLabel.text	= ApplicationModel.Instance.taskInfo.Count.ToString();
				return;
			}
		}

		private void FixFollowTownEventCount()
		{
			if ( null == FollowCountParent ) {
				return;
			}

			// Any nonzero count, negative values included, shows the badge. A count of 0 hides it.
			int	eventCount	= ApplicationModel.Instance.hometownInfo.followEventCount;
			if ( eventCount == 0 ) {
				NGUITools.SetActive( FollowCountParent, false );
				return;
			}
			else {
				NGUITools.SetActive( FollowCountParent, true );
				if ( null != FollowCountLabel ) {
					FollowCountLabel.text = eventCount.ToString();
				}
				return;
			}
		}

		void OnReceivedCue_UpdateBulkCheckMiniEventButton( HomeTownUICue cue )
		{
			// The unboxing cast throws unless the parameter is a bool.
			bool	isEnabled							= ( bool )cue.parameter;

			if( null != Buttons.BulkGetEvent ){
				Buttons.BulkGetEvent.isEnabled			= isEnabled;
			}
		}

		private void OnReceivedCue_UpdateTrainingCamp(Cue cue)
		{
			// Re-reads only the cached campEventInfo; it does not request camp info from the
			// server again.
			SetupTrainingCampButton();
		}

		//──────────────────────────────────────────────────────────────────────────────.
        /// Name		: GetButtonCollider
		/// Description	: ボタンのコライダーコンポーネントを取得
        //──────────────────────────────────────────────────────────────────────────────.
		private List<BoxCollider> buttonColliderList = null;
		private void GetButtonCollider()
		{
			// Collects the BoxCollider components of "Button_Zoomin", "Button_Zoomout" and
			// "Slider". A missing child is skipped, but a child without a BoxCollider adds a null
			// entry, which the lock handler skips.
			buttonColliderList = new List<BoxCollider>();

			GameObject foundChild = UnityExtention.FindChild(this.gameObject, "Button_Zoomin", true);
			if (foundChild != null)
			{
				buttonColliderList.Add(foundChild.GetComponent<BoxCollider>());
			}

			foundChild = UnityExtention.FindChild(this.gameObject, "Button_Zoomout", true);
			if (foundChild != null)
			{
				buttonColliderList.Add(foundChild.GetComponent<BoxCollider>());
			}

			foundChild = UnityExtention.FindChild(this.gameObject, "Slider", true);
			if (foundChild != null)
			{
				buttonColliderList.Add(foundChild.GetComponent<BoxCollider>());
			}
		}

		//──────────────────────────────────────────────────────────────────────────────.
        /// Name		: OnReceivedCue_ZoomControllerForceLocked
		/// Description	: ズーム調整強制ロック
        //──────────────────────────────────────────────────────────────────────────────.
		private void OnReceivedCue_ZoomControllerForceLocked(HomeTownUICue cue)
		{
			// The cast requires a bool parameter. True disables every cached collider so the zoom
			// controls stop receiving touches, and false enables them again.
			bool forceLocked = (bool)cue.parameter;

			foreach (var buttonCollider in buttonColliderList)
			{
				if (buttonCollider != null)
				{
					buttonCollider.enabled = (forceLocked) ? false : true;
				}
			}
		}
	}
}
